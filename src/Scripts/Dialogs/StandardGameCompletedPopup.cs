/*
 * End-of-game results popup reached through a static instance. Show resets the texts, fills in the
 * cube and total score from GameManager, and slides the window from its start position to the
 * block panel's position. After that slide a sequence bursts the stars, waits 1, and then
 * ShowBonusScore adds the StandardGameManager bonus to the total. Hide slides the window back,
 * turns off the block panel, calls the callback stored by Show, and deactivates the window after a
 * further delay of 5.
 */
using UnityEngine;
using System;
using TMPro;
using Milenia.SoundFX;

public class StandardGameCompletedPopup : MonoBehaviour
{
    public static StandardGameCompletedPopup instance;

    [SerializeField]
    GameObject window;
    [SerializeField]
    GameObject blockPanel;
    [SerializeField]
    TextMeshProUGUI cubeScoreText;    
    [SerializeField]
    TextMeshProUGUI bonusText;
    [SerializeField]
    TextMeshProUGUI totalScoreText;
    [SerializeField]
	private UnityEngine.UI.Button okayButton;

    Vector3 startPosition;
    Vector3 showPosition;

    DialogStars stars;

    Action callback;

    void Awake()
    {
        instance = this;
        
        startPosition = transform.localPosition;

        stars = GetComponentInChildren<DialogStars>(true);
                                
        // The block panel is shifted by the negative of this popup's anchored x; for example, 200
        // gives -200. Its resulting local position is the point the window slides to in Show.
        blockPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-instance.GetComponent<RectTransform>().anchoredPosition.x, 0);
        showPosition = blockPanel.transform.localPosition;
        
        window.SetActive(false);
        blockPanel.SetActive(false);
    }
    
    public static void Show(Action callback)
    {
        instance.cubeScoreText.SetText(string.Empty);
        // The bonus line shows dashes until ShowBonusScore replaces it, and it keeps them when the
        // bonus is 0.
        instance.bonusText.SetText(Milenia.Localization.LocalizationManager.GetLocalizedValue("GameCompleteDialogBonus") + ": ------");                                       
        instance.totalScoreText.SetText(string.Empty);

        instance.window.transform.localPosition = instance.startPosition;

        instance.callback = callback;

        instance.window.SetActive(true);        
        instance.blockPanel.SetActive(true);
        
        instance.cubeScoreText.text = string.Format("{0}: {1}", Milenia.Localization.LocalizationManager.GetLocalizedValue("GameCompleteDialogCubeScore"), GameManager.instance.GetScore());
        instance.totalScoreText.text = string.Format("{0}", GameManager.instance.GetScore());

        instance.stars.HideStars();

        // The star burst and bonus only start from this tween's completion callback, so they never
        // begin before the window has arrived.
        Go.addTween(new GoTween(instance.window.transform, 0.75f, new GoTweenConfig().localPosition(instance.showPosition, false).setEaseType(GoEaseType.BackInOut), (AbstractGoTween result)=>
        {            
            var sequence = JacobGames.SuperInvoke.SuperInvoke.CreateSequence();

            sequence.AddMethod(()=> { instance.stars.StarBurst(); });
            sequence.AddDelay(1);
            sequence.AddMethod(()=> { instance.ShowBonusScore(); });

            sequence.Run();
        }));
    }

    public void Hide()
    {
        Go.addTween(new GoTween(instance.window.transform, 0.75f, new GoTweenConfig().localPosition(startPosition, false).setEaseType(GoEaseType.BackOut).onComplete((AbstractGoTween result) =>
        {
            JacobGames.SuperInvoke.SuperInvoke.Run(5f, ()=> { instance.window.SetActive(false); });
            blockPanel.SetActive(false);

            // This is the callback stored by the last Show, so Hide expects Show to have run
            // first.
            callback.Invoke();
        })));
    }

    void ShowBonusScore()
    {
        int bonus = ((StandardGameManager)GameManager.instance).totalBonusAmount;
        // With no bonus the method returns before any animation, which leaves the dashes in place
        // and the total equal to the base score.
        if (bonus == 0) return;

        bonusText.SetText(string.Format("{0}: {1}", Milenia.Localization.LocalizationManager.GetLocalizedValue("GameCompleteDialogBonus"), bonus));
        Go.addTween(new GoTween(bonusText.transform, 1f, new GoTweenConfig().scale(4f, false).setEaseType(GoEaseType.BackIn)));
        bonusText.GetComponentInChildren<ParticleSystem>().Play();

        // For example, a base score of 1200 and a bonus of 300 show a total of 1500.
        totalScoreText.text = string.Format("{0}", GameManager.instance.GetScore() + bonus);
        Go.addTween(new GoTween(instance.totalScoreText.transform, 1f, new GoTweenConfig().scale(4f, false).setEaseType(GoEaseType.BackIn)));
    }
}
