/*
 * Opens a social page from a button: the app deep link when the app's package is installed,
 * otherwise the web page in the browser. The install check walks the Android PackageManager's
 * installed-package list through Unity's Java bridge, so it depends on running in an Android
 * player.
 */
using System;
using UnityEngine;

public class FaceBookButton : MonoBehaviour
{
    public void OnButtonClicked()
    {
        if (checkPackageAppIsPresent("com.facebook.katana"))
        {
            Application.OpenURL("fb://page/000000000000000");
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/solteto");
        }
    }

    private bool checkPackageAppIsPresent(string package)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

        AndroidJavaObject apps = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int size = apps.Call<int>("size");

        for (int i = 0; i < size; i++)
        {

            AndroidJavaObject app = apps.Call<AndroidJavaObject>("get", i);

            String packageName = app.Get<String>("packageName");

            // Exact, case-sensitive match on the package name; the scan stops at the first hit.
            if (packageName.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }
}
