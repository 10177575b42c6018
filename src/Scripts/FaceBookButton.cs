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
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

        AndroidJavaObject apps = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int size = apps.Call<int>("size");

        for (int i = 0; i < size; i++)
        {

            AndroidJavaObject app = apps.Call<AndroidJavaObject>("get", i);

            String packg = app.Get<String>("packageName");

            if (packg.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }
}
