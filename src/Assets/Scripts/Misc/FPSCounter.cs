/*
 * Smooths the frame time on every frame. A coroutine writes it into a child text as milliseconds
 * and frames per second every frequency seconds.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class FPSCounter : MonoBehaviour {
	float deltaTime;
	WaitForSeconds waitTime;
	TextMeshProUGUI displayText;
	public float frequency = 0.5f;

	void Update()
	{
		// This is a moving average: each frame moves deltaTime 10% of the way toward the unscaled
		// frame time, so Time.timeScale has no effect on it.
		deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
	}

	public int FramesPerSec { get; protected set; }

	void Start ()
	{
		displayText = GetComponentInChildren<TextMeshProUGUI>();
		waitTime = new WaitForSeconds(frequency);
		StartCoroutine(FPS());
	}

	IEnumerator FPS()
	{
		for (;;)
		{
			// Capture frame-per-second
			var msec = deltaTime * 1000.0f;
			var fps = 1.0f / deltaTime;
			var text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
			// Display it
			displayText.text = text;
			yield return waitTime;
		}
	}
}
