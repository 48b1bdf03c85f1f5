/*
 * Each list entry refreshes its labels every LateUpdate. It reads PlayerPrefs keys built from a
 * category prefix chosen by UI_2Jdk.UI_ZB_Num plus its own Num. Most stats are scaled by level as
 * value*(1+Lv/10). The use button ends up as equip, in use (disabled) or get. Update destroys the
 * entry and resets its ZBliebiao_on character once UI_2Jdk.on is false while this list is still
 * selected, so UI_2Jdk_ZBliebiao can add that ID again on the next rebuild.
 */
using UnityEngine;

public class UI_2Jdk_ZBliebiao_button : MonoBehaviour {

	public UILabel button_label;
	public int Num;
	public UIButton Button_Use;
	
	
	public UISprite icon;
	public UILabel label_Name;
	public UILabel label_Atk;
	public UILabel label_Def;
	public UILabel label_Bullet;
	public UILabel label_Naijiu;
	public UILabel label_Weight;
	public UILabel label_Miaoshu;
	public UILabel label_Shuxing;
	
	/// <summary>
	/// Read afresh each frame; each level adds 10% to the scaled stats.
	/// </summary>
	int Tag_Lv;
	
	void Update () {
		if(UI_fire.UI_open==true&&UI_2Jdk.UI_2jdk_Num==2&&UI_2Jdk.on==false)
		{
			// The flag is reset before Destroy so AddZB_button can add this ID again.
			UI_2Jdk_ZBliebiao.ZBliebiao_on=UI_2Jdk_ZBliebiao.ZBliebiao_on.Remove(Num,1);
			UI_2Jdk_ZBliebiao.ZBliebiao_on=UI_2Jdk_ZBliebiao.ZBliebiao_on.Insert(Num,"0");
				Destroy(gameObject);
		}
	}
			
	void LateUpdate () {
		if(UI_fire.UI_open==true)
		{
			switch(UI_2Jdk.UI_ZB_Num)
			{
				case 1:	
					icon.spriteName="Items_Zhupao"+Num;
					label_Name.text=PlayerPrefs.GetString("Zhupao"+Num+"_Name",string.Empty);
					Tag_Lv=PlayerPrefs.GetInt("Zhupao"+Num+"_Lv",0);
					// Attack is the stored base times (1+Lv/10) plus Player.AtkUp_all: base 40 at
					// Lv 5 with AtkUp_all 5 gives 40*1.5+5 = 65.
					label_Atk.text=((PlayerPrefs.GetInt("Zhupao"+Num+"_Atk_Value",0)*(1+Tag_Lv/10f))+Player.AtkUp_all).ToString();
					label_Def.text=((PlayerPrefs.GetInt("Zhupao"+Num+"_Def_Value",0)*(1+Tag_Lv/10f))).ToString();
					// Shows current bullets over the maximum; the maximum is scaled and then
					// truncated: 15 at Lv 5 gives 22.5, shown as 22.
					label_Bullet.text=PlayerPrefs.GetInt("Zhupao"+Num+"_Bullet",0)+"/"+((int)(PlayerPrefs.GetInt("Zhupao"+Num+"_BulletMax_Value",0)*(1+Tag_Lv/10f))).ToString();
					// Durability defaults to 100 when the key is missing and is shown out of a
					// fixed 100.
					label_Naijiu.text=PlayerPrefs.GetInt("Zhupao"+Num+"_Naijiu",100)+"/100";
					// Weight is scaled, divided by 100 and shown with two decimals plus T: 250 at
					// Lv 0 shows 2.50T.
					label_Weight.text=((PlayerPrefs.GetInt("Zhupao"+Num+"_Weight_Value",0)*(1+Tag_Lv/10f))/100f).ToString("0.00")+"T";
					
					// Gives the use button's own script this entry's ID every frame, so its click
					// acts on this entry.
					Button_Use.GetComponent<UI_2Jdk_ZBliebiao_button_Use>().Num=Num;
					// The three checks run in order and the last match wins: an unowned ID 2 shows
					// the get label, enabled, even while it is the equipped one.
					if(Player_Zhupao.Zhupao_Num!=Num)
					{
						button_label.text="装备";
						Button_Use.GetComponent<UIButton>().isEnabled=true;button_label.color=new Color(1.0f,1.0f,1.0f);
					}
					if(Player_Zhupao.Zhupao_Num==Num)
					{
						button_label.text="使用中";
						// The equipped entry's button is disabled and its label recoloured.
						Button_Use.GetComponent<UIButton>().isEnabled=false;button_label.color=new Color(0.8f,0.5f,0.2f);
					}
					if(Num==2&&PlayerPrefs.GetInt("Zhupao2_Have",0)==0)
					{
						button_label.text="获取";
						Button_Use.GetComponent<UIButton>().isEnabled=true;button_label.color=new Color(1.0f,1.0f,1.0f);
					}
					break;
				// Same steps as case 1, using the Fupao prefix and Player_Fupao.Fupao_Num for the
				// equipped check.
				case 2:	
					icon.spriteName="Items_Fupao"+Num;
					label_Name.text=PlayerPrefs.GetString("Fupao"+Num+"_Name",string.Empty);
					Tag_Lv=PlayerPrefs.GetInt("Fupao"+Num+"_Lv",0);
					label_Atk.text=((PlayerPrefs.GetInt("Fupao"+Num+"_Atk_Value",0)*(1+Tag_Lv/10f))+Player.AtkUp_all).ToString();
					label_Def.text=((PlayerPrefs.GetInt("Fupao"+Num+"_Def_Value",0)*(1+Tag_Lv/10f))).ToString();
					label_Bullet.text=PlayerPrefs.GetInt("Fupao"+Num+"_Bullet",0)+"/"+((int)(PlayerPrefs.GetInt("Fupao"+Num+"_BulletMax_Value",0)*(1+Tag_Lv/10f))).ToString();
					label_Naijiu.text=PlayerPrefs.GetInt("Fupao"+Num+"_Naijiu",100)+"/100";
					label_Weight.text=((PlayerPrefs.GetInt("Fupao"+Num+"_Weight_Value",0)*(1+Tag_Lv/10f))/100f).ToString("0.00")+"T";
					
					Button_Use.GetComponent<UI_2Jdk_ZBliebiao_button_Use>().Num=Num;
					if(Player_Fupao.Fupao_Num!=Num)
					{
						button_label.text="装备";
						Button_Use.GetComponent<UIButton>().isEnabled=true;button_label.color=new Color(1.0f,1.0f,1.0f);
					}
					if(Player_Fupao.Fupao_Num==Num)
					{
						button_label.text="使用中";
						Button_Use.GetComponent<UIButton>().isEnabled=false;button_label.color=new Color(0.8f,0.5f,0.2f);
					}
					if(Num==2&&PlayerPrefs.GetInt("Fupao2_Have",0)==0)
					{
						button_label.text="获取";
						Button_Use.GetComponent<UIButton>().isEnabled=true;button_label.color=new Color(1.0f,1.0f,1.0f);
					}
					break;
				// Same steps as case 1, using the Se prefix and Player_SE.Se_Num.
				case 3:	
					icon.spriteName="Items_Se"+Num;
					label_Name.text=PlayerPrefs.GetString("Se"+Num+"_Name",string.Empty);
					Tag_Lv=PlayerPrefs.GetInt("Se"+Num+"_Lv",0);
					label_Atk.text=((PlayerPrefs.GetInt("Se"+Num+"_Atk_Value",0)*(1+Tag_Lv/10f))+Player.AtkUp_all).ToString();
					label_Def.text=((PlayerPrefs.GetInt("Se"+Num+"_Def_Value",0)*(1+Tag_Lv/10f))).ToString();
					label_Bullet.text=PlayerPrefs.GetInt("Se"+Num+"_Bullet",0)+"/"+((int)(PlayerPrefs.GetInt("Se"+Num+"_BulletMax_Value",0)*(1+Tag_Lv/10f))).ToString();
					label_Naijiu.text=PlayerPrefs.GetInt("Se"+Num+"_Naijiu",100)+"/100";
					label_Weight.text=((PlayerPrefs.GetInt("Se"+Num+"_Weight_Value",0)*(1+Tag_Lv/10f))/100f).ToString("0.00")+"T";
					
					Button_Use.GetComponent<UI_2Jdk_ZBliebiao_button_Use>().Num=Num;
					if(Player_SE.Se_Num!=Num)
					{
						button_label.text="装备";
						Button_Use.GetComponent<UIButton>().isEnabled=true;button_label.color=new Color(1.0f,1.0f,1.0f);
					}
					if(Player_SE.Se_Num==Num)
					{
						button_label.text="使用中";
						Button_Use.GetComponent<UIButton>().isEnabled=false;button_label.color=new Color(0.8f,0.5f,0.2f);
					}
					if(Num==2&&PlayerPrefs.GetInt("Se2_Have",0)==0)
					{
						button_label.text="获取";
						Button_Use.GetComponent<UIButton>().isEnabled=true;button_label.color=new Color(1.0f,1.0f,1.0f);
					}
					break;
				// Categories 4 to 6 never write label_Atk or label_Bullet. They show one extra
				// attribute in label_Miaoshu and label_Shuxing instead.
				case 4:	
					icon.spriteName="Items_Cpu"+Num;
					label_Name.text=PlayerPrefs.GetString("Cpu"+Num+"_Name",string.Empty);
					Tag_Lv=PlayerPrefs.GetInt("Cpu"+Num+"_Lv",0);
					// Aiming speed is scaled by level and shown with two decimals.
					label_Miaoshu.text="瞄准速度";label_Shuxing.text=((PlayerPrefs.GetInt("Cpu"+Num+"_RotSpeed_Value",0)*(1+Tag_Lv/10f))).ToString("0.00");
					label_Def.text=((PlayerPrefs.GetInt("Cpu"+Num+"_Def_Value",0)*(1+Tag_Lv/10f))).ToString();
					label_Naijiu.text=PlayerPrefs.GetInt("Cpu"+Num+"_Naijiu",100)+"/100";
					label_Weight.text=((PlayerPrefs.GetInt("Cpu"+Num+"_Weight_Value",0)*(1+Tag_Lv/10f))/100f).ToString("0.00")+"T";
					
					Button_Use.GetComponent<UI_2Jdk_ZBliebiao_button_Use>().Num=Num;
					if(Player_Cpu.Cpu_Num!=Num)
					{
						button_label.text="装备";
						Button_Use.GetComponent<UIButton>().isEnabled=true;button_label.color=new Color(1.0f,1.0f,1.0f);
					}
					if(Player_Cpu.Cpu_Num==Num)
					{
						button_label.text="使用中";
						Button_Use.GetComponent<UIButton>().isEnabled=false;button_label.color=new Color(0.8f,0.5f,0.2f);
					}
					if(Num==2&&PlayerPrefs.GetInt("Cpu2_Have",0)==0)
					{
						button_label.text="获取";
						Button_Use.GetComponent<UIButton>().isEnabled=true;button_label.color=new Color(1.0f,1.0f,1.0f);
					}
					break;
				case 5:	
					icon.spriteName="Items_Power"+Num;
					label_Name.text=PlayerPrefs.GetString("Power"+Num+"_Name",string.Empty);
					Tag_Lv=PlayerPrefs.GetInt("Power"+Num+"_Lv",0);
					// Move speed is read as a float, scaled by level and multiplied by 100 for
					// display: 0.05 at Lv 0 shows 5.00.
					label_Miaoshu.text="移动速度";label_Shuxing.text=((PlayerPrefs.GetFloat("Power"+Num+"_MoveSpeed_Value",0)*(1+Tag_Lv/10f))*100f).ToString("0.00");
					label_Def.text=((PlayerPrefs.GetInt("Power"+Num+"_Def_Value",0)*(1+Tag_Lv/10f))).ToString();
					label_Naijiu.text=PlayerPrefs.GetInt("Power"+Num+"_Naijiu",100)+"/100";
					label_Weight.text=((PlayerPrefs.GetInt("Power"+Num+"_Weight_Value",0)*(1+Tag_Lv/10f))/100f).ToString("0.00")+"T";
					
					Button_Use.GetComponent<UI_2Jdk_ZBliebiao_button_Use>().Num=Num;
					if(Player_Power.Power_Num!=Num)
					{
						button_label.text="装备";
						Button_Use.GetComponent<UIButton>().isEnabled=true;button_label.color=new Color(1.0f,1.0f,1.0f);
					}
					if(Player_Power.Power_Num==Num)
					{
						button_label.text="使用中";
						Button_Use.GetComponent<UIButton>().isEnabled=false;button_label.color=new Color(0.8f,0.5f,0.2f);
					}
					if(Num==2&&PlayerPrefs.GetInt("Power2_Have",0)==0)
					{
						button_label.text="获取";
						Button_Use.GetComponent<UIButton>().isEnabled=true;button_label.color=new Color(1.0f,1.0f,1.0f);
					}
					break;
				case 6:	
					icon.spriteName="Items_Chassis"+Num;
					label_Name.text=PlayerPrefs.GetString("Chassis"+Num+"_Name",string.Empty);
					Tag_Lv=PlayerPrefs.GetInt("Chassis"+Num+"_Lv",0);
					// The trait text is shown exactly as stored, with no scaling.
					label_Miaoshu.text="特性";label_Shuxing.text=PlayerPrefs.GetString("Chassis"+Num+"_TX",string.Empty);
					// Defence here adds 2 per level of the matching USEexp key, which defaults to
					// 1: base 10 at Lv 0 with USEexp level 3 gives 10+6 = 16.
					label_Def.text=(PlayerPrefs.GetInt("Chassis"+Num+"_Def_Value",0)*(1+Tag_Lv/10f)+PlayerPrefs.GetInt("USEexp"+Num+"_Lv",1)*2).ToString();
					// This category shows no durability figure.
					label_Naijiu.text="-/-";
					label_Weight.text=((PlayerPrefs.GetInt("Chassis"+Num+"_Weight_Value",0)*(1+Tag_Lv/10f))/100f).ToString("0.00")+"T";
					
					Button_Use.GetComponent<UI_2Jdk_ZBliebiao_button_Use>().Num=Num;
					// Equip, in-use and get labels follow the same order and last-match rule as
					// case 1, using Player_Chassis.Chassis_Num.
					if(Player_Chassis.Chassis_Num!=Num)
					{
						button_label.text="装备";
						Button_Use.GetComponent<UIButton>().isEnabled=true;button_label.color=new Color(1.0f,1.0f,1.0f);
					}
					if(Player_Chassis.Chassis_Num==Num)
					{
						button_label.text="使用中";
						Button_Use.GetComponent<UIButton>().isEnabled=false;button_label.color=new Color(0.8f,0.5f,0.2f);
					}
					if(Num==2&&PlayerPrefs.GetInt("Chassis2_Have",0)==0)
					{
						button_label.text="获取";
						Button_Use.GetComponent<UIButton>().isEnabled=true;button_label.color=new Color(1.0f,1.0f,1.0f);
					}
					break;
			}
		}
	}
}
