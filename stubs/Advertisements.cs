// Stand-in for the Unity Ads service (UnityEngine.Advertisements). There is no ad network here:
// no placement is ready unless a test's own call to MakeReadyForTest says one is, and what the
// viewer will do with it.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static string readyPlacement;
		static ShowResult viewerAction;
		public static string initializedGameId;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string gameId, bool testMode) { initializedGameId = gameId; }

		public static bool IsReady() { return readyPlacement != null; }

		public static bool IsReady(string placementId) { return readyPlacement != null && readyPlacement == placementId; }

		public static void Show(string placementId) { Show(placementId, null); }

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = IsReady(placementId) ? viewerAction : ShowResult.Failed;
			readyPlacement = null;
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}

		/// <summary>Stand-in only, for tests: one placement becomes ready and is watched so.</summary>
		public static void MakeReadyForTest(string placementId, ShowResult whatTheViewerDoes)
		{
			readyPlacement = placementId;
			viewerAction = whatTheViewerDoes;
		}
	}
}
