/*
 * soundOn is stored in PlayerPrefs and can be read without an instance. Setting it saves the value
 * and mutes or unmutes every AudioSource on the live instance's object. One-shot effects share one
 * source, found or added in Awake. Each repeating sound gets its own looping source, which Stop
 * destroys. Both look clips up by name in the serialized list, and neither plays anything while
 * sound is off.
 */
using System.Collections.Generic;
using Milenia.SoundFX;
using UnityEngine;

// Plays the game's sound effects, found by clip name, while the player has the sound on.
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    const string soundOnKey = "SoundOn";

    [SerializeField]
    List<AudioClip> soundEffects = new List<AudioClip>();
    [SerializeField]
    SoundOptionsDialog soundOptionsDialog;

    public string selectCubeClipName = "SelectCube";
    public string deselectCubeClipName = "DeselectCube";

    AudioSource effectsSource;

    public static bool soundOn
    {
        // A missing key counts as 1, so sound starts on.
        get { return PlayerPrefs.GetInt(soundOnKey, 1) != 0; }
        set
        {
            PlayerPrefs.SetInt(soundOnKey, value ? 1 : 0);
            PlayerPrefs.Save();

            if (instance != null)
            {
                // This also covers the looping sources that playRepeating added to the same
                // object.
                foreach (AudioSource source in instance.GetComponents<AudioSource>())
                {
                    source.mute = !value;
                }
            }
        }
    }

    void Awake()
    {
        instance = this;

        effectsSource = GetComponent<AudioSource>();
        if (effectsSource == null)
        {
            effectsSource = gameObject.AddComponent<AudioSource>();
        }
        // Brings the shared source in line with the stored setting from the start.
        effectsSource.mute = !soundOn;
    }

    AudioClip GetClip(string clipName)
    {
        // The first clip with that exact name wins, and null slots in the list are skipped. A
        // missing clip logs a warning and gives null.
        AudioClip clip = soundEffects.Find(c => c != null && c.name == clipName);

        if (clip == null)
        {
            Debug.LogWarning("SoundManager: no clip named " + clipName);
        }

        return clip;
    }

    public void playSoundEffect(string clipName, float volume = 1f)
    {
        // While the sound is off nothing plays and no lookup happens, so missing clips aren't
        // reported either.
        if (!soundOn) return;

        AudioClip clip = GetClip(clipName);
        if (clip != null)
        {
            effectsSource.PlayOneShot(clip, volume);
        }
    }

    public void playSelectCubeSound()
    {
        playSoundEffect(selectCubeClipName);
    }

    public void playDeselectCubeSound()
    {
        playSoundEffect(deselectCubeClipName);
    }

    // Loops the clip on a source of its own until Stop is called with it; null while the sound is off.
    public AudioSource playRepeating(string clipName)
    {
        if (!soundOn) return null;

        AudioClip clip = GetClip(clipName);
        if (clip == null) return null;

        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = true;
        source.Play();
        return source;
    }

    public void Stop(AudioSource source)
    {
        // The shared effects source is never removed. A null source is ignored, which covers
        // playRepeating returning null.
        if (source == null || source == effectsSource) return;

        source.Stop();
        Destroy(source);
    }

    public void ShowSoundOptions()
    {
        soundOptionsDialog.Show();
    }
}
