/*
 * A button that opens a native file picker with the configured title, directory, extension and
 * multiselect setting. The first chosen file is loaded through a file URI and shown as a sprite on
 * the output Image.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CanvasOpenFileImage : MonoBehaviour, UnityEngine.EventSystems.IPointerDownHandler
{
	public string Title = string.Empty;
	public string FileName = string.Empty;
	public string Directory = string.Empty;
	public string Extension = string.Empty;
	public bool Multiselect = false;
	public Image output;


	#region IPointerDownHandler implementation
	public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
	{
	}


	#endregion


	void Start()
	{
		var button = GetComponent<Button>();
		button.onClick.AddListener(OnClick);

	}

	void OnClick()
	{
		var paths = SFB.StandaloneFileBrowser.OpenFilePanel(Title, Directory, Extension, Multiselect);

		// Must be Multiselect is false
		if (paths.Length > 0)
		{
			// The local path becomes an absolute file URI because WWW loads by URL.
			StartCoroutine(OutputRoutine(new System.Uri(paths[0]).AbsoluteUri));
		}

	}

	private IEnumerator OutputRoutine(string url)
	{
		Debug.Log("URL: " + url);
		using var loader = new WWW(url);
		yield return loader;
		var tex = loader.texture;
		// The sprite covers the whole texture, with its pivot at the bottom-left corner.
		output.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
	}
}
