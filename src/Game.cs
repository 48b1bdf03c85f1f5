/*
 * Holds the game's shared state in static fields and keeps the persistent part of it in
 * PlayerPrefs. Awake loads those kept values through Keep(false) and clears the per-scene
 * targeting fields. Update then ticks game time, boss respawn timers and the plant timer, tracks
 * the locked target, counts deaths, sets the time scale and saves through Keep(true) every 60 real
 * seconds. Other scripts call the static helpers to change gold, experience and kill counts, and
 * Game_AllReTurn raises the ReTurn flags that other modules poll, then saves.
 */
using UnityEngine;

//全局数据与规则：位置、战斗数值、场景状态、BOSS计时、存档
public class Game : MonoBehaviour {
	//位置
	public static Vector3 Null_V3 = new Vector3(99999f, 99999f, 0f);	//无/停放：远离所有地图
	/// <summary>
	/// Unset is Zero_V3 for the lock target, while the escort, nearest-enemy and NpcToTag slots use
	/// Null_V3 for empty.
	/// </summary>
	public static Vector3 Zero_V3 = Vector3.zero;						//未设定
	public static Vector3 Player_V3;									//当前操作的角色每帧写入
	public static Vector3 Apc1_V3 = Null_V3, Apc2_V3 = Null_V3, Apc3_V3 = Null_V3;	//队友位，空为Null_V3
	public static string Apc1_name = string.Empty, Apc2_name = string.Empty, Apc3_name = string.Empty;
	public static Vector3 NpcToTag1_V3 = Null_V3, NpcToTag2_V3 = Null_V3, NpcToTag3_V3 = Null_V3;
	//最近的敌人（全体敌人共用一个位置）
	public static float Near_ToNpc = 100000000;
	public static string Near_NpcName = string.Empty;
	/// <summary>
	/// These three are cleared together by ReTurnNpcV3, back to the values given here.
	/// </summary>
	public static Vector3 Near_NpcV3 = Null_V3;
	//锁定目标（点选敌人或锁定标记）
	public static string TagLock_NpcName = string.Empty;
	/// <summary>
	/// Stays Zero_V3 whenever TagLock_NpcName is empty, since Update resets it every frame in that
	/// case.
	/// </summary>
	public static Vector3 TagLock_NpcV3 = Zero_V3;
	public static int Tag_npc_ID;						//敌人编号，生成时+1

	//规则
	public static int Game_Def = 1000;					//减伤 = D/(Game_Def+D)
	public static float SeeOut = 30f;					//视野，30米外不索敌
	public static float Npc_toStartMax = 20f;			//离开出生点的上限
	public static float Boss_toStartMax = 30f;
	public static float Npc_DestroyTimer = 5f;			//尸体保留时间
	//战斗
	public static int Player_Atk, Player_AtkDef, Apc_Atk, Npc_Atk;
	public static int Crit;								//暴击率%
	public static int Npc_buff_hpup, Npc_buff_spup, Apc_buff_hpup, Apc_buff_spup;
	public static bool IsFire, Dead;

	//场景与状态
	public static int UI_Town_Num, OutDian_Num, Town_Num_tank, Town_Num_human, OutDian_Num_tank, OutDian_Num_human;
	public static int TrainStation_ID, Transfer_ID;
	public static bool InTown, OutDian_on, ToOutDian_Off, InLift_on, InHumanTransfer_on, InSide_on, InNight_on, Seaside_on;
	public static bool Safe_on, IsSceneHit_on, HumanFight_on, PlayGame_on, Pet_UseSee_on, Stop;
	public static int User_Num;							//0战车 1步行 2梦境
	public static int Tank_Or_Human, KeyCode_Num, Nuoa_on;
	public static int Town_Save_Lado, Town_Save_Beaubourg, Town_Save_MacaVillage, Town_Save_Aola, Town_Save_Rock;
	public static int Town_Save_Fog, Town_Save_UR, Town_Save_Train, Town_Save_Garbage;
	public static float Game_timer, Save_timer;			//游戏时间、手动存档时的游戏时间
	public static string Game_date = string.Empty;		//最后存档日期
	public static string AppVersionID = "1.0.0";
	public static int GameOver_save;					//阵亡次数
	public static string Save_Items_Hide_Num = string.Empty;	//埋藏物，每位一个箱子，1已取

	//BOSS：重生倒计时（秒）、击杀、悬赏已领
	public static bool Boss_on, BulletTime_on;
	public static float Boss_KillTimer;					//BOSS战用时
	public static float Boss_Amoeba_Timer, Boss_Apostle9_Timer, Boss_Apostle9_eyes_Timer, Boss_Artillery_Timer, Boss_DeathTruck_Timer;
	public static float Boss_DesertCrocodile_Timer, Boss_GarbageLord_Timer, Boss_GeminiShark_Timer, Boss_MachineCrab_Timer, Boss_Mouse_Timer;
	public static float Boss_RageTank_Timer, Boss_SandWorm_Timer, Boss_StarAnt_Timer, Boss_StoneRover_Timer, Boss_Ufo_Timer, Boss_gemasiTank_Timer;
	public static int Boss_Amoeba_Kill, Boss_Apostle9_Kill, Boss_Artillery_Kill, Boss_DeathTruck_Kill, Boss_DesertCrocodile_Kill;
	public static int Boss_GarbageLord_Kill, Boss_GeminiShark_Kill, Boss_MachineCrab_Kill, Boss_Mouse_Kill, Boss_RageTank_Kill;
	public static int Boss_SandWorm_Kill, Boss_StarAnt_Kill, Boss_StoneRover_Kill, Boss_Ufo_Kill, Boss_gemasiTank_Kill;
	public static int Boss_Amoeba_WantedSave, Boss_DeathTruck_WantedSave, Boss_DesertCrocodile_WantedSave, Boss_GarbageLord_WantedSave;
	public static int Boss_GeminiShark_WantedSave, Boss_MachineCrab_WantedSave, Boss_RageTank_WantedSave, Boss_SandWorm_WantedSave;
	public static int Boss_StarAnt_WantedSave, Boss_StoneRover_WantedSave, Boss_Ufo_WantedSave, Boss_gemasiTank_WantedSave;
	public static float Event_TrainWar_Timer;
	public static int Event_TrainWar_Finish;

	/// <summary>
	/// Save_CD and BulletTime_timer count unscaled time, so they keep running while Stop sets the
	/// time scale to 0; Dead_before is Dead as it was last frame.
	/// </summary>
	float Save_CD, BulletTime_timer;
	bool Dead_before;

	void Awake () {
		// Loading in Awake means the kept values are in place before any Start in the same scene
		// runs.
		Keep(false);
		// An empty name always clears the nearest-enemy slot.
		ReTurnNpcV3(string.Empty);
		Apc1_V3 = Apc2_V3 = Apc3_V3 = Null_V3;
		Apc1_name = Apc2_name = Apc3_name = string.Empty;
		NpcToTag1_V3 = NpcToTag2_V3 = NpcToTag3_V3 = Null_V3;
		TagLock_NpcName = string.Empty; TagLock_NpcV3 = Zero_V3;
		Boss_on = BulletTime_on = Stop = IsFire = false;
		Boss_KillTimer = 0;
		// Time scale is an engine setting that lasts across scene loads, so a new scene starts at
		// normal speed.
		Time.timeScale = 1f;
	}

	// Time scale outlives the scene: quitting from the open menu must not leave the title paused.
	void OnDestroy () { Time.timeScale = 1f; }

	//继续：把当前角色放回存档的城镇与出生点
	void Start () {
		UI_fire.To_on = true;
		UI_fire.ToNextScene_heidi_on = true;
		// Every arrival is in town; a new game's prologue, which ends with the first arrival, is not.
		InTown = Town_Save_Lado == 1;
	}

	void Update () {
		// Scaled time, so game time stops while paused and runs at 0.3 speed during bullet time.
		Game_timer += Time.deltaTime;
		Down(ref Boss_Amoeba_Timer); Down(ref Boss_Apostle9_Timer); Down(ref Boss_Apostle9_eyes_Timer); Down(ref Boss_Artillery_Timer);
		Down(ref Boss_DeathTruck_Timer); Down(ref Boss_DesertCrocodile_Timer); Down(ref Boss_GarbageLord_Timer); Down(ref Boss_GeminiShark_Timer);
		Down(ref Boss_MachineCrab_Timer); Down(ref Boss_Mouse_Timer); Down(ref Boss_RageTank_Timer); Down(ref Boss_SandWorm_Timer);
		Down(ref Boss_StarAnt_Timer); Down(ref Boss_StoneRover_Timer); Down(ref Boss_Ufo_Timer); Down(ref Boss_gemasiTank_Timer);
		Down(ref Event_TrainWar_Timer);
		// Boss_KillTimer grows only while Boss_on is set and is reset only in Awake.
		if (Boss_on) Boss_KillTimer += Time.deltaTime;
		//雾之岛种植：每5分钟一个空位待长出（由Map_FogGame_Plant补种，无空位时清零）
		float plant = PlayerPrefs.GetFloat("Save_FogGame_Plant_timer", 0) + Time.deltaTime;
		// The plant timer lives in PlayerPrefs, so it carries across scenes; on reaching 300
		// seconds it restarts at 0, dropping any overshoot, and adds one to
		// Save_FogGame_PlantTemp.
		if (plant >= 300f) { plant = 0; PlayerPrefs.SetInt("Save_FogGame_PlantTemp", PlayerPrefs.GetInt("Save_FogGame_PlantTemp", 0) + 1); }
		// This write happens every frame, not only when the counter rolls over.
		PlayerPrefs.SetFloat("Save_FogGame_Plant_timer", plant);

		//锁定目标跟随；目标消失、死亡（转为Scene或Scene_bian）或关闭锁定时解除
		if (TagLock_NpcName != string.Empty) {
			// GameObject.Find matches by name among active objects, so a target that is
			// deactivated or renamed is treated as gone.
			GameObject tag = GameObject.Find(TagLock_NpcName);
			if (tag == null || tag.CompareTag("Scene") || tag.CompareTag("Scene_bian") || !Player.Lock_Tag_UI_on) { TagLock_NpcName = string.Empty; TagLock_NpcV3 = Zero_V3; }
			else TagLock_NpcV3 = tag.transform.position;
		}
		else TagLock_NpcV3 = Zero_V3;

		//阵亡记录
		if (Dead && !Dead_before) { GameOver_save++; PlayerPrefs.SetInt("GameOver_save", GameOver_save); }
		// Counting only when Dead turns on means a death held across many frames adds one to
		// GameOver_save.
		Dead_before = Dead;

		//子弹时间（BOSS死亡时慢放2秒）与暂停
		if (BulletTime_on && (BulletTime_timer += Time.unscaledDeltaTime) >= 2f) { BulletTime_on = false; BulletTime_timer = 0; }
		// Stop takes precedence over bullet time, and because this line sets the time scale every
		// frame, a value written elsewhere lasts at most until the next Update; bullet time ends
		// after 2 unscaled seconds, which at 0.3 is about 0.6 seconds of game time.
		Time.timeScale = Stop ? 0f : BulletTime_on ? 0.3f : 1f;

		//自动存档
		if ((Save_CD += Time.unscaledDeltaTime) >= 60f) { Save_CD = 0; Keep(true); }
	}

	/// <summary>
	/// A timer only counts while above zero, so it can end a little below zero: 0.01 minus a 0.02
	/// frame leaves -0.01, where it then stays.
	/// </summary>
	static void Down (ref float t) { if (t > 0) t -= Time.deltaTime; }

	//释放最近敌人位（名字为空时总是释放）
	public static void ReTurnNpcV3 (string Name) {
		// A release from any other enemy leaves the slot alone, so only the current nearest enemy,
		// or an empty name, frees it.
		if (Name == string.Empty || Name == Near_NpcName) {
			Near_ToNpc = 100000000;
			Near_NpcName = string.Empty;
			Near_NpcV3 = Null_V3;
		}
	}

	//金币，负数为扣除
	public static void GetCold (int Num) {
		PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + Num);
	}

	//猎人经验；升级由Player_1按经验判定
	public static void ExpUp (int Exp) {
		Player_1.Hunter_exp += Exp;
		// The static total and its saved key are kept equal by writing both here.
		PlayerPrefs.SetInt("Hunter_exp", Player_1.Hunter_exp);
		Game_Hunter.ReTurn = true;
	}

	//击杀记录与击杀任务
	public static void SaveNpcDead (string Name, bool Boss) {
		// kill is this enemy name's lifetime total, including kills from before the current task.
		int kill = PlayerPrefs.GetInt("TaskKill_" + Name, 0) + 1;
		PlayerPrefs.SetInt("TaskKill_" + Name, kill);
		Player_1.Hunter_KillNum++;
		PlayerPrefs.SetInt("Hunter_KillNum", Player_1.Hunter_KillNum);
		// Only kills made while User_Num is 0 add to Player.Kill_Num.
		if (User_Num == 0) Player.Kill_Num++;		//战车击杀
		if (Boss) PlayerPrefs.SetInt("Kill_Boss_All", PlayerPrefs.GetInt("Kill_Boss_All", 0) + 1);
		// Kill tasks: 8 = gemasixiao x3, 10 = 3 parts from tank_1, 19 = Boss_StoneRover; the next talk takes the task on.
		int task = PlayerPrefs.GetInt("Task_Main_ID", 0);
		// Because the count is lifetime, task 8 advances on any gemasixiao kill that brings the
		// total to 3 or more: with two old kills, the first kill during task 8 makes kill 3 and
		// sets Task_Main_ID to 9. Task 19 advances on any Boss_StoneRover kill.
		if ((task == 8 && Name == "gemasixiao" && kill >= 3) || (task == 10 && Name == "tank_1" && kill >= 3) || (task == 19 && Name == "Boss_StoneRover"))
			PlayerPrefs.SetInt("Task_Main_ID", task + 1);
	}

	//全局刷新：拉起等待刷新的各模块，记录到达的城镇，存档
	public static void Game_AllReTurn () {
		// Each module picks up its flag on its own; FeederTask_all, for one, clears its flag in
		// its next Update and recomputes Tow_on.
		Player_2.ReTurn = Game_Team.ReTurn = Game_Pet.ReTurn = Game_Hunter.ReTurn = true;
		Player_Zhupao.ReTurn = Player_Fupao.ReTurn = Player_SE.ReTurn = Player_Chassis.ReTurn = Player_Cpu.ReTurn = Player_Power.ReTurn = true;
		Player_Tow.ReTurn = Player_Replace.ReTurn = ZB_All.ReTurn = UI_2Jdk_TankReform.ReTurn = UI_2Jdk_Hunter.ReTurn = true;
		UI_Scene_Lift.ReTurn = UI_Scene_Transfer.ReTurn = Map_Apc_Open.ReTurn = SpecificObject_all.ReTurn = AppStore_obj.ReTurn = FeederTask_all.ReTurn = true;
		//拉多镇由序章结束时记录
		switch (UI_Town_Num) {
			case 7: Town_Save_Beaubourg = 1; break;
			case 8: Town_Save_MacaVillage = 1; break;
			case 13: Town_Save_Aola = 1; break;
			case 27: Town_Save_Rock = 1; break;
			case 54: Town_Save_Fog = 1; break;
			case 60: Town_Save_UR = 1; break;
			case 71: Town_Save_Train = 1; break;
			case 80: Town_Save_Garbage = 1; break;
		}
		// Saving comes after the town flag so the newly reached town is in this save.
		Keep(true);
	}

	public static void GC_ReTurn () {
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	//请求激励广告：0 Unity广告（与点点轮换），其他 点点
	public static void Game_OpenADS (int Num) {
		if (Num == 0) UnityAdsExample.on = true;
		else TGSDK_obj.on = true;
	}

	//看完广告：视频积分+1
	public static void Game_AdsGetReWard () {
		PlayerPrefs.SetInt("Ad_videoScore", PlayerPrefs.GetInt("Ad_videoScore", 0) + 1);
		UI_All.Tip(UI_All.Color_White + "视频积分 +1");
	}

	// Saves (true) or loads (false) every kept value under its own key; a missing key loads as 0.
	// The dream (User_Num 2) is never saved as the place to continue from.
	static void Keep (bool save) {
		// Game_date takes the local time as yyyy-MM-dd HH:mm, only when saving.
		if (save) Game_date = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");
		// In the dream the three place keys keep the values of the last save made outside it,
		// while loading always reads them.
		if (!save || User_Num != 2) { I("User_Num", ref User_Num, save); I("UI_Town_Num", ref UI_Town_Num, save); I("OutDian_Num", ref OutDian_Num, save); }
		I("Town_Num_tank", ref Town_Num_tank, save); I("OutDian_Num_tank", ref OutDian_Num_tank, save);
		I("Town_Num_human", ref Town_Num_human, save); I("OutDian_Num_human", ref OutDian_Num_human, save);
		I("Town_Save_Lado", ref Town_Save_Lado, save); I("Town_Save_Beaubourg", ref Town_Save_Beaubourg, save); I("Town_Save_MacaVillage", ref Town_Save_MacaVillage, save);
		I("Town_Save_Aola", ref Town_Save_Aola, save); I("Town_Save_Rock", ref Town_Save_Rock, save); I("Town_Save_Fog", ref Town_Save_Fog, save);
		I("Town_Save_UR", ref Town_Save_UR, save); I("Town_Save_Train", ref Town_Save_Train, save); I("Town_Save_Garbage", ref Town_Save_Garbage, save);
		F("Game_timer", ref Game_timer, save); S("Game_date", ref Game_date, save);
		I("KeyCode_Num", ref KeyCode_Num, save); I("GameOver_save", ref GameOver_save, save);
		S("Save_Items_Hide_Num", ref Save_Items_Hide_Num, save);
		F("Event_TrainWar_Timer", ref Event_TrainWar_Timer, save); I("Event_TrainWar_Finish", ref Event_TrainWar_Finish, save);
		F("Boss_Amoeba_Timer", ref Boss_Amoeba_Timer, save); F("Boss_Apostle9_Timer", ref Boss_Apostle9_Timer, save);
		F("Boss_Apostle9_eyes_Timer", ref Boss_Apostle9_eyes_Timer, save); F("Boss_Artillery_Timer", ref Boss_Artillery_Timer, save);
		F("Boss_DeathTruck_Timer", ref Boss_DeathTruck_Timer, save); F("Boss_DesertCrocodile_Timer", ref Boss_DesertCrocodile_Timer, save);
		F("Boss_GarbageLord_Timer", ref Boss_GarbageLord_Timer, save); F("Boss_GeminiShark_Timer", ref Boss_GeminiShark_Timer, save);
		F("Boss_MachineCrab_Timer", ref Boss_MachineCrab_Timer, save); F("Boss_Mouse_Timer", ref Boss_Mouse_Timer, save);
		F("Boss_RageTank_Timer", ref Boss_RageTank_Timer, save); F("Boss_SandWorm_Timer", ref Boss_SandWorm_Timer, save);
		F("Boss_StarAnt_Timer", ref Boss_StarAnt_Timer, save); F("Boss_StoneRover_Timer", ref Boss_StoneRover_Timer, save);
		F("Boss_Ufo_Timer", ref Boss_Ufo_Timer, save); F("Boss_gemasiTank_Timer", ref Boss_gemasiTank_Timer, save);
		I("Boss_Amoeba_Kill", ref Boss_Amoeba_Kill, save); I("Boss_Apostle9_Kill", ref Boss_Apostle9_Kill, save); I("Boss_Artillery_Kill", ref Boss_Artillery_Kill, save);
		I("Boss_DeathTruck_Kill", ref Boss_DeathTruck_Kill, save); I("Boss_DesertCrocodile_Kill", ref Boss_DesertCrocodile_Kill, save); I("Boss_GarbageLord_Kill", ref Boss_GarbageLord_Kill, save);
		I("Boss_GeminiShark_Kill", ref Boss_GeminiShark_Kill, save); I("Boss_MachineCrab_Kill", ref Boss_MachineCrab_Kill, save); I("Boss_Mouse_Kill", ref Boss_Mouse_Kill, save);
		I("Boss_RageTank_Kill", ref Boss_RageTank_Kill, save); I("Boss_SandWorm_Kill", ref Boss_SandWorm_Kill, save); I("Boss_StarAnt_Kill", ref Boss_StarAnt_Kill, save);
		I("Boss_StoneRover_Kill", ref Boss_StoneRover_Kill, save); I("Boss_Ufo_Kill", ref Boss_Ufo_Kill, save); I("Boss_gemasiTank_Kill", ref Boss_gemasiTank_Kill, save);
		I("Boss_Amoeba_WantedSave", ref Boss_Amoeba_WantedSave, save); I("Boss_DeathTruck_WantedSave", ref Boss_DeathTruck_WantedSave, save);
		I("Boss_DesertCrocodile_WantedSave", ref Boss_DesertCrocodile_WantedSave, save); I("Boss_GarbageLord_WantedSave", ref Boss_GarbageLord_WantedSave, save);
		I("Boss_GeminiShark_WantedSave", ref Boss_GeminiShark_WantedSave, save); I("Boss_MachineCrab_WantedSave", ref Boss_MachineCrab_WantedSave, save);
		I("Boss_RageTank_WantedSave", ref Boss_RageTank_WantedSave, save); I("Boss_SandWorm_WantedSave", ref Boss_SandWorm_WantedSave, save);
		I("Boss_StarAnt_WantedSave", ref Boss_StarAnt_WantedSave, save); I("Boss_StoneRover_WantedSave", ref Boss_StoneRover_WantedSave, save);
		I("Boss_Ufo_WantedSave", ref Boss_Ufo_WantedSave, save); I("Boss_gemasiTank_WantedSave", ref Boss_gemasiTank_WantedSave, save);
		// Save_timer is only read here; Keep never writes it.
		if (!save) Save_timer = PlayerPrefs.GetFloat("Save_timer", 0);
	}
	/// <summary>
	/// Each helper moves one value in the direction save gives, with 0 or the empty string when the
	/// key is absent.
	/// </summary>
	static void I (string Key, ref int v, bool save) { if (save) PlayerPrefs.SetInt(Key, v); else v = PlayerPrefs.GetInt(Key, 0); }
	static void F (string Key, ref float v, bool save) { if (save) PlayerPrefs.SetFloat(Key, v); else v = PlayerPrefs.GetFloat(Key, 0); }
	static void S (string Key, ref string v, bool save) { if (save) PlayerPrefs.SetString(Key, v); else v = PlayerPrefs.GetString(Key, string.Empty); }
}
