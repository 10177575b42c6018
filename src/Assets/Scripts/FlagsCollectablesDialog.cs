/*
 * Flag version of the dialog: clicking a slot also opens the flag info window. Buying checks the
 * bank and either shows a not-enough message with a promo action, or sends a purchase with the
 * scrap and dye cost. On success it re-downloads the collection, then posts the new total,
 * redraws, refreshes the info window, swaps the sprite texture and shows a localized confirmation.
 * The total text sums quantities instead of counting names.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

using TMPro;

using Milenia.Localization;
using Milenia.GameSparks;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using System.Collections.Generic;

public class FlagsCollectablesDialog : CollectablesDialog {
	
	public override void OnSlotClicked(CollectableSlot slot)
	{
		base.OnSlotClicked(slot);
		FlagInfoWindow.Show(slot);
	}

	public override void OnBuyButtonClicked ()
	{
        // A fresh lookup, so the cost reflects the current qty rather than the one stored at click
        // time.
        CollectableManager.Collectable flag = CollectableManager.instance.GetCollectable(selectedItem.name);

		if(!bank.CanAfford(CollectableManager.instance.GetCollectableCost(flag))) {
            MessageDialog.instance.Show(LocalizationManager.GetLocalizedValue("CollectablesDialogNotEnoughScraps"), LocalizationManager.GetLocalizedValue("CollectablesDialogBuyFlag"), null, () => { IAPPromo.ShowPromo("testPromo"); }, fontSize: 50);
        } else {
			Analytics.CustomEvent("BuyFlag", new Dictionary<string, object> {
				{ "Name", flag.name }
			});

            //purchase this flag
            CollectableCost cost = CollectableManager.instance.GetCollectableCost(flag);
            new LogEventRequest_ADD_COLLECTIBLE_2().Set_NAME(flag.name).Set_CURRENCY1_COST(cost.scraps).Set_CURRENCY2_COST(cost.dye).Send((response) => {
				new Achievements.CollectFlagsAchievements().DoFlagsCollectionAchievements(1);
				CollectableManager.instance.DownloadCollection(() => {

					// Posted after the download, so the total already includes the purchased flag.
					CollectableManager.instance.PostFlagsCount(CollectableManager.instance.GetCollectedTotal());

					ShowCollectables();
					FlagInfoWindow.DisplayFlagInfo();
					CollectableManager.instance.SetSpriteAssetTexture(flag.name);

                    MessageDialog.instance.Show(string.Format(LocalizationManager.GetLocalizedValue("CollectablesDialogFlagPurchased"), LocalizationManager.GetLocalizedValue("Country_" + flag.name)), LocalizationManager.GetLocalizedValue("CollectablesDialogBuyFlag"), null, null, 35);
                });

                // Fires as soon as the purchase succeeds, without waiting for the re-download.
                BankUpdateRequired.Invoke();

            }, (errResponse) => {
                Debug.Log(errResponse.JSONString);
                // Shows the raw error JSON from the response.
                MessageDialog.instance.Show(errResponse.Errors.JSON, LocalizationManager.GetLocalizedValue("CollectablesDialogBuyFlag"), null, null, 35);
            });

        }
	}

	public override void SetTotalCollectedText()
	{
		// Counts duplicate copies too, unlike the base dialog's unique count.
		totalCollectedText.SetText(string.Format("{0} {1}", CollectableManager.instance.GetCollectedTotal(), LocalizationManager.GetLocalizedValue("CollectablesDialogCollected")));
	}
}
