/*
 * Settings panel whose Awake wires five buttons. Four open the user details, sound, region and
 * language dialogs, and the fifth hides the panel through its TweenDialog.
 */
using Milenia.GameSparks;
using Milenia.SoundFX;
using UnityEngine;
using UnityEngine.UI;

public class SettingsDialog : MonoBehaviour
{
    void Awake()
    {
        transform.FindAnyChild<Button>("UserDetailsButton").onClick.AddListener(() =>
        {
            // The search starts from the hierarchy root rather than this panel. The main menu is
            // passed as the object to hide while the details dialog is shown.
            transform.root.FindAnyChild<UserDetailsDialog>("UserDetailsDialog").Show(HUD.instance.mainMenu);
        });

        transform.FindAnyChild<Button>("SoundButton").onClick.AddListener(() =>
        {
            SoundManager.instance.ShowSoundOptions();
        });

        transform.FindAnyChild<Button>("RegionButton").onClick.AddListener(() =>
        {
            RegionSelectorDialog.instance.Show();
        });

        transform.FindAnyChild<Button>("LanguageButton").onClick.AddListener(() =>
        {
            LanguageSelectionDialog.instance.Show();
        });

        transform.FindAnyChild<Button>("CloseButton").onClick.AddListener(()=>
        {
            GetComponent<TweenDialog>().HideDialog();
        });
    }

    void Start()
    {
        // The panel is deactivated after Awake has wired the buttons, so it starts hidden until
        // Show is called.
        gameObject.SetActive(false);
    }

    public void Show()
    {
        GetComponent<TweenDialog>().ShowDialog();
    }
}
