using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class GamesAndProgressTests
{
    /// <summary>
    /// Reads the state file afresh on each call, so a value taken from it is a snapshot; tests call
    /// it again after a Wait to see what the game has posted since.
    /// </summary>
    static JObject Server() { return JObject.Parse(File.ReadAllText(DataFile("GameSparks/state.json"))); }
    /// <summary>
    /// Takes the first entry under players as this device's player. EditMe edits the same entry,
    /// and rivals added there are appended after it in the JObject, so it stays first.
    /// </summary>
    static JObject Me() { return (JObject)((JObject)Server()["players"]).Properties().First().Value; }

    static void Connected()
    {
        Start();
        // Login counts as done once the toast shows a name. Achievements load after that, and
        // tests that read progress or open the collection need both.
        Assert.True(Until(() => Shows("LoginToast/DisplayName") != ""), "no login toast");
        Assert.True(Until(() => Achievements.AchievementsManager.Instance.achievementsLoaded), "no achievements");
    }

    // The block's cubes grouped by the picture they show (their uv rectangle).
    static List<string[]> Pairs()
    {
        // Each line is split at ": " into a path and a value and grouped by value. Each group
        // keeps the names after the last slash, so lines ".../Block/Cube3: R" and
        // ".../Block/Cube9: R" give ["Cube3", "Cube9"]. A group of odd length holds a cube with no
        // partner.
        return Screen().Where(l => l.Contains("/Block/Cube")).Select(l => l.Split(": ")).GroupBy(p => p[1])
            .Select(g => g.Select(p => p[0].Substring(p[0].LastIndexOf('/') + 1)).ToArray()).ToList();
    }

    static void StartGame(string button, string shape = "CubeButton")
    {
        Click(button);
        Click(shape);
        Assert.True(Until(() => Host.Find("TouchInstructions") != null), "no touch instructions");
        Click("TouchInstructions");
        Wait(2);
        // A dialog may or may not follow the start. It is cancelled only when it is found with
        // header text, so its absence does not fail the helper.
        if (Host.Find("MessageDialog") != null && Shows("MessageDialog/HeaderText") != "") Click("MessageDialog/CancelButton");
        Wait(1);
    }

    [Fact]
    public void StartChoosesTheRegionThenConnectsAndWelcomesThePlayer()
    {
        // The country comes from this variable, with DE leading to the Europe settings. The
        // finally block clears it so later tests do not inherit it.
        System.Environment.SetEnvironmentVariable("CUBEOLOGY_COUNTRY", "DE");
        try
        {
            Start();
            Assert.True(Until(() => Shows("LoginToast/DisplayName") != ""), "no login toast");
            Assert.Equal("EuropeSettings", PlayerPrefs.GetString("CachedGSManager"));
            var me = Me();
            Assert.Equal((string)me["displayName"], Shows("LoginToast/DisplayName"));
            Assert.Equal(File.ReadAllText(DataFile("DeviceId.txt")).Trim(), (string)me["deviceIds"][0]);
            Assert.StartsWith("AVATAR_", Shows("LoginToast/Avatar"));
            Restart(); // the chosen region is kept: no region selector
            Assert.Null(Host.Find("InitialSettings"));
            Assert.NotNull(Host.Find("EuropeSettings"));
            System.Environment.SetEnvironmentVariable("CUBEOLOGY_COUNTRY", "AQ"); // in none of the regions
            Start();
            Assert.True(Until(() => Shows("LoginToast/DisplayName") != ""), "no login toast");
            // A country in no region keeps the region cached by the first start instead of
            // replacing it.
            Assert.Equal("EuropeSettings", PlayerPrefs.GetString("CachedGSManager"));
        }
        finally { System.Environment.SetEnvironmentVariable("CUBEOLOGY_COUNTRY", null); }
    }

    static void PlayAllPairs()
    {
        // Pairs is read once, so cubes that arrive while playing are not clicked. Within a group,
        // cubes are clicked two by two, and i + 1 < p.Length leaves the last cube of an odd group:
        // a group of 3 plays only its first two.
        foreach (var p in Pairs()) for (int i = 0; i + 1 < p.Length; i += 2) { Click(p[i]); Click(p[i + 1]); Wait(0.5f); }
    }

    /// <summary>
    /// Takes the text after the last space, so "Cube score: 120" gives 120. "-25" has no space, so
    /// LastIndexOf gives -1, Substring starts at 0 and the whole text parses to -25.
    /// </summary>
    static int Num(string shown) { return int.Parse(shown.Substring(shown.LastIndexOf(' ') + 1)); }

    [Fact]
    public void StandardGamePlayedToItsEndPostsTheScoreAndGrantsTheAward()
    {
        Start();
        PlayerPrefs.SetInt("tWin", 100); // the flag award is due at the end of the next game
        PlayerPrefs.Save();
        Restart();
        Assert.True(Until(() => Shows("LoginToast/DisplayName") != ""));
        StartGame("StandardGameButton");
        Assert.Equal(26, Pairs().Sum(p => p.Length));
        PlayAllPairs();
        Wait(3);
        int score = Num(Shows("ScoreText"));
        Assert.True(score > 0);
        Assert.Equal("Cube score: " + score, Shows("CubeScoreText"));
        // A leaderboard is an object keyed by player; First.First is the value of its first
        // property, and SCORE is read from that entry.
        Assert.Equal(score, (int)Server()["leaderboards"]["HIGH_SCORES.GAME_MODE.StandardGame"].First.First["SCORE"]);
        Click("GameCompletedOkButton");
        Wait(1);
        // Single fails unless the player holds exactly one collectable, the awarded flag, and the
        // dialog's image must show that same name.
        var flag = ((JObject)Me()["collectables"]).Properties().Single().Name;
        Assert.Equal(flag, Picture("FlagCollectedDialog/FlagImage"));
        Wait(8);
        Assert.Equal(score.ToString(), Shows("HiScoreText")); // the new high score
        Click("PlayAgainButton");
        Wait(3);
        // Play again starts from a zero score and a full block of 26 cubes.
        Assert.Equal("0", Shows("ScoreText"));
        Assert.Equal(26, Pairs().Sum(p => p.Length));
    }

    [Fact]
    public void BuilderGameAddsCubesEachRoundScoresTheRoundAndEndsWhenFull()
    {
        Connected();
        StartGame("BuilderGameButton");
        // The builder block starts with 18 cubes, and one matched pair takes it to 16.
        Assert.Equal(18, Pairs().Sum(p => p.Length));
        var pair = Pairs().First(p => p.Length >= 2);
        Click(pair[0]);
        Click(pair[1]);
        int afterPair = Num(Shows("ScoreText"));
        Assert.Equal(16, Pairs().Sum(p => p.Length));
        Wait(20);
        // The end of the round adds 70, written 1 × 2 × 35, to the score read after the pair, and
        // new cubes come in.
        Assert.Equal(afterPair + 1 * 2 * 35, Num(Shows("ScoreText")));
        Assert.True(Pairs().Sum(p => p.Length) > 16);
        // Rounds go on until the block is full, and the cube score text appears only then, so the
        // wait gets a limit of 200.
        Assert.True(Until(() => Shows("CubeScoreText") != "", 200), "the block never filled");
        Wait(2);
        Assert.Equal(64, Pairs().Sum(p => p.Length));
        Assert.Equal(Num(Shows("ScoreText")), (int)Server()["leaderboards"]["HIGH_SCORES.GAME_MODE.BuilderGame"].First.First["SCORE"]);
    }

    [Fact]
    public void BuilderRoundWithNoPairLeftEndsAtOnce()
    {
        Connected();
        StartGame("BuilderGameButton");
        var block = (BuilderGameBlock)GameManager.instance.currentBlock;
        // Each odd group leaves one cube unpaired, so singles counts the cubes that PlayAllPairs
        // leaves behind.
        int singles = Pairs().Count(p => p.Length % 2 == 1);
        PlayAllPairs(); // the cubes left make no pair, long before the round's 20 s
        Wait(1);
        Assert.Equal(0, block.blocksRemovedThisRound); // the round ended and its score was added
        // More cubes than those leftover singles shows that the next round has already added
        // cubes.
        Assert.True(Pairs().Sum(p => p.Length) > singles, "no new cubes");
    }

    static int Tile(string cube) { return Find(cube).GetComponent<Cube>().imageInfo.tileNumber; }

    [Fact]
    public void MatchItOnlyTheCubeToMatchCanBePicked()
    {
        Connected();
        StartGame("MatchItGameButton");
        var toMatch = Find("CubeToMatch").GetComponent<CubeToMatch>();
        var cubes = Pairs().SelectMany(p => p).ToList();
        // A cube of another tile must be refused, so clicking it leaves nothing selected.
        var other = cubes.First(c => Tile(c) != toMatch.tileNumber);
        Click(other);
        Assert.Empty(GameManager.instance.currentBlock.selectedCubes);
        var pair = cubes.Where(c => Tile(c) == toMatch.tileNumber).ToList();
        Click(pair[0]);
        Click(pair[1]);
        Assert.True(Num(Shows("ScoreText")) > 0);
        // 26 − 2, because the matched pair is removed.
        Assert.Equal(24, Pairs().Sum(p => p.Length));
        // tileNumber is read again after the match, so this checks that the block holds a cube of
        // whichever tile is now to be matched.
        Assert.Contains(toMatch.tileNumber, Pairs().SelectMany(p => p).Select(Tile));
    }

    // Spins the name-that-flag strip; the flag to name stops in the middle of it.
    static string Spin()
    {
        Click("SpinButton");
        Assert.True(Until(() => Host.Find("Flag1Button") == null), "no answers");
        // Callers click the returned picture name as their answer, so the answer buttons are found
        // by that flag name.
        return Picture("ScrollerFlag3");
    }

    [Fact]
    public void NameThatFlagRightAnswerScoresAndPaysScraps()
    {
        Connected();
        Click("MiniGameButton");
        Click(Spin());
        Assert.Equal("1", Shows("MiniGame/ScoreText"));
        int scraps = int.Parse(Shows("MiniGame/ScrapsCountText"));
        // A right answer pays between 6 and 11 scraps, and after a second the server's currency1
        // must match that count.
        Assert.InRange(scraps, 6, 11);
        Wait(1);
        Assert.Equal(scraps, (int)Me()["currency1"]);
        Assert.Equal(1, (int)Server()["leaderboards"]["HIGH_SCORES.GAME_MODE.NameThatFlag"].First.First["SCORE"]);
    }

    static void Cheat(params string[] buttons)
    {
        // The debug panel is toggled open for the clicks and closed after them, and the final
        // second gives the changes time to reach the server.
        Click("DebugToggle");
        foreach (var b in buttons) Click(b);
        Click("DebugToggle");
        Wait(1);
    }

    // The flag info window's cost: scraps and dye.
    static int[] Cost()
    {
        // Keeps only the words that parse as integers, in order. A text such as "Cost: 40 scraps 5
        // dye" gives [40, 5], read as cost[0] scraps and cost[1] dye.
        return Shows("FlagInfoCostText").Split(' ').Where(w => int.TryParse(w, out _)).Select(int.Parse).ToArray();
    }

    [Fact]
    public void BuyingAFlagTakesItsCostAndAddsIt()
    {
        Connected();
        Cheat("AddScrapsButton", "AddDyeButton");
        Click("CollectablesButton");
        Wait(1);
        Assert.Equal("Page 1", Shows("PageNumText"));
        // The first slot's picture names the flag that the purchase must add; "---" below marks it
        // as not yet collected.
        var flag = Picture("Slot1/Slot");
        Click("Slot");
        Assert.Equal("---", Shows("FlagInfoDateCollectedText"));
        var cost = Cost();
        int scraps = (int)Me()["currency1"], dye = (int)Me()["currency2"];
        Click("BuyButton");
        Wait(1);
        // Both currencies on the server drop by exactly the shown cost.
        Assert.Equal(scraps - cost[0], (int)Me()["currency1"]);
        Assert.Equal(dye - cost[1], (int)Me()["currency2"]);
        Assert.Equal(1, (int)Me()["collectables"][flag]["qty"]);
        Assert.Equal((scraps - cost[0]).ToString(), Shows("Bank/ScrapsCountText"));
        Assert.Equal("1", Shows("FlagInfoQuantityText"));
        Assert.NotEqual("---", Shows("FlagInfoDateCollectedText"));
        Assert.Contains(flag, Shows("MessageDialog/InstructionsText"));
        Click("NextButton");
        Assert.Equal("Page 2", Shows("PageNumText"));
        // The collection's request lost with the connection: the dialog shows the collection kept on the device.
        Click("FlagsCollectablesDialog/CloseButton");
        // The disconnect follows the click before any Wait, so the collection's request is still
        // outstanding when the connection drops.
        Host.Click(Find("CollectablesButton"));
        GameSparks.Core.GS.Disconnect();
        Wait(1);
        // The dialog reopens on page 1 even though it was left on page 2.
        Assert.Equal("Page 1", Shows("PageNumText"));
    }

    /// <summary>
    /// Rows are instantiated copies, and Unity names such copies with "(Clone)".
    /// </summary>
    const string Entry = "LeaderboardEntry(Clone)";

    [Fact]
    public void LeaderboardShowsTheOwnEntryAfterAPostedScore()
    {
        Connected();
        Click("MiniGameButton");
        Click(Spin());
        Click("MiniGame/CloseButton");
        Wait(1);
        Click("LeaderboardButton");
        Wait(1);
        // The leaderboard opens on Cube match. Three Next clicks reach Name that flag, and Prev
        // from there gives Match it.
        Assert.Equal("Cube match", Shows("GameModeNameText"));
        Assert.Equal("No scores yet", Shows("LoadingScoresText"));
        for (int i = 0; i < 3; i++) { Click("NextButton"); Wait(1); }
        Assert.Equal("Name that flag", Shows("GameModeNameText"));
        Assert.Equal("1", Shows(Entry + "/RankText"));
        Assert.Equal("Player1", Shows(Entry + "/DisplayNameText"));
        Assert.Equal("1", Shows(Entry + "/ScoreText"));
        Assert.EndsWith("tinted #00FF00", Shows(Entry)); // highlighted
        Click("PrevButton");
        Wait(1);
        Assert.Equal("Match it", Shows("GameModeNameText"));
    }

    [Fact]
    public void AchievementsShowProgressFromScraps()
    {
        Connected();
        Click("MiniGameButton");
        Click(Spin());
        int scraps = int.Parse(Shows("MiniGame/ScrapsCountText"));
        Click("MiniGame/CloseButton");
        Wait(1);
        // The scraps paid also count as progress of the scraps achievement on the server, and the
        // list shows that progress out of 500.
        Assert.Equal(scraps, (int)Me()["achievements"]["Novice Scraps Collector"]["progress"]);
        Click("AchievementsButton");
        Wait(1);
        Assert.NotNull(Line("AchIDText: Novice Flags Collector"));
        Assert.NotNull(Line("DateText: In progress: " + scraps + " / 500"));
        Assert.Null(Line("AchIDText: Apprentice Scraps Collector")); // the next tier stays hidden
    }

    // Changes this device's player in the server's state file, then starts the game again.
    static void EditMe(System.Action<JObject> edit)
    {
        var server = Server();
        edit((JObject)((JObject)server["players"]).Properties().First().Value);
        File.WriteAllText(DataFile("GameSparks/state.json"), server.ToString());
        Restart();
        Assert.True(Until(() => Achievements.AchievementsManager.Instance.achievementsLoaded), "no achievements");
    }

    [Fact]
    public void WrongPairPenaltyComboAndCollectedFlagBonus()
    {
        Connected();
        EditMe(me =>
        {
            // Marks every tile as collected once, so the end-of-game bonus for collected flags has
            // something to count.
            for (int i = 0; i < TextureBuilder.numTiles; i++) me["collectables"][TextureBuilder.GetTileName(i)] = new JObject { ["qty"] = 1, ["date"] = 0 };
        });
        Click("CollectablesButton"); // downloads the collection
        Wait(1);
        Click("FlagsCollectablesDialog/CloseButton");
        StartGame("StandardGameButton");
        var pairs = Pairs();
        // The first cubes of two different groups make a wrong pair: the score becomes -25, the
        // selection is cleared and no cube is removed.
        Click(pairs[0][0]);
        Click(pairs[1][0]);
        Assert.Equal("-25", Shows("ScoreText"));
        Assert.Empty(GameManager.instance.currentBlock.selectedCubes);
        Assert.Equal(26, Pairs().Sum(p => p.Length));

        var scores = new List<int>();
        // The groups are still whole after the wrong pair, so each one's first two cubes are
        // matched in turn, and the score is noted after each match.
        foreach (var p in pairs.Take(3)) { Click(p[0]); Click(p[1]); scores.Add(Num(Shows("ScoreText"))); }
        Assert.InRange(scores[2] - scores[1], 3000 + 20, 3000 + 200); // third quick pair: 3 x 1000 on top of the pair's score
        Assert.NotNull(Line("3 x Combo!"));

        // Pairs is read anew here, so only the cubes that are left get played.
        PlayAllPairs();
        Wait(5);
        int score = Num(Shows("CubeScoreText")), bonus = Num(Shows("BonusText"));
        Assert.True(bonus > 0);
        Assert.Equal((score + bonus).ToString(), Shows("TotalScoreText"));
        Assert.Equal(score + bonus, (int)Server()["leaderboards"]["HIGH_SCORES.GAME_MODE.StandardGame"].First.First["SCORE"]);
    }

    [Fact]
    public void NotEnoughCurrencyAndAWrongPassword()
    {
        Connected();
        Click("CollectablesButton");
        Wait(1);
        Click("Slot");
        // Without the currency cheat the purchase fails. The dialog keeps the Buy flag header
        // without saying the flag was added, and the server holds no collectable.
        Click("BuyButton");
        Wait(1);
        Assert.Equal("Buy flag", Shows("MessageDialog/HeaderText"));
        Assert.DoesNotContain("added", Shows("MessageDialog/InstructionsText"));
        Assert.Empty((JObject)Me()["collectables"]);
        Assert.Contains("Advertisement: testPromo", Printed(() => { Click("MessageDialog/CancelButton"); Wait(1); })); // told when it closes
        Click("FlagsCollectablesDialog/CloseButton");

        // Gives the player's server entry a user name and password, so a login with the wrong
        // password is answered with an error carrying UNRECOGNISED.
        EditMe(me => { me["userName"] = "alice"; me["password"] = "secret"; });
        Click("UserDetailsButtonHUD");
        LogIn("alice", "wrong");
        Assert.Contains("Error logging in", Shows("MessageDialog/InstructionsText"));
        Assert.Contains("UNRECOGNISED", Shows("MessageDialog/InstructionsText"));
    }

    [Fact]
    public void AchievementStepsLeaderboardNextPageAndTheTimedAnswer()
    {
        Connected();
        Cheat("Update Ach Button", "Update Ach Button"); // 450 scraps twice: past the 500 steps
        Assert.True(Until(() => Shows("BannerAchIDText") == "Novice Scraps Collector"), "no completion banner");
        var achievements = Me()["achievements"];
        Assert.Equal(0, (int)achievements["Apprentice Scraps Collector"]["hidden"]);
        // Passing 500 unhides the next tier, and that tier starts with the 500 already reached as
        // its progress.
        Assert.Equal(500, (int)achievements["Apprentice Scraps Collector"]["progress"]);

        EditMe(me =>
        {
            // me.Root is the whole state file, so the rivals and the leaderboard are written in
            // the same edit.
            var server = (JObject)me.Root;
            var board = new JObject();
            // Adds eleven rivals, p0 to p10, with scores 1000 down to 990. The board replaces the
            // standard leaderboard, so these are its only entries and p10 ranks 11th.
            for (int i = 0; i < 11; i++)
            {
                server["players"]["p" + i] = new JObject { ["displayName"] = "Rival" + i, ["avatarIndex"] = 0, ["deviceIds"] = new JArray() };
                board["p" + i] = new JObject { ["SCORE"] = 1000 - i, ["whenMs"] = i };
            }
            server["leaderboards"]["HIGH_SCORES.GAME_MODE.StandardGame"] = board;
            server["players"]["p0"]["userName"] = "rival";
            server["players"]["p0"]["password"] = "secret";
            server["players"]["p0"]["achievements"] = new JObject();
        });
        Click("AchievementsButton");
        Wait(1);
        Assert.NotNull(Line("AchIDText: Apprentice Scraps Collector"));
        Click("AchievementsCloseButton");
        // Another player, whose next tier is still hidden: its entry shows nothing of the one before.
        Click("UserDetailsButtonHUD");
        LogIn("rival", "secret");
        Click("MessageDialog/CancelButton");
        Assert.True(Until(() => Achievements.AchievementsManager.Instance.achievementsLoaded), "no achievements");
        Click("AchievementsButton");
        Wait(1);
        // The rival's empty achievements show only the first tiers and Ad Free, in this order.
        Assert.Equal(new[] { "Novice Flags Collector", "Novice Scraps Collector", "Ad Free" }, Screen().Where(l => l.Contains("/AchIDText: ")).Select(l => l.Split(": ")[1]));
        Click("AchievementsCloseButton");
        Click("LeaderboardButton");
        Wait(1);
        var content = Find("ScoresScrollView").transform.Find("Viewport/Content");
        // A page holds 10 rows, and the 11th loads only when the list is dragged past its end.
        Assert.Equal(10, content.childCount);
        Drag("ScoresScrollView", 0, 1300); // past the end: the next page comes
        Wait(1);
        Assert.Equal(11, content.childCount);
        Assert.Equal("11", content.GetChild(10).Find("RankText").GetComponent<TMPro.TextMeshProUGUI>().text);
        // A second drag brings the 11th row into view, so its rank text appears on screen.
        Drag("ScoresScrollView", 0, 300);
        Assert.NotNull(Line("RankText: 11"));
        Click("LeaderBoard/CloseButton");

        Click("MiniGameButton");
        // The first spin is answered right, and the second is left unanswered until its time runs
        // out.
        Click(Spin());
        Spin();
        Wait(14); // the strip stops (about 2 s), then no answer within the 10 s
        Assert.Equal("0", Shows("MiniGame/ScoreText"));
        Assert.Contains("1", Shows("MessageDialog/InstructionsText"));
        Assert.Equal("Result", Shows("MessageDialog/HeaderText"));
        // The player's scraps achievement keeps its completion date after the rival's session.
        Assert.NotEqual(JTokenType.Null, Me()["achievements"]["Novice Scraps Collector"]["dateCompleted"].Type); // kept completed
    }
}
