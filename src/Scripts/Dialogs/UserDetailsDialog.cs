/*
 * Shows and edits the signed-in player's profile. Show copies the display name, user name, avatar
 * and avatar index from GameSparksManager.instance.player into the dialog, and hides the calling
 * screen only once the TweenDialog show finishes; Hide shows that screen again. Awake wires the
 * buttons, so Start deactivating the object still leaves them working. The avatar buttons set the
 * new index on the player at once, while the picture arrives later from PictureManager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Milenia.GameSparks;

public class UserDetailsDialog : MonoBehaviour
{
    public static UserDetailsDialog instance;

    [SerializeField]
    TMP_InputField displayNameInput;
    [SerializeField]
    TextMeshProUGUI userNameText;
    [SerializeField]
    Image avatarImage;

    GameObject disabledObject;

    int avatarIndex;

    void Awake()
    {
        instance = this;

        transform.FindAnyChild<Button>("ChangeNameButton").onClick.AddListener(() =>
        {
            GameSparksManager.instance.player.SetDisplayName(displayNameInput.text);
        });

        transform.FindAnyChild<Button>("NextAvatarButton").onClick.AddListener(() => ChangeAvatar(1));
        transform.FindAnyChild<Button>("PrevAvatarButton").onClick.AddListener(() => ChangeAvatar(-1));

        transform.FindAnyChild<Button>("LoginButton").onClick.AddListener(() =>
        {
            LoginDialog.Instance.Show(gameObject);
        });

        transform.FindAnyChild<Button>("CreateAccountButton").onClick.AddListener(() =>
        {
            CreateAccountDialog.Instance.Show(gameObject);
        });

        transform.FindAnyChild<Button>("CloseButton").onClick.AddListener(Hide);
    }

    void Start()
    {
        gameObject.SetActive(false);
    }

    public void Show(GameObject objectToDisable)
    {
        disabledObject = objectToDisable;

        GameSparksPlayer player = GameSparksManager.instance.player;

        displayNameInput.text = player.displayName;
        userNameText.text = player.userName;
        avatarImage.sprite = player.playerAvatar;
        avatarIndex = player.avatarIndex;

        GetComponent<TweenDialog>().ShowDialog(() =>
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

    void ChangeAvatar(int step)
    {
        GameSparksPlayer player = GameSparksManager.instance.player;

        // Mathf.Repeat wraps both ways: with avatarCount 5, index 4 + 1 gives 0 and index 0 - 1
        // gives 4.
        avatarIndex = (int)Mathf.Repeat(avatarIndex + step, player.avatarCount);

        player.SetAvatarIndex(avatarIndex);

        // Each request keeps its own index, so a picture that arrives after a later click is
        // dropped. A failed download passes null, which clears both the player's avatar and the
        // image.
        int index = avatarIndex;
        PictureManager.GetDownloadableImage("AVATAR_" + index, (Sprite spr) =>
        {
            //a later choice's picture is on its way
            if (index != avatarIndex) return;

            player.playerAvatar = spr;
            avatarImage.sprite = spr;
        });
    }
}
