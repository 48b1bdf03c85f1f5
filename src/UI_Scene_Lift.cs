/*
 * Runs the lift panel, where each instance is a button tagged by Num: 0 is a controller, 1–6 pick
 * floors and 100 leaves. Shared statics hold the current floor F_num and the Running flag. A floor
 * click sets both, and the Num 0 instance clears Running after three seconds. LateUpdate enables
 * and captions the buttons from that state. Per town code Game.UI_Town_Num, it also maps F_num to
 * the scene and entry numbers that the leave button passes to Game_ToScene.ToScene.
 */
using UnityEngine;

// 这个是电梯
public class UI_Scene_Lift : MonoBehaviour {
	public static bool ReTurn;
	public int Num;
	// 按钮上标记用的*选对的话*的图
	public UISprite icon_on;
	public UILabel label_text;
	public UIPanel UI_inlift;
	static public int F_num = 1;
	public static bool Running; // 跑动中标记
	float Running_timer;
	public static int F_num_before;
	int Town_Num;
	int OutDian_Num;
	void LateUpdate () {
		// Only the Num 0 instance consumes ReTurn, and it then shows or hides UI_inlift to match
		// Game.InLift_on.
		if (ReTurn == true) {
		if (Num == 0) {ReTurn = false;
			if (Game.InLift_on == true) {UI_inlift.gameObject.SetActive(true);}
			if (Game.InLift_on == false) {UI_inlift.gameObject.SetActive(false);}}}
		if (Game.InLift_on == true)
		{
			if (Num != 0 && Num != 100)
			{
				if (Num == F_num)
				{
					GetComponent<UIButton>().isEnabled = false;
					label_text.color = new Color(1,1,1);
					icon_on.color    = new Color(1,1,1,1);
				}
				if (Num != F_num)
				{
					if (Running == false)
					{
						GetComponent<UIButton>().isEnabled = true;
						label_text.color = new Color(1,1,1);
					}
					if (Running == true)
					{
						GetComponent<UIButton>().isEnabled = false;
						if (Num == F_num)
						{
							label_text.color = new Color(1,1,1);
						}
						if (Num != F_num)
						{
							label_text.color = new Color(0.4f,0.4f,0.4f);
						}
					}
					icon_on.color    = new Color(1,1,1,0);
				}
			}
			if (Num == 100)
			{
				if (Running == true) {GetComponent<UIButton>().isEnabled = false;label_text.color = new Color(0.4f,0.4f,0.4f);}
				if (Running == false){GetComponent<UIButton>().isEnabled = true;label_text.color = new Color(1,1,1);}
			}
			// This switch runs after the enable logic above, so in town 77 buttons 4–6 stay
			// disabled even though that logic enabled them.
			switch (Game.UI_Town_Num)
			{
			case 30:
				switch (Num)
				{
				case 0:break;
				case 1:label_text.text = "1F";break;
				case 2:label_text.text = "-1F";break;
				case 3:label_text.text = "-2F";break;
				case 4:label_text.text = "-3F";break;
				case 5:label_text.text = "-4F";break;
				case 6:label_text.text = "-5F";break;
				case 100:break;
				}
				// Each instance fills its own Town_Num and OutDian_Num. In town 30 with F_num 3,
				// the leave button calls ToScene(32, 72, 0, 1). A floor not listed here keeps the
				// previous values.
				switch (F_num)
				{
				case 1:Town_Num = 21;OutDian_Num = 70;break;
				case 2:Town_Num = 31;OutDian_Num = 71;break;
				case 3:Town_Num = 32;OutDian_Num = 72;break;
				case 4:Town_Num = 33;OutDian_Num = 73;break;
				case 5:Town_Num = 34;OutDian_Num = 74;break;
				case 6:Town_Num = 35;OutDian_Num = 75;break;
				}
				break;
			case 77:
				switch (Num)
				{
				case 0:break;
				case 1:label_text.text = "1F";break;
				case 2:label_text.text = "2F";break;
				case 3:label_text.text = "3F";break;
				case 4:label_text.text = "--";GetComponent<UIButton>().isEnabled = false;break;
				case 5:label_text.text = "--";GetComponent<UIButton>().isEnabled = false;break;
				case 6:label_text.text = "--";GetComponent<UIButton>().isEnabled = false;break;
				case 100:break;
				}
				switch (F_num)
				{
				case 1:Town_Num = 74;OutDian_Num = 157;break;
				case 2:Town_Num = 75;OutDian_Num = 158;break;
				case 3:Town_Num = 76;OutDian_Num = 159;break;
				}
				break;
			}
		}
	}
	/// <summary>
	/// Only the Num 0 instance times the ride, so that controller must be active for Running to
	/// clear. After 3 s it copies F_num into F_num_before.
	/// </summary>
	void FixedUpdate(){if (Game.InLift_on == true && Running == true && Num == 0){if ((Running_timer+=Time.deltaTime)>=3){Running_timer=0;Running=false;F_num_before=F_num;}}}
	
	// 当按下按钮触发该组件脚本的“点击事件”
	void OnClick()
	{
		// Clicks during a ride are ignored. Leaving clears Game.InLift_on before the scene change.
		if (Running == false){
			switch (Num)
			{
			case 1:F_num=1;Running = true;break;
			case 2:F_num=2;Running = true;break;
			case 3:F_num=3;Running = true;break;
			case 4:F_num=4;Running = true;break;
			case 5:F_num=5;Running = true;break;
			case 6:F_num=6;Running = true;break;
			case 100:Game.InLift_on=false;Game_ToScene.ToScene(Town_Num,OutDian_Num,0,1);break;
			}
		}
	}
}
