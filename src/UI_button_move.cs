/*
 * Each click maps the pointer to world space with z set to 0; while a targeted skill waits it only
 * stores that point, otherwise lock mode spawns a marker there.
 */
using UnityEngine;

//覆盖战场的按钮：路易斯坦克的导弹轰炸等待指定位置时（TagSkill_on），点击战场记下点击处的世界坐标；
//锁定模式下点击战场则在该处放下锁定标记（Lock_tag），炮口转向该处
public class UI_button_move : MonoBehaviour {

	public static bool TagSkill_on = false;
	public static Vector3 TagSkill_v3;
	public GameObject Lock_tag_obj;

	void Start () {
		TagSkill_on = false;
		TagSkill_v3 = Game.Zero_V3;
	}

	void OnClick () {
		Vector3 v3 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (TagSkill_on) {
			TagSkill_v3 = new Vector3(v3.x, v3.y, 0);
		}
		else if (Player.Lock_Tag_UI_on) {
			Instantiate(Lock_tag_obj, new Vector3(v3.x, v3.y, 0), Quaternion.identity);
		}
	}
}
