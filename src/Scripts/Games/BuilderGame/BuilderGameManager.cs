/*
 * Builder-mode game manager that supplies localized instructions and adds round-weighted score,
 * pushing each new total to the HUD.
 */
using Milenia.Localization;

public class BuilderGameManager : StandardGameManager
{
    public override string instructions
    {
        get
        {
            return LocalizationManager.GetLocalizedValue("InstructionsCubeBuilder");
        }
    }

    public override void StartNewGame()
    {
        base.StartNewGame();
    }

    public override void OnCubesRemoved(int remainingCubes)
    {

    }

    public void AddRoundScore(int round, int blocksRemovedThisRound)
    {
        // For example, round 3 with 4 blocks removed adds 3 * 4 * 35 = 420 points.
        this.score += round * blocksRemovedThisRound * 35;

        HUD.instance.SetScoreText(this.score);
    }
}
