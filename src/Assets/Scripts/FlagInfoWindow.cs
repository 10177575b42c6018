/*
 * Displays details of the flag in a selected collectable slot. The slot's sprite name looks up the
 * collectable, and its localized country name, collection date, quantity, bonus percent and cost
 * fill the five info texts in order. Show stores the slot in a static field before DisplayFlagInfo
 * reads it, so DisplayFlagInfo depends on Show having run first. The more-info button fetches text
 * keyed by the stored flag's name and shows it in a separate dialog.
 */
using Milenia.GameSparks;
using Milenia.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FlagInfoWindow : Singleton<FlagInfoWindow> {

	[SerializeField] Image flagImage;
	[SerializeField] TextMeshProUGUI[] infoTexts;
	[SerializeField] FlagInfoDialog infoDialog;
	[SerializeField] Bank bank;

	static CollectableSlot slot;
	static CollectableManager.Collectable flag;

	protected override void Awake() {
		base.Awake();
	}

	void Start () {
		gameObject.SetActive(false);
	}

	public static void Show (CollectableSlot selectedSlot) {

		slot = selectedSlot;
		DisplayFlagInfo();

		// The callback is empty, so the window opens without waiting for this download.
		Singleton<FlagInfoWindow>.Instance.bank.DownloadCurrencyCounts(()=>{ });

		Singleton<FlagInfoWindow>.Instance.GetComponent<TweenDialog>().ShowDialog(()=>{ });
	}

	public static void DisplayFlagInfo()
	{
		flag = CollectableManager.instance.GetCollectable(slot.image.sprite.name);

		Singleton<FlagInfoWindow>.Instance.flagImage.sprite = slot.image.sprite;
		Singleton<FlagInfoWindow>.Instance.infoTexts[0].SetText(LocalizationManager.GetLocalizedValue("Country_" + flag.name));

		int bonus = CollectableManager.instance.GetCollectableBonusPercent(flag);
		CollectableCost cost = CollectableManager.instance.GetCollectableCost(flag);

		// A null collection date shows as dashes.
		Singleton<FlagInfoWindow>.Instance.infoTexts[1].SetText(flag.dateCollected != null ? flag.dateCollected.Value.ToLongDateString() : "---");
		Singleton<FlagInfoWindow>.Instance.infoTexts[2].SetText(flag.qty.ToString());
		Singleton<FlagInfoWindow>.Instance.infoTexts[3].SetText(bonus.ToString() + "%");
		Singleton<FlagInfoWindow>.Instance.infoTexts[4].SetText(cost.ToTMProString());
	}

	public void Hide () {
		Singleton<FlagInfoWindow>.Instance.GetComponent<TweenDialog>().HideDialog(null);
	}

	public void OnMoreInfoButtonClicked()
	{
        // Spaces, apostrophes and ampersands become underscores, so "Trinidad & Tobago" requests
        // FLAG_INFO_Trinidad___Tobago.
        GameSparksManager.DownloadText("FLAG_INFO_" + flag.name.Replace(" ", "_").Replace("'","_").Replace("&","_"), (info) =>
		{
		    // Whitespace-only text falls back to a placeholder message.
		    if(info.Trim() == string.Empty) info = "<align=center>No info about this flag available yet, please check again later.";
            infoDialog.Show(info);
		});
	}
}
