using UnityEngine.Advertisements;

public static class IAPPromo
{
    // Shows the Unity Ads promo placement if it is ready; says whether it was shown.
    public static bool ShowPromo(string placement)
    {
        if (!Advertisement.IsReady(placement))
        {
            return false;
        }

        Advertisement.Show(placement);
        return true;
    }
}
