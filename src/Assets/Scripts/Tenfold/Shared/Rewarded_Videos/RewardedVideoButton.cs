/*
 * Offers a bonus for watching a rewarded video. The first instance to wake fetches the last
 * viewing time, and each instance fetches it again on every GameSparks connection. Every second,
 * the button is shown only when more than 15 minutes have passed and an ad is ready. Pressing it,
 * optionally after a yes/no confirmation, records the time and randomly credits scraps or dye on
 * the server. Once the credit responds, the video plays, the award dialog appears, and the bank
 * refresh fires after the dialog hides.
 */
using UnityEngine;
using UnityEngine.UI;
using Milenia.Localization;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Milenia.GameSparks;
using System;
using System.Collections.Generic;
using GameSparks.Api.Requests;

public class RewardedVideoButton: MonoBehaviour {

    [SerializeField] private bool hideButton = true;
    [SerializeField] private ScrapsAwardedDialog scrapsDlg;
    [SerializeField] private DyeAwardedDialog dyeDlg;
    [SerializeField] private bool ShowConfirmation;
    [SerializeField] private GameObject[] synchronisedObjects;
    Image buttonImage;

    /// <summary>
    /// Shared by all instances: requested lets only the first Awake fetch the time, and
    /// timeRetrieved keeps the button off until a fetch completes.
    /// </summary>
    static bool requested, timeRetrieved;
    static DateTime? lastShown;
    void Awake() {
        buttonImage = GetComponent<Image>();
        // The button starts hidden or non-interactive until CheckTime has a retrieved time.
        SetButtonState(false);

        GameSparksManager.instance.onConnected.AddListener(GetLastShownTime);

        GetComponent<Button>().onClick.AddListener(delegate {
                if (!ShowConfirmation)
                    DoBonus();
                else {
                    HUD.instance.yesNoDialog.Show("Watch a short video to gain a bonus reward?",
                        delegate (bool result) {
                            if (result)
                                DoBonus();
                        });
                }
            });

        if (!requested) {
            requested = true;
            GetLastShownTime();
        }
    }

    void GetLastShownTime() {
        var req = new GameSparks.Api.Requests.LogEventRequest_VIDEO_TIME();
        req.SetDurable(true);
        req.Send(response => {
            lastShown = GameSparksManager.GSDateValueToDateTime(response.ScriptData.GetNumber("videoTime"));
            timeRetrieved = true;
        });
    }

    void OnEnable() {
        InvokeRepeating("CheckTime", 0f, 1f);
    }

    void OnDisable() {
        CancelInvoke("CheckTime");
    }

    void CheckTime() {
        if (!timeRetrieved)
            return;

        var waitTime = 15;

        // A null lastShown becomes DateTime's default, which is always far past 15 minutes. For
        // example, shown at 10:00, the button returns after 10:15 if an ad is ready.
        SetButtonState(
            ((DateTime.Now - lastShown.GetValueOrDefault()).TotalMinutes > waitTime)
            & Advertisement.IsReady("rewardedVideo"));
    }

    void SetButtonState(bool visible) {
        // With hideButton, the image and synchronised objects are toggled. Otherwise only
        // interactability changes and the button stays visible.
        if (hideButton) {
            buttonImage.enabled = visible;
            foreach (var obj in synchronisedObjects) {
                obj.SetActive(visible);
            }
        }
        else {
            GetComponent<Button>().interactable = visible;
        }
    }

    void DoBonus() {
        var req = new GameSparks.Api.Requests.LogEventRequest_VIDEO_TIME();
        req.Set_TIME_VALUE(GameSparksManager.DateTimeToGSDateValue(DateTime.Now));
        req.Send(null);
        // Set locally at once so the next CheckTime tick hides the button without waiting for the
        // server.
        lastShown = DateTime.Now;

        buttonImage.enabled = false;

        // Roughly even odds: scraps from a base range of 125 to 250, or dye from 5 to 8, both
        // adjusted by CollectableManager.
        if (UnityEngine.Random.Range(0f, 1f) > 0.5f) {
            ScrapsReward(CollectableManager.GetAdjustedScrapsQty(125, 250));
        }
        else {
            DyeReward(CollectableManager.GetAdjustedDyeQty(5, 8));
        }
    }

    void ScrapsReward(int amount) {

        Analytics.CustomEvent("Rewarded Video Shown",
            new Dictionary<string, object>() {
                { "Reward", "Scraps" },
                { "Qty", amount }
            });

        var req = new GameSparks.Api.Requests.LogEventRequest_ADD_CURRENCY();
        req.SetDurable(true);
        // Currency reference 1 is scraps. The currency is credited first, and the ad, achievements
        // and dialog wait for the server response.
        req
            .Set_CURRENCY_REF(1)
            .Set_AMOUNT(amount)
            .Send((response) => {
                MyAdManager.ShowVideoAd(true, delegate {
                    new Achievements.CollectScrapsAchievements().DoScrapsCollectionAchievements(amount);

                    scrapsDlg.Show(amount);
                    scrapsDlg.Hide(3, delegate {
                        CollectablesDialog.BankUpdateRequired.Invoke();
                    });
                });
            });
    }

    void DyeReward(int amount) {

        Analytics.CustomEvent("Rewarded Video Shown",
            new Dictionary<string, object>() {
                { "Reward", "Dye" },
                { "Qty", amount }
            });

        var req = new GameSparks.Api.Requests.LogEventRequest_ADD_CURRENCY();
        req.SetDurable(true);
        // Reference 2 is dye, with the same credit-then-video order as ScrapsReward.
        req
            .Set_CURRENCY_REF(2)
            .Set_AMOUNT(amount)
            .Send((response) => {
                MyAdManager.ShowVideoAd(true, delegate {
                    Debug.LogWarning("Do dye collection achievements");

                    dyeDlg.Show(amount);
                    dyeDlg.Hide(3, delegate {
                        CollectablesDialog.BankUpdateRequired.Invoke();
                    });
                });
            });
    }
}
