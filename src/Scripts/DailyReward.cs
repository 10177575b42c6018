using System;
using UnityEngine;
using JacobGames.SuperInvoke;
using Milenia.GameSparks;
using GameSparks.Api.Requests;
using TMPro;
using Milenia;

public class DailyReward : Singleton< DailyReward >
{
    [SerializeField]
    TextMeshProUGUI rewardText;

    [SerializeField]
    TextMeshProUGUI levelText;

    int amount = 0;

    string defaultDate;

    protected override void Awake()
    {
        base.Awake();

        // Fallback for "bnsd" that lies a week back, so a missing saved date counts as more than a
        // day old and resets the level.
        defaultDate = DateTime.Today.AddDays(-7).ToBinary().ToString();

        // Show the popup once we are connected

        GameSparksManager.instance.onConnected.AddListener(() =>
        {
            Show();
        });
    }

    /// <summary>
    /// Runs only when IsReady allows it, and IsReady stamps today's date itself. Example of the
    /// award: with level 4 and 200 collectables, the percentage is 0.5, the extra is 2 * 1.5 / 4 +
    /// 2 = 2.75, and the amount is 2 + 0 + 2 = 4, shown as "Level 3".
    /// </summary>
    public void Show(float delay = 1f)
    {
        if (!IsReady())
            return;

        SuperInvoke.Run(delay, () =>
        {
            // Get the bonus level, make sure it has been clamped between 2 and 8
            float bonusLevel = Mathf.Clamp(PlayerPrefs.GetFloat("bnsl", 2), 2, 8);

            // Get the last time this bonus was awarded
            DateTime lastDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("bnsd", this.defaultDate)));

            // If it's older than a day then reset the level to bronze
            if ((DateTime.Today.Subtract(lastDate).TotalDays) > 1)
                bonusLevel = 2;

            // Update the level display
            levelText.text = "Level " + (bonusLevel - 1).ToString();

            // Award a proportion of extra points based on the number of collectables you have previously won

            float collectablePercentage = CollectableManager.instance.GetCollectedTotal() / 400f;

            // Bump up the previous bonus level so we do not have to be at least level 2 to start receiving bonuses
            float extraAmountPerLevel = (bonusLevel - 2) * (1 + collectablePercentage) / 4;

            // Factor in the current bonus level so if you have won gold you get more conin than if you have won bronze
            extraAmountPerLevel += bonusLevel - 2;

            // 2 coins awarded plus an extra one once everything is collected plus an extra number of coins
            // based on the gold level of the award
            amount = 2 +  ((int)collectablePercentage) + ((int)extraAmountPerLevel);

            // Update the doughnut dye amount display
            this.rewardText.text = string.Format("{0} Dye!", this.amount);

            // Increment that bonus level
            PlayerPrefs.SetFloat("bnsl", bonusLevel + 1);

            // Set the date to today
            PlayerPrefs.SetString("bnsd", DateTime.Today.ToBinary().ToString());

            // Checked again after the delay. A new player still has level and date saved above,
            // but gets no dialog and no currency.
            if (GameSparksManager.instance.player.newPlayer)
                return;

            SuperInvoke.Run(2f, () =>
            {
                var dialog = GetComponent<TweenDialog>();

                dialog.ShowDialog(null);

                dialog.HideDialogDelayed(5f);

                // Reads the field amount when this inner callback runs, two seconds after it was
                // set above.
                new LogEventRequest_ADD_CURRENCY()
                    .Set_CURRENCY_REF(2)    // Dye
                    .Set_AMOUNT(amount)
                    .SetDurable(true)
                    .Send();

            });
        });
    }

    /// <summary>
    /// Allows the reward at most once per calendar day. Every path that saves today uses up the
    /// day. New players are stamped and refused, so their first reward comes the next day.
    /// </summary>
    bool IsReady()
    {
        var savedDate = PlayerPrefsSerialiser.Load("100634", DateTime.Today.AddDays(-7).ToBinary());

        if (GameSparksManager.instance.player.newPlayer)
        {
            SaveDate();

            return false;
        }

        var date = DateTime.FromBinary(savedDate);

        var datedif = (DateTime.Today).Subtract(date);

        // Both dates are midnights, so TotalDays is a whole number, and ≥ 1 means any earlier day.
        if (datedif.TotalDays >= 1f)
        {
            SaveDate();

            return true;
        }

        return false;
    }

    static void SaveDate()
    {
        PlayerPrefsSerialiser.Save("100634", DateTime.Today.ToBinary());
        // Written to disk at once, so a restart the same day does not offer the reward again.
        PlayerPrefs.Save();
    }

    public void Hide()
    {
        // Goes through the singleton instance rather than this component.
        Singleton<DailyReward>.Instance.GetComponent<TweenDialog>().HideDialog();
    }
}
