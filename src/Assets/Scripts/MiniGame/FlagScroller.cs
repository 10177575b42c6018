/*
 * Runs a strip of flag images like a slot reel. Each step shifts every sprite one image along and
 * puts a random flag from TextureBuilder into the first image, then hands the middle image's final
 * sprite to the callback.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FlagScroller : MonoBehaviour {
	[SerializeField]
	Image[] images;

	public int pictureCount {
		get { return TextureBuilder.numTiles; }
	}

	public Sprite GetPicture(int index) {
		return TextureBuilder.GetSprite(index);
	}

	public void ClearImages() {
		foreach (var image in images) image.sprite = null;
	}

	public void Scroll(Action<Sprite> callback) {
		StartCoroutine(_scroll(callback));
	}

	IEnumerator _scroll(Action<Sprite> callback) {
		// Each step moves the strip on by one flag, slowing down until it stops
		for (var delay = 0.02f; delay < 0.3f; delay *= 1.15f) {
			for (var i = images.Length - 1; i > 0; i--) images[i].sprite = images[i - 1].sprite;
			images[0].sprite = GetPicture(UnityEngine.Random.Range(0, pictureCount));
			yield return new WaitForSeconds(delay);
		}
		callback(images[images.Length / 2].sprite);
	}
}
