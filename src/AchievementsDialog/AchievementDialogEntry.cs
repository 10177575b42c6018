/*
 * Shows one achievement in the dialog list. DisplayDetails first resets the row to a greyed,
 * disabled look, then fills text, colours and date or progress for visible achievements, or blanks
 * the row for hidden ones. When the achievement's icon is not yet on screen, a repeating job polls
 * it through DisplayIcon until it exists. OnDisable kills that job so a deactivated row stops
 * polling.
 */
using System.Collections.Generic;
using Achievements;
using TMPro;
using Milenia.GameSparks;
using UnityEngine;
using UnityEngine.UI;
using JacobGames.SuperInvoke;

public class AchievementDialogEntry : MonoBehaviour
{
    private Canvas canvas;
    public iAchievement achievement;

    [SerializeField] private Image iconImage = null;
    [SerializeField] private Material iconImageDisabledMat = null;
    [SerializeField] private TextMeshProUGUI achIDText = null;
    [SerializeField] private TextMeshProUGUI achDescriptionText = null;
    [SerializeField] private TextMeshProUGUI dateText = null;
    [SerializeField] private Sprite defaultAchSprite = null;
    
    private RectTransform rect;
    private Sprite hiddenAchSprite;
    private IJobRepeat job;

    WaitForSeconds waitTime = new WaitForSeconds(0.25f);
    
    void Awake()
    {
        rect = GetComponent<RectTransform>();
        canvas = iconImage.canvas;
        // Whatever sprite the image holds before any update is kept as the placeholder for hidden
        // achievements.
        hiddenAchSprite = iconImage.sprite;
    }

    void OnDisable()
    {
        if(job != null)
        {
            job.Kill();
            job = null;
        }
    }

    public void DisplayDetails()
    {
        dateText.text = string.Empty;
        achIDText.color = Color.grey;
        achDescriptionText.color = Color.grey;
        iconImage.material = iconImageDisabledMat;

        if (!achievement.hidden)
        {
            achIDText.color = Color.yellow;
            achDescriptionText.color = Color.black;
            if(achievement.icon != iconImage.sprite)
            {
                // Only one polling job runs per row. It ticks every 0.5 s with no repeat limit
                // until DisplayIcon kills it.
                if(job == null)
                    job = SuperInvoke.RunRepeat(0f, 0.5f, -1, DisplayIcon);
            }
            achIDText.text = achievement.ID;
            // The description works as a format string, so "Collect {0} scraps" with 450 steps
            // reads "Collect 450 scraps".
            achDescriptionText.text = string.Format(achievement.description, achievement.steps);
            if (achievement.completed)
            {
                // A missing or unparsable date becomes the default DateTime rather than failing.
                dateText.text = $"Date completed: {GameSparksManager.GSDateValueToDateTime(achievement.dateCompleted).GetValueOrDefault().ToLongDateString()}";
                iconImage.material = null;
                achIDText.color = Color.green;
            }
            else
            {
                // Single-step achievements show no counter, since "0 / 1" adds nothing.
                if (achievement.steps > 1)
                    dateText.text = $"In progress: {achievement.progress} / {achievement.steps}";
                else dateText.text = string.Empty;
            }
        }
        else
        {
            achIDText.text = achDescriptionText.text = string.Empty;
            iconImage.sprite = hiddenAchSprite;
        }
    }

    void DisplayIcon()
    {
        if (achievement.icon != null)
        {
            // Once the icon exists it is shown and polling stops. Until then the default sprite
            // stands in.
            iconImage.sprite = achievement.icon;
            job.Kill();
            job = null;
        }
        else
        {
            if (iconImage.sprite != defaultAchSprite)
                iconImage.sprite = defaultAchSprite;
        }
    }
}
