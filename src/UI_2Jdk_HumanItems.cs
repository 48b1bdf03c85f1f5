/*
 * Fills a five-slot hunter item shop once per opening. On the first LateUpdate with UI_open set
 * and on clear, it picks item keys by Game.UI_Town_Num. It then loads each slot's icon, name,
 * price and tip from PlayerPrefs. Each slot's button gets its key, and a click stores that key in
 * UI_All.ItemsName and opens UI_All window 1.
 */
using UnityEngine;

public class UI_2Jdk_HumanItems : MonoBehaviour {

	public UISprite[] icon;
	public UILabel[] label_name;
	public UILabel[] label_jiage;
	public UILabel[] label_tip;
	public UIButton[] button;
	string ItemsName_0;
	string ItemsName_1;
	string ItemsName_2;
	string ItemsName_3;
	string ItemsName_4;
	/// <summary>
	/// Start clears it, and nothing in this class clears it again.
	/// </summary>
	public static bool on = false;

	void Start() {
		on = false;
	}

	void LateUpdate() {
		if(UI_fire.UI_open && !on) {
			on = true;
			// Both town numbers give the same five keys; for any other number the keys keep their
			// earlier values, which start as null.
			switch(Game.UI_Town_Num) {
				case 54://男猎人
					ItemsName_0 = "Items_Human_Hp1";
					ItemsName_1 = "Items_Human_Hp2";
					ItemsName_2 = "Items_Human_Hp3";
					ItemsName_3 = "Items_Human_Hp4";
					ItemsName_4 = "Items_Human_Power";
					break;
				case 60://女猎人
					ItemsName_0 = "Items_Human_Hp1";
					ItemsName_1 = "Items_Human_Hp2";
					ItemsName_2 = "Items_Human_Hp3";
					ItemsName_3 = "Items_Human_Hp4";
					ItemsName_4 = "Items_Human_Power";
					break;
			}

			icon[0].spriteName = ItemsName_0;
			// Keys are the item name plus _name, _buy or _tip; a missing key shows an empty string
			// or 0 G.
			label_name[0].text = PlayerPrefs.GetString(ItemsName_0 + "_name", string.Empty);
			label_jiage[0].text = PlayerPrefs.GetInt(ItemsName_0 + "_buy", 0) + " G";
			label_tip[0].text = PlayerPrefs.GetString(ItemsName_0 + "_tip", string.Empty);
			button[0].GetComponent<UI_2Jdk_HumanItems_button>().ItemsName = ItemsName_0;
			
			icon[1].spriteName = ItemsName_1;
			label_name[1].text = PlayerPrefs.GetString(ItemsName_1 + "_name", string.Empty);
			label_jiage[1].text = PlayerPrefs.GetInt(ItemsName_1 + "_buy", 0) + " G";
			label_tip[1].text = PlayerPrefs.GetString(ItemsName_1 + "_tip", string.Empty);
			button[1].GetComponent<UI_2Jdk_HumanItems_button>().ItemsName = ItemsName_1;
			
			icon[2].spriteName = ItemsName_2;
			label_name[2].text = PlayerPrefs.GetString(ItemsName_2 + "_name", string.Empty);
			label_jiage[2].text = PlayerPrefs.GetInt(ItemsName_2 + "_buy", 0) + " G";
			label_tip[2].text = PlayerPrefs.GetString(ItemsName_2 + "_tip", string.Empty);
			button[2].GetComponent<UI_2Jdk_HumanItems_button>().ItemsName = ItemsName_2;
			
			icon[3].spriteName = ItemsName_3;
			label_name[3].text = PlayerPrefs.GetString(ItemsName_3 + "_name", string.Empty);
			label_jiage[3].text = PlayerPrefs.GetInt(ItemsName_3 + "_buy", 0) + " G";
			label_tip[3].text = PlayerPrefs.GetString(ItemsName_3 + "_tip", string.Empty);
			button[3].GetComponent<UI_2Jdk_HumanItems_button>().ItemsName = ItemsName_3;
			
			icon[4].spriteName = ItemsName_4;
			label_name[4].text = PlayerPrefs.GetString(ItemsName_4 + "_name", string.Empty);
			label_jiage[4].text = PlayerPrefs.GetInt(ItemsName_4 + "_buy", 0) + " G";
			label_tip[4].text = PlayerPrefs.GetString(ItemsName_4 + "_tip", string.Empty);
			button[4].GetComponent<UI_2Jdk_HumanItems_button>().ItemsName = ItemsName_4;
		}
	}
}
//ＵＩ——强化按钮
public class UI_2Jdk_HumanItems_button : MonoBehaviour {

	/// <summary>
	/// Set by UI_2Jdk_HumanItems when the shop fills; it stays null until then.
	/// </summary>
	public string ItemsName;

	void OnClick() {//点击打开购买窗口
		UI_All.ItemsName = ItemsName;
		UI_All.OpenOrClose_UI(1, true);
	}
}
