/*
 * Runs frog race rounds through static state shared with FrogRace_Apc. While the race UI
 * (UI_fire.UI_Num 2) is open, Update spawns four frogs with distinct character IDs on four
 * runways. It also runs the timed restart that makes frogs destroy themselves, and once a frog
 * sets Over_on it shows the winner and settles the reward once. LateUpdate moves the camera to the
 * furthest x the frogs report. Win and round counts persist through PlayerPrefs.
 */
using UnityEngine;

public class PlayGame_FrogRace : MonoBehaviour {

	public GameObject Game_FlocRace_Camera=null;
	public GameObject Csys1=null;
	public GameObject Csys2=null;
	public GameObject Csys3=null;
	public GameObject Csys4=null;
	bool on=false;
	public static bool Start_on=false;
	public static bool User_on=false;
	public static bool Over_on=false;
	public static bool ReStart_on=false;
	/// <summary>
	/// Starting at 10 lets the first restart pass the 3-second check on its first frame; after the
	/// reset to 0, later restarts wait 3 seconds.
	/// </summary>
	public static float ReStart_on_timer;
	public static bool ReWard_on=false;
	float ReWard_on_timer=0f;



	public static int UseID=0;
	public static int WinnerID=0;
	//选择角色临时数
	int temp=0;
	//关闭生成临时数
	public static int on_temp1=0;
	public static int on_temp2=0;
	public static int on_temp3=0;
	public static int on_temp4=0;
	//单独生成角色
	public GameObject Apc_obj=null;
	bool Apc_on1=false;
	bool Apc_on2=false;
	bool Apc_on3=false;
	bool Apc_on4=false;
	//名称
	public static string Apc_Name1=null;
	public static string Apc_Name2=null;
	public static string Apc_Name3=null;
	public static string Apc_Name4=null;
	//说话
	public static string Apc_Tip1=null;
	public static string Apc_Tip2=null;
	public static string Apc_Tip3=null;
	public static string Apc_Tip4=null;
	//实时坐标
	public static float Apc_Run1;
	public static float Apc_Run2;
	public static float Apc_Run3;
	public static float Apc_Run4;
	public static float Max_x=0;


	public static bool Destroy_on=false;

	public static int Round=0;
	public static int GameCoin=0;//游戏货币

	public GameObject UI_view=null;
	public GameObject Text_winner=null;
	public GameObject Text_tip=null;
	bool GetReward_on=false;

	public static int Win_Round_FrogRace=0;//胜利次数

	public static int Round_Max_FrogRace=0;//总局数


	// Use this for initialization
	void Start () {
		ReStart ();
		ReStart_on_timer = 10f;
		// ReStart already incremented Round, so this makes the first race Round 0.
		Round = 0;
		GameCoin = 1;
		Win_Round_FrogRace = PlayerPrefs.GetInt("Win_Round_FrogRace",0);
		Round_Max_FrogRace = PlayerPrefs.GetInt("Round_Max_FrogRace",0);
	}

	void ReStart (){
		UI_view.gameObject.SetActive (false);
		on =false;
		Start_on =false;
		User_on =false;
		Over_on =false;
		UseID =0;
		Apc_on1=false;
		Apc_on2=false;
		Apc_on3=false;
		Apc_on4=false;
		// Max_x must be lowered here because LateUpdate only ever raises it.
		Max_x = -11.03f;
		Apc_Run1=-11.03f;
		Apc_Run2=-11.03f;
		Apc_Run3=-11.03f;
		Apc_Run4=-11.03f;

		Round++;


		GetReward_on = false;
	}
	
	// Update is called once per frame
	void Update () {

		if (UI_fire.UI_open && UI_fire.UI_Num==2) {
			if (!on) {
				if (Game.PlayGame_on&&!ReStart_on) {
					



					
					// At most one frog spawns per frame, since after slot 1 fills, temp equals
					// on_temp1 and blocks the rest; later frames reroll 1 to 6 until an unused ID
					// comes up, so rolls 4, 4, 2, 6, 1 give runways 4, 2, 6, 1.
					temp=Random.Range(1,7);
					if (!Apc_on1) {
						Apc_on1=true;
						on_temp1=temp;
						// The IDs are written into the prefab before Instantiate so the clone
						// carries them into its Start.
						Apc_obj.GetComponent<FrogRace_Apc>().ApcID=on_temp1;
						Apc_obj.GetComponent<FrogRace_Apc>().RunwayID=1;
						Instantiate(Apc_obj,Csys1.transform.position,Quaternion.identity);
						
					}
					
					if (!Apc_on2&&on_temp1!=temp&&Apc_on1) {
						Apc_on2=true;
						on_temp2=temp;
						Apc_obj.GetComponent<FrogRace_Apc>().ApcID=on_temp2;
						Apc_obj.GetComponent<FrogRace_Apc>().RunwayID=2;
						Instantiate(Apc_obj,Csys2.transform.position,Quaternion.identity);
						
					}
					
					
					if (!Apc_on3&&temp!=on_temp1&&temp!=on_temp2&&Apc_on2&&Apc_on1) {
						Apc_on3=true;
						on_temp3=temp;
						Apc_obj.GetComponent<FrogRace_Apc>().ApcID=on_temp3;
						Apc_obj.GetComponent<FrogRace_Apc>().RunwayID=3;
						Instantiate(Apc_obj,Csys3.transform.position,Quaternion.identity);
					}
					
					if (!Apc_on4&&temp!=on_temp1&&temp!=on_temp2&&temp!=on_temp3&&Apc_on3&&Apc_on2&&Apc_on1) {
						Apc_on4=true;
						on_temp4=temp;
						Apc_obj.GetComponent<FrogRace_Apc>().ApcID=on_temp4;
						Apc_obj.GetComponent<FrogRace_Apc>().RunwayID=4;
						Instantiate(Apc_obj,Csys4.transform.position,Quaternion.identity);
						on =true;
					}
					




					
				}
				
				
			}
			if (ReStart_on) {

				// Kept true for the whole wait so every frog destroys itself before ReStart clears
				// the flags.
				Destroy_on = true;

				if ((ReStart_on_timer+=Time.deltaTime)>=3f) {
					ReStart_on_timer=0.0f;
					Destroy_on = false;
					ReStart_on =false;
					ReStart();
				}
			}



			// Payout rises every three rounds: rounds 0 to 2 pay 1, rounds 3 to 5 pay 2.
			GameCoin = 1 + Round / 3;

			if (Over_on) {
				UI_view.gameObject.SetActive(true);
				switch (WinnerID) {
				case 1:
					Text_winner.GetComponent<TextMesh>().text ="胜利者：1号 "+Apc_Name1;
					break;
				case 2:
					Text_winner.GetComponent<TextMesh>().text ="胜利者：2号 "+Apc_Name2;
					break;
				case 3:
					Text_winner.GetComponent<TextMesh>().text ="胜利者：3号 "+Apc_Name3;
					break;
				case 4:
					Text_winner.GetComponent<TextMesh>().text ="胜利者：4号 "+Apc_Name4;
					break;
				}
				// Over_on stays true until ReStart, so this guard counts and pays once per race
				// while the winner text is rewritten each frame.
				if (!GetReward_on) {
					GetReward_on=true;
					Round_Max_FrogRace++;
					PlayerPrefs.SetInt("Round_Max_FrogRace" ,Round_Max_FrogRace);
					// UseID is compared with the winning runway number; a match pays GameCoin of
					// the exchange item and counts a win.
					if (UseID == WinnerID) {
						Text_tip.GetComponent<TextMesh>().color = new Color(1f, 0.6f, 0f);
						Text_tip.GetComponent<TextMesh>().text = "获得： "+PlayerPrefs.GetString("Items_GameExchange_name","")+" × "+ GameCoin;
						Game_Items.Get_Items("Items_GameExchange",GameCoin,false);
						UI_fire.Say_right_on = true;

						Win_Round_FrogRace++;
						PlayerPrefs.SetInt("Win_Round_FrogRace" ,Win_Round_FrogRace);
					}
					else{
						Text_tip.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
						Text_tip.GetComponent<TextMesh>().text = "可惜了";
						UI_fire.Say_error_on = true;
					}
				}

			}
			if (ReWard_on) {
				if ((ReWard_on_timer+=Time.deltaTime)>=3f) {
					ReWard_on_timer=0.0f;
					ReWard_on =false;
				}
			}

		}

	}


	void LateUpdate(){

		if (UI_fire.UI_open && UI_fire.UI_Num==2) {
			if (Max_x<Apc_Run1) {
				Max_x=Apc_Run1;
			}
			if (Max_x<Apc_Run2) {
				Max_x=Apc_Run2;
			}
			if (Max_x<Apc_Run3) {
				Max_x=Apc_Run3;
			}
			if (Max_x<Apc_Run4) {
				Max_x=Apc_Run4;
			}
			
			// LateUpdate runs after the frogs' Update wrote their positions, so the camera follows
			// the leader within the same frame, held inside ±11.03.
			Game_FlocRace_Camera.transform.position = new Vector3 (Mathf.Clamp(Max_x,-11.03f,11.03f), Game_FlocRace_Camera.transform.position.y, Game_FlocRace_Camera.transform.position.z);
		}
	}
	
}
