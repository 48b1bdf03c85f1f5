using UnityEngine;

/// <summary>
/// Rename window. Button_ID 0 is the window (shows Panel while on), 1 its confirm button.
/// Num says what is named: 1 the pet (Game_Pet opens it while the pet has no name).
/// </summary>
public class UI_3Jdk_ReName : MonoBehaviour {

	public static bool on = false;
	public static int Num;
	public int Button_ID;
	public GameObject Panel;
	public UIInput Input_name;

	void LateUpdate () {
		if (Button_ID == 0) { Panel.SetActive(on); }
	}

	void OnClick () {
		if (Button_ID != 1) return;
		string Name = Input_name.value.Trim();
		if (Name == string.Empty) {
			UI_All.Tip("请输入名字");
			return;
		}
		switch (Num) {
		case 1:
			Game_Pet.Pet_Name = Name;
			PlayerPrefs.SetString("Pet_Name", Name);
			UI_All.Tip("战宠的名字：" + Name);
			break;
		}
		UI_fire.Say_right_on = true;
		on = false;
		Num = 0;
	}
}
