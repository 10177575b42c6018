using UnityEngine;

// Counts the game's sessions (one each time the game starts) in PlayerPrefs.
public class SessionCounter : MonoBehaviour
{
    const string sessionCountKey = "SessionCount";

    void Awake()
    {
        PlayerPrefs.SetInt(sessionCountKey, GetSessionCount() + 1);
        PlayerPrefs.Save();
    }

    public static int GetSessionCount()
    {
        return PlayerPrefs.GetInt(sessionCountKey, 0);
    }

    public static void ResetSessionCount()
    {
        PlayerPrefs.SetInt(sessionCountKey, 0);
        PlayerPrefs.Save();
    }
}
