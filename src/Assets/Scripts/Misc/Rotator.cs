/*
 * Spins the object around rotationAxis at speed degrees per second, whatever the frame rate.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {
	[SerializeField] Vector3 rotationAxis = Vector3.forward;
	[SerializeField] float speed = 20;
	
	void Update () {
		transform.Rotate(rotationAxis * speed * Time.deltaTime);
	}
}
