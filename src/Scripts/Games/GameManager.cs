/*
 * Abstract base for each game mode's manager. It publishes itself through the static instance,
 * places and scales the shared block rotator, and tracks score, combo and play state. StartNewGame
 * shows an ad, then resets the score, block and HUD. As cubes are matched, AddScore and DoCombo
 * add time and combo bonuses, and OnCubesRemoved completes the game when no cubes remain.
 * GameComplete chains award dialogs, an optional high-score message and the play-again button into
 * one timed sequence. GameSparks messages set the high-score flag, while PostScore and
 * GetHighScore read and write its leaderboards.
 */
using JacobGames.SuperInvoke;
using UnityEngine;
using System;
using System.Collections.Generic;
using Milenia.GameSparks;
using Milenia;
using Milenia.Localization;
using GameSparks.Api.Messages;
using UnityEngine.Analytics;

public abstract class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. The static members isPlaying, SetPlayingState and SetZoom all go through
    /// it, so they act on the manager that woke most recently.
    /// </summary>
    public static GameManager instance;

    public BlockRotation blockRotator;

    public Block currentBlock;

    public string gameName = "default";

    public bool spherical;

    protected bool playing = false;

    public int hiScore = 0;

    protected int score = 0;

    int comboCount = 1;

    /// <summary>
    /// Added to score only when posting to the leaderboard in PostScore.
    /// </summary>
    public int totalBonusAmount;

    /// <summary>
    /// Time until which a match earns more than the base 20 points; AddScore sets it 10 s ahead on
    /// each match.
    /// </summary>
    protected float scoreBonusTime;

    /// <summary>
    /// Deadline for the next match to extend the combo; DoCombo sets it 2 s ahead on each match.
    /// </summary>
    float comboTime;

    protected bool hasNewHighScore;

    public Cube lastCubeRemoved;

    protected GameManager()
    {
    }

    protected virtual float defaultScale
    {
        get
        {
            return 25;
        }
    }

    public virtual string instructions
    {
        get
        {
            return "Default instructions";
        }
    }

    protected virtual string leaderBoardID
    {
        get
        {
            return "HIGH_SCORES.GAME_MODE." + this.gameSceneName;
        }
    }

    protected virtual string gameSceneName
    {
        get
        {
            // Uses the scene at index 1, so at least two scenes must be loaded. For example,
            // "SphereBuilder" becomes "Builder". The match is case-sensitive, unlike
            // ShowInstructions.
            return UnityEngine.SceneManagement.SceneManager.GetSceneAt(1).name.Replace("Fixed", string.Empty).Replace("Cube", string.Empty).Replace("Sphere", string.Empty);
        }
    }

    public virtual float cubeAnimationSpeed
    {
        get
        {
            return 2f;
        }
    }

    public int GetScore()
    {
        return score;
    }

    public void SetScore(int value)
    {
        this.score = value;
    }

    protected virtual void Awake()
    {
        GameManager.instance = this;

        HUD.instance.SetHiScoreText(" ");

        // Removing before adding keeps this instance's handler from being attached twice.
        GameSparks.Api.Messages.NewHighScoreMessage.Listener -= NewHighScoreHandler;

        GameSparks.Api.Messages.NewHighScoreMessage.Listener += NewHighScoreHandler;

        this.blockRotator = FindObjectOfType<BlockRotation>();

        Vector3 pos = this.blockRotator.transform.position;

        // Puts the rotator at a fixed depth; with ads disabled it is also lowered to y = -20.
        pos.z = 210;

        SetZoom(ZoomSlider.GetZoomValue());

        if (AdManager.adsDisabled)
        {
            pos.y = -20f;
        }

        this.blockRotator.transform.position = pos;
    }

    protected virtual void OnDestroy()
    {
        GameSparks.Api.Messages.NewHighScoreMessage.Listener -= NewHighScoreHandler;
    }

    void NewHighScoreHandler(NewHighScoreMessage message)
    {
        // Weekly and flag-count leaderboards are ignored (case-insensitively), so only other
        // leaderboards trigger the end-of-game high-score message.
        if (message.LeaderboardName.ToLower().Contains("weekly"))
            return;

        if (message.LeaderboardName.ToLower().Contains("flagscount"))
            return;

        hasNewHighScore = true;

        Debug.Log(message.LeaderboardName + " new hi score");
    }

    public static bool isPlaying
    {
        get
        {
            return instance.playing;
        }
    }

    public static void SetPlayingState(bool state)
    {
        instance.playing = state;
    }

    /// <summary>
    /// Gives each ImageInfo a distinct random tile by drawing from a shrinking pool of 0 to
    /// numTiles-1. infos must not outnumber numTiles, or the pool runs empty and the index lookup
    /// throws.
    /// </summary>
    public static void SetPictures(List<ImageInfo> infos)
    {
        List<int> tiles = new List<int>();

        for (int i = 0; i < TextureBuilder.numTiles; i++)
        {
            tiles.Add(i);
        }

        for (int i = 0; i < infos.Count; i++)
        {
            int randomTile = tiles[UnityEngine.Random.Range(0, tiles.Count)];

            infos[i].tileNumber = randomTile;

            infos[i].tileName = TextureBuilder.GetTileName(randomTile);

            tiles.Remove(randomTile);
        }
    }

    public virtual void GameComplete(Action callback = null)
    {
        playing = false;

        Analytics.CustomEvent("GameComplete", new Dictionary<string, object>
        {
            { "Name", this.gameName }
        });

        // Every end-of-game step is queued in one sequence so the dialogs appear one after
        // another; nothing runs until sequence.Run at the end.
        ISuperInvokeSequence sequence = SuperInvoke.CreateSequence();

        // At most one award dialog is shown. Scraps take precedence over dye, and a flag is shown
        // only when the award has neither.
        CollectableManager.Award award = CollectableManager.instance.DoAward();

        if (!award.isEmpty)
        {
            if (award.scrapsCount > 0)
            {
                sequence.AddMethod(() => 
                {
                    ScrapsAwardedDialog.instance.Show(award.scrapsCount);
                });

                sequence.AddDelay(3f);

                sequence.AddMethod(() =>
                {
                    ScrapsAwardedDialog.instance.Hide();
                });
            }
            else if (award.dyeCount > 0)
            {
                sequence.AddMethod(() =>
                {
                    DyeAwardedDialog.instance.Show(award.dyeCount);
                });

                sequence.AddDelay(3f);

                sequence.AddMethod(() =>
                {
                    DyeAwardedDialog.instance.Hide();
                });
            }
            else
            {
                Analytics.CustomEvent("WonFlag", new Dictionary<string, object>
                {
                   { "Name", award.collectableName }
                });

                sequence.AddMethod(() =>
                {
                    FlagCollectedDialog.instance.Show(award.collectableName);
                });

                sequence.AddDelay(3f);

                sequence.AddMethod(() =>
                {
                    FlagCollectedDialog.instance.Hide();
                });
            }
        }

        if (hasNewHighScore)
        {
            // Cleared here so the message shows only once; the play-again button then waits 4 s
            // behind it.
            hasNewHighScore = false;

            sequence.AddMethod(() => 
            {
                DisplayHighScoreMessage();
            });

            sequence.AddDelay(4f);

            sequence.AddMethod(() =>
            {
                HUD.instance.ShowPlayAgainButton();

                // callback runs only at the very end of the sequence, after every dialog and the
                // button.
                callback?.Invoke();
            });
        }
        else
        {
            sequence.AddMethod(() =>
            {
                HUD.instance.ShowPlayAgainButton();

                callback?.Invoke();
            });
        }

        sequence.Run();
    }

    protected abstract void DisplayHighScoreMessage();

    public virtual void GameLost()
    {
        SoundManager.instance.playSoundEffect("GameLost", 1.5f);

        ISuperInvokeSequence sequence = SuperInvoke.CreateSequence();

        sequence.AddMethod(() =>
        {
            HUD.instance.ShowTimeUpText();
        });

        sequence.AddDelay(2f);

        sequence.AddMethod(() =>
        {
            HUD.instance.ShowPlayAgainButton();
        });

        sequence.Run();

        // playing is cleared at once, even though the time-up text and the button appear over the
        // next 2 s.
        this.playing = false;

        Analytics.CustomEvent("GameLost", new Dictionary<string, object>
        {
            { "Name", this.gameName }
        });
    }

    public virtual void StartNewGame()
    {
        // Award odds are reset before each game. The game itself starts only when MyAdManager
        // invokes the callback.
        CollectableManager.instance.SetAwardChances(consolationChanceInc: 180, winChanceInc: 25, minScraps: 75, maxScraps: 200, minDye: 2, maxDye: 8);

        MyAdManager.ShowInterstitialOrVideo(() => 
        {
            _startNewGame();
        });
    }

    void _startNewGame()
    {
        hasNewHighScore = false;

        // This only hands a callback to the HUD; the instructions dialog appears later, if at all.
        ShowInstructions();

        score = 0;

        playing = true;

        currentBlock.Reset();

        HUD.instance.Reset();

        SetZoom(ZoomSlider.GetZoomValue());
    }

    void ShowInstructions()
    {
        HUD.instance.ShowTouchInstructions(() =>
        {
            // Get scene name, remove any instances that say "Fixed" or "Sphere" or "Cube" so it's suitable for storage
            string gameModeKey = UnityEngine.SceneManagement.SceneManager.GetSceneAt(UnityEngine.SceneManagement.SceneManager.sceneCount - 1).name.ToLower();

            // The name was lowercased first, so these lowercase patterns strip "Cube", "Sphere"
            // and "Fixed" in any case; for example, "SphereBuilder" gives the key
            // "builder_instructions_shown".
            gameModeKey = gameModeKey.Replace("cube", string.Empty);
            gameModeKey = gameModeKey.Replace("sphere", string.Empty);
            gameModeKey = gameModeKey.Replace("fixed", string.Empty);

            // The dialog is shown only the first time for each mode. The flag is saved at once,
            // before the dialog opens.
            if (PlayerPrefs.GetInt($"{gameModeKey}_instructions_shown", 0) == 1)
                return;

            PlayerPrefs.SetInt($"{gameModeKey}_instructions_shown", 1);

            PlayerPrefs.Save();

            HUD.instance.ShowInstructionsDialog();
        });
    }

    public virtual void OnCubesRemoved(int remainingCubes)
    {
        // At zero remaining cubes, the game is marked over before GameComplete runs.
        if (remainingCubes == 0)
        {
            SetPlayingState(false);

            GameComplete();
        }
    }

    public virtual void AddScore()
    {
        // Matches within 10 s of the previous one earn more: the multiplier is the seconds left in
        // that window, never below 1. For example, a match 3 s after the last leaves 7 s, so 20 *
        // 7 = 140 points; outside the window it is 20.
        float bonusMultiplier = Mathf.Max(1, scoreBonusTime - Time.time);

        float bonusAmount = 20 * bonusMultiplier;

        this.score += (int)bonusAmount;

        // The combo bonus is added on top of the time bonus.
        this.score += DoCombo();

        HUD.instance.SetScoreText(this.score);

        this.scoreBonusTime = Time.time + 10f;
    }

    public virtual int DoCombo()
    {
        int bonus = 0;

        // A match within 2 s of the previous one extends the combo, and the bonus starts at the
        // third (3000, then 4000 for the fourth). A slower match resets the count to 1.
        if (this.comboTime - Time.time > 0)
        {
            this.comboCount++;

            if(comboCount >= 3)
            {
                HUD.instance.ShowComboText(string.Format("{0} x {1}", this.comboCount, LocalizationManager.GetLocalizedValue("Combo!")));

                bonus = 1000 * comboCount;
            }
        }
        else
        {
            this.comboCount = 1;
        }

        this.comboTime = Time.time + 2f;

        return bonus;
    }

    protected virtual void PostScore()
    {
        // Posts score plus totalBonusAmount under the mode name and under a weekly key built from
        // the culture's week number and the year; both the success and the error response are only
        // logged.
        new GameSparks.Api.Requests.LogEventRequest_POST_SCORE()
            .Set_SCORE(score + totalBonusAmount)
            .Set_GAME_MODE(this.gameSceneName)
            .Set_GAME_MODE_WEEKLY($"{this.gameSceneName}_Week_{DateTime.Today.WeekOfYear()}_Year_{DateTime.Today.Year}")
            .Send((response) =>
        {
            Debug.Log(response.JSONString);
        },
        (errResponse) =>
        {
            Debug.Log(errResponse.JSONString);
        });
    }

    public void GetHighScore(Action callback)
    {
        // hiScore is zeroed first so it stays 0 when offline or when the request fails; callback
        // is invoked on every path.
        this.hiScore = 0;

        if (!GameSparksManager.instance.isConnected)
        {
            callback.Invoke();

            return;
        }

        new GameSparks.Api.Requests.GetLeaderboardEntriesRequest()
            .SetLeaderboards(new List<string>
            {
                this.leaderBoardID
            })
            .SetPlayer(GameSparksManager.instance.player.userId)

            .Send((response) =>
            {
                // Attempt to get a high score
                GameSparks.Core.GSData data = response.BaseData.GetGSData(leaderBoardID);

                // A missing entry for this leaderboard leaves hiScore at 0.
                if (data != null)
                {
                    hiScore = data.GetInt("SCORE").GetValueOrDefault();
                }

                callback.Invoke();
            },
            (errorResponse) =>
            {
                callback.Invoke();
            });
    }

    public virtual void DeductScore(int amount)
    {
        this.score -= amount;

        HUD.instance.SetScoreText(score);

        // The count is set to 0 rather than 1, so a combo that starts right after a deduction
        // needs one extra quick match to reach 3.
        this.comboCount = 0;
    }

    /// <summary>
    /// Scales the rotator uniformly to defaultScale times value (for example, 25 * 1.2 = 30 on each
    /// axis); does nothing before any manager has woken.
    /// </summary>
    public static void SetZoom(float value)
    {
        if (instance == null)
            return;

        instance.blockRotator.transform.localScale = new Vector3(instance.defaultScale, instance.defaultScale, instance.defaultScale) * value;
    }
}
