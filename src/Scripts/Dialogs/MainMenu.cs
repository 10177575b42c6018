/*
 * Wires the main menu's settings and achievements buttons in Awake. The settings dialog is
 * searched for among the menu's children on each click.
 */
using Milenia;
using Milenia.SoundFX;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	void Awake()
    {        
        transform.FindAnyChild<Button>("SettingsButton").onClick.AddListener(()=>
        {
            transform.FindAnyChild<SettingsDialog>("SettingsDialog").Show();
        });

        transform.FindAnyChild<Button>("AchievementsButton").onClick.AddListener(() =>
        {
            Achievements.AchievementsDialog.Show(HUD.instance.canvas);
        });
    }

    void Start()
    {
        
    }

    void OnEnable()
    {
        
    }
    
}
