/*
 * On start, asks the user for one file and uploads its bytes as a multipart form to a GameSparks
 * REST downloadables endpoint under the short code testPicture. Basic authentication is built from
 * the serialized username and password, and the response text or error is logged.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class TestUpload : MonoBehaviour
{
	[SerializeField]
	private string apiKey;
	[SerializeField]
	private string username;
	[SerializeField]
	private string password;
	[SerializeField]
	private Texture2D texture;

	private void Start()
	{
		var url = "https://config2.gamesparks.net/restv2/game/" + apiKey + "/config/~downloadables/";

		var path = SFB.StandaloneFileBrowser.OpenFilePanel("Title", string.Empty, string.Empty, false);

		// Must be Multiselect is false
		if (path.Length > 0)
		{
			byte[] bytes = GetBytesFromFile(path[0]);
			StartCoroutine(UploadFile(url, "testPicture", bytes, "application/octet-stream"));
		}
	}

	private IEnumerator UploadFile(string url, string shortCode, byte[] bytes, string type)
	{
		var form = new WWWForm();
		form.AddBinaryData("file", bytes, shortCode, type);

		using UnityWebRequest www = UnityWebRequest.Post(url + shortCode + "/file", form);
		// The credential is username:password, encoded with Encoding.Default and then Base64.
		www.SetRequestHeader("Authorization", "Basic " + Convert.ToBase64String(Encoding.Default.GetBytes(username + ":" + password)));
		Debug.Log(www.url);

		yield return www.Send();
		if (www.error != null) { Debug.Log(www.error); }
		else { Debug.Log(www.downloadHandler.text); }
	}

	public static byte[] GetBytesFromFile(string fullFilePath)
	{
		System.IO.FileStream fs = null;
		try
		{
			fs = System.IO.File.OpenRead(fullFilePath);
			// The buffer is sized to the file; Convert.ToInt32 throws OverflowException for
			// lengths past int.MaxValue.
			var bytes = new byte[fs.Length];
			fs.Read(bytes, 0, System.Convert.ToInt32(fs.Length));
			return bytes;
		}
		finally
		{
			// The finally block closes the stream whether the read succeeds or throws.
			if (fs != null)
			{
				fs.Close();
				fs.Dispose();
			}
		}
	}
}
