using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Battle HUD of the playing scene: floating tips, the enemy state panel, the war banner, sound
/// cues, item cooldowns, settings, the menu state and the black fade that carries out travel.
/// </summary>
public class UI_fire : MonoBehaviour {

	//飘字颜色
	public static Color Color_White = new Color(1, 1, 1);
	public static Color Color_Red = new Color(1, 0.2f, 0.2f);
	public static Color Color_Orange = new Color(1, 0.6f, 0);
	public static Color Color_Yellow = new Color(1, 0.92f, 0.016f);
	public static Color Color_Green = new Color(0.2f, 1, 0.2f);
	public static Color Color_Purple = new Color(0.7f, 0.3f, 1);
	public static string Crit_tip = "暴击！";

	/// <summary>A menu is open and play pauses: UI_Num 1 town service menu, 2 frog race.</summary>
	public static bool UI_open;
	public static int UI_Num;
	/// <summary>The menu panel's close (UI_All.OpenOrClose_UI 2000+ closing) shut the page; the menu closes after the page's rows went.</summary>
	public static bool Menu_Close_on;

	//切换场景：To_on 移动到出点，ToNextScene_heidi_on 黑屏过渡
	public static bool To_on;
	public static bool ToNextScene_heidi_on;
	public static string Town_name = string.Empty;
	public static GameObject Camera_Tag;
	public static float m_FPS = 60;

	//敌人状态栏，tip_on 时显示，tip_timer 为距上次受击的秒数，8 秒后关闭
	public static bool tip_on;
	public static float tip_timer = 8;
	public static bool Npc_Hp_on_retrun;
	public static string Npc_Name = string.Empty;
	public static int Npc_Hp_bar_Hp;
	public static int Npc_Hp_bar_HpMax;
	static bool Debuff_def, Debuff_move, Debuff_auto, Debuff_dizzy;

	//横幅提示（倒计时、进度）
	public static bool Tip_War_on;
	public static string Tip_War_text = string.Empty;
	static float Tip_War_timer;

	//音效提示：置 true 播放一次后清除
	public static bool Say_CallPet_on, Say_Chongdian1_on, Say_CowMilk_on, Say_Defeat_on, Say_Dog1_on, Say_Gay1_on, Say_Gay2_on,
		Say_Sleep_on, Say_Transport_on, Say_closedoor_on, Say_error_on, Say_inTeam_on, Say_opendoor_on, Say_right_on;

	//道具冷却（剩余秒数 / 冷却总时间）
	public static float HpSp_UseCD = 10f;
	public static float HPup_cd, SPup_cd, Repairkit_cd, Bullet_cd;
	public static float Human_HPup_UseCD = 10f;
	public static float Human_HPup_cd;
	public static float Human_Power_UseCD = 30f;
	public static float Human_Power_cd;

	//设置
	public static int BGM_Open;
	public static int ZhenDong_Open;
	public static bool KeyCode_ReTurn_on;
	public static bool Game_Out_on;

	public GameObject Tip_obj;//带 TextMesh 和 BeHit_Num_move 的飘字模板
	public GameObject Camera_Tag_obj;
	public GameObject Player_0;//战车
	public GameObject Player_1;//步战
	public GameObject Player_2;//梦境
	public UISprite Heidi;//黑屏
	public GameObject Panel_Town;
	public GameObject Panel_PlayGame;//战车锦标赛的面板
	public GameObject Panel_Dream;//梦境英雄的技能按钮
	public GameObject Panel_Menu;
	public GameObject Panel_Menu_Tab;//菜单各页的按钮，在 Panel_Menu 中
	public GameObject Npc_State;
	public UILabel Npc_Name_label;
	public UILabel Npc_Hp_label;
	public UISprite Npc_Hp_bar;
	public GameObject Debuff_def_obj, Debuff_move_obj, Debuff_auto_obj, Debuff_dizzy_obj;
	public GameObject Tip_War;
	public UILabel Tip_War_label;
	public GameObject Joystick_obj;
	public AudioSource BGM;
	public GameObject Say_CallPet, Say_Chongdian1, Say_CowMilk, Say_Defeat, Say_Dog1, Say_Gay1, Say_Gay2,
		Say_Sleep, Say_Transport, Say_closedoor, Say_error, Say_inTeam, Say_opendoor, Say_right;

	static GameObject Tip_temp;
	float heidi_timer;
	float fps_timer;
	int fps_count;

	void Awake () {
		// Tip needs Tip_temp set here, so it works only after this HUD's Awake.
		Tip_temp = Tip_obj;
		Camera_Tag = Camera_Tag_obj;
	}

	void Start () {
		UI_open = false;
		UI_Num = 0;
		Menu_Close_on = false;
		tip_on = false;
		// Starting at 8 keeps the enemy panel hidden until the first hit.
		tip_timer = 8;
		Tip_War_on = false;
		// A setting of 0, also when never saved, mutes the music below.
		BGM_Open = PlayerPrefs.GetInt("BGM_Open", 0);
		ZhenDong_Open = PlayerPrefs.GetInt("ZhenDong_Open", 0);
		KeyCode_ReTurn_on = true;
	}

	/// <summary>
	/// Floating text at V3: Num 0 damage numbers, 1 remarks, 2 longer notes (BeHit_Num_move.Num).
	/// It fades out in 1 s, when the clone is removed.
	/// </summary>
	public static void Tip (Color color, string text, Vector3 V3, int Num = 0) {
		GameObject obj = Instantiate(Tip_temp, V3, Quaternion.identity);
		obj.GetComponent<TextMesh>().text = text;
		obj.GetComponent<TextMesh>().color = color;
		obj.GetComponent<BeHit_Num_move>().Num = Num;
		Destroy(obj, 1f);
	}

	/// <summary>Shows the state panel for the enemy last hit.</summary>
	public static void ViewNpcStateTip (string Name, int Hp, int Hp_max, bool def = false, bool move = false, bool auto = false, bool dizzy = false) {
		Npc_Name = Name;
		Npc_Hp_bar_Hp = Hp;
		Npc_Hp_bar_HpMax = Hp_max;
		Debuff_def = def; Debuff_move = move; Debuff_auto = auto; Debuff_dizzy = dizzy;
		Npc_Hp_on_retrun = true;
	}

	void Update () {
		//冷却
		HPup_cd = Mathf.MoveTowards(HPup_cd, 0, Time.deltaTime);
		SPup_cd = Mathf.MoveTowards(SPup_cd, 0, Time.deltaTime);
		Repairkit_cd = Mathf.MoveTowards(Repairkit_cd, 0, Time.deltaTime);
		Bullet_cd = Mathf.MoveTowards(Bullet_cd, 0, Time.deltaTime);
		Human_HPup_cd = Mathf.MoveTowards(Human_HPup_cd, 0, Time.deltaTime);
		Human_Power_cd = Mathf.MoveTowards(Human_Power_cd, 0, Time.deltaTime);

		//帧率，每 0.5 秒统计一次
		fps_count++;
		// Unscaled time counts even at timeScale 0; 30 frames in 0.5 s gives 60.
		if ((fps_timer += Time.unscaledDeltaTime) >= 0.5f) {
			m_FPS = fps_count / fps_timer;
			fps_count = 0;
			fps_timer = 0;
		}
	}

	void LateUpdate () {
		//菜单：在城镇中打开的是城镇服务菜单，从第一个柜台重新开始
		if (UI_open && UI_Num == 0 && Game.InTown) { UI_Num = 1; UI_dk_town.Tag_Num = 0; UI_dk_town.Refresh = true; }
		//菜单面板的关闭：页面已在点击时关闭（其列表在本帧清除），再关闭菜单，同城镇菜单的关闭；按键位设置显示摇杆
		if (Menu_Close_on) { Menu_Close_on = false; UI_open = false; Game.InTown = false; KeyCode_ReTurn_on = true; Game.Game_AllReTurn(); }
		Panel_Town.SetActive(UI_open && UI_Num == 1 && !UI_2Jdk.on);
		Panel_PlayGame.SetActive(UI_open && UI_Num == 2);
		Panel_Dream.SetActive(Game.User_Num == 2);
		Panel_Menu.SetActive(UI_open && UI_Num <= 1);	//菜单的关闭与各页的按钮（野外与城镇）
		Panel_Menu_Tab.SetActive(!UI_2Jdk.on);	//页面打开时不可点

		//敌人状态栏；同伴只给名字和 Hp，所以负面状态在刷新后清除
		if (Npc_Hp_on_retrun) {
			Npc_Hp_on_retrun = false;
			tip_on = true;
			tip_timer = 0;
			Npc_Name_label.text = Npc_Name;
			Npc_Hp_label.text = Npc_Hp_bar_Hp + "/" + Npc_Hp_bar_HpMax;
			// The float cast is needed: integer division would give 0 for 250/1000 instead of
			// 0.25.
			Npc_Hp_bar.fillAmount = Mathf.Clamp01((float)Npc_Hp_bar_Hp / Npc_Hp_bar_HpMax);
			Debuff_def_obj.SetActive(Debuff_def);
			Debuff_move_obj.SetActive(Debuff_move);
			Debuff_auto_obj.SetActive(Debuff_auto);
			Debuff_dizzy_obj.SetActive(Debuff_dizzy);
			Debuff_def = Debuff_move = Debuff_auto = Debuff_dizzy = false;
		}
		// Runs every frame, so 8 s after the last ViewNpcStateTip the panel hides.
		if ((tip_timer += Time.deltaTime) >= 8) tip_on = false;
		Npc_State.SetActive(tip_on);

		//横幅：每次置 true 后保持 2 秒
		if (Tip_War_on) { Tip_War_on = false; Tip_War_timer = 2; }
		Tip_War_timer -= Time.deltaTime;
		Tip_War.SetActive(Tip_War_timer > 0);
		Tip_War_label.text = Tip_War_text;

		Say(ref Say_CallPet_on, Say_CallPet);
		Say(ref Say_Chongdian1_on, Say_Chongdian1);
		Say(ref Say_CowMilk_on, Say_CowMilk);
		Say(ref Say_Defeat_on, Say_Defeat);
		Say(ref Say_Dog1_on, Say_Dog1);
		Say(ref Say_Gay1_on, Say_Gay1);
		Say(ref Say_Gay2_on, Say_Gay2);
		Say(ref Say_Sleep_on, Say_Sleep);
		Say(ref Say_Transport_on, Say_Transport);
		Say(ref Say_closedoor_on, Say_closedoor);
		Say(ref Say_error_on, Say_error);
		Say(ref Say_inTeam_on, Say_inTeam);
		Say(ref Say_opendoor_on, Say_opendoor);
		Say(ref Say_right_on, Say_right);

		BGM.mute = BGM_Open == 0;

		//输入重置：按键位设置显示摇杆
		if (KeyCode_ReTurn_on) {
			KeyCode_ReTurn_on = false;
			Joystick_obj.SetActive(Game.KeyCode_Num == 1);
		}

		//黑屏过渡：0.5 秒变黑，黑屏时移动到出点，再 0.5 秒恢复
		if (ToNextScene_heidi_on) {
			heidi_timer += Time.deltaTime;
			// A triangle: alpha 0 at 0 s, 0.5 at 0.25 s, 1 at 0.5 s, back to 0 at 1 s.
			Heidi.alpha = Mathf.Clamp01(1 - Mathf.Abs(heidi_timer - 0.5f) * 2);
			// The move happens while fully black, and clearing To_on keeps it to once per fade.
			if (To_on && heidi_timer >= 0.5f) {
				To_on = false;
				ToOutDian();
			}
			if (heidi_timer >= 1) {
				// Reset so the next fade starts from 0.
				heidi_timer = 0;
				Heidi.alpha = 0;
				ToNextScene_heidi_on = false;
			}
		}

		//存档退出，回到标题
		if (Game_Out_on) {
			Game_Out_on = false;
			SceneManager.LoadScene("title");
		}
	}

	/// <summary>
	/// Several requests in one frame play one sound; the clone is removed after 3 s, cutting longer
	/// sounds.
	/// </summary>
	void Say (ref bool on, GameObject sound) {
		if (on) {
			on = false;
			// Placed at Camera_Tag so it plays where the camera is.
			Destroy(Instantiate(sound, Camera_Tag.transform.position, Quaternion.identity), 3f);
		}
	}

	/// <summary>
	/// Puts the active hero at spawn point "OutDian_" + Game.OutDian_Num, in its town or map.
	/// </summary>
	void ToOutDian () {
		// The scene needs an active object named OutDian_ plus the number, with a parent.
		GameObject dian = GameObject.Find("OutDian_" + Game.OutDian_Num);
		GameObject hero = Player_0;
		// Any User_Num other than 1 or 2 moves the tank.
		if (Game.User_Num == 1) hero = Player_1;
		if (Game.User_Num == 2) hero = Player_2;
		hero.transform.position = dian.transform.position;
		//队友随行到出点
		Game_Team.ReTurn = true;
		Game_Team.Apc_ComeBack_V3 = dian.transform.position;
		ToPlace(dian);
	}

	/// <summary>
	/// The place of a spawn point (its parent) becomes Town_name and, for the tank, its saved parking place.
	/// </summary>
	public static void ToPlace (GameObject dian) {
		Town_name = dian.transform.parent.name;
		// The parking place is saved only while in the tank.
		if (Game.User_Num == 0) PlayerPrefs.SetString("save_Tank_mapName", Town_name);
	}
}

//锁定按钮：开关锁定模式，开启时点选敌人即锁定
public class UI_fire_Lock : MonoBehaviour {
	void OnClick () { Player.Lock_Tag_UI_on = !Player.Lock_Tag_UI_on; }
}

//队友栏的技能按钮（Num 1-3 对应队友位），技能就绪时显示，点击即请求队友技能
public class UI_fire_ApcSkill : MonoBehaviour {
	public int Num;

	void OnClick () {
		switch (Num) {
			case 1: Game_Team.UI_apc1_skill_on = true; break;
			case 2: Game_Team.UI_apc2_skill_on = true; break;
			case 3: Game_Team.UI_apc3_skill_on = true; break;
		}
	}
}

//梦境角色的技能按钮（Num 1-5），点击即施放；3 号按住连击，松开即停
public class UI_fire_Skill : MonoBehaviour {
	public int Num;

	void OnPress (bool pressed) { if (Num == 3) Player_2.Skill_3_on = pressed; }

	void OnClick () {
		switch (Num) {
			// Button 3 is absent here since OnPress drives it while held.
			case 1: Player_2.Skill_1_on = true; break;
			case 2: Player_2.Skill_2_on = true; break;
			case 4: Player_2.Skill_4_on = true; break;
			case 5: Player_2.Skill_5_on = true; break;
		}
	}
}
