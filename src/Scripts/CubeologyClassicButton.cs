/*
 * Runs a button that opens a store page, plus an optional toggle that saves the player's choice to
 * hide it in PlayerPrefs; OnEnable deactivates the object when hidden unless alwaysShow is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class CubeologyClassicButton : MonoBehaviour
{
    [SerializeField]
    private bool alwaysShow;
    /// <summary>
    /// A missing key reads as 0, so the button shows until the toggle has been turned on.
    /// </summary>
    public bool canShow{ get { return !Convert.ToBoolean(PlayerPrefs.GetInt("HideCubeologyClassicButton", 0)); } }
    void Awake()
    {
        Toggle toggle = GetComponentInChildren<Toggle>(true);

        if (toggle)
        {
            toggle.onValueChanged.AddListener(value =>
            {
                PlayerPrefs.SetInt("HideCubeologyClassicButton", Convert.ToInt16(toggle.isOn));
                PlayerPrefs.Save();
            });
        }

        GetComponentInChildren<Button>(true).onClick.AddListener(() =>
        {
            Analytics.CustomEvent("CubologyClassicButton", new Dictionary<string, object>());

            Application.OpenURL("market://details?id=com.milenia.cubeology");
        });

    }
    void OnEnable()
    {
        if (!alwaysShow && !canShow)
        {
            gameObject.SetActive(false);
            return;
        }
    }
}
