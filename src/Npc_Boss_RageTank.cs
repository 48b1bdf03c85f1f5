/*
 * Runs one boss tank NPC. It waits at its spawn point, wakes when the player comes near or it is
 * hit, then chases and shoots a target while cycling through five timed attack phases. When its Hp
 * reaches zero it pays out rewards and saves the kill. LateUpdate measures distances, sets the
 * Seeing flag, ticks the hit and debuff timers and scales Boss_power by remaining Hp. FixedUpdate
 * reads those values to steer, turn the Paotai_rot turret and fire, and OnTriggerEnter2D feeds Hp,
 * BeHit_InOut, RD_on and the debuff flags back into that loop. Much of the state is shared through
 * static fields on Game, UI_fire, UI_NpcSay and MainCamera.
 */
using UnityEngine;


public class Npc_Boss_RageTank : MonoBehaviour {
	/// <summary>
	/// Starts at 1 so the first pass through the far-away branch of LateUpdate recomputes distances
	/// at once instead of waiting a second.
	/// </summary>
	private float timer = 1;
	/// <summary>
	/// True while the player is beyond Game.SeeOut and the tank has not been hit recently;
	/// FixedUpdate does nothing while it is set, and OnTriggerEnter2D ignores all contacts.
	/// </summary>
	private bool SeeOut = true;
	/// <summary>
	/// Spawn position captured in Start, used both for teleporting back and for the leash distance
	/// toStart_V3.
	/// </summary>
	Vector3 Start_v3;
	Vector3 Start_Rotv3;
	float RotV3_z_temp;
	float toStart_V3;
	float toStart_V3_max;
	bool Seeing;
	float Seeing_timer;
	bool Seeing_on;
	/// <summary>
	/// Aggro radius; steering also uses it divided by 2 and 3 (9 and 6 with integer division) to
	/// pick circling offsets.
	/// </summary>
	int See_Num;
	float toPlayer_V3;
	float toTag_V3;
	float Tank_rot_z;
	float Tank_rot_z_temp;
	public GameObject Paotai_rot;
	float Paotai_rot_z;
	float Speed;
	/// <summary>
	/// When true, Speed is -0.5 for one second, so the tank backs off while turning 30 degrees to
	/// one side.
	/// </summary>
	bool Speed_RD; //随机急转弯
	int Rot_temp;//0左/1右
	bool Rot_temp_on;
	bool RD_on;
	/// <summary>
	/// RD_on_timer counts how long an obstacle contact has lasted, and RD_on_timer2 is the
	/// threshold for that contact: 1 or 2 seconds, because the integer Random.Range excludes its
	/// upper bound.
	/// </summary>
	float RD_on_timer;
	float RD_on_timer2;
	float RD_timer;
	public GameObject Effect_track;
	float Track_timer;
	string Name;
	int Hp;
	int Hp_max;
	int Def_all_value;
	int Def_all_temp;
	/// <summary>
	/// Damage reduction fraction Def_all_temp / (Game.Game_Def + Def_all_temp); for example 2000 /
	/// (2000 + 2000) = 0.5 halves the attack part of each player hit.
	/// </summary>
	float Def_all;
	public Animator Behit_di;
	public Animator Behit_top;
	int Behit_crit;
	int Behit_atk;
	bool BeHit_InOut;
	float BeHit_InOut_timer;
	int Debuff_temp;
	bool Debuff_move_on;
	float Debuff_move_timer;
	bool Debuff_auto_on;
	float Debuff_auto_timer;
	bool Debuff_def_on;
	float Debuff_def_timer;
	public GameObject Effect_dead;
	public GameObject Tank_di;
	public GameObject Tank_top;
	public GameObject Tank_dead_di;
	public GameObject Tank_dead_top;
	bool Dead;
	float Dead_timer;
	int Exp;
	int Gold;
	bool Out_on;
	int hitdian_temp;
	bool State_skill1_on;
	int Skill1_temp;
	public GameObject Skill1_Bullet_1;
	public GameObject Skill1_Bullet_2;
	float Skill1_timer;
	float Skill1_cd;
	public GameObject[] Skill1_hitdian1;
	public GameObject[] Skill1_hitdian2;
	public Animator Skill1_an1;
	public Animator Skill1_an2;
	bool State_skill2_on;
	public GameObject Skill2_Bullet;
	float Skill2_timer;
	float Skill2_cd;
	public GameObject Skill2_hitdian1;
	public GameObject Skill2_hitdian2;
	public Animator Skill2_an1;
	public Animator Skill2_an2;
	bool State_skill3_on;
	public GameObject Skill3_Bullet;
	float Skill3_timer;
	float Skill3_cd;
	int V3_csys_temp;
	Vector3 V3_temp;
	Vector3 V3_tag_now;
	bool State_skill4_on;
	float Skill4_timer;
	bool State_skill5_on;
	public GameObject Skill5_Bullet;
	float Skill5_timer;
	float Skill5_cd;
	/// <summary>
	/// Multiplier of 1, 1.8 or 2.6 chosen by remaining Hp; it scales defense and shortens phase
	/// five.
	/// </summary>
	float Boss_power;
	bool NpcSay_on;
	int MyTag_npc_ID;
	/// <summary>
	/// 0 (or any value outside 1 to 3) targets the player; 1 to 3 target the matching Apc slot and
	/// fall through to the next slot when that slot holds Game.Null_V3.
	/// </summary>
	int Tag_Apc_ID;
	Vector3 Tag_V3;
	float Tag_Apc_ID_ReTurn_Timer;
	/// <summary>
	/// Sets fixed stats, rolls a start rotation and claims the next Game.Tag_npc_ID, so the name
	/// "Npc_"+id can identify this instance in Game.Near_NpcName and Game.TagLock_NpcName.
	/// </summary>
	void Start () {
		Name = "狂暴坦克";
		Hp_max = 16000;
		Hp = Hp_max;
		Def_all_value = 2000;
		Def_all = (float)Def_all_temp / (float)(Game.Game_Def+Def_all_temp);
		Exp = 15000;
		Gold = 1500;
		See_Num = 18;
		Start_v3 = transform.position;
		// The roll of -100 to 99, divided by 100, is written into the raw quaternion z component,
		// not into an Euler angle.
		RotV3_z_temp = UnityEngine.Random.Range (-100,100);
		Start_Rotv3 = new Vector3 (transform.rotation.x,transform.rotation.y,RotV3_z_temp/100f);
		transform.rotation =  new Quaternion (transform.rotation.x,transform.rotation.y,Start_Rotv3.z,transform.rotation.w);
		RD_on_timer2 = UnityEngine.Random.Range (1,3);
		Rot_temp = UnityEngine.Random.Range (0,2);
		State_skill1_on = true;
		SeeOut = true;
		Seeing = false;
		Seeing_on = false;
		Speed_RD = false;
		Rot_temp_on = false;
		RD_on = false;
		BeHit_InOut = false;
		Out_on = false;
		Dead = false;
		NpcSay_on = false;
		State_skill2_on = false;
		State_skill3_on = false;
		State_skill4_on = false;
		State_skill5_on = false;
		Game.Tag_npc_ID += 1;
		MyTag_npc_ID = Game.Tag_npc_ID;
		gameObject.name = "Npc_"+MyTag_npc_ID;
		Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range (0,10);
	}


	void NpcView(){//查看状态
		UI_fire.ViewNpcStateTip(Name,Hp,Hp_max,Debuff_def_on,Debuff_move_on,Debuff_auto_on,false);
	}
	/// <summary>
	/// Runs only while UI_fire.UI_open is false; it does the bookkeeping that FixedUpdate later
	/// reads.
	/// </summary>
	void LateUpdate () {
		if (UI_fire.UI_open == false) {
			// While the respawn cooldown Game.Boss_RageTank_Timer is positive, a living instance
			// removes itself; death below sets that cooldown to 3600.
			if (Game.Boss_RageTank_Timer > 0 && Dead == false) {
				Destroy (gameObject);
			}
			if (Dead == false) {
				// Far away and not hit: distances are refreshed only once per second through
				// timer.
				if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false) {
					SeeOut = true;
					if ((timer += Time.deltaTime) >= 1) {
						timer = 0;
						toStart_V3_max = Game.Boss_toStartMax;
						// Planar distance on x and y only; z is ignored.
						toPlayer_V3 = Mathf.Sqrt (((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x)+(Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y)));
						toStart_V3 = Mathf.Sqrt ((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x)+(Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
					}
				}
				if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true) {
					SeeOut = false;
					toStart_V3_max = Game.Boss_toStartMax;
					toPlayer_V3 = Mathf.Sqrt ((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x)+(Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
					toTag_V3 = Mathf.Sqrt ((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x)+(Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));
					toStart_V3 = Mathf.Sqrt ((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x)+(Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
					//Game.Near
					if(toPlayer_V3<=Game.Near_ToNpc||Game.Near_NpcName==gameObject.name){
						Game.Near_NpcName=gameObject.name;
						Game.Near_ToNpc=toPlayer_V3;
						Game.Near_NpcV3=transform.position;
					}
					if(toPlayer_V3>Game.Near_ToNpc&&Game.Near_NpcName==gameObject.name){
						Game.ReTurnNpcV3(gameObject.name);
					}
					//Game.Near
					//随机急转弯开始
					if(RD_on==true){
						if((RD_on_timer += Time.deltaTime) >= RD_on_timer2){
							RD_on_timer = 0;
							Speed_RD = true;
							RD_on = false;
							RD_on_timer2 = UnityEngine.Random.Range (1,3);
						}
					}
					if (Speed_RD == false) {
						Speed = 1;
					}
					if (Speed_RD == true) {
						Speed = -0.5f;
						if((RD_timer += Time.deltaTime) >= 1){
							RD_timer = 0;
							Speed_RD = false;
						}
					}
					//随机急转弯结束
					//显示hp开始
					if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false) ||
						(BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false)) {
						// Aggro starts when the player is within See_Num or the tank was hit, as
						// long as it is still inside the leash; Seeing_on then freezes the
						// decision until its 3-second timer below clears it.
						Seeing = true;
						Seeing_on = true;
					}
					// Aggro drops only if the player is past See_Num and the tank is past the
					// leash, or the player is dead, and the tank has not been hit recently.
					if ((toPlayer_V3 > See_Num && toStart_V3 > toStart_V3_max )||Game.Dead==true) {
						if (Seeing_on == false && BeHit_InOut == false) {
							Seeing = false;
							Seeing_on = true;
						}
					}
					//显示hp结束
					//受伤改变停止状态
					if(BeHit_InOut){
						if((BeHit_InOut_timer += Time.deltaTime) >= 5){
							BeHit_InOut_timer = 0;
							BeHit_InOut = false;
						}
					}
					// In town the tank is pinned to its spawn point on every frame.
					if(Game.InTown==true){
						//瞬移到出生点
						transform.position = Start_v3;
						transform.rotation =  new Quaternion (Start_Rotv3.x,Start_Rotv3.y,Start_Rotv3.z,transform.rotation.w);}
					if(Seeing_on==true){
						if((Seeing_timer += Time.deltaTime) >= 3){
							Seeing_on = false;
							Seeing_timer = 0;
						}
					}
					// Shows the live sprites and hides the wreck sprites on every frame while the
					// tank is alive.
					Tank_di.GetComponent<SpriteRenderer>().color=new Color(1f,1f,1f,1);
					Tank_top.GetComponent<SpriteRenderer>().color=new Color(1f,1f,1f,1);
					Tank_dead_di.GetComponent<SpriteRenderer>().color=new Color(0f,0f,0f,0);
					Tank_dead_top.GetComponent<SpriteRenderer>().color=new Color(0f,0f,0f,0);
				} 
				// Caps heals from Npc_buff_spup or the phase-five repair at Hp_max.
				Hp = Mathf.Clamp (Hp,0,Hp_max);
				// Reads Def_all_temp before the lines below update it, so defense lags one frame
				// behind Boss_power and debuff changes.
				Def_all = (float)Def_all_temp / (float)(Game.Game_Def+Def_all_temp);
				//boss增幅
				if(Hp>=Hp_max/2){Boss_power=1f;}
				if(Hp<Hp_max/2&&Hp>=Hp_max/3){Boss_power=1.8f;}if(Hp<Hp_max/3){Boss_power=2.6f;}
				//boss增幅Fin
				if(Debuff_def_on){Def_all_temp=(int)((Def_all_value/2)*Boss_power);
					if((Debuff_def_timer += Time.deltaTime) >= 5){
						Debuff_def_timer = 0;
						Debuff_def_on = false;
					}
				}
				if(Debuff_def_on==false){Def_all_temp=(int)(Def_all_value*Boss_power);}
				if(Debuff_auto_on){
					if((Debuff_auto_timer += Time.deltaTime) >= 3){
						Debuff_auto_timer = 0;
						Debuff_auto_on = false;
					}
				} 
				if(Debuff_move_on){
					if((Debuff_move_timer += Time.deltaTime) >= 5){
						Debuff_move_timer = 0;
						Debuff_move_on = false;
					}
				}
			}
			// Runs once, guarded by Dead; it clears Boss_on, starts the respawn cooldown, saves
			// the kill and hands out the weapon reward.
			if (Hp <= 0 && Dead == false) {
				Game.Boss_on=false;
				Game.Boss_RageTank_Timer=3600;
				UI_fire.Say_Defeat_on=true;
				Game.BulletTime_on=true;
				PlayerPrefs.SetInt("Boss_RageTank_Kill",1);
				Game.Boss_RageTank_Kill=1;
				Player_Zhupao.GetWeapon(4,1);
				PlayerPrefs.SetFloat("Boss_RageTank_KillTimerNow",Game.Boss_KillTimer);
				// A stored best of 0 means no record yet; otherwise the time replaces the best
				// only if it is equal or faster, so a best of 120 and a kill at 95 stores 95.
				if(PlayerPrefs.GetFloat("Boss_RageTank_KillTimerBest",0) >= Game.Boss_KillTimer||PlayerPrefs.GetFloat("Boss_RageTank_KillTimerBest",0)==0){PlayerPrefs.SetFloat("Boss_RageTank_KillTimerBest",Game.Boss_KillTimer);}
				Game.Boss_KillTimer=0;
				//死亡动画
				Tank_di.GetComponent<SpriteRenderer>().color=new Color(0f,0f,0f,0);
				Tank_top.GetComponent<SpriteRenderer>().color=new Color(0f,0f,0f,0);
				Tank_dead_di.GetComponent<SpriteRenderer>().color=new Color(1f,1f,1f,1);
				Tank_dead_top.GetComponent<SpriteRenderer>().color=new Color(1f,1f,1f,1);
				Game.ReTurnNpcV3(gameObject.name);
				Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
				ShakeCamera.Zhendong=true;
				Game.GetCold(Gold);
				Game.SaveNpcDead("Boss_RageTank",true);
				Game.ExpUp(Exp);
				gameObject.tag="Scene";
				UI_fire.Tip(UI_fire.Color_White,"EXP "+Exp+" Gold "+Gold,transform.position,1);
				// Rolls 0 to 3 each give one item (5% each); the other 16 rolls try a second
				// 1-in-10 table for one of three items, 8% each, leaving a 56% chance of no item.
				switch(Random.Range(0,20)){
				case 0:
					Game_Items.Get_Items("Items_BurningCircuitBoard",1,false);
					break;
				case 1:
					Game_Items.Get_Items("Items_Gasoline",1,false);
					break;
				case 2:
					Game_Items.Get_Items("Items_Scrap",1,false);
					break;
				case 3:
					Game_Items.Get_Items("Items_Goods",1,false);
					break;
				default:
					switch(Random.Range(0,10)){
					case 0:
						Game_Items.Get_Items("Items_OldElectron",1,false);
						break;
					case 1:
						Game_Items.Get_Items("Items_Pebble",1,false);
						break;
					case 2:
						Game_Items.Get_Items("Items_Armoredbag1",1,false);
						break;
					}
					break;
				}
				NpcView ();
				Dead = true;
				// The wreck stays visible for Game.Npc_DestroyTimer seconds before removal.
				Destroy (gameObject, Game.Npc_DestroyTimer);
			}
		}
	}
	/// <summary>
	/// Acts only when the tank is alive, awake (SeeOut false), and no UI or NPC dialogue is open.
	/// </summary>
	void FixedUpdate(){
		if (UI_fire.UI_open == false && Dead == false && UI_NpcSay.NpcSay_on == false && SeeOut == false) {
			//回出生点
			if (Seeing==false && toPlayer_V3 > 30) {
				//瞬移到出生点
				transform.position = Start_v3;
				// A tank without aggro that is more than 30 away from the player snaps back to its
				// spawn point.
				transform.rotation =  new Quaternion (Start_Rotv3.x,Start_Rotv3.y,Start_Rotv3.z,transform.rotation.w);
				// Out_on makes the disengage step run once per fight: it clears Boss_on and gives
				// up the nearest-NPC record, and is reset whenever Seeing is true.
				if(Out_on==false){
					Game.Boss_on=false;
					Out_on=true;
					Game.ReTurnNpcV3(gameObject.name);
				}
			}
			// Without aggro but within 30 of the player, or once the player is dead, the tank
			// drives home instead of teleporting.
			if ((Seeing==false && toPlayer_V3 <= 30)||Game.Dead==true) {
				if(Out_on==false){
					Game.Boss_on=false;
					Out_on=true;
					Game.ReTurnNpcV3(gameObject.name);
				}
				// Home counts as reached within 0.1 units on both axes.
				if (transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1  ||
					transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1) {
					// 57.29578 converts radians to degrees, and adding or subtracting 90 turns the
					// angle into a heading for the sprite's up axis. For example, with the tank at
					// (0,0) and home at (1,0), atan(0) is 0, dx is negative, so the heading is
					// -90, which points the up axis toward +x.
					Tank_rot_z_temp = 57.29578f * Mathf.Atan ((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
					if(transform.position.x-Start_v3.x<0){Tank_rot_z_temp=Tank_rot_z_temp-90;}else{Tank_rot_z_temp=Tank_rot_z_temp+90;}
					if(Speed_RD==false){Tank_rot_z=Tank_rot_z_temp;}
					if(Speed_RD==true){switch(Rot_temp){
						case 0:
							Tank_rot_z=Tank_rot_z_temp+30;
							break;
						case 1:
							Tank_rot_z=Tank_rot_z_temp-30f;
							break;
						}
					}
					if(Debuff_move_on==false){
						transform.localEulerAngles = new Vector3 (0, 0,Mathf.MoveTowardsAngle (transform.localEulerAngles.z,Tank_rot_z
							,60 * Time.deltaTime));
						transform.Translate (Vector3.up * Time.deltaTime * Speed);
						//轨迹开始
						if((Track_timer += Time.deltaTime) >= Mathf.Clamp(0.2f-(0.021f*(Speed/0.5f)),0.01f,3)){
							Track_timer = 0;
							Instantiate(Effect_track, transform.position, transform.rotation);
						}
						//轨迹结束
					}
				}
			}
			if (Seeing==true&&Game.Dead==false) {
				Out_on=false;
				// An empty Apc slot hands over to the next slot, and slot 3 hands over to the
				// player; the target position updates only when its slot is occupied.
				switch(Tag_Apc_ID){
				case 1:
					if(Game.Apc1_V3!=Game.Null_V3)
					{Tag_V3=Game.Apc1_V3;}
					if(Game.Apc1_V3==Game.Null_V3)
					{Tag_Apc_ID=2;}
					break;
				case 2:
					if(Game.Apc2_V3!=Game.Null_V3)
					{Tag_V3=Game.Apc2_V3;}
					if(Game.Apc2_V3==Game.Null_V3)
					{Tag_Apc_ID=3;}
					break;
				case 3:
					if(Game.Apc3_V3!=Game.Null_V3)
					{Tag_V3=Game.Apc3_V3;}
					if(Game.Apc3_V3==Game.Null_V3)
					{Tag_Apc_ID=0;}
					break;
				default:
					Tag_V3=Game.Player_V3;
					break;
				}
				// About every 11 to 20 seconds the target is rerolled among the player and the
				// three Apc slots, because the next window starts at a random 0 to 9.
				if((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20){
					Tag_Apc_ID_ReTurn_Timer=UnityEngine.Random.Range (0,10);
					Tag_Apc_ID=UnityEngine.Random.Range (0,4);
				}
				// Plays dialogue 9 and pans the camera to the boss once per instance; FixedUpdate
				// then pauses while UI_NpcSay.NpcSay_on stays true.
				if(NpcSay_on==false){
					NpcSay_on=true;
					UI_NpcSay.NpcSay_on=true;
					UI_NpcSay.NpcSay_Num=9;
					MainCamera.Look_tag_on=true;
					MainCamera.Look_tag_timer=0;
					MainCamera.Tag_v3=transform.position;
				}
				Game.Boss_on=true;
				Tank_rot_z_temp = 57.29578f * Mathf.Atan ((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
				if(transform.position.x-Tag_V3.x<0){Tank_rot_z_temp=Tank_rot_z_temp-90;}else{Tank_rot_z_temp=Tank_rot_z_temp+90;}
				// Beyond See_Num/2 (9) it heads straight at the target, between 6 and 9 it veers
				// 60 degrees, and at 6 or closer it veers 100 degrees, so it circles instead of
				// ramming; the side comes from Rot_temp.
				if(Speed_RD==false){
					if(State_skill2_on==false&&State_skill3_on==false){
						if(toTag_V3>See_Num/2){Tank_rot_z=Tank_rot_z_temp;}
						if(toTag_V3<=See_Num/2&&toTag_V3>See_Num/3){
							switch(Rot_temp){
							case 0:
								Tank_rot_z=Tank_rot_z_temp+60;
								break;
							case 1:
								Tank_rot_z=Tank_rot_z_temp-60f;
								break;
							}
						}
						if(toTag_V3<=See_Num/3){
							switch(Rot_temp){
							case 0:
								Tank_rot_z=Tank_rot_z_temp+100;
								break;
							case 1:
								Tank_rot_z=Tank_rot_z_temp-100f;
								break;
							}
						}
					}else{Tank_rot_z=Tank_rot_z_temp;}
				}
				if(Speed_RD==true){switch(Rot_temp){
					case 0:
						Tank_rot_z=Tank_rot_z_temp+30;
						break;
					case 1:
						Tank_rot_z=Tank_rot_z_temp-30f;
						break;
					}
				}
				// The hull stays put during phase four, which moves by velocity, and during phase
				// five.
				if (Debuff_move_on==false&&State_skill4_on==false&&State_skill5_on==false) {
					transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z,Tank_rot_z
						,60 * Time.deltaTime));
					transform.Translate (Vector3.up * Time.deltaTime * Speed);
					//轨迹开始
					if((Track_timer += Time.deltaTime) >= Mathf.Clamp(0.2f-(0.021f*(Speed/0.5f)),0.01f,3)){
						Track_timer = 0;
						Instantiate(Effect_track, transform.position, transform.rotation);
					}
					//轨迹结束
				}
				Paotai_rot_z = 57.29578f * Mathf.Atan ((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
				if(transform.position.x-Tag_V3.x<0){Paotai_rot_z=Paotai_rot_z-90;}else{Paotai_rot_z=Paotai_rot_z+90;}
				// The turret turns at 80 degrees per second toward the target, but freezes under
				// the parts debuff or in phase five.
				if(Debuff_auto_on==false&&State_skill5_on==false){
					Paotai_rot.transform.rotation = Quaternion.Euler (0, 0,
						Mathf.MoveTowardsAngle (Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 80 * Time.deltaTime));
				}
				//技能开始
				if (State_skill1_on == true) {
					// Variant 0 fires Bullet_1 every 0.1 s and any other variant fires Bullet_2
					// every 0.4 s; each volley picks one of three random points per side, so both
					// hitdian arrays need at least 3 entries.
					if(Skill1_temp==0){
					if((Skill1_cd += Time.deltaTime) >= 0.1 ){
						Skill1_an1.Play("fire");Skill1_an2.Play("fire");
						Skill1_cd = 0;
						hitdian_temp=UnityEngine.Random.Range (0,3);
						Instantiate(Skill1_Bullet_1, Skill1_hitdian1[hitdian_temp].transform.position,Skill1_hitdian1[hitdian_temp].transform.rotation);
						hitdian_temp=UnityEngine.Random.Range (0,3);
						Instantiate(Skill1_Bullet_1, Skill1_hitdian2[hitdian_temp].transform.position,Skill1_hitdian2[hitdian_temp].transform.rotation);
						}
					}else{
						if((Skill1_cd += Time.deltaTime) >= 0.4 ){
							Skill1_an1.Play("fire");Skill1_an2.Play("fire");
							Skill1_cd = 0;
							hitdian_temp=UnityEngine.Random.Range (0,3);
							Instantiate(Skill1_Bullet_2, Skill1_hitdian1[hitdian_temp].transform.position,Skill1_hitdian1[hitdian_temp].transform.rotation);
							hitdian_temp=UnityEngine.Random.Range (0,3);
							Instantiate(Skill1_Bullet_2, Skill1_hitdian2[hitdian_temp].transform.position,Skill1_hitdian2[hitdian_temp].transform.rotation);
						}
					}
				}
				if(State_skill2_on==true){
					if((Skill2_cd += Time.deltaTime) >= 2){
						Skill2_an1.Play("fire");Skill2_an2.Play("fire");
						Skill2_cd = 0;
						Instantiate(Skill2_Bullet, Skill2_hitdian1.transform.position,Skill2_hitdian1.transform.rotation);
						Instantiate(Skill2_Bullet, Skill2_hitdian2.transform.position,Skill2_hitdian2.transform.rotation);
					}
				}
				// Each 0.4 s places 8 bullets on a square ring around the target position captured
				// at the start of this phase, with radius growing by 1 per volley (1, 2, 3...)
				// until it resets at phase end.
				if(State_skill3_on==true){
					if((Skill3_cd += Time.deltaTime) >= 0.4){
						Skill3_cd = 0;
						V3_csys_temp+=1;
						V3_temp=new Vector3(V3_tag_now.x+V3_csys_temp,V3_tag_now.y,transform.position.z);
						Instantiate (Skill3_Bullet, V3_temp, transform.rotation);
						V3_temp=new Vector3(V3_tag_now.x-V3_csys_temp,V3_tag_now.y,transform.position.z);
						Instantiate (Skill3_Bullet, V3_temp, transform.rotation);
						V3_temp=new Vector3(V3_tag_now.x,V3_tag_now.y+V3_csys_temp,transform.position.z);
						Instantiate (Skill3_Bullet, V3_temp, transform.rotation);
						V3_temp=new Vector3(V3_tag_now.x,V3_tag_now.y-V3_csys_temp,transform.position.z);
						Instantiate (Skill3_Bullet, V3_temp, transform.rotation);
						V3_temp=new Vector3(V3_tag_now.x+V3_csys_temp,V3_tag_now.y-V3_csys_temp,transform.position.z);
						Instantiate (Skill3_Bullet, V3_temp, transform.rotation);
						V3_temp=new Vector3(V3_tag_now.x+V3_csys_temp,V3_tag_now.y+V3_csys_temp,transform.position.z);
						Instantiate (Skill3_Bullet, V3_temp, transform.rotation);
						V3_temp=new Vector3(V3_tag_now.x-V3_csys_temp,V3_tag_now.y+V3_csys_temp,transform.position.z);
						Instantiate (Skill3_Bullet, V3_temp, transform.rotation);
						V3_temp=new Vector3(V3_tag_now.x-V3_csys_temp,V3_tag_now.y-V3_csys_temp,transform.position.z);
						Instantiate (Skill3_Bullet, V3_temp, transform.rotation);
					}
				}
				// Phase five anchors the tank with huge drag and frozen axes and shows the
				// Skill5_Bullet object until the repair step below restores both.
				if(State_skill5_on==true){
					GetComponent<Rigidbody2D>().drag = 100000;
					GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX
						|RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
					Skill5_Bullet.SetActive (true);
				}
			}
			// The phase clocks run whenever this method acts, even without aggro: phase 1 (8 s),
			// then 2 (8 s), 3 (1.5 s), 4 (0.5 s dash), 5 (10/Boss_power s), then back to 1.
			if (State_skill1_on == true) {
				if ((Skill1_timer += Time.deltaTime) >= 8) {
					Skill1_timer=0;
					State_skill1_on = false;
					State_skill2_on = true;
					State_skill3_on = false;
					State_skill4_on = false;
					State_skill5_on = false;
				}
			}
			if (State_skill2_on == true) {
				if ((Skill2_timer += Time.deltaTime) >= 8) {
					Skill2_timer=0;
					State_skill1_on = false;
					State_skill2_on = false;
					State_skill3_on = true;
					State_skill4_on = false;
					State_skill5_on = false;
					V3_tag_now=Tag_V3;
				}
			}
			if (State_skill3_on == true) {
				if ((Skill3_timer += Time.deltaTime) >= 1.5) {
					Skill3_timer=0;
					V3_csys_temp=0;
					State_skill1_on = false;
					State_skill2_on = false;
					State_skill3_on = false;
					State_skill4_on = true;
					State_skill5_on = false;
					// Starts the phase-four dash at speed 10 along the hull's facing.
					GetComponent<Rigidbody2D>().velocity=transform.up*10;
				}
			}
			if (State_skill4_on == true) {
				if ((Skill4_timer += Time.deltaTime) >= 0.5) {
					Skill4_timer=0;
					State_skill1_on = false;
					State_skill2_on = false;
					State_skill3_on = false;
					State_skill4_on = false;
					State_skill5_on = true;
					UI_fire.Tip(UI_fire.Color_White,"系统过热",transform.position,1);
				}
			}
			if (State_skill5_on == true) {
				// At power 2.6, phase five lasts 10/2.6, about 3.85 seconds.
				if ((Skill5_timer += Time.deltaTime) >= 10/Boss_power) {
					Skill5_timer=0;
					State_skill1_on = true;
					State_skill2_on = false;
					State_skill3_on = false;
					State_skill4_on = false;
					State_skill5_on = false;
					GetComponent<Rigidbody2D>().drag = 1;
					GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
					Skill5_Bullet.SetActive (false);
					// Repairs Hp_max/20, which is 800 Hp, before the clamp in LateUpdate caps it.
					Hp=Hp+(Hp_max/20);
					UI_fire.Tip(UI_fire.Color_Green,"系统修复："+(int)(Hp_max/(20f/Boss_power)),transform.position,1);
					// Picks the fire pattern for the next phase one: 0 or 1.
					Skill1_temp=UnityEngine.Random.Range (0,2);
				}
			}
			//技能结束
		}
	}
	/// <summary>
	/// All contacts are ignored while the tank is dead or dormant.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {//碰撞
		if (Dead == false && SeeOut == false) {

			// Touching scenery, NPCs, the player or Apcs arms the reverse timer, and
			// OnTriggerExit2D disarms it.
			if (other.CompareTag ("Scene") || other.CompareTag ("Npc") || other.CompareTag ("Player") || other.CompareTag ("Apc")) {
				RD_on=true;
			}

			if (other.CompareTag ("Player_Zhupao_Hit") || other.CompareTag ("Player_Fupao_Hit") || other.CompareTag ("Player_Se_Hit")) {
				BeHit_InOut = true;
				// A roll of 0 to 100 at or below Game.Crit is a crit. For example, with Player_Atk
				// 1000, Def_all 0.5 and Player_AtkDef 50, a normal hit deals 550 and a crit deals
				// 825, with a minimum of 1.
				Behit_crit = UnityEngine.Random.Range (0, 101);
				if (Behit_crit > Game.Crit) {
					Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * (1f - Def_all) + Game.Player_AtkDef), 1, 99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
				}
				if (Behit_crit <= Game.Crit) {
					Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * 1.5 * (1f - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip (UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
				}
				Behit_di.Play ("Behit_di");
				Behit_top.Play ("Behit_top");
				NpcView ();
			}

			if (other.CompareTag ("Apc_Zhupao_Hit") || other.CompareTag ("Apc_Fupao_Hit") || other.CompareTag ("Apc_Se_Hit")) {
				BeHit_InOut = true;
				// Apc hits cannot crit and use only Game.Apc_Atk reduced by defense.
				Behit_atk = Mathf.Clamp ((int)(Game.Apc_Atk * (1f-Def_all)), 1, 99999999);
				Hp = Hp - Behit_atk;
				UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
				Behit_di.Play ("Behit_di");
				Behit_top.Play ("Behit_top");
				NpcView ();
			}

			// Bonus hit chance is 1 in 20, or 1 in 10 while the lock UI is on; it deals half of
			// Player_Atk and ignores defense.
			if (other.CompareTag ("Player_Zhupao_Hit")) {//特殊伤害
				int Extra_temp=100;
				if(Player.Lock_Tag_UI_on==false){
					Extra_temp = UnityEngine.Random.Range (0, 20);
				}
				if (Player.Lock_Tag_UI_on==true) {
					Extra_temp = UnityEngine.Random.Range (0, 10);
				}
				if (Extra_temp == 0) {
					Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * 0.5f), 1, 99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip (UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
					UI_fire.Tip (UI_fire.Color_Orange,UI_fire.Crit_tip,Game.Player_V3,0);
				}
				NpcView ();
			}

			// Each debuff lands with a 1-in-5 chance and restarts its timer: armor lasts 5 s,
			// parts 3 s and engine 5 s.
			if (other.CompareTag ("Player_debuff_def")) {
				Debuff_temp = UnityEngine.Random.Range (0, 5);
				if (Debuff_temp == 0) {
					UI_fire.Tip (UI_fire.Color_Red, "破甲", transform.position, 0);
					Debuff_def_on = true;
					Debuff_def_timer = 0;
				}
				NpcView ();
			}

			if (other.CompareTag ("Player_debuff_auto")) {
				Debuff_temp = UnityEngine.Random.Range (0, 5);
				if (Debuff_temp == 0) {
					UI_fire.Tip (UI_fire.Color_Red, "零件损坏", transform.position, 0);
					Debuff_auto_on = true;
					Debuff_auto_timer = 0;
				}
				NpcView ();
			}

			if (other.CompareTag ("Player_debuff_move")) {
				Debuff_temp = UnityEngine.Random.Range (0, 5);
				if (Debuff_temp == 0) {
					UI_fire.Tip (UI_fire.Color_Red, "引擎损坏", transform.position, 0);
					Debuff_move_on = true;
					Debuff_move_timer = 0;
				}
				NpcView ();
			}

			if (other.CompareTag ("Npc_buff_spup")) {
				Hp = Hp + Game.Npc_buff_spup;
				UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, transform.position, 0);
				Behit_di.Play ("Behit_di");
				Behit_top.Play ("Behit_top");
				NpcView ();
			}

			// Any trigger entry flips the turning side once; Rot_temp_on blocks the second check
			// from flipping it back and is cleared only when an obstacle contact ends.
			if(Rot_temp_on==false&&Rot_temp == 0){
				Rot_temp_on = true;
				Rot_temp = 1;
			}
			if(Rot_temp_on==false&&Rot_temp == 1){
				Rot_temp_on = true;
				Rot_temp=0;
			}
		}//dead if尾;
	}
	/// <summary>
	/// Leaving an obstacle cancels a pending reverse turn and allows the next side flip.
	/// </summary>
	void OnTriggerExit2D(Collider2D other) {//结束碰撞
		if (other.CompareTag ("Scene") || other.CompareTag ("Npc") || other.CompareTag ("Player") || other.CompareTag ("Apc")) {
			RD_on = false;
			RD_on_timer = 0;
			Rot_temp_on = false;
		}
	}
	void OnTriggerStay2D(Collider2D other) {
		if (Dead == false) {
		}//dead if尾;
	}
	/// <summary>
	/// Clicking the tank while the lock UI is on makes it the player's locked target by name.
	/// </summary>
	void OnMouseDown() {
		if (UI_fire.UI_open == false && Player.Lock_Tag_UI_on==true&&Dead==false) {
			Game.TagLock_NpcName=gameObject.name;
		}
	}
}
