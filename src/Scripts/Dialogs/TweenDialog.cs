/*
 * Show and hide both first kill any tween on the target and cancel any pending delayed hide, so
 * the latest call wins. Subclasses change what is tweened by overriding tweenTarget and the two
 * config methods.
 */
using System;
using System.Collections;
using UnityEngine;

// Shows a dialog by scaling it in with GoKit and hides it by scaling it out.
public class TweenDialog : MonoBehaviour
{
    [SerializeField]
    protected float showDuration = 0.4f;
    [SerializeField]
    protected float hideDuration = 0.3f;

    Coroutine delayedHide;
    bool showing;

    protected virtual object tweenTarget
    {
        get { return transform; }
    }

    public void ShowDialog(Action callback = null)
    {
        CancelDelayedHide();
        showing = true;
        gameObject.SetActive(true);
        Go.killAllTweensWithTarget(tweenTarget);
        Go.addTween(new GoTween(tweenTarget, showDuration, ShowConfig(), result =>
        {
            if (callback != null) callback();
        }));
    }

    public void HideDialog(Action callback = null)
    {
        CancelDelayedHide();
        Go.killAllTweensWithTarget(tweenTarget);

        // An inactive dialog can't run a tween, so it is simply kept inactive and the callback
        // runs at once.
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
            if (callback != null) callback();
            return;
        }

        showing = false;
        Go.addTween(new GoTween(tweenTarget, hideDuration, HideConfig(), result =>
        {
            if (callback != null) callback();
            // The callback may show the dialog again, which sets showing and keeps the object
            // active.
            if (!showing) gameObject.SetActive(false);
        }));
    }

    public void HideDialogDelayed(float delay, Action callback = null)
    {
        // A coroutine can't start on an inactive object, so a zero delay or an inactive dialog
        // hides at once.
        if (delay <= 0f || !gameObject.activeInHierarchy)
        {
            HideDialog(callback);
            return;
        }

        CancelDelayedHide();
        delayedHide = StartCoroutine(HideAfter(delay, callback));
    }

    IEnumerator HideAfter(float delay, Action callback)
    {
        yield return new WaitForSeconds(delay);
        // Cleared before HideDialog, so its CancelDelayedHide doesn't stop this running coroutine.
        delayedHide = null;
        HideDialog(callback);
    }

    void CancelDelayedHide()
    {
        if (delayedHide != null)
        {
            StopCoroutine(delayedHide);
            delayedHide = null;
        }
    }

    protected virtual GoTweenConfig ShowConfig()
    {
        // Starting from zero scale makes each show grow from nothing, even one that interrupts a
        // hide.
        transform.localScale = Vector3.zero;
        return new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut);
    }

    protected virtual GoTweenConfig HideConfig()
    {
        return new GoTweenConfig().scale(0f).setEaseType(GoEaseType.BackIn);
    }
}
