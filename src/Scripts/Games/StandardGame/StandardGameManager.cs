/*
 * Adds collectable bonuses and high-score handling to the base game. Each scored cube whose flag
 * is collected earns a bonus, summed in totalBonusAmount, which a new game resets and the
 * new-high-score message adds to the score. Finishing a game stops play and posts the score before
 * the completed popup, and the base completion runs only after the popup.
 */
using System;
using Milenia.Localization;

public class StandardGameManager : GameManager
{
    public override string instructions
    {
        get
        {
            return LocalizationManager.GetLocalizedValue("InstructionsStandardGame");
        }
    }

    public override void StartNewGame()
    {
        totalBonusAmount = 0;

        base.StartNewGame();

        GetHighScore(() =>
        {
            HUD.instance.SetHiScoreText(hiScore.ToString());
        });
    }

    public override void AddScore()
    {
        // The bonus is worked out from just the points this cube added, the score before and after
        // base.AddScore.
        int previousScore = score;

        base.AddScore();

        string flagName = lastCubeRemoved.imageInfo.tileName;

        if (!CollectableManager.instance.isCollected(flagName))
            return;

        int bonus = CollectableManager.instance.GetBonusAmount(score - previousScore, CollectableManager.instance.GetCollectable(flagName));

        totalBonusAmount += bonus;

        CollectableBonus collectableBonus = CollectableBonus.GetFreeObject();

        // If no free bonus object is available, the bonus still counts but isn't shown.
        if (collectableBonus != null)
        {
            collectableBonus.Show(bonus, lastCubeRemoved.transform.position);
        }
    }

    public override void GameComplete(Action callback = null)
    {
        playing = false;

        // Post now so the new high score message is in before the award sequence checks for it
        PostScore();

        StandardGameCompletedPopup.Show(() =>
        {
            base.GameComplete(callback);
        });
    }

    protected override void DisplayHighScoreMessage()
    {
        hiScore = score + totalBonusAmount;

        HUD.instance.SetHiScoreText(hiScore.ToString());

        HUD.instance.ShowComboText(LocalizationManager.GetLocalizedValue("NewHighScore"));
    }
}
