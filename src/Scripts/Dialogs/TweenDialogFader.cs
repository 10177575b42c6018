/*
 * Replaces the scale tween with a linear tween of the CanvasGroup's alpha, while keeping
 * TweenDialog's show and hide sequencing.
 */
using UnityEngine;

// Shows a dialog by fading its CanvasGroup in and hides it by fading it out.
[RequireComponent(typeof(CanvasGroup))]
public class TweenDialogFader : TweenDialog
{
    CanvasGroup canvasGroup;

    protected override object tweenTarget
    {
        get
        {
            // The group is looked up once and cached. One is added if the object has none.
            if (canvasGroup == null)
            {
                canvasGroup = GetComponent<CanvasGroup>();
                if (canvasGroup == null) canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }

            return canvasGroup;
        }
    }

    /// <summary>
    /// Showing always starts from fully transparent, just as the base class starts from zero scale.
    /// </summary>
    protected override GoTweenConfig ShowConfig()
    {
        ((CanvasGroup)tweenTarget).alpha = 0f;
        return new GoTweenConfig().floatProp("alpha", 1f).setEaseType(GoEaseType.Linear);
    }

    protected override GoTweenConfig HideConfig()
    {
        return new GoTweenConfig().floatProp("alpha", 0f).setEaseType(GoEaseType.Linear);
    }
}
