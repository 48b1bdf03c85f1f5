/*
 * Fills the pet panel's labels from Game_Pet every frame while the UI is open on tab 7, so the
 * shown values follow any change.
 */
using UnityEngine;

public class UI_2Jdk_Pet : MonoBehaviour {
	public UILabel Label_Pet_name;
	public UILabel Label_Pet_lv;
	public UILabel Label_Pet_exp;
	public UILabel Label_Pet_ap;
	public UILabel Label_Pet_like;
	public UILabel Label_Pet_state;

	public UILabel Label_Pet_atk;
	public UILabel Label_Pet_armsatk ;
	public UILabel Label_Pet_moveSpeed;
	public UILabel Label_Pet_seeValue;

	public UILabel Label_Pet_dead;
	public UILabel Label_Pet_say;
	void Start(){}
	void LateUpdate(){
		if(UI_fire.UI_open && UI_2Jdk.UI_2jdk_Num==7){
			
			Label_Pet_name.text=Game_Pet.Pet_Name;
			Label_Pet_lv.text="Lv."+Game_Pet.Pet_Lv;
			// Below level 10 the label shows current/next experience, for example "120/300"; at
			// level 10 or higher it shows "-/-".
			if(Game_Pet.Pet_Lv <10){
				Label_Pet_exp.text=Game_Pet.Pet_Exp+"/"+Game_Pet.Pet_ExpNext;
			}
			if(Game_Pet.Pet_Lv >=10){
				Label_Pet_exp.text="-/-";
			}
			Label_Pet_ap.text=Game_Pet.Pet_Value_ActionPower+"/"+Game_Pet.Pet_Value_ActionPowerMax;
			
			Label_Pet_like.text=Game_Pet.Pet_Value_LikePower.ToString();
			Label_Pet_state.text=Game_Pet.Pet_StateString;
			
			Label_Pet_atk.text=Game_Pet.Pet_Atk.ToString();
			Label_Pet_armsatk.text=Game_Pet.Pet_ArmsAtk.ToString();
			
			
			// Speed and sight values are shown with two decimals, so 1.5 becomes "1.50".
			Label_Pet_moveSpeed.text=Game_Pet.Pet_Speed.ToString("0.00");
			Label_Pet_seeValue.text=Game_Pet.Pet_See_Value.ToString("0.00");
			
			Label_Pet_dead.text=Game_Pet.Pet_Dead.ToString();
			Label_Pet_say.text=Game_Pet.Pet_Say;
			

		}


		
	}

}
