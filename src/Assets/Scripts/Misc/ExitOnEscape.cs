/*
 * Quits through the HUD when Escape is pressed, but only while the root canvas above this object
 * is enabled.
 */
using UnityEngine;

public class ExitOnEscape : MonoBehaviour {
	Canvas rootCanvas;

	void Awake () {
		rootCanvas = GetComponentInParent<Canvas>().rootCanvas;
	}
	
	void Update () {
		if (!rootCanvas.enabled) return;
		if (Input.GetKeyDown(KeyCode.Escape)) {
			HUD.instance.Quit();
		}
	}
}
