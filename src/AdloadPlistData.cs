/*
 * Loads ad configuration from a property-list style XML file, downloaded or bundled, into
 * AdConstants. For a download, the finished request races a timeout, and the waitForInternet flag
 * lets only the first to finish call loadXML. loadXML identifies each dict by its first key and
 * hands its children to an Assign method. It then instantiates the AdController prefab and opens
 * at most one first-launch dialog. A stopwatch times the load from Start until the keys are
 * assigned.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

public class AdloadPlistData : MonoBehaviour {

      /// <summary>
      /// An async load reports 0.9 once loading is done while activation is held, so that is the
      /// point at which the scene is allowed to switch.
      /// </summary>
      const float LOAD_READY_PERCENTAGE = 0.9f;

    /// <summary>
    /// Seconds to wait for the download before the bundled file is used.
    /// </summary>
    public int timeToWieghtForLoading=5; 

    public TextAsset androidXmlDataFile;
    public TextAsset iosXmlDataFile;
    
    public string iosLinkXML;
    public string androidLinkXML;
    public bool isLocalXML;

    private WWW www ;
    private Stopwatch sw;

    AsyncOperation sceneAO;

    string adstate=string.Empty;

    private bool waitForInternet;

    [Header("Check Dialogs")]

    public bool showlanguageDialog;
    public GameObject languageDialog;

    public bool showprivacypolicyDialog;
    public GameObject privacypolicyDialog;

    public bool showrewardedCoinsDialog;
    public GameObject rewardedCoinsDialog;



    void Awake()
    {
        sw = new Stopwatch();
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        sw.Start();
        // Local mode passes an empty string, which loadXML treats as a request for the bundled
        // Android file.
        if (isLocalXML)
        {
            loadXML(string.Empty);
        }
        else
        {
            // The request starts as soon as the WWW is built, and checkInternetFile waits on that
            // same request.
            www = new WWW(androidLinkXML);
            StartCoroutine(GetServerXml());
            AdConstants.timeWhenLastAdShowed = ((int)Time.realtimeSinceStartup);
        }
    }

    IEnumerator GetServerXml()
    {
        waitForInternet = true;

        // A download that succeeds within the wait is parsed and clears the flag, so the timeout
        // check below does nothing. A failed one leaves the flag set, and the bundled file loads
        // after the wait. With a 5 s wait and a 7 s download, local data is used and the late
        // reply is ignored.
        StartCoroutine(checkInternetFile(delegate (bool isConnected)
        {
            if (isConnected)
            {
                if (waitForInternet)
                {
                    loadXML(www.text);
                    waitForInternet = false;
                }
            }
        }));

        yield return new WaitForSeconds(timeToWieghtForLoading);
        if (waitForInternet)
        {
            waitForInternet=false;
            loadXML(string.Empty);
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


    #region XML predata

    private void loadXML(string text)
    {

        XmlDocument xMLDoc = new XmlDocument();
        // With no resolver, external DTDs and entities are not fetched while parsing.
        xMLDoc.XmlResolver = null;
        if(text.Equals(string.Empty))
        {
            
            adstate="LOCAL";
                #region android
                xMLDoc.LoadXml(androidXmlDataFile.text);
                #endregion
        }
        else
        {
            xMLDoc.LoadXml(text);
            adstate="ONLINE";
        }
        
        
        // Each dict alternates key and value elements, so child[0] is its first key and names the
        // block, and values sit at odd indices. XmlDocument drops insignificant whitespace, so the
        // indices count elements only.
        XmlNodeList parent = xMLDoc.GetElementsByTagName("dict");
            for (int indexOne = 0; indexOne < parent.Count; indexOne++)
            {
                XmlNode MMA_Arbitrageur = parent[indexOne];
                XmlNodeList child = MMA_Arbitrageur.ChildNodes;



                if (child[0].InnerText == "appLink")
                {
                    AssignGameSpecs(child);
                }
                else if (child[0].InnerText == "onBecomeActive")
                {
                    AssignAdsPriority(child);
                }
                else if (child[0].InnerText == "fbAppID")
                {
                    AssignAdsKeys(child);
                }
                else if (child[0].InnerText == "adAfterPlay")
                {
                    AssignAdsSpecs(child);
                }
            }
       
        {
        // Created only after the values are assigned, so the controller starts with the configured
        // data.
        Instantiate(Resources.Load("AdController"));

        #region POP UPS

        // With policies off nothing is shown. Otherwise the first enabled flag, checked in the
        // order language, privacy, coins, decides; if none is enabled the language dialog opens.
        if (!AdConstants.shoudDisplayPolicies())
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
            languageDialog.SetActive(true);
        }
        #endregion

        }
    }

    /// <summary>
    /// Holds activation until the load reaches 0.9, then lets it complete, yielding once per frame
    /// until the operation is done.
    /// </summary>
    IEnumerator LoadingSceneRealProgress(string sceneName)
    {
        sceneAO = SceneManager.LoadSceneAsync(sceneName);
        sceneAO.allowSceneActivation = false;

        while (!sceneAO.isDone)
        {
            if (sceneAO.progress >= LOAD_READY_PERCENTAGE)
            {
                sceneAO.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    private void AssignGameSpecs(XmlNodeList values)
    {
        AdConstants.packageName = values[1].InnerText;
        AdConstants.developerAccountLink = values[3].InnerText;
        AdConstants.promotedGameLink = values[5].InnerText;
    }

    /// <summary>
    /// Reads every second child, so the file must list these keys in exactly this order. A
    /// non-numeric value makes int.Parse throw. Counts of zero or less switch that state's ads off
    /// in ChangeState.
    /// </summary>
    private void AssignAdsSpecs(XmlNodeList values)
    {
        AdConstants.adAfterPlay = int.Parse(values[1].InnerText);
        AdConstants.timeToDelayAds = int.Parse(values[3].InnerText);
        AdConstants.shouldBannerShowInMatch = int.Parse(values[5].InnerText);
        AdConstants.mainmenucount = int.Parse(values[7].InnerText);
        AdConstants.gameovercount = int.Parse(values[9].InnerText);
        AdConstants.pausemenucount = int.Parse(values[11].InnerText);
        AdConstants.onbecomeactivecount = int.Parse(values[13].InnerText);
        AdConstants.onplayingcount = int.Parse(values[15].InnerText);
    }

    private void AssignAdsPriority(XmlNodeList levelcontent)
    {
        AdConstants.onBecomeActiveValues = (levelcontent[1].InnerText);
        AdConstants.onGameoverValues = (levelcontent[3].InnerText);
        AdConstants.onHalfSummaryMenuValues = (levelcontent[5].InnerText);
        AdConstants.onMainMenuValues = (levelcontent[7].InnerText);
        AdConstants.onPauseValues = (levelcontent[9].InnerText);
        AdConstants.onPlayingValues = (levelcontent[11].InnerText);
        AdConstants.onRewardedValues = (levelcontent[13].InnerText);
        AdConstants.moreGamesPreferenceItem = int.Parse(levelcontent[15].InnerText);
    }

    private void AssignAdsKeys(XmlNodeList values)
    {
        AdConstants.fbAppID = (values[1].InnerText);
        AdConstants.fbBannerID = (values[3].InnerText);
        AdConstants.fbStaticID = (values[5].InnerText);
        AdConstants.fbVideoID = (values[7].InnerText);
        AdConstants.fbRewardedID = (values[9].InnerText);

        AdConstants.unityAppID = (values[11].InnerText);
        AdConstants.unityVideoID = (values[13].InnerText);
        AdConstants.unityRewardedVideoID = (values[15].InnerText);
        // The stopwatch stops here, so the logged time covers Start through parsing the key block,
        // including any download wait.
        sw.Stop();
        Debug.Log(string.Empty+adstate+" "+sw.ElapsedMilliseconds);
        GenericSingletonClass<AnalyticsManager>.Instance.AdsLoadStatus(string.Empty + adstate);
    }
    #endregion

}
