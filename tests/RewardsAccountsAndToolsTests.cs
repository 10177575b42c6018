/*
 * Drives the game through the Game harness as a player would and checks the results in three
 * places: what the screen shows, the server's state file `GameSparks/state.json` in the data
 * folder, and PlayerPrefs or the game's log. Each test begins with Game.Start, directly or through
 * Connected, and so gets a fresh temp data folder. `LookupsDatesAndTimeScores` is the only test
 * that starts no game. Server-side edits made through EditPlayer reach the game only after a
 * Game.Restart, and a log collected with Log() must be collected again after every restart. Tests
 * run one at a time, as the harness's assembly attribute requires, because they share static game
 * state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Milenia;
using Milenia.GameSparks;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Where a test changes static game state by hand (AdManager.adsDisabled, the loaded language, the
/// file dialog), it puts that state back in a finally block, so a failed assertion does not leave
/// it changed for the next test.
/// </summary>
public class RewardsAccountsAndToolsTests
{
    // The first player's record in the game server stand-in's state file.
    static JObject Player(int index = 0)
    {
        // The file is read again on every call, so each call sees what the server has written so
        // far. The index counts records in file order, so 1 is the second account registered, as
        // the account test uses it.
        var state = JObject.Parse(File.ReadAllText(Game.DataFile("GameSparks/state.json")));
        return (JObject)((JObject)state["players"]).Properties().ElementAt(index).Value;
    }

    // Edits the player's record (a restart reloads it).
    static void EditPlayer(Action<JObject> edit)
    {
        var file = Game.DataFile("GameSparks/state.json");
        var state = JObject.Parse(File.ReadAllText(file));
        // Unlike Player, this edits only the first record in the file.
        edit((JObject)state["players"].First.First);
        File.WriteAllText(file, state.ToString());
    }

    /// <summary>
    /// Dye is stored as currency2 and scraps as currency1; the cheat test ties these together, with
    /// ten dye showing as "currency2":10.
    /// </summary>
    static long Dye() { return (long)Player()["currency2"]; }
    static long Scraps() { return (long)Player()["currency1"]; }

    // The game's log from now on (a start clears the handlers).
    static List<string> Log()
    {
        var log = new List<string>();
        // The handler belongs to the current run, which is why the ad test calls Log() again after
        // its Game.Restart.
        Application.logMessageReceived += (m, s, t) => log.Add(m);
        return log;
    }

    static void Connected(string scene = "Main")
    {
        Game.Start(scene);
        // Four seconds of game time let the start-up connection finish, so state.json already
        // holds the player's record when tests read it straight after.
        Game.Wait(4);
    }

    [Fact]
    public void DailyRewardGrantsDyeOnTheNextDayWithLevelRising()
    {
        Connected();
        // A fresh data folder starts with no dye, and the first start shows no reward text.
        Assert.Equal(0L, Dye());
        Assert.Equal("", Game.Shows("RewardText"));
        // The next day: the game's saved date of the last reward moves back a day.
        PlayerPrefsSerialiser.Save("100634", DateTime.Today.AddDays(-1).ToBinary());
        // PlayerPrefs.Save is needed before each Restart so that the changed prefs are on disk for
        // the next run.
        PlayerPrefs.Save();
        Game.Restart();
        Game.Wait(4);
        // The first daily reward is level 1 and pays 2 dye.
        Assert.Equal("2 Dye!", Game.Shows("RewardText"));
        Assert.Equal("Level 1", Game.Shows("LevelText"));
        Assert.Equal(2L, Dye());
        // A second start the same day grants nothing.
        Game.Restart();
        Game.Wait(4);
        // The second start on the same day leaves the balance at 2.
        Assert.Equal(2L, Dye());
        // The day after, consecutively: level 2 pays more.
        PlayerPrefsSerialiser.Save("100634", DateTime.Today.AddDays(-1).ToBinary());
        // Both keys are moved back a day before this start, and the reward that follows is level
        // 2.
        PlayerPrefs.SetString("bnsd", DateTime.Today.AddDays(-1).ToBinary().ToString());
        PlayerPrefs.Save();
        Game.Restart();
        Game.Wait(4);
        Assert.Equal("Level 2", Game.Shows("LevelText"));
        Assert.Equal("3 Dye!", Game.Shows("RewardText"));
        // 2 dye from the first day plus 3 from the second gives 5.
        Assert.Equal(5L, Dye());
    }

    [Fact]
    public void RewardedVideoPaysScrapsOrDyeThenWaitsFifteenMinutes()
    {
        Connected();
        Assert.Equal("Watch a video", Game.Shows("RewardedVideoText"));
        // The engine prints the ad's name to the console, and Printed captures it.
        var printed = Game.Printed(() => { Game.Click("RewardedVideoButton"); Game.Wait(1); });
        Assert.Contains("Advertisement: rewardedVideo", printed);
        var shown = Game.Line("AwardedDialog/Message");
        Assert.NotNull(shown);
        long scraps = Scraps(), dye = Dye();
        // The exclusive-or checks that exactly one of the two currencies was paid.
        Assert.True(scraps > 0 ^ dye > 0);
        // The dialog's message names the amount that was paid.
        Assert.Contains((scraps > 0 ? scraps : dye).ToString(), shown);
        Assert.Equal("", Game.Shows("RewardedVideoText"));
        // A further minute still leaves the button text empty, because the fifteen-minute wait is
        // not over yet.
        Game.Wait(60);
        Assert.Equal("", Game.Shows("RewardedVideoText"));
        // Shown 16 minutes ago (the time the server keeps): the button comes back.
        EditPlayer(p => p["videoTime"] = GameSparksManager.DateTimeToGSDateValue(DateTime.Now.AddMinutes(-16)));
        Game.Restart();
        Game.Wait(4);
        Assert.Equal("Watch a video", Game.Shows("RewardedVideoText"));
    }

    [Fact]
    public void DiscountPromoAfterTenSessionsThenVideoAds()
    {
        Connected();
        // With the count at 9, the next start counts as the tenth session, as the assertion after
        // the restart checks.
        PlayerPrefs.SetInt("SessionCount", 9);
        PlayerPrefs.Save();
        Game.Restart();
        Game.Wait(4);
        Assert.Equal(10, PlayerPrefs.GetInt("SessionCount"));
        Game.Click("DebugToggle");
        var promo = Game.Printed(() => Game.Click("ShowUnityAdButton"));
        Assert.Contains("Advertisement: discountRemoveAdsPromo", promo);
        // Showing the promo resets the session count to 0, so the next click shows a plain video
        // ad.
        Assert.Equal(0, PlayerPrefs.GetInt("SessionCount"));
        var video = Game.Printed(() => Game.Click("ShowUnityAdButton"));
        Assert.Contains("Advertisement: video", video);
        Assert.DoesNotContain("Promo", video);
    }

    [Fact]
    public void AdsBetweenGamesEveryTwoAndAHalfMinutesUnlessAdFree()
    {
        Connected();
        var log = Log();
        // Restarting a game needs the yes/no confirmation as well as the button.
        Action restart = () => { Game.Click("RestartButton"); Game.Click("YesButton"); };
        Game.Click("StandardGameButton");
        Game.Click("CubeButton");
        // The touch instructions' "tap to continue" shows after 15 seconds (a small behaviour).
        Assert.Null(Game.Line("TapToContinue"));
        // 15 plus 136 seconds is 151 seconds of play, just over two and a half minutes, so an ad
        // is due at the next restart.
        Game.Wait(15);
        Assert.NotNull(Game.Line("TapToContinue"));
        Game.Wait(136);
        restart();
        Assert.Contains(log, l => l.StartsWith("AdCount"));
        log.Clear();
        // An immediate second restart finds no ad due and logs the time until the next one.
        restart();
        Assert.DoesNotContain(log, l => l.StartsWith("AdCount"));
        Assert.Contains(log, l => l.StartsWith("Next ad in"));
        // Ad free (its achievement completed on the server): no ad even when one is due.
        EditPlayer(p => p["achievements"]["Ad Free"] = new JObject { ["progress"] = 1, ["dateCompleted"] = 1, ["hidden"] = 0 });
        try
        {
            Game.Restart();
            // The restart cleared the earlier handler, so the log is collected again here.
            log = Log();
            Game.Wait(8);
            Game.Click("StandardGameButton");
            Game.Click("CubeButton");
            Game.Wait(151);
            restart();
            // The run logs that ads are disabled, and neither ad message appears even after 151
            // seconds of play.
            Assert.Contains("Ads disabled: True", log);
            Assert.DoesNotContain(log, l => l.StartsWith("AdCount") || l.StartsWith("Next ad"));
        }
        finally { AdManager.adsDisabled = false; }
    }

    [Fact]
    public void CreateAccountLogInAndUserDetails()
    {
        Connected();
        Game.Click("UserDetailsButtonHUD");
        Game.Type("DisplayNameInput", "Anna");
        Game.Click("ChangeNameButton");
        Game.Click("NextAvatarButton");
        Game.Click("CreateAccountButton");
        Game.Type("CreateUserNameInput", "anna");
        Game.Type("CreatePasswordInput", "secret123");
        Game.Type("CreateConfirmPasswordInput", "secret123");
        Game.Click("SubmitAccountButton");
        Game.Wait(1);
        Assert.Contains("Account successfully created!", Game.Shows("InstructionsText"));
        // The display name and avatar chosen before the account was created are stored in the
        // record along with the user name.
        Assert.Equal("anna", (string)Player()["userName"]);
        Assert.Equal("Anna", (string)Player()["displayName"]);
        // One click on NextAvatarButton leaves the stored avatarIndex at 1.
        Assert.Equal(1L, (long)Player()["avatarIndex"]);
        Game.Click("CancelButton");
        // Log in with it from the dialog.
        Game.Click("UserDetailsButtonHUD");
        Game.LogIn("anna", "secret123");
        Assert.Equal("Login Successful!", Game.Shows("InstructionsText"));
        // The next start logs in with the saved account: its name in the toast and the details.
        Game.Restart();
        // After only two seconds the login toast is still on screen. The further four seconds let
        // the start-up finish before the details dialog opens.
        Game.Wait(2);
        Assert.Equal("Anna", Game.Shows("LoginToast/DisplayName"));
        Game.Wait(4);
        Game.Click("UserDetailsButtonHUD");
        Assert.Equal("anna", Game.Shows("UserNameText"));
        // Signed in with an account, creating another registers it.
        Game.Click("CreateAccountButton");
        Game.Type("CreateUserNameInput", "bert");
        Game.Type("CreatePasswordInput", "password2");
        Game.Type("CreateConfirmPasswordInput", "password2");
        Game.Click("SubmitAccountButton");
        Game.Wait(1);
        // bert is the second record in the file, so Player(1) reads it.
        Assert.Equal("bert", (string)Player(1)["userName"]);
        // A name that is taken: the error shows, and the player stays logged in.
        Game.Type("CreateUserNameInput", "anna");
        Game.Click("SubmitAccountButton");
        Game.Wait(1);
        Assert.Contains("Error creating account", Game.Shows("InstructionsText"));
        Game.Click("CancelButton");
        // A wrong password while an account's details are kept: the error shows, and the account stays.
        Game.LogIn("anna", "wrong");
        Assert.Contains("Error logging in", Game.Shows("InstructionsText"));
        // After the failed login, the in-memory player is still the last account created.
        Assert.Equal("bert", GameSparksManager.instance.player.userName);
    }

    [Fact]
    public void SettingsSoundRegionAndLanguage()
    {
        Connected();
        // The test's AudioSource records each clip it plays in `played`, so both a muted and an
        // audible sound can be checked.
        var sound = GameObject.Find("SoundManager").GetComponent<AudioSource>();
        Game.Click("SettingsButton");
        Game.Click("SoundButton");
        Assert.Equal("[x]", Game.Shows("SoundToggle"));
        Game.Click("SoundToggle");
        Assert.Equal("[ ]", Game.Shows("SoundToggle"));
        Assert.True(sound.mute);
        SoundManager.instance.playSelectCubeSound();
        Assert.Empty(sound.played);
        // Muting is remembered across a restart.
        Game.Restart();
        Game.Wait(1);
        Game.Click("SettingsButton");
        Game.Click("SoundButton");
        Assert.Equal("[ ]", Game.Shows("SoundToggle"));
        Game.Click("SoundToggle");
        SoundManager.instance.playSelectCubeSound();
        // The AudioSource is fetched again because the restart loaded new scene objects.
        Assert.Equal(new[] { "SelectCube" }, GameObject.Find("SoundManager").GetComponent<AudioSource>().played);
        Game.Click("CloseButton");
        // Region: another region's settings connect and are remembered.
        Game.Click("RegionButton");
        Game.Click("OceaniaRegion");
        Game.Click("OkayButton");
        Game.Wait(3);
        // The chosen region is stored under CachedGSManager as the name of its settings.
        Assert.Equal("OceaniaSettings", PlayerPrefs.GetString("CachedGSManager"));
        Assert.NotNull(Game.Line("MessageDialog", "region"));
        Game.Click("CancelButton");
    }

    [Fact]
    public void CheatCurrencyAndDebugLog()
    {
        Connected();
        // The debug canvas shows nothing until DebugToggle is clicked.
        Assert.Null(Game.Line("DebugCanvas"));
        Game.Click("DebugToggle");
        Game.Click("ClearLogButton");
        Assert.Equal("", Game.Shows("Display"));
        Game.Click("AddScrapsButton");
        Game.Click("AddDyeButton");
        Game.Wait(1);
        Assert.Equal(1000L, Scraps());
        Assert.Equal(10L, Dye());
        // The debug display shows the player record as JSON, updated after the cheats were paid.
        Assert.Contains("\"currency2\":10", Game.Shows("Display"));
        Game.Click("ToggleBackgroundButton");
        Assert.Null(Game.Line("DebugCanvas/Background"));
        var scrollbar = Game.Find("LogScrollbar").GetComponent<Scrollbar>();
        scrollbar.value = 1; // the log scrolled to its end, cleared, then back to its top
        Game.Click("ClearLogButton");
        scrollbar.value = 0;
        Assert.Equal("", Game.Shows("Display"));
        Game.Click("DebugToggle");
        Assert.Null(Game.Line("DebugCanvas"));
    }

    [Fact]
    public void LanguageSwitchRefreshesTextsAndCancelRestores()
    {
        Connected();
        // The finally block loads English again even when an assertion fails. That way the
        // localization state is English for whatever runs next, including the lookup test, which
        // starts no game.
        try
        {
            Game.Click("SettingsButton");
            Game.Click("LanguageButton");
            Game.Click("Spanish");
            // Picking a language applies it at once, before it is confirmed.
            Assert.Equal("Spanish", Milenia.Localization.LocalizationManager.currentLanguage);
            Assert.Equal("Ajustes", Game.Shows("SettingsButton/Text"));
            Assert.Equal("Cancelar", Game.Shows("LanguageSelectionDialog/CancelButton/Text"));
            // Cancelling puts the texts and the current language back to English.
            Game.Click("LanguageSelectionDialog/CancelButton");
            Assert.Equal("Settings", Game.Shows("SettingsButton/Text"));
            Assert.Equal("English", Milenia.Localization.LocalizationManager.currentLanguage);
            Game.Click("LanguageButton");
            Game.Click("Spanish");
            Game.Click("ConfirmButton");
            // Only confirming stores the language in PlayerPrefs.
            Assert.Equal("Spanish", PlayerPrefs.GetString("Language"));
            Assert.Equal("Ajustes", Game.Shows("SettingsButton/Text"));
        }
        finally { Milenia.Localization.LocalizationManager.LoadLocalizedText("English"); }
    }

    [Fact]
    public void LauncherAchievementMetadataEditor()
    {
        Connected("Launcher");
        // The expected ids come from the server's achievements.json, in file order.
        var expected = JArray.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameSparksServer", "achievements.json"))).Select(a => (string)a["achID"]).ToList();
        Game.Click("DownloadButton");
        Game.Wait(1);
        // The ids are read from the screen lines, in screen order.
        Func<List<string>> ids = () => Game.Screen().Where(l => l.Contains("ListEntry(Clone)/IDText: ")).Select(l => l.Substring(l.IndexOf(": ") + 2)).ToList();
        Assert.Equal(expected, ids());
        // Insert, move the second down, delete the last (the editor shows nothing yet).
        Game.Click("InsertButton");
        Assert.Contains("New Achievement", ids());
        var list = ids();
        // A "#n" suffix picks the nth object with that name, counting from 1. Moving the second
        // entry down swaps indexes 1 and 2 of the list, which the Reverse call mirrors.
        Game.Click("ListEntry(Clone)/MoveDownButton#2");
        list.Reverse(1, 2);
        // The index equal to list.Count is the last entry, so the last id is removed from the
        // list.
        Game.Click("ListEntry(Clone)/DeleteButton#" + list.Count);
        list.RemoveAt(list.Count - 1);
        Assert.Equal(list, ids());
        // Select the second entry, edit it, apply, and duplicate it.
        Game.Click("ListEntry(Clone)#2");
        // Selecting an entry loads it into the editor fields.
        Assert.Equal(list[1], Game.Shows("AchIDInput"));
        Game.Type("AchIDInput", "Edited");
        Game.Type("StepsInput", "7");
        Game.Click("SaveEditsButton");
        list[1] = "Edited";
        Game.Click("ListEntry(Clone)/DuplicateButton#2");
        // The duplicate goes right after its source, so indexes 1 and 2 both hold "Edited".
        list.Insert(1, "Edited");
        Assert.Equal(list, ids());
        var edited = ids();
        // Drag an entry's id onto the next-achievement field.
        var from = Game.Find("NextAchInput").GetComponent<RectTransform>();
        var to = Game.Find("ListEntry(Clone)#3").GetComponent<RectTransform>();
        // The offset runs between the world-space centres of the field and entry #3, so the drag
        // ends on that entry.
        var delta = (Vector2)to.TransformPoint(to.rect.center) - (Vector2)from.TransformPoint(from.rect.center);
        Game.Drag("NextAchInput", delta.x, delta.y);
        Assert.Equal(edited[2], Game.Shows("NextAchInput"));
        // Save to the file, download again, then load the file back.
        Game.Click("SaveButton");
        // Saving writes the list to a file in Application.dataPath.
        var saved = JArray.Parse(File.ReadAllText(Path.Combine(Application.dataPath, "Achievements Metadata.JSON")));
        Assert.Equal(edited, saved.Select(a => (string)a["achID"]));
        Assert.Equal(7, (int)saved[1]["steps"]);
        Assert.Equal(edited[2], (string)saved[1]["nextAch"]);
        Game.Click("DownloadButton");
        Game.Wait(1);
        // Downloading again brings back the server's list, because saving only wrote the local
        // file.
        Assert.Equal(expected, ids());
        Game.Click("ListEntry(Clone)#1"); // the edits made before the download stay out of the new list
        Assert.Equal(expected, ids());
        Game.Click("LoadButton");
        Game.Wait(1);
        // Loading reads the saved file back, with its edits.
        Assert.Equal(edited, ids());
        // Delete the selected entry, then select another.
        Game.Click("ListEntry(Clone)#" + edited.Count);
        Game.Click("ListEntry(Clone)/DeleteButton#" + edited.Count);
        Game.Click("ListEntry(Clone)#1");
        Assert.Equal(edited.Take(edited.Count - 1), ids());
        // Selecting the first entry afterwards fills the editor with that entry.
        Assert.Equal(edited[0], Game.Shows("AchIDInput"));
    }

    [Fact]
    public void LauncherUploadOpenImageAndCountryNames()
    {
        Connected("Launcher");
        var png = Game.DataFile("pixel.png");
        // These bytes become the file that the replaced file dialog hands back.
        File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg=="));
        var asked = new List<string>();
        // The dialog stub returns the same file whatever it is asked, and it records each title it
        // was asked with.
        Host.FileDialog = title => { asked.Add(title); return png; };
        var log = Log();
        // The finally block clears the dialog stub even when an assertion fails.
        try
        {
            Game.Click("TestUploadButton");
            Game.Wait(1);
            // The upload request is logged with its shortCode and the picture's name.
            Assert.Contains(log, l => l.Contains("\"shortCode\"") && l.Contains("testPicture"));
            Sprite fetched = null;
            PictureManager.GetDownloadableImage("testPicture", s => fetched = s);
            // Until runs frames for up to ten seconds until the download's callback has run.
            Assert.True(Game.Until(() => fetched != null));
            Assert.Equal("testPicture", fetched.name);
            Assert.Equal(1, fetched.texture.width);
            Game.Click("OpenImageButton");
            Game.Wait(1);
            // Two dialogs were opened, one by the upload and one by Open image, in that order.
            Assert.Equal(new[] { "Title", "Open image" }, asked);
            Assert.Equal(1, Game.Find("OpenedImage").GetComponent<Image>().sprite.texture.height);
        }
        finally { Host.FileDialog = null; }
        Game.Click("CountryNamesButton");
        Func<string, string[]> names = lang => File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "CountryNames", lang + ".txt")).Where(n => n.Length > 0).ToArray();
        var localeMaker = Game.Find("CountryNameLocalMaker").GetComponent<CountryNameLocalMaker>();
        // The private countryName field names the other language. Its file supplies the expected
        // names, with empty lines skipped.
        var other = names((string)typeof(CountryNameLocalMaker).GetField("countryName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(localeMaker));
        // The last log message holds the generated list, one line per country.
        var lines = log.Last().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(other.Length, lines.Length);
        Assert.Equal("\"Country_" + names("English")[5] + "\":\"" + other[5] + "\",", lines[5]);
    }

    [Fact]
    public void LinksAndSmallBehaviours()
    {
        Connected();
        Assert.Contains("OpenURL: https://www.facebook.com/solteto", Game.Printed(() => Game.Click("FaceBookButton")));
        // The newline after the id checks that the printed URL ends at that id, rather than at a
        // longer one such as the flags app's.
        Assert.Contains("id=com.milenia.cubeology" + Environment.NewLine, Game.Printed(() => Game.Click("CubeologyClassicButton")));
        Assert.Contains("OpenURL: market://details?id=com.milenia.cubeologyflags", Game.Printed(() => Game.Click("RateButton")));
        // The globe turns, the play buttons pulse, the FPS counter shows the frame rate the HUD sets.
        var globe = Game.Find("Globe").transform;
        var angle = globe.rotation;
        var button = Game.Find("StandardGameButton").transform;
        var scales = new HashSet<float>();
        // Ten samples 0.3 seconds apart cover three seconds of the pulse.
        for (int i = 0; i < 10; i++) { Game.Wait(0.3f); scales.Add(button.localScale.x); }
        Assert.True(scales.Count > 2 && scales.Max() > 1f);
        Assert.NotEqual(angle, globe.rotation);
        Game.Click("DebugToggle");
        Game.Wait(3);
        // At 30 fps a frame takes 1000 / 30 ≈ 33.3 ms.
        Assert.Equal("33.3 ms (30 fps)", Game.Shows("FPSText"));
        Game.Click("DebugToggle");
        // Hiding Cubeology Classic is kept for the next start.
        Game.Click("HideClassicToggle");
        Game.Restart();
        // This runs without any Wait, so the hidden button is already absent when the restart
        // returns.
        Assert.Null(Game.Line("CubeologyClassicButton"));
        Assert.NotNull(Game.Line("FaceBookButton"));
        // A 4:3 screen scales the HUD to its own reference resolution.
        Assert.Equal(new Vector2(1080, 1920), Game.Find("HUD").GetComponent<CanvasScaler>().referenceResolution);
        // The device action runs before the scene loads, so the HUD is set up for the 1536 × 2048
        // screen.
        Game.Restart(device: () => Screen.SetResolution(1536, 2048, true));
        Assert.Equal(new Vector2(1024, 768), Game.Find("HUD").GetComponent<CanvasScaler>().referenceResolution);
        // Escape asks, and yes quits.
        Game.Key(KeyCode.Escape);
        Assert.NotNull(Game.Line("YesNoDialog/MessageText"));
        // Escape on its own only asks the question; the quit happens only after Yes.
        Assert.False(Host.QuitRequested);
        Game.Click("YesButton");
        Assert.True(Host.QuitRequested);
    }

    [Serializable]
    class Saved
    {
        public string name;
        public List<int> scores;
        public Vector3 position;
        public Quaternion rotation;
        public Color tint;
    }

    [Fact]
    public void PlayerPrefsSerialiserKeepsObjectsAndUnityValues()
    {
        Game.Start();
        var saved = new Saved { name = "flags", scores = new List<int> { 3, 1 }, position = new Vector3(1, 2, 3), rotation = Quaternion.Euler(0, 90, 0), tint = new Color(0.1f, 0.2f, 0.3f, 0.4f) };
        PlayerPrefsSerialiser.Save("saved", saved);
        PlayerPrefsSerialiser.Save("v", new Vector3(4, 5, 6));
        PlayerPrefs.Save();
        var file = Game.DataFile("saved.bin");
        PlayerPrefsSerialiser.SaveToBinaryFile(file, saved);
        // The restart keeps the data folder, so the saved prefs and the file are read back by a
        // new run.
        Game.Restart();
        foreach (var back in new[] { PlayerPrefsSerialiser.Load<Saved>("saved"), PlayerPrefsSerialiser.LoadFromBinaryFile<Saved>(file) })
        {
            Assert.Equal("flags", back.name);
            Assert.Equal(new[] { 3, 1 }, back.scores);
            Assert.Equal(saved.position, back.position);
            Assert.Equal(saved.rotation, back.rotation);
            Assert.Equal(saved.tint, back.tint);
        }
        Assert.Equal(new Vector3(4, 5, 6), PlayerPrefsSerialiser.Load<Vector3>("v"));
        // A key that was never saved gives back the default value passed in.
        Assert.Equal(Color.red, PlayerPrefsSerialiser.Load("missing", Color.red));
        // A stored value of another type is refused before it is made.
        PlayerPrefsSerialiser.Save("v", new List<string> { "flags" });
        // A List<string> is now stored under "v", which was saved earlier as a Vector3.
        Assert.Throws<System.Runtime.Serialization.SerializationException>(() => PlayerPrefsSerialiser.Load<Vector3>("v"));
    }

    [Fact]
    public void NewAccountPasswordChecks()
    {
        Connected();
        Game.Click("UserDetailsButtonHUD");
        // A new account needs eight characters, typed twice alike.
        Game.Click("CreateAccountButton");
        var submit = Game.Find("SubmitAccountButton").GetComponent<Button>();
        // The three cases are: 5 characters, too short; matching length but a last letter that
        // differs in case, so the check is case-sensitive; and 10 characters typed alike, valid.
        foreach (var (password, confirm, valid) in new[] { ("short", "short", false), ("longenough", "longenougH", false), ("longenough", "longenough", true) })
        {
            Game.Type("CreatePasswordInput", password);
            Game.Type("CreateConfirmPasswordInput", confirm);
            Assert.Equal(valid, submit.interactable);
        }
    }

    [Fact]
    public void MissingDownloadables()
    {
        Connected();
        var log = Log();
        // The sprite starts non-null and the text starts null, so the wait can tell that both
        // callbacks ran: null for the missing picture and "" for the missing text.
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        string text = null;
        PictureManager.GetDownloadableImage("NO_SUCH_PICTURE", s => sprite = s);
        GameSparksManager.DownloadText("NO_SUCH_TEXT", t => text = t);
        Assert.True(Game.Until(() => sprite == null && text != null));
        Assert.Equal("", text);
        // The failed picture request is logged as its name, a dash and an error containing
        // INVALID.
        Assert.Contains(log, l => l.StartsWith("NO_SUCH_PICTURE - ") && l.Contains("INVALID"));
    }

    [Fact]
    public void CollectableCostsBonusesAndAwardChances()
    {
        Connected();
        // The player is given three France flags, and the winning chance is set to 100 so that the
        // first DoAward call gives a flag.
        EditPlayer(p => p["collectables"]["France"] = new JObject { ["qty"] = 3, ["date"] = 0 });
        PlayerPrefs.SetInt("tWin", 100);
        PlayerPrefs.Save();
        Game.Restart();
        Game.Wait(4);
        var manager = CollectableManager.instance;
        manager.DownloadCollection(null);
        Game.Wait(1);
        Assert.Equal((350, 2), (manager.GetCollectableCost("Spain").scraps, manager.GetCollectableCost("Spain").dye));
        // The cost for France, already owned, is 7 times the cost for Spain in both currencies:
        // 2450 = 7 × 350 and 14 = 7 × 2.
        Assert.Equal((2450, 14), (manager.GetCollectableCost("France").scraps, manager.GetCollectableCost("France").dye));
        Assert.Equal(75, manager.GetCollectableBonusPercent("France"));
        // A stored date of 0 reads back as the Unix epoch.
        Assert.Equal(new DateTime(1970, 1, 1), manager.GetCollectable("France").dateCollected);
        Assert.InRange(manager.GetBonusAmount(1000, manager.GetCollectable("France")), 772, 773);
        // The winning chance reached: a flag, and both chances start again.
        var flag = manager.DoAward();
        Game.Wait(1);
        Assert.False(string.IsNullOrEmpty(flag.collectableName));
        // The three France flags given earlier are subtracted, so either way the award added
        // exactly one flag.
        Assert.Equal(1L, (long)Player()["collectables"][flag.collectableName]["qty"] - (flag.collectableName == "France" ? 3 : 0));
        // Winning resets both chances to 0, so a second call at once awards nothing.
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("tWin"), PlayerPrefs.GetInt("cWin")));
        var none = manager.DoAward();
        Assert.True(none.isEmpty);
        // The consolation chance reached: scraps or dye, paid.
        PlayerPrefs.SetInt("cWin", 100);
        PlayerPrefs.Save();
        Game.Restart();
        Game.Wait(4);
        // The award chances are set on the new run's manager before it draws.
        CollectableManager.instance.SetAwardChances(180, 25, 75, 200, 2, 8);
        var award = CollectableManager.instance.DoAward();
        Game.Wait(1);
        Assert.InRange(PlayerPrefs.GetInt("tWin"), 12, 24); // the winning chance grows by half to all of its step
        Assert.True(string.IsNullOrEmpty(award.collectableName));
        // Both balances were zero before this award, so each equals what this award paid.
        Assert.Equal((long)award.scrapsCount, Scraps());
        Assert.Equal((long)award.dyeCount, Dye());
        Assert.True(award.scrapsCount >= 75 ^ award.dyeCount >= 2);
    }

    [Fact]
    public void CollectorTiersAndAchievementOrder()
    {
        Connected();
        EditPlayer(p => p["achievements"]["Novice Flags Collector"] = new JObject { ["progress"] = 5, ["dateCompleted"] = 1, ["hidden"] = 0 });
        Game.Restart();
        // Achievements load after start-up, so up to 15 seconds of frames are allowed.
        Assert.True(Game.Until(() => Achievements.AchievementsManager.Instance.achievementsLoaded, 15));
        // The next tier starts from the steps of the one before it.
        new Achievements.CollectFlagsAchievements().DoFlagsCollectionAchievements(2);
        Game.Wait(1);
        // The Novice tier's 5 steps plus the 2 collected give 7.
        Assert.Equal(7L, (long)Player()["achievements"]["Apprentice Flags Collector"]["progress"]);
        new Achievements.CollectFlagsAchievements().DoFlagsCollectionAchievements(1);
        Game.Wait(1);
        // One more flag takes the progress from 7 to 8.
        Assert.Equal(8L, (long)Player()["achievements"]["Apprentice Flags Collector"]["progress"]);
        // Completed first, then by position, hidden last.
        var list = Enumerable.Range(0, Achievements.AchievementsManager.achievementsCount).Select(Achievements.AchievementsManager.GetAchievement).ToList();
        list.Sort(new AchievementComparer());
        Assert.Equal(new[] { "Novice Flags Collector", "Novice Scraps Collector", "Ad Free" }, list.Take(3).Select(a => a.ID));
        Assert.True(list.Skip(3).All(a => a.hidden));
        // list[^1] and list[^2] are the last two entries, both hidden, and they compare as equal.
        Assert.Equal(0, new AchievementComparer().Compare(list[^1], list[^2])); // two hidden ones rank alike
    }

    [Fact]
    public void LookupsDatesAndTimeScores()
    {
        // This test starts no game and calls the static lookups directly.
        Assert.Equal("Settings", Milenia.Localization.LocalizationManager.GetLocalizedValue("MainMenuSettings"));
        Assert.Equal("Localized text not found", Milenia.Localization.LocalizationManager.GetLocalizedValue("NoSuchKey"));
        // The " None " key gives an empty string rather than the not-found text.
        Assert.Equal("", Milenia.Localization.LocalizationManager.GetLocalizedValue(" None "));
        Assert.Null(GameSparksManager.GSDateValueToDateTime(null));
        // 86,401,000 ms is 86,400,000 ms (one day) plus 1,000 ms, counted from the epoch, so it is
        // 1970-01-02 00:00:01.
        Assert.Equal(new DateTime(1970, 1, 2, 0, 0, 1), GameSparksManager.GSDateValueToDateTime(86401000));
        var when = new DateTime(2024, 2, 29, 13, 45, 30, 250);
        // The round trip keeps the 250 milliseconds.
        Assert.Equal(when, GameSparksManager.GSDateValueToDateTime(GameSparksManager.DateTimeToGSDateValue(when)));
        // 125,400 ms is 125.4 s, shown as 2 minutes 5 seconds, or as 125.40 without the minutes
        // format.
        Assert.Equal("02:05", StandardTimedGameManager.TimeScoreToString(125400, true));
        Assert.Equal("125.40", StandardTimedGameManager.TimeScoreToString(125400, false));
        // 3,660,000 ms is 3,660 s, that is 61 minutes, and the minutes do not roll over into
        // hours.
        Assert.Equal("61:00", StandardTimedGameManager.TimeScoreToString(3660000, true));
        // 59 ms is 0.059 s, which shows as 0.05, so the value is cut off rather than rounded.
        Assert.Equal("0.05", StandardTimedGameManager.TimeScoreToString(59, false));
    }
}
