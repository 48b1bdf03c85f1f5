using UnityEngine;

//看广告领奖励：UI_2Jdk_AboutApp的按钮设on，这里向UnityAdsExample请求一次激励广告，广告结束后由广告方清除on
public class UI_button_ads : MonoBehaviour {

	public static bool on = false;
	private bool Asked;

	void Start () {
		on = false;
	}

	void Update () {
		if (on && !Asked) {
			Asked = true;
			UnityAdsExample.on = true;
		}
		if (!on) { Asked = false; }
	}
}
