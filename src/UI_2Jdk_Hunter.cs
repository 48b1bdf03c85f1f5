/*
 * Shows one bounty on the wanted board: the target picked by the static Wanted_Num gets its icon,
 * name, hint and reward, and once killed, its recorded kill times. The work runs in LateUpdate
 * only while a UI is open with UI_Num 1 and the static ReTurn flag is set. The flag is cleared at
 * once, so each request rebuilds the display a single time instead of every frame. Kill state
 * comes from the Game.Boss_*_Kill fields, and times come from PlayerPrefs keys named
 * Boss_<target>_KillTimerBest and _KillTimerNow.
 */
using UnityEngine;

public class UI_2Jdk_Hunter : MonoBehaviour {

	/// <summary>
	/// Only 0 to 10 and 30 have entries; any other value updates no icon, name or reward, and with
	/// both times at 0 it blanks the time labels.
	/// </summary>
	public static int Wanted_Num;

	public UISprite icon_Wanted;
	public UILabel label_name;
	public UILabel label_wanted;
	/// <summary>
	/// Wanted_tip and Wanted_gold are static and set per target here, but this class does not draw
	/// them.
	/// </summary>
	public static string Wanted_tip;
	public static int Wanted_gold;
	public UILabel label_timerBest;
	public UILabel label_timerNow;
	/// <summary>
	/// Set to 10 in Start, the top of the 0 to 10 run; case 30 lies outside it.
	/// </summary>
	public static int Wanted_NumMax;

	/// <summary>
	/// Seconds read from PlayerPrefs for the current target; both are zeroed before the switch, so
	/// a target not yet killed shows no times.
	/// </summary>
	float timerBest;
	float timerNow;

	void Start () {
		Wanted_NumMax = 10;
	}
	
	void LateUpdate () {
		if(UI_fire.UI_open) {
			if(UI_fire.UI_Num == 1) {
				// Clearing ReTurn here stops the switch and the PlayerPrefs reads from repeating
				// on every frame.
				if(ReTurn) {
					ReTurn = false;
					timerBest = 0;
					timerNow = 0;
					switch(Wanted_Num) {
						case 0:
							icon_Wanted.spriteName = "wanted_StarAnt";
							label_name.text = "流星蚁";
							Wanted_tip = "听闻在拉多镇的蚂蚁洞穴深处";
							Wanted_gold = 8000;
							// Kill 0 shows the reward, and Kill 1 shows the killed text and loads
							// the times; any other value leaves label_wanted as it was.
							if(Game.Boss_StarAnt_Kill == 0) {
								label_wanted.text = "8000G";
							}
							if(Game.Boss_StarAnt_Kill == 1) {
								label_wanted.text = "已击破";
								timerBest = PlayerPrefs.GetFloat("Boss_StarAnt_KillTimerBest", 0);
								timerNow = PlayerPrefs.GetFloat("Boss_StarAnt_KillTimerNow", 0);
							}
							break;
						case 1:
							icon_Wanted.spriteName = "wanted_StoneRover";
							label_name.text = "巨石漫游者";
							Wanted_tip = "听闻在拉多镇的森林洞穴深处";
							Wanted_gold = 12000;
							if(Game.Boss_StoneRover_Kill == 0) {
								// Reward labels are literals with a comma every four digits
								// (1,2000G for 12000) and are not built from Wanted_gold, so
								// changing a reward takes both edits.
								label_wanted.text = "1,2000G";
							}
							if(Game.Boss_StoneRover_Kill == 1) {
								label_wanted.text = "已击破";
								timerBest = PlayerPrefs.GetFloat("Boss_StoneRover_KillTimerBest", 0);
								timerNow = PlayerPrefs.GetFloat("Boss_StoneRover_KillTimerNow", 0);
							}
							break;
						case 2:
							icon_Wanted.spriteName = "wanted_DesertCrocodile";
							label_name.text = "沙漠巨鳄";
							Wanted_tip = "在波布附近，城镇警察也对付不了的大怪物啊";
							Wanted_gold = 16000;
							if(Game.Boss_DesertCrocodile_Kill == 0) {
								label_wanted.text = "1,6000G";
							}
							if(Game.Boss_DesertCrocodile_Kill == 1) {
								label_wanted.text = "已击破";
								timerBest = PlayerPrefs.GetFloat("Boss_DesertCrocodile_KillTimerBest", 0);
								timerNow = PlayerPrefs.GetFloat("Boss_DesertCrocodile_KillTimerNow", 0);
							}
							break;
						case 3:
							icon_Wanted.spriteName = "wanted_DeathTruck";
							label_name.text = "死亡卡车";
							Wanted_tip = "听说是由亡灵控制的战车";
							Wanted_gold = 22000;
							if(Game.Boss_DeathTruck_Kill == 0) {
								label_wanted.text = "2,2000G";
							}
							if(Game.Boss_DeathTruck_Kill == 1) {
								label_wanted.text = "已击破";
								timerBest = PlayerPrefs.GetFloat("Boss_DeathTruck_KillTimerBest", 0);
								timerNow = PlayerPrefs.GetFloat("Boss_DeathTruck_KillTimerNow", 0);
							}
							break;
						case 4:
							icon_Wanted.spriteName = "wanted_MachineCrab";
							label_name.text = "生化巨蟹";
							Wanted_tip = "在那些污染严重的水，总会出现一些想不到的东西";
							Wanted_gold = 23500;
							if(Game.Boss_MachineCrab_Kill == 0) {
								label_wanted.text = "2,3500G";
							}
							if(Game.Boss_MachineCrab_Kill == 1) {
								label_wanted.text = "已击破";
								timerBest = PlayerPrefs.GetFloat("Boss_MachineCrab_KillTimerBest", 0);
								timerNow = PlayerPrefs.GetFloat("Boss_MachineCrab_KillTimerNow", 0);
							}
							break;
						case 5:
							icon_Wanted.spriteName = "wanted_RageTank";
							label_name.text = "狂暴坦克";
							Wanted_tip = "装载旧式电脑的坦克，在洛克码头附近出没，让商旅们头疼的怪物";
							Wanted_gold = 28000;
							if(Game.Boss_RageTank_Kill == 0) {
								label_wanted.text = "2,8000G";
							}
							if(Game.Boss_RageTank_Kill == 1) {
								label_wanted.text = "已击破";
								timerBest = PlayerPrefs.GetFloat("Boss_RageTank_KillTimerBest", 0);
								timerNow = PlayerPrefs.GetFloat("Boss_RageTank_KillTimerNow", 0);
							}
							break;
						case 6:
							icon_Wanted.spriteName = "wanted_GarbageLord";
							label_name.text = "废墟领主";
							Wanted_tip = "听说在洛克峡谷的垃圾场，以前是用来处理垃圾的巨型机器人";
							Wanted_gold = 45000;
							if(Game.Boss_GarbageLord_Kill == 0) {
								label_wanted.text = "4,5000G";
							}
							if(Game.Boss_GarbageLord_Kill == 1) {
								label_wanted.text = "已击破";
								timerBest = PlayerPrefs.GetFloat("Boss_GarbageLord_KillTimerBest", 0);
								timerNow = PlayerPrefs.GetFloat("Boss_GarbageLord_KillTimerNow", 0);
							}
							break;
						case 7:
							icon_Wanted.spriteName = "wanted_Amoeba";
							label_name.text = "嗜血变形虫";
							Wanted_tip = "曾经有人在某个洞穴里遇到，吓得赶紧跑了";
							Wanted_gold = 46000;
							if(Game.Boss_Amoeba_Kill == 0) {
								label_wanted.text = "4,6000G";
							}
							if(Game.Boss_Amoeba_Kill == 1) {
								label_wanted.text = "已击破";
								timerBest = PlayerPrefs.GetFloat("Boss_Amoeba_KillTimerBest", 0);
								timerNow = PlayerPrefs.GetFloat("Boss_Amoeba_KillTimerNow", 0);
							}
							break;
						case 8:
							icon_Wanted.spriteName = "wanted_GeminiShark";
							label_name.text = "双子鲨";
							Wanted_tip = "暂时没有任何信息";
							Wanted_gold = 42000;
							if(Game.Boss_GeminiShark_Kill == 0) {
								label_wanted.text = "4,2000G";
							}
							if(Game.Boss_GeminiShark_Kill == 1) {
								label_wanted.text = "已击破";
								timerBest = PlayerPrefs.GetFloat("Boss_GeminiShark_KillTimerBest", 0);
								timerNow = PlayerPrefs.GetFloat("Boss_GeminiShark_KillTimerNow", 0);
							}
							break;
						case 9:
							icon_Wanted.spriteName = "wanted_SandWorm";
							label_name.text = "巨大荒野蠕虫";
							Wanted_tip = "曾经在列车的运输路线上出现过，旅行商人因此遭受过不少损失";
							Wanted_gold = 50000;
							if(Game.Boss_SandWorm_Kill == 0) {
								label_wanted.text = "5,0000G";
							}
							if(Game.Boss_SandWorm_Kill == 1) {
								label_wanted.text = "已击破";
								timerBest = PlayerPrefs.GetFloat("Boss_SandWorm_KillTimerBest", 0);
								timerNow = PlayerPrefs.GetFloat("Boss_SandWorm_KillTimerNow", 0);
							}
							break;
						case 10:
							icon_Wanted.spriteName = "wanted_Ufo";
							label_name.text = "巨大侦查者";
							Wanted_tip = "有的猎人发现巨大的飞行物体";
							Wanted_gold = 105000;
							if(Game.Boss_Ufo_Kill == 0) {
								label_wanted.text = "10,5000G";
							}
							if(Game.Boss_Ufo_Kill == 1) {
								label_wanted.text = "已击破";
								timerBest = PlayerPrefs.GetFloat("Boss_Ufo_KillTimerBest", 0);
								timerNow = PlayerPrefs.GetFloat("Boss_Ufo_KillTimerNow", 0);
							}
							break;
						case 30:
							icon_Wanted.spriteName = "wanted_gemasiTank";
							label_name.text = "戈麦斯战车";
							Wanted_tip = "组织首领，经常出现在边境";
							Wanted_gold = 140000;
							if(Game.Boss_gemasiTank_Kill == 0) {
								label_wanted.text = "14,0000G";
							}
							if(Game.Boss_gemasiTank_Kill == 1) {
								label_wanted.text = "已击破";
								timerBest = PlayerPrefs.GetFloat("Boss_gemasiTank_KillTimerBest", 0);
								timerNow = PlayerPrefs.GetFloat("Boss_gemasiTank_KillTimerNow", 0);
							}
							break;
					}

					// Times show only when timerNow is nonzero: a zero best then shows -:-:-, and
					// a zero timerNow blanks both labels even if a best exists.
					if(timerNow != 0) {
						if(timerBest != 0) {
						// Whole seconds become hours:minutes:seconds: 3725.4 gives
						// (int)(3725.4/3600)=1, 3725/60%60=2 and 3725%60=5, shown as 01:02:05.
						// Hours are not capped, so past 99 they take more than two digits.
						label_timerBest.text = "最高纪录 " + ((int)(timerBest / 3600f)).ToString("00") + ":" + (Mathf.Clamp((int)timerBest / 60 % 60, 0, 59)).ToString("00") + ":" + (Mathf.Clamp((int)timerBest % 60, 0, 59)).ToString("00");
						}
						if(timerBest == 0) {
							label_timerBest.text = "最高纪录 -:-:-";
						}
						label_timerNow.text = "击杀时间 " + ((int)(timerNow / 3600f)).ToString("00") + ":" + (Mathf.Clamp((int)timerNow / 60 % 60, 0, 59)).ToString("00") + ":" + (Mathf.Clamp((int)timerNow % 60, 0, 59)).ToString("00");
					}
					else {
						label_timerBest.text = string.Empty;
						label_timerNow.text = string.Empty;
					}
				}
			}
		}
	}

	/// <summary>
	/// Request flag for a rebuild of the board; this class only clears it.
	/// </summary>
	public static bool ReTurn = false;

}
