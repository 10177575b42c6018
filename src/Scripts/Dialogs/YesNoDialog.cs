/*
 * A yes/no message dialog. Show sets the text and keeps the callback, and it can hide the HUD main
 * menu once the show tween ends. Either button hides the dialog, can bring the menu back, and
 * passes true or false.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class YesNoDialog : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI messageText;

    Action<bool> callback;

    bool showMainMenuOnHide;

    void Awake()
    {
        transform.FindAnyChild<Button>("YesButton").onClick.AddListener(() => Hide(true));
        transform.FindAnyChild<Button>("NoButton").onClick.AddListener(() => Hide(false));
    }

    void Start()
    {
        gameObject.SetActive(false);
    }

    public void Show(string message, Action<bool> callback, bool hideMainMenu = true, bool showMainMenuOnHide = true)
    {
        this.callback = callback;
        this.showMainMenuOnHide = showMainMenuOnHide;

        messageText.text = message;

        GetComponent<TweenDialog>().ShowDialog(() =>
        {
            if (hideMainMenu)
                HUD.instance.mainMenu.SetActive(false);
        });
    }

    void Hide(bool result)
    {
        if (showMainMenuOnHide)
            HUD.instance.mainMenu.SetActive(true);

        GetComponent<TweenDialog>().HideDialog();

        // Called after the hide has started, so the callback can open another dialog straight
        // away.
        callback(result);
    }
}
