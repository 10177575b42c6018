/*
 * Counts down on an Image's fill. StartTimer sets a period that shrinks as the score grows,
 * refills the bar, enables Update and starts a looping tick sound. Update then drains the bar and
 * fires the callback when time runs out.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameTimer : MonoBehaviour {
	Image timerBar;
	Action timeUpCallback;
	float timerValue;
	float maxTimerPeriod = 10;
	float timerPeriod = 10;
	AudioSource tickTock;

	void Awake() {
		timerBar = GetComponent<Image>();
		enabled = false;
	}

	void OnDisable() {
		if (SoundManager.instance != null) {
			StopTimer();
		}
	}

	public void StartTimer(int score, Action timeUpCallback) {
		// Integer division drops the last digit of the score, so a score of 150 gives 1 - 15/30 =
		// 0.5, a 5-second period. The clamp keeps the period at 1.5 seconds or more.
		var scale = Mathf.Clamp(1 - ((score / 10) / 30.0f), 0.15f, 1.0f);
		timerPeriod = maxTimerPeriod * scale;
		this.timeUpCallback = timeUpCallback;
		timerBar.fillAmount = 1;
		timerValue = 0;
		enabled = true;
		tickTock = SoundManager.instance.playRepeating("TickTock");
	}

	public void StopTimer() {
		Go.addTween(new GoTween(timerBar, 0.5f, new GoTweenConfig().floatProp("fillAmount", 1)));
		enabled = false;
		SoundManager.instance.Stop(tickTock);
	}

	void Update() {
		timerValue += Time.deltaTime;
		timerBar.fillAmount = 1 - (timerValue / timerPeriod);
		if (timerValue >= timerPeriod)
		{
			if (timeUpCallback != null) timeUpCallback();
			// Disabling the component runs OnDisable, which stops the tick sound and refills the
			// bar.
			enabled = false;
		}
	}
}
