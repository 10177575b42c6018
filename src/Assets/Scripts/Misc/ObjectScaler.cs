/*
 * On start, applies the serialized scale only when the screen's height divided by its width rounds
 * to 1.33.
 */
using UnityEngine;

public class ObjectScaler : MonoBehaviour {
	[SerializeField] Vector3 scale = Vector3.one;
	
	void Start () {
		var screenAspect = (float)System.Math.Round(Screen.height / (double)Screen.width, 2);
		if (Mathf.Approximately(screenAspect, 1.33f))  {
			transform.localScale = scale;
		}
	}

	void Update () {
		
	}
}
