/*
 * Drives the betting controls of the race, where one script serves the start button (Num 0) and
 * the four pick buttons (Num 1–4). Clicks write the shared static flags of PlayGame_FrogRace and
 * spend coins. LateUpdate reads those flags every frame to set each button's enabled state, colour
 * and caption. A pick sets User_on, which lets the start button pay the stake and set Start_on.
 * Once Over_on is set, the same button requests a restart.
 */
using UnityEngine;

public class UI_PlayGame_FrogRace_button : MonoBehaviour {
	public int Num;
	public UILabel Label_text;
	/// <summary>
	/// Short click lock: OnClick sets it, and LateUpdate clears it once on_timer reaches 0.3 s.
	/// Repeated clicks in that window are ignored, and the pick buttons show as disabled meanwhile.
	/// </summary>
	bool on;
	float on_timer;
	void Start(){on = false;}
	void LateUpdate () {if (on)if ((on_timer+=Time.deltaTime)>=0.3){on_timer=0;on=false;}
		switch (Num)
		{
		case 0: // 左下角开始按钮
			// These are separate ifs, not else-ifs, so when several match in one frame the later
			// one wins. ReStart_on and ReWard_on are tested last and override every other caption.
			if (((((!PlayGame_FrogRace.Start_on && PlayGame_FrogRace.User_on  && PlayerPrefs.GetInt("Items_GameCoin",0) >= PlayGame_FrogRace.GameCoin))))){GetComponent<UIButton>().isEnabled = true;Label_text.color = new Color(1,1,1);Label_text.text = "开始游戏";}
			if (((((!PlayGame_FrogRace.Start_on && PlayGame_FrogRace.User_on  && PlayerPrefs.GetInt("Items_GameCoin",0) < PlayGame_FrogRace.GameCoin))))){GetComponent<UIButton>().isEnabled = false;Label_text.color = new Color(0.4f,0.4f,0.4f);Label_text.text = "硬币不足";}
			if (((((PlayGame_FrogRace.Start_on && PlayGame_FrogRace.User_on  && !PlayGame_FrogRace.Over_on))))){GetComponent<UIButton>().isEnabled = false;Label_text.color = new Color(0.4f,0.4f,0.4f);Label_text.text = "游戏进行中";}
			if (((((!PlayGame_FrogRace.Start_on && !PlayGame_FrogRace.User_on))))){GetComponent<UIButton>().isEnabled = false;Label_text.color = new Color(0.4f,0.4f,0.4f);Label_text.text = "请押注";}
			if (((((PlayGame_FrogRace.Start_on && PlayGame_FrogRace.Over_on))))){GetComponent<UIButton>().isEnabled = true;Label_text.color = new Color(1,1,1);Label_text.text = "继续";}
			if (((((PlayGame_FrogRace.ReStart_on)))))	{GetComponent<UIButton>().isEnabled = false;Label_text.color = new Color(0.4f,0.4f,0.4f);Label_text.text = "准备中";}
			if (((((PlayGame_FrogRace.ReWard_on)))))	{GetComponent<UIButton>().isEnabled = false;Label_text.color = new Color(0.4f,0.4f,0.4f);Label_text.text = "结算成绩";}
			break;
		case 1: // 1号飞机
			// The button is disabled while this plane is the chosen one (caption 押注), during the
			// click lock, or once the race has started (caption -). Otherwise it is enabled for
			// choosing.
			if (((((PlayGame_FrogRace.UseID == 1 || on || PlayGame_FrogRace.Start_on))))) {GetComponent<UIButton>().isEnabled = false;Label_text.color = new Color(0.4f,0.4f,0.4f);if (((((PlayGame_FrogRace.UseID == 1))))) Label_text.text = "押注"; if (((((PlayGame_FrogRace.UseID != 1))))) Label_text.text = "-";}
			else if (((((PlayGame_FrogRace.UseID != 1 && !on &&  !PlayGame_FrogRace.Start_on))))) {GetComponent<UIButton>().isEnabled = true;Label_text.color = new Color(1,1,1);Label_text.text = "选择";}
			break;
		case 2: // 2号飞机
			if (((((PlayGame_FrogRace.UseID == 2 || on || PlayGame_FrogRace.Start_on))))) {GetComponent<UIButton>().isEnabled = false;Label_text.color = new Color(0.4f,0.4f,0.4f);if (((((PlayGame_FrogRace.UseID == 2))))) Label_text.text = "押注"; if (((((PlayGame_FrogRace.UseID != 2))))) Label_text.text = "-";}
			else if (((((PlayGame_FrogRace.UseID != 2 && !on)))) && PlayGame_FrogRace.Start_on == false) {GetComponent<UIButton>().isEnabled = true;Label_text.color = new Color(1,1,1);Label_text.text = "选择";}
			break;
		case 3: // 3号飞机
			if (((((PlayGame_FrogRace.UseID == 3 || on || PlayGame_FrogRace.Start_on))))) {GetComponent<UIButton>().isEnabled = false;Label_text.color = new Color(0.4f,0.4f,0.4f);if (((((PlayGame_FrogRace.UseID == 3))))) Label_text.text = "押注"; if (((((PlayGame_FrogRace.UseID != 3))))) Label_text.text = "-";}
			else if (((((PlayGame_FrogRace.UseID != 3 && !on)))) && PlayGame_FrogRace.Start_on == false) {GetComponent<UIButton>().isEnabled = true;Label_text.color = new Color(1,1,1);Label_text.text = "选择";}
			break;
		case 4: // 4号飞机
			if (((((PlayGame_FrogRace.UseID == 4 || on || PlayGame_FrogRace.Start_on))))) {GetComponent<UIButton>().isEnabled = false;Label_text.color = new Color(0.4f,0.4f,0.4f);if (((((PlayGame_FrogRace.UseID == 4))))) Label_text.text = "押注"; if (((((PlayGame_FrogRace.UseID != 4))))) Label_text.text = "-";}
			else if (((((PlayGame_FrogRace.UseID != 4 && !on)))) && PlayGame_FrogRace.Start_on == false) {GetComponent<UIButton>().isEnabled = true;Label_text.color = new Color(1,1,1);Label_text.text = "选择";}
			break;
		}
	}

	
	// 当按下按钮触发该组件脚本的“点击事件”
	void OnClick()
	{
		if (on == false)
		{
			on = true;
			switch (Num)
			{
			case 0: // 左下角开始按钮
				// Pays only when the race has not started, a plane is picked and the balance
				// covers the stake. The stake is passed negated to Game_Items.Get_Items.
				if (PlayGame_FrogRace.Start_on == false && PlayGame_FrogRace.User_on  && PlayerPrefs.GetInt("Items_GameCoin",0) >= PlayGame_FrogRace.GameCoin)
				{
					Game_Items.Get_Items("Items_GameCoin",-PlayGame_FrogRace.GameCoin,false);
					PlayGame_FrogRace.Start_on = true;
				}
				// Independent of the paying branch: once the race is over and scoring is not
				// running, the same button requests a restart.
				if (PlayGame_FrogRace.Over_on == true && PlayGame_FrogRace.ReWard_on == false)
				{
					PlayGame_FrogRace.ReStart_on = true;
				}
				break;
			case 1: // 1号飞机
				// Picking a plane records it in UseID and sets User_on, which the start button's
				// checks need before it can be enabled.
				PlayGame_FrogRace.UseID = 1;PlayGame_FrogRace.User_on = true;
				break;
			case 2: // 2号飞机
				PlayGame_FrogRace.UseID = 2;PlayGame_FrogRace.User_on = true;
				break;
			case 3: // 3号飞机
				PlayGame_FrogRace.UseID = 3;PlayGame_FrogRace.User_on = true;
				break;
			case 4: // 4号飞机
				PlayGame_FrogRace.UseID = 4;PlayGame_FrogRace.User_on = true;
				break;
			}
		}
	}
}
