/*
 * Wraps the TGSDK ad library. Awake initializes it, registers every callback through PreloadAd and
 * starts a preload; Update then makes one show attempt each time the static flag on is set.
 * Callbacks only pass text to Log, which is empty, except a successful reward, which calls
 * Game.Game_AdsGetReWard. A shown ad sets Game.Stop, while PreloadAd clears it along with
 * UI_button_ads.on.
 */
using Together;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class TGSDK_obj : MonoBehaviour
{

	/// <summary>
	/// Update polls this request flag and clears it before showing, so setting it once gives
	/// exactly one attempt.
	/// </summary>
	public static bool on = false;

	string username;
	// Use this for initialization
	void Start()
	{
		UnityAdsExample.ToTap = true;
	}

	// Update is called once per frame
	void Update()
	{
  
		if (on == true) {
			on = false;
			ShowAd ();
			// When Player.Name equals this exact string, the library's test view opens after the
			// show attempt.
			if (Player.Name == "作弊者模式") {
				ShowTestView ();
			}
		}
	}

	private void Awake()
	{
		TGSDK.SetDebugModel (true);
        // This is assigned before Initialize is called, so the finish callback is already
        // registered when initialization reports back.
        TGSDK.SDKInitFinishedCallback = (string msg) =>
        {
            Log("TGSDK finished : " + msg);
        };
		TGSDK.Initialize ("YOUR_TGSDK_APP_ID");
		// username holds the ad scene ID that ShowAd and ShowTestView pass to the library; it is
		// not a player name.
		username = "YOUR_AD_SCENE_ID";
        UnityEngine.Debug.Log("执行");
		PreloadAd ();
	}

	public void Log (string message)
	{
	}

    public void PreloadAd()
    {
        UnityEngine.Debug.Log("回调中");
        TGSDK.PreloadAdSuccessCallback = (string msg) =>
        {
            Log("PreloadAdSuccessCallback : " + msg);
            // The success message is split on commas into scene IDs, and four parameters are read
            // for each one with fixed fallback values; all results go only to Log.
            string[] scenes = Regex.Split(msg, ",", RegexOptions.IgnoreCase);
            foreach (string scene in scenes)
            {
                Log(string.Format("TGSDK Scene [{0}] Parameter [intParam] = {1}", scene, TGSDK.GetIntParameterFromAdScene(scene, "intParam", -44)));
                Log(string.Format("TGSDK Scene [{0}] Parameter [floatParam] = {1}", scene, TGSDK.GetFloatParameterFromAdScene(scene, "floatParam", -44.44f)));
                Log(string.Format("TGSDK Scene [{0}] Parameter [stringParam] = {1}", scene, TGSDK.GetStringParameterFromAdScene(scene, "stringParam", "NONE")));
                Log(string.Format("TGSDK Scene [{0}] Parameter [imageParam] = {1}", scene, TGSDK.GetStringParameterFromAdScene(scene, "imageParam", string.Empty)));
            }
        };
        TGSDK.PreloadAdFailedCallback = (string msg) =>
        {
            Log("PreloadAdFailedCallback : " + msg);
        };
        TGSDK.CPAdLoadedCallback = (string msg) =>
        {
            Log("CPAdLoadedCallback : " + msg);
        };
        TGSDK.VideoAdLoadedCallback = (string msg) =>
        {
            Log("VideoAdLoadedCallback : " + msg);
        };
        TGSDK.AdShowSuccessCallback = (string msg) =>
        {
            Log("AdShowSuccessCallback : " + msg);
        };
        TGSDK.AdShowFailedCallback = (string msg) =>
        {
            Log("AdShowFailedCallback : " + msg);
        };
        TGSDK.AdCompleteCallback = (string msg) =>
        {
            Log("AdCompleteCallback : " + msg);
           
        };
        TGSDK.AdCloseCallback = (string msg) =>
        {
            Log("AdCloseCallback : " + msg);
        };
        TGSDK.AdClickCallback = (string msg) =>
        {
            Log("AdClickCallback : " + msg);
        };
        TGSDK.AdRewardSuccessCallback = (string msg) =>
        {
            Log("AdRewardSuccessCallback : " + msg);
            // This is the only callback with a game effect: the reward is granted here, not on
            // complete or close.
            Game.Game_AdsGetReWard();
        };
        TGSDK.AdRewardFailedCallback = (string msg) =>
        {
            Log("AdRewardFailedCallback : " + msg);
        };
        TGSDK.PreloadAd();
        // These run right after the preload request, leaving the game unpaused and the ad button
        // flag cleared.
        Game.Stop = false;
        UI_button_ads.on = false;
    }

    public void ShowAd()
    {

        string scene = username;
        // If the scene can't show an ad, only a log call happens and Game.Stop is left unchanged.
        if (TGSDK.CouldShowAd(scene))
        {
            
            // show cp
            
                string cpImagePath = TGSDK.GetCPImagePath(scene);
                // A non-null CP image path makes the CP view show and its close get reported at
                // once, before the video ad is requested.
                if (cpImagePath != null)
                {
                    Log("cpImagePath : " + cpImagePath);
                    TGSDK.ShowCPView(scene);
                    TGSDK.ReportCPClose(scene);
                }
            
            // show video

            TGSDK.ShowAd(scene);
            
			// The game is paused only on this branch; none of the complete or close callbacks here
			// change Game.Stop.
			Game.Stop = true;
        }
        else
        {
            Log("Scene " + scene + " could not to show");

        }
	UnityEngine.Debug.Log("请求中");


    }

    public void ShowTestView()
    {
        string scene = username;
        TGSDK.ShowTestView(scene);
    }
}
