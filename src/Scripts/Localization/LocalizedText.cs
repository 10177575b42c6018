/*
 * Puts the localized string for key into the text component on the same object. Start caches the
 * components, fills the text once and registers with LocalizationManager so RefreshAll can update
 * it after a language change.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Milenia.Localization {
	
	public class LocalizedText : MonoBehaviour
	{
		public string key;
		
		private Text text;

		private TextMeshProUGUI tmProGuiText;

		private TextMeshPro tmProText;

		private void Start()
		{
			this.text = base.GetComponent<Text>();

			this.tmProGuiText = base.GetComponent<TextMeshProUGUI>();

			this.tmProText = base.GetComponent<TextMeshPro>();

			Refresh();
			
			LocalizationManager.AddTextObject(this);
		}

        public void Refresh()
		{
            // Only the first component found is updated, in the order legacy Text, then
            // TextMeshProUGUI, then TextMeshPro. If none exists, a warning is logged on every
            // refresh.
            if (this.text != null)
            {
                this.text.text = LocalizationManager.GetLocalizedValue(this.key);
            }
            else
            {
                if (tmProGuiText != null)
                {
                    tmProGuiText.text = LocalizationManager.GetLocalizedValue(this.key);
                }
                else
                {
                    if (tmProText != null)
                    {
                        tmProText.text = LocalizationManager.GetLocalizedValue(this.key);
                    }
                    else
                    {
                        Debug.LogWarning("No text component found!");
                    }
                }
            }
		}
	}
}
