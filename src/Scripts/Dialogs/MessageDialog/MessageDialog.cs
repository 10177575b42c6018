/*
 * Shows a modal message with a header and a body, disabling GameManager while it is open and
 * restoring its earlier enabled state on close. Show records that state only when the dialog was
 * hidden, so a second Show over an open dialog keeps the first value. Cancel and Hide both restore
 * it and hide with the stored callback or a newly given one.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Milenia.SoundFX;

public class MessageDialog : MonoBehaviour
{
    public static MessageDialog instance;

    [SerializeField]
    TextMeshProUGUI headerText;
    [SerializeField]
    TextMeshProUGUI instructionsText;

    bool cachedEnabled;

    //some dialogs that open this dialog need to know when it is closed
    Action hideCallback;

    public void Awake()
    {
        instance = this;

        transform.FindAnyChild<Button>("CancelButton").onClick.AddListener(()=>
        {
            if (GameManager.instance != null)
            {
                GameManager.instance.enabled = cachedEnabled;
            }
            
            GetComponent<TweenDialog>().HideDialog(hideCallback);
        });
    }

    void Start()
    {        
        gameObject.SetActive(false);
    }    

    public void Show(string instructions, string headerText, Action showCallback = null, Action hideCallback = null, float fontSize = 50)
    {
        this.hideCallback = hideCallback;

        // This is read before SetActive(true); otherwise it would always report the dialog as
        // shown.
        bool wasShown = gameObject.activeSelf;

        gameObject.SetActive(true);
        
        this.headerText.text = headerText;
        instructionsText.fontSize = fontSize;
        instructionsText.text = instructions;

        if (GameManager.instance != null)
        {
            // Showing again over an open dialog must not record false, which would leave
            // GameManager disabled after closing.
            if (!wasShown) cachedEnabled = GameManager.instance.enabled;
            GameManager.instance.enabled = false;
        }

        GetComponent<TweenDialog>().ShowDialog(showCallback);
    }

    public void Hide(Action callback = null, float autoHideDelay = 0)
    {
        if (callback != null)
        {
            hideCallback = callback;
        }

        // A Hide on an inactive dialog leaves GameManager untouched.
        if (GameManager.instance != null && gameObject.activeSelf)
        {
            GameManager.instance.enabled = cachedEnabled;
        }

        // A non-null callback replaces the one given to Show; otherwise the stored callback runs
        // after the delay.
        GetComponent<TweenDialog>().HideDialogDelayed(autoHideDelay, hideCallback);
    }

    public void Hide()
    {
        Hide(null, 0);
    }

}
