/*
 * On start, when the screen's height divided by its width rounds to 1.33, sets the CanvasScaler's
 * reference resolution and width-or-height match to the serialized values.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaleCanvas : MonoBehaviour {
	Canvas canvas;
	[SerializeField] float refResX = 1024;
	[SerializeField] float refResY = 768;
	[SerializeField] float matchWidthOrHeight = 0.125f;

	void Start () {
		canvas = GetComponent<Canvas>();
		// A screen 768 wide and 1024 high gives 1.3333, which rounds to 1.33, so it matches.
		var screenAspect = (float)System.Math.Round(Screen.height / (double)Screen.width, 2);
		if (Mathf.Approximately(screenAspect, 1.33f))  {
			canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(refResX, refResY);
			canvas.GetComponent<CanvasScaler>().matchWidthOrHeight = matchWidthOrHeight;
		}
	}

	void Update () {
		
	}
}
