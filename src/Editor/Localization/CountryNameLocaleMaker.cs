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

        string[] myData = textAssetData.text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

        string[] otherData = newLanguageTextAssetData.text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

        StringBuilder builder = new StringBuilder();

        for (int i = 0; i < otherData.Length && i < myData.Length; i++)
        {
            builder.Append("\"Country_").Append(myData[i]).Append("\":\"").Append(otherData[i]).Append("\",\n");
        }

        Debug.Log(builder.ToString());
    }
}
