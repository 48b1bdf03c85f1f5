/*
 * Drives one racing frog. Start picks the character's stats from ApcID, rolls a mood that sets a
 * power multiplier and a tip line, and copies name and tip into PlayGame_FrogRace's static slots
 * for its RunwayID. Each frame Update reports its x position to the matching slot. Once
 * PlayGame_FrogRace.Start_on is set, the frog alternates between idling until a cooldown runs out
 * and hopping toward a target x. Touching the finish trigger records the winner in shared flags,
 * and the frog destroys itself when those flags signal a restart, teardown or closed UI.
 */
using UnityEngine;

public class FrogRace_Apc : MonoBehaviour {

	//出生在哪个跑道
	public int RunwayID;
	/// <summary>
	/// Values 1 to 6 pick a character and also index Apc_an; any other value leaves name, tip and
	/// stats unset.
	/// </summary>
	public int ApcID;
	string Name=null;
	string tip=null;
	int tip_temp=0;
	/// <summary>
	/// Mood multiplier from 0.5 to 1.5: it scales hop length and is subtracted from the idle
	/// threshold.
	/// </summary>
	float Power_temp;

	bool Run_on=false;
	float Run_ToMoveX=0;
	float Run_Power=0f;
	float ToMoveTag=0;
	float Speed=0;
	float Cd=0f;
	float Cd_run=0;
	float Cd_temp=0;
	int Temp=0;


	public Animator[] Apc_an;
	int Wait_temp=0;

	/// <summary>
	/// Set once the race has started, so a restart only removes frogs that took part in a race.
	/// </summary>
	bool on = false;
	// Use this for initialization
	void Start () {
		//初始化
		on =false;
		// Integer Random.Range excludes its upper bound: Cd starts at 0 to 5, tip_temp is 0 to 4
		// with 4 taking each default branch, and Wait_temp is 0 or 1.
		Cd =Random.Range(0, 6);
		tip_temp =Random.Range (0, 5);
		Wait_temp=Random.Range(0, 2);

		switch (ApcID) {
		case 1:
			Name="拿破仑";
			Run_Power=1.8f;
			Cd_run =2f;
			Speed =1.3f;
			Apc_an[ApcID].gameObject.SetActive(true);
			Apc_an[ApcID].Play("Wait");
			switch (tip_temp) {
			case 0:
				tip="露出了死鱼的眼神";
				Power_temp =0.5f;
				break;
			case 1:
				tip="发出了咕咕声";
				Power_temp=0.8f;
				break;
			case 2:
				tip="心情不错的样子";
				Power_temp=1.2f;
				break;
			case 3:
				tip="鼓起来了！";
				Power_temp=1.5f;
				break;
			default:
				tip="毫无波动地看着前方";
				Power_temp =1f;
				break;
			}
			break;
		case 2:
			Name="沙皇";
			Run_Power=4.5f;
			Cd_run =4.5f;
			Speed =2.2f;
			Apc_an[ApcID].gameObject.SetActive(true);
			Apc_an[ApcID].Play("Wait");
			switch (tip_temp) {
			case 0:
				tip="在思考着什么";
				Power_temp =0.5f;
				break;
			case 1:
				tip="发出了咕咕声";
				Power_temp=0.8f;
				break;
			case 2:
				tip="眼神变得犀利起来了";
				Power_temp=1.2f;
				break;
			case 3:
				tip="鼓起来了！";
				Power_temp=1.5f;
				break;
			default:
				tip="毫无波动地注视着前方";
				Power_temp =1f;
				break;
			}
			break;
		case 3:
			Name="路易";
			Run_Power=2.5f;
			Cd_run =3.5f;
			Speed =1.5f;
			Apc_an[ApcID].gameObject.SetActive(true);
			Apc_an[ApcID].Play("Wait");
			switch (tip_temp) {
			case 0:
				tip="很失落的样子";
				Power_temp =0.5f;
				break;
			case 1:
				tip="发出了咕咕声";
				Power_temp=0.8f;
				break;
			case 2:
				tip="皮肤变光滑了";
				Power_temp=1.2f;
				break;
			case 3:
				tip="低下了腰~";
				Power_temp=1.5f;
				break;
			default:
				tip="毫无波动地看着前方";
				Power_temp =1f;
				break;
			}
			break;

		case 4:
			Name="凯撒";
			Run_Power=3f;
			Cd_run =3.5f;
			Speed =1.2f;
			Apc_an[ApcID].gameObject.SetActive(true);
			Apc_an[ApcID].Play("Wait");
			switch (tip_temp) {
			case 0:
				tip="发出了呱呱声";
				Power_temp =0.5f;
				break;
			case 1:
				tip="发出了咕咕声";
				Power_temp=0.8f;
				break;
			case 2:
				tip="发出了叭叭声";
				Power_temp=1.2f;
				break;
			case 3:
				tip="发出了嘟嘟声";
				Power_temp=1.5f;
				break;
			default:
				tip="很安静的样子";
				Power_temp =1f;
				break;
			}
			break;
		case 5:
			Name="亚瑟";
			Run_Power=4f;
			Cd_run =3.5f;
			Speed =1.3f;
			Apc_an[ApcID].gameObject.SetActive(true);
			Apc_an[ApcID].Play("Wait");
			switch (tip_temp) {
			case 0:
				tip="点起了烟..";
				Power_temp =0.5f;
				break;
			case 1:
				tip="发出了咕咕声";
				Power_temp=0.8f;
				break;
			case 2:
				tip="心情不错的样子";
				Power_temp=1.2f;
				break;
			case 3:
				tip="吐了口烟..";
				Power_temp=1.5f;
				break;
			default:
				tip="毫无波动地看着前方";
				Power_temp =1f;
				break;
			}
			break;

		case 6:
			Name="哈利";
			Run_Power=6f;
			Cd_run =8f;
			Speed =3f;
			Apc_an[ApcID].gameObject.SetActive(true);
			Apc_an[ApcID].Play("Wait");
			switch (tip_temp) {
			case 0:
				tip="传出了哐当声";
				Power_temp =0.5f;
				break;
			case 1:
				tip="发出了咕咕声";
				Power_temp=0.8f;
				break;
			case 2:
				tip="在嘀咕什么";
				Power_temp=1.2f;
				break;
			case 3:
				tip="神秘的气息？！";
				Power_temp=1.5f;
				break;
			default:
				tip="毫无波动地看着前方";
				Power_temp =1f;
				break;
			}
			break;


		}
		switch (RunwayID) {
		case 1:
			PlayGame_FrogRace.Apc_Name1=Name;
			PlayGame_FrogRace.Apc_Tip1=tip;
			break;
		case 2:
			PlayGame_FrogRace.Apc_Name2=Name;
			PlayGame_FrogRace.Apc_Tip2=tip;
			break;
		case 3:
			PlayGame_FrogRace.Apc_Name3=Name;
			PlayGame_FrogRace.Apc_Tip3=tip;
			break;
		case 4:
			PlayGame_FrogRace.Apc_Name4=Name;
			PlayGame_FrogRace.Apc_Tip4=tip;
			break;
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
		//关闭退出游戏程序后的角色
		if (PlayGame_FrogRace.ReStart_on && on || !UI_fire.UI_open || PlayGame_FrogRace.Destroy_on) {
			// Destroy is deferred to the end of the frame, so the rest of this Update still runs
			// once.
			Destroy(gameObject);
		}
		switch (RunwayID) {
		case 1:
			PlayGame_FrogRace.Apc_Run1=gameObject.transform.position.x;
			break;
		case 2:
			PlayGame_FrogRace.Apc_Run2=gameObject.transform.position.x;
			break;
		case 3:
			PlayGame_FrogRace.Apc_Run3=gameObject.transform.position.x;
			break;
		case 4:
			PlayGame_FrogRace.Apc_Run4=gameObject.transform.position.x;
			break;
		}
		if (PlayGame_FrogRace.Start_on) {
			on =true;
			if (Run_on) {
				// A hop ends at its target or at the 13.837 track limit, and the next idle wait
				// gets a fresh random extra of 0 to 2.99 seconds.
				if (gameObject.transform.position.x>=ToMoveTag||gameObject.transform.position.x>=13.837f) {
					Run_on=false;
					Cd_temp=Random.Range(0, 300)/100f;
				}
				if (gameObject.transform.position.x<ToMoveTag) {
					if (gameObject.transform.position.x<13.837f) {
						Apc_an[ApcID].Play("Run");
						gameObject.transform.position=new Vector3(Mathf.Clamp(Mathf.MoveTowards(gameObject.transform.position.x, ToMoveTag, Time.deltaTime*Speed), -13.837f, 13.837f),gameObject.transform.position.y,gameObject.transform.position.z);
					}
				}

			}
			if (!Run_on) {
				// Only characters 3 and 6 are told to play Wait while idle.
				if (ApcID==3||ApcID==6) {
					Apc_an[ApcID].Play ("Wait");
				}
				// Recomputed every idle frame, so the target is measured from where the hop
				// starts; ApcID 1 with Power_temp 1.2 hops 1.8 × 1.2 = 2.16 units.
				Run_ToMoveX=Run_Power*Power_temp;
				ToMoveTag =gameObject.transform.position.x+Run_ToMoveX;
				// With ApcID 1, Cd_temp 0 and Power_temp 1.2 the threshold is 2 + 0 − 1.2 = 0.8
				// seconds; then Cd resets and a coin flip on Wait_temp decides whether to hop or
				// wait another cycle.
				if ((Cd+=Time.deltaTime)>=Cd_run+Cd_temp-Power_temp) {
					Cd=0;
					Wait_temp=Random.Range(0, 2);
					if (gameObject.transform.position.x<13.837f&&Wait_temp==0) {
						Run_on =true;
					}

				}

			}

		}
	}


	void OnTriggerEnter2D(Collider2D other){
		// Over_on lets only the first frog to reach the finish become the winner.
		if (other.CompareTag("Game_FrogRace_End")&&PlayGame_FrogRace.Over_on==false) {
			PlayGame_FrogRace.WinnerID=RunwayID;
			PlayGame_FrogRace.Over_on=true;
			PlayGame_FrogRace.ReWard_on=true;

		}
	}




}
