/*
 * Shows a dialog announcing an awarded scrap count, built from two localized strings, with showing
 * and hiding passed to the attached TweenDialog; callers reach it through the static instance set
 * in Awake.
 */
using System;
using TMPro;
using UnityEngine;
using Milenia.Localization;

public class ScrapsAwardedDialog : MonoBehaviour {

public static ScrapsAwardedDialog instance;

	private TextMeshProUGUI messageText;

	void Awake () {
		instance = this;
		messageText = transform.FindAnyChild<TextMeshProUGUI>("Message");
	}

	void Start () {
		gameObject.SetActive(false);
	}

	public void Show(int scrapsCount)
	{		
		string scraps = LocalizationManager.GetLocalizedValue("BonusDialogScraps");
		string desc = LocalizationManager.GetLocalizedValue("BonusDialogScrapsDescription");
		// For 5 scraps, line one is the count and the localized word; the description follows at
		// half size in white.
		messageText.SetText(string.Format("{0} {1}\n<size=50%><color=white>{2}", scrapsCount, scraps, desc));

		GetComponent<TweenDialog>().ShowDialog(null);
	}

	public void Hide(float delay = 0f, System.Action callback = null)
	{
		GetComponent<TweenDialog>().HideDialogDelayed(delay, callback);
	}

}
