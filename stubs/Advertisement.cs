// Stand-in for Unity Ads (UnityEngine.Advertisements), which can't run here: it never has an ad ready.
using System;

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		public static bool isInitialized { get; private set; }

		public static bool IsReady () {
			return false;
		}

		public static void Show () {
			Console.WriteLine ("video ad shown");
		}

		public static void Initialize (string gameId, bool testMode) {
			isInitialized = true;
		}
	}
}
