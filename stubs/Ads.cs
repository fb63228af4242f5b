// Stand-ins for the ad services: Unity Ads (UnityEngine.Advertisements) and AdsHandler, the AdMob
// interstitial helper. No ad network is reached and nothing is shown: each says in the output
// where an ad would show. Unity Ads is ready only once Initialize has run.
using UnityEngine;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		internal static bool initialized;

		public static bool isSupported {
			get { return true; }
		}

		public static void Initialize (string gameId, bool testMode) {
			initialized = true;
		}

		public static bool IsReady () {
			return initialized;
		}

		public static void Show () {
			Engine.Report ("Unity Ads: an ad would show here");
		}
	}
}

public class AdsHandler {
	public static readonly AdsHandler Instance = new AdsHandler ();

	public void ShowAdmobInterstitial () {
		Engine.Report ("AdMob: an interstitial would show here");
	}
}
