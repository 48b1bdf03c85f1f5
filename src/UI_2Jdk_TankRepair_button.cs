/*
 * Drives one repair button whose Num, 1 to 5, selects a part row of UI_2Jdk_TankRepair. Each frame
 * while UI_fire.UI_open is set, it enables the button and brightens its label only when the stored
 * Gold is at least that row's cost and the cost is positive. A click restores the part to 100
 * durability and charges the cost, but only when Game.User_Num is 0.
 */
using UnityEngine;

public class UI_2Jdk_TankRepair_button : MonoBehaviour {

	public int Num;
	public UILabel Label_text;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(UI_fire.UI_open){
		switch(Num){
			case 1:{
					// The two tests are exact complements, so exactly one of them runs: gold 480
					// against cost 480 enables, and cost 0 disables whatever the gold. A Num
					// outside 1 to 5 leaves the button as it was.
					if(PlayerPrefs.GetInt("Gold",0)>=UI_2Jdk_TankRepair.Repair1&&UI_2Jdk_TankRepair.Repair1>0){
						this.GetComponent<UIButton>().isEnabled = true;
						Label_text.color = new Color(1f,1f,1f);
						}
					if(PlayerPrefs.GetInt("Gold",0)<UI_2Jdk_TankRepair.Repair1||UI_2Jdk_TankRepair.Repair1<=0){
						this.GetComponent<UIButton>().isEnabled = false;
						Label_text.color = new Color(0.4f,0.4f,0.4f);
						}
				}break;

			case 2:{
				if(PlayerPrefs.GetInt("Gold",0)>=UI_2Jdk_TankRepair.Repair2&&UI_2Jdk_TankRepair.Repair2>0){
					this.GetComponent<UIButton>().isEnabled = true;
					Label_text.color = new Color(1f,1f,1f);
					}
				if(PlayerPrefs.GetInt("Gold",0)<UI_2Jdk_TankRepair.Repair2||UI_2Jdk_TankRepair.Repair2<=0){
					this.GetComponent<UIButton>().isEnabled = false;
					Label_text.color = new Color(0.4f,0.4f,0.4f);
					}
			}break;

			case 3:{
				if(PlayerPrefs.GetInt("Gold",0)>=UI_2Jdk_TankRepair.Repair3&&UI_2Jdk_TankRepair.Repair3>0){
					this.GetComponent<UIButton>().isEnabled = true;
					Label_text.color = new Color(1f,1f,1f);
					}
				if(PlayerPrefs.GetInt("Gold",0)<UI_2Jdk_TankRepair.Repair3||UI_2Jdk_TankRepair.Repair3<=0){
					this.GetComponent<UIButton>().isEnabled = false;
					Label_text.color = new Color(0.4f,0.4f,0.4f);
					}
			}break;

			case 4:{
				if(PlayerPrefs.GetInt("Gold",0)>=UI_2Jdk_TankRepair.Repair4&&UI_2Jdk_TankRepair.Repair4>0){
					this.GetComponent<UIButton>().isEnabled = true;
					Label_text.color = new Color(1f,1f,1f);
					}
				if(PlayerPrefs.GetInt("Gold",0)<UI_2Jdk_TankRepair.Repair4||UI_2Jdk_TankRepair.Repair4<=0){
					this.GetComponent<UIButton>().isEnabled = false;
					Label_text.color = new Color(0.4f,0.4f,0.4f);
					}
			}break;


			case 5:{
				if(PlayerPrefs.GetInt("Gold",0)>=UI_2Jdk_TankRepair.Repair5&&UI_2Jdk_TankRepair.Repair5>0){
					this.GetComponent<UIButton>().isEnabled = true;
					Label_text.color = new Color(1f,1f,1f);
					}
				if(PlayerPrefs.GetInt("Gold",0)<UI_2Jdk_TankRepair.Repair5||UI_2Jdk_TankRepair.Repair5<=0){
					this.GetComponent<UIButton>().isEnabled = false;
					Label_text.color = new Color(0.4f,0.4f,0.4f);
					}
			}break;

			}
									}
	}

	void OnClick(){
		switch(Game.User_Num){
			case 0:{
				// The charge reads the static cost set in the last LateUpdate, so it still
				// reflects the missing durability even though Save_Naijiu has just run; the cost
				// is recomputed only on the next frame.
				switch(Num){
					case 1:{
							Player_Zhupao.Save_Naijiu(100);
							Game.GetCold(-UI_2Jdk_TankRepair.Repair1);
					}break;

					case 2:{
							Player_Fupao.Save_Naijiu(100);
							Game.GetCold(-UI_2Jdk_TankRepair.Repair2);
					}break;
					
					case 3:{
							Player_SE.Save_Naijiu(100);
							Game.GetCold(-UI_2Jdk_TankRepair.Repair3);
					}break;
					
					
					case 4:{
							Player_Cpu.Save_Naijiu(100);
							Game.GetCold(-UI_2Jdk_TankRepair.Repair4);
					}break;
					
					
					case 5:{
							Player_Power.Save_Naijiu(100);
							Game.GetCold(-UI_2Jdk_TankRepair.Repair5);
					}break;
					}
							// Runs after any Num, including one that matched no case.
							Game.Game_AllReTurn();
						}break;

			// With User_Num 1 nothing is repaired or charged; only a tip is shown.
			case 1:{
				UI_All.Tip("你的战车在哪？");
						}break;
			}
	}
}
