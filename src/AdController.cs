using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

/*
 * This class is used for integrating ADs.
 * We are integrating Admob, Chartboost and AppLovin.
 * 
 * AdController Usage Guide
 * a.) Fullscreen Ad.
 * b.) Rewarded Video Ad.
 * c.) Banner Ad.
*/

public class AdController : MonoBehaviour {
	/***********************************************************************************
	*********** Variables and properties.
	***********************************************************************************/
	public Text logText;

#region Admob
	// Admob Ad Unit IDs
	private const string Admob_iOS_Banner_ID = "YOUR_ADMOB_IOS_BANNER_ID";
	private const string Admob_iOS_Interstitial_ID = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";

	private const string Admob_Android_Banner_ID = "YOUR_ADMOB_ANDROID_BANNER_ID";
	private const string Admob_Android_Interstitial_ID = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";

	private const AdPosition bannerPosition = AdPosition.Bottom;
	// Admob Ads
	private InterstitialAd admobInterstitialAd;
	private BannerView admobBannerView;
	private bool canShowBanner = false;
#endregion // Admob

#region AppLovin
	private string AppLovin_SDK_KEY = "YOUR_APPLOVIN_SDK_KEY";
#endregion // AppLovin

	private static AdController sharedInstance = null;
	public bool InternalLoggingEnabled = true;
	public bool ExternalLoggingEnabled = true;
	private const string App_Launches = "PREFS_App_Launches";
	public bool isAdsEnabled = true; // Whether ADs will show in app.

	/// <summary>
	/// This event is fired by Rewarded Video Ads.
	/// The status tells the result and the message names the ad network it came from.
	/// </summary>
	public static event Action<AdStatus, string> onRewardedVideoAd;

	// Local Ad State
	private float time = 0.0f;
	private float showAdAt = 150f;

#region Init and Destroy methods.
	/***********************************************************************************
	*********** Init and Destroy methods.
	***********************************************************************************/
	void Awake () {
		if (sharedInstance != null) {
			Destroy (gameObject);
			return;
		}
		sharedInstance = this;
		DontDestroyOnLoad (gameObject);
	}

	void Start () {
		if (!AdController.isEditor ()) {
			AppLovin.SetSdkKey(AppLovin_SDK_KEY);
			AppLovin.InitializeSdk();
			// Set the listener so we can know when our interstitial ads are loaded so we can display them.
			AppLovin.SetUnityAdListener(gameObject.name);

			Invoke ("CacheInterstitials", 2f);
			Invoke ("CacheRewardedVideos", 2f);

			int launches = PlayerPrefs.GetInt (App_Launches, 0);
			if (launches > 2) {
				Invoke ("ShowBestFullscreenAd", 4f);
			} else {
				launches++;
				PlayerPrefs.SetInt (App_Launches, launches);
			}
		}
		Chartboost.setShouldDisplayLoadingViewForMoreApps (true);
	}

	void OnEnable () {
		// Listen to all impression-related events
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
		Chartboost.didCacheMoreApps += didCacheMoreApps;
		Chartboost.didCloseMoreApps += didCloseMoreApps;
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
	}

	void OnDisable () {
		// Remove event handlers
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
		Chartboost.didCacheMoreApps -= didCacheMoreApps;
		Chartboost.didCloseMoreApps -= didCloseMoreApps;
		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
	}

	void OnDestroy () {
		if (admobInterstitialAd != null) {
			admobInterstitialAd.Destroy();
		}
		if (admobBannerView != null) {
			admobBannerView.Destroy();
		}
	}
#endregion // Init and Destroy.

	void Update () {
		if (time > showAdAt) {
			time = 0;
			ShowBestFullscreenAd ();
		} else {
			time += Time.deltaTime;
		}
	}

	public static AdController SharedInstance(){
		return sharedInstance;
	}

#region Private Helper methods.
	/***********************************************************************************
	*********** Private Helper methods.
	***********************************************************************************/
	public static bool isEditor(){
		return Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor
			|| Application.platform == RuntimePlatform.LinuxEditor;
	}

#region Callbacks from ad SDKs.
	private void didDisplayInterstitial(CBLocation location) { AddLog("CB didDisplayInterstitial: " + location); }
	private void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) { AddLog("CB didFailToLoadInterstitial: " + error + " at location " + location); }
	private void didCacheInterstitial(CBLocation location) { AddLog("CB didCacheInterstitial: " + location); }

	/* More Apps */
	private void didFailToLoadMoreApps(CBLocation location, CBImpressionError error) { AddLog("CB didFailToLoadMoreApps: " + error + " at location: " + location); }
	private void didCloseMoreApps(CBLocation location) { 
		AddLog("CB didCloseMoreApps at location: " + location);
		ShowMoreAppsCloseAd ();
	}
	private void didCacheMoreApps(CBLocation location) { AddLog("CB didCacheMoreApps at location: " + location); }

	/* Rewarded Video */
	private void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error) { AddLog("CB didFailToLoadRewardedVideo: " + error + " at location " + location); }
	private void didCacheRewardedVideo(CBLocation location) { AddLog("CB didCacheRewardedVideo: " + location); }
	private void didCompleteRewardedVideo(CBLocation location, int reward) { 
		AddLog("CB didCompleteRewardedVideo: reward " + reward + " at location " + location);
		if (onRewardedVideoAd != null)
			onRewardedVideoAd (AdStatus.Completed, "CB Rewarded Video Ad was successfully Completed.");
	}
#endregion

	private void onAppLovinEventReceived (string ev) {
		if (ev.Contains("DISPLAYEDINTER")) {
			// An ad was shown.
			AddLog("AppLovin Shown");
		} else if (ev.Contains("HIDDENINTER")) {
			// An ad was closed, preload the next one.
			AppLovin.PreloadInterstitial ();
		} else if (ev.Contains("LOADEDINTER")) {
			// An interstitial ad was successfully loaded and able to be displayed.
			AddLog("AppLovin interstitial ad was successfully loaded");
		} else if (string.Equals(ev, "LOADINTERFAILED")) {
			// An interstitial ad failed to load.
			AddLog("AppLovin interstitial ad failed to load.");
		}
		if (ev.Contains ("REWARDAPPROVEDINFO")) {
			// An incentivized ad (rewarded video) ad was successfully displayed and the user should receive the reward.
			AddLog ("AppLovin didCompleteRewardedVideo");
			if (onRewardedVideoAd != null)
				onRewardedVideoAd (AdStatus.Completed, "AppLovin Rewarded Video Ad was successfully Completed.");
		} else if (ev.Contains ("LOADEDREWARDED")) {
			// An incentivized ad is available for display.
			AddLog ("AppLovin didCacheRewardedVideo: ");
		} else if (ev.Contains ("LOADREWARDEDFAILED")) {
			// An incentivized ad failed to preload.
			AddLog ("AppLovin didFailToLoadRewardedVideo");
		} else if (ev.Contains ("HIDDENREWARDED")) {
			// An incentivized ad (rewarded video) ad was closed, load the next one.
			AppLovin.LoadRewardedInterstitial ();
		}
	}

	private void AddLog(string text) {
		if (logText != null)
			logText.text += text + "\n";
		if (InternalLoggingEnabled)
			Debug.Log (text);
	}
#endregion

#region Common interface methods.
	/***********************************************************************************
	*********** Common interface methods.
	***********************************************************************************/

	public void CacheInterstitials(){
		// Start Chartboost Cache
		if (!AdController.isEditor ()) {
			if (!Chartboost.hasMoreApps (CBLocation.Default))
				Chartboost.cacheMoreApps (CBLocation.Default);
			if (!Chartboost.hasInterstitial (CBLocation.Default))
				Chartboost.cacheInterstitial (CBLocation.Default);
			// Start AppLovin Cache.
			// Preload the app lovin interstitial.
			if (!AppLovin.HasPreloadedInterstitial())
				AppLovin.PreloadInterstitial();
			Chartboost.setShouldDisplayLoadingViewForMoreApps (true);

			// Start Admob Cache
			if(admobInterstitialAd == null || !admobInterstitialAd.IsLoaded())
				RequestAdmobInterstitial ();
		}
	}

	public void CacheRewardedVideos(){
		// Start Chartboost Cache for Rewarded Video
		if (!AdController.isEditor ()) {
			if (!Chartboost.hasRewardedVideo (CBLocation.Default))
				Chartboost.cacheRewardedVideo (CBLocation.Default);
			// Start AppLovin Cache for Rewarded Video.
			if (!AppLovin.IsIncentInterstitialReady ())
				AppLovin.LoadRewardedInterstitial ();
		}
	}

	public void ShowBestFullscreenAd(){
		if (isAdsEnabled && !AdController.isEditor ()) {
			bool isAdDisplayed = false;
			int adsToShow = UnityEngine.Random.Range (0, 4);
			adsToShow = UnityEngine.Random.Range (0, 3);
			if (adsToShow == 0 || adsToShow == 1) {
				isAdDisplayed = ShowAppLovinFullScreenAd () ||
				ShowAdmobFullscreenAd () ||
				ShowChartboostFullscreenAd ();
			} else if (adsToShow == 2) {
				isAdDisplayed = ShowAdmobFullscreenAd () ||
				ShowAppLovinFullScreenAd () ||
				ShowChartboostFullscreenAd();
			} else {
				isAdDisplayed = ShowChartboostFullscreenAd () ||
				ShowAppLovinFullScreenAd () ||
				ShowAdmobFullscreenAd ();
			}
		}
	}

	public bool ShowBestRewardedVideo(){
		if (AdController.isEditor ()) {
			if (onRewardedVideoAd != null)
				onRewardedVideoAd (AdStatus.Completed, "Unity Test");
			return true;
		} else {
			return ShowChartboostRewardedVideoAd ()
			|| ShowAppLovinRewardedVideoAd ();
		}
	}

	public void ShowMoreAppsCloseAd(){
		// Show admob interstitial, cb interstitial or applovin interstitial.
		bool isAdDisplayed = isAdsEnabled && (
			ShowAdmobFullscreenAd () ||
			ShowChartboostFullscreenAd () ||
			ShowAppLovinFullScreenAd ());
	}

	public bool ShowAdmobFullscreenAd(){
		if(admobInterstitialAd == null){
			RequestAdmobInterstitial ();
			return false;
		}else if (admobInterstitialAd.IsLoaded ()) {
			admobInterstitialAd.Show ();
			return true;
		} else {
			admobInterstitialAd.LoadAd (new AdRequest.Builder ().Build ());
			return false;
		}
	}

	public bool ShowChartboostFullscreenAd(){
		if (Chartboost.hasInterstitial (CBLocation.Default)) {
			Chartboost.showInterstitial (CBLocation.Default);
			return true;
		} else {
			Chartboost.cacheInterstitial (CBLocation.Default);
			return false;
		}
	}

	public bool ShowChartboostMoreApps(){
		if (Chartboost.hasMoreApps (CBLocation.Default)) {
			Chartboost.showMoreApps (CBLocation.Default);
			return true;
		} else {
			Chartboost.cacheMoreApps (CBLocation.Default);
			return false;
		}
	}

	public bool ShowAppLovinFullScreenAd(){
		if (AppLovin.HasPreloadedInterstitial()) {
			AppLovin.ShowInterstitial();
			return true;
		} else {
			AppLovin.PreloadInterstitial();
			return false;
		}
	}

	public bool ShowAppLovinRewardedVideoAd(){
		if (AppLovin.IsIncentInterstitialReady()) {
			AppLovin.ShowRewardedInterstitial ();
			return true;
		} else {
			AppLovin.LoadRewardedInterstitial ();
			return false;
		}
	}

	public bool isRewardedVideoAdAvailable(){
		return Chartboost.hasRewardedVideo (CBLocation.Default) ||
			AppLovin.IsIncentInterstitialReady ();
	}

	public bool ShowChartboostRewardedVideoAd(){
		if (Chartboost.hasRewardedVideo (CBLocation.Default)) {
			Chartboost.showRewardedVideo (CBLocation.Default);
			return true;
		} else {
			Chartboost.cacheRewardedVideo (CBLocation.Default);
			return false;
		}
	}

	public void ShowAdmobBanner(){
		canShowBanner = true;
		if (AdController.isEditor () || !isAdsEnabled) {

		} else {
			if (admobBannerView == null) {
				RequestBanner (bannerPosition);
			} else {
				// The banner already exists, just show it.
				admobBannerView.Show ();
			}
		}
	}

	public void HideAdmobBanner(){
		canShowBanner = false;

		if (AdController.isEditor ()) {

		} else {
			if(admobBannerView != null)
				admobBannerView.Hide ();
		}
	}
#endregion

#region Admob Callbacks.
	/***********************************************************************************
	*********** Admob Methods.
	***********************************************************************************/
	private void RequestBanner(AdPosition position)
	{
		string adUnitId = "unexpected_platform";

		if (Application.platform == RuntimePlatform.Android)
		{
			// Android device.
			adUnitId = Admob_Android_Banner_ID;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// iOS device.
			adUnitId = Admob_iOS_Banner_ID;
		}
		// Create a smart banner at the given position.
		admobBannerView = new BannerView(adUnitId, AdSize.SmartBanner, position);
		// Register for ad events.
		admobBannerView.AdLoaded += HandleBannerAdLoaded;
		admobBannerView.AdFailedToLoad += HandleBannerAdFailedToLoad;

		AdRequest request = new AdRequest.Builder()
			.Build();
		// Load a banner ad.
		admobBannerView.LoadAd(request);
	}

	public void HandleBannerAdLoaded (object sender, EventArgs args)
	{
		if (admobBannerView != null) {
			if (canShowBanner) {
				admobBannerView.Show ();
			} else {
				admobBannerView.Hide ();
			}
		}
		AddLog("Admob Banner HandleAdLoaded event received.");
	}

	public void HandleBannerAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		AddLog("Admob Banner Failed to load: " + args.Message);
		// Handle the ad failed to load event.
	}

	// Creates a new ad request.
	private void RequestAdmobInterstitial()
	{
		string adUnitId = "unexpected_platform";

		if (Application.platform == RuntimePlatform.Android)
		{
			// Android device.
			adUnitId = Admob_Android_Interstitial_ID;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// iOS device.
			adUnitId = Admob_iOS_Interstitial_ID;
		}

		// Initialize an InterstitialAd.
		admobInterstitialAd = new InterstitialAd(adUnitId);

		// Called when an ad request has successfully loaded.
		admobInterstitialAd.AdLoaded += HandleInterstitialAdLoaded;
		// Called when an ad request failed to load.
		admobInterstitialAd.AdFailedToLoad += HandleInterstitialAdFailedToLoad;

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder()
			.Build();
		// Load the interstitial with the request.
		admobInterstitialAd.LoadAd(request);
	}

	public void HandleInterstitialAdLoaded (object sender, EventArgs args)
	{
		AddLog("Admob Interstitial HandleAdLoaded event received.");
	}

	public void HandleInterstitialAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		AddLog("Admob Interstitial Failed to load: " + args.Message);
		// Handle the ad failed to load event.
	}
#endregion

}
