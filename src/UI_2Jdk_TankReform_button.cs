/*
 * Handles the reform panel's buttons: Num 0 is the reform button, and Num 1 to 6 select a tab.
 * While the fire UI is open, the reform button re-evaluates itself every LateUpdate. It is enabled
 * only when the current tab's item count and Gold in PlayerPrefs cover UI_2Jdk_TankReform's
 * Lv_need and Lv_gold and Can_Reform is set. A click changes that class's static state and then
 * calls Game.Game_AllReTurn.
 */
using UnityEngine;

public class UI_2Jdk_TankReform_button : MonoBehaviour {
	public int Num;
	public UILabel Label_text;

	// Use this for initialization
	void Start () {
	
	}

	void LateUpdate () {
		// Only the reform button runs this check; tab buttons stay as they are.
		if(UI_fire.UI_open&&Num==0){//改造ボタン
			switch(UI_2Jdk_TankReform.Tab_Num){
			case 1://資金＆リソース以外の改造パーツが無い限りは改造できない
				// This condition and the next one are exact complements, so exactly one branch
				// runs each frame. A missing key counts as 0. Example: Lv_need 16 with 15 items
				// owned disables the button.
				if(PlayerPrefs.GetInt("Items_zhupaoNeed",0)<UI_2Jdk_TankReform.Lv_need||PlayerPrefs.GetInt("Gold",0)<UI_2Jdk_TankReform.Lv_gold||!UI_2Jdk_TankReform.Can_Reform){
					this.GetComponent<UIButton>().isEnabled=false;
					// The disabled state greys the label to 0.4 on each channel.
					Label_text.color=new Color(0.4f,0.4f,0.4f);
				}
				if(PlayerPrefs.GetInt("Items_zhupaoNeed",0)>=UI_2Jdk_TankReform.Lv_need&&PlayerPrefs.GetInt("Gold",0)>=UI_2Jdk_TankReform.Lv_gold&&UI_2Jdk_TankReform.Can_Reform){
					this.GetComponent<UIButton>().isEnabled=true;
					Label_text.color=new Color(1,1,1);
				}
				break;
			case 2://資金＆リソース以外の改造パーツが無い限りは改造できない
				if(PlayerPrefs.GetInt("Items_fupaoNeed",0)<UI_2Jdk_TankReform.Lv_need||PlayerPrefs.GetInt("Gold",0)<UI_2Jdk_TankReform.Lv_gold||!UI_2Jdk_TankReform.Can_Reform){
					this.GetComponent<UIButton>().isEnabled=false;
					Label_text.color=new Color(0.4f,0.4f,0.4f);
				}
				if(PlayerPrefs.GetInt("Items_fupaoNeed",0)>=UI_2Jdk_TankReform.Lv_need&&PlayerPrefs.GetInt("Gold",0)>=UI_2Jdk_TankReform.Lv_gold&&UI_2Jdk_TankReform.Can_Reform){
					this.GetComponent<UIButton>().isEnabled=true;
					Label_text.color=new Color(1,1,1);
				}
				break;
			case 3://資金＆リソース以外の改造パーツが無い限りは改造できない
				if(PlayerPrefs.GetInt("Items_seNeed",0)<UI_2Jdk_TankReform.Lv_need||PlayerPrefs.GetInt("Gold",0)<UI_2Jdk_TankReform.Lv_gold||!UI_2Jdk_TankReform.Can_Reform){
					this.GetComponent<UIButton>().isEnabled=false;
					Label_text.color=new Color(0.4f,0.4f,0.4f);
				}
				if(PlayerPrefs.GetInt("Items_seNeed",0)>=UI_2Jdk_TankReform.Lv_need&&PlayerPrefs.GetInt("Gold",0)>=UI_2Jdk_TankReform.Lv_gold&&UI_2Jdk_TankReform.Can_Reform){
					this.GetComponent<UIButton>().isEnabled=true;
					Label_text.color=new Color(1,1,1);
				}
				break;
			case 4://資金＆リソース以外の改造パーツが無い限りは改造できない
				if(PlayerPrefs.GetInt("Items_cpuNeed",0)<UI_2Jdk_TankReform.Lv_need||PlayerPrefs.GetInt("Gold",0)<UI_2Jdk_TankReform.Lv_gold||!UI_2Jdk_TankReform.Can_Reform){
					this.GetComponent<UIButton>().isEnabled=false;
					Label_text.color=new Color(0.4f,0.4f,0.4f);
				}
				if(PlayerPrefs.GetInt("Items_cpuNeed",0)>=UI_2Jdk_TankReform.Lv_need&&PlayerPrefs.GetInt("Gold",0)>=UI_2Jdk_TankReform.Lv_gold&&UI_2Jdk_TankReform.Can_Reform){
					this.GetComponent<UIButton>().isEnabled=true;
					Label_text.color=new Color(1,1,1);
				}
				break;
			case 5://資金＆リソース以外の改造パーツが無い限りは改造できない
				if(PlayerPrefs.GetInt("Items_powerNeed",0)<UI_2Jdk_TankReform.Lv_need||PlayerPrefs.GetInt("Gold",0)<UI_2Jdk_TankReform.Lv_gold||!UI_2Jdk_TankReform.Can_Reform){
					this.GetComponent<UIButton>().isEnabled=false;
					Label_text.color=new Color(0.4f,0.4f,0.4f);
				}
				if(PlayerPrefs.GetInt("Items_powerNeed",0)>=UI_2Jdk_TankReform.Lv_need&&PlayerPrefs.GetInt("Gold",0)>=UI_2Jdk_TankReform.Lv_gold&&UI_2Jdk_TankReform.Can_Reform){
					this.GetComponent<UIButton>().isEnabled=true;
					Label_text.color=new Color(1,1,1);
				}
				break;
			case 6://資金＆リソース以外の改造パーツが無い限りは改造できない
				if(PlayerPrefs.GetInt("Items_chassisNeed",0)<UI_2Jdk_TankReform.Lv_need||PlayerPrefs.GetInt("Gold",0)<UI_2Jdk_TankReform.Lv_gold||!UI_2Jdk_TankReform.Can_Reform){
					this.GetComponent<UIButton>().isEnabled=false;
					Label_text.color=new Color(0.4f,0.4f,0.4f);
				}
				if(PlayerPrefs.GetInt("Items_chassisNeed",0)>=UI_2Jdk_TankReform.Lv_need&&PlayerPrefs.GetInt("Gold",0)>=UI_2Jdk_TankReform.Lv_gold&&UI_2Jdk_TankReform.Can_Reform){
					this.GetComponent<UIButton>().isEnabled=true;
					Label_text.color=new Color(1,1,1);
				}
				break;
			}
		}
	}
	
	void OnClick (){
		// A User_Num other than 0 or 1 matches neither case, but the call after the switch still
		// runs.
		switch(Game.User_Num){
		case 0://自分の画面の場合
			switch(Num){
			case 0://改造
				UI_2Jdk_TankReform.Reform_on();
				break;
			case 1:
				UI_2Jdk_TankReform.Tab_Num=1;
				break;
			case 2:
				UI_2Jdk_TankReform.Tab_Num=2;
				break;
			case 3:
				UI_2Jdk_TankReform.Tab_Num=3;
				break;
			case 4:
				UI_2Jdk_TankReform.Tab_Num=4;
				break;
			case 5:
				UI_2Jdk_TankReform.Tab_Num=5;
				break;
			case 6:
				UI_2Jdk_TankReform.Tab_Num=6;
				break;
			}
			break;
		case 1:
			if(Num==0){//改造
				// On this screen the reform button only shows a tip; it neither reforms nor
				// changes tabs, and tab buttons do nothing.
				UI_All.Tip("是要改造你？");
			}
			break;
		}
		// Called after every click, whichever case ran.
		Game.Game_AllReTurn();
	}
}
