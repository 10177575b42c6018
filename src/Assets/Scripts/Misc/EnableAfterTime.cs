/*
 * Hides this object's Image on start, then shows it after enableAfter times the time scale.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EnableAfterTime : MonoBehaviour {
	[SerializeField] float enableAfter = 15;

	IEnumerator Start() {
		var image = GetComponent<Image>();
		image.enabled = false;
		yield return new WaitForSeconds(enableAfter * Time.timeScale);
		image.enabled = true;
	}
}
