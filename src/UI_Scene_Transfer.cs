/*
 * One component drives the transfer station panel and each of its widgets, with the instance's Num
 * choosing the role: 0 is the panel controller, 1–6 are destination rows, 11–16 are select
 * buttons, 100 is the start/cancel button and 101 closes the panel. The instances share state
 * through static fields. A select click writes UseTagTown_Num, UseTagOutDian_Num and
 * UseTagTownName, and the start click copies UseTransferID_temp into UseTransferID. Every 0.2
 * seconds, or sooner when ReTurn is set, LateUpdate rebuilds the destination table from
 * UseTransferID_temp and refreshes the widget. Once StartTransfer_on is set, the Num 0 instance
 * runs a seven-second countdown that ends in Game_ToScene.ToScene and clears the shared selection.
 */
using UnityEngine;

public class UI_Scene_Transfer : MonoBehaviour {
	/// <summary>
	/// Shared by all instances: setting it forces an immediate refresh, but the first instance
	/// whose LateUpdate sees it also clears it, so later instances in that frame wait for their own
	/// timers.
	/// </summary>
	public static bool ReTurn = false;
	/// <summary>
	/// Per-instance time since the last refresh; it is zeroed on every refresh, whether the refresh
	/// was timed or forced.
	/// </summary>
	private float ReTurnCD = 0;

	/// <summary>
	/// Only 0 runs the countdown. A Num matching no case still rebuilds the private table but
	/// updates no widget.
	/// </summary>
	public int Num;

	//数据传至下一个场景
	public static int UseTransferID;
	/// <summary>
	/// Station whose destinations are shown. The refresh switch turns it into the row table, and
	/// the start button compares it with UseTransferID_on and UseTransferID.
	/// </summary>
	public static int UseTransferID_temp;
	/// <summary>
	/// Station that was current when a destination was picked. The start button stays disabled
	/// unless this still equals UseTransferID_temp, so a pick made at another station cannot be
	/// launched here.
	/// </summary>
	public static int UseTransferID_on;
	/// <summary>
	/// 0 means no destination is chosen. A non-zero value enables the start button and is the town
	/// passed to ToScene; if it returns to 0 during the countdown, the countdown aborts.
	/// </summary>
	public static int UseTagTown_Num;
	public static int UseTagOutDian_Num;
	public static string UseTagTownName;
	public static int UseTagButtonID;

	//跳转字段
	public static bool StartTransfer_on = false;
	/// <summary>
	/// Point the player is held at during the countdown and where the tip texts appear; it is reset
	/// to the origin after arrival.
	/// </summary>
	public static Vector3 UseTransferV3 = new Vector3 (0, 0, 0);
	/// <summary>
	/// Seconds since the countdown began, checked against the stage thresholds 1, 3, 5 and 7.
	/// </summary>
	private float StartTransfer_timer = 0;
	/// <summary>
	/// Each flag lets its stage fire once per countdown; all three are cleared on abort and on
	/// arrival.
	/// </summary>
	private bool StartTransfer_state_1 = false;
	private bool StartTransfer_state_2 = false;
	private bool StartTransfer_state_3 = false;
	/// <summary>
	/// Looked up at the 1-second stage, so the player is not pinned during the first second.
	/// </summary>
	private GameObject Player_obj;

	//UI基本
	public UILabel label_UseTagTownName;
	public UIPanel UI_Transfer;
	/// <summary>
	/// Rows are indexed 1 to 6 and index 0 is never touched here, so the array needs at least seven
	/// entries.
	/// </summary>
	public GameObject[] lan_obj;

	//Tag目标解析
	public UILabel label_name;
	public UILabel label_state;//连接状态

	//目标信息(具体Town和OutDian数据)
	private string TagName_1;//连接目标名称
	/// <summary>
	/// Values 0 to 3 map to the four status texts. Only 0 lets the matching select button enable.
	/// </summary>
	private int TagState_1;//连接目标状态
	/// <summary>
	/// The refresh clears only names and states, so the town and exit numbers of a slot keep their
	/// last assigned values.
	/// </summary>
	private int TagTown_Num_1;
	private int TagOutDian_Num_1;

	private string TagName_2;//连接目标名称
	private int TagState_2;//连接目标状态
	private int TagTown_Num_2;
	private int TagOutDian_Num_2;

	private string TagName_3;//连接目标名称
	private int TagState_3;//连接目标状态
	private int TagTown_Num_3;
	private int TagOutDian_Num_3;

	private string TagName_4;//连接目标名称
	private int TagState_4;//连接目标状态
	private int TagTown_Num_4;
	private int TagOutDian_Num_4;

	private string TagName_5;//连接目标名称
	private int TagState_5;//连接目标状态
	private int TagTown_Num_5;
	private int TagOutDian_Num_5;

	private string TagName_6;//连接目标名称
	private int TagState_6;//连接目标状态
	private int TagTown_Num_6;
	private int TagOutDian_Num_6;

	//选中按钮
	public UISprite button_top;
	public UILabel label_button;
	public UILabel label_setButton;

	//需要做各种更新的参数
	private bool on;

	/// <summary>
	/// Runs the countdown first, then the periodic widget refresh, in the same frame.
	/// </summary>
	void LateUpdate () {

		//开始传送
		if (StartTransfer_on == true) {
			// Every instance sees the static flag, but only Num 0 advances the timer, so time is
			// counted once per frame.
			switch (Num) {
			case 0:
				// A cancelled destination ends the countdown and frees the player.
				if (UseTagTown_Num == 0) {
					StartTransfer_on = false;
					StartTransfer_timer = 0;
					Player_obj = null;
					StartTransfer_state_1 = false;
					StartTransfer_state_2 = false;
					StartTransfer_state_3 = false;
					break;
				}
				// Timeline: at 1 s the player is found and pinned, at 3 s companions are recalled,
				// at 5 s the transfer voice plays, and at 7 s the scene changes.
				StartTransfer_timer += Time.deltaTime;
				if (StartTransfer_timer >= 1f && !StartTransfer_state_1) {
					StartTransfer_state_1 = true;
					//定位
					Player_obj = GameObject.FindWithTag ("Player");
					//传送文本
					UI_fire.Tip (UI_fire.Color_White, "乘客请站好指定位置，准备传送", UseTransferV3, 2);
					//播放音效
					UI_fire.Say_Chongdian1_on = true;
				}

				//锁玩家位置
				if (Player_obj != null) {
					// Reassigned every frame from LateUpdate, after Update-based movement has run,
					// so the player stays on the point for the rest of the countdown.
					Player_obj.transform.position = UseTransferV3;
				}

				//召回子机
				if (StartTransfer_timer >= 3f && !StartTransfer_state_2) {
					// Team units are sent back to the player's current position; the pet is
					// recalled only when User_Pet_Num is non-zero.
					StartTransfer_state_2 = true;
					Game_Team.ReTurn = true;
					Game_Team.Apc_ComeBack_V3 = Game.Player_V3;

					if (Game_Pet.User_Pet_Num != 0) {
						//花仙
						Game_Pet.InTank_on = true;
						Game_Pet.Apc_ComeBack_V3 = Game.Player_V3;
						Game_Pet.ReTurn_on = true;
					}
					//传送文本
					UI_fire.Tip (UI_fire.Color_White, "避免部分传送失败", UseTransferV3, 2);
					//播放音效
					UI_fire.Say_closedoor_on = true;
					UI_fire.Say_Chongdian1_on = true;
				}

				//开始传送
				if (StartTransfer_timer >= 5f && !StartTransfer_state_3) {
					StartTransfer_state_3 = true;
					//传送语音
					UI_fire.Say_Transport_on = true;
					UI_fire.Say_Chongdian1_on = true;

					//屏幕提示文本
					UI_fire.Tip (UI_fire.Color_White, "开始传送", UseTransferV3, 2);
				}

				//达到目的地
				if (StartTransfer_timer >= 7f && UseTagTown_Num != 0) {
					// The flags are cleared before ToScene, so the countdown cannot fire twice.
					// Clearing InHumanTransfer_on hides the panel on the next refresh, and the
					// selection reset means the next station visit starts with nothing chosen.
					StartTransfer_timer = 0;
					StartTransfer_on = false;
					Game.InHumanTransfer_on = false;
					Game_ToScene.ToScene (UseTagTown_Num, UseTagOutDian_Num, 0, 1);
					//数据清除
					UseTagTownName = string.Empty;
					UseTransferID = 0;
					UseTransferID_temp = 0;
					UseTransferID_on = 0;
					UseTagTown_Num = 0;
					UseTransferV3 = new Vector3 (0, 0, 0);
					Player_obj = null;
					StartTransfer_state_1 = false;
					StartTransfer_state_2 = false;
					StartTransfer_state_3 = false;
				}
				break;
			}
		}

		//以timer控制时间间隔检测
		if (ReTurn || (ReTurnCD += Time.deltaTime) >= 0.2) {
			ReTurnCD = 0;
			ReTurn = false;

			//数据收集阶段，不同场景需要不同数据
			if (on) {
				on = false;
			}

			// Names and states are wiped first, so a station id without a case below leaves every
			// row empty and hidden.
			TagName_1 = string.Empty;
			TagState_1 = 0;
			TagName_2 = string.Empty;
			TagState_2 = 0;
			TagName_3 = string.Empty;
			TagState_3 = 0;
			TagName_4 = string.Empty;
			TagState_4 = 0;
			TagName_5 = string.Empty;
			TagState_5 = 0;
			TagName_6 = string.Empty;
			TagState_6 = 0;

			// Only station 1 fills a slot, slot 1; stations 2–4 and any other id produce no rows.
			switch (UseTransferID_temp) {
			case 1:
				TagName_1 = "藤树村";
				TagState_1 = 0;
				TagTown_Num_1 = 92;
				TagOutDian_Num_1 = 201;
				break;
			case 2:
				break;
			case 3:
				break;
			case 4:
				break;
			}

			switch (Num) {
			case 0:
				//打开UI
				if (Game.InHumanTransfer_on) {
					UI_Transfer.gameObject.SetActive (true);
				}
				//关闭UI
				if (Game.InHumanTransfer_on == false) {
					UI_Transfer.gameObject.SetActive (false);
				}
				//渲染传送目标
				if (UseTagTownName != string.Empty) {
					if (UseTransferID == 0) {
						label_UseTagTownName.text = "目标：" + UI_All.Color_Yellow + UseTagTownName + UI_All.Color_Grey + "\n[未启动]";
					} else {
						label_UseTagTownName.text = "目标：" + UI_All.Color_Yellow + UseTagTownName + UI_All.Color_Green + "\n[已启动]";
					}
				}
				// A null name also passes the check above, because null differs from Empty, but
				// this assignment then overwrites the label.
				if (UseTagTownName == string.Empty || UseTagTownName == null) {
					label_UseTagTownName.text = UI_All.Color_White + "未指定传真位置";
				}

				//初始显示
				lan_obj [1].SetActive (true);
				lan_obj [2].SetActive (true);
				lan_obj [3].SetActive (true);
				lan_obj [4].SetActive (true);
				lan_obj [5].SetActive (true);
				lan_obj [6].SetActive (true);

				//与目标匹配，没有目标就隐藏
				if (TagName_1 == string.Empty || TagName_1 == null) {
					lan_obj [1].SetActive (false);
				}
				if (TagName_2 == string.Empty || TagName_2 == null) {
					lan_obj [2].SetActive (false);
				}
				if (TagName_3 == string.Empty || TagName_3 == null) {
					lan_obj [3].SetActive (false);
				}
				if (TagName_4 == string.Empty || TagName_4 == null) {
					lan_obj [4].SetActive (false);
				}
				if (TagName_5 == string.Empty || TagName_5 == null) {
					lan_obj [5].SetActive (false);
				}
				if (TagName_6 == string.Empty || TagName_6 == null) {
					lan_obj [6].SetActive (false);
				}
				break;
			case 1:
				// Row instances copy their slot's name and status. A state outside 0–3 leaves the
				// previous status text in place.
				label_name.text = TagName_1;
				switch (TagState_1) {
				case 0:
					label_state.text = UI_All.Color_Green + "已连接";
					break;
				case 1:
					label_state.text = UI_All.Color_Grey + "无信号";
					break;
				case 2:
					label_state.text = UI_All.Color_Yellow + "信号不稳定";
					break;
				case 3:
					label_state.text = UI_All.Color_Red + "电力不足";
					break;
				}
				break;
			case 2:
				label_name.text = TagName_2;
				switch (TagState_2) {
				case 0:
					label_state.text = UI_All.Color_Green + "已连接";
					break;
				case 1:
					label_state.text = UI_All.Color_Grey + "无信号";
					break;
				case 2:
					label_state.text = UI_All.Color_Yellow + "信号不稳定";
					break;
				case 3:
					label_state.text = UI_All.Color_Red + "电力不足";
					break;
				}
				break;
			case 3:
				label_name.text = TagName_3;
				switch (TagState_3) {
				case 0:
					label_state.text = UI_All.Color_Green + "已连接";
					break;
				case 1:
					label_state.text = UI_All.Color_Grey + "无信号";
					break;
				case 2:
					label_state.text = UI_All.Color_Yellow + "信号不稳定";
					break;
				case 3:
					label_state.text = UI_All.Color_Red + "电力不足";
					break;
				}
				break;
			case 4:
				label_name.text = TagName_4;
				switch (TagState_4) {
				case 0:
					label_state.text = UI_All.Color_Green + "已连接";
					break;
				case 1:
					label_state.text = UI_All.Color_Grey + "无信号";
					break;
				case 2:
					label_state.text = UI_All.Color_Yellow + "信号不稳定";
					break;
				case 3:
					label_state.text = UI_All.Color_Red + "电力不足";
					break;
				}
				break;
			case 5:
				label_name.text = TagName_5;
				switch (TagState_5) {
				case 0:
					label_state.text = UI_All.Color_Green + "已连接";
					break;
				case 1:
					label_state.text = UI_All.Color_Grey + "无信号";
					break;
				case 2:
					label_state.text = UI_All.Color_Yellow + "信号不稳定";
					break;
				case 3:
					label_state.text = UI_All.Color_Red + "电力不足";
					break;
				}
				break;
			case 6:
				label_name.text = TagName_6;
				switch (TagState_6) {
				case 0:
					label_state.text = UI_All.Color_Green + "已连接";
					break;
				case 1:
					label_state.text = UI_All.Color_Grey + "无信号";
					break;
				case 2:
					label_state.text = UI_All.Color_Yellow + "信号不稳定";
					break;
				case 3:
					label_state.text = UI_All.Color_Red + "电力不足";
					break;
				}
				break;
			// A select button is clickable only while nothing is launched and its slot state is 0.
			// It shows as selected, with button_top opaque, whenever its slot's town equals the
			// chosen town, even when disabled. Example: station 1 with town 92 chosen gives button
			// 11 the selected look.
			case 11:
				if (UseTransferID == 0 && TagState_1 == 0) {
					this.GetComponent<UIButton> ().isEnabled = true;
					if (UseTagTown_Num != TagTown_Num_1) {
						label_button.text = UI_All.Color_White + "选择";
						button_top.color = new Color (1f, 1f, 1f, 0);
					}
					if (UseTagTown_Num == TagTown_Num_1) {
						label_button.text = UI_All.Color_White + "已选择";
						button_top.color = new Color (1f, 1f, 1f, 1f);
					}
				} else {
					this.GetComponent<UIButton> ().isEnabled = false;
					if (UseTagTown_Num != TagTown_Num_1) {
						label_button.text = UI_All.Color_Grey + "--";
						button_top.color = new Color (1f, 1f, 1f, 0);
					}
					if (UseTagTown_Num == TagTown_Num_1) {
						label_button.text = UI_All.Color_White + "已选择";
						button_top.color = new Color (1f, 1f, 1f, 1f);
					}
				}
				break;
			case 12:
				if (UseTransferID == 0 && TagState_2 == 0) {
					this.GetComponent<UIButton> ().isEnabled = true;
					if (UseTagTown_Num != TagTown_Num_2) {
						label_button.text = UI_All.Color_White + "选择";
						button_top.color = new Color (1f, 1f, 1f, 0);
					}
					if (UseTagTown_Num == TagTown_Num_2) {
						label_button.text = UI_All.Color_White + "已选择";
						button_top.color = new Color (1f, 1f, 1f, 1f);
					}
				} else {
					this.GetComponent<UIButton> ().isEnabled = false;
					if (UseTagTown_Num != TagTown_Num_2) {
						label_button.text = UI_All.Color_Grey + "--";
						button_top.color = new Color (1f, 1f, 1f, 0);
					}
					if (UseTagTown_Num == TagTown_Num_2) {
						label_button.text = UI_All.Color_White + "已选择";
						button_top.color = new Color (1f, 1f, 1f, 1f);
					}
				}
				break;
			case 13:
				if (UseTransferID == 0 && TagState_3 == 0) {
					this.GetComponent<UIButton> ().isEnabled = true;
					if (UseTagTown_Num != TagTown_Num_3) {
						label_button.text = UI_All.Color_White + "选择";
						button_top.color = new Color (1f, 1f, 1f, 0);
					}
					if (UseTagTown_Num == TagTown_Num_3) {
						label_button.text = UI_All.Color_White + "已选择";
						button_top.color = new Color (1f, 1f, 1f, 1f);
					}
				} else {
					this.GetComponent<UIButton> ().isEnabled = false;
					if (UseTagTown_Num != TagTown_Num_3) {
						label_button.text = UI_All.Color_Grey + "--";
						button_top.color = new Color (1f, 1f, 1f, 0);
					}
					if (UseTagTown_Num == TagTown_Num_3) {
						label_button.text = UI_All.Color_White + "已选择";
						button_top.color = new Color (1f, 1f, 1f, 1f);
					}
				}
				break;
			case 14:
				if (UseTransferID == 0 && TagState_4 == 0) {
					this.GetComponent<UIButton> ().isEnabled = true;
					if (UseTagTown_Num != TagTown_Num_4) {
						label_button.text = UI_All.Color_White + "选择";
						button_top.color = new Color (1f, 1f, 1f, 0);
					}
					if (UseTagTown_Num == TagTown_Num_4) {
						label_button.text = UI_All.Color_White + "已选择";
						button_top.color = new Color (1f, 1f, 1f, 1f);
					}
				} else {
					this.GetComponent<UIButton> ().isEnabled = false;
					if (UseTagTown_Num != TagTown_Num_4) {
						label_button.text = UI_All.Color_Grey + "--";
						button_top.color = new Color (1f, 1f, 1f, 0);
					}
					if (UseTagTown_Num == TagTown_Num_4) {
						label_button.text = UI_All.Color_White + "已选择";
						button_top.color = new Color (1f, 1f, 1f, 1f);
					}
				}
				break;
			case 15:
				if (UseTransferID == 0 && TagState_5 == 0) {
					this.GetComponent<UIButton> ().isEnabled = true;
					if (UseTagTown_Num != TagTown_Num_5) {
						label_button.text = UI_All.Color_White + "选择";
						button_top.color = new Color (1f, 1f, 1f, 0);
					}
					if (UseTagTown_Num == TagTown_Num_5) {
						label_button.text = UI_All.Color_White + "已选择";
						button_top.color = new Color (1f, 1f, 1f, 1f);
					}
				} else {
					this.GetComponent<UIButton> ().isEnabled = false;
					if (UseTagTown_Num != TagTown_Num_5) {
						label_button.text = UI_All.Color_Grey + "--";
						button_top.color = new Color (1f, 1f, 1f, 0);
					}
					if (UseTagTown_Num == TagTown_Num_5) {
						label_button.text = UI_All.Color_White + "已选择";
						button_top.color = new Color (1f, 1f, 1f, 1f);
					}
				}
				break;
			case 16:
				if (UseTransferID == 0 && TagState_6 == 0) {
					this.GetComponent<UIButton> ().isEnabled = true;
					if (UseTagTown_Num != TagTown_Num_6) {
						label_button.text = UI_All.Color_White + "选择";
						button_top.color = new Color (1f, 1f, 1f, 0);
					}
					if (UseTagTown_Num == TagTown_Num_6) {
						label_button.text = UI_All.Color_White + "已选择";
						button_top.color = new Color (1f, 1f, 1f, 1f);
					}
				} else {
					this.GetComponent<UIButton> ().isEnabled = false;
					if (UseTagTown_Num != TagTown_Num_6) {
						label_button.text = UI_All.Color_Grey + "--";
						button_top.color = new Color (1f, 1f, 1f, 0);
					}
					if (UseTagTown_Num == TagTown_Num_6) {
						label_button.text = UI_All.Color_White + "已选择";
						button_top.color = new Color (1f, 1f, 1f, 1f);
					}
				}
				break;
			case 100:

				// Enabled only with a destination chosen at this same station. It reads as cancel
				// once UseTransferID is non-zero.
				if (UseTagTown_Num != 0) {
					this.GetComponent<UIButton> ().isEnabled = true;
					if (UseTransferID_on == UseTransferID_temp) {
						if (UseTransferID == 0) {
							label_setButton.text = UI_All.Color_White + "启动";
						} else {
							label_setButton.text = UI_All.Color_Blue + "取消";
						}
					} else {
						label_setButton.text = UI_All.Color_Grey + "启动";
						this.GetComponent<UIButton> ().isEnabled = false;
					}
				} else {
					label_setButton.text = UI_All.Color_Grey + "启动";
					this.GetComponent<UIButton> ().isEnabled = false;
				}
				// Logs both ids on every refresh of the start button.
				Debug.Log ("UseTransferID" + UseTransferID + "UseTransferID_temp" + UseTransferID_temp);
				break;
			}
		}
	}


	/// <summary>
	/// Select buttons copy their slot into the shared destination and record the current station.
	/// Every click, whatever the Num, ends by calling Game.Game_AllReTurn.
	/// </summary>
	void OnClick ()
	{
		switch (Num) {
		case 11:
			UseTagTownName = TagName_1;
			UseTagTown_Num = TagTown_Num_1;
			UseTagOutDian_Num = TagOutDian_Num_1;
			//设定暂时数据
			UseTransferID_on = UseTransferID_temp;
			break;
		case 12:
			UseTagTownName = TagName_2;
			UseTagTown_Num = TagTown_Num_2;
			UseTagOutDian_Num = TagOutDian_Num_2;
			//设定暂时数据
			UseTransferID_on = UseTransferID_temp;
			break;
		case 13:
			UseTagTownName = TagName_3;
			UseTagTown_Num = TagTown_Num_3;
			UseTagOutDian_Num = TagOutDian_Num_3;
			//设定暂时数据
			UseTransferID_on = UseTransferID_temp;
			break;
		case 14:
			UseTagTownName = TagName_4;
			UseTagTown_Num = TagTown_Num_4;
			UseTagOutDian_Num = TagOutDian_Num_4;
			//设定暂时数据
			UseTransferID_on = UseTransferID_temp;
			break;
		case 15:
			UseTagTownName = TagName_5;
			UseTagTown_Num = TagTown_Num_5;
			UseTagOutDian_Num = TagOutDian_Num_5;
			//设定暂时数据
			UseTransferID_on = UseTransferID_temp;
			break;
		case 16:
			UseTagTownName = TagName_6;
			UseTagTown_Num = TagTown_Num_6;
			UseTagOutDian_Num = TagOutDian_Num_6;
			//设定暂时数据
			UseTransferID_on = UseTransferID_temp;
			break;

		case 100:
			// Launch. Setting on stops the cancel branch below, whose condition now holds because
			// UseTransferID equals UseTransferID_temp, from undoing the launch in the same click.
			if (!on && UseTransferID != UseTransferID_temp && UseTagTown_Num != 0 && UseTransferID_on == UseTransferID_temp) {
				on = true;
				UseTransferID = UseTransferID_temp;
			}
			// Cancel clears the name, launch id and town. UseTransferID_on and UseTagOutDian_Num
			// keep their values.
			if (!on && UseTransferID == UseTransferID_temp && UseTagTown_Num != 0) {
				//取消传真地点
				on = true;
				UseTagTownName = string.Empty;
				UseTransferID = 0;
				UseTagTown_Num = 0;
			}
			break;

		case 101:
			// The panel hides on the Num 0 instance's next refresh, not immediately.
			Game.InHumanTransfer_on = false;
			break;
		}
		Game.Game_AllReTurn ();
	}
}
