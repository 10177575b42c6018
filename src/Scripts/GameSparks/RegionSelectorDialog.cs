/*
 * Modal dialog that lets the player pick a GameSparks region with radio buttons and, on confirm,
 * asks GameSparksManager to switch to it. Awake wires the buttons and toggles, and Start hides the
 * dialog. Show then opens it with the button for the active settings object checked.
 */
using GameSparks.Unity;
using JacobGames.SuperInvoke;
using UnityEngine;
using UnityEngine.UI;
using Milenia.Localization;

namespace Milenia.GameSparks {
    public class RegionSelectorDialog : MonoBehaviour {

        /// <summary>
        /// Assigned in Awake, so it refers to the most recently awoken dialog.
        /// </summary>
        public static RegionSelectorDialog instance;

        private RegionSelectorRadioButton[] radioButtons;
        private GameObject canvas;
        private Button okayButton;
        private ToggleGroup toggleGroup;
        /// <summary>
        /// First radio button whose toggle is on, or null when none is; the okay button stays
        /// disabled in that case.
        /// </summary>
        private RegionSelectorRadioButton selectedRegion {
            get {
                foreach (var radioButton in radioButtons) {
                    if (radioButton.GetComponentInChildren<Toggle> ().isOn)
                        return radioButton;
                }
                return null;
            }
        }

        private void Awake () {
            instance = this;

            okayButton = transform.FindAnyChild<Button> ("OkayButton");
            okayButton.onClick.AddListener (() => {
                GetComponent<TweenDialog> ().HideDialog (() => {
                    // The selection is read after the hide animation ends. The message appears
                    // only when the region actually changes, since ChangeRegion skips its callback
                    // for the same region.
                    GameSparksManager.instance.ChangeRegion (selectedRegion.regionSettings, () => {
                        MessageDialog.instance.Show (LocalizationManager.GetLocalizedValue ("RegionSelectorConnectNewRegion"), LocalizationManager.GetLocalizedValue ("Message"));
                    });
                    canvas.SetActive (false);
                });
            });

            var cancelButton = transform.FindAnyChild<Button> ("CancelButton");
            cancelButton.onClick.AddListener (() => {
                GetComponent<TweenDialog> ().HideDialog (() => {
                    canvas.SetActive (false);
                });
            });

            // The parent canvas; activating or deactivating it shows or hides the whole dialog.
            canvas = GetComponentInParent<Canvas> ().gameObject;

            radioButtons = GetComponentsInChildren<RegionSelectorRadioButton> ();
            // Taken from the first button's toggle; AnyTogglesOn on this one group drives the okay
            // button's state.
            toggleGroup = radioButtons [0].GetComponentInChildren<Toggle> ().group;
            foreach (var radioButton in radioButtons) {
                var toggle = radioButton.GetComponentInChildren<Toggle> ();
                toggle.onValueChanged.AddListener (isOn => {
                    okayButton.interactable = toggleGroup.AnyTogglesOn ();
                });
            }
        }

        private void Start () {
            // Runs after Awake has wired the listeners, so the dialog starts hidden but ready for
            // Show.
            canvas.SetActive (false);
            gameObject.SetActive (false);
        }

        public void Show () {
            canvas.SetActive (true);
            GetComponent<TweenDialog> ().ShowDialog (() => {});
            ActivateRadioButton ();
        }

        private void ActivateRadioButton () {
            var gsManager = FindObjectOfType<MyGameSparksUnity> ();

            // Switching off is allowed briefly so every toggle can be turned off when none matches
            // the active settings. It is then restored so the user can't clear the selection.
            toggleGroup.allowSwitchOff = true;
            foreach (var radioButton in radioButtons) {
                radioButton.GetComponentInChildren<Toggle> ().isOn = radioButton.regionSettings.name == gsManager.name;
            }
            toggleGroup.allowSwitchOff = false;

            okayButton.interactable = toggleGroup.AnyTogglesOn ();
        }
    }
}
