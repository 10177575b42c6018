/*
 * Debug control that asks the server to add the chosen currency by a configured amount, then logs
 * the response and fires the bank refresh event, or logs the error JSON.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;

public class CheatCurrency : MonoBehaviour {

    public enum CurrencyType {
        scraps  = 1,
        dye     = 2
    }

    [SerializeField]
    private CurrencyType currencyType;

    [SerializeField]
    int amountToAdd = 10;

    public void AddCurrency() {
        // The enum's integer is sent as the currency reference, matching the 1 and 2 that the
        // rewarded video uses for scraps and dye.
        new LogEventRequest_ADD_CURRENCY()
        .Set_CURRENCY_REF((int)currencyType)
        .Set_AMOUNT(amountToAdd).Send((LogEventResponse result) => {
            Debug.Log(result.ScriptData.JSON);
            CollectablesDialog.BankUpdateRequired.Invoke();
        }, (errResult) => {
            Debug.Log(errResult.JSONString);
        });
    }
}
