/*
 * A standard game that also points its CubeToMatch display at a random cube's picture. After each
 * match it picks from the active cubes, and after a block reset it picks from all cubes.
 */
using System.Collections.Generic;
using Milenia.Localization;
using UnityEngine;

public class MatchItGameManager : StandardGameManager
{
    public CubeToMatch cubeToMatch;

    public override string instructions
    {
        get
        {
            return LocalizationManager.GetLocalizedValue("InstructionsMatchItGame");
        }
    }

    protected override void Awake()
    {
        base.Awake();

        currentBlock.BlocksMatched += () =>
        {
            SetCubeToMatch(currentBlock.activeCubes);
        };
    }

    public override void OnCubesRemoved(int remainingCubes)
    {
        // A full count comes from Block.Reset, once the new pictures are on every cube
        if (remainingCubes == currentBlock.allCubes.Count)
        {
            SetCubeToMatch(currentBlock.allCubes);
        }

        base.OnCubesRemoved(remainingCubes);
    }

    void SetCubeToMatch(List<Cube> cubes)
    {
        // With no cubes the old picture stays, because Random.Range(0, 0) gives 0, an index the
        // empty list doesn't have.
        if (cubes.Count == 0)
            return;

        cubeToMatch.SetPicture(cubes[Random.Range(0, cubes.Count)].imageInfo);
    }
}
