/*
 * Sets the static flag on the first frame the UI is open with UI_Num 1; nothing in this class
 * clears it afterwards.
 */
using UnityEngine;

public class UI_2Jdk_Shop : MonoBehaviour {
	public static bool on =false;
	public UISprite[] icon;
	public UILabel[] label_name;
	public UILabel[] label_jiage;
	public UILabel[] label_tip;
	public UIButton[] button;
	string ItemsName_0;
	string ItemsName_1;
	string ItemsName_2;
	string ItemsName_3;
	string ItemsName_4;

	void LateUpdate(){
		if(UI_fire.UI_open && UI_fire.UI_Num==1 && on==false){//点了UI到车内
			on=true;
		}
	}
}
