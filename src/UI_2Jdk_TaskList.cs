using UnityEngine;

/// <summary>
/// Adventure log page of the in-game menu (UI_2Jdk.UI_2jdk_Num 4): one button per started side
/// quest ("FeederTask_000NN_Save" from 1 to 9998) and the chosen quest's text. Done quests
/// (9999) remove their own button.
/// </summary>
public class UI_2Jdk_TaskList : MonoBehaviour {

	/// <summary>One character per quest number: "1" means its button is in the grid.</summary>
	public static string TaskList_on = new string('0', 100);
	public static int Num_ID; //选中的任务
	public static bool Pos_ReTurn; //有按钮被移除，重新排列
	static UILabel Tip_label;

	public GameObject Grid_Tag_obj;
	public UIGrid Grid_Tag_obj2;
	public GameObject Task_button_obj;
	public UIScrollView ScrollView_obj;
	public UILabel label_tip;

	static string[] Task_Name = {
		"", "修理战车", "", "", "卡洛的考验", "雷欧的牛奶", "无名的失败者", "等待卢卡", "小女孩的牛奶",
		"墓前的狗", "机动要塞", "迪奇尔的电源", "监视者", "裁决者", "斑斑的食材", "斑斑的食材", "斑斑的食材", "塔拉的鱼竿" };
	static string[] Task_Tip = {
		"", "伊利亚请你帮她姐姐修理战车。", "", "",
		"卡洛还要考验你，找个地方和他打一场吧。",
		"雷欧想要些牛奶，去找找哪里还有这种东西。",
		"荒野里没留下名字的失败者，带他离开那里，找个地方安葬他吧。",
		"卢卡让你别走，等他回来。",
		"小女孩想要些牛奶。",
		"无名墓碑前的那只狗……去看看它吧。",
		"前方出现了大型生物，小心行事。",
		"迪奇尔请你去看看那个电源，从旁边的房间可以下去。",
		"第10使徒，负责收集信息的监视者。",
		"裁决者团长希德让你别在那里待太久。",
		"斑斑请你帮忙找些食材，小孩子们一会就要来了。",
		"斑斑请你帮忙找些新鲜的食材。",
		"斑斑又让你去找些食材。",
		"去附近海边找鱼；想要鱼竿的话就给塔拉带些材料。" };

	void Start () {
		Tip_label = label_tip;
	}

	void LateUpdate () {
		if (UI_fire.UI_open && UI_2Jdk.UI_2jdk_Num == 4 && UI_2Jdk.on) {
			for (int i = 1; i < Task_Name.Length; i++) {
				int Save = PlayerPrefs.GetInt("FeederTask_" + i.ToString("00000") + "_Save", 0);
				if (Task_Name[i] != "" && Save > 0 && Save < 9999 && TaskList_on.Substring(i, 1) == "0") {
					TaskList_on = TaskList_on.Remove(i, 1).Insert(i, "1");
					UI_2Jdk_TaskList_button button = NGUITools.AddChild(Grid_Tag_obj, Task_button_obj).GetComponentInChildren<UI_2Jdk_TaskList_button>();
					button.Num_ID = i;
					button.Task_Save = "FeederTask_" + i.ToString("00000") + "_Save";
					button.label_name.text = Task_Name[i];
					Pos_ReTurn = true;
				}
			}
			// The chosen quest falls to the first listed one when it is gone or none was chosen, or to none.
			if (TaskList_on.Substring(Num_ID, 1) == "0") {
				Num_ID = Mathf.Clamp(TaskList_on.IndexOf('1'), 0, 99);
				Tip_ReTurn();
			}
			if (Pos_ReTurn) {
				Pos_ReTurn = false;
				Grid_Tag_obj2.enabled = true;
				ScrollView_obj.ResetPosition();
				Tip_ReTurn();
			}
		}
	}

	public static void Tip_ReTurn () {
		Tip_label.text = TaskList_on.Substring(Num_ID, 1) == "1" ? Task_Name[Num_ID] + "\n" + Task_Tip[Num_ID] : "暂无任务";
	}
}
