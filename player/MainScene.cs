// The Main scene: managers, the HUD canvas with its menus and dialogs, and the region, achievements and debug canvases.
using System;
using System.Collections.Generic;
using System.IO;
using Achievements;
using GameSparks.Unity;
using Milenia.GameSparks;
using Milenia.Localization;
using Milenia.SoundFX;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

static class MainScene
{
    /// <summary>
    /// The order matters. Create builds the region settings in this order, and RegionSelector pairs
    /// Regions[i] with regions[i] by index, so the toggle names and labels line up with their
    /// settings.
    /// </summary>
    public static readonly string[] Regions = { "Africa", "AsiaPacific", "China", "Europe", "Oceania", "Americas" };
    // A language toggle for each locale file the game ships (Resources/LocaleFiles), English first.
    static IEnumerable<string> LanguageNames
    {
        // Each read lists the directory again. Directory.GetFiles throws if Resources/LocaleFiles
        // is missing under the application's base directory.
        get
        {
            var names = new List<string>();
            foreach (var f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "LocaleFiles"), "*.txt")) names.Add(Path.GetFileNameWithoutExtension(f));
            // English sorts ahead of every other name; the rest sort ordinally. For example,
            // French, English and German come out as English, French, German.
            names.Sort((a, b) => a == "English" ? -1 : b == "English" ? 1 : string.CompareOrdinal(a, b));
            return names;
        }
    }

    public static void Register()
    {
        // The Main scene is registered by name, and Create runs only when that scene is requested.
        Host.RegisterScene("Main", Create);
    }

    /// <summary>
    /// Adds a LocalizedText carrying the key to the text's object and returns the same text, so the
    /// call can wrap a TMP(...) inline.
    /// </summary>
    static TextMeshProUGUI Loc(TextMeshProUGUI t, string key)
    {
        Add<LocalizedText>(t.gameObject).key = key;
        return t;
    }

    // A button with a localized label.
    static Button B(string name, Transform parent, UnityAction onClick, string key = null, bool active = true)
    {
        // With a key, the label is passed as "" so that Build.Button creates the "Text" child;
        // LocalizedText then fills it in. With no key, no label child is made at all.
        var b = Button(name, parent, onClick, key == null ? null : "", active);
        // The inactive-inclusive search finds the label child, even on a button created inactive.
        if (key != null) Loc(b.GetComponentInChildren<TextMeshProUGUI>(true), key);
        return b;
    }

    /// <summary>
    /// Adds a NeedsConnection with its inverted flag and returns the component for chaining. Normal
    /// use is for online-only buttons; inverted is used for the not-connected text.
    /// </summary>
    static T Needs<T>(T c, bool inverted = false) where T : Component
    {
        Set(Add<NeedsConnection>(c.gameObject), "inverted", inverted);
        return c;
    }

    // A dialog panel that a TweenDialog shows and hides, with a localized title.
    static GameObject Dialog(string name, Transform parent, string titleKey = null, bool active = true)
    {
        var go = Obj(name, parent, active, true);
        Add<Image>(go);
        // Every dialog gets a TweenDialog, which shows and hides it. The title, if any, is named
        // after the dialog plus "Title".
        Add<TweenDialog>(go);
        if (titleKey != null) Loc(TMP(name + "Title", go.transform), titleKey);
        return go;
    }

    static void Create()
    {
        // Top-level objects get a RectTransform only when rect is true, which is used for the
        // canvases.
        Func<string, bool, GameObject> root = (name, rect) => Obj(name, null, true, rect);

        Add<Camera>(root("Main Camera", false));
        var eventSystem = Add<EventSystem>(root("EventSystem", false));
        Add<SessionCounter>(root("SessionCounter", false));
        var ads = Add<MyAdManager>(root("AdManager", false));

        // GameSparks: the manager, its six region settings (in the order it reads them), then the initial and development settings.
        var gsm = root("GameSparksManager", false);
        var regions = new List<MyGameSparksUnity>();
        // One settings object per region, in the order of Regions, all inactive under the manager
        // and none of them preview builds.
        foreach (var r in Regions) regions.Add(Settings(r + "Settings", gsm.transform, false));
        // InitialSettings is the only one given its own key and secret instead of the shared
        // defaults.
        var initial = Settings("InitialSettings", gsm.transform, false, "cubeologyregion1", "7d3b9e1f4a6c2e8b0d5f7a9c1e3b6d8f");
        var dev = Settings("DevelopmentSettings", gsm.transform, true);
        Set(Add<GameSparksManager>(gsm), "initialSettings", initial, "devSettings", dev, "developmentMode", false, "debugBuild", false,
            "defaultAvatar", Sprite("DefaultAvatar"));

        Set(Add<CollectableManager>(root("CollectableManager", false)), "collectableSpriteAsset", new TMP_SpriteAsset());

        var sound = root("SoundManager", false);
        Add<AudioSource>(sound);
        // The nine clip names become silent one-sample clips. Set converts the array if the field
        // holds another collection type.
        var soundManager = Set(Add<SoundManager>(sound), "soundEffects",
            Array.ConvertAll(new[] { "SelectCube", "DeselectCube", "BlockError", "Combo", "Disintegrate", "GameLost", "Spell", "StarBurst", "TickTock" }, Clip));

        // The HUD canvas.
        var hudGo = root("HUD", true);
        var hudCanvas = hudGo.AddComponent<Canvas>();
        // The reference resolution is portrait, 1080 by 1920.
        Add<CanvasScaler>(hudGo).referenceResolution = new Vector2(1080, 1920);
        Add<ScaleCanvas>(hudGo);
        Add<ExitOnEscape>(hudGo);
        var hud = Add<HUD>(hudGo);
        var h = hudGo.transform;
        // This image must stay named "Background" directly under the HUD, because the HUD's
        // backGroundSprite is later found with h.Find("Background").
        Image("Background", h, Sprite("Background"));

        var selected = Cube("SelectedCube", Obj("SelectedCubeHolder", h).transform);
        Add<ObjectScaler>(selected);
        var selectedCube = Add<SelectedCube>(selected);

        var mainMenu = MainMenu(h, hud);
        // GameMenu hands back the zoom slider through its out argument for the HUD's zoomSlider
        // field.
        var gameMenu = GameMenu(h, hud, out var zoom);
        var blockPanel = Obj("BlockPanel", h, true, true);

        var messageDialog = Dialog("MessageDialog", h);
        Set(Add<MessageDialog>(messageDialog), "headerText", TMP("HeaderText", messageDialog.transform), "instructionsText", TMP("InstructionsText", messageDialog.transform));
        // These dialog buttons get no listener here, only a localized label.
        B("CancelButton", messageDialog.transform, null, "OK");

        var yesNo = Dialog("YesNoDialog", h);
        var yesNoDialog = Set(Add<YesNoDialog>(yesNo), "messageText", TMP("MessageText", yesNo.transform));
        B("YesButton", yesNo.transform, null, "Yes");
        B("NoButton", yesNo.transform, null, "No");

        var shape = Dialog("ChooseGameShapeDialog", h, "ChooseShapeDialogTitle");
        var chooseShape = Add<ChooseGameShapeDialog>(shape);
        B("CubeButton", shape.transform, null, "ChooseShapeDialogCube");
        B("SphereButton", shape.transform, null, "ChooseShapeDialogSphere");
        B("FixedButton", shape.transform, null, "ChooseShapeDialogFixedCube");
        B("CloseButton", shape.transform, null, "Close");

        var toast = Dialog("LoginToast", h, null, false);
        var loginToast = Add<LoginToast>(toast);
        Loc(TMP("WelcomeText", toast.transform), "LoginToastWelcome");
        TMP("DisplayName", toast.transform);
        Image("Avatar", toast.transform);
        var toastText = Add<ToastText>(Obj("ToastText", h, true, true));

        Completed(h);
        Awards(h);
        Collectables(h);
        MiniGame(h);
        LeaderBoard(h);
        var scraps = ScrapsAwarded(h);
        var dye = DyeAwarded(h);
        // Find looks for these two names directly under the main menu, where MainMenu creates
        // them; if either name changed, Find would return null and .gameObject would throw.
        Set(Add<RewardedVideoButton>(mainMenu.transform.Find("RewardedVideoButton").gameObject), "scrapsDlg", scraps, "dyeDlg", dye,
            "synchronisedObjects", new[] { mainMenu.transform.Find("RewardedVideoText").gameObject });

        var daily = Dialog("DailyRewardDialog", h, "DailyRewardTitle");
        Set(Add<DailyReward>(daily), "rewardText", TMP("RewardText", daily.transform), "levelText", TMP("LevelText", daily.transform));
        // The lambda reads DailyReward.Instance when the button is clicked, not while the scene is
        // built.
        B("DailyRewardOkButton", daily.transform, () => DailyReward.Instance.Hide(), "OK");
        // A zero scale keeps the dialog invisible while it stays active.
        daily.transform.localScale = Vector3.zero;

        Accounts(h);
        var soundDialog = Dialog("SoundOptionsDialog", h, "SoundOptionsDialogTitle");
        Add<SoundOptionsDialog>(soundDialog);
        // The empty label still creates the "Label" child, which the next line finds by its path
        // and localizes.
        Toggle("SoundToggle", soundDialog.transform, null, true, "");
        Loc(soundDialog.transform.Find("SoundToggle/Label").GetComponent<TextMeshProUGUI>(), "SoundOptionsDialogSoundOn");
        B("CloseButton", soundDialog.transform, null, "Close");
        // The dialog is passed as a GameObject. If the field holds a component, Set's conversion
        // uses GetComponent to fetch it.
        Set(soundManager, "soundOptionsDialog", soundDialog);
        Languages(h);

        // The instructions start inactive; a tap on them calls HideTouchInstructions.
        var touch = Button("TouchInstructions", h, hud.HideTouchInstructions, null, false);
        TMP("TouchInstructionsText", touch.transform, "Drag to rotate the block. Pinch or slide to zoom. Tap two matching cubes.");
        Add<EnableAfterTime>(Image("TapToContinue", touch.transform, Sprite("TapToContinue")).gameObject);

        // The combo text is built under the inactive prefab root, so it never wakes itself and is
        // only copied.
        var comboPrefab = Prefab("ComboText");
        var comboTMP = TMP("Text", comboPrefab.transform);
        var combo = Set(Add<ComboText>(comboPrefab), "textGO", comboTMP, "rectTransform", comboPrefab.GetComponent<RectTransform>());

        var fade = Obj("ScreenFader", h, true, true);
        var faderImage = Image("Fader", fade.transform);
        faderImage.color = Color.black;
        Set(Add<ScreenFader>(fade), "fader", faderImage);

        // The paths here must match the names built in GameMenu. For example, the pass with part =
        // "Score" makes StatusPanel/ScorePanel/ScoreBox/ScoreText.
        Set(hud, "hiScoreText", gameMenu.transform.Find("HiScoreText").GetComponent<TextMeshProUGUI>(),
            "scoreText", gameMenu.transform.Find("StatusPanel/ScorePanel/ScoreBox/ScoreText").GetComponent<TextMeshProUGUI>(),
            "elapsedTimeText", gameMenu.transform.Find("StatusPanel/ElapsedTimePanel/ElapsedTimeBox/ElapsedTimeText").GetComponent<TextMeshProUGUI>(),
            "remainingTimeText", gameMenu.transform.Find("StatusPanel/RemainingTimePanel/RemainingTimeBox/RemainingTimeText").GetComponent<TextMeshProUGUI>(),
            "timeUpText", gameMenu.transform.Find("TimeUpText").gameObject, "playAgain", gameMenu.transform.Find("PlayAgainButton").GetComponent<Button>(),
            "chooseGameShapeDialog", chooseShape, "yesNoDialog", yesNoDialog, "blockPanel", blockPanel.transform, "comboTextPrefab", combo,
            "messageDialog", messageDialog, "touchInstructions", touch.gameObject, "backGroundSprite", h.Find("Background").gameObject,
            "statusPanel", gameMenu.transform.Find("StatusPanel").gameObject, "zoomSlider", zoom, "selectedCubeDisplay", selectedCube,
            "mainMenu", mainMenu, "gameMenu", gameMenu, "toastText", toastText, "loginToast", loginToast, "eventSystem", eventSystem, "canvas", hudCanvas);

        RegionSelector(root("RegionSelectorCanvas", true), regions);
        AchievementsDialog(root("AchievementsCanvas", true));
        // AchievementsManager returns its hidden debug-button group rather than the manager, so
        // DebugCanvas's toggle can show it.
        DebugCanvas(mainMenu.transform, ads, AchievementsManager(root("AchievementsManager", true)));
    }

    // Every region reaches the same game (its key and secret); the initial settings reach the region selector's game;
    // the development settings use the preview server.
    static MyGameSparksUnity Settings(string name, Transform parent, bool preview,
        string apiKey = "cubeologyflags01", string apiSecret = "0f0e0e3fd8d98955b2514018735fb76f")
    {
        // Settings objects start inactive. The default key and secret are shared by every region
        // and by the development settings.
        var s = Add<MyGameSparksUnity>(Obj(name, parent, false));
        s.settings = new GameSparksSettings { apiKey = apiKey, apiSecret = apiSecret, previewBuild = preview, credential = "device" };
        return s;
    }

    static GameObject MainMenu(Transform h, HUD hud)
    {
        var go = Obj("MainMenu", h, true, true);
        Add<MainMenu>(go);
        var m = go.transform;
        Image("Logo", m, Sprite("CubeologyFlagsLogo"));
        Add<Rotator>(Image("Globe", m, Sprite("Globe")).gameObject);
        var play = Obj("PlayButtons", m, true, true);
        Add<PulseChildren>(play);
        // The standard game goes through PlayGame; the builder and match-it games go through
        // PlayCubeOnlyGame.
        B("StandardGameButton", play.transform, () => hud.PlayGame("StandardGame"), "MainMenuStandardGame");
        B("BuilderGameButton", play.transform, () => hud.PlayCubeOnlyGame("BuilderGame"), "MainMenuBuilderGame");
        B("MatchItGameButton", play.transform, () => hud.PlayCubeOnlyGame("MatchItGame"), "MainMenuMatchItGame");
        B("MiniGameButton", play.transform, null, "MainMenuNameThatFlag");
        // These four buttons are wrapped in NeedsConnection, since they lead to online features.
        Needs(B("CollectablesButton", m, null, "MainMenuCollection"));
        Needs(B("LeaderboardButton", m, null, "MainMenuLeaderboards"));
        Needs(B("AchievementsButton", m, null, "MainMenuAchievements"));
        Needs(B("UserDetailsButtonHUD", m, null, "SettingsDialogUserDetails"));
        B("SettingsButton", m, null, "MainMenuSettings");
        B("RateButton", m, hud.RateGame, "MainMenuRateGame");
        // Quit and the classic toggle carry fixed English labels rather than localized keys.
        Button("QuitButton", m, hud.Quit, "Quit");
        var fb = Add<FaceBookButton>(Obj("FaceBook", m, true, true));
        B("FaceBookButton", fb.transform, fb.OnButtonClicked, "MainMenuFacebook");
        var classic = Obj("CubeologyClassic", m, true, true);
        B("CubeologyClassicButton", classic.transform, null, "MainMenuCubeologyClassic");
        Toggle("HideClassicToggle", classic.transform, null, false, "Don't show again");
        Add<CubeologyClassicButton>(classic);
        // With no key, the rewarded-video button has no label; the localized text beside it serves
        // as its caption.
        Needs(B("RewardedVideoButton", m, null));
        Loc(TMP("RewardedVideoText", m), "RewardedVideoButton");
        // The inverted NeedsConnection makes this text the counterpart of the connection-dependent
        // buttons.
        Needs(Loc(TMP("NotConnectedText", m), "NotConnected"), true);

        // The settings dialog is a child of the main menu, so it sits beneath whatever hides or
        // shows that menu.
        var settings = Dialog("SettingsDialog", m, "SettingsDialogTitle");
        Add<SettingsDialog>(settings);
        B("UserDetailsButton", settings.transform, null, "SettingsDialogUserDetails");
        B("SoundButton", settings.transform, null, "SettingsDialogSound");
        B("RegionButton", settings.transform, null, "SettingsDialogRegion");
        B("LanguageButton", settings.transform, null, "SettingsDialogLanguage");
        B("CloseButton", settings.transform, null, "Close");
        return go;
    }

    static GameObject GameMenu(Transform h, HUD hud, out ZoomSlider zoom)
    {
        // The game menu starts inactive.
        var go = Obj("GameMenu", h, false, true);
        Add<GameMenu>(go);
        var g = go.transform;
        var status = Obj("StatusPanel", g, true, true).transform;
        // Each part makes a Panel > Box > Text chain, such as ScorePanel/ScoreBox/ScoreText. Only
        // the score panel gets a LayoutElement.
        foreach (var part in new[] { "Score", "ElapsedTime", "RemainingTime" })
        {
            var panel = Obj(part + "Panel", status, true, true);
            if (part == "Score") Add<LayoutElement>(panel);
            TMP(part + "Text", Obj(part + "Box", panel.transform, true, true).transform, "");
        }
        TMP("HiScoreText", g);
        Loc(TMP("TimeUpText", g, "", false), "TimeUp");
        B("RestartButton", g, hud.ReStartGame, "GameMenuRestart");
        B("MainMenuButton", g, hud.ShowMainMenu, "GameMenuMainMenu");
        B("InstructionsButton", g, hud.ShowInstructionsDialog, "GameMenuInstructions");
        Button("SoundSettingsButton", g);
        // The play-again button carries its own TweenDialog, so it can be tweened in and out like
        // a dialog.
        Add<TweenDialog>(B("PlayAgainButton", g, hud.ReStartGame, "GameMenuPlayAgain").gameObject);
        var slider = Obj("ZoomSlider", g, true, true);
        var s = Add<Slider>(slider);
        // The zoom slider runs from 0.5 to 1.5.
        s.minValue = 0.5f;
        s.maxValue = 1.5f;
        zoom = Add<ZoomSlider>(slider);
        return go;
    }

    static void Completed(Transform h)
    {
        var go = Obj("StandardGameCompletedPopup", h, true, true);
        var window = Obj("GameCompletedWindow", go.transform, true, true);
        var w = window.transform;
        Add<Image>(window);
        Loc(TMP("GameCompletedTitle", w), "GameCompleteDialogTitle");
        var stars = new List<Transform>();
        var starPanel = Obj("Stars", w, true, true);
        // Builds three stars, each an image with a particle system under it; DialogStars gets
        // their transforms in order, Star1 to Star3.
        for (int i = 1; i <= 3; i++)
        {
            var star = Image("Star" + i, starPanel.transform, Sprite("Star"));
            Add<ParticleSystem>(Obj("StarParticles", star.transform));
            stars.Add(star.transform);
        }
        Set(Add<DialogStars>(starPanel), "stars", stars);
        var bonus = TMP("BonusText", w);
        Add<ParticleSystem>(Obj("BonusParticles", bonus.transform));
        var popup = Add<StandardGameCompletedPopup>(go);
        // The OK button is wired to the popup before the popup's fields are set; the delegate is
        // bound to that popup.
        var ok = B("GameCompletedOkButton", w, popup.Hide, "OK");
        Set(popup, "window", window, "blockPanel", Obj("CompletedBlockPanel", go.transform, true, true), "cubeScoreText", TMP("CubeScoreText", w),
            "bonusText", bonus, "totalScoreText", TMP("TotalScoreText", w), "okayButton", ok);
    }

    static void Awards(Transform h)
    {
        var flag = Dialog("FlagCollectedDialog", h);
        TMP("Message", flag.transform);
        var img = Image("FlagImage", flag.transform);
        var d = Add<FlagCollectedDialog>(flag);
        Set(d, "flagImage", img);
        B("FlagCollectedOkButton", flag.transform, d.Hide, "OK");
        var bonuses = Obj("CollectableBonusTexts", h, true, true);
        // Five bonus texts, CollectableBonus0 to CollectableBonus4, each with its own
        // CollectableBonus component.
        for (int i = 0; i < 5; i++) Add<CollectableBonus>(TMP("CollectableBonus" + i, bonuses.transform).gameObject);
    }

    static ScrapsAwardedDialog ScrapsAwarded(Transform h)
    {
        var go = Dialog("ScrapsAwardedDialog", h);
        TMP("Message", go.transform);
        return Add<ScrapsAwardedDialog>(go);
    }

    static DyeAwardedDialog DyeAwarded(Transform h)
    {
        var go = Dialog("DyeAwardedDialog", h);
        TMP("Message", go.transform);
        return Add<DyeAwardedDialog>(go);
    }

    static Bank Bank(Transform h)
    {
        var go = Obj("Bank", h, true, true);
        // The bank shows the scraps and dye counts in its two texts.
        return Set(Add<Bank>(go), "scrapsText", TMP("ScrapsCountText", go.transform), "dyeText", TMP("DyeCountText", go.transform));
    }

    static void Collectables(Transform h)
    {
        var go = Dialog("FlagsCollectablesDialog", h, "CollectablesDialogTitle");
        var c = go.transform;
        // A single bank is created here and shared by the collectables dialog and the flag info
        // window.
        var bank = Bank(c);
        var dialog = Add<FlagsCollectablesDialog>(go);
        var grid = Obj("Grid", c, true, true);
        Add<GridLayoutGroup>(grid);
        // Twelve slots, Slot1 to Slot12, laid out by the grid. Each holds an image with a quantity
        // text, a border and a CollectableSlot.
        for (int i = 1; i <= 12; i++)
        {
            var slot = Image("Slot", Obj("Slot" + i, grid.transform, true, true).transform);
            TMP("QtyText", slot.transform);
            Image("Border", slot.transform);
            Add<CollectableSlot>(slot.gameObject);
        }
        // The greyscale material is made from the shader found by name "UI/Greyscale".
        Set(dialog, "greyscaleMat", new Material(Shader.Find("UI/Greyscale")), "pageNumText", TMP("PageNumText", c), "scrapsText", TMP("ScrapsText", c),
            "totalCollectedText", TMP("TotalCollectedText", c), "bank", bank, "window", go);
        B("PrevButton", c, null, "Previous");
        B("NextButton", c, null, "Next");
        B("CloseButton", c, null, "Close");

        var info = Dialog("FlagInfoWindow", h);
        var f = info.transform;
        var window = Add<FlagInfoWindow>(info);
        var texts = new List<TextMeshProUGUI>();
        // Each info part gets a localized label, FlagInfo<part>Label, and a value text; the five
        // value texts go into infoTexts in this order.
        foreach (var part in new[] { "Country", "DateCollected", "Quantity", "Bonus", "Cost" })
        {
            Loc(TMP("FlagInfo" + part + "Label", f), "FlagInfo" + part);
            texts.Add(TMP("FlagInfo" + part + "Text", f));
        }
        // The Buy button on the info window calls the collectables dialog, not the window.
        B("BuyButton", f, dialog.OnBuyButtonClicked, "Buy");
        Button("MoreInfoButton", f, window.OnMoreInfoButtonClicked, "More info");
        B("FlagInfoCloseButton", f, window.Hide, "Close");

        // The detailed info dialog starts inactive, and its text sits inside the scroll view's
        // content.
        var more = Dialog("FlagInfoDialog", h, null, false);
        var scroll = Add<ScrollRect>(Obj("InfoScrollView", more.transform, true, true));
        var content = Obj("Content", Obj("Viewport", scroll.transform, true, true).transform, true, true);
        scroll.content = content.GetComponent<RectTransform>();
        var moreDialog = Set(Add<FlagInfoDialog>(more), "infoText", TMP("InfoText", content.transform), "scrollView", scroll);
        B("CancelButton", more.transform, null, "Close");
        Set(window, "flagImage", Image("FlagImage", f), "infoTexts", texts, "infoDialog", moreDialog, "bank", bank);
    }

    static void MiniGame(Transform h)
    {
        var go = Dialog("MiniGame", h, "MinigameTitle");
        var m = go.transform;
        var strip = Obj("FlagScroller", m, true, true);
        var images = new List<Image>();
        // Five scroller images, ScrollerFlag1 to ScrollerFlag5, are handed to FlagScroller in
        // order.
        for (int i = 1; i <= 5; i++) images.Add(Image("ScrollerFlag" + i, strip.transform));
        Set(Add<FlagScroller>(strip), "images", images);
        for (int i = 1; i <= 3; i++) Button("Flag" + i + "Button", m, null, "???");
        TMP("ScoreText", m, "0");
        TMP("ScrapsCountText", m, "0");
        TMP("ScoreMessageText", m);
        var timer = Image("Timer", m);
        Add<MiniGameTimer>(timer.gameObject);
        Add<Pulse>(B("SpinButton", m, null, "MinigameSpin").gameObject);
        B("CloseButton", m, null, "Close");
        // MiniGame is added after all its children exist.
        Add<MiniGame>(go);
    }

    static void LeaderBoard(Transform h)
    {
        var go = Dialog("LeaderBoard", h, "LeaderBoardTitle");
        var l = go.transform;
        TMP("GameModeNameText", l);
        TMP("SubtitleText", l);
        TMP("LoadingScoresText", l);
        var scroll = Add<ScrollRect>(Obj("ScoresScrollView", l, true, true));
        var viewport = Obj("Viewport", scroll.transform, true, true);
        Size(viewport, 900, 1000); // eight entries
        var content = Obj("Content", viewport.transform, true, true);
        // 500 is half the viewport's 1000 height.
        content.transform.localPosition = new Vector3(0, 500, 0); // anchored to the viewport's top
        scroll.content = Size(content, 900, 0);
        scroll.viewport = viewport.GetComponent<RectTransform>();
        B("PrevButton", l, null, "Previous");
        B("NextButton", l, null, "Next");
        B("CloseButton", l, null, "Close");

        // Each entry is 900 by 120, the same width as the content.
        var entry = Prefab("LeaderboardEntry");
        Size(entry, 900, 120);
        var bg = Add<Image>(entry);
        bg.sprite = Sprite("EntryBackground");
        foreach (var t in new[] { "RankText", "DisplayNameText", "ScoreText" }) TMP(t, entry.transform);
        Image("AvatarImage", entry.transform);
        var entryComp = Set(Add<LeaderboardEntry>(entry), "backGroundImage", bg);

        // LeaderBoardInfo is a non-public nested type, reached by reflection. New creates each
        // instance even without a public constructor.
        var info = typeof(LeaderBoard).GetNestedType("LeaderBoardInfo", System.Reflection.BindingFlags.NonPublic);
        var boards = new List<object>();
        foreach (var mode in new[] { "StandardGame", "BuilderGame", "MatchItGame", "NameThatFlag", "FlagsCount" })
            boards.Add(New(info, "mode", mode, "displayName", "LeaderBoard" + mode, "subTitle", "LeaderBoardAllTime"));
        // The list of objects is converted by Set into the field's own collection type of
        // LeaderBoardInfo.
        Set(Add<LeaderBoard>(go), "numEntries", 10, "entryPrefab", entryComp, "leaderBoards", boards, "content", content.transform);
    }

    static void Accounts(Transform h)
    {
        var user = Dialog("UserDetailsDialog", h, "UserDetailsDialogTitle");
        var u = user.transform;
        Loc(TMP("DisplayNameLabel", u), "UserDetailsDialogDisplayName");
        var displayName = Input("DisplayNameInput", u);
        B("ChangeNameButton", u, null, "UserDetailsDialogChangeName");
        Loc(TMP("UserNameLabel", u), "UserDetailsDialogUserName");
        var userName = TMP("UserNameText", u);
        var avatar = Image("AvatarImage", u);
        B("PrevAvatarButton", u, null, "Previous");
        B("NextAvatarButton", u, null, "Next");
        B("LoginButton", u, null, "UserDetailsDialogLogin");
        B("CreateAccountButton", u, null, "UserDetailsDialogCreateAccount");
        B("CloseButton", u, null, "Close");
        Set(Add<UserDetailsDialog>(user), "displayNameInput", displayName, "userNameText", userName, "avatarImage", avatar);

        var login = Dialog("LoginDialog", h, "LoginDialogTitle");
        var li = login.transform;
        var loginDialog = Add<LoginDialog>(login);
        // The submit button is wired to Login before being stored in the dialog's LoginButton
        // field.
        Set(loginDialog, "userNameText", Input("LoginUserNameInput", li), "passwordText", Input("LoginPasswordInput", li),
            "LoginButton", B("SubmitLoginButton", li, loginDialog.Login, "LoginDialogLogin"));
        B("LoginCancelButton", li, loginDialog.Hide, "Cancel");

        var create = Dialog("CreateAccountDialog", h, "CreateAccountDialogTitle");
        var ca = create.transform;
        var createDialog = Add<CreateAccountDialog>(create);
        // The three inputs and the submit button are set together; the button calls CreateAccount
        // on this same dialog.
        Set(createDialog, "userNameText", Input("CreateUserNameInput", ca), "passwordText", Input("CreatePasswordInput", ca),
            "confirmPasswordText", Input("CreateConfirmPasswordInput", ca),
            "createAccountButton", B("SubmitAccountButton", ca, createDialog.CreateAccount, "CreateAccountDialogCreate"));
        B("CreateAccountCancelButton", ca, createDialog.Hide, "Cancel");
    }

    static void Languages(Transform h)
    {
        var go = Dialog("LanguageSelectionDialog", h, "LanguageDialogTitle");
        var panel = Obj("LanguageToggles", go.transform, true, true);
        Add<VerticalLayoutGroup>(panel);
        var group = Add<ToggleGroup>(panel);
        var prefabs = new List<Toggle>();
        // Each language gets two toggles: one grouped in the visible panel, and one ungrouped
        // under the prefab root, which becomes the dialog's togglePrefabs.
        foreach (var lang in LanguageNames)
        {
            LanguageToggle(lang, panel.transform, group);
            prefabs.Add(LanguageToggle(lang, Prefabs, null));
        }
        B("ConfirmButton", go.transform, null, "Confirm");
        B("CancelButton", go.transform, null, "Cancel");
        Set(Add<LanguageSelectionDialog>(go), "togglePrefabs", prefabs, "unknownFlag", Sprite("UnknownFlag"));
    }

    static Toggle LanguageToggle(string lang, Transform parent, ToggleGroup group)
    {
        // A toggle starts on only when its name equals LocalizationManager.currentLanguage.
        var t = Toggle(lang, parent, group, lang == LocalizationManager.currentLanguage, "");
        // The label key joins "LanguageDialogToggle" and the language name, and each toggle gets a
        // flag sprite named after the language.
        Loc(t.transform.Find("Label").GetComponent<TextMeshProUGUI>(), "LanguageDialogToggle" + lang);
        Image("Flag", t.transform, Sprite(lang + "Flag"));
        return t;
    }

    static void RegionSelector(GameObject canvasGo, List<MyGameSparksUnity> regions)
    {
        Add<Canvas>(canvasGo);
        var go = Dialog("RegionSelectorDialog", canvasGo.transform, "RegionSelectorTitle");
        var panel = Obj("RegionToggles", go.transform, true, true);
        var group = Add<ToggleGroup>(panel);
        // Regions and regions are walked in step by index; each toggle is labelled with the plain
        // region name and holds the matching settings.
        for (int i = 0; i < regions.Count; i++)
        {
            var t = Toggle(Regions[i] + "Region", panel.transform, group, false, Regions[i]);
            Set(Add<RegionSelectorRadioButton>(t.gameObject), "regionSettings", regions[i]);
        }
        B("OkayButton", go.transform, null, "OK");
        B("CancelButton", go.transform, null, "Cancel");
        Add<RegionSelectorDialog>(go);
    }

    static void AchievementsDialog(GameObject canvasGo)
    {
        Add<Canvas>(canvasGo);
        var go = Obj("AchievementsDialog", canvasGo.transform, true, true);
        Add<Image>(go);
        var dialog = Add<AchievementsDialog>(go);
        Add<TweenDialogFader>(go);
        Loc(TMP("AchievementsDialogTitle", go.transform), "AchievementsDialogTitle");
        var scroll = Add<ScrollRect>(Obj("AchievementsScrollView", go.transform, true, true));
        var viewport = Obj("Viewport", scroll.transform, true, true);
        Size(viewport, 900, 1300);
        var content = Obj("Content", viewport.transform, true, true);
        // 650 is half the viewport's 1300 height.
        content.transform.localPosition = new Vector3(0, 650, 0); // anchored to the viewport's top
        scroll.content = Size(content, 900, 0);
        scroll.viewport = viewport.GetComponent<RectTransform>();
        B("AchievementsCloseButton", go.transform, dialog.Hide, "Close");

        var entry = Prefab("AchievementEntry");
        Size(entry, 900, 150);
        Add<Image>(entry);
        Set(Add<AchievementDialogEntry>(entry), "iconImage", Image("Icon", entry.transform, Sprite("HiddenAchievement")),
            "iconImageDisabledMat", new Material(Shader.Find("UI/Greyscale")), "achIDText", TMP("AchIDText", entry.transform),
            "achDescriptionText", TMP("DescriptionText", entry.transform), "dateText", TMP("DateText", entry.transform),
            "defaultAchSprite", Sprite("DefaultAchievement"));
        // The entry prefab is passed as a GameObject; Set converts it if the field holds a
        // component.
        Set(dialog, "achievementEntryPrefab", entry, "content", content);
    }

    static GameObject AchievementsManager(GameObject go)
    {
        Add<Canvas>(go);
        // The banner starts inactive, and TweenDialog shows it.
        var banner = Obj("AchievementBanner", go.transform, false, true);
        Add<Image>(banner);
        Add<TweenDialog>(banner);
        Set(Add<AchievementBanner>(banner), "iconImage", Image("BannerIcon", banner.transform), "achIDText", TMP("BannerAchIDText", banner.transform));
        var manager = Set(Add<Achievements.AchievementsManager>(go), "banner", banner);
        // The debug buttons start inactive, and only the debug toggle shows them. Show Banner and
        // Update Achievement have no listener; Generate AchIDs calls the manager.
        var debug = Obj("AchievementDebugButtons", go.transform, false, true).transform;
        Button("Show Banner Button", debug, null, "Show banner");
        Button("Update Ach Button", debug, null, "Update achievement");
        Button("Generate AchIDs Button", debug, manager.GenerateAchIDsClass, "Generate AchIDs");
        return debug.gameObject;
    }

    // The debug log canvas starts hidden; the main menu's DebugToggle shows it (a toggle wired to SetActive).
    static void DebugCanvas(Transform mainMenu, MyAdManager ads, GameObject achievementButtons)
    {
        // The debug canvas starts inactive, in step with the debug toggle, which starts off.
        var go = Obj("DebugCanvas", null, false, true);
        Add<Canvas>(go);
        var d = go.transform;
        var debug = Add<global::DebugCanvas>(go);
        Image("Background", d).color = new Color(0, 0, 0, 0.5f);
        // The Buffer text starts inactive; only Display is visible.
        TMP("Buffer", d, "", false);
        TMP("Display", d);
        // The scrollbar's float value goes to DebugCanvas.OnScrollbarValueChanged.
        Wire(Add<Scrollbar>(Obj("LogScrollbar", d, true, true)).onValueChanged, debug.OnScrollbarValueChanged);
        var buttons = Obj("Buttons", d, true, true).transform;
        Button("ClearLogButton", buttons, debug.Clear, "Clear");
        Button("ToggleBackgroundButton", buttons, debug.ToggleBackground, "Background");
        // Scraps are added in steps of 1000, dye in steps of 10.
        Cheat("AddScrapsButton", buttons, CheatCurrency.CurrencyType.scraps, 1000);
        Cheat("AddDyeButton", buttons, CheatCurrency.CurrencyType.dye, 10);
        var daily = Button("CheatDailyRewardButton", buttons, null, "Daily reward");
        Wire(daily.onClick, Add<CheatDailyReward>(daily.gameObject).DoDailyReward);
        // AdReady is given the placement "video" for the Unity ad button.
        Set(Add<AdReady>(Button("ShowUnityAdButton", buttons, ads.ShowUnityAd, "Unity ad").gameObject), "adPlacement", "video");
        Button("ShowPromoButton", buttons, ads.ShowPromo, "Promo");
        TMP("FPSText", Add<FPSCounter>(Obj("FPSCounter", d, true, true)).transform);
        var toggle = Toggle("DebugToggle", mainMenu, null, false, "Debug");
        // One toggle drives both groups: switching it on activates the debug canvas and the
        // achievement debug buttons, and switching it off hides both.
        Wire(toggle.onValueChanged, go.SetActive);
        Wire(toggle.onValueChanged, achievementButtons.SetActive);
    }

    static void Cheat(string name, Transform parent, CheatCurrency.CurrencyType type, int amount)
    {
        // The label joins "+", the amount and the enum name, so scraps with 1000 reads "+1000
        // scraps".
        var b = Button(name, parent, null, "+" + amount + " " + type);
        // The click calls AddCurrency on the CheatCurrency just configured with this type and
        // amount.
        Wire(b.onClick, Set(Add<CheatCurrency>(b.gameObject), "currencyType", type, "amountToAdd", amount).AddCurrency);
    }
}
