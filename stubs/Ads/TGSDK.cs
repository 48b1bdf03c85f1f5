// Stand-in for the Together ad SDK (Together.TGSDK): preloading succeeds and a shown ad completes with a reward
// (the host setting HostRewarded = false makes it end unrewarded).
using System;
using UnityEngine.Advertisements;

namespace Together
{
	public static class TGSDK
	{
		public static bool HostReady = true;
		public static bool HostRewarded = true;

		public static Action<string> SDKInitFinishedCallback, PreloadAdSuccessCallback, PreloadAdFailedCallback,
			CPAdLoadedCallback, VideoAdLoadedCallback, AdShowSuccessCallback, AdShowFailedCallback, AdCompleteCallback,
			AdCloseCallback, AdClickCallback, AdRewardSuccessCallback, AdRewardFailedCallback;

		static bool preloaded;

		static void Call(Action<string> callback, string msg) { if (callback != null) callback(msg); }

		public static void SetDebugModel(bool debug) { }

		public static void Initialize(string appId) { Call(SDKInitFinishedCallback, appId); }

		// No ad scenes are configured here, so the success message lists none.
		public static void PreloadAd()
		{
			preloaded = true;
			Call(PreloadAdSuccessCallback, string.Empty);
			Call(VideoAdLoadedCallback, string.Empty);
		}

		public static bool CouldShowAd(string scene) { return preloaded && HostReady; }

		// Scene parameters: none are set, so the defaults come back.
		public static int GetIntParameterFromAdScene(string scene, string key, int def) { return def; }
		public static float GetFloatParameterFromAdScene(string scene, string key, float def) { return def; }
		public static string GetStringParameterFromAdScene(string scene, string key, string def) { return def; }

		// No cross-promotion image, so the CP view is never shown.
		public static string GetCPImagePath(string scene) { return null; }
		public static void ShowCPView(string scene) { }
		public static void ReportCPClose(string scene) { }

		// The video plays for one frame; the callbacks come after ShowAd has returned.
		public static void ShowAd(string scene)
		{
			AdPlayback.Later(() =>
			{
				Call(AdShowSuccessCallback, scene);
				Call(AdCompleteCallback, scene);
				Call(HostRewarded ? AdRewardSuccessCallback : AdRewardFailedCallback, scene);
				Call(AdCloseCallback, scene);
			});
		}

		// The SDK's own debug screen; nothing to show here.
		public static void ShowTestView(string scene) { }
	}
}
