/*
 * Scrollable list of every achievement, built from one prefab and reused across openings. Show
 * resets the scroll position, sorts achievements, binds entries and fades the dialog in,
 * optionally disabling another canvas once visible; Hide restores that canvas. Update culls
 * entries around the scroll position, doing work only when the content has actually moved.
 */
using Achievements;
using UnityEngine;
using UnityEngine.UI;

namespace Achievements
{
    public class AchievementsDialog : Singleton<AchievementsDialog>
    {
        [SerializeField] RectTransform achievementEntryPrefab = null;
        [SerializeField] RectTransform content = null;

        float space = 7f;
        float entryHeight;
        float updateTime;
        float viewPortHalfHeight;
        Vector2 contentDefaultPos;
        Vector3 prevContentPos;
        AchievementDialogEntry[] entriesArray;

        Canvas disabledCanvas;

        /// <summary>
        /// Index of the first entry near the viewport top; with content y 400, half height 200 and
        /// entryHeight 100 it gives 2, truncated toward zero by the int cast.
        /// </summary>
        int topEntryIndex => (int)((content.localPosition.y - viewPortHalfHeight) / entryHeight);
        
		protected override void Awake ()
		{
            base.Awake();
            achievementEntryPrefab.gameObject.SetActive(false);
            // Each row's pitch is the prefab height plus the 7-unit gap, used both for layout and
            // for topEntryIndex.
            entryHeight = achievementEntryPrefab.rect.height + space;
            viewPortHalfHeight = content.parent.GetComponent<RectTransform>().rect.height/2;
        }

        void Start()
        {
            contentDefaultPos = content.localPosition;
            // Awake has already sized rows; the default position is captured before the dialog
            // deactivates itself.
            gameObject.SetActive(false);
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                Hide();
            
            // Culling is skipped until content moves at least 0.1 units (squared distance 0.01).
            if ((prevContentPos - content.localPosition).sqrMagnitude < 0.01f) return;
            prevContentPos = content.localPosition;

            for (int i = 0; i < AchievementsManager.achievementsCount; i++)
            {
                // Entries from topEntryIndex through topEntryIndex plus space, i.e. up to eight,
                // are activated and refreshed; the rest are hidden.
                if (i >= topEntryIndex && i <= (topEntryIndex + space))
                {
                    entriesArray[i].gameObject.SetActive(true);
                    entriesArray[i].DisplayDetails();
                }
                else entriesArray[i].gameObject.SetActive(false);
            }
        }

        public static void Show(Canvas canvasToDisable = null)
        {
            // Zeroing the previous position makes the next Update re-run culling unless the
            // default position is itself within 0.1 of zero.
            Singleton<AchievementsDialog>.Instance.prevContentPos = Vector3.zero;
            Singleton<AchievementsDialog>.Instance.content.localPosition = Singleton<AchievementsDialog>.Instance.contentDefaultPos;
            Singleton<AchievementsDialog>.Instance.disabledCanvas = canvasToDisable;
            // Sorting happens before AddEntries so entries bind in sorted order.
            AchievementsManager.SortAchievements();
            Instance.AddEntries();
            Instance.GetComponent<TweenDialogFader>().ShowDialog(() => {
                // The other canvas is disabled only after the fade-in finishes.
                if(canvasToDisable != null) canvasToDisable.enabled = false;
            });
        }

        public void Hide()
        {
            if(disabledCanvas)
                disabledCanvas.enabled = true;
            Instance.GetComponent<TweenDialogFader>().HideDialog();
        }

        void AddEntries()
        {
            // Later openings reuse existing entries and only rebind achievements, which relies on
            // achievementsCount matching the array length built first time.
            if(Instance.entriesArray != null)
            {
                for (int i = 0; i < AchievementsManager.achievementsCount; i++)
                {
                    Instance.entriesArray[i].achievement = AchievementsManager.GetAchievement(i);
                }
                return;
            }
            // First opening creates one entry per achievement, stacked downward from y 0 by
            // entryHeight.
            Instance.entriesArray = new AchievementDialogEntry[AchievementsManager.achievementsCount];
            float y = 0f;
            for (int i = 0; i < AchievementsManager.achievementsCount; i++)
            {
                var rectTransform = Instantiate(achievementEntryPrefab);
                rectTransform.gameObject.SetActive(true);
                rectTransform.SetParent(content);
                rectTransform.GetComponent<RectTransform>().localPosition = new Vector2(0f, y);
                Instance.entriesArray[i] = rectTransform.GetComponent<AchievementDialogEntry>();
                Instance.entriesArray[i].achievement = AchievementsManager.GetAchievement(i);

                y -= entryHeight;
            }
            // Content height equals count times entryHeight so scrolling covers every row.
            content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, AchievementsManager.achievementsCount * entryHeight);
        }
	}
}
