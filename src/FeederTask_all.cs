using UnityEngine;

//支线任务的状态整理：对话和触发区设ReTurn，旅店睡觉调用Temp_Value
public class FeederTask_all : MonoBehaviour {

	public static bool ReTurn = true;
	public static bool Tow_on; //正在牵引（任务00006的遗体）

	void Start () {
		ReTurn = true;
	}

	void Update () {
		if (ReTurn) {
			ReTurn = false;
			// Quest 00006 stage 2 is the tow; burial (9999) ends it.
			Tow_on = PlayerPrefs.GetInt("FeederTask_00006_Save", 0) == 2;
		}
	}

	/// <summary>
	/// A night at the inn passes the time that quests wait for: the dog left at the grave
	/// (quest 00009 stage 1) is found asleep there (stage 2).
	/// </summary>
	public static void Temp_Value () {
		if (PlayerPrefs.GetInt("FeederTask_00009_Save", 0) == 1) {
			PlayerPrefs.SetInt("FeederTask_00009_Save", 2);
			SpecificObject_all.ReTurn = true;
		}
		ReTurn = true;
	}
}
