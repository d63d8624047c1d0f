// Stand-in for the Unity Ads SDK (an ad service, not rebuilt here): Show only marks the video ad
// as shown, where the host can read it.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		static string game;
		public static bool isShowing;   // read by the host
		public static void Initialize(string gameId) { game = gameId; }
		public static bool isReady() { return game != null; }
		public static void Show() { isShowing = true; }
		internal static void Reset() { game = null; isShowing = false; }
	}
}
