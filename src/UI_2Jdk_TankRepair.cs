/*
 * Each frame while UI_fire.UI_open is set, fills five rows of a repair panel, one per tank part,
 * with the part's name, icon, durability out of 100 and repair cost. It stores those costs in
 * static fields that UI_2Jdk_TankRepair_button reads to enable its buttons and to charge gold.
 */
using UnityEngine;

public class UI_2Jdk_TankRepair : MonoBehaviour {

	public UILabel[] label_name;
	public UILabel[] label_Naijiu;

	public UISprite[] icon;
	public UILabel[] label_Repair;

	/// <summary>
	/// Repair costs for the five rows, in array order; each is 0 when its part is at 100
	/// durability.
	/// </summary>
	public static int Repair1,Repair2,Repair3,Repair4,Repair5;
	
	// Update is called once per frame
	void LateUpdate () {

		if(UI_fire.UI_open){

		label_name[0].text = Player_Zhupao.Use_Name;
		label_name[1].text = Player_Fupao.Use_Name;
		label_name[2].text = Player_SE.Use_Name;
		label_name[3].text = Player_Cpu.Use_Name;
		label_name[4].text = Player_Power.Use_Name;

		label_Naijiu[0].text = Player_Zhupao.Use_Naijiu+"/100";
		label_Naijiu[1].text = Player_Fupao.Use_Naijiu+"/100";
		label_Naijiu[2].text = Player_SE.Use_Naijiu+"/100";
		label_Naijiu[3].text = Player_Cpu.Use_Naijiu+"/100";
		label_Naijiu[4].text = Player_Power.Use_Naijiu+"/100";

		// Cost labels are written before the costs are recomputed below, so they show the values
		// from the previous frame; a cost of 0 or less shows a fixed text instead of a number.
		if(Repair1>0){
			label_Repair[0].text = Repair1.ToString();
				}
		if(Repair1<=0){
			label_Repair[0].text = "无损坏";
				}

		if(Repair2>0){
			label_Repair[1].text = Repair2.ToString();
		}
		if(Repair2<=0){
			label_Repair[1].text = "无损坏";
		}

		if(Repair3>0){
			label_Repair[2].text = Repair3.ToString();
		}
		if(Repair3<=0){
			label_Repair[2].text = "无损坏";
		}

		if(Repair4>0){
			label_Repair[3].text = Repair4.ToString();
		}
		if(Repair4<=0){
			label_Repair[3].text = "无损坏";
		}

		if(Repair5>0){
			label_Repair[4].text = Repair5.ToString();
		}
		if(Repair5<=0){
			label_Repair[4].text = "无损坏";
		}
		icon[0].spriteName = "Items_Zhupao"+Player_Zhupao.Zhupao_Num;
		// Cost is a per-part rate times Use_Slv times missing durability: rate 12, Use_Slv 2 and
		// durability 80 give 12*2*20 = 480.
		Repair1 = 12*Player_Zhupao.Use_Slv*(100-Player_Zhupao.Use_Naijiu);

		icon[1].spriteName = "Items_Fupao"+Player_Fupao.Fupao_Num;
		Repair2 = 6*Player_Fupao.Use_Slv*(100-Player_Fupao.Use_Naijiu);

		icon[2].spriteName = "Items_Se"+Player_SE.Se_Num;
		Repair3 = 18*Player_SE.Use_Slv*(100-Player_SE.Use_Naijiu);


		icon[3].spriteName = "Items_Cpu"+Player_Cpu.Cpu_Num;
		Repair4 = 3*Player_Cpu.Use_Slv*(100-Player_Cpu.Use_Naijiu);


		icon[4].spriteName = "Items_Power"+Player_Power.Power_Num;
		Repair5 = 16*Player_Power.Use_Slv*(100-Player_Power.Use_Naijiu);
				}
	}
}
