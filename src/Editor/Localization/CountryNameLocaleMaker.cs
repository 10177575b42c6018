/*
 * On start, loads the English country-name list and the list named by countryName from Resources,
 * pairs them line by line, and logs one "Country_<English>":"<other>" entry per pair, ready to
 * paste into a locale file.
 */
using System;
using System.Text;
using UnityEngine;

public class CountryNameLocalMaker : MonoBehaviour
{
    [SerializeField]
    string countryName;

    void Start()
    {
        TextAsset textAssetData = Resources.Load<TextAsset>("CountryNames/English");

        TextAsset newLanguageTextAssetData = Resources.Load<TextAsset>("CountryNames/" + countryName);

        string[] englishNames = textAssetData.text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

        string[] otherNames = newLanguageTextAssetData.text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

        StringBuilder builder = new StringBuilder();

        // Lines are paired by position and blank lines are dropped first, so both files must list
        // countries in the same order; pairing stops at the shorter list.
        for (int i = 0; i < otherNames.Length && i < englishNames.Length; i++)
        {
            builder.Append("\"Country_").Append(englishNames[i]).Append("\":\"").Append(otherNames[i]).Append("\",\n");
        }

        Debug.Log(builder.ToString());
    }
}
