/*
 * Turns a game state into ad calls. Callers set AdConstants.currentState and call ChangeState,
 * which checks the ads switch and the state's every-Nth counter, then passes that state's
 * '+'-separated code list to DecideandCallAd. ShowAd maps each code to a listener component on the
 * object tagged "UI". Code 20 ends a rewarded request with a no-video dialog, and the static
 * events let other scripts react to a reward or to its absence.
 */
using System;
using System.Collections;
using UnityEngine;

public class AdController : MonoBehaviour {


    private WWW www;

    void Awake()
    {
        DontDestroyOnLoad(this);
    }


    void Start()
    {
        StartCoroutine("Hold");
    }

    IEnumerator Hold()
    {
        yield return new WaitForSeconds(2);
    }


    /// <summary>
    /// Static events keep subscribers across scenes until they remove themselves. Each raise site
    /// checks for null, because raising an event with no subscribers throws.
    /// </summary>
    public delegate void rewardedVideoWatched();
    public static event rewardedVideoWatched gaveRewardMethod;

    public delegate void noRewardedVideo();
    public static event noRewardedVideo noRewardedVideoMethod;

    public void ChangeState()
    { 
        // Rewarded and more-games requests skip the ads-disabled check, so they still work after
        // disableAds.
        if (AdConstants.currentState == AdConstants.States.OnRewarded)
        {
        }
        else if ((AdConstants.currentState != AdConstants.States.OnMoreGames))
        {
            if (!AdConstants.shoudDisplayAds())
            {
                return;
            }
        }

        // Set before the switch so every code list starts enabled; states that return early leave
        // it true.
        AdConstants.showAd = true;
        switch (AdConstants.currentState)
        {
            case AdConstants.States.OnGameOver:
                if (AdConstants.gameovercount > 0)
                {
                    // Pre-increment then modulo. With gameovercount 2 the tally goes 1 (no ad), 2
                    // (ad), 3 (no ad), 4 (ad).
                    if((++AdConstants.gameovercount_local)%AdConstants.gameovercount==0)
                    {
                    	DecideAd(AdConstants.onGameoverValues);
                    }
                }
                else
                {
                    // A count of zero or less turns this state's ads off, and the tally is not
                    // advanced.
                    return;
                }
                break;
            // The half-summary menu has no counter, so every call goes to its list.
            case AdConstants.States.OnHalfSummaryMenu:
                DecideAd(AdConstants.onHalfSummaryMenuValues);
                break;
            case AdConstants.States.OnPause:
                if (AdConstants.pausemenucount > 0)
                {
                    if((++AdConstants.pausemenucount_local)%AdConstants.pausemenucount==0)
                    {
                    	DecideAd(AdConstants.onPauseValues);
                    }
                }
                else
                {
                    return;
                }
                break;
            case AdConstants.States.OnPlaying:
                if (AdConstants.onplayingcount > 0)
                {
                    if((++AdConstants.onplayingcount_local)%AdConstants.onplayingcount==0)
                    {
                    DecideAd(AdConstants.onPlayingValues);
                }
                }
                else
                {
                    return;
                }
                break;
            case AdConstants.States.OnMainMenu:
                if (AdConstants.mainmenucount > 0)
                {
                    if((++AdConstants.mainmenucount_local)%AdConstants.mainmenucount==0)
                    {
                     DecideAd(AdConstants.onMainMenuValues);
                }
                }
                else
                {
                    return;
                }
                break;
            case AdConstants.States.OnBecomeActive:
                if (AdConstants.onbecomeactivecount > 0)
                {
                    if((++AdConstants.onbecomeactivecount_local)%AdConstants.onbecomeactivecount==0)
                    {
                    DecideAd(AdConstants.onBecomeActiveValues);
                }
                }
                else
                {
                    return;
                }
                break;
            case AdConstants.States.OnRewarded:
                // Marks the request as rewarded so that code 20 in the list can report that no
                // video is available.
                AdConstants.isRewardedAd = true;
                DecideAd(AdConstants.onRewardedValues);
                break;
            case AdConstants.States.OnMoreGames:
                MoreGames();
                break;
            default:
                return;

        }
    }

    private void DecideAd(string value)
    {
        DecideandCallAd(value);
    }

    public void MoreGames()
    {
        ShowMoreGames();
    }

    public void RequestBannerAd()
    {
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdmobAdListener>().RequestBannerAd();
    }
    public void ShowBannerAd()
    {
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdmobAdListener>().ShowBannerAd();
    }
    public void HideBannerAd()
    {
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdmobAdListener>().HideBannerAd();
    }

    /// <summary>
    /// MORE GAMES
    /// </summary>
    public void ShowMoreGames()
    {
        // 0 and any value other than 1 or 2 open nothing. 1 opens the developer page and 2 opens
        // the promoted game.
        switch (AdConstants.moreGamesPreferenceItem)
        {
            case 0:
                break;
            case 1:
                Application.OpenURL(AdConstants.developerAccountLink);
                break;
            case 2:
                Application.OpenURL(AdConstants.promotedGameLink);
                break;
        }

    }

    public void DecideandCallAd(string value)
    {
        // Codes run in order while showAd stays true. For example, "3+2" calls the Chartboost
        // interstitial and then the AdMob static ad. Each piece goes through int.Parse, so an
        // empty or non-numeric entry throws FormatException and the remaining codes are not
        // reached.
        string[] valuelist = value.Split('+');
        for (int i = 0; AdConstants.showAd && i < valuelist.Length; i++)
        {
            ShowAd(int.Parse(valuelist[i]));
        }
    }


    public void ShowAd(int value)
    {
            GenericSingletonClass<AnalyticsManager>.Instance.otherads(value);
        Debug.Log("ad Case " + value);
        // Each case looks up the "UI"-tagged object again. If none exists, FindGameObjectWithTag
        // returns null and the call throws. Codes with no case, such as 0, only log and report to
        // analytics.
        switch (value)
        {
            case 1:
                GameObject.FindGameObjectWithTag("UI").GetComponent<FacebookAdListener>().ShowStaticAd();
                break;
            case 2:
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdmobAdListener>().ShowStaticAd();
                break;
            case 3:
                GameObject.FindGameObjectWithTag("UI").GetComponent<ChartboostAdListener>().ShowInterstitalAd();
                break;
            case 4:
                GameObject.FindGameObjectWithTag("UI").GetComponent<FacebookAdListener>().ShowVideoAd();
                break;
            case 5:
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdmobAdListener>().ShowVideoAd();
                break;
            case 6:
                GameObject.FindGameObjectWithTag("UI").GetComponent<UnityAdListener>().ShowVideoAd();
                break;
            case 7:
                GameObject.FindGameObjectWithTag("UI").GetComponent<ChartboostAdListener>().ShowVideoAd();
                break;
            case 8:
                GameObject.FindGameObjectWithTag("UI").GetComponent<ChartboostAdListener>().ShowRewardedVideoAd();
                break;
            case 9:
                GameObject.FindGameObjectWithTag("UI").GetComponent<UnityAdListener>().ShowRewardedVideoAd();
                break;
            case 10:
                GameObject.FindGameObjectWithTag("UI").GetComponent<TapJoyAdListener>().showRewarded();
                break;
            case 11:
                GameObject.FindGameObjectWithTag("UI").GetComponent<TapJoyAdListener>().showVideo();
                break;
            case 12:
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdmobAdListener>().ShowRewardedAd();
                break;
            case 20:
                // Acts only during a rewarded request. It clears both flags, which ends the
                // DecideandCallAd loop, then shows the no-video dialog; otherwise it does nothing.
                if (AdConstants.isRewardedAd)
                {
                    AdConstants.isRewardedAd = false;
                    AdConstants.showAd = false;
                    NoRewardedAdAvailable();
                }
                break;
        }
    }
  
   /// <INTERNET >
   /// </INTERNET>

IEnumerator checkInternetFile(Action<bool> action)
{
    // Reports through the callback whether the request finished without an error; the response
    // body is not read.
    www = new WWW("https://www.google.com");
    yield return www;
    if (www.error != null)
    {
        action(false);
    }
    else
    {
        action(true);
    }
}

/// <NO REWARDED VIDEO AVAILABLE>
/// </NO REWARDED VIDEO AVAILABLE>
public void NoRewardedAdAvailable()
{
    Debug.Log("......... no video availble ");
    // The static description is set before the no-ads menu is instantiated, and subscribers are
    // notified only after the menu appears.
    NoVideoAlertDialogManager.descriptionText = "No video Ad available at this time.";
    Instantiate(InstantiateMenuManager.instance.noAdsMenu);
    if (noRewardedVideoMethod != null)
    {
        noRewardedVideoMethod();
    }
}


/// <summary>
/// Subscribers run before sawRewardedAd is cleared, so they still see it as it was.
/// </summary>
public void GaveReward(){
	if (gaveRewardMethod != null)
    {
        gaveRewardMethod();
    }
    AdConstants.sawRewardedAd=false;
}

}
