/*
 * Alternates between two ad sources whenever the static on flag is raised. With Temp_Ads at 0, it
 * shows a rewarded Unity Ads video if one is ready and pauses the game through Game.Stop. If ToTap
 * is set, the next request goes to TGSDK_obj instead and flips back to 0. HandleShowResult grants
 * the reward only for a finished video, and for every result it clears the flags and unpauses.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 广告
/// </summary>
public class UnityAdsExample : MonoBehaviour
{
    public static bool on = false;
    public static bool ToTap;
    int Temp_Ads = 0;//A是Unity广告，B是跳转点点

    void Update()
    {
        if (on && Temp_Ads == 0)
        {
            // Clearing on here stops the second branch from also running in this same frame.
            on = false;

            UI_All.Tip(UI_All.Color_White + "尝试获取广告资源A");

            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
                Debug.Log("出来");
                Game.Stop = true;
            }

            if (ToTap)
            {
                Temp_Ads = 1;
            }
        }

        if (on && Temp_Ads == 1)
        {
            on = false;

            UI_All.Tip(UI_All.Color_White + "尝试获取广告资源B");

            //跳转点点的
            TGSDK_obj.on = true;

            Temp_Ads = 0;
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                Game.Game_AdsGetReWard();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }

        on = false;
        Game.Stop = false;
        UI_button_ads.on = false;

    }
}
