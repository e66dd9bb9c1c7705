/*
 * Loads the same ad configuration from JSON, bundled or downloaded, into AdConstants. During a
 * download, the request callback and a fixed wait race, with waitForInternet letting the first
 * result load the data. loadfromJson maps the text onto an Ads object, and KeysAssignment copies
 * it in a set order, ending with the AdController prefab and a first-launch dialog. Ads lists the
 * expected JSON field names with their defaults; the smaller classes repeat subsets of them.
 */
using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;


public class AdloadPlistJsonData : MonoBehaviour
{
    public TextAsset jsonfile;
    public string androidLinkJson;
    public bool isLocalJson;

    private  WWW www ;
    Ads adsObject;
    private string adstate = string.Empty;

    private bool waitForInternet;
    private Stopwatch sw;

    /// <summary>
    /// Seconds to wait for the download before falling back to the bundled JSON.
    /// </summary>
    private int timeToWieghtForLoading = 5;


    [Header("Check Dialogs")]
    public bool showlanguageDialog;
    public bool showprivacypolicyDialog;
    public bool showrewardedCoinsDialog;

    public GameObject languageDialog;
    public GameObject privacypolicyDialog;
    public GameObject rewardedCoinsDialog;
  

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    void InitCallback()
    {

    }

    /// <summary>
    /// A time scale of zero freezes scaled time while the game is hidden, and 1 restores normal
    /// speed.
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
            // Pause the game - we will need to hide
        }
        else
        {
            Time.timeScale = 1;
            // Resume the game - we're getting focus again
        }
    }

    void Start()
    {
        if(isLocalJson)
        {
            adstate="LOCAL";
            loadfromJson(jsonfile.text);
        }
        else
        {
            // The request starts when the WWW is built; the last-shown-ad time is stamped only on
            // this path.
            www=new WWW(androidLinkJson);
            StartCoroutine(GetServerJson());
            AdConstants.timeWhenLastAdShowed = ((int)Time.realtimeSinceStartup);
        }
    }

    IEnumerator GetServerJson()
    {
        waitForInternet=true;

        // Unlike the XML loader, a failed request within the wait loads the bundled JSON at once
        // instead of waiting, and a success within the wait loads the downloaded text. Either
        // result clears the flag, so the timeout check below is skipped.
        StartCoroutine(checkInternetFile(delegate (bool isConnected)
        {
            if (isConnected)
            {
                if (waitForInternet)
                {
                    waitForInternet=false;
                    adstate="ONLINE";
                    loadfromJson(www.text);
                }
            }
            else if (waitForInternet)
            {
                waitForInternet=false;
                adstate="LOCAL";
                loadfromJson(jsonfile.text);
                Debug.Log("state: "+adstate);
            }
        }));

        // If no result arrived in time the bundled file is used, and a result that arrives later
        // finds the flag cleared and is ignored.
        yield return new WaitForSeconds(timeToWieghtForLoading);
        if (waitForInternet)
        {
            waitForInternet=false;
            adstate="LOCAL";
            loadfromJson(jsonfile.text);
        }
    }




    /// <summary>
    /// Waits for the request started in Start and reports whether it ended without an error.
    /// </summary>
    IEnumerator checkInternetFile(Action<bool> action)
    {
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

    #region JSON predata
    //JSON
    void loadfromJson(string json)
    {
        adsObject = new Ads();
        // JsonUtility matches JSON keys to Ads field names; keys with no matching field are
        // skipped.
        adsObject = JsonUtility.FromJson<Ads>(json);

        KeysAssignment();
    }

    void KeysAssignment()
    {
        // Keys go first and report the load state to analytics. Dialogs go last, so AdController
        // is created only after every value is in AdConstants.
        AssignAdsKeys();
        AssignAdsPriority();
        AssignGameSpecs();
        AssignAdsSpecs();
        PreGameDialogs();

    }

    void PreGameDialogs()
    {
        Instantiate(Resources.Load("AdController"));
        #region POP UP
        // With policies off nothing is shown. Otherwise the first enabled flag, checked in the
        // order language, privacy, coins, decides; if none is enabled the coins dialog opens.
        if(!AdConstants.shoudDisplayPolicies())
        {
        }
        else if (showlanguageDialog)
        {
            languageDialog.SetActive(true);
        }
        else if (showprivacypolicyDialog)
        {
            privacypolicyDialog.SetActive(true);
        }
        else if (showrewardedCoinsDialog)
        {
            rewardedCoinsDialog.SetActive(true);
        }
        else 
        {
            rewardedCoinsDialog.SetActive(true);	
        }
        #endregion
    }

    void AssignGameSpecs()
    {
        AdConstants.packageName = adsObject.appLink;
        AdConstants.developerAccountLink = adsObject.accountLink;
        AdConstants.promotedGameLink = adsObject.promotedAppLink;
    }

    void AssignAdsSpecs()
    {
        // These three use int.Parse and throw on non-numeric text; the delay value is stored into
        // a float field.
        AdConstants.adAfterPlay = int.Parse(adsObject.adAfterPlay);
        AdConstants.timeToDelayAds = int.Parse(adsObject.TimetoDelayAdinSeconds);
        AdConstants.shouldBannerShowInMatch = int.Parse(adsObject.shouldbanneradshowinmatch);

        // Each count falls back to 0 when it is not a number or is below 1. "3" gives 3, while
        // "0", "-2" and "abc" all give 0. Zero makes ChangeState skip that state's ads.
        int integer;
        if(Int32.TryParse(adsObject.mainmenucount, out integer)){
            if(integer>=1)
            AdConstants.mainmenucount=integer;
             else
            AdConstants.mainmenucount=0;
        }else{
            AdConstants.mainmenucount=0;
        }

        if(Int32.TryParse(adsObject.gameovercount, out integer)){
            if(integer>=1)
            AdConstants.gameovercount=integer;
             else
            AdConstants.gameovercount=0;
        }else{
            AdConstants.gameovercount=0;
        }

        if(Int32.TryParse(adsObject.pausemenucount, out integer)){
            if(integer>=1)
            AdConstants.pausemenucount=integer;
             else
            AdConstants.pausemenucount=0;
        }else{
            AdConstants.pausemenucount=0;
        }
         Debug.Log(AdConstants.pausemenucount);

        if (Int32.TryParse(adsObject.onbecomeactivecount, out integer)){
            if(integer>=1)
            AdConstants.onbecomeactivecount=integer;
             else
            AdConstants.onbecomeactivecount=0;
        }else{
            AdConstants.onbecomeactivecount=0;
        }

        if(Int32.TryParse(adsObject.onplayingcount, out integer)){
            if(integer>=1)
            AdConstants.onplayingcount=integer;
             else
            AdConstants.onplayingcount=0;
        }else{
            AdConstants.onplayingcount=0;
        }
    }

    void AssignAdsPriority()
    {
        AdConstants.onBecomeActiveValues = adsObject.onBecomeActive;
        AdConstants.onGameoverValues = adsObject.onGameover;
        AdConstants.onHalfSummaryMenuValues = adsObject.onHalfSummaryMenu;
        AdConstants.onMainMenuValues = adsObject.onMainMenu;
        AdConstants.onPauseValues = adsObject.onPauseMenu;
        AdConstants.onPlayingValues = adsObject.onPlaying;
        AdConstants.onRewardedValues = adsObject.onRewarded;
        // Only the first character is read, so "2" and "21" both give 2. An empty string has no
        // first character and throws.
        AdConstants.moreGamesPreferenceItem= int.Parse(adsObject.onMoreGames.ToCharArray()[0].ToString());
    }


    void AssignAdsKeys()
    {
        // Unlike the XML loader, this one also sets the AdMob and Chartboost keys.
        AdConstants.admobAppID = adsObject.admobAppID;
        AdConstants.admobBanner = adsObject.admobBanner;
        AdConstants.admobStatic = adsObject.admobStatic;
        AdConstants.admobRewarded = adsObject.admobRewarded;
        AdConstants.admobVideo = adsObject.admobVideo;

        AdConstants.chartboostAppID = adsObject.chartboostAppID;
        AdConstants.chartboostAppSignature = adsObject.chartboostSignatureKey;
        AdConstants.fbAppID = adsObject.fbAppID;
        AdConstants.fbBannerID = adsObject.fbBanner;
        AdConstants.fbStaticID = adsObject.fbStatic;
        AdConstants.fbVideoID = adsObject.fbVideo;
        AdConstants.fbRewardedID = adsObject.fbRewarded;

        AdConstants.unityAppID = adsObject.unity_app_id;
        // Unity and Tapjoy placement names are fixed here; the JSON's unity_skippable_video,
        // unity_rewarded_video and Tapjoy id fields are not read.
        AdConstants.unityVideoID = "video";

        AdConstants.unityRewardedVideoID = "rewardedVideo";

        AdConstants.TapJoyAppID = adsObject.TapJoyAppID;
        AdConstants.TapJoyInterstitial_id = "video";
        AdConstants.TapJoyRewarded_id = "rewardedVideo";

        GenericSingletonClass<AnalyticsManager>.Instance.AdsLoadStatus(string.Empty+adstate);
    }

    #endregion
}


/// <summary>
/// Field names must match the JSON keys exactly, and every value is a string that is parsed later.
/// With these values every game over runs "3+2": the Chartboost interstitial, then the AdMob static
/// ad. "0" entries show nothing.
/// </summary>
[Serializable]
public class Ads
{
    public string appLink = "com.example.game";
    public string accountLink = "https://play.google.com/store/apps/developer?id=Example+Studio";
    public string promotedAppLink = "https://play.google.com/store/apps/details?id=com.example.game";

    public string Extras_key = "(0_off) (1_fb^s) (2_fb^v) (3_uni^v) (4_uni^r)";

    public string adAfterPlay = "1";
    public string TimetoDelayAdinSeconds = "105";
    public string shouldbanneradshowinmatch = "1";
	
	public string mainmenucount = "1";
	public string gameovercount = "1";
	public string pausemenucount = "1";
	public string onbecomeactivecount = "1";
	public string onplayingcount="1";
	
	   // joker keys
    public string admobAppID = "YOUR_APP_ID";
    public string admobBanner = "YOUR_BANNER_PLACEMENT_ID";
    public string admobStatic = "YOUR_STATIC_PLACEMENT_ID";
    public string admobVideo = "YOUR_VIDEO_PLACEMENT_ID";
    public string admobRewarded = "YOUR_VIDEO_PLACEMENT_ID";

    public string chartboostAppID = "YOUR_CHARTBOOST_APP_ID";
    public string chartboostSignatureKey = "YOUR_CHARTBOOST_SIGNATURE";

    public string fbAppID = "YOUR_APP_ID";
    public string fbBanner = "YOUR_BANNER_PLACEMENT_ID";
    public string fbStatic = "YOUR_STATIC_PLACEMENT_ID";
    public string fbVideo = "YOUR_VIDEO_PLACEMENT_ID";
    public string fbRewarded = "YOUR_VIDEO_PLACEMENT_ID";

    public string unity_app_id = "YOUR_UNITY_GAME_ID";
    public string unity_skippable_video = "video";
    public string unity_rewarded_video = "rewardedVideo";

    public string TapJoyAppID = "";
    public string TapJoyInterstitial_id = "";
    public string TapJoyRewarded_id = "";


    public string onBecomeActive = "1";
    public string onGameover = "3+2";
    public string onHalfSummaryMenu = "0";
    public string onMainMenu = "1";
    public string onPauseMenu = "0";
    public string onPlaying = "0";
    public string onRewarded = "4";
    public string onMoreGames = "0";
}

/// <summary>
/// Same-named key fields as in Ads, so the key part of the JSON maps onto this class too.
/// </summary>
[Serializable]
public class AdsKeys
{
    public string fbAppID = "YOUR_APP_ID";
    public string fbBanner = "YOUR_BANNER_PLACEMENT_ID";
    public string fbStatic = "YOUR_STATIC_PLACEMENT_ID";
    public string fbVideo = "YOUR_VIDEO_PLACEMENT_ID";
    public string fbRewarded = "YOUR_VIDEO_PLACEMENT_ID";

    public string unity_app_id = "YOUR_UNITY_GAME_ID";
    public string unity_skippable_video = "video";
    public string unity_rewarded_video = "rewardedVideo";
}

/// <summary>
/// Same-named priority fields as in Ads; each ad list is a '+'-separated code string.
/// </summary>
[Serializable]
public class AdsPriority
{
    public string onBecomeActive = "1";
    public string onGameover = "3+2";
    public string onHalfSummaryMenu = "1";
    public string onMainMenu = "1";
    public string onPauseMenu = "1";
    public string onPlaying = "363";
    public string onRewarded = "4";
    public string onMoreGames = "1";
}

/// <summary>
/// Same-named spec and count fields as in Ads, all held as strings.
/// </summary>
[Serializable]
public class AdsSpecs
{
    public string adAfterPlay = "1";
    public string TimetoDelayAdinSeconds = "105";
    public string shouldbanneradshowinmatch = "1";

	public string mainmenucount = "1";
	public string gameovercount = "1";
	public string pausemenucount = "1";
	public string onbecomeactivecount = "1";
	public string onplayingcount="1";
}
