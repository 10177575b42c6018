/*
 * Holds the active key-to-text table and the LocalizedText components to refresh when it changes.
 * The static constructor loads the bundled English table, then tries the saved language. A
 * language is read from a cached file under persistentDataPath if one exists, otherwise from the
 * bundled resource. GetLocalizedValue looks keys up in whichever table is current.
 */
using Milenia.GameSparks;
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Milenia.Localization
{
    public class LocalizationManager : MonoBehaviour
    {
        /// <summary>
        /// Replaced wholesale on each successful load, never merged, so a key missing from the
        /// current language returns MISSING_KEY rather than the English text.
        /// </summary>
        static public Dictionary<string, string> localizedText;

        const string MISSING_KEY = "Localized text not found";

        static public string currentLanguage
        {
            get { return _currentLanguage; }
        }

        static List<LocalizedText> localisedTexts = new List<LocalizedText>();

        /// <summary>
        /// Changes only when a table for the requested language is found, so after a failed load it
        /// still names the previous language.
        /// </summary>
        static string _currentLanguage = "English";

        static LocalizationManager()
        {
            localizedText = JsonMapper.ToObject<Dictionary<string, string>>(Resources.Load<TextAsset>("LocaleFiles/English").text);
            // English is loaded first so a table is in place even when the saved language has no
            // file.
            LoadLocalizedText(PlayerPrefs.GetString("Language", "English"));
        }

        static public void LoadLocalizedText(string language)
        {
            LoadLocalizedText(language, false);
        }

        static void LoadLocalizedText(string language, bool checkCloud)
        {
            checkCloud = false;

            string dataPath = Path.Combine(Application.persistentDataPath, "LocaleFiles");

            if (!Directory.Exists(dataPath))
            {
                Directory.CreateDirectory(dataPath);
            }

            string fileName = Path.Combine(dataPath, language + ".txt");

            // The cached file takes precedence over the bundled resource; for example, French.txt
            // under persistentDataPath wins over Resources/LocaleFiles/French.
            if (File.Exists(fileName))
            {
                Debug.Log("Loading cached cloud locale file");

                _currentLanguage = language;

                localizedText = JsonMapper.ToObject<Dictionary<string, string>>(File.ReadAllText(fileName));
            }
            else
            {
                TextAsset myData = Resources.Load<TextAsset>("LocaleFiles/" + language);

                // If neither source exists, nothing changes and the previous table and language
                // remain.
                if (myData != null)
                {
                    Debug.Log("Loading bundled asset file");
                    _currentLanguage = language;

                    localizedText = JsonMapper.ToObject<Dictionary<string, string>>(myData.text);
                }
            }

            if (checkCloud)
            {
                Debug.Log("Checking cloud for updates...");

                string key = "LANGUAGE_" + _currentLanguage;

                GameSparksManager.DownloadText(key, (localeText) =>
                {
                    if (!string.IsNullOrEmpty(localeText))
                    {
                        Debug.Log("Locale update downloaded.");

                        localizedText = JsonMapper.ToObject<Dictionary<string, string>>(new JsonReader(localeText));

                        File.WriteAllText(fileName, localeText);

                        RefreshAll();
                    }

                    LanguageSelectionDialog.AddToggles();
                });
            }
        }

        static public void RefreshAll()
        {
            foreach (LocalizedText current in localisedTexts)
            {
                // Unity's overloaded null check treats destroyed components as null, so those
                // entries are skipped.
                if (current != null) current.Refresh();
            }
        }

        static public string GetLocalizedValue(string key)
        {
            // "none" in any case, with or without surrounding spaces, maps to empty text instead
            // of a lookup.
            if (key.ToLower().Trim() == "none")
            {
                return string.Empty;
            }

            string result = MISSING_KEY;

            if(localizedText.ContainsKey(key))
            {
                result = localizedText[key];
            }

            return result;
        }

        static public void AddTextObject(LocalizedText text)
        {
            // Destroyed components are purged on each registration so the list does not fill with
            // dead entries. A component that registers twice is kept twice.
            localisedTexts.RemoveAll(current => current == null);
            localisedTexts.Add(text);
        }
    }
}
