/*
 * Singleton dialog that announces a dye award. Awake registers the instance and finds the Message
 * label, and Start hides the object. Show writes the amount, the localized dye word and a smaller
 * white description line, then opens the TweenDialog. Hide closes it after an optional delay and
 * then runs the callback.
 */
using System;
using TMPro;
using UnityEngine;
using Milenia.Localization;

public class DyeAwardedDialog : MonoBehaviour
{
    public static DyeAwardedDialog instance;
    TextMeshProUGUI messageText;

    void Awake() {
        instance = this;
        messageText = transform.FindAnyChild<TextMeshProUGUI>("Message");
    }

    void Start() {
        gameObject.SetActive(false);
    }

    public void Show(int dyeCount) {
        string dyeString = LocalizationManager.GetLocalizedValue("BonusDialogDye");
        string bonusDesc = LocalizationManager.GetLocalizedValue("BonusDialogScrapsDescription");
        messageText.SetText(string.Format("{0} {1}\n<size=50%><color=white>{2}", dyeCount, dyeString, bonusDesc));
        GetComponent<TweenDialog>().ShowDialog();
    }

    public void Hide(float delay = 0, Action callback = null) {
        GetComponent<TweenDialog>().HideDialogDelayed(delay, callback);
    }
}
