/*
 * Shared static state for the ad system: network keys, per-state ad code lists and display counts
 * filled in by the loaders, plus the counters and flags that AdController reads and changes.
 * PlayerPrefs-backed switches cover consent, dialogs and ads. Every field is static, so values
 * last for the whole session and any script can change them.
 */
using UnityEngine;

public class AdConstants {

	public static int[] localAdShow = {1,1,1};

	public static int crossbannertimefromxml=10;
	public static string[] crossPromoArray={"","","",""};
	public static string[] crosspromogamenamesArray={"","","",""};

	public static string fbAppID=""; 
	public static string fbBannerID=""; 
	public static string fbStaticID=""; 
	public static string fbVideoID=""; 
	public static string fbRewardedID=""; 

	public static string admobAppID="YOUR_APP_ID"; 
	public static string admobBanner="YOUR_BANNER_PLACEMENT_ID"; 
	public static string admobStatic="YOUR_STATIC_PLACEMENT_ID"; 
	public static string admobVideo="YOUR_VIDEO_PLACEMENT_ID"; 
	public static string admobRewarded="YOUR_VIDEO_PLACEMENT_ID"; 

	public static string unityAppID="";
	public static string unityVideoID="";
	public static string unityRewardedVideoID="";

	public static string TapJoyAppID="";
	public static string TapJoyInterstitial_id="";
	public static string TapJoyRewarded_id="";

	public static string chartboostAppID="";
	public static string chartboostAppSignature="";

	public static int testCoins=10;
	public static int adGlobalPriority=0;
	public static string packageName = "";
	public static int adAfterPlay=0;

	/// <summary>
	/// Running tallies per state, raised by AdController.ChangeState. An ad shows whenever a tally
	/// is a multiple of the matching count below. For example, gameovercount 3 shows an ad on the
	/// 3rd, 6th and 9th game over.
	/// </summary>
	public static int mainmenucount_local=0;
	public static int gameovercount_local=0;
	public static int pausemenucount_local=0;
	public static int onbecomeactivecount_local=0;
	public static int onplayingcount_local=0;

			/// <summary>
			/// Every-Nth counts taken from the loaded data. Zero or below makes ChangeState return
			/// without an ad for that state.
			/// </summary>
			public static int mainmenucount=0;
			public static int gameovercount=0;
			public static int pausemenucount=0;
			public static int onbecomeactivecount=0;
			public static int onplayingcount=0;
			public static float timeToDelayAds=15;


	public static int timeWhenLastAdShowed=0;

	public static int moreGamesPreferenceItem=0;
	public static string promotedGameLink="";
	public static string developerAccountLink="";

	public static bool isfirstTime=true;
	public static bool userConsent=false;

	/// <summary>
	/// Callers set this before ChangeState; it selects which code list and counter apply.
	/// </summary>
	public static States currentState;
	public static int adPriorityNumber;
	/// <summary>
	/// Keeps DecideandCallAd working through its code list; ad code 20 clears it to stop the list
	/// early.
	/// </summary>
	public static bool showAd=false;
	public static bool isRewardedAd=false;
	public static bool sawRewardedAd=false;
	public static bool shouldBannerAdDisplay=false;

	public enum States{
		OnGameOver,
		OnPlaying,
		OnBecomeActive,
		OnPause,
		OnMainMenu,
		OnMoreGames,
		OnHalfSummaryMenu,
		Default,
		OnRewarded
	}


	// get values from  xml/json
	public static string onBecomeActiveValues = "";
	/// <summary>
	/// Each holds ad codes joined by '+', such as "3+2", which DecideandCallAd splits and shows in
	/// order.
	/// </summary>
	public static string onMainMenuValues="";
	public static string onPlayingValues="";
	public static string onPauseValues = "";
	public static string onHalfSummaryMenuValues = "";
	public static string onGameoverValues = "";
	public static string onRewardedValues = "";
	public static string onMoreGamesValues = "";
	public static int onGameoverIsGlobalPriorityOn=0;

	public static int shouldBannerShowInMatch=0;
	/// <summary>
	/// Missing keys read as 1, so consent, policy dialogs, the coins dialog and ads all count as on
	/// until a 0 is stored.
	/// </summary>
	public static bool userConsentFunc(){
		return PlayerPrefs.GetInt("userConsent", 1)==1 ? true : false;
	}



	public static bool shoudDisplayPolicies(){
		return PlayerPrefs.GetInt("Privacy_Policy", 1)==1 ? true : false;
	}

	public static bool shoudDisplayRewardedCoinsDialog(){
		return PlayerPrefs.GetInt("Rewarded_CoinsDialog", 1)==1 ? true : false;
	
	}

public static bool shoudDisplayAds(){
		return PlayerPrefs.GetInt("ADS_KEY", 1)==1 ? true : false;
	
	}

/// <summary>
/// Saving at once keeps the choice across restarts. Afterwards ChangeState shows no ads except in
/// the OnRewarded and OnMoreGames states.
/// </summary>
public static void disableAds(){
	PlayerPrefs.SetInt("ADS_KEY",0);
	PlayerPrefs.Save();
}
}
