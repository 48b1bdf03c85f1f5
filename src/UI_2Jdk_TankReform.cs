/*
 * Shows the upgrade panel for one of six tank part categories, chosen by the static Tab_Num, and
 * applies an upgrade. LateUpdate redraws only while UI_fire.UI_open is set, UI_fire.UI_Num is 1
 * and ReTurn is true, and it clears ReTurn first, so one request gives one redraw. Each redraw
 * reads the equipped part's current stats from its Player_* class and computes the next level's
 * gold cost Lv_gold and item cost Lv_need. It also sets Can_Reform. Reform_on then spends the last
 * computed costs and raises the stored level, so it depends on a prior redraw for the same tab.
 */
using UnityEngine;

public class UI_2Jdk_TankReform : MonoBehaviour {
	/// <summary>
	/// Category chosen by the tab buttons; LateUpdate and Reform_on handle 1 through 6, and any
	/// other value skips their switches.
	/// </summary>
	public static int Tab_Num;
	/// <summary>
	/// Redraw request flag. LateUpdate clears it after starting a redraw, and nothing in this class
	/// sets it back, so its initial true value only covers the first draw.
	/// </summary>
	public static bool ReTurn=true;
	public UILabel label_name,label_lv;
	public UIScrollBar bar_lv;
	public UILabel label_need,label_gold;
	/// <summary>
	/// Next-level costs for the shown part, written by LateUpdate and read by Reform_on and the
	/// reform button; they keep the last redraw's values until the next redraw.
	/// </summary>
	public static int Lv_gold,Lv_need;
	/// <summary>
	/// True only when the last redraw showed a part below level 10; the reform button stays
	/// disabled while it is false.
	/// </summary>
	public static bool Can_Reform;
	/// <summary>
	/// Current level, level after upgrade, and the part's Use_Slv value, copied on each redraw for
	/// the cost and stat formulas.
	/// </summary>
	private int Tag_Lv,Tag_NextLv,Tag_Slv;
	public UILabel label_up1,label_up1_before,label_up1_after;
	public UILabel label_up2,label_up2_before,label_up2_after;
	public UILabel label_up3,label_up3_before,label_up3_after;
	public UILabel label_up4,label_up4_before,label_up4_after;
	public UISprite Up1,Up2,Up3,Up4;

	// Use this for initialization
	void Start () {
		// Resets to the first tab and blocks reforming until a redraw sets Can_Reform for a part
		// below level 10.
		Tab_Num=1;
		Can_Reform=false;
	}
	
	/// <summary>
	/// Adds one to the stored level of the equipped part for the current tab, with a missing key
	/// read as 0 so the first upgrade stores 1, and passes the negated item cost to
	/// Game_Items.Get_Items. It checks neither Can_Reform nor balances; the reform button only
	/// enables itself when those checks pass. The gold call and Game_AllReTurn run after the switch
	/// for any tab value.
	/// </summary>
	public static void Reform_on(){
		switch(Tab_Num){
		case 1:
			// The key is the prefix, the part number and "_Lv", so with Zhupao_Num 3 it reads and
			// writes "Zhupao3_Lv".
			PlayerPrefs.SetInt("Zhupao"+Player_Zhupao.Zhupao_Num+"_Lv",PlayerPrefs.GetInt("Zhupao"+Player_Zhupao.Zhupao_Num+"_Lv",0)+1);
			Game_Items.Get_Items("Items_zhupaoNeed",-Lv_need,false);
			break;
		case 2:
			PlayerPrefs.SetInt("Fupao"+Player_Fupao.Fupao_Num+"_Lv",PlayerPrefs.GetInt("Fupao"+Player_Fupao.Fupao_Num+"_Lv",0)+1);
			Game_Items.Get_Items("Items_fupaoNeed",-Lv_need,false);
			break;
		case 3:
			PlayerPrefs.SetInt("Se"+Player_SE.Se_Num+"_Lv",PlayerPrefs.GetInt("Se"+Player_SE.Se_Num+"_Lv",0)+1);
			Game_Items.Get_Items("Items_seNeed",-Lv_need,false);
			break;
		case 4:
			PlayerPrefs.SetInt("Cpu"+Player_Cpu.Cpu_Num+"_Lv",PlayerPrefs.GetInt("Cpu"+Player_Cpu.Cpu_Num+"_Lv",0)+1);
			Game_Items.Get_Items("Items_cpuNeed",-Lv_need,false);
			break;
		case 5:
			PlayerPrefs.SetInt("Power"+Player_Power.Power_Num+"_Lv",PlayerPrefs.GetInt("Power"+Player_Power.Power_Num+"_Lv",0)+1);
			Game_Items.Get_Items("Items_powerNeed",-Lv_need,false);
			break;
		case 6:
			PlayerPrefs.SetInt("Chassis"+Player_Chassis.Chassis_Num+"_Lv",PlayerPrefs.GetInt("Chassis"+Player_Chassis.Chassis_Num+"_Lv",0)+1);
			Game_Items.Get_Items("Items_chassisNeed",-Lv_need,false);
			break;
		}
		// Gold is charged with the negated Lv_gold from the last redraw.
		Game.GetCold(-Lv_gold);
		Game.Game_AllReTurn();
	}
	
	void LateUpdate () {
		if(UI_fire.UI_open&&UI_fire.UI_Num==1&&ReTurn){
			// Cleared before drawing so this block runs once per request.
			ReTurn=false;
			switch(Tab_Num){
			case 1:
				label_name.text=Player_Zhupao.Use_Name;
				Tag_Lv=Player_Zhupao.Use_Lv;
				Tag_NextLv=Tag_Lv+1;
				Tag_Slv=Player_Zhupao.Use_Slv;
				label_lv.text=Tag_Lv+"/10";
				// The bar fills in tenths of the level: level 4 gives 0.4, and the clamp keeps
				// level 10 and above at full.
				bar_lv.barSize=Mathf.Clamp(Tag_Lv/10f,0,1);
				// Gold cost is (Lv² + 1) × 2000 × (Slv + 2) / 3, truncated. Example: level 2, Slv
				// 1 gives 5 × 2000 = 10000; level 0, Slv 0 gives 1333.
				Lv_gold=(int)((Tag_Lv*Tag_Lv+1)*(2000*(Tag_Slv+2)/3f));
				// Item cost is (3 × Lv + Slv + 1) × 2. Example: level 2, Slv 1 gives 8 × 2 = 16;
				// level 0, Slv 0 gives 2.
				Lv_need=(Tag_Lv*3+Tag_Slv+1)*2;
				//beforeの値を入力//攻撃力
				label_up1.text="攻击力：";
				label_up1_before.text=Player_Zhupao.Use_Atk.ToString();
				//防御力
				label_up2.text="防御力：";
				label_up2_before.text=Player_Zhupao.Use_Def.ToString();
				//弾倉上限
				label_up3.text="弹仓上限：";
				label_up3_before.text=Player_Zhupao.Use_BulletMax.ToString();
				//重量
				label_up4.text="重量：";
				// Weight is kept in hundredths of a ton, so 250 is shown as "2.50T".
				label_up4_before.text=(Player_Zhupao.Use_Weight/100f).ToString("0.00")+"T";
				//色を属性に変更
				Up1.color=new Color(1,1,1,1);
				Up2.color=new Color(1,1,1,1);
				Up3.color=new Color(1,1,1,1);
				Up4.color=new Color(1,1,1,1);

				//12×（1+Lv×0.1）
				if(Tag_Lv<10){
					//afterの値を入力
					label_up1_after.text=((int)(PlayerPrefs.GetInt("Zhupao"+Player_Zhupao.Zhupao_Num+"_Atk_Value")*(1+Tag_NextLv/10f))+ Player.AtkUp_all).ToString();
					// Each after value is the stored base times (1 + next level / 10), truncated
					// to int. The attack line above also adds Player.AtkUp_all. Example: a base of
					// 12 at level 3 gives 12 × 1.4 = 16.8, shown as 16.
					label_up2_after.text=((int)(PlayerPrefs.GetInt("Zhupao"+Player_Zhupao.Zhupao_Num+"_Def_Value")*(1+Tag_NextLv/10f))).ToString();
					label_up3_after.text=((int)(PlayerPrefs.GetInt("Zhupao"+Player_Zhupao.Zhupao_Num+"_BulletMax_Value")*(1+Tag_NextLv/10f))).ToString();
					label_up4_after.text=(PlayerPrefs.GetInt("Zhupao"+Player_Zhupao.Zhupao_Num+"_Weight_Value")*(1+Tag_NextLv/10f)/100f).ToString("0.00")+"T";
					//資金とアイテムの表記
					label_gold.text=Lv_gold.ToString();
					// Shows the item name, the count needed and the count owned. The owned count
					// comes from the same key the reform button compares against Lv_need.
					label_need.text=PlayerPrefs.GetString("Items_zhupaoNeed_name","")+" "+Lv_need+"个/拥有 "+PlayerPrefs.GetInt("Items_zhupaoNeed",0)+"个";
					// The two level checks are exact complements, so every redraw either enables
					// or disables reforming.
					Can_Reform=true;
				}
				//Maxの場合
				if(Tag_Lv>=10){
					// At level 10 or above, no next level is shown and no cost is offered.
					label_up1_after.text="Max";
					label_up2_after.text="Max";
					label_up3_after.text="Max";
					label_up4_after.text="Max";
					//資金のMAX化
					label_gold.text="无法改造";
					label_need.text="无法改造";
					Can_Reform=false;
				}
				break;
			case 2:
				label_name.text=Player_Fupao.Use_Name;
				Tag_Lv=Player_Fupao.Use_Lv;
				Tag_NextLv=Tag_Lv+1;
				Tag_Slv=Player_Fupao.Use_Slv;
				label_lv.text=Tag_Lv+"/10";
				bar_lv.barSize=Mathf.Clamp(Tag_Lv/10f,0,1);
				// Same shape as tab 1 with factor 1500; level 0, Slv 0 gives 1 × 1500 × 2 / 3 =
				// 1000.
				Lv_gold=(int)((Tag_Lv*Tag_Lv+1)*(1500*(Tag_Slv+2)/3f));
				Lv_need=(Tag_Lv*3+Tag_Slv+1)*2;
				//beforeの値を入力//攻撃力
				label_up1.text="攻击力：";
				label_up1_before.text=Player_Fupao.Use_Atk.ToString();
				//防御力
				label_up2.text="防御力：";
				label_up2_before.text=Player_Fupao.Use_Def.ToString();
				//弾倉上限
				label_up3.text="弹仓上限：";
				label_up3_before.text=Player_Fupao.Use_BulletMax.ToString();
				//重量
				label_up4.text="重量：";
				label_up4_before.text=(Player_Fupao.Use_Weight/100f).ToString("0.00")+"T";
				//色を属性に変更
				Up1.color=new Color(1,1,1,1);
				Up2.color=new Color(1,1,1,1);
				Up3.color=new Color(1,1,1,1);
				Up4.color=new Color(1,1,1,1);
				
				//12×（1+Lv×0.1）
				if(Tag_Lv<10){
					//afterの値を入力
					label_up1_after.text=((int)(PlayerPrefs.GetInt("Fupao"+Player_Fupao.Fupao_Num+"_Atk_Value")*(1+Tag_NextLv/10f))+Player.AtkUp_all).ToString();
					label_up2_after.text=((int)(PlayerPrefs.GetInt("Fupao"+Player_Fupao.Fupao_Num+"_Def_Value")*(1+Tag_NextLv/10f))).ToString();
					label_up3_after.text=((int)(PlayerPrefs.GetInt("Fupao"+Player_Fupao.Fupao_Num+"_BulletMax_Value")*(1+Tag_NextLv/10f))).ToString();
					label_up4_after.text=(PlayerPrefs.GetInt("Fupao"+Player_Fupao.Fupao_Num+"_Weight_Value")*(1+Tag_NextLv/10f)/100f).ToString("0.00")+"T";
					//資金とアイテムの表記
					label_gold.text=Lv_gold.ToString();
					label_need.text=PlayerPrefs.GetString("Items_fupaoNeed_name","")+" "+Lv_need+"个/拥有 "+PlayerPrefs.GetInt("Items_fupaoNeed",0)+"个";
					Can_Reform=true;
				}
				//Maxの場合
				if(Tag_Lv>=10){
					label_up1_after.text="Max";
					label_up2_after.text="Max";
					label_up3_after.text="Max";
					label_up4_after.text="Max";
					//資金のMAX化
					label_gold.text="无法改造";
					label_need.text="无法改造";
					Can_Reform=false;
				}
				break;
			case 3:
				label_name.text=Player_SE.Use_Name;
				Tag_Lv=Player_SE.Use_Lv;
				Tag_NextLv=Tag_Lv+1;
				Tag_Slv=Player_SE.Use_Slv;
				label_lv.text=Tag_Lv+"/10";
				bar_lv.barSize=Mathf.Clamp(Tag_Lv/10f,0,1);
				// Factor 2400; level 1, Slv 0 gives 2 × 1600 = 3200.
				Lv_gold=(int)((Tag_Lv*Tag_Lv+1)*(2400*(Tag_Slv+2)/3f));
				Lv_need=(Tag_Lv*3+Tag_Slv+1)*2;
				//beforeの値を入力//攻撃力
				label_up1.text="攻击力：";
				label_up1_before.text=Player_SE.Use_Atk.ToString();
				//防御力
				label_up2.text="防御力：";
				label_up2_before.text=Player_SE.Use_Def.ToString();
				//弾倉上限
				label_up3.text="弹仓上限：";
				label_up3_before.text=Player_SE.Use_BulletMax.ToString();
				//重量
				label_up4.text="重量：";
				label_up4_before.text=(Player_SE.Use_Weight/100f).ToString("0.00")+"T";
				//色を属性に変更
				Up1.color=new Color(1,1,1,1);
				Up2.color=new Color(1,1,1,1);
				Up3.color=new Color(1,1,1,1);
				Up4.color=new Color(1,1,1,1);
				
				//12×（1+Lv×0.1）
				if(Tag_Lv<10){
					//afterの値を入力
					label_up1_after.text=((int)(PlayerPrefs.GetInt("Se"+Player_SE.Se_Num+"_Atk_Value")*(1+Tag_NextLv/10f))+Player.AtkUp_all).ToString();
					label_up2_after.text=((int)(PlayerPrefs.GetInt("Se"+Player_SE.Se_Num+"_Def_Value")*(1+Tag_NextLv/10f))).ToString();
					label_up3_after.text=((int)(PlayerPrefs.GetInt("Se"+Player_SE.Se_Num+"_BulletMax_Value")*(1+Tag_NextLv/10f))).ToString();
					label_up4_after.text=(PlayerPrefs.GetInt("Se"+Player_SE.Se_Num+"_Weight_Value")*(1+Tag_NextLv/10f)/100f).ToString("0.00")+"T";
					//資金とアイテムの表記
					label_gold.text=Lv_gold.ToString();
					label_need.text=PlayerPrefs.GetString("Items_seNeed_name","")+" "+Lv_need+"个/拥有 "+PlayerPrefs.GetInt("Items_seNeed",0)+"个";
					Can_Reform=true;
				}
				//Maxの場合
				if(Tag_Lv>=10){
					label_up1_after.text="Max";
					label_up2_after.text="Max";
					label_up3_after.text="Max";
					label_up4_after.text="Max";
					//資金のMAX化
					label_gold.text="无法改造";
					label_need.text="无法改造";
					Can_Reform=false;
				}
				break;
			case 4:
				label_name.text=Player_Cpu.Use_Name;
				Tag_Lv=Player_Cpu.Use_Lv;
				Tag_NextLv=Tag_Lv+1;
				Tag_Slv=Player_Cpu.Use_Slv;
				label_lv.text=Tag_Lv+"/10";
				bar_lv.barSize=Mathf.Clamp(Tag_Lv/10f,0,1);
				// Same gold factor as tab 3.
				Lv_gold=(int)((Tag_Lv*Tag_Lv+1)*(2400*(Tag_Slv+2)/3f));
				Lv_need=(Tag_Lv*3+Tag_Slv+1)*2;
				//beforeの値を入力
				label_up1.text="瞄准速度：";
				// The first row on this tab shows the part's RotSpeed with two decimals in place
				// of attack.
				label_up1_before.text=(Player_Cpu.Use_RotSpeed).ToString("0.00");
				//防御力
				label_up2.text="防御力：";
				label_up2_before.text=Player_Cpu.Use_Def.ToString();
				//重量
				label_up3.text="重量：";
				label_up3_before.text=(Player_Cpu.Use_Weight/100f).ToString("0.00")+"T";
				// This tab has three stat rows, so the fourth row is blanked.
				label_up4.text="";
				label_up4_before.text="";
				//色を属性に変更
				Up1.color=new Color(1,1,1,1);
				Up2.color=new Color(1,1,1,1);
				Up3.color=new Color(1,1,1,1);
				// Alpha 0 hides the unused fourth row's sprite.
				Up4.color=new Color(0,0,0,0);
				
				//12×（1+Lv×0.1）
				if(Tag_Lv<10){
					//afterの値を入力
					label_up1_after.text=((int)(PlayerPrefs.GetInt("Cpu"+Player_Cpu.Cpu_Num+"_RotSpeed_Value")*(1+Tag_NextLv/10f))).ToString("0.00");
					label_up2_after.text=((int)(PlayerPrefs.GetInt("Cpu"+Player_Cpu.Cpu_Num+"_Def_Value")*(1+Tag_NextLv/10f))).ToString();
					label_up3_after.text=(PlayerPrefs.GetInt("Cpu"+Player_Cpu.Cpu_Num+"_Weight_Value")*(1+Tag_NextLv/10f)/100f).ToString("0.00")+"T";
					label_up4_after.text="";
					//資金とアイテムの表記
					label_gold.text=Lv_gold.ToString();
					label_need.text=PlayerPrefs.GetString("Items_cpuNeed_name","")+" "+Lv_need+"个/拥有 "+PlayerPrefs.GetInt("Items_cpuNeed",0)+"个";
					Can_Reform=true;
				}
				//Maxの場合
				if(Tag_Lv>=10){
					label_up1_after.text="Max";
					label_up2_after.text="Max";
					label_up3_after.text="Max";
					label_up4_after.text="";
					//資金のMAX化
					label_gold.text="无法改造";
					label_need.text="无法改造";
					Can_Reform=false;
				}
				break;
			case 5:
				label_name.text=Player_Power.Use_Name;
				Tag_Lv=Player_Power.Use_Lv;
				Tag_NextLv=Tag_Lv+1;
				Tag_Slv=Player_Power.Use_Slv;
				label_lv.text=Tag_Lv+"/10";
				bar_lv.barSize=Mathf.Clamp(Tag_Lv/10f,0,1);
				// Factor 2200; level 0, Slv 0 gives 2200 × 2 / 3 = 1466 after truncation.
				Lv_gold=(int)((Tag_Lv*Tag_Lv+1)*(2200*(Tag_Slv+2)/3f));
				Lv_need=(Tag_Lv*3+Tag_Slv+1)*2;
				//beforeの値を入力
				label_up1.text="移动速度：";
				// Move speed is shown multiplied by 100 with two decimals.
				label_up1_before.text=(Player_Power.Use_MoveSpeed*100).ToString("0.00");
				//防御力
				label_up2.text="防御力：";
				label_up2_before.text=Player_Power.Use_Def.ToString();
				//最大積載量
				label_up3.text="最大载重：";
				// Load capacity uses the same hundredths-of-a-ton scale as weight.
				label_up3_before.text=(Player_Power.Use_Max/100f).ToString("0.00")+"T";
				//重量
				label_up4.text="重量：";
				label_up4_before.text=(Player_Power.Use_Weight/100f).ToString("0.00")+"T";
				//色を属性に変更
				Up1.color=new Color(1,1,1,1);
				Up2.color=new Color(1,1,1,1);
				Up3.color=new Color(1,1,1,1);
				Up4.color=new Color(1,1,1,1);
				
				//12×（1+Lv×0.1）
				if(Tag_Lv<10){
					//afterの値を入力
					label_up1_after.text=((PlayerPrefs.GetFloat("Power"+Player_Power.Power_Num+"_MoveSpeed_Value")*(1+Tag_NextLv/10f))*100).ToString("0.00");
					label_up2_after.text=((int)(PlayerPrefs.GetInt("Power"+Player_Power.Power_Num+"_Def_Value")*(1+Tag_NextLv/10f))).ToString();
					label_up3_after.text=(PlayerPrefs.GetInt("Power"+Player_Power.Power_Num+"_Max_Value")*(1+Tag_NextLv/10f)/100f).ToString("0.00")+"T";
					label_up4_after.text=(PlayerPrefs.GetInt("Power"+Player_Power.Power_Num+"_Weight_Value")*(1+Tag_NextLv/10f)/100f).ToString("0.00")+"T";
					//資金とアイテムの表記
					label_gold.text=Lv_gold.ToString();
					label_need.text=PlayerPrefs.GetString("Items_powerNeed_name","")+" "+Lv_need+"个/拥有 "+PlayerPrefs.GetInt("Items_powerNeed",0)+"个";
					Can_Reform=true;
				}
				//Maxの場合
				if(Tag_Lv>=10){
					label_up1_after.text="Max";
					label_up2_after.text="Max";
					label_up3_after.text="Max";
					label_up4_after.text="Max";
					//資金のMAX化
					label_gold.text="无法改造";
					label_need.text="无法改造";
					Can_Reform=false;
				}
				break;
			case 6:
				label_name.text=Player_Chassis.Use_Name;
				Tag_Lv=Player_Chassis.Use_Lv;
				Tag_NextLv=Tag_Lv+1;
				Tag_Slv=Player_Chassis.Use_Slv;
				label_lv.text=Tag_Lv+"/10";
				bar_lv.barSize=Mathf.Clamp(Tag_Lv/10f,0,1);
				// Factor 4600; level 1, Slv 1 gives 2 × 4600 = 9200.
				Lv_gold=(int)((Tag_Lv*Tag_Lv+1)*(4600*(Tag_Slv+2)/3f));
				Lv_need=(Tag_Lv*3+Tag_Slv+1)*2;
				//beforeの値を入力
				label_up1.text="耐力值：";
				label_up1_before.text=Player_Chassis.Use_HpMax.ToString();
				//防御力
				label_up2.text="防御力：";
				label_up2_before.text=Player_Chassis.Use_Def.ToString();
				//重量
				label_up3.text="重量：";
				label_up3_before.text=(Player_Chassis.Use_Weight/100f).ToString("0.00")+"T";
				label_up4.text="";
				label_up4_before.text="";
				//色を属性に変更
				Up1.color=new Color(1,1,1,1);
				Up2.color=new Color(1,1,1,1);
				Up3.color=new Color(1,1,1,1);
				Up4.color=new Color(0,0,0,0);
				
				//12×（1+Lv×0.1）
				if(Tag_Lv<10){
					//afterの値を入力
					label_up1_after.text=(PlayerPrefs.GetInt("Chassis"+Player_Chassis.Chassis_Num+"_HpMax_Value")+Tag_NextLv*(PlayerPrefs.GetInt("Chassis"+Player_Chassis.Chassis_Num+"_HpMax_Value")/5)+Player_Chassis.UseExp_Lv*(Tag_NextLv+1)*(PlayerPrefs.GetInt("Chassis"+Player_Chassis.Chassis_Num+"_HpMax_Value")/10)+Player_Chassis.UseExp_Lv*(PlayerPrefs.GetInt("Chassis"+Player_Chassis.Chassis_Num+"_HpMax_Value")/5)).ToString();
					// Defense after adds 2 per UseExp_Lv on top of the scaled base.
					label_up2_after.text=((int)(PlayerPrefs.GetInt("Chassis"+Player_Chassis.Chassis_Num+"_Def_Value")*(1+Tag_NextLv/10f))+ Player_Chassis.UseExp_Lv*2).ToString();
					label_up3_after.text=(PlayerPrefs.GetInt("Chassis"+Player_Chassis.Chassis_Num+"_Weight_Value")*(1+Tag_NextLv/10f)/100f).ToString("0.00")+"T";
					label_up4_after.text="";
					//資金とアイテムの表記
					label_gold.text=Lv_gold.ToString();
					label_need.text=PlayerPrefs.GetString("Items_chassisNeed_name","")+" "+Lv_need+"个/拥有 "+PlayerPrefs.GetInt("Items_chassisNeed",0)+"个";
					Can_Reform=true;
				}
				//Maxの場合
				if(Tag_Lv>=10){
					label_up1_after.text="Max";
					label_up2_after.text="Max";
					label_up3_after.text="Max";
					label_up4_after.text="";
					//資金のMAX化
					label_gold.text="无法改造";
					label_need.text="无法改造";
					Can_Reform=false;
				}
				break;
			}
		}
	}
}
