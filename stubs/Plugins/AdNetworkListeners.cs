// Stand-ins for the ad-network listener components the game finds on the object tagged "UI"
// (AdMob, Facebook Audience Network, Chartboost, Unity Ads, Tapjoy). No ad service is reached:
// each request is logged and there is no ad to show, so no reward is ever paid.
using UnityEngine;

internal static class AdRequests
{
    internal static void NoAd(MonoBehaviour listener, string request)
    {
        Debug.Log(listener.GetType().Name + "." + request + ": no ad available");
    }
}

public class AdmobAdListener : MonoBehaviour
{
    public void RequestBannerAd()
    {
        AdRequests.NoAd(this, "RequestBannerAd");
    }

    public void ShowBannerAd()
    {
        AdRequests.NoAd(this, "ShowBannerAd");
    }

    public void HideBannerAd()
    {
        Debug.Log("AdmobAdListener.HideBannerAd: no banner shown");
    }

    public void ShowStaticAd()
    {
        AdRequests.NoAd(this, "ShowStaticAd");
    }

    public void ShowVideoAd()
    {
        AdRequests.NoAd(this, "ShowVideoAd");
    }

    public void ShowRewardedAd()
    {
        AdRequests.NoAd(this, "ShowRewardedAd");
    }
}

public class FacebookAdListener : MonoBehaviour
{
    public void ShowStaticAd()
    {
        AdRequests.NoAd(this, "ShowStaticAd");
    }

    public void ShowVideoAd()
    {
        AdRequests.NoAd(this, "ShowVideoAd");
    }
}

public class ChartboostAdListener : MonoBehaviour
{
    public void ShowInterstitalAd()
    {
        AdRequests.NoAd(this, "ShowInterstitalAd");
    }

    public void ShowVideoAd()
    {
        AdRequests.NoAd(this, "ShowVideoAd");
    }

    public void ShowRewardedVideoAd()
    {
        AdRequests.NoAd(this, "ShowRewardedVideoAd");
    }
}

public class UnityAdListener : MonoBehaviour
{
    public void ShowVideoAd()
    {
        AdRequests.NoAd(this, "ShowVideoAd");
    }

    public void ShowRewardedVideoAd()
    {
        AdRequests.NoAd(this, "ShowRewardedVideoAd");
    }
}

public class TapJoyAdListener : MonoBehaviour
{
    public void showRewarded()
    {
        AdRequests.NoAd(this, "showRewarded");
    }

    public void showVideo()
    {
        AdRequests.NoAd(this, "showVideo");
    }
}
