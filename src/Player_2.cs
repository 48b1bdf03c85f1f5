/*
 * Drives the second playable character as a Unity component. LateUpdate runs the timers for
 * attacks, debuffs, smoke evasion and death, FixedUpdate turns the static Skill_N_on flags into
 * animations, velocities and spawned objects, and joystick events rotate and move the character.
 * Everything runs only while Game.User_Num is 2; otherwise the object is retagged and parked at
 * Game.Null_V3. State is shared through public static fields such as Hp, Dead, Firing and the
 * skill flags, which other scripts can read and set. Trigger callbacks apply damage, debuffs and
 * heals using Def_all, which ReTurnView refreshes every 0.2 seconds.
 */
using UnityEngine;

public class Player_2 : MonoBehaviour {
	public static bool ReTurn=false;

	float ReTurnCD;
	public Animator Player_an;				//动画控制
	public GameObject Player_obj;

	public static bool Autoing;
	int See_Num;
	public static int Hp;							//生命
	public static int HpMax;
	int Def_all_value;
	int Def_all_temp;
	float Def_all;							//伤害减免
	int Atk;							//攻击力
	float MoveSpeed;
	public static bool Dead;
	int Behit_Crit_temp;				//暂存暴击
	public static bool Running;
	public static bool Firing;
	float Firing_timer;

	public static bool Skill_1_on;
	public GameObject Skill_1_obj;
	public Animator Skill_1_an;
	public GameObject Flying_obj;
	public GameObject Flying_canying;
	bool Canying_on;
	float Canying_cd;
	float Canying_timer;

	public static bool Skill_2_on;
	public GameObject Skill_2_obj;
	public Animator Skill_2_an_1;
	public Animator Skill_2_an_2;
	public GameObject Skill_2_hitdian;

	public static bool Skill_3_on;			//燕子回旋
	public GameObject Skill_3_obj;
	public Animator Skill_3_an;
	public GameObject Skill_3_hitdian;
	float Skill_3_on_cd;

	public static bool Skill_4_on;
	public static bool Skill_5_on;

	public TrailRenderer Trail_obj;						//击打轨迹
	public static bool Behitting;
	float Behitting_timer;

	int Behit_crit;					//受到攻击力
	int Behit_atk;					//受到攻击力
	bool BeHit_InOut;
	float BeHit_InOut_timer;

	bool InSmoke_on;
	float InSmoke_tiemr;

	int Miss_min;
	int Miss_temp;
	bool Debuff_def_on;
	float Debuff_def_timer;
	public static bool Debuff_dizzy_on;
	float Debuff_dizzy_timer;
	bool Debuff_poison_on;
	float Debuff_poison_timer;
	float Debuff_poison_HitCd;

	bool Auto_on;
	float Auto_rot_z;
	float angle;

	bool InTown_on;

	// Use this for initialization
	void Start () {
		See_Num=8;
		// Hp starts very high, but ReTurn is set below, so the first LateUpdate clamps it to HpMax
		// (3000).
		Hp=99999;
		HpMax=3000;
		Def_all_value=400;
		
		GetComponent<Rigidbody2D> ().isKinematic=false;
		Dead=false; Game.Dead=false;
		ShakeCamera.Zhendong=false;
		Autoing=false;
		BeHit_InOut=true;
		Auto_on=true;
		ReTurn=true;

		Trail_obj.enabled=false;
		Skill_1_obj.SetActive(false);
	}
	//死亡后 原始数据
	void ReTurnView(){

		// Reduction falls between 0 and 1 and grows with defence: if Game.Game_Def were 600, then
		// 400/(600+400) = 0.4, and with armour broken to 200 it is 200/800 = 0.25.
		Def_all=(float)Def_all_temp/(float)(Game.Game_Def+Def_all_temp);
		if(Dead||Game.User_Num!=2){
			Debuff_def_on=false;
			Debuff_dizzy_on=false;
			Debuff_poison_on=false;
		}
	}

	void LateUpdate () {

		if(!UI_fire.UI_open){
			// Refreshes defence and the inactive-character parking every 0.2 seconds, not every
			// frame, and only while UI_fire's panel is closed.
			if((ReTurnCD+=Time.deltaTime)>=0.2){
				ReTurnCD=0;
				ReTurnView();
				if(Game.User_Num!=2){
					tag="Scene";
					transform.position=Game.Null_V3;
					// An inactive character is reset to a harmless state so it cannot die or
					// auto-aim while off stage.
					Autoing=false; BeHit_InOut=false; BeHit_InOut_timer=0; Hp=99999; Dead=false;
				}
			}
		}
		if(Game.User_Num==2){
			if (UI_fire.UI_open||UI_2Jdk.on||UI_All.Panel_3Jdk_Tip_on||UI_NpcSay.NpcSay_on) {
			
				Running=false;
			}
			tag="Player";
			Game.Player_V3=transform.position;
		if(!Dead){
				// Auto-aim turns on only when the nearest NPC is within See_Num (8) units.
				if(Game.Near_ToNpc<=See_Num)
					Autoing=true;
				if(Game.Near_ToNpc>See_Num)
					Autoing=false;


				// Entering a town makes the body kinematic so physics no longer pushes it; leaving
				// restores it. InTown_on makes each switch run once.
				if(Game.InTown&&!InTown_on){
					GetComponent<Rigidbody2D>().isKinematic=true;
					InTown_on=true; Running=false;Autoing=false;
				}
					if(!Game.InTown&&InTown_on){
						GetComponent<Rigidbody2D>().isKinematic=false;
						InTown_on=false;Autoing=false;
					}
				if (Firing) {
					// An attack blocks skills 2, 4 and 5 and idle animations for 0.3 seconds;
					// clearing Firing here reopens them.
					if((Firing_timer+=Time.deltaTime)>=0.3){
						Firing_timer=0;
						Firing=false;
						Trail_obj.enabled=false;
					}
				}

				if (Canying_on) {
					Skill_1_obj.SetActive(true);

						// Spawns an afterimage roughly every 0.01 seconds during the 0.25-second
						// dash of skill 1, then hides the effect and straightens the sprite.
						if((Canying_cd+=Time.deltaTime)>=0.01){
							Instantiate(Flying_canying,transform.position,transform.rotation);
							Canying_cd=0;
						}
					if((Canying_timer+=Time.deltaTime)>=0.25){
						Canying_timer=0;
						Canying_on=false;
						Skill_1_obj.SetActive(false);
						Player_obj.transform.localRotation=Quaternion.Euler(0,0,0);
					}
				}
				if (Behitting) {
					if((Behitting_timer+=Time.deltaTime)>=0.1){
						Behitting_timer=0;
						Behitting=false;
					}
				}

				if(InSmoke_on){
					// While in smoke, hits miss when the random roll is below 80. The effect
					// lapses after 1 second unless OnTriggerStay2D sets it again.
					Miss_min=80;
					if((InSmoke_tiemr+=Time.deltaTime)>=1){
						InSmoke_tiemr=0;
						InSmoke_on=false; Miss_min=0;
					}
				}
				if(Debuff_def_on){

					// Armour break halves defence for 5 seconds; the branch below restores the
					// full value once it expires.
					Def_all_temp=Def_all_value/2;
					if((Debuff_def_timer+=Time.deltaTime)>=5){
						Debuff_def_timer=0;
						Debuff_def_on=false;
					}
				}
				if(!Debuff_def_on){
					Def_all_temp=Def_all_value;
				}
				// Dizziness holds the "Dead" animation every frame for 5 seconds, and FixedUpdate
				// and the joystick handlers skip the character meanwhile.
				if(Debuff_dizzy_on){Player_an.Play("Dead");
					if((Debuff_dizzy_timer+=Time.deltaTime)>=5){
						Debuff_dizzy_timer=0;
						Debuff_dizzy_on=false;
						Player_an.Play("BeHit");
					}
				}
				if(Debuff_poison_on){
					if((Debuff_poison_timer+=Time.deltaTime)>=5){
						Debuff_poison_timer=0;
						Debuff_poison_on=false;
					}
					if((Debuff_poison_HitCd+=Time.deltaTime)>=1){
						Debuff_poison_HitCd=0;
						// Poison deals HpMax/60 each second, 50 at HpMax 3000. Because the
						// 5-second timer is checked first, the tick at 5 seconds still lands,
						// giving about five ticks.
						int c=(int)(HpMax/60f);
						Hp-=c;
						UI_fire.Tip(UI_fire.Color_Purple,"-"+c,transform.position,0);
					}
				}
				// ReTurnCD = 1 forces ReTurnView on the next frame, and ReTurn makes the end of
				// this method clamp a negative Hp to 0 and reset the base stats.
				if (Hp <= 0) {ReTurnCD=1;ReTurn=true;
					Game.BulletTime_on=true;
					Player_an.Play("Dead");
					Dead=true;
					GetComponent<Rigidbody2D> ().isKinematic=true;
					Game_ToScene.OutDream();
				}			
			}

			BeHit_InOut=true;
			if (BeHit_InOut) {
				Autoing=true;See_Num=8;
				UI_fire.tip_timer=0;
				// After 10 seconds without a hit the flag drops, and a new hit in OnTriggerEnter2D
				// restarts the count.
				if((BeHit_InOut_timer+=Time.deltaTime)>=10){
					BeHit_InOut_timer=0;

					BeHit_InOut=false;
				}
			}
			if(!BeHit_InOut){
				See_Num=8;
			}
		}
		if (ReTurn) {ReTurn=false;
			// Base stats are restored here, at start and after death; Hp is only clamped, not
			// refilled.
			HpMax=3000;Atk=120;Hp=Mathf.Clamp(Hp,0,HpMax);MoveSpeed=2f;
		}
	}

	void FixedUpdate () {
		if(!Dead&&Game.User_Num==2&&!Debuff_dizzy_on){
			if(Autoing&&Auto_on&&Game.Near_NpcV3!=Game.Null_V3){
				// 57.29578 converts radians to degrees. Atan gives the angle of the line to the
				// nearest NPC, and ±90 turns it so transform.up faces the NPC: with the NPC at
				// (1,0) from the player, dx is -1, so z = 0 - 90 = -90 and up points along +x.
				Auto_rot_z=57.29578f*Mathf.Atan((transform.position.y-Game.Near_NpcV3.y)/(transform.position.x-Game.Near_NpcV3.x));
				if(transform.position.x-Game.Near_NpcV3.x<0)
					Auto_rot_z=Auto_rot_z-90;
				else
					Auto_rot_z=Auto_rot_z+90;
			}
			if(!Game.Safe_on){
				// Skill 1 takes precedence over Firing: it dashes forward at speed 5, spawns
				// Flying_obj, starts the afterimage trail and clears every other skill flag.
				if(Skill_1_on){
					Player_an.Play("Hit2");
					Skill_1_an.Play("fire");
					Trail_obj.enabled=true;
					Firing=true;
					Canying_on=true;
					Player_obj.transform.localRotation=Quaternion.Euler(0,0,0);
					GetComponent<Rigidbody2D>().velocity=transform.up*5f;
					Instantiate(Flying_obj,transform.position,transform.rotation);
					Skill_1_on=false;Skill_2_on=false;Skill_3_on=false;Skill_4_on=false;Skill_5_on=false;Running=false;
				}
				
				if(Skill_2_on&&!Firing){
					Player_an.Play("Hit2");
					// Random.Range with ints excludes the upper bound, so this picks one of the
					// two slash animations evenly.
					int skill_2_num=Random.Range(0,2);
					if(skill_2_num==0){
						Skill_2_an_1.Play("fire");}else{
						Skill_2_an_2.Play("fire");}
					Firing=true;
					if(Autoing&&Auto_on&&Game.Near_NpcV3!=Game.Null_V3&&Game.Near_ToNpc<=See_Num){
						transform.rotation=Quaternion.Euler(0,0,Auto_rot_z);
					}
					Player_obj.transform.localRotation=Quaternion.Euler(0,0,0);
					GetComponent<Rigidbody2D>().velocity=transform.up*1f;
					Instantiate(Skill_2_obj,Skill_2_hitdian.transform.position,Skill_2_hitdian.transform.rotation);
					Skill_1_on=false;Skill_2_on=false;Skill_3_on=false;Skill_4_on=false;Skill_5_on=false;Running=false;
				}
				if(Skill_3_on){
					// Skill 3 repeats: every 0.2 seconds it fires again while its flag stays set,
					// since this branch does not clear Skill_3_on. The idle branches set the
					// cooldown to 1, so the first shot is immediate.
					if((Skill_3_on_cd+=Time.deltaTime)>=0.2){
						Skill_3_an.Play("fire");
						Skill_3_on_cd=0;
						if(Autoing&&Auto_on&&Game.Near_NpcV3!=Game.Null_V3&&Game.Near_ToNpc<=See_Num){
							Player_obj.transform.rotation=Quaternion.Euler(0,0,Auto_rot_z);
						}
						Instantiate(Skill_3_obj,Skill_3_hitdian.transform.position,Skill_3_hitdian.transform.rotation);
					}
					Player_an.Play("Hit1");
					Firing=true;
					Skill_1_on=false;Skill_2_on=false;Skill_4_on=false;Skill_5_on=false;
				}
				// Skills 4 and 5 are rolls to the left and right at speed 4, with the sprite
				// turned 90 degrees for the roll.
				if(Skill_4_on&&!Firing){
					Player_an.Play("Roll");
					Trail_obj.enabled=true;
					Firing=true;
					Player_obj.transform.localRotation=Quaternion.Euler(0,0,90);
					GetComponent<Rigidbody2D>().velocity=transform.right*-4f;
					Skill_1_on=false;Skill_2_on=false;Skill_3_on=false;Skill_4_on=false;Skill_5_on=false;Running=false;
				}
				if(Skill_5_on&&!Firing){
					Player_an.Play("Roll");
					Trail_obj.enabled=true;
					Firing=true;
					Player_obj.transform.localRotation=Quaternion.Euler(0,0,-90);
					GetComponent<Rigidbody2D>().velocity=transform.right*4f;
					Skill_1_on=false;Skill_2_on=false;Skill_3_on=false;Skill_4_on=false;Skill_5_on=false;Running=false;
				}
			}
			// Run or idle animations play only when no skill, attack or hit reaction is active;
			// idle also straightens the sprite.
			if(!Skill_1_on&&!Skill_2_on&&!Skill_3_on&&!Skill_4_on&&!Skill_5_on&&!Firing&&!Behitting&&Running){
				Skill_3_on_cd=1;
				Player_an.Play("Run");
			}
			if(!Skill_1_on&&!Skill_2_on&&!Skill_3_on&&!Skill_4_on&&!Skill_5_on&&!Firing&&!Behitting&&!Running){ 
				Skill_3_on_cd=1;
				Player_an.Play("Wait");
				Player_obj.transform.localRotation=Quaternion.Euler(0,0,0);
			}
		}
	}


	void OnEnable(){
		// Subscribing on enable and unsubscribing on disable or destroy keeps joystick events from
		// reaching an inactive or destroyed component; removing a handler twice is harmless for C#
		// events.
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
	}
	void OnDisable(){
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	void OnDestroy() {
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	
	private void On_JoystickMove(MovingJoystick move){
		if(!Dead&&Game.User_Num==2&&!UI_NpcSay.NpcSay_on&&!Debuff_dizzy_on){
			// Adds the camera's z rotation so stick directions stay screen-relative when the
			// camera is rotated.
			angle=move.Axis2Angle(true)+UI_fire.Camera_Tag.transform.eulerAngles.z;

			transform.rotation=Quaternion.Euler(0,0,angle);
			
			if(Skill_3_on){
				if(!Auto_on&&!Autoing){
					Player_obj.transform.localRotation=Quaternion.Euler(0,0,0);
				}
				// Skill 3 allows movement at a third of normal speed while firing; the next block
				// moves at full speed only when nothing is active, so the two never both apply.
				transform.Translate(Vector3.up*move.joystickValue.magnitude*Time.deltaTime*MoveSpeed/3);
				Running=true;
			}
			if(!Skill_1_on&&!Skill_2_on&&!Skill_3_on&&!Skill_4_on&&!Skill_5_on&&!Firing&&!Behitting){
				transform.Translate(Vector3.up*move.joystickValue.magnitude*Time.deltaTime*MoveSpeed);
				Running=true;
			}

			if(!Firing&&!Skill_1_on&&!Skill_2_on&&!Skill_3_on&&!Skill_4_on&&!Skill_5_on){
				Player_obj.transform.localRotation=Quaternion.Euler(0,0,0);
			}
		}
	}

	private void On_JoystickMoveEnd(MovingJoystick move){
		if(!Dead&&Game.User_Num==2&&!Debuff_dizzy_on){
			Running=false;
			// The sprite is straightened on release only if auto-aim is not holding a target and
			// no attack is playing.
			if(!Autoing||!Auto_on||Game.Near_NpcV3==Game.Null_V3){
				if(!Firing){
					Player_obj.transform.localRotation=Quaternion.Euler(0,0,0);
				}
			}
		}
	}
	void OnTriggerEnter2D(Collider2D other){
		if(!Dead&&Game.User_Num==2){
			if (other.CompareTag("Npc_Zhupao_Hit")||other.CompareTag("Npc_Fupao_Hit")||other.CompareTag("Npc_Se_Hit")) {
				BeHit_InOut=true;
				BeHit_InOut_timer=0;
				// Random.Range(0,101) yields 0 to 100, so with Miss_min 0 nothing misses and with
				// 80 about 80 in 101 hits miss.
				Miss_temp=Random.Range(0,101);
				if(Miss_temp>=Miss_min){
					Behit_Crit_temp=Random.Range(0,101);
					// Rolls of 0 to 9 (10 in 101) are critical and deal 1.5 times damage. Damage
					// is at least 1: with Npc_Atk 100 and Def_all 0.4 a normal hit deals 60 and a
					// critical hit 90.
					if(Behit_Crit_temp>=10){
						Behit_atk=Mathf.Clamp((int)(Game.Npc_Atk*(1-Def_all)),1,99999999);//数值错误情况
						Hp-=Behit_atk;
						UI_fire.Tip(UI_fire.Color_White,"-"+Behit_atk,transform.position,0);
					}
					if(Behit_Crit_temp<10){
						Behit_atk=Mathf.Clamp((int)(Game.Npc_Atk*1.5*(1-Def_all)),1,99999999);
						Hp-=Behit_atk;
						UI_fire.Tip(UI_fire.Color_Yellow,"-"+Behit_atk,transform.position,0);
					}
					// The hit-reaction animation does not interrupt an attack or dizziness.
					if(!Firing&&!Debuff_dizzy_on){
						Player_an.Play("BeHit");
						Behitting=true;
					}
				}else{
					UI_fire.Tip(UI_fire.Color_White,"Miss",transform.position,0);
				}
			}
			if(other.CompareTag("Npc_debuff_def")){
				Miss_temp=Random.Range(0,101);
				if(Miss_temp>=Miss_min){
					UI_fire.Tip(UI_fire.Color_Red,"破甲",transform.position,0);
					Debuff_def_on=true; Debuff_def_timer=0;
				}
			}
			if(other.CompareTag("Npc_debuff_dizzy")){
				Miss_temp=Random.Range(0,101);
				if(Miss_temp>=Miss_min){
					UI_fire.Tip(UI_fire.Color_Red,"昏眩",transform.position,0);
					Debuff_dizzy_on=true; Debuff_dizzy_timer=0;
				}
			}
			if(other.CompareTag("Npc_debuff_poison")||other.CompareTag("Npc_debuff_corrosion")){
				Miss_temp=Random.Range(0,101);
				if(Miss_temp>=Miss_min){
					UI_fire.Tip(UI_fire.Color_Red,"中毒",transform.position,0);
					Debuff_poison_on=true; Debuff_poison_timer=0;
				}
			}
			if(other.CompareTag("Apc_buff_hpup")){
				Hp+=Game.Apc_buff_hpup;
				UI_fire.Tip(UI_fire.Color_Green,"生命恢复："+Game.Apc_buff_hpup,transform.position,0);
				// The pickup is destroyed once its heal is applied, so it cannot heal again.
				if (other.gameObject!=null) {
					Destroy(other.gameObject);
				}
			}
		}
	}
	void OnTriggerStay2D(Collider2D other){
		if(!Dead&&Game.User_Num==2){
			// Called on each physics step while overlapping smoke, so evasion lasts as long as the
			// character stays inside.
			if (other.CompareTag("inSmoke")) {InSmoke_on=true;}
		}
	}
}
