// Plain stand-ins for the three ad networks (Google Mobile Ads, Chartboost, AppLovin) with no ads:
// the phone has no ad network here. Every load or cache request answers with the network's own
// failure callback, and every has, is-ready and IsLoaded answers false, so nothing is ever shown and
// no rewarded video ever completes. Only the members the scripts call.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			// The real SDK loads in the background and raises AdLoaded or AdFailedToLoad later,
			// but this stub raises AdFailedToLoad at once, inside LoadAd, and never raises
			// AdLoaded.
			AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill: no ad network on this phone" });
		}

		public bool IsLoaded() { return false; }

		public void Show() { }

		public void Destroy() { }
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request)
		{
			AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill: no ad network on this phone" });
		}

		/// <summary>There is no banner to show; the request is printed.</summary>
		public void Show() { Console.WriteLine("[ad] banner shown (empty)"); }

		public void Hide() { Console.WriteLine("[ad] banner hidden"); }

		public void Destroy() { }
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		readonly string name;

		CBLocation(string name) { this.name = name; }

		public static readonly CBLocation Default = new CBLocation("Default");

		public override string ToString() { return name; }
	}

	public enum CBImpressionError { NoAdFound }

	public static class Chartboost
	{
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadMoreApps;
		public static event Action<CBLocation> didCacheMoreApps;
		public static event Action<CBLocation> didCloseMoreApps;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void setShouldDisplayLoadingViewForMoreApps(bool shouldDisplay) { }

		public static bool hasInterstitial(CBLocation location) { return false; }
		public static bool hasMoreApps(CBLocation location) { return false; }
		public static bool hasRewardedVideo(CBLocation location) { return false; }

		public static void cacheInterstitial(CBLocation location) { didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound); }
		public static void cacheMoreApps(CBLocation location) { didFailToLoadMoreApps?.Invoke(location, CBImpressionError.NoAdFound); }
		public static void cacheRewardedVideo(CBLocation location) { didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound); }

		/// <summary>
		/// Chartboost displays the interstitial at this location, but this stub only repeats the
		/// cache request, so didFailToLoadInterstitial fires and nothing shows; the two show
		/// methods below do the same for their own kinds.
		/// </summary>
		public static void showInterstitial(CBLocation location) { cacheInterstitial(location); }
		public static void showMoreApps(CBLocation location) { cacheMoreApps(location); }
		public static void showRewardedVideo(CBLocation location) { cacheRewardedVideo(location); }
	}
}

public static class AppLovin
{
	static string listener;

	public static void SetSdkKey(string key) { }

	public static void InitializeSdk() { }

	/// <summary>Events go, by SendMessage("onAppLovinEventReceived"), to the object of this name.</summary>
	public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }

	static void Send(string ev)
	{
		GameObject target = listener == null ? null : GameObject.Find(listener);
		if (target != null)
			target.SendMessage("onAppLovinEventReceived", ev);
	}

	public static bool HasPreloadedInterstitial() { return false; }

	public static void PreloadInterstitial() { Send("LOADINTERFAILED"); }

	/// <summary>
	/// AppLovin shows the interstitial here, but this stub only preloads again, so the listener
	/// gets the load-failure message instead.
	/// </summary>
	public static void ShowInterstitial() { PreloadInterstitial(); }

	public static bool IsIncentInterstitialReady() { return false; }

	public static void LoadRewardedInterstitial() { Send("LOADREWARDEDFAILED"); }

	public static void ShowRewardedInterstitial() { LoadRewardedInterstitial(); }
}
