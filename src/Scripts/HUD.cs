/*
 * Persistent UI controller reached by menus and game scenes through the static instance. Awake
 * keeps the first copy alive across scene loads, builds the combo text pool, wires the main menu
 * buttons and resets the in-game widgets. Game scenes are loaded additively beside it and unloaded
 * when returning to the main menu. Most other methods are setters and show/hide pairs that update
 * score, timers, dialogs and overlays. Screen fades, confirmation dialogs, scene loads and
 * analytics events are chained through callbacks. Touch instructions keep state in a stored
 * callback and a PlayerPrefs flag; restarts and leaving a game check GameManager.isPlaying.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Milenia.GameSparks;
using Milenia.Localization;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameSparks.Core;
using Newtonsoft.Json;
using UnityEngine.Analytics;

public class HUD : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake with one ComboText per slot. Its length, five unless changed in the
    /// inspector, caps how many combo messages can show at once.
    /// </summary>
    public ComboText[] comboTextPool = new ComboText[5];
    [SerializeField]
    private TextMeshProUGUI hiScoreText;
    [SerializeField]
    private TextMeshProUGUI scoreText;
    [SerializeField]
    private TextMeshProUGUI elapsedTimeText;
    [SerializeField]
    private TextMeshProUGUI remainingTimeText;
    [SerializeField]
    private GameObject timeUpText;
    [SerializeField]
    private Button playAgain;
    [SerializeField]
    private ChooseGameShapeDialog chooseGameShapeDialog;
    public YesNoDialog yesNoDialog;
    [SerializeField]
    private Transform blockPanel;
    [SerializeField]
    private ComboText comboTextPrefab;
    [SerializeField]
    private MessageDialog messageDialog;
    [SerializeField]
    private GameObject touchInstructions;
    [SerializeField]
    private GameObject backGroundSprite;
    [SerializeField]
    private GameObject statusPanel;

    private Vector3 cubeSize;

    public ZoomSlider zoomSlider;

    public SelectedCube selectedCubeDisplay;



    public GameObject mainMenu;
    public GameObject gameMenu;

    public ToastText toastText;
    public LoginToast loginToast;

    public EventSystem eventSystem;

    public static HUD instance;
    public Canvas canvas;

    string currentGameScene;

    /// <summary>
    /// Public copy of the last millisecond value passed to SetElapsedTimeText.
    /// </summary>
    public int lastDisplayedElapsedTime;

    /// <summary>
    /// Set by ShowTouchInstructions and run by HideTouchInstructions when the overlay is dismissed.
    /// </summary>
    Action hideTouchInstructionsCallback;

    void Awake()
    {
        if (instance != null)
        {
            // Any later HUD destroys itself at once and returns, so only the first one sets up
            // menus and listeners.
            DestroyImmediate(gameObject);
            return;
        }

        instance = this;

        DontDestroyOnLoad(gameObject);

        // Unity ignores targetFrameRate while vSync is on, so vSync is turned off first to make
        // the 30 fps cap take effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;

        for (int i = 0; i < comboTextPool.Length; i++)
        {
            comboTextPool[i] = Instantiate(comboTextPrefab);

            // Passing false for worldPositionStays keeps the prefab's local layout under the game
            // menu.
            comboTextPool[i].transform.SetParent(gameMenu.transform,false);
        }

        mainMenu.SetActive(true);
        gameMenu.SetActive(false);

        HideBlockPanel();

        touchInstructions.gameObject.SetActive(false);

        playAgain.gameObject.SetActive(false);

        // Hides the play-again button and time-up text and zeroes score and elapsed time, so the
        // HUD starts clean.
        Reset();

        // Of the four buttons wired here, only the mini-game button also logs a StartGame
        // analytics event before opening its view.
        transform.FindAnyChild<Button>("MiniGameButton").onClick.AddListener(()=> {

            Analytics.CustomEvent("StartGame", new Dictionary<string, object>
            {
                {"Name", "NameThatFlag"}
            });

            transform.FindAnyChild<MiniGame>("MiniGame").Show();

        });

        transform.FindAnyChild<Button>("LeaderboardButton").onClick.AddListener(() =>
        {
            transform.FindAnyChild<LeaderBoard>("LeaderBoard").Show(0);
        });

        transform.FindAnyChild<Button>("CollectablesButton").onClick.AddListener(() =>
        {
            CollectablesDialog.instance.Show();
        });

        transform.FindAnyChild<Button>("UserDetailsButtonHUD").onClick.AddListener(() =>
        {
            UserDetailsDialog.instance.Show(instance.mainMenu);
        });
    }

    /// <summary>
    /// Polls every 0.1 seconds until GameSparksManager has a player, then shows the login toast.
    /// </summary>
    IEnumerator Start()
    {
        while (GameSparksManager.instance.player == null)
        {
            yield return new WaitForSeconds(0.1f);
        }

        loginToast.Show();
    }

    void OnApplicationQuit()
    {
        new EndSessionRequest().Send((response) => { GSData data = response.ScriptData; long? SessionDuration = response.SessionDuration; });
    }

    //HUD Update methods
    //*****************************************

    public void SetElapsedTimeText(int value, bool showMilliseconds = false)
    {
        lastDisplayedElapsedTime = value;
        TimeSpan t = TimeSpan.FromMilliseconds(value);

        // Minutes and seconds are TimeSpan components, and the third field is hundredths of a
        // second. For example, 83450 ms gives "01:23", or "01:23:45" with milliseconds. Hours are
        // not shown.
        string format = !showMilliseconds ? "{0:D2}:{1:D2}" : "{0:D2}:{1:D2}:{2:D2}";

        elapsedTimeText.text = string.Format(format, t.Minutes, t.Seconds, t.Milliseconds / 10);
    }

    public void SetRemainingTimeText(int value, bool showMilliseconds = false)
    {
        // Same format as the elapsed time text, but the value is not stored in any field.
        TimeSpan t = TimeSpan.FromMilliseconds(value);

        string format = !showMilliseconds ? "{0:D2}:{1:D2}" : "{0:D2}:{1:D2}:{2:D2}";

        remainingTimeText.text = string.Format(format, t.Minutes, t.Seconds, t.Milliseconds / 10);
    }

    public void SetHiScoreText(string value)
    {
        hiScoreText.gameObject.SetActive(true);

        // The label is always made visible, but it stays blank unless GameSparks is connected.
        hiScoreText.text = GameSparksManager.instance.isConnected ? value : string.Empty;
    }

    public void HideHiScoreText()
    {
        hiScoreText.gameObject.SetActive(false);
    }
    public void SetScoreText(int score)
    {
        scoreText.text = score.ToString();
    }

    public void SetScoreTextActive(bool active)
    {
        // Toggles the text's grandparent, so the whole container around the score is shown or
        // hidden, not just the label.
        scoreText.transform.parent.parent.gameObject.SetActive(active);
    }

    public void SetRemainingTimeTextActive(bool active)
    {
        remainingTimeText.transform.parent.parent.gameObject.SetActive(active);
    }

    public void SetElapsedTimeTextActive(bool active)
    {
        elapsedTimeText.transform.parent.parent.gameObject.SetActive(active);
    }

    public void ShowTimeUpText()
    {
        timeUpText.SetActive(true);
        // Starting from zero scale lets the BackOut ease grow it to full size with a slight
        // overshoot over 0.75 s.
        timeUpText.transform.localScale = Vector3.zero;

        GoTweenConfig goTweenConfig = new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut);

        Go.addTween(new GoTween(timeUpText.transform, 0.75f, goTweenConfig));
    }

    public void HideTimeUpText()
    {
        GoTweenConfig goTweenConfig = new GoTweenConfig().scale(0).setEaseType(GoEaseType.CubicIn);
        // The object is deactivated only when the shrink tween completes.
        Go.addTween(new GoTween(timeUpText.transform, 0.35f, goTweenConfig, result => timeUpText.SetActive(false)));
    }

    public void ShowPlayAgainButton()
    {
        playAgain.GetComponent<TweenDialog>().ShowDialog();
    }

    public void HidePlayAgainButton()
    {
        // Every listener is dropped on hide, so code that shows the button again must add its
        // click handler afresh.
        playAgain.onClick.RemoveAllListeners();
        playAgain.GetComponent<TweenDialog>().HideDialog();
    }

    public void ShowInstructionsDialog()
    {
        messageDialog.Show(GameManager.instance.instructions, LocalizationManager.GetLocalizedValue("InstructionsDialogTitle"));
    }

    public void ShowMessageDialog(string message, string title = "Message")
    {
        messageDialog.Show(message, title);
    }

    public void Reset()
    {
        HidePlayAgainButton();
        HideTimeUpText();
        SetScoreText(0);
        SetElapsedTimeText(0);
    }

    public void ShowGameMenu()
    {
        gameMenu.SetActive(true);
        mainMenu.SetActive(false);
    }

    public void ShowMainMenu()
    {
        // Only a Yes answer leaves the game; No leaves everything as it was.
        yesNoDialog.Show(LocalizationManager.GetLocalizedValue("DialogReturnToMainMenu"),result=>
        {
            if(result)
            {
                if (GameManager.isPlaying)
                {
                    // Counts as abandoned only if a game was in progress.
                    Analytics.CustomEvent("GameAbandoned", new Dictionary<string, object>
                    {
                        {"Name", GameManager.instance.gameName}
                    });
                }

                HidePlayAgainButton();
                HideTimeUpText();
                selectedCubeDisplay.Hide();

                ScreenFader.FadeOut(0,0,()=>
                {
                    // While the screen is faded out, the current block's tweens are stopped before
                    // its scene is unloaded.
                    GameManager.instance.currentBlock.KillTweens();
                    // Index 1 is taken to be the game scene that LoadScene added on top of the
                    // first loaded scene.
                    SceneManager.UnloadScene(SceneManager.GetSceneAt(1).name);
                    gameMenu.SetActive(false);
                    mainMenu.SetActive(true);
                    ScreenFader.FadeIn(0,0);
                });
            }
        }, false, false);
    }

    public void ReStartGame()
    {
        HidePlayAgainButton();

        // A running game needs confirmation before it is replaced; otherwise the new game starts
        // straight away.
        if (GameManager.isPlaying)
        {
            yesNoDialog.Show(LocalizationManager.GetLocalizedValue("DialogRestartGame"), result =>
            {
                if (result)
                {
                    // The new game starts before the abandoned and started events are logged, and
                    // both events carry the same gameName.
                    GameManager.instance.StartNewGame();

                    Analytics.CustomEvent("GameAbandoned", new Dictionary<string, object>
                    {
                        {"Name", GameManager.instance.gameName}
                    });

                    Analytics.CustomEvent("StartGame", new Dictionary<string, object>
                    {
                        {"Name", GameManager.instance.gameName }
                    });
                }
            }, false, false);
        }
        else
        {
            GameManager.instance.StartNewGame();

            Analytics.CustomEvent("StartGame", new Dictionary<string, object>
            {
                {"Name", GameManager.instance.gameName}
            });
        }
    }

    public void SetShape(bool spherical)
    {
        GameManager.instance.spherical = spherical;
    }

    public void PlayGame(string gameTypeName)
    {
        // The chosen shape is prefixed to the scene name, so a shape "A" with gameTypeName "B"
        // loads scene "AB". Menus switch once the scene has loaded, and the game starts only after
        // the fade-in ends.
        chooseGameShapeDialog.Show(shape =>
        {
            ScreenFader.FadeOut(0,0, () =>
            {
                LoadScene(shape + gameTypeName, () =>
                {
                    ShowGameMenu();

                    ScreenFader.FadeIn(0, 0, () =>
                    {
                        GameManager.instance.gameName = gameTypeName;
                        GameManager.instance.StartNewGame();
                        Analytics.CustomEvent("StartGame", new Dictionary<string, object>
                        {
                            {"Name", GameManager.instance.gameName}
                        });
                    });
                });
            });
        },true,true,true);
    }

    public void PlayCubeOnlyGame(string gameTypeName)
    {
        // Same flow as PlayGame except for the third flag passed to chooseGameShapeDialog.Show,
        // which is false here instead of true.
        chooseGameShapeDialog.Show(shape =>
        {
            ScreenFader.FadeOut(0,0, () =>
            {
                LoadScene(shape + gameTypeName, () =>
                {
                    ShowGameMenu();

                    ScreenFader.FadeIn(0, 0, () =>
                    {
                        GameManager.instance.gameName = gameTypeName;
                        GameManager.instance.StartNewGame();
                        Analytics.CustomEvent("StartGame", new Dictionary<string, object>
                        {
                            {"Name", GameManager.instance.gameName}
                        });
                    });
                });
            });
        },true,false,true);
    }

    void LoadScene(string name, Action sceneLoadedCallback)
    {
        StartCoroutine(_loadSceneAsync(name, sceneLoadedCallback));
    }

    IEnumerator _loadSceneAsync(string name, Action sceneLoadedCallback)
    {
        // Additive loading keeps the scenes already open; the callback runs only after the load
        // has finished.
        yield return SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive);
        sceneLoadedCallback();
    }

    public void ShowBlockPanel(Transform parent)
    {
        blockPanel.transform.SetParent(parent, false);
        // As the last sibling, the panel is drawn above the other children of its new parent.
        blockPanel.SetAsLastSibling();
        blockPanel.gameObject.SetActive(true);
    }

    public void HideBlockPanel()
    {
        blockPanel.SetAsFirstSibling();
        blockPanel.gameObject.SetActive(false);
    }

   
    public void ShowTouchInstructions(Action callback)
    {
        // A nonzero TouchInstructions pref means the overlay was dismissed before, so the callback
        // runs at once and the overlay is skipped.
        if (PlayerPrefs.GetInt("TouchInstructions", 0) != 0)
        {
            callback();
            return;
        }

        hideTouchInstructionsCallback = callback;
        // Time nearly stops while the overlay is up; HideTouchInstructions sets it back to 1.
        Time.timeScale = 0.00001f;
        touchInstructions.SetActive(true);
    }

    public void HideTouchInstructions()
    {
        Time.timeScale = 1;
        touchInstructions.SetActive(false);
        // Saved immediately so the flag persists even if the app closes right after.
        PlayerPrefs.SetInt("TouchInstructions", 1);
        PlayerPrefs.Save();
        // Only valid after a ShowTouchInstructions call that actually showed the overlay, since
        // that is where the callback is stored.
        hideTouchInstructionsCallback();
    }

    public void ShowCompendium()
    {
    }

    public void Quit()
    {
        yesNoDialog.Show(LocalizationManager.GetLocalizedValue("QuitGame"), result=>
        {
            if (result)
            {
                Application.Quit();
            }
        }, true, true);
    }

    public void ShowSettings()
    {
        SoundManager.instance.ShowSoundOptions();
    }

    public void ShowComboText(string message)
    {
        // Uses the first inactive pooled text. When all texts are active, the message is dropped
        // and no sound plays.
        foreach (ComboText comboText in comboTextPool)
        {
            if (!comboText.isActive())
            {
                comboText.Show(message, 1.5f, 64, Vector3.up);
                SoundManager.instance.playSoundEffect("Combo",0.75f);
                break;
            }
        }
    }

    public void RateGame()
    {
        Analytics.CustomEvent("RateGame", new Dictionary<string, object>());
        Application.OpenURL("market://details?id=com.milenia.cubeologyflags");
    }

    public void SetStatusPanelActive(bool active)
    {
        statusPanel.SetActive(active);
    }

    public void AddStatusPanelElement(Transform element)
    {
        element.SetParent(statusPanel.transform,false);
    }

    public void SetStatusPanelChildPanelMinHeight(int height)
    {
        // Assumes the status panel's first child has a LayoutElement.
        statusPanel.transform.GetChild(0).GetComponent<LayoutElement>().minHeight = height;
    }

    public void SetInputActive(bool active)
    {
        // Disabling the EventSystem blocks all UI input, not just the HUD's.
        eventSystem.enabled = active;
    }

    public void Cheat()
    {
    }
}
