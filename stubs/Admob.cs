// Stand-in for the AdMob plugin, which no registry serves. There is no ad network here: it prints what
// it would show, and an interstitial load completes at once.
using System;

namespace admob {
	public enum AdSize { Banner }
	public enum AdPosition { TOP_CENTER }

	public class Admob {
		static Admob instance;
		bool interstitialLoaded;

		public static Admob Instance () => instance ??= new Admob ();

		public void initAdmob (string bannerId, string interstitialId) => Console.WriteLine ($"AdMob: init {bannerId} {interstitialId}");

		public void showBannerRelative (AdSize size, AdPosition position, int marginY, string instanceName) =>
			Console.WriteLine ($"AdMob: banner {size} at {position}");

		public bool isInterstitialReady () => interstitialLoaded;

		public void loadInterstitial () {
			Console.WriteLine ("AdMob: interstitial loaded");
			interstitialLoaded = true;
		}

		public void showInterstitial () {
			Console.WriteLine ("AdMob: interstitial shown");
			interstitialLoaded = false;
		}
	}
}
