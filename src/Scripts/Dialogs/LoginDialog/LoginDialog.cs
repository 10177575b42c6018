/*
 * Modal login dialog that hides another object while it is shown and restores that object on Hide.
 * It sends the typed user name and password to GameSparksManager. Login first downloads currency
 * counts and starts authentication only inside that callback, then reports success or the error
 * JSON through HUD message dialogs.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Responses;
using TMPro;
using Milenia.GameSparks;
using Milenia.SoundFX;
using Milenia;

public class LoginDialog : Singleton<LoginDialog>
{
    GameObject disabledObject;

    [SerializeField]
    TMP_InputField userNameText = null;
    [SerializeField]
    TMP_InputField passwordText = null;

    [SerializeField]
    Button LoginButton;

    protected override void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        // The dialog is switched off in Start rather than left inactive in the scene, so Awake and
        // the base-class Awake it calls still run first.
        gameObject.SetActive(false);
    }

    public void Show(GameObject objectToDisable)
    {
        disabledObject = objectToDisable;

        GetComponent<TweenDialog>().ShowDialog(()=>
        {
            objectToDisable.SetActive(false);
        });
    }

    public void Hide()
    {
        if (disabledObject != null)
        {
            disabledObject.SetActive(true);
        }
        
        GetComponent<TweenDialog>().HideDialog();
    }

    public void Login()
    {   
        Bank.DownloadCurrencyCounts((int scraps, int dye)=>
        {
            GameSparksManager.instance.UserAccountLogin(userNameText.text, passwordText.text, (AuthenticationResponse response) =>
            {
                if (!response.HasErrors)
                {
                    HUD.instance.mainMenu.SetActive(true);
                    // The dialog is switched off directly instead of through Hide, so
                    // disabledObject is not reactivated here and the main menu is enabled in its
                    // place.
                    gameObject.SetActive(false);
                    HUD.instance.ShowMessageDialog("Login Successful!", "Message");
                }
                else
                {
                    HUD.instance.ShowMessageDialog("Error logging in:\n\n<size=75%>" + response.Errors.JSON, "Message");
                }
            });
        });        
    }
}
