/*
 * Caches the player's scraps and dye counts and mirrors each into an on-screen label. The counts
 * are refreshed from the server's account details, with the first currency as scraps and the
 * second as dye. A refresh runs when the instance method is called or, while the component is
 * enabled, whenever the collectables bank update event fires. CollectableCost pairs the two
 * amounts, and CanAfford checks a cost against the cached counts.
 */
using UnityEngine;
using GameSparks.Api.Requests;
using System;
using TMPro;

public struct CollectableCost {
    public int scraps;
    public int dye;

    public static CollectableCost empty { get { return new CollectableCost(); }}

    public override string ToString() {
        return string.Format("{{scraps: {0}, dye: {1}}}", scraps, dye);
    }

    public string ToTMProString() {
        return string.Format("<sprite=\"ClothScrapsForInfoDialog\" index=0> {0} <sprite=\"PotionForInfoDialog\" index=0> {1}", scraps, dye);
    }
}

public class Bank : MonoBehaviour {

	public int scrapsCount {
        get { return _scrapsCount; }
        private set { 
            _scrapsCount = value;
            // Each assignment also rewrites the label, so the count and its text stay in step.
            scrapsText.SetText("{0}", (float)scrapsCount);
        }
    }

    public int dyeCount {
        get { return _dyeCount; }
        private set { 
            _dyeCount = value;
            dyeText.SetText("{0}", (float)_dyeCount);
        }
    }

    int _scrapsCount;
    int _dyeCount;

    [SerializeField]
    TextMeshProUGUI scrapsText;
    [SerializeField]
    TextMeshProUGUI dyeText;

    void OnEnable() {
        // Subscribing in OnEnable and unsubscribing in OnDisable means a disabled bank ignores
        // update events.
        CollectablesDialog.BankUpdateRequired.AddListener(_downloadCurrencyCounts);
    }

    void OnDisable() {
        CollectablesDialog.BankUpdateRequired.RemoveListener(_downloadCurrencyCounts);
    }

    public void DownloadCurrencyCounts(System.Action callback) {
        DownloadCurrencyCounts((scraps, dye) => {
            scrapsCount = scraps;
            dyeCount = dye;
            if (callback != null) callback();
        });
    }

    void _downloadCurrencyCounts() {
        DownloadCurrencyCounts((scraps, dye) => {
            scrapsCount = scraps;
            dyeCount = dye;
        });
    }

    public static void DownloadCurrencyCounts(Action<int, int> callback) {
        new AccountDetailsRequest().Send((response) => {
            // A null currency value becomes 0 before the cast to int.
            if (callback != null) callback((int)response.Currency1.GetValueOrDefault(), (int)response.Currency2.GetValueOrDefault());
        });
    }

    /// <summary>
    /// Compares against the cached counts, so the answer is only as fresh as the last download. An
    /// empty cost passes whenever both counts are non-negative.
    /// </summary>
    public bool CanAfford(CollectableCost cost) {
        return scrapsCount >= cost.scraps && dyeCount >= cost.dye;
    }
}
