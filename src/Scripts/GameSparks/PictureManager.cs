/*
 * Fetching takes two steps. A GetDownloadableRequest asks for the short code's URL, then a
 * coroutine downloads it with WWW and wraps the texture in a sprite pivoted at its centre.
 * Coroutines need a MonoBehaviour, so a PictureManager object is made on first use and kept across
 * scene loads. An error response, an empty URL, a download error or a missing texture each call
 * the callback with null, so callers must accept a null sprite.
 */
using System;
using System.Collections;
using GameSparks.Api.Requests;
using UnityEngine;

namespace Milenia.GameSparks {
    // Downloads the pictures kept as GameSparks downloadables and hands them on as sprites named after their short codes.
    public class PictureManager : MonoBehaviour {

        static PictureManager _instance;
        static PictureManager instance {
            get {
                if (_instance == null) {
                    _instance = new GameObject ("PictureManager").AddComponent<PictureManager> ();
                    DontDestroyOnLoad (_instance.gameObject);
                }
                return _instance;
            }
        }

        public static void GetDownloadableImage (string shortCode, Action<Sprite> callback) {
            new GetDownloadableRequest ()
            .SetShortCode (shortCode)
            .Send ((response) => {
                if (string.IsNullOrEmpty (response.Url)) {
                    callback (null);
                    return;
                }
                instance.StartCoroutine (instance.DownloadImage (shortCode, response.Url, callback));
            }, (errResponse) => {
                Debug.Log (shortCode + " - " + errResponse.JSONString);
                callback (null);
            });
        }

        IEnumerator DownloadImage (string shortCode, string url, Action<Sprite> callback) {
            using WWW www = new WWW (url);
            yield return www;

            // An empty error string means the download worked, but the texture is still checked
            // for null before a sprite is made.
            Texture2D texture = string.IsNullOrEmpty (www.error) ? www.texture : null;
            if (texture == null) {
                callback (null);
                yield break;
            }

            texture.name = shortCode;
            Sprite sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
            sprite.name = shortCode;
            callback (sprite);
        }
    }
}
