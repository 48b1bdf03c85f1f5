/*
 * Title screen controller. At start it reads the saved name flag and deletes all PlayerPrefs when
 * the flag is 0, then tweens in either the name-entry panel or the start button each frame. Once
 * UI_Start_button sets GameStart, it fades to white and after 5 seconds sets UI_loading.on a
 * single time. The background sprite pairs cross-fade back and forth on a shared alpha timer.
 */
using UnityEngine;

public class UI_Start : MonoBehaviour {

	public static bool GameStart = false;//开始标志（在其他脚本读取）
	/// <summary>
	/// Alpha driver between 0 and 1, moving up or down according to timer_Return.
	/// </summary>
	private float BG_timer = 0;//背景动画计时器
	private int timer_Return = 0;

	//背景四个
	public GameObject RWtank_1;
	public GameObject RWtank_2;
	public GameObject BG_top_1;
	public GameObject BG_top_2;
	public GameObject BG_1;
	public GameObject BG_2;
	public GameObject Yun_1_1;
	public GameObject Yun_1_2;
	public GameObject Yun_2_1;
	public GameObject Yun_2_2;
	public GameObject Yun_3_1;
	public GameObject Yun_3_2;

	public UISprite Sprite_Baidi;

	private float Start_timer;

	public UILabel label_Version;

	public UIPanel Panel_Input_Name;

	public static int Name_save;
	public UIButton Button_Start;

	private bool Delete;
	private bool on;

	void Start () {
		timer_Return = 0;
		BG_timer = 0;
		GameStart = false;
		on = false;

		// A missing key reads as 0, so without a saved name every stored preference is wiped.
		Name_save = PlayerPrefs.GetInt ("Name_save", 0);

		if (Name_save == 0) {
			PlayerPrefs.DeleteAll();
		}

		label_Version.text = "版本：" + Application.version + "\nQQ交流群：123456789";

		// With vSyncCount 0, the frame rate is no longer tied to the display refresh.
		QualitySettings.vSyncCount = 0;
		Application.runInBackground = true;//后台运行
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void LateUpdate () {
		// Tween direction is set every frame from the flag; values other than 0 and 1 leave both
		// tweens as they are.
		switch (Name_save) {
		case 0:
			Panel_Input_Name.GetComponent<TweenPosition> ().PlayForward ();
			Button_Start.GetComponent<TweenPosition> ().PlayReverse ();
			break;
		case 1:
			Panel_Input_Name.GetComponent<TweenPosition> ().PlayReverse ();
			Button_Start.GetComponent<TweenPosition> ().PlayForward ();
			break;
		}

		//开始游戏
		if (GameStart) {
			//白幕
			Sprite_Baidi.GetComponent<TweenAlpha> ().PlayForward ();
			// The timer runs only while GameStart is set; the on flag keeps later 5-second cycles
			// from triggering loading again.
			if ((Start_timer += Time.deltaTime) >= 5) {
				Start_timer = 0;
				if (!on) {
					UI_loading.on = true;
					on = true;
				}
			}
		}

		switch (timer_Return) {
		case 0:
			// At 0.05 per second, a full fade from 0 to 1 takes 20 seconds, so a round trip takes
			// 40. The value can overshoot the bound by one frame's step before the direction
			// flips.
			BG_timer += Time.deltaTime * 0.05f;
			break;
		case 1:
			BG_timer -= Time.deltaTime * 0.05f;
			break;
		}

		if (BG_timer >= 1) {
			timer_Return = 1;
		}
		if (BG_timer <= 0) {
			timer_Return = 0;
		}

		// Each _1 sprite gets BG_timer and each _2 sprite gets the complement, so one fades in
		// while the other fades out.
		RWtank_1.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, BG_timer);
		RWtank_2.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1 - BG_timer);
		BG_top_1.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, BG_timer);
		BG_top_2.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1 - BG_timer);
		BG_1.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, BG_timer);
		BG_2.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1 - BG_timer);

		// The clouds keep their own RGB; only alpha is driven.
		Yun_1_1.GetComponent<SpriteRenderer> ().color = new Color (Yun_1_1.GetComponent<SpriteRenderer> ().color.r, Yun_1_1.GetComponent<SpriteRenderer> ().color.g, Yun_1_1.GetComponent<SpriteRenderer> ().color.b, BG_timer);
		Yun_1_2.GetComponent<SpriteRenderer> ().color = new Color (Yun_1_2.GetComponent<SpriteRenderer> ().color.r, Yun_1_2.GetComponent<SpriteRenderer> ().color.g, Yun_1_2.GetComponent<SpriteRenderer> ().color.b, 1 - BG_timer);
		Yun_2_1.GetComponent<SpriteRenderer> ().color = new Color (Yun_2_1.GetComponent<SpriteRenderer> ().color.r, Yun_2_1.GetComponent<SpriteRenderer> ().color.g, Yun_2_1.GetComponent<SpriteRenderer> ().color.b, BG_timer);
		Yun_2_2.GetComponent<SpriteRenderer> ().color = new Color (Yun_2_2.GetComponent<SpriteRenderer> ().color.r, Yun_2_2.GetComponent<SpriteRenderer> ().color.g, Yun_2_2.GetComponent<SpriteRenderer> ().color.b, 1 - BG_timer);
		Yun_3_1.GetComponent<SpriteRenderer> ().color = new Color (Yun_3_1.GetComponent<SpriteRenderer> ().color.r, Yun_3_1.GetComponent<SpriteRenderer> ().color.g, Yun_3_1.GetComponent<SpriteRenderer> ().color.b, BG_timer);
		Yun_3_2.GetComponent<SpriteRenderer> ().color = new Color (Yun_3_2.GetComponent<SpriteRenderer> ().color.r, Yun_3_2.GetComponent<SpriteRenderer> ().color.g, Yun_3_2.GetComponent<SpriteRenderer> ().color.b, 1 - BG_timer);
	}
}
