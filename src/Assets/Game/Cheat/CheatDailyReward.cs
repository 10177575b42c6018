/*
 * Debug control that saves yesterday's date under a stored key, then shows the daily reward.
 */
using UnityEngine;

public class CheatDailyReward : MonoBehaviour
{
    public void DoDailyReward() {
        Milenia.PlayerPrefsSerialiser.Save("100634", System.DateTime.Today.AddDays(-1).ToBinary());
        DailyReward.Instance.Show(0);
    }
}
