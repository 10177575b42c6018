/*
 * Dialog that turns the player's session into a username and password account on GameSparks. While
 * it is open, the create button is re-enabled or disabled every frame from the password fields.
 * CreateAccount picks a path from GameSparksManager's connection type. A device-linked session is
 * upgraded in place with ChangeUserDetailsRequest; any other session registers a new account and
 * logs into it. Show and Hide share disabledObject, so the screen hidden by Show is restored by
 * Hide, including after either request fails.
 */
using UnityEngine;
using Milenia.GameSparks;
using GameSparks.Api.Responses;
using TMPro;
using GameSparks.Api.Requests;

public class CreateAccountDialog: Singleton<CreateAccountDialog>
{
    GameObject disabledObject;
    [SerializeField]
    TMP_InputField userNameText, passwordText, confirmPasswordText;
    [SerializeField]
    UnityEngine.UI.Button createAccountButton;

    /// <summary>
    /// True only when the password has at least 8 characters and string.Compare finds it equal to
    /// the confirmation. For example, "abcd1234" typed twice passes, but "abc123" typed twice does
    /// not.
    /// </summary>
    bool passwordValid => passwordText.text.Length >= 8 & string.Compare(passwordText.text, confirmPasswordText.text) == 0;

    protected override void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        // The dialog starts hidden and appears only through Show.
        gameObject.SetActive(false);
    }

    void Update()
    {
        createAccountButton.interactable = passwordValid;
    }

    public void Show(GameObject objectToDisable)
    {
        disabledObject = objectToDisable;
        // The replaced screen is deactivated by the callback handed to the tween and remembered so
        // Hide can reactivate it.
        GetComponent<TweenDialog>().ShowDialog(() => objectToDisable.SetActive(false));
    }

    public void Hide()
    {
        // Null if Show was never called, in which case only the dialog itself is hidden.
        if (disabledObject != null)
            disabledObject.SetActive(true);

        GetComponent<TweenDialog>().HideDialog();
    }

    public void CreateAccount()
    {
       
        if (GameSparksManager.instance.connectionType == GameSparksManager.ConnectionType.deviceConnection)
        {
            UpgradeDeviceConnection();
        }
        else
        {
            CreateAdditionalUserAccount();
        }
    }

    void UpgradeDeviceConnection()
    {
        new ChangeUserDetailsRequest()
            .SetUserName(userNameText.text)
            .SetNewPassword(passwordText.text)
            .Send((result) =>
            {
                HUD.instance.mainMenu.SetActive(true);
                gameObject.SetActive(false);
                GameSparksManager.instance.player.SetUserNameLocalValue(userNameText.text);
                GameSparksManager.instance.SaveLoginDetails(userNameText.text, passwordText.text);
                // After this switch, a later CreateAccount call registers a separate account
                // instead of renaming this one.
                GameSparksManager.instance.connectionType = GameSparksManager.ConnectionType.userAccount;
                HUD.instance.ShowMessageDialog("<pos=25%><size=300%><sprite=\"tick\" index=0></size>\n\n\nAccount successfully created!", "Message");
            },
            (errResult)=>
            {
                HUD.instance.ShowMessageDialog("<pos=30%><size=400%><sprite=\"cross\" index=0></size>\n\nError creating account:\n" + errResult.Errors.JSON, "Message");
                Hide();
            });
    }

    void CreateAdditionalUserAccount()
    {
        new RegistrationRequest()
            .SetDisplayName(string.Empty)
            .SetUserName(userNameText.text)
            .SetPassword(passwordText.text)
            .Send(result =>
            {
                // Registration alone does not change the session, so the new credentials are
                // logged in right away.
                GameSparksManager.instance.UserAccountLogin(userNameText.text, passwordText.text, response => 
                {
                    Debug.Log(response.JSONString);
                });
            },
            (errResult) =>
            {
                HUD.instance.ShowMessageDialog("<pos=30%><size=400%><sprite=\"cross\" index=0></size>\n\nError creating account:\n" + errResult.Errors.JSON, "Message");
                Hide();
            });
    }

}
