// Stand-in for the Unity Ads SDK, which no registry serves. There is no ad network here: a shown video
// prints a line and finishes at once. Whether a video is ready is the static field ready.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool ready = true;

		public static bool IsReady (string zone) => ready;

		public static void Show (string zone, ShowOptions options = null) {
			Console.WriteLine ("Unity Ads: video " + zone);
			options?.resultCallback?.Invoke (ShowResult.Finished);
		}
	}
}
