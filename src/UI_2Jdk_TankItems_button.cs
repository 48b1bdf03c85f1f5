/*
 * On click, Game.User_Num 0 stores the item in UI_All.ItemsName and opens UI 1, 1 shows a tip, and
 * any other value does nothing.
 */
using UnityEngine;

public class UI_2Jdk_TankItems_button : MonoBehaviour {
	public string ItemsName;
	
	void OnClick(){
		switch (Game.User_Num)
		{
			case 0:
				UI_All.ItemsName=ItemsName;
				UI_All.OpenOrClose_UI(1,true);
				break;
			case 1:
				UI_All.Tip("……你的车不见了吗？");
				break;
		}

		
	}
}
