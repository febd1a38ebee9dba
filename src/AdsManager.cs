/*
 * Shows ads from two networks: AdMob banners and interstitials, and Unity Ads videos. Awake
 * publishes the component through the static instance, and Start initializes AdMob, shows the top
 * banner and keeps the object across scene loads. ShowPlacementAd picks a network from a shared
 * static counter, and rewarded video results come back through HandleShowResult.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using admob;

public class AdsManager: MonoBehaviour {
	public static AdsManager instance;

	static public string INTERSTITIAL_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_ID";
	static public string BANNER_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_ID";

	static public string Zone_ID = "rewardedVideo";
	static public string Default_Zone_ID = "video";
	/// <summary>
	/// Starts at 2, so the first ShowPlacementAd call goes to AdMob.
	/// </summary>
	static public int count = 2;
	public int rewardQty = 250;

	void  Awake (){
		instance = this;
	}

	void Start(){
		Admob ad = Admob.Instance();
		ad.initAdmob(BANNER_ID, INTERSTITIAL_ID);
		RequestBanner ();
		DontDestroyOnLoad (this);
	}

	public void RequestBanner ()
	{
		Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 0, "defaultBanner");
	}
	
	public void RequestInterstitial ()
	{	
		Admob ad = Admob.Instance();
		if(!ad.isInterstitialReady()){
			ad.loadInterstitial();
		}
	}

	public void ShowRewardedAdd()
	{		
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		if(Advertisement.IsReady(Zone_ID))
			Advertisement.Show(Zone_ID, options);
	}

	public bool isAdReady(){
		return Advertisement.IsReady(Zone_ID);
	}

	void HandleShowResult (ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			// Only a finished video reloads the GamePlay scene; skipped and failed videos are just
			// logged.
			Application.LoadLevel ("GamePlay");
			Debug.Log ("Video completed. User rewarded " + rewardQty + " credits.");
			break;
		case ShowResult.Skipped:
			Debug.LogWarning ("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("Video failed to show.");
			break;
		}
	}

	public void ShowPlacementAd ()
	{		
		Debug.Log ("Show Ad");
		// With count starting at 2, call 2 goes to AdMob and call 3 shows nothing. Call 4 shows a
		// Unity video, or goes to AdMob if that zone isn't ready. The cycle repeats every four
		// calls.
		if (count %4 == 0 && Advertisement.IsReady (Default_Zone_ID)) {
			Advertisement.Show (Default_Zone_ID);
		}
		else if(count %2 == 0){
			showAdmob();
		}
		count++;
	}


	public void showExpressiveAds(){

	}

	public void removeNativeAd(){}

	private void showAdmob(){
		Admob ad = Admob.Instance();
		if(ad.isInterstitialReady()){
			ad.showInterstitial();
		}
		else {
			// When no interstitial is loaded yet, nothing is shown and a load starts for a later
			// call.
			ad.loadInterstitial();
		}
	}
}
