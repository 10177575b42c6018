// The Launcher scene: the achievement metadata editor, the downloadable upload, the image file opener and the
// country-name locale maker, with the GameSparks connection the editor downloads through.
using Achievements.Creation;
using GameSparks.Unity;
using Milenia.GameSparks;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

static class LauncherScene
{
    public static void Register()
    {
        // The name "Launcher" maps to Create, so the scene is built only when that name is
        // requested, not when Register runs.
        Host.RegisterScene("Launcher", Create);
    }

    // An entry's move buttons call ListEntry.Move with an argument, bound to the entry (so its clones call their own entry).
    static void MoveUp(this ListEntry entry) { entry.Move(-1); }
    static void MoveDown(this ListEntry entry) { entry.Move(1); }

    /// <summary>
    /// Sizes a UI component's RectTransform to w by h (160 by 40 unless given) and places its
    /// anchored position at (x, y). The component must sit on an object with a RectTransform, which
    /// the Build helpers give any object made under a RectTransform parent.
    /// </summary>
    static T At<T>(T c, float x, float y, float w = 160, float h = 40) where T : Component
    {
        Size(c.gameObject, w, h).anchoredPosition = new Vector2(x, y);
        return c;
    }

    static void Create()
    {
        // Without an EventSystem in the scene, the buttons, inputs and toggles below receive no
        // pointer or keyboard input.
        Add<EventSystem>(Obj("EventSystem"));

        // The same GameSparks manager as the game's: six regions, then the initial and development settings.
        var gsm = Obj("GameSparksManager");
        MyGameSparksUnity initial = null, dev = null;
        // Order matters here, because each pass moves the previous settings into initial. After
        // the seventh name, dev is InitialSettings; on the eighth, that moves to initial and dev
        // becomes DevelopmentSettings.
        foreach (var r in new[] { "Africa", "AsiaPacific", "China", "Europe", "Oceania", "Americas", "Initial", "Development" })
        {
            initial = dev;
            // Each settings object is created inactive under the manager.
            dev = Add<MyGameSparksUnity>(Obj(r + "Settings", gsm.transform, false));
            // Only the Development entry is marked as a preview build; all eight share the same
            // key, secret and device credential.
            dev.settings = new GameSparksSettings { apiKey = "cubeologyflags01", apiSecret = "0f0e0e3fd8d98955b2514018735fb76f", previewBuild = r == "Development", credential = "device" };
        }
        Set(Add<GameSparksManager>(gsm), "initialSettings", initial, "devSettings", dev, "developmentMode", false, "debugBuild", false,
            "defaultAvatar", Sprite("DefaultAvatar"));

        var canvas = Canvas("Canvas").transform;
        // The canvas is 1200 by 800, so the panels at x = -300 and 300 and the button rows at y =
        // 340 and -340 fall inside it.
        Size(canvas.gameObject, 1200, 800);
        var creatorObject = Obj("AchievementMetaDataCreator", canvas);
        var creator = Add<AchievementMetaDataCreator>(creatorObject);
        var icon = Sprite("DefaultIcon");

        // The editor of the selected entry
        var metaPanel = At(Image("AchievementMeta", canvas), -300, 0, 400, 560);
        var p = metaPanel.transform;
        var meta = Add<AchievementMeta>(metaPanel.gameObject);
        var idInput = At(Input("AchIDInput", p), 0, 220, 360);
        var nextInput = At(Input("NextAchInput", p), 0, 40, 360);
        // The ID and next-achievement inputs get a DragDrop so they can take dragged values; the
        // other inputs do not.
        Add<DragDrop>(idInput.gameObject);
        Add<DragDrop>(nextInput.gameObject);
        // TypeDropdown is made under a RectTransform parent, so it gets a RectTransform and At can
        // size it.
        var dropdown = At(Add<TMP_Dropdown>(Obj("TypeDropdown", p)), 0, -140, 360);
        // The single option, "standard", is the same type the default entry JSON below carries.
        dropdown.options.Add(new TMP_Dropdown.OptionData("standard"));
        // The editor's fields are stacked top to bottom from y = 220 to y = -210; the icon is the
        // only 60 by 60 field.
        Set(meta, "creator", creator, "achIDInput", idInput, "achDescriptionInput", At(Input("DescriptionInput", p), 0, 160, 360),
            "stepsInput", At(Input("StepsInput", p), 0, 100, 360), "nextAchInput", nextInput,
            "hiddenToggle", At(Toggle("HiddenToggle", p, null, false, "Hidden"), 0, -20, 360),
            "sequenceToggle", At(Toggle("SequenceToggle", p, null, false, "Sequence"), 0, -80, 360),
            "typeDropDown", dropdown, "iconImage", At(Image("Icon", p, icon), 0, -210, 60, 60));

        // The list: a scroll view whose content (a fresh copy of the content prefab) holds an entry per achievement
        var list = At(Image("AchievementList", canvas), 300, 0, 400, 560);
        var scroll = Add<ScrollRect>(list.gameObject);
        var viewport = At(Image("Viewport", list.transform), 0, 0, 400, 560);
        // Only the viewport is assigned here; the scroll view's content is left for the creator,
        // which is handed contentPrefab.
        scroll.viewport = viewport.rectTransform;

        // The templates live under an inactive root, so the content, entry and their components
        // stay asleep until they are copied.
        var prefabs = Obj("LauncherPrefabs", null, false).transform;
        // The content template starts 0 high.
        var content = Size(Obj("Content", prefabs, true, true), 400, 0);
        var entryImage = At(Image("ListEntry", prefabs), 0, 0, 400, 60);
        var e = entryImage.transform;
        var entry = Add<ListEntry>(entryImage.gameObject);
        entryImage.gameObject.AddComponent<Button>();
        // The ID text and icon are placed to the left of the entry's centre, clear of the four
        // buttons on the right.
        Set(entry, "IDText", At(TMP("IDText", e), -80, 0, 140, 50), "iconImage", At(Image("Icon", e, icon), -175, 0, 40, 40), "creator", creator);
        // The four 30-wide buttons are spaced 35 apart (x = 80, 115, 150, 185).
        At(Button("MoveUpButton", e, entry.MoveUp), 80, 0, 30, 30);
        At(Button("MoveDownButton", e, entry.MoveDown), 115, 0, 30, 30);
        At(Button("DuplicateButton", e, entry.Duplicate), 150, 0, 30, 30);
        At(Button("DeleteButton", e, entry.Delete), 185, 0, 30, 30);

        // The default entry JSON is what a newly inserted achievement starts as: one step, not
        // hidden, not a sequence, with type "standard".
        Set(creator, "defaultIcon", icon, "metaDisplay", meta, "scrollView", scroll, "viewPort", viewport.transform, "listEntryPrefab", entry,
            "contentPrefab", content, "defaultEntryJSON",
            "{\"achID\":\"New Achievement\",\"description\":\"\",\"iconID\":\"\",\"hidden\":0,\"steps\":1,\"isSequence\":0,\"nextAch\":\"\",\"type\":\"standard\"}");
        // The top row's five buttons are 200 apart, from x = -400 to 400, each with a plain label.
        At(Button("DownloadButton", canvas, creator.DownloadMetaData, "Download"), -400, 340);
        At(Button("InsertButton", canvas, () => creator.Insert(), "Insert"), -200, 340);
        At(Button("SaveEditsButton", canvas, creator.SaveEdits, "Apply"), 0, 340);
        At(Button("SaveButton", canvas, creator.CreateMetaData, "Save"), 200, 340);
        At(Button("LoadButton", canvas, creator.LoadFromDisk, "Load"), 400, 340);

        // The tools that run when they start: the upload asks for a file, the locale maker logs its lines
        var upload = Obj("TestUpload", canvas, false);
        Set(Add<TestUpload>(upload), "apiKey", "cubeologyflags01", "username", "milenia", "password", "flags");
        At(Button("TestUploadButton", canvas, () => upload.SetActive(true), "Upload"), -400, -340);
        // CountryNameLocalMaker likewise waits, inactive, until its button activates it.
        var localeMaker = Obj("CountryNameLocalMaker", canvas, false);
        Set(Add<CountryNameLocalMaker>(localeMaker), "countryName", "Spanish");
        At(Button("CountryNamesButton", canvas, () => localeMaker.SetActive(true), "Country names"), -200, -340);

        var opener = At(Button("OpenImageButton", canvas, null, "Open image"), 0, -340);
        // The file opener sits on its own button and shows the chosen image in a 100 by 100 Image
        // to the right of that button.
        Set(Add<CanvasOpenFileImage>(opener.gameObject), "Title", "Open image", "Extension", "png", "output", At(Image("OpenedImage", canvas), 200, -340, 100, 100));
    }
}
