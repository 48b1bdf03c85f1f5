/*
 * Fills five shop slots for the tank once per opening. On the first LateUpdate frame with the UI
 * open on UI_Num 1, it sets on and picks five item keys by Game.UI_Town_Num. Each slot then reads
 * its name, price and tip from PlayerPrefs under the key plus "_name", "_buy" and "_tip", and
 * passes the key to its UI_2Jdk_TankItems_button. The static on keeps this from running again
 * until other code clears it.
 */
using UnityEngine;

public class UI_2Jdk_TankItems : MonoBehaviour {
	public static bool on =false;
	/// <summary>
	/// Each of these arrays needs at least five entries, since slots 0 to 4 are filled.
	/// </summary>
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
			switch (Game.UI_Town_Num)
			{
				case 0://研究所
					
					ItemsName_0="Items_chuanzhenNeed";
					ItemsName_1="Items_Armoredbag1";
					ItemsName_2="Items_Armoredbag2";
					ItemsName_3="Items_repairkit";
					ItemsName_4="Items_BulletZhupao";
					break;
				case 7://团夕庄
					
					ItemsName_0="Items_chuanzhenNeed";
					ItemsName_1="Items_hp1";
					ItemsName_2="Items_Armoredbag2";
					ItemsName_3="Items_Armoredbag3";
					ItemsName_4="Items_BulletSE";
					break;	
				case 13://黠族基地
					
					ItemsName_0="Items_chuanzhenNeed";
					ItemsName_1="Items_hp1";
					ItemsName_2="Items_Armoredbag2";
					
					ItemsName_3="Items_SpecialSkill_1";
					ItemsName_4="Items_SpecialSkill_2";
					break;	
				case 27://造币厂
					
					ItemsName_0="Items_chuanzhenNeed";
					ItemsName_1="Items_Armoredbag1";
					ItemsName_2="Items_Armoredbag2";
					
					ItemsName_3="Items_SpecialSkill_4";
					ItemsName_4="Items_SpecialSkill_3";
					break;	
				case 54://腾卡要塞
					
					ItemsName_0="Items_chuanzhenNeed";
					ItemsName_1="Items_BulletFupao";
					ItemsName_2="Items_SpecialSkill_5";
					
					ItemsName_3="Items_SpecialSkill_6";
					ItemsName_4="Items_SpecialSkill_8";
					break;	

				case 60://大斗辛
					
					ItemsName_0="Items_chuanzhenNeed";
					ItemsName_1="Items_BulletFupao";
					ItemsName_2="Items_SpecialSkill_9";
					
					ItemsName_3="Items_SpecialSkill_6";
					ItemsName_4="Items_SpecialSkill_7";
					break;	
				
				// An unlisted town leaves the five keys as they were, either the last town's
				// choice or null on first use. With null, the PlayerPrefs keys become "_name",
				// "_buy" and "_tip".
				default:
					break;
			}

			

			
			
			icon[0].spriteName=ItemsName_0;
			label_name[0].text=PlayerPrefs.GetString(ItemsName_0+"_name",string.Empty);
			// A missing price reads as 0, so the slot shows "0 G". For example, town 0 gives slot
			// 0 the price stored under "Items_chuanzhenNeed_buy".
			label_jiage[0].text=PlayerPrefs.GetInt(ItemsName_0+"_buy",0)+" G";
			label_tip[0].text=PlayerPrefs.GetString(ItemsName_0+"_tip",string.Empty);
			// The slot's button keeps this key and passes it to UI_All when clicked.
			button[0].GetComponent<UI_2Jdk_TankItems_button>().ItemsName=ItemsName_0;
			
			icon[1].spriteName=ItemsName_1;
			label_name[1].text=PlayerPrefs.GetString(ItemsName_1+"_name",string.Empty);
			label_jiage[1].text=PlayerPrefs.GetInt(ItemsName_1+"_buy",0)+" G";
			label_tip[1].text=PlayerPrefs.GetString(ItemsName_1+"_tip",string.Empty);
			button[1].GetComponent<UI_2Jdk_TankItems_button>().ItemsName=ItemsName_1;

			icon[2].spriteName=ItemsName_2;
			label_name[2].text=PlayerPrefs.GetString(ItemsName_2+"_name",string.Empty);
			label_jiage[2].text=PlayerPrefs.GetInt(ItemsName_2+"_buy",0)+" G";
			label_tip[2].text=PlayerPrefs.GetString(ItemsName_2+"_tip",string.Empty);
			button[2].GetComponent<UI_2Jdk_TankItems_button>().ItemsName=ItemsName_2;

			icon[3].spriteName=ItemsName_3;
			label_name[3].text=PlayerPrefs.GetString(ItemsName_3+"_name",string.Empty);
			label_jiage[3].text=PlayerPrefs.GetInt(ItemsName_3+"_buy",0)+" G";
			label_tip[3].text=PlayerPrefs.GetString(ItemsName_3+"_tip",string.Empty);
			button[3].GetComponent<UI_2Jdk_TankItems_button>().ItemsName=ItemsName_3;

			icon[4].spriteName=ItemsName_4;
			label_name[4].text=PlayerPrefs.GetString(ItemsName_4+"_name",string.Empty);
			label_jiage[4].text=PlayerPrefs.GetInt(ItemsName_4+"_buy",0)+" G";
			label_tip[4].text=PlayerPrefs.GetString(ItemsName_4+"_tip",string.Empty);
			button[4].GetComponent<UI_2Jdk_TankItems_button>().ItemsName=ItemsName_4;


		}

		
	}

}
