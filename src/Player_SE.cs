/*
 * Manages the seven special-weapon slots. Start writes each slot's fixed stats into PlayerPrefs
 * under "Se{n}_…" keys, and later code reads them back through the selected index Se_Num. On the
 * first Update after ReTurn is raised, the selection is checked against ownership and the
 * level-scaled stats are derived into static Use_* fields. The static helpers GetWeapon,
 * Save_Bullet, Save_Naijiu and Check update the saved ammo and durability for the current slot.
 * They then refresh Use_Bullet, Use_Naijiu and Use_OK, which other scripts read.
 */
using UnityEngine;

public class Player_SE : MonoBehaviour
{
	/// <summary>
	/// Starts true, and Start also sets it to true, so the first Update always recomputes the
	/// stats.
	/// </summary>
	public static bool ReTurn =true;
	/// <summary>
	/// Static snapshot of the currently selected slot, shared with other scripts. The values are
	/// recomputed only when ReTurn is raised, and ammo/durability are also refreshed by Check.
	/// </summary>
	public static string Use_Name;
	public static int Use_Atk;
	public static float Use_HitCD;
	public static int Use_Def;
	public static int Use_Bullet;
	public static int Use_BulletMax;
	public static int Use_Naijiu;
	public static int Use_Weight;
	public static int Use_Lv;
	public static int Use_Slv;
	public static bool Use_OK;
	/// <summary>
	/// Selected slot, persisted as "Se_Num". It ends up as at least 1 after Update has run.
	/// </summary>
	public static int Se_Num;

	int Se1_Lv;
	int Se2_Lv;
	int Se2_Have;
	int Se3_Lv;
	int Se3_Have;
	int Se4_Lv;
	int Se4_Have;
	int Se5_Lv;
	int Se5_Have;
	int Se6_Lv;
	int Se6_Have;
	int Se7_Lv;
	int Se7_Have;
	/// <summary>
	/// Per-slot values written to "Se{n}_Slv". Update reads them back as Use_Slv and defaults to 1
	/// if a key is missing.
	/// </summary>
	int Se1_Slv=1;
	int Se2_Slv=3;
	int Se3_Slv=1;
	int Se4_Slv=2;
	int Se5_Slv=3;
	int Se6_Slv=4;
	int Se7_Slv=3;
	
	/// <summary>
	/// Base stats for slot 1. Slots 2–7 below follow the same layout, and all of them are copied
	/// into PlayerPrefs by Start.
	/// </summary>
	string Se1_Name="托卢";
	int Se1_Atk_Value=760;
	int Se1_Def_Value=600;
	int Se1_BulletMax_Value=32;
	int Se1_Weight_Value=1100;
	float Se1_HitCD=6;
	int Se1_Naijiu=100;
	
	string Se2_Name="M-次元导弹";
	int Se2_Atk_Value=3500;
	int Se2_Def_Value=720;
	int Se2_BulletMax_Value=62;
	int Se2_Weight_Value=1350;
	float Se2_HitCD=8;
	int Se2_Naijiu=100;
	
	string Se3_Name="ATM绯牡丹";
	int Se3_Atk_Value=480;
	int Se3_Def_Value=650;
	int Se3_BulletMax_Value=32;
	int Se3_Weight_Value=1800;
	float Se3_HitCD=8;
	int Se3_Naijiu=100;
	
	string Se4_Name="量子爆弹";
	int Se4_Atk_Value=2800;
	int Se4_Def_Value=810;
	int Se4_BulletMax_Value=32;
	int Se4_Weight_Value=1600;
	float Se4_HitCD=8;
	int Se4_Naijiu=100;
	
	string Se5_Name="赤星激光炮";
	int Se5_Atk_Value=460;
	int Se5_Def_Value=540;
	int Se5_BulletMax_Value=32;
	int Se5_Weight_Value=2100;
	float Se5_HitCD=18;
	int Se5_Naijiu=100;
	
	string Se6_Name="死神导弹";
	int Se6_Atk_Value=850;
	int Se6_Def_Value=680;
	int Se6_BulletMax_Value=24;
	int Se6_Weight_Value=2400;
	float Se6_HitCD=24;
	int Se6_Naijiu=100;
	
	string Se7_Name="G-次元磁爆网";
	int Se7_Atk_Value=870;
	int Se7_Def_Value=750;
	int Se7_BulletMax_Value=62;
	int Se7_Weight_Value=1650;
	float Se7_HitCD=12;
	int Se7_Naijiu=100;
	
	void Start ()
	{
		// Re-raises the flag, so every scene start recomputes the stats in the next Update.
		ReTurn=true;
		Se_Num=PlayerPrefs.GetInt("Se_Num",0);
		
		//保存至下次进入的不可变化的值
		PlayerPrefs.SetString("Se1_Name", Se1_Name);
		// These keys are rewritten on every start, so stored base stats always match the values in
		// this class.
		PlayerPrefs.SetInt("Se1_Slv", Se1_Slv);
		PlayerPrefs.SetFloat("Se1_HitCD", Se1_HitCD);
		PlayerPrefs.SetInt("Se1_Atk_Value", Se1_Atk_Value);
		PlayerPrefs.SetInt("Se1_Def_Value", Se1_Def_Value);
		PlayerPrefs.SetInt("Se1_BulletMax_Value", Se1_BulletMax_Value);
		PlayerPrefs.SetInt("Se1_Weight_Value",Se1_Weight_Value);
		
		PlayerPrefs.SetString("Se2_Name", Se2_Name);
		PlayerPrefs.SetInt("Se2_Slv", Se2_Slv);
		PlayerPrefs.SetFloat("Se2_HitCD", Se2_HitCD);
		PlayerPrefs.SetInt("Se2_Atk_Value", Se2_Atk_Value);
		PlayerPrefs.SetInt("Se2_Def_Value", Se2_Def_Value);
		PlayerPrefs.SetInt("Se2_BulletMax_Value", Se2_BulletMax_Value);
		PlayerPrefs.SetInt("Se2_Weight_Value",Se2_Weight_Value);
		
		PlayerPrefs.SetString("Se3_Name", Se3_Name);
		PlayerPrefs.SetInt("Se3_Slv", Se3_Slv);
		PlayerPrefs.SetFloat("Se3_HitCD", Se3_HitCD);
		PlayerPrefs.SetInt("Se3_Atk_Value", Se3_Atk_Value);
		PlayerPrefs.SetInt("Se3_Def_Value", Se3_Def_Value);
		PlayerPrefs.SetInt("Se3_BulletMax_Value", Se3_BulletMax_Value);
		PlayerPrefs.SetInt("Se3_Weight_Value",Se3_Weight_Value);
		
		PlayerPrefs.SetString("Se4_Name", Se4_Name);
		PlayerPrefs.SetInt("Se4_Slv", Se4_Slv);
		PlayerPrefs.SetFloat("Se4_HitCD", Se4_HitCD);
		PlayerPrefs.SetInt("Se4_Atk_Value", Se4_Atk_Value);
		PlayerPrefs.SetInt("Se4_Def_Value", Se4_Def_Value);
		PlayerPrefs.SetInt("Se4_BulletMax_Value", Se4_BulletMax_Value);
		PlayerPrefs.SetInt("Se4_Weight_Value",Se4_Weight_Value);
		
		PlayerPrefs.SetString("Se5_Name", Se5_Name);
		PlayerPrefs.SetInt("Se5_Slv", Se5_Slv);
		PlayerPrefs.SetFloat("Se5_HitCD", Se5_HitCD);
		PlayerPrefs.SetInt("Se5_Atk_Value", Se5_Atk_Value);
		PlayerPrefs.SetInt("Se5_Def_Value", Se5_Def_Value);
		PlayerPrefs.SetInt("Se5_BulletMax_Value", Se5_BulletMax_Value);
		PlayerPrefs.SetInt("Se5_Weight_Value",Se5_Weight_Value);
		
		PlayerPrefs.SetString("Se6_Name", Se6_Name);
		PlayerPrefs.SetInt("Se6_Slv", Se6_Slv);
		PlayerPrefs.SetFloat("Se6_HitCD", Se6_HitCD);
		PlayerPrefs.SetInt("Se6_Atk_Value", Se6_Atk_Value);
		PlayerPrefs.SetInt("Se6_Def_Value", Se6_Def_Value);
		PlayerPrefs.SetInt("Se6_BulletMax_Value", Se6_BulletMax_Value);
		PlayerPrefs.SetInt("Se6_Weight_Value",Se6_Weight_Value);
		
		PlayerPrefs.SetString("Se7_Name", Se7_Name);
		PlayerPrefs.SetInt("Se7_Slv", Se7_Slv);
		PlayerPrefs.SetFloat("Se7_HitCD", Se7_HitCD);
		PlayerPrefs.SetInt("Se7_Atk_Value", Se7_Atk_Value);
		PlayerPrefs.SetInt("Se7_Def_Value", Se7_Def_Value);
		PlayerPrefs.SetInt("Se7_BulletMax_Value", Se7_BulletMax_Value);
		PlayerPrefs.SetInt("Se7_Weight_Value",Se7_Weight_Value);
		
		// When Town_Save_Lado is 0 or missing, slot 1 is reset to 1 round and full durability.
		if(PlayerPrefs.GetInt("Town_Save_Lado",0) == 0){
			PlayerPrefs.SetInt ("Se1_Bullet", 1);
			PlayerPrefs.SetInt ("Se1_Naijiu", 100);
		}

	}
	
	/// <summary>
	/// Grants slot ID the first time it is received. On later grants the duplicate is converted
	/// into GetItems units of "Items_seNeed" through Game_Items.Get_Items.
	/// </summary>
	public static void GetWeapon (int ID,int GetItems)
	{ 
		if(PlayerPrefs.GetInt("Se" + ID + "_Have",0)==0){
			UI_fire.Say_right_on=true;
			UI_All.Tip ("获得 " + PlayerPrefs.GetString ("Se" + ID + "_Name",string.Empty));
			PlayerPrefs.SetInt ("Se" + ID + "_Have", 1);
			// Starting ammo is the unscaled base capacity from "Se{ID}_BulletMax_Value", not the
			// level-scaled Use_BulletMax.
			PlayerPrefs.SetInt ("Se" + ID + "_Bullet",PlayerPrefs.GetInt("Se" + ID + "_BulletMax_Value"));
			PlayerPrefs.SetInt ("Se" + ID + "_Naijiu", 100);
		}
		else{
			Game_Items.Get_Items("Items_seNeed",GetItems,true);
		}
	}
	
	/// <summary>
	/// Adds Value (negative to spend) to the current slot's saved ammo and clamps the result to
	/// 0..Use_BulletMax. For example, 10 rounds + (-3) with a maximum of 48 stores 7.
	/// </summary>
	public static void Save_Bullet (int Value)
	{
		// A missing key reads as 999999999, so a slot with no saved count is clamped to a full
		// Use_BulletMax.
		PlayerPrefs.SetInt ("Se" + Se_Num + "_Bullet", Mathf.Clamp (PlayerPrefs.GetInt ("Se" + Se_Num + "_Bullet",999999999) + Value, 0,Use_BulletMax));
		Check();
	}
	
	public static void Save_Naijiu (int Value)
	{
		// Durability is kept in the range 0..100; a missing key counts as 100.
		PlayerPrefs.SetInt ("Se" + Se_Num + "_Naijiu", Mathf.Clamp (PlayerPrefs.GetInt ("Se" + Se_Num + "_Naijiu",100) + Value, 0, 100));
		Check();
	}

	/// <summary>
	/// Reloads ammo and durability for Se_Num from PlayerPrefs. Use_OK is true only when both are
	/// above zero.
	/// </summary>
	public static void Check()
	{
		Use_Bullet = Mathf.Clamp (PlayerPrefs.GetInt ("Se" + Se_Num + "_Bullet",999999999), 0,Use_BulletMax);
		Use_Naijiu = Mathf.Clamp (PlayerPrefs.GetInt ("Se" + Se_Num + "_Naijiu",100), 0, 100);
		if (Use_Bullet > 0 && Use_Naijiu > 0)
			Use_OK = true;
		if (Use_Bullet <= 0 || Use_Naijiu <= 0)
			Use_OK = false;
	}
	
	void Update ()
	{
		if(ReTurn){
			ReTurn=false;
			//检查所选择未解锁情况，自动更换
			
			switch (Se_Num) {
			// Each case falls back to 0 if the slot is not owned. Slot 1 has no case, so it is
			// always accepted.
			case 2:
				if (PlayerPrefs.GetInt ("Se2_Have", 0) == 0) {
					Se_Num = 0;
				}
				break;
			case 3:
				if (PlayerPrefs.GetInt ("Se3_Have", 0) == 0) {
					Se_Num = 0;
				}
				break;
			case 4:
				if (PlayerPrefs.GetInt ("Se4_Have", 0) == 0) {
					Se_Num = 0;
				}
				break;
			case 5:
				if (PlayerPrefs.GetInt ("Se5_Have", 0) == 0) {
					Se_Num = 0;
				}
				break;
			case 6:
				if (PlayerPrefs.GetInt ("Se6_Have", 0) == 0) {
					Se_Num = 0;
				}
				break;
			case 7:
				if (PlayerPrefs.GetInt ("Se7_Have", 0) == 0) {
					Se_Num = 0;
				}
				break;
			}
			
			
			// An unowned pick, set to 0 above, becomes slot 1 here.
			Se_Num=Mathf.Clamp(Se_Num,1,999);
			
			// Saves the corrected choice, so the next Start loads a valid slot.
			PlayerPrefs.SetInt("Se_Num",Se_Num);
			
			
			Use_Name = PlayerPrefs.GetString ("Se" + Se_Num + "_Name",string.Empty);

			//重新计算等级影响
			Use_Lv= PlayerPrefs.GetInt ("Se" + Se_Num + "_Lv",0);
			Use_Slv= PlayerPrefs.GetInt ("Se" + Se_Num + "_Slv",1);
			// Each level adds 10% to the base value. For example, at level 5, Se1 attack is 760 ×
			// 1.5 = 1140, before Player.AtkUp_all is added and the result is truncated to int.
			Use_Atk= (int)(PlayerPrefs.GetInt ("Se" + Se_Num + "_Atk_Value",0)*(1+Use_Lv/10.0f)+Player.AtkUp_all);
			Use_HitCD= PlayerPrefs.GetFloat ("Se" + Se_Num + "_HitCD",0);
			
			Use_Def= (int)(PlayerPrefs.GetInt ("Se" + Se_Num + "_Def_Value",0)*(1+Use_Lv/10.0f));
			// Capacity scales with level too. Se1 at level 5 gets (int)(32 × 1.5) = 48, and this
			// becomes the clamp limit used by Check and Save_Bullet.
			Use_BulletMax= (int)(PlayerPrefs.GetInt ("Se" + Se_Num + "_BulletMax_Value",0)*(1+Use_Lv/10.0f));
			Use_Weight= (int)(PlayerPrefs.GetInt ("Se" + Se_Num + "_Weight_Value",0)*(1+Use_Lv/10.0f));
			Check();
		}
		
	}

}
