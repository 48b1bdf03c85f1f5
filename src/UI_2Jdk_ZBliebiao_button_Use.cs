using UnityEngine;

//装备列表里每一行的“装备”按钮，Num由所在行每帧设定
public class UI_2Jdk_ZBliebiao_button_Use : MonoBehaviour {

	public int Num;

	void OnClick () {
		string[] Part = {"", "Zhupao", "Fupao", "Se", "Cpu", "Power", "Chassis"};
		string Name = Part[UI_2Jdk.UI_ZB_Num];
		// Every part but the starting part 1 must be owned; part 2 is listed even when not (its row shows "获取").
		if (Num != 1 && PlayerPrefs.GetInt(Name + Num + "_Have", 0) == 0) {
			UI_fire.Say_error_on = true;
			UI_All.Tip("尚未获得 " + PlayerPrefs.GetString(Name + Num + "_Name", string.Empty));
			return;
		}
		switch (UI_2Jdk.UI_ZB_Num) {
		case 1: Player_Zhupao.Zhupao_Num = Num; break;
		case 2: Player_Fupao.Fupao_Num = Num; break;
		case 3: Player_SE.Se_Num = Num; break;
		case 4: Player_Cpu.Cpu_Num = Num; break;
		case 5: Player_Power.Power_Num = Num; break;
		case 6: Player_Chassis.Chassis_Num = Num; break;
		}
		PlayerPrefs.SetInt(Name + "_Num", Num);
		UI_fire.Say_right_on = true;
		UI_All.Tip("装备 " + PlayerPrefs.GetString(Name + Num + "_Name", string.Empty));
		Game.Game_AllReTurn();
	}
}
