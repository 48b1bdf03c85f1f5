// Stand-in for Unity Ads (UnityEngine.Advertisements): a shown ad plays for one frame and reports HostResult.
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
		// Host settings: whether an ad is ready, and how a shown ad ends.
		public static bool HostReady = true;
		public static ShowResult HostResult = ShowResult.Finished;

		public static bool IsReady(string placementId) { return HostReady; }

		// Like the real SDK, the result comes later (the next frame), not inside Show.
		public static void Show(string placementId, ShowOptions options)
		{
			AdPlayback.Later(() => { if (options.resultCallback != null) options.resultCallback(HostResult); });
		}
	}

	// The ad "playing": a hidden object that runs the ending on its first update, then goes.
	internal class AdPlayback : MonoBehaviour
	{
		Action end;

		internal static void Later(Action end)
		{
			new GameObject("AdPlayback").AddComponent<AdPlayback>().end = end;
		}

		void Update()
		{
			Destroy(gameObject);
			end();
		}
	}
}
