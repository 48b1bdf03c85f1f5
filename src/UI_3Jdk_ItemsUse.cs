/*
 * The bag's item window. The window instance mirrors the shared on flag into Panel and fills the
 * labels from PlayerPrefs keys built from UI_All.ItemsName. The use instance runs Use, and only a
 * true result spends one item and refreshes the game. Every effect that needs a cooldown goes
 * through Ready.
 */
using UnityEngine;

/// <summary>
/// Item-use window opened from the bag for UI_All.ItemsName. Button_ID 0 is the window (shows
/// Panel and the item while on), 1 the use button, 2 the cancel button. Using applies the item
/// and takes one; items that only count (materials, keys, quest items) are not used here.
/// </summary>
public class UI_3Jdk_ItemsUse : MonoBehaviour {

	/// <summary>
	/// Shared by every instance: the buttons write it and the Button_ID 0 instance shows it.
	/// </summary>
	public static bool on = false;
	public int Button_ID;
	public GameObject Panel;
	public UISprite icon;
	public UILabel label_name;
	public UILabel label_tip;
	public UILabel label_num;

	static string[] Paint = {"Items_PaintYellow", "Items_PaintRed", "Items_PaintBlack", "Items_PaintWhite", "Items_PaintBlue",
		"Items_PaintCamouflage", "Items_PaintGold", "Items_PaintGreen", "Items_PaintGrey"}; //顺序即Tank_Color_ID

	void Start () {
		// Each instance clears it on start, so a reloaded scene opens with the window shut.
		on = false;
	}

	void OnDisable () {
		if (Button_ID == 0) { on = false; }	//页面关闭时窗口也关闭
	}

	void LateUpdate () {
		// Only the window instance drives the panel; the buttons react to clicks alone.
		if (Button_ID != 0) return;
		// Closing the menu also closes the window.
		if (!UI_2Jdk.on) { on = false; }
		Panel.SetActive(on);
		if (on) {
			icon.spriteName = UI_All.ItemsName;
			label_name.text = PlayerPrefs.GetString(UI_All.ItemsName + "_name", string.Empty);
			label_tip.text = PlayerPrefs.GetString(UI_All.ItemsName + "_tip", string.Empty);
			label_num.text = "持有：" + PlayerPrefs.GetInt(UI_All.ItemsName, 0);
		}
	}

	void OnClick () {
		if (Button_ID == 2) { on = false; }
		// Cancel has already closed the window and leaves here. Use needs at least one item in
		// stock.
		if (Button_ID != 1 || PlayerPrefs.GetInt(UI_All.ItemsName, 0) <= 0) return;
		// A refused use leaves the count and the window unchanged.
		if (Use(UI_All.ItemsName)) {
			Game_Items.Get_Items(UI_All.ItemsName, -1, false);
			UI_fire.Say_right_on = true;
			Game.Game_AllReTurn();
			on = false;
		}
	}

	// Applies one item; false when it cannot be used now (cooling down, wrong form, no use).
	static bool Use (string Name) {
		switch (Name) {
		// Tank repair items add to Player.Hp. All five share HPup_cd, so one blocks the others
		// until it runs down.
		case "Items_hp1": return TankHp(ref UI_fire.HPup_cd, 300);
		case "Items_hp2": return TankHp(ref UI_fire.HPup_cd, 800);
		case "Items_hp3": return TankHp(ref UI_fire.HPup_cd, 1500);
		case "Items_hp4": return TankHp(ref UI_fire.HPup_cd, 3000);
		case "Items_hp5": return TankHp(ref UI_fire.HPup_cd, Player.Hp_max);
		// Integer math: with 5000 max armour this adds 1500. The armour bags share SPup_cd, apart
		// from the repair items.
		case "Items_Armoredbag1": return TankHp(ref UI_fire.SPup_cd, Player.Sp_max * 3 / 10);
		case "Items_Armoredbag2": return TankHp(ref UI_fire.SPup_cd, Player.Sp_max * 6 / 10);
		case "Items_Armoredbag3": return TankHp(ref UI_fire.SPup_cd, Player.Sp_max);
		case "Items_repairkit":
			if (!Ready(ref UI_fire.Repairkit_cd, UI_fire.HpSp_UseCD, true)) return false;
			Player_Zhupao.Save_Naijiu(100); Player_Fupao.Save_Naijiu(100); Player_SE.Save_Naijiu(100);
			Player_Cpu.Save_Naijiu(100); Player_Power.Save_Naijiu(100);
			return true;
		case "Items_BulletZhupao":
			// The three ammo refills share Bullet_cd, so using one also blocks the other two.
			if (!Ready(ref UI_fire.Bullet_cd, UI_fire.HpSp_UseCD, true)) return false;
			Player_Zhupao.Save_Bullet(Player_Zhupao.Use_BulletMax); return true;
		case "Items_BulletFupao":
			if (!Ready(ref UI_fire.Bullet_cd, UI_fire.HpSp_UseCD, true)) return false;
			Player_Fupao.Save_Bullet(Player_Fupao.Use_BulletMax); return true;
		case "Items_BulletSE":
			if (!Ready(ref UI_fire.Bullet_cd, UI_fire.HpSp_UseCD, true)) return false;
			Player_SE.Save_Bullet(Player_SE.Use_BulletMax); return true;
		case "Items_Human_Hp1": return HumanHp(200);
		case "Items_Human_Hp2": return HumanHp(500);
		case "Items_Human_Hp3": return HumanHp(1000);
		case "Items_Human_Hp4": return HumanHp(Player_1.Human_HpMax);
		case "Items_Human_Power":
			if (!Ready(ref UI_fire.Human_Power_cd, UI_fire.Human_Power_UseCD, false)) return false;
			// Fills Mp to the same cap that Player_1 regenerates toward.
			Player_1.Human_Mp = 100 + Player_1.Title_MpMax; return true;
		// Wallets check neither cooldown nor form, so they always succeed.
		case "Items_wallet1": Game.GetCold(1000); return true;
		case "Items_wallet2": Game.GetCold(5000); return true;
		case "Items_wallet3": Game.GetCold(20000); return true;
		}
		// IndexOf gives -1 for names outside Paint, which fall through to the refusal below.
		int Color_ID = System.Array.IndexOf(Paint, Name);
		if (Color_ID >= 0) {
			if (Game.User_Num != 0) { UI_All.Tip("……你的车不见了吗？"); return false; }
			Player.Tank_Color_ID = Color_ID;
			PlayerPrefs.SetInt("Tank_Color_ID", Color_ID);
			// Tells Player_Replace to rebuild the tank's look. Player's own loadout check would
			// also see the new colour.
			Player_Replace.ReTurn = true;
			UI_All.Tip("战车换上了新的涂装");
			return true;
		}
		UI_fire.Say_error_on = true;
		UI_All.Tip("这个物品无法在这里使用");
		return false;
	}

	// Cooldowns run down in UI_fire; a tank item also needs the player in the tank (User_Num 0).
	static bool Ready (ref float cd, float UseCD, bool Tank) {
		// The form check comes first, so a refusal here does not start the cooldown.
		if (Tank && Game.User_Num != 0) { UI_All.Tip("……你的车不见了吗？"); return false; }
		if (cd > 0) { UI_fire.Say_error_on = true; UI_All.Tip("冷却中"); return false; }
		// The cooldown is set only on success, just before the effect is applied.
		cd = UseCD;
		return true;
	}

	static bool TankHp (ref float cd, int Value) {
		if (!Ready(ref cd, UI_fire.HpSp_UseCD, true)) return false;
		Player.Hp = Mathf.Clamp(Player.Hp + Value, 0, Player.Hp_max); // Player carries Hp over to the armour
		return true;
	}

	static bool HumanHp (int Value) {
		if (!Ready(ref UI_fire.Human_HPup_cd, UI_fire.Human_HPup_UseCD, false)) return false;
		Player_1.Human_Hp = Mathf.Clamp(Player_1.Human_Hp + Value, 0, Player_1.Human_HpMax);
		return true;
	}
}
