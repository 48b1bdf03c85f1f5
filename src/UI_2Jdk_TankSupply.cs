/*
 * While the panel is open with UI_fire.UI_Num at 1, computes unit and fill-up prices for main gun,
 * sub gun and SE ammunition and for Sp. It shows them beside the current and maximum counts and
 * stores them in static fields that UI_2Jdk_TankSupply_button reads for its enable tests and
 * charges.
 */
using UnityEngine;

public class UI_2Jdk_TankSupply : MonoBehaviour {

	public UILabel[] label_name;
	public UILabel[] label_tip;
	public UILabel[] label_dan;


	/// <summary>
	/// Price per purchase unit: one shell for main gun and SE, ten shells for sub gun.
	/// </summary>
	public static int Danjia_Zhupao,Danjia_Fupao,Danjia_Se;
	
	public UILabel[] label_quan;

	/// <summary>
	/// Cost to fill each supply; Quanjia_all is their sum, used by the buy-all button.
	/// </summary>
	public static int Quanjia_Zhupao,Quanjia_Fupao,Quanjia_Se,Quanjia_Sp,Quanjia_all;
	
	// Update is called once per frame
	void LateUpdate () {
		if(UI_fire.UI_open&&UI_fire.UI_Num==1){
		label_name[0].text = Player.Name+"的战车";
		label_name[1].text = Player_Zhupao.Use_Name;
		label_name[2].text = Player_Fupao.Use_Name;
		label_name[3].text = Player_SE.Use_Name;
		label_name[4].text = Player_Chassis.Use_Name;
		label_tip[0].text = Player_Zhupao.Use_Bullet+"/"+Player_Zhupao.Use_BulletMax;
		label_tip[1].text = Player_Fupao.Use_Bullet+"/"+Player_Fupao.Use_BulletMax;
		label_tip[2].text = Player_SE.Use_Bullet+"/"+Player_SE.Use_BulletMax;
		label_tip[3].text = Player.Sp+"/"+Player.Sp_max;
		// Main gun: Use_Lv 3 and Use_Slv 2 give 3*5+7 = 22 per shell, so 10 missing shells cost
		// 220; the clamp keeps both results at 0 or more.
		Danjia_Zhupao = Mathf.Clamp(Player_Zhupao.Use_Lv*(3+Player_Zhupao.Use_Slv)+(5+Player_Zhupao.Use_Slv),0,99999999);
		Quanjia_Zhupao = Mathf.Clamp (Danjia_Zhupao*(Player_Zhupao.Use_BulletMax-Player_Zhupao.Use_Bullet),0,99999999);
			
		// Sub-gun price is per 10 shells, truncated and held at 1 or more. A partial pack counts
		// as a whole one: 25 missing shells cost 3 packs.
		Danjia_Fupao = Mathf.Clamp((int)(Player_Fupao.Use_Lv*(0.01f+0.004f*Player_Fupao.Use_Slv)),1,9999999);
		Quanjia_Fupao = Mathf.Clamp(Danjia_Fupao*((Player_Fupao.Use_BulletMax-Player_Fupao.Use_Bullet+9)/10),0,99999999);
		
		// SE uses the same shape with larger constants: Use_Lv 3 and Use_Slv 2 give 3*7+10 = 31
		// per shell.
		Danjia_Se = Mathf.Clamp(Player_SE.Use_Lv*(5+Player_SE.Use_Slv)+(8+Player_SE.Use_Slv),0,99999999);
		Quanjia_Se = Mathf.Clamp(Danjia_Se*(Player_SE.Use_BulletMax-Player_SE.Use_Bullet),0,99999999);

		// Sp costs one tenth per point, truncated: 95 missing points cost 9, and fewer than 10
		// missing cost 0.
		Quanjia_Sp = Mathf.Clamp((int)(0.1*(Player.Sp_max-Player.Sp)),0,999999999);

		Quanjia_all = Quanjia_Zhupao+Quanjia_Fupao+Quanjia_Se+Quanjia_Sp;

		label_dan[0].text = Danjia_Zhupao+"/1发";
		label_dan[1].text = Danjia_Fupao+"/10发";
		label_dan[2].text = Danjia_Se+"/1发";
		label_dan[3].text = "1/10装甲片";



		if(Quanjia_Zhupao>0){
			label_quan[0].text = Quanjia_Zhupao.ToString();
		}
		if(Quanjia_Zhupao<=0){
			label_quan[0].text = "已满载";
		}
		
		if(Quanjia_Fupao>0){
			label_quan[1].text = Quanjia_Fupao.ToString();
		}
		if(Quanjia_Fupao<=0){
			label_quan[1].text = "已满载";
		}

		if(Quanjia_Se>0){
			label_quan[2].text = Quanjia_Se.ToString();
		}
		if(Quanjia_Se<=0){
			label_quan[2].text = "已满载";
		}

		if(Quanjia_Sp>0){
			label_quan[3].text = Quanjia_Sp.ToString();
		}
		if(Quanjia_Sp<=0){
			label_quan[3].text = "已满载";
		}

		if(Quanjia_all>0){
			label_quan[4].text = Quanjia_all.ToString();
		}
		if(Quanjia_all<=0){
			label_quan[4].text = "已满载";
		}
				}
	}
}
