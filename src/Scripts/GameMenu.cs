/*
 * Wires the child button named SoundSettingsButton to open the sound options on
 * SoundManager.instance when clicked.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Milenia.GameSparks;
using GameSparks.Core;
using Newtonsoft.Json;
using UnityEngine.Analytics;

public class GameMenu : MonoBehaviour
{
    void Awake()
    {
        transform.FindAnyChild<Button>("SoundSettingsButton").onClick.AddListener(() =>
        {
            SoundManager.instance.ShowSoundOptions();
        });
    }
    void Update()
    {
    }
}
