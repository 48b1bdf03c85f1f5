/*
 * Clicks flip one static flag that every instance copies to its panel each LateUpdate.
 */
using UnityEngine;

//三级界面的开关按钮：点一下开，再点一下关；换场景时关闭
public class UI_3Jdk_Tab_OffOn : MonoBehaviour {

	public static bool on = false;
	public GameObject Panel;

	void Start () {
		on = false;
	}

	void LateUpdate () {
		Panel.SetActive(on);
	}

	void OnClick () {
		on = !on;
	}
}
