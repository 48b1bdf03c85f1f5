/*
 * While UI_fire.UI_open is set and UI_fire.UI_Num is 2, each frame copies the static race state of
 * PlayGame_FrogRace onto the HUD. Four markers slide between a start and an end marker, and labels
 * show names, tips, round, win rate and the coin balance against the stake. It only reads that
 * state and PlayerPrefs and writes neither.
 */
using UnityEngine;

public class UI_PlayGame_FrogRace : MonoBehaviour {
	public GameObject Tip_start,Tip_end; // 起终点标记（Tip）
	public GameObject Tip_1,Tip_2,Tip_3,Tip_4; // 1\2\3\4号Tip（代表1\2\3\4号选手）
	/// <summary>
	/// World-space x distance between the start and end markers, measured once in Start, so moving
	/// those markers later does not change it.
	/// </summary>
	float Tip_ToMove; // Tip要移动的距离
	float Tip_1_move;
	float Tip_2_move;
	float Tip_3_move;
	float Tip_4_move;
	float Scene_ToMove; // 场景中的跑动总距离
	public UILabel label_name1,label_name2,label_name3,label_name4,label_tip1,label_tip2,label_tip3,label_tip4,label_round,label_GameCoin,label_WinningProbability;
	// 无聊的初始化
	void Start () {
		Scene_ToMove = 27.67f;
		Tip_ToMove = Tip_end.transform.position.x-Tip_start.transform.position.x;
	}
	
	// 实时更新各种可变数据（profile的显示等）
	void LateUpdate () {

		// 当有托盘打开且顺序对的上时打开
		if (UI_fire.UI_open && UI_fire.UI_Num == 2)
		{
			// 把各选手的跑动值换算成Tip在起终点之间的位置
			Tip_1_move = Mathf.Clamp((PlayGame_FrogRace.Apc_Run1+13.837f) / Scene_ToMove,0,1) * Tip_ToMove;
			Tip_2_move = Mathf.Clamp((PlayGame_FrogRace.Apc_Run2+13.837f) / Scene_ToMove,0,1) * Tip_ToMove;
			Tip_3_move = Mathf.Clamp((PlayGame_FrogRace.Apc_Run3+13.837f) / Scene_ToMove,0,1) * Tip_ToMove;
			Tip_4_move = Mathf.Clamp((PlayGame_FrogRace.Apc_Run4+13.837f) / Scene_ToMove,0,1) * Tip_ToMove;

			// Only x changes; y and z keep each marker's own values.
			Tip_1.transform.position = new Vector3(Tip_1_move + Tip_start.transform.position.x,Tip_1.transform.position.y,Tip_1.transform.position.z);
			Tip_2.transform.position = new Vector3(Tip_2_move + Tip_start.transform.position.x,Tip_2.transform.position.y,Tip_2.transform.position.z);
			Tip_3.transform.position = new Vector3(Tip_3_move + Tip_start.transform.position.x,Tip_3.transform.position.y,Tip_3.transform.position.z);
			Tip_4.transform.position = new Vector3(Tip_4_move + Tip_start.transform.position.x,Tip_4.transform.position.y,Tip_4.transform.position.z);

			label_name1.text = "1号：" + PlayGame_FrogRace.Apc_Name1;
			label_name2.text = "2号：" + PlayGame_FrogRace.Apc_Name2;
			label_name3.text = "3号：" + PlayGame_FrogRace.Apc_Name3;
			label_name4.text = "4号：" + PlayGame_FrogRace.Apc_Name4;

			label_tip1.text = PlayGame_FrogRace.Apc_Tip1;
			label_tip2.text = PlayGame_FrogRace.Apc_Tip2;
			label_tip3.text = PlayGame_FrogRace.Apc_Tip3;
			label_tip4.text = PlayGame_FrogRace.Apc_Tip4;

			// Win rate is wins divided by rounds, times 100, so 2 wins in 8 rounds shows 25%. With
			// no rounds, the next branch shows a dash instead of dividing by zero.
			if (PlayGame_FrogRace.Round_Max_FrogRace >= 1)
			{
				label_WinningProbability.text = "胜率 " + Mathf.Clamp(((float)PlayGame_FrogRace.Win_Round_FrogRace / (float)PlayGame_FrogRace.Round_Max_FrogRace) * 100,0,100).ToString("0") + "%";
			}
			if (PlayGame_FrogRace.Round_Max_FrogRace <= 0)
			{
				label_WinningProbability.text = "胜率 -%";
			}
			label_round.text = "第 " + PlayGame_FrogRace.Round + " 回合";

			// 所持的GameCoin比投入的GameCoin大的话，显示为白色
			if (PlayerPrefs.GetInt("Items_GameCoin",0) >= PlayGame_FrogRace.GameCoin)
			{
				label_GameCoin.text = "[FFFFFF]" + PlayerPrefs.GetInt("Items_GameCoin",0) + "[FFFFFF]/" + PlayGame_FrogRace.GameCoin + " 游戏机硬币";
			}
			// 否则显示为碍眼的漂亮的红色
			if (PlayerPrefs.GetInt("Items_GameCoin",0) < PlayGame_FrogRace.GameCoin)
			{
				label_GameCoin.text = "[FF0000]" + PlayerPrefs.GetInt("Items_GameCoin",0) + "[FFFFFF]/" + PlayGame_FrogRace.GameCoin + " 游戏机硬币";
			}
		}
	}
}
