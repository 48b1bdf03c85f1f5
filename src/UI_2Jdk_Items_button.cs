/*
 * Drives one button in the owned-items list. Each frame it shows the item's sprite and stored
 * count, draws a fill overlay for items with a cooldown, and blocks items marked tank-only when
 * Game.User_Num is not 0. Update removes the whole button and calls Game.Game_AllReTurn once the
 * screen closes, the tab changes or the shown count reaches "0". A click hands the item name to
 * UI_All.ItemsName and sets UI_3Jdk_ItemsUse.on.
 */
using UnityEngine;

public class UI_2Jdk_Items_button : MonoBehaviour {
	
	public string Items_Name="";
	/// <summary>
	/// Text last written to label_num, which Update compares with "0" to decide removal. It starts
	/// empty, so nothing is removed before the first LateUpdate.
	/// </summary>
	private string temp_num="";
	public UILabel label_num;
	public UISprite icon;
	public UISprite CdTop;
	
	void Start(){
		icon.spriteName="Items_0";
		CdTop.GetComponent<UISprite>().fillAmount =0;
		UserOnlyByTank=false;

	}
	void Update(){
		// Restricted items show a text label instead of their count, so the zero-count check never
		// removes them; only closing the screen or changing tab does.
		if(!UI_2Jdk.on ||UI_2Jdk.UI_2jdk_Num!=0 || temp_num=="0"){
			Destroy(all);
			Game.Game_AllReTurn();

		}

	}
	
	
	/// <summary>
	/// Root passed to Destroy in Update when the button must go.
	/// </summary>
	public GameObject all;
	bool UserOnlyByTank=false;
	void LateUpdate(){
		if(UI_fire.UI_open && UI_2Jdk.UI_2jdk_Num==0){


			// Cases that set UserOnlyByTank mark items that are blocked below when Game.User_Num
			// is not 0. A fill is the first cooldown value divided by the second. The Human cases
			// only set a fill, the paint, skill and chuanzhenNeed cases only set the flag, and
			// names without a case keep the fill of 0 from Start.
			switch (Items_Name)
			{
				case "Items_Armoredbag1":
				CdTop.GetComponent<UISprite>().fillAmount =UI_fire.SPup_cd/UI_fire.HpSp_UseCD;
					UserOnlyByTank =true;
				
					break;
				case "Items_Armoredbag2":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.SPup_cd/UI_fire.HpSp_UseCD;
					UserOnlyByTank =true;

					break;
				case "Items_Armoredbag3":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.SPup_cd/UI_fire.HpSp_UseCD;
					UserOnlyByTank =true;

					break;
				case "Items_repairkit":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.Repairkit_cd/UI_fire.HpSp_UseCD;
					UserOnlyByTank =true;

					break;

				case "Items_hp1":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.HPup_cd/UI_fire.HpSp_UseCD;
					UserOnlyByTank =true;

					break;
				case "Items_hp2":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.HPup_cd/UI_fire.HpSp_UseCD;
					UserOnlyByTank =true;

					break;
				case "Items_hp3":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.HPup_cd/UI_fire.HpSp_UseCD;
					UserOnlyByTank =true;

					break;
				case "Items_hp4":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.HPup_cd/UI_fire.HpSp_UseCD;
					UserOnlyByTank =true;

					break;
				case "Items_hp5":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.HPup_cd/UI_fire.HpSp_UseCD;
					UserOnlyByTank =true;

					break;
				case "Items_BulletZhupao":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.Bullet_cd/UI_fire.HpSp_UseCD;
					UserOnlyByTank =true;

					break;			
				case "Items_chuanzhenNeed":
					UserOnlyByTank =true;

					break;
				case "Items_BulletSE":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.Bullet_cd/UI_fire.HpSp_UseCD;
					UserOnlyByTank =true;

					break;				
				case "Items_SpecialSkill_1":
					UserOnlyByTank =true;

					break;
				case "Items_SpecialSkill_2":
					UserOnlyByTank =true;

					break;
				case "Items_SpecialSkill_3":
					UserOnlyByTank =true;

					break;
				case "Items_SpecialSkill_4":
					UserOnlyByTank =true;

					break;				
				case "Items_SpecialSkill_5":
					UserOnlyByTank =true;

					break;					
				case "Items_SpecialSkill_6":
					UserOnlyByTank =true;

					break;					
				case "Items_SpecialSkill_7":
					UserOnlyByTank =true;
					break;	
				case "Items_PaintRed":
					UserOnlyByTank =true;
					break;	
				case "Items_PaintBlack":
					UserOnlyByTank =true;
					break;	
				case "Items_PaintWhite":
					UserOnlyByTank =true;
					break;	
				case "Items_PaintBlue":
					UserOnlyByTank =true;
					break;	
				case "Items_PaintCamouflage":
					UserOnlyByTank =true;
					break;	
				case "Items_PaintGold":
					UserOnlyByTank =true;
					break;	
				case "Items_PaintGreen":
					UserOnlyByTank =true;
					break;	
				case "Items_PaintGrey":
					UserOnlyByTank =true;
					break;	
				case "Items_PaintYellow":
					UserOnlyByTank =true;
					break;
				case "Items_BulletFupao":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.Bullet_cd/UI_fire.HpSp_UseCD;
					UserOnlyByTank =true;

					break;
				
				case "Items_Human_Hp1":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.Human_HPup_cd/UI_fire.Human_HPup_UseCD;
					break;
				case "Items_Human_Hp2":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.Human_HPup_cd/UI_fire.Human_HPup_UseCD;
	
					break;
				case "Items_Human_Hp3":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.Human_HPup_cd/UI_fire.Human_HPup_UseCD;
	
					break;
				case "Items_Human_Hp4":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.Human_HPup_cd/UI_fire.Human_HPup_UseCD;
					break;
				case "Items_Human_Power":
					CdTop.GetComponent<UISprite>().fillAmount =UI_fire.Human_Power_cd/UI_fire.Human_Power_UseCD;

					break;
				case "Items_SpecialSkill_8":
					UserOnlyByTank =true;

					break;			
				case "Items_SpecialSkill_9":
					UserOnlyByTank =true;
					break;





				default:
					break;
			}
			



			icon.spriteName=Items_Name;
			// Runs after the switch, so for a restricted item the full overlay replaces any
			// cooldown fill. This code never re-enables the button, but the instance is destroyed
			// when the screen closes and the next build makes a fresh one.
			if(UserOnlyByTank && Game.User_Num!=0){
				CdTop.GetComponent<UISprite>().fillAmount =1;
				GetComponent<UIButton> ().isEnabled=false;
				temp_num="限制";

			}else{
				temp_num=PlayerPrefs.GetInt(Items_Name,0).ToString();
			}
			
			label_num.text=temp_num;
		}



	}
	
	void OnClick(){
		UI_3Jdk_ItemsUse.on=true;
		UI_All.ItemsName=Items_Name;
	}
}
