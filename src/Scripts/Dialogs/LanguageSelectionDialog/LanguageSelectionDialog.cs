/*
 * Lets the player pick a display language from a list of toggles, previewing each choice live and
 * then either keeping it or reverting. Start indexes every child Toggle by GameObject name, and
 * AddToggles adds a toggle for each file in the persistent LocaleFiles folder not yet indexed,
 * taken from a prefab of the same name or else from the first prefab with the unknown flag. Show
 * records the current language, turns on only the matching toggle and wires each toggle to reload
 * the localized text. Confirm saves the language to PlayerPrefs and Cancel reloads the recorded
 * one; both then strip the listeners and hide the dialog.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using System.Collections.Generic;
using Milenia.Localization;

public class LanguageSelectionDialog : MonoBehaviour
{
    public static LanguageSelectionDialog instance;
    
    /// <summary>
    /// Language that was active when Show ran; Cancel reloads it to undo any preview.
    /// </summary>
    string cachedLanguage;

    VerticalLayoutGroup togglePanel;
    [SerializeField]
    Toggle[] togglePrefabs;
    [SerializeField]
    Sprite unknownFlag;

    /// <summary>
    /// Keyed by toggle GameObject name, which is the language name; AddToggles needs an "English"
    /// entry so it can borrow its ToggleGroup.
    /// </summary>
    Dictionary<string, Toggle> toggles = new Dictionary<string, Toggle>();

    void Awake()
    {
        instance = this;
        togglePanel = GetComponentInChildren<VerticalLayoutGroup>(true);
        transform.FindAnyChild<Button>("ConfirmButton").onClick.AddListener(()=>
        {
            PlayerPrefs.SetString("Language", LocalizationManager.currentLanguage);
            PlayerPrefs.Save();
            HideAndRemoveListeners();
        });
        
        transform.FindAnyChild<Button>("CancelButton").onClick.AddListener(()=>
        {
            LocalizationManager.LoadLocalizedText(cachedLanguage);
            LocalizationManager.RefreshAll();
            HideAndRemoveListeners();
        });
    }
    
    void Start()
    {
        foreach (Toggle toggle in GetComponentsInChildren<Toggle>(true))
        {
            // Dictionary.Add throws on a duplicate key, so two child toggles with the same name
            // would fail here.
            toggles.Add(toggle.name, toggle);            
        }

        // The dialog starts active so Awake and Start run and fill instance and toggles, then it
        // hides until Show is called.
        gameObject.SetActive(false);
    }

    public static void AddToggles()
    {
        // Static, but it reads instance, so it must run after Awake, and after Start so that
        // existing toggles are skipped.
        var filePath = Path.Combine(Application.persistentDataPath, "LocaleFiles/");
        var results = Directory.GetFiles(filePath);

        foreach (var filename in results)
        {
            Toggle toggle;
            var language = Path.GetFileNameWithoutExtension(filename);
            Debug.Log(language);
            if (!instance.toggles.ContainsKey(language))
            {
                bool added = false;
                foreach (Toggle prefab in instance.togglePrefabs)
                {
                    if (prefab.name == language)
                    {
                        toggle = Instantiate(prefab);
                    
                        toggle.name = language;
                        toggle.transform.SetParent(instance.togglePanel.transform, false);
                        // Sharing the English toggle's group keeps only one language switched on
                        // at a time.
                        toggle.group = instance.toggles["English"].group;
                        instance.toggles.Add(language, toggle.GetComponent<Toggle>());

                        added = true;
                        break;
                    }
                }

                if (added)
                    continue;

                toggle = Instantiate(instance.togglePrefabs[0]);
                
                toggle.name = language;
                // For a file named "Welsh.json", language is "Welsh" and the key becomes
                // "LanguageDialogToggleWelsh".
                toggle.GetComponentInChildren<LocalizedText>().key = "LanguageDialogToggle" + language;
                toggle.transform.FindAnyChild<Image>("Flag").sprite = instance.unknownFlag;
                toggle.transform.SetParent(instance.togglePanel.transform, false);                
                toggle.group = instance.toggles["English"].group;
                instance.toggles.Add(language, toggle.GetComponent<Toggle>());
            }
        }
    }

    public void Show()
    {
        cachedLanguage = LocalizationManager.currentLanguage;
        foreach (var toggle in toggles)
        {
            // isOn is set before the listener is added, so setting the initial state does not
            // reload any text.
            toggle.Value.isOn = toggle.Value.name == cachedLanguage;
            toggle.Value.onValueChanged.AddListener((bool state)=>
            {
                ToggleValueChanged(toggle.Value); 
            });
        }

        GetComponent<TweenDialog>().ShowDialog();
    }

    void ToggleValueChanged(Toggle toggle)
    {
        LocalizationManager.LoadLocalizedText(toggle.name);
        LocalizationManager.RefreshAll();
    }

    /// <summary>
    /// Listeners are added on every Show, so they are removed here to keep them from stacking.
    /// </summary>
    void HideAndRemoveListeners()
    {
        foreach (var toggle in toggles)
        {
            toggle.Value.onValueChanged.RemoveAllListeners();
        }

        GetComponent<TweenDialog>().HideDialog();
    }
}
