/*
 * Makes a UI element usable or visible depending on whether the GameSparksManager currently has a
 * player, and inverted flips that condition. It finds the manager and its own components in Awake
 * and applies the state on enable. It then re-applies the state on each connect or disconnect
 * event until it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Milenia.GameSparks {
    public class NeedsConnection : MonoBehaviour {
        [Tooltip("Makes this work the opposite way around, i.e. shows the object when no connection available.")]
        [SerializeField]
        private bool inverted;

        private GameSparksManager gameSparksManager;
        private Selectable selectable;
        private TextMeshProUGUI tmProText;

        private void Awake () {
            gameSparksManager = FindObjectOfType<GameSparksManager> ();
            selectable = GetComponent<Selectable> ();
            tmProText = GetComponent<TextMeshProUGUI> ();
        }

        /// <summary>
        /// Applying the state before subscribing makes it correct at once, without waiting for the
        /// next event.
        /// </summary>
        private void OnEnable () {
            SetState ();
            gameSparksManager.onConnected.AddListener (SetState);
            gameSparksManager.onDisconnected.AddListener (SetState);
        }

        private void OnDisable () {
            gameSparksManager.onConnected.RemoveListener (SetState);
            gameSparksManager.onDisconnected.RemoveListener (SetState);
        }

        /// <summary>
        /// A Selectable takes precedence and has its interactable flag set. Otherwise the
        /// TextMeshProUGUI component is shown or hidden, so the object needs one of the two.
        /// </summary>
        private void SetState () {

            if (!inverted) {
                if (selectable) {
                    selectable.interactable = gameSparksManager.player != null;
                }
                else {
                    tmProText.enabled = gameSparksManager.player != null;
                }
            }
            else {
                if (selectable) {
                    selectable.interactable = gameSparksManager.player == null;
                }
                else {
                    tmProText.enabled = gameSparksManager.player == null;
                }
            }
        }
    }
}
