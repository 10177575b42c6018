/*
 * A dialog whose single toggle mirrors SoundManager.soundOn. It reads the stored setting on Awake
 * and again on each Show, and writes every change back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Milenia.SoundFX
{
    // Turns the game's sound on or off.
    public class SoundOptionsDialog : MonoBehaviour
    {
        Toggle soundToggle;

        void Awake()
        {
            soundToggle = transform.FindAnyChild<Toggle>("SoundToggle");
            soundToggle.isOn = SoundManager.soundOn;
            soundToggle.onValueChanged.AddListener((bool on) =>
            {
                SoundManager.soundOn = on;
            });

            transform.FindAnyChild<Button>("CloseButton").onClick.AddListener(() =>
            {
                GetComponent<TweenDialog>().HideDialog();
            });
        }

        void Start()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            GetComponent<TweenDialog>().ShowDialog();
            // Assigning a different isOn fires the listener, which only stores the same value
            // again.
            soundToggle.isOn = SoundManager.soundOn;
        }
    }
}
