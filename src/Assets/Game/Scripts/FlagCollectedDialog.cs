/*
 * Singleton dialog that announces a collected flag. Show loads the flag sprite by its raw name and
 * looks up the localized country name under a "Country_" prefixed key. It then builds a message
 * from a heading, the country name and a smaller white description, and opens the TweenDialog.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Milenia.Localization;

public class FlagCollectedDialog : MonoBehaviour {

    public static FlagCollectedDialog instance;
    [SerializeField]
    Image flagImage;

    TextMeshProUGUI messageText;

    void Awake() {
        instance = this;
        messageText = transform.FindAnyChild<TextMeshProUGUI>("Message");
    }

    void Start() {
        gameObject.SetActive(false);
    }

    public void Show(string flagName) {
        flagImage.sprite = TextureBuilder.GetSprite(flagName);
        // The sprite lookup has to come first, because flagName is overwritten here with the
        // localized text.
        flagName = LocalizationManager.GetLocalizedValue("Country_" + flagName);
        string flagInfo = LocalizationManager.GetLocalizedValue("BonusDialogFlag");
        string bonusDesc = LocalizationManager.GetLocalizedValue("BonusDialogFlagsDescription");
        messageText.SetText(string.Format("{0}\n\n{1}\n\n<size=50%><color=white>{2}", flagInfo, flagName, bonusDesc));
        GetComponent<TweenDialog>().ShowDialog();
    }

    public void Hide() {
        GetComponent<TweenDialog>().HideDialog();
    }
}
