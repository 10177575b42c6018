/*
 * Shows a toast with the logged-in player's display name and avatar, and queues its own hide with
 * a delay of 3 right after the show starts.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Milenia.GameSparks;

public class LoginToast : MonoBehaviour
{
    public void Show()
    {
        GetComponent<TweenDialog>().ShowDialog();
        GetComponent<TweenDialog>().HideDialogDelayed(3);

        transform.FindAnyChild<TextMeshProUGUI>("DisplayName").text = GameSparksManager.instance.player.displayName;
        transform.FindAnyChild<Image>("Avatar").sprite = GameSparksManager.instance.player.playerAvatar;        
    }
}
