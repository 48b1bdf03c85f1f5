/*
 * Update clears the flag before setting UnityAdsExample.on, so each set makes exactly one request.
 */
using UnityEngine;

//看广告领奖励：UI_2Jdk_AboutApp的按钮设on，这里向UnityAdsExample请求一次激励广告（一次点击一次请求）
public class UI_button_ads : MonoBehaviour {

	public static bool on = false;

	void Start () {
		on = false;
	}

	void Update () {
		if (on) {
			on = false;
			UnityAdsExample.on = true;
		}
	}
}
