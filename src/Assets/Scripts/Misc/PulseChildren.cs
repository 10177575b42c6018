/*
 * After initialDelay, punch-scales each child in turn, loopDelay apart. It then waits repeatPeriod
 * seconds before the next sweep and repeats for as long as the coroutine runs.
 */
using System.Collections;
using UnityEngine;

public class PulseChildren : MonoBehaviour {
	[SerializeField] float initialDelay;
	WaitForSeconds delay;
	[SerializeField] float repeatPeriod = 5;
	[SerializeField] float loopDelay = 0.1f;
	[SerializeField] float pulseLength = 1;
	[SerializeField] float pulseSize = 1.1f;

	void OnEnable()
	{
		delay = new WaitForSeconds(loopDelay);
		StartCoroutine(DoPulses());
	}

	IEnumerator DoPulses() {
		yield return new WaitForSeconds(initialDelay);
		while (true) {
			// childCount is read again on each step, so children added or removed during a sweep
			// change how many are pulsed.
			for (var i = 0; i < transform.childCount; i++) {
				var task = new GoTween(transform.GetChild(i), pulseLength, new GoTweenConfig().scale(pulseSize, false).setEaseType(GoEaseType.Punch));
				Go.addTween(task);
				yield return delay;
			}
			yield return new WaitForSeconds(repeatPeriod);
		}
	}
}
