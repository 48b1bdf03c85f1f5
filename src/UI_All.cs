using UnityEngine;

/// <summary>
/// Menu-level UI: the notice line, the NGUI colour codes and the windows opened by number
/// (1 the buy window for ItemsName, 1000 the notice window the dream hero gets for the menu).
/// </summary>
public class UI_All : MonoBehaviour {

	//NGUI颜色代码
	public static string Color_White = "[FFFFFF]";
	public static string Color_Yellow = "[FFFF00]";
	public static string Color_Grey = "[808080]";
	public static string Color_Green = "[00FF00]";
	public static string Color_Blue = "[00BFFF]";
	public static string Color_Red = "[FF0000]";

	/// <summary>Item key the buy and item-use windows work on.</summary>
	public static string ItemsName = string.Empty;
	/// <summary>True while a window opened here is up; the heroes stop for it.</summary>
	public static bool Panel_3Jdk_Tip_on;

	static string tip_text = string.Empty;
	static float tip_timer;
	static int Buy_Num = 1;
	static bool Buy_open;
	static bool Tip3_open;

	public UILabel Label_tip;
	//购买窗口
	public GameObject Panel_Buy;
	public UISprite Buy_icon;
	public UILabel Buy_name;
	public UILabel Buy_jiage;
	public UILabel Buy_num;
	public UILabel Buy_tip;
	//提示窗口
	public GameObject Panel_3Jdk_Tip;
	public UILabel Tip3_label;

	void Start () {
		Buy_open = false;
		Tip3_open = false;
		Panel_3Jdk_Tip_on = false;
	}

	/// <summary>Shows text on the notice line for 3 s.</summary>
	public static void Tip (string text) {
		tip_text = text;
		tip_timer = 3f;
	}

	public static void OpenOrClose_UI (int ID, bool Open) {
		switch (ID) {
			case 1:
				Buy_open = Open;
				Buy_Num = 1;
				break;
			case 1000:
				Tip3_open = Open;
				break;
			default:
				// 2000 + n: page n of the in-game menu (UI_2Jdk.UI_2jdk_Num, equipment kind UI_ZB_Num from 2010 + kind).
				// Closing keeps both, so that the page's rows see it shut and go; then the menu closes (UI_fire).
				if (ID >= 2000) {
					UI_2Jdk.on = Open;
					if (Open) {
						UI_2Jdk.UI_2jdk_Num = ID >= 2010 && ID < 2020 ? 2 : ID - 2000;
						UI_2Jdk.UI_ZB_Num = ID >= 2010 && ID < 2020 ? ID - 2010 : 0;
					}
					else UI_fire.Menu_Close_on = true;
					UI_2Jdk.Return = true;
					UI_2Jdk_Items.Retrun_on = true;
					UI_2Jdk_ZBliebiao.Retrun_on = true;
				}
				break;
		}
		Panel_3Jdk_Tip_on = Buy_open || Tip3_open;
	}

	/// <summary>Buy window buttons: 1 one less, 2 one more, 3 buy.</summary>
	public static void Buy_button (int Num) {
		int price = PlayerPrefs.GetInt(ItemsName + "_buy", 0);
		switch (Num) {
			case 1: Buy_Num = Mathf.Clamp(Buy_Num - 1, 1, 99); break;
			case 2: Buy_Num = Mathf.Clamp(Buy_Num + 1, 1, 99); break;
			case 3:
				if (PlayerPrefs.GetInt("Gold", 0) < price * Buy_Num) {
					Tip("金币不足");
					UI_fire.Say_error_on = true;
					break;
				}
				Game.GetCold(-price * Buy_Num);
				Game_Items.Get_Items(ItemsName, Buy_Num, true);
				UI_fire.Say_right_on = true;
				OpenOrClose_UI(1, false);
				break;
		}
	}

	void LateUpdate () {
		if (tip_timer > 0) tip_timer -= Time.unscaledDeltaTime;
		Label_tip.text = tip_text;
		Label_tip.alpha = Mathf.Clamp01(tip_timer);

		Panel_Buy.SetActive(Buy_open);
		if (Buy_open) {
			int price = PlayerPrefs.GetInt(ItemsName + "_buy", 0);
			Buy_icon.spriteName = ItemsName;
			Buy_name.text = PlayerPrefs.GetString(ItemsName + "_name", string.Empty);
			Buy_tip.text = PlayerPrefs.GetString(ItemsName + "_tip", string.Empty);
			Buy_num.text = "× " + Buy_Num + "  拥有 " + PlayerPrefs.GetInt(ItemsName, 0);
			Buy_jiage.text = (PlayerPrefs.GetInt("Gold", 0) < price * Buy_Num ? Color_Red : Color_White) + price * Buy_Num + " G";
		}
		Panel_3Jdk_Tip.SetActive(Tip3_open);
		if (Tip3_open) Tip3_label.text = "梦境中无法打开菜单";
	}
}

//购买窗口按钮：Num 1 减少，2 增加，3 购买（关闭用 UI_OpenOrClose）
public class UI_All_button : MonoBehaviour {
	public int Num;

	void OnClick () {
		UI_All.Buy_button(Num);
	}
}
