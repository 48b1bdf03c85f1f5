/*
 * Handles a click on a notice entry: Num 1 and 3 show a tip and open a web page, while 2 only
 * closes. Every click then closes the screen, saves Game.AppVersionID under "AppVersionID" and
 * calls Game.Game_AllReTurn.
 */
using UnityEngine;

public class UI_2Jdk_Notice : MonoBehaviour {

	public int Num;
	
	void OnClick(){
		switch (Num)
		{
			case 1:
				UI_All.Tip("攻略&评论");
				Application.OpenURL("https://guide.example/app");
				
				break;
			case 2:
				break;
			case 3:
				UI_All.Tip("开发日志");
				Application.OpenURL("https://devlog.example/space");
				break;

			default:
				break;
			}
			UI_2Jdk.on =false;
			PlayerPrefs.SetString("AppVersionID",Game.AppVersionID);
			Game.Game_AllReTurn();
					
	}
}
