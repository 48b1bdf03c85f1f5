/*
 * Makes a hidden box whose collected state is one character per slot in Game.Save_Items_Hide_Num,
 * which is also saved to PlayerPrefs. Start pads that string with '0' characters when it is too
 * short, and destroys the box if its slot already reads "1". While the fire UI is closed,
 * LateUpdate checks once a second and plays "on" or "off" according to Player.Lock_Tag_UI_on,
 * rerunning Start while the flag is on. Clicking while the flag is on grants the item picked by
 * Items_Num, destroys the box and writes "1" into its slot.
 */
using UnityEngine;

public class Items_Hide_GetBox : MonoBehaviour {
	/// <summary>
	/// Seconds gathered since the last once-a-second check.
	/// </summary>
	float timer;
	public Animator Box_an;
	/// <summary>
	/// Index of this box's character in the save string. A negative value would make Substring and
	/// Remove throw.
	/// </summary>
	public int This_Num;//这个存档位置信息
	public int Items_Num;//这是什么物品

    void Start() {
		// Padding is added only once per call. If the longer string is still no longer than
		// This_Num, the slot stays out of range, so the check below is skipped and clicks do
		// nothing.
		if(Game.Save_Items_Hide_Num.Length<=This_Num){//Save.GetString不足以让其在存档末尾添加一位，长度改变，因此令
			Game.Save_Items_Hide_Num=Game.Save_Items_Hide_Num.Insert(Game.Save_Items_Hide_Num.Length,"00000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
			PlayerPrefs.SetString("Save_Items_Hide_Num",Game.Save_Items_Hide_Num);//储存，初始化一下
		}

		// The length test is repeated so Substring never reads past the end. For example, with
		// length 5 and This_Num 5 the box simply stays.
		if(Game.Save_Items_Hide_Num.Length>This_Num&&Game.Save_Items_Hide_Num.Substring(This_Num,1)=="1"){
			Destroy(gameObject);
		}
    }

    void LateUpdate() {
		if(!UI_fire.UI_open){//对说话的UI类似的开关状态检测，为了兼容UI界面
			// deltaTime is added before the compare. Frames of 0.4, 0.4 and 0.3 reach 1.1 and
			// fire, then the timer is zeroed and the extra 0.1 is lost.
			if((timer+=Time.deltaTime)>=1){//每一秒执行一次
				timer=0;
				if(Player.Lock_Tag_UI_on){//如果是解锁对话时间，则箱子发光并再次更新控制，激活刚刚解锁的箱子
					Box_an.Play("on");
					// Rerunning Start pads the string again if needed, and removes this box if its
					// slot was set to "1" since the scene loaded.
					Start ();
				}
				if(!Player.Lock_Tag_UI_on){
					Box_an.Play("off");
				}
			}
		}
	}

 	void OnMouseDown(){
		// This uses the same bound as the Remove and Insert below, so the save update cannot go
		// out of range.
		if(Player.Lock_Tag_UI_on&&Game.Save_Items_Hide_Num.Length>This_Num){//如果点击箱子时允许点箱子
			// Each listed Items_Num maps to one item key given in a quantity of 1. Values not
			// listed, such as 24 or 1000, fall to the default and give the same reward as case 0.
			switch(Items_Num){
			case 0://金币
				Game.GetCold(1);
				UI_fire.Say_right_on=true;
				UI_All.Tip("获得 金币 × 1");
				break;
			case 1://猪炮弹头
				Game_Items.Get_Items("Items_zhupaoNeed",1,true);
				break;
			case 2://伏炮弹头
				Game_Items.Get_Items("Items_fupaoNeed",1,true);
				break;
			case 3://双头炮弹头
				Game_Items.Get_Items("Items_seNeed",1,true);
				break;
			case 4://cpu
				Game_Items.Get_Items("Items_cpuNeed",1,true);
				break;
			case 5://芯片
				Game_Items.Get_Items("Items_powerNeed",1,true);
				break;
			case 6://底盘
				Game_Items.Get_Items("Items_chassisNeed",1,true);
				break;
			case 7://破钱包
				Game_Items.Get_Items("Items_wallet1",1,true);
				break;
			case 8://好一点的钱包
				Game_Items.Get_Items("Items_wallet2",1,true);
				break;
			case 9://坚固的钱包
				Game_Items.Get_Items("Items_wallet3",1,true);
				break;
			case 10://破护甲包
				Game_Items.Get_Items("Items_Armoredbag1",1,true);
				break;
			case 11://更坚固的护甲包
				Game_Items.Get_Items("Items_Armoredbag2",1,true);
				break;
			case 12://坚固的护甲包
				Game_Items.Get_Items("Items_Armoredbag3",1,true);
				break;
			case 13://傀儡
				Game_Items.Get_Items("Items_muppet",1,true);
				break;
			case 14://急救包
				Game_Items.Get_Items("Items_repairkit",1,true);
				break;
			case 15://血包1
				Game_Items.Get_Items("Items_hp1",1,true);
				break;
			case 16://血包2
				Game_Items.Get_Items("Items_hp2",1,true);
				break;
			case 17://血包3
				Game_Items.Get_Items("Items_hp3",1,true);
				break;
			case 18://血包4
				Game_Items.Get_Items("Items_hp4",1,true);
				break;
			case 19://血包5
				Game_Items.Get_Items("Items_hp5",1,true);
				break;
			case 20://炮弹
				Game_Items.Get_Items("Items_BulletZhupao",1,true);
				break;
			case 21://安全钻头
				Game_Items.Get_Items("Items_chuanzhenNeed",1,true);
				break;
			case 22://双头弹头
				Game_Items.Get_Items("Items_BulletSE",1,true);
				break;
			case 23://宝藏
				Game_Items.Get_Items("Items_Chest",1,true);
				break;
			case 26://必杀技引擎
				Game_Items.Get_Items("Items_SpecialSkill_1",1,true);
				break;
			case 27://必杀技核心
				Game_Items.Get_Items("Items_SpecialSkill_2",1,true);
				break;
			case 28://必杀技芯片
				Game_Items.Get_Items("Items_SpecialSkill_3",1,true);
				break;
			case 29://必杀技网
				Game_Items.Get_Items("Items_SpecialSkill_4",1,true);
				break;
			case 30://必杀技装甲
				Game_Items.Get_Items("Items_SpecialSkill_5",1,true);
				break;
			case 31://必杀技电源
				Game_Items.Get_Items("Items_SpecialSkill_6",1,true);
				break;
			case 32://必杀技辐射管
				Game_Items.Get_Items("Items_SpecialSkill_7",1,true);
				break;
			case 40://轮胎
				Game_Items.Get_Items("Items_WornTyre",1,true);
				break;
			case 41://硬币
				Game_Items.Get_Items("Items_Coin",1,true);
				break;
			case 42://小石子
				Game_Items.Get_Items("Items_Pebble",1,true);
				break;
			case 45://夜光石
				Game_Items.Get_Items("Items_GlowStones",1,true);
				break;
			case 46://破布
				Game_Items.Get_Items("Items_Rag",1,true);
				break;
			case 49://伪装纸
				Game_Items.Get_Items("Items_Camouflage",1,true);
				break;
			case 50://聚合物
				Game_Items.Get_Items("Items_Olefin",1,true);
				break;
			case 51://冷却器
				Game_Items.Get_Items("Items_AirConditioner",1,true);
				break;
			case 53://雷达
				Game_Items.Get_Items("Items_Radar",1,true);
				break;
			case 57://老电子
				Game_Items.Get_Items("Items_OldElectron",1,true);
				break;
			case 58://螺丝钉
				Game_Items.Get_Items("Items_Screw",1,true);
				break;
			case 59://金属块
				Game_Items.Get_Items("Items_Scrap",1,true);
				break;
			case 65://虎食
				Game_Items.Get_Items("Items_TigerFood",1,true);
				break;
			case 66://钨金属
				Game_Items.Get_Items("Items_StrongHair",1,true);
				break;
			case 68://铁
				Game_Items.Get_Items("Items_Iron",1,true);
				break;
			case 88://炮弹
				Game_Items.Get_Items("Items_BulletFupao",1,true);
				break;
			case 89://人类血包1
				Game_Items.Get_Items("Items_Human_Hp1",1,true);
				break;
			case 90://人类血包2
				Game_Items.Get_Items("Items_Human_Hp2",1,true);
				break;
			case 91://人类血包3
				Game_Items.Get_Items("Items_Human_Hp3",1,true);
				break;
			case 92://人类血包4
				Game_Items.Get_Items("Items_Human_Hp4",1,true);
				break;
			case 93://芯片
				Game_Items.Get_Items("Items_Human_Power",1,true);
				break;
			case 1001://获得伏炮
				Player_Fupao.GetWeapon(4,1);
				break;
			case 1002://获得冲击炮
				Player_SE.GetWeapon(3,1);
				break;
			default://啥都不是给块钱
				Game.GetCold(1);
				UI_fire.Say_right_on=true;
				UI_All.Tip("获得 金币 × 1");
				break;
			}
			// Unity delays the destroy until the end of the frame, so the save update below still
			// runs.
			Destroy(gameObject);
			// Remove followed by Insert replaces exactly one character and keeps the length. For
			// example, "0100" with This_Num 2 becomes "010" and then "0110".
			Game.Save_Items_Hide_Num=Game.Save_Items_Hide_Num.Remove(This_Num,1);//更新存档
			Game.Save_Items_Hide_Num=Game.Save_Items_Hide_Num.Insert(This_Num,"1");//更新存档
			// This saves the string under the same key Start writes, so the collected flag lasts
			// beyond this session.
			PlayerPrefs.SetString("Save_Items_Hide_Num",Game.Save_Items_Hide_Num);//储存
		}
	}
}
