/*
 * Shows paged scores from GameSparks leaderboards, one board at a time, chosen by index into the
 * serialized leaderBoards array and stepped by next/previous buttons that wrap around. Show clears
 * the list, sets the mode, opens the dialog if it is hidden and calls GetEntries. Setting the mode
 * fills the title and subtitle and decides whether scores are shown as times. GetEntries requests
 * numEntries rows at the current offset from the board named "HIGH_SCORES.GAME_MODE." plus the
 * mode name, and stacks the returned entries below the existing ones. Scrolling past the bottom
 * fetches the next page unless a request is pending, Update activates only the entries inside the
 * viewport, and a request counter drops replies for a board no longer shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Requests;
using TMPro;
using UnityEngine.UI;

public class LeaderBoard : MonoBehaviour
{
    //Determines which leaderboard to display; the column id must match the data key in the Gamesparks leaderboard page.
    //The mode displayed when the LeaderBoard object is activated in the scene;
    public enum GameMode { SpeedGame, StandardGame, BuilderGame, TimedGame, PictureSearchGame, MatchItGame, FlagsCount, NameThatFlag };                           //COLUMN ID

    [Tooltip("Number of entries to retrieve each time the leaderboard is queried")]
    [SerializeField]
    int numEntries = 10;
    [SerializeField]
    LeaderboardEntry entryPrefab;

    [SerializeField]
    LeaderBoardInfo[] leaderBoards;
    int boardIndex = 0;
    TextMeshProUGUI gameModeNameText;
    TextMeshProUGUI subtitleText;
    TextMeshProUGUI loadingText;
    ScrollRect scrollView;
    [SerializeField]
    Transform content;
    Button nextButton, prevButton;

    /// <summary>
    /// Gap in pixels added to the prefab's height to give entryHeight.
    /// </summary>
    float space = 7;
    /// <summary>
    /// Offset of the next page to request; it grows by numEntries for each page that returns data
    /// and is reset by ClearEntries.
    /// </summary>
    int offset;
    /// <summary>
    /// Incremented for each request; each reply compares the number it captured against this.
    /// </summary>
    int requests;
    /// <summary>
    /// Blocks scroll-triggered fetches; only a reply with data clears it, so after an empty or
    /// failed reply scrolling fetches nothing more.
    /// </summary>
    bool waitingForEntries;
    List<LeaderboardEntry> entriesList = new List<LeaderboardEntry>();

    bool isTime;
    bool showMinutes;

    float entryHeight;
    float updateTime;
    int topEntryIndex
    {
        get
        {
            // For example, content y of 500, viewPortHalfHeight 200 and entryHeight 100 give (500
            // - 200) / 100 = 3; the int cast truncates.
            return (int)((content.localPosition.y - viewPortHalfHeight) / entryHeight);
        }
    }

    float viewPortHalfHeight;

    Vector2 contentDefaultPos;

    Vector3 prevContentPos;

    GameMode _gameMode;
    public GameMode gameMode
    {
        get
        {
            return _gameMode;
        }
        set
        {
            _gameMode = value;
            // Speed and timed games score by time, and only the timed game shows minutes.
            isTime = value == GameMode.SpeedGame | value == GameMode.TimedGame;
            showMinutes = value == GameMode.TimedGame;

            // The texts come from leaderBoards[boardIndex] rather than from value, so boardIndex
            // must already point at the board; Show updates it before setting the mode.
            gameModeNameText.SetText(Milenia.Localization.LocalizationManager.GetLocalizedValue(leaderBoards[boardIndex].displayName));
            subtitleText.SetText(Milenia.Localization.LocalizationManager.GetLocalizedValue(leaderBoards[boardIndex].subTitle));
        }        
    }

    [Serializable]
    class LeaderBoardInfo
    {
        public GameMode mode;
        public string displayName;
        public string subTitle;
    }

    void Awake()
    {
        scrollView = GetComponentInChildren<ScrollRect>();

        gameModeNameText = transform.FindAnyChild<TextMeshProUGUI>("GameModeNameText");
        subtitleText = transform.FindAnyChild<TextMeshProUGUI>("SubtitleText");
        // Sets the texts from board 0; it needs both text fields found first and a non-empty
        // leaderBoards array.
        gameMode = GameMode.StandardGame;
        
        loadingText = transform.FindAnyChild<TextMeshProUGUI>("LoadingScoresText");
        // For example, an 80-pixel-high prefab plus the 7-pixel space gives 87 per row.
        entryHeight = entryPrefab.GetComponent<RectTransform>().rect.height + space;

        viewPortHalfHeight = content.parent.GetComponent<RectTransform>().rect.height / 2;

        scrollView.onValueChanged.AddListener((Vector2 pos) =>
        {
            // A vertical normalized position below 0 means the list was dragged past its bottom.
            if (pos.y < 0f & !waitingForEntries)            
                GetEntries();            
        });

        nextButton = transform.FindAnyChild<Button>("NextButton");
        nextButton.onClick.AddListener(() =>
        {
            // The button stays off until the reply or error handler turns both buttons back on,
            // which prevents overlapping board switches.
            nextButton.interactable = false;

            // Mathf.Repeat wraps the index; with 3 boards, Next from 2 gives 0, and Prev from 0
            // gives 2.
            boardIndex = (int)Mathf.Repeat(boardIndex + 1, leaderBoards.Length);
            Show();
        });

        prevButton = transform.FindAnyChild<Button>("PrevButton");
        prevButton.onClick.AddListener(() =>
        {
            prevButton.interactable = false;

            boardIndex = (int)Mathf.Repeat(boardIndex - 1, leaderBoards.Length);
            Show();
        });

        transform.FindAnyChild<Button>("CloseButton").onClick.AddListener(()=>
        {
            HUD.instance.mainMenu.gameObject.SetActive(true);
            GetComponent<TweenDialog>().HideDialog();
        });
    }    
    
    void Start ()
    {
        contentDefaultPos = content.localPosition;

        gameObject.SetActive(false);
    }
	
	void Update ()
    {
        //return out of the method unless the Content has moved
        if ((prevContentPos - content.localPosition).sqrMagnitude < 0.01f)
            return;

        //update the previous position to the current position
        prevContentPos = content.localPosition;
        
        //set the visibility of the LeaderboardEntries depending on whether they are visible within the view port...
        for (int i = 0; i < entriesList.Count; i++)
        {
            // The visible range runs from topEntryIndex through topEntryIndex plus viewport height
            // / entryHeight; for example, top 3 with a 400-pixel viewport and 100-pixel rows shows
            // entries 3 to 7.
            if (i >= topEntryIndex & i <= topEntryIndex + viewPortHalfHeight * 2 / entryHeight)
            {
                entriesList[i].gameObject.SetActive(true);
            }
            else
            {
                entriesList[i].gameObject.SetActive(false);
            }
        }
    }

    public void Show(int leaderboardIndex)
    {
        boardIndex = leaderboardIndex;
        Show();
    }

    public void Show()
    {
        loadingText.gameObject.SetActive(true);
        loadingText.SetText(Milenia.Localization.LocalizationManager.GetLocalizedValue("LeaderBoardLoading"));

        ClearEntries();        
        gameMode = leaderBoards[boardIndex].mode;

        // Switching boards while the dialog is open only reloads; the main menu is hidden once the
        // show tween finishes.
        if (!gameObject.activeSelf)
        {
            GetComponent<TweenDialog>().ShowDialog(()=>
            {
                HUD.instance.mainMenu.gameObject.SetActive(false);
            });
        }

        GetEntries();
    }

    void GetEntries()
    {
        waitingForEntries = true;
        // The callback captures this number to tell whether its board is still the current one.
        int request = ++requests;

        new LeaderboardDataRequest().SetLeaderboardShortCode("HIGH_SCORES.GAME_MODE." + gameMode.ToString() )
                                    .SetEntryCount(numEntries)
                                    .SetOffset(offset)                                    
                                    .Send((LeaderboardDataResponse response) =>
        {
            //a board shown since this request was sent has its own entries
            if (request != requests) return;

            List<GSData> scoresData = response.BaseData.GetGSDataList("data");

            nextButton.interactable = true;
            prevButton.interactable = true;

            if (scoresData != null)
            {
                // New rows continue below the existing ones; with 10 entries of height 87, the
                // first new row goes at y = -870.
                float entryPos = entriesList.Count * -entryHeight;
                foreach (GSData data in scoresData)
                {
                    LeaderboardEntry entry = Instantiate(entryPrefab);

                    entry.transform.SetParent(content, false);
                    entry.SetDetails(data, isTime, showMinutes);
                    entry.GetComponent<RectTransform>().localPosition = new Vector2(0, entryPos);
                    entry.gameObject.SetActive(false);

                    entriesList.Add(entry);

                    entryPos -= entryHeight;
                }

                // The content grows to the full stacked height so the scroll range covers every
                // entry.
                content.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, entriesList.Count * entryHeight);
                // The offset advances by the requested count, not by the number of rows returned.
                offset += numEntries;

                waitingForEntries = false;

                loadingText.gameObject.SetActive(false);                
            }
            else
            {
                loadingText.SetText(Milenia.Localization.LocalizationManager.GetLocalizedValue("LeaderBoardNoScores"));
            }
        }, 
        (LeaderboardDataResponse errResponse)=>
        {
            nextButton.interactable = true;
            prevButton.interactable = true;
                       
            loadingText.SetText(Milenia.Localization.LocalizationManager.GetLocalizedValue("LeaderBoardNoScores"));            
        }, 5000);
    }
    
    void ClearEntries()
    {
        // Normalized (1, 1) scrolls back to the top-left of the list.
        scrollView.normalizedPosition = new Vector2(1, 1);

        entriesList.Clear();
        offset = 0;

        while (content.childCount > 0)
        {
            Transform child = content.GetChild(0);
            // Destroy is deferred to the end of the frame, so detaching first is what makes
            // childCount drop and lets the loop end.
            child.transform.SetParent(null, false);
            Destroy(child.gameObject);
        }
    }
}
