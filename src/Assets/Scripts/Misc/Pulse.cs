/*
 * While enabled, sets the scale back to one and loops a linear ping-pong tween up to pulseSize.
 * Disabling kills every tween on the transform.
 */
using UnityEngine;

public class Pulse : MonoBehaviour {
	[SerializeField] float pulseSize = 1.15f;
	[SerializeField] float pulseDuration = 1;

	void Awake () {}

	void OnEnable()
	{
		transform.localScale = Vector3.one;
		var task = new GoTween(transform, pulseDuration, new GoTweenConfig().scale(pulseSize).setEaseType(GoEaseType.Linear).setIterations(-1, GoLoopType.PingPong));
		Go.addTween(task);
	}

	void OnDisable()
	{
		Go.killAllTweensWithTarget(transform);
	}
}
