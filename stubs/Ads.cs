// Stand-ins for the ad networks' plugins (AdMob, Heyzap, StartApp, Unity Ads): plain stand-ins, nothing
// leaves the machine. Each keeps what is on screen or was shown, where the example and the tests read it.
using System.Collections.Generic;

namespace admob
{
	public class Admob
	{
		static Admob one;
		public readonly List<string> banners = new List<string>();
		public bool interstitialReady;
		public int interstitialsShown;

		public static Admob Instance() => one ??= new Admob();

		public void initAdmob(string bannerID, string fullID) { }
		public void loadInterstitial() => interstitialReady = true;
		public bool isInterstitialReady() => interstitialReady;

		public void showInterstitial()
		{
			if (interstitialReady) interstitialsShown++;
			interstitialReady = false;
		}

		public void showBannerRelative(AdSize size, int position, int marginY, string instanceName) => Show(instanceName);
		public void showNativeBannerRelative(AdSize size, int position, int marginY, string nativeBannerID, string instanceName) => Show(instanceName);
		public void removeBanner(string instanceName) => banners.Remove(instanceName);
		public void removeNativeBanner(string instanceName) => banners.Remove(instanceName);

		void Show(string instanceName)
		{
			if (!banners.Contains(instanceName)) banners.Add(instanceName);
		}
	}

	public class AdSize
	{
		public readonly int width, height;
		public AdSize(int width, int height) { this.width = width; this.height = height; }
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize SmartBanner = new AdSize(-1, -2);
		public static readonly AdSize MediumRectangle = new AdSize(300, 250);
	}

	public static class AdPosition
	{
		public const int TOP_LEFT = 1, TOP_RIGHT = 3, BOTTOM_LEFT = 7, BOTTOM_CENTER = 8;
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		public static void Start(string publisherID, int options) { }
	}

	public static class HZInterstitialAd
	{
		public static bool available;
		public static int shown;

		public static void Fetch() => available = true;
		public static bool IsAvailable() => available;

		public static void Show()
		{
			if (available) shown++;
			available = false;
		}
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static int adsShown, splashesShown;

		public static void init() { }
		public static void loadAd() { }
		public static void showAd() => adsShown++;
		public static void showSplash() => splashesShown++;
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool ready;
		public static int shown;

		/// <summary>
		/// In this stub an ad is ready as soon as Initialize is called; in Unity Ads, IsReady turns
		/// true only after the SDK has initialized and fetched an ad.
		/// </summary>
		public static void Initialize(string gameId) => ready = true;
		public static bool IsReady() => ready;

		public static void Show()
		{
			if (ready) shown++;
			ready = false;
		}
	}
}
