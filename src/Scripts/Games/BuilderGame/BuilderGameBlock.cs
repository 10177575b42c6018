/*
 * Drives the builder variant of a block. Reset hides all cubes, reassembles every other one of the
 * first 36 children and starts the AddBlocks coroutine. Each round waits up to timeDelay seconds,
 * or less once no two enabled cubes share a tile. It then brings back hidden cubes, reports the
 * round and the cubes cleared in it to BuilderGameManager, and shortens the next wait. The game
 * ends when every cube is enabled. RemoveMatchingCubes is overridden to count removals for the
 * round score.
 */
using JacobGames.SuperInvoke;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuilderGameBlock : Block
{
    BuilderGameManager gameManager;

    float timeDelay;

    int rounds = 0;

    List<Cube> cubes = new List<Cube>();

    public int blocksRemovedThisRound = 0;

    public override void Awake()
    {
        base.Awake();

        gameManager = (BuilderGameManager)GameManager.instance;

        for(int i = 0; i < this.transform.childCount; i++)
        {
            this.cubes.Add(this.transform.GetChild(i).GetComponent<Cube>());
        }
    }

    public override void Reset()
    {
        // Stops any AddBlocks loop left running from the previous game before the new one is
        // started below.
        StopAllCoroutines();

        rounds = 0;

        blocksRemovedThisRound = 0;

        timeDelay = 20;

        this.gameObject.SetActive(true);

        this.activeCubesCount = this.transform.childCount;

        this.selectedCubes.Clear();

        HUD.instance.selectedCubeDisplay.Hide();

        foreach (Cube cube in cubes)
        {
            cube.Reset();

            cube.gameObject.SetActive(false);
        }

        // Only even child indices 0 to 34 are reassembled, so 18 cubes start the game; the block
        // needs at least 35 children or GetChild throws.
        for (int i = 0; i < 36; i += 2)
        {
            this.transform.GetChild(i).GetComponent<Cube>().Reset();

            this.transform.GetChild(i).GetComponent<Cube>().DoAssembleAnimation(duration: 2f, easeType: GoEaseType.BounceOut);
        }

        StartCoroutine("AddBlocks");
    }

    IEnumerator AddBlocks()
    {
        while (true)
        {
            // The end check runs before each round, so the game ends once the previous round has
            // filled every slot.
            if (GetEnabledBlockCount() == this.transform.childCount)
            {
                DoEndOfGame();

                yield break;
            }

            // While more than 12 cubes are hidden, each hidden cube has a 50% chance of returning;
            // with 12 or fewer hidden, every one returns. For example, 36 children and 20 enabled
            // gives 20 < 24, so 50.
            int chance = GetEnabledBlockCount() < this.transform.childCount - 12 ? 50 : 100;

            float nextBlockTime = Time.time + this.timeDelay;

            // Polls every half second and stops waiting as soon as the timer runs out or no
            // matching pair is left to clear.
            while (Time.time < nextBlockTime && HasPair())
            {
                yield return new WaitForSeconds(0.5f);
            }

            // Each round waits half a second less: 20 s, then 19.5, 19 and so on. Once the delay
            // reaches zero or below, rounds follow each other without waiting.
            this.timeDelay -= 0.5f;

            this.AddBlock(chance);

            this.rounds++;

            this.gameManager.AddRoundScore(rounds, this.blocksRemovedThisRound);

            this.blocksRemovedThisRound = 0;
        }
    }

    void AddBlock(int chance)
    {
        int count = 0;

        for (int i = 0; i < cubes.Count; i++)
        {
            Cube c = cubes[i];

            if (!c.gameObject.activeSelf)
            {
                if (Random.Range(0, 100) < chance)
                {
                    c.Reset();

                    c.DoAssembleAnimation(duration: 1f, easeType: GoEaseType.BackOut);

                    // count is compared before it is incremented, so at most 13 cubes come back in
                    // one call.
                    if (count++ == 12)
                        break;
                }
            }
        }
    }

    bool HasPair()
    {
        // Compares every enabled cube with every other one, so any two cubes sharing a tile number
        // count as a pair.
        List<Cube> others = this.GetEnabledCubes();

        for(int j = 0; j < others.Count; j++)
        {
            Cube source = others[j];

            foreach (Cube cube in others)
            {
                if (cube != source && cube.imageInfo.tileNumber == source.imageInfo.tileNumber)
                    return true;
            }
        }

        return false;
    }

    List<Cube> GetEnabledCubes()
    {
        List<Cube> enabledCubes = new List<Cube>();

        for(int i = 0; i < cubes.Count; i++)
        {
            Cube cube = cubes[i];

            if (cube.gameObject.activeSelf)
                enabledCubes.Add(cube);
        }

        return enabledCubes;
    }

    int GetEnabledBlockCount()
    {
        int activeCount = 0;

        for (int i = 0; i < cubes.Count; i++)
        {
            Cube cube = cubes[i];

            if (cube.gameObject.activeSelf)
                activeCount++;
        }

        return activeCount;
    }

    void DoEndOfGame()
    {
        HUD.instance.selectedCubeDisplay.Hide();

        foreach (Cube cube in selectedCubes)
        {
            cube.Reset();
        }

        selectedCubes.Clear();

        GameManager.instance.GameComplete();
    }

    protected override void RemoveMatchingCubes()
    {
        // Counts two cubes per call toward this round's score, before the base removal runs.
        blocksRemovedThisRound += 2;

        base.RemoveMatchingCubes();
    }
}
