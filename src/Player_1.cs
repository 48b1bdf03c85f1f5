/*
 * The hunter on foot. Start reads the saved level, exp, kills, good-evil value and health, and
 * runs ReTurnView once; after that ReTurnView runs every 0.2 s while the fire UI is closed,
 * deriving stats from Hunter_Lv and writing them back to PlayerPrefs. Game.User_Num picks the
 * active body: only at 1 does this object take the "Player" tag, write Game.Player_V3, Crit and
 * IsFire, and respond to joystick, aim and hits. At any other value it is parked at Game.Null_V3.
 * Getting in and out of the tank is a one-shot request in InOut_on, consumed in LateUpdate.
 */
using UnityEngine;

//步行的猎人
public class Player_1 : MonoBehaviour {
	/// <summary>
	/// Consumed and cleared in the next LateUpdate, so a request is acted on once whichever body is
	/// active.
	/// </summary>
	public static bool InOut_on;					//上下车请求（点战车）
	public static bool Autoing;
	public static bool Debuff_dizzy_on;
	public static int Human_Hp;
	public static int Human_HpMax;
	public static float Human_Mp;
	public static int Title_MpMax;					//称号加的Mp上限
	public static int Human_Atk;
	public static int Human_Def;
	public static int Human_Crit;
	public static float Human_MoveSpeed;
	//猎人等级
	public static int Hunter_Lv;
	/// <summary>
	/// Exp toward the next level; the surplus is kept when a level is gained.
	/// </summary>
	public static int Hunter_exp;
	public static int Hunter_expNext;
	public static int Hunter_KillNum;
	public static int Hunter_GaE;					//善恶值
	public static int Title_ID;						//称号，由Game_Hunter设定

	public Animator Player_an;
	public GameObject Player_obj;					//身体，攻击时转向目标
	public GameObject Hitdian;						//挂在Player_obj下
	public GameObject Skill_1_obj;					//普通射击
	public GameObject Skill_2_obj;
	public GameObject Skill_3_obj;
	public GameObject Tank_obj;						//玩家的战车

	float ReTurnCD;
	/// <summary>
	/// Range for both auto-aim and firing, compared with the full 3D distance; fixed at 8 in Start.
	/// </summary>
	int See_Num;
	bool Dead;
	bool Running;
	/// <summary>
	/// Set for 0.3 s after any shot so the attack animation is not overwritten by Run, Wait or
	/// BeHit.
	/// </summary>
	bool Firing;
	float Firing_timer;
	float Skill_1_cd;
	float Skill_cd;
	float Auto_rot_z;
	float angle;

	int Def_all_value;
	float Def_all;
	int Behit_crit;
	int Behit_atk;
	/// <summary>
	/// A landed hit or debuff needs a 0..100 roll of at least this. At 0 every roll lands; at 80,
	/// in smoke, only 21 of 101 rolls land.
	/// </summary>
	int Miss_min;
	int Miss_temp;
	bool InSmoke_on;
	float InSmoke_timer;
	bool Debuff_def_on;
	float Debuff_def_timer;
	float Debuff_dizzy_timer;
	bool Debuff_poison_on;
	float Debuff_poison_timer;
	float Debuff_poison_HitCd;

	void Start () {
		See_Num=8;
		Hunter_Lv=PlayerPrefs.GetInt("Hunter_Lv",1);
		Hunter_exp=PlayerPrefs.GetInt("Hunter_exp",0);
		Hunter_KillNum=PlayerPrefs.GetInt("Hunter_KillNum",0);
		Hunter_GaE=PlayerPrefs.GetInt("Hunter_GaE",0);
		// A missing save clamps to full health in ReTurnView.
		Human_Hp=PlayerPrefs.GetInt("Human_Hp",999999999);
		// At Lv 1 the 999999999 default is clamped to 800+200*1 = 1000.
		ReTurnView();
		// Mp is never saved, so each load starts empty.
		Human_Mp=0;
		Dead=false; Debuff_dizzy_on=false; InOut_on=false;
		// Starting at 1 puts the next timer past 0.2, so the first LateUpdate refreshes at once.
		ReTurnCD=1;
	}
	//每0.2秒刷新：等级、属性、存档
	void ReTurnView(){
		// Exp carries over; each level needs 100*Lv^2 (Lv 1 needs 100, Lv 9 needs 8100). Levels stop at 10.
		Hunter_expNext=100*Hunter_Lv*Hunter_Lv;
		// Gains at most one level per call. Example: Lv 1 with 350 exp loses 100 and becomes Lv 2
		// with 250 left, below the 400 that Lv 2 needs. Any larger surplus levels again on a later
		// tick.
		if(Hunter_exp>=Hunter_expNext&&Hunter_Lv<10){
			Hunter_exp-=Hunter_expNext;
			Hunter_Lv++;
			Hunter_expNext=100*Hunter_Lv*Hunter_Lv;
			// Raised so Game_Hunter reacts to the new level. Player also watches Hunter_Lv for its
			// all-gun bonus.
			Game_Hunter.ReTurn=true;
			UI_fire.Tip(UI_fire.Color_Yellow,"猎人等级提升 Lv."+Hunter_Lv,Game.Player_V3,1);
		}
		// At Lv 10 these come to 2800 Hp, 280 Atk, 300 Def, 15 Crit and 2.5 move speed.
		Human_HpMax=800+200*Hunter_Lv;
		Human_Atk=80+20*Hunter_Lv;
		// Human_Def keeps the full value. Only the working copy Def_all_value is halved by the
		// armour-break debuff.
		Def_all_value=Human_Def=50+25*Hunter_Lv;
		Human_Crit=5+Hunter_Lv;
		Human_MoveSpeed=2+0.05f*Hunter_Lv;
		// Each title rank (the last two digits of the ID) adds 10 Mp.
		Title_MpMax=Title_ID%100*10;
		Human_Hp=Mathf.Clamp(Human_Hp,0,Human_HpMax);
		if(Debuff_def_on) Def_all_value/=2;
		// Fraction of each hit absorbed. Example: 75 def against Game_Def 75 gives 0.5, halving
		// hits; it nears 1 only as def grows large.
		Def_all=(float)Def_all_value/(float)(Game.Game_Def+Def_all_value);
		PlayerPrefs.SetInt("Hunter_Lv",Hunter_Lv);
		PlayerPrefs.SetInt("Hunter_exp",Hunter_exp);
		PlayerPrefs.SetInt("Hunter_KillNum",Hunter_KillNum);
		PlayerPrefs.SetInt("Hunter_GaE",Hunter_GaE);
		// Skipped while dead, so the full health saved at death stays in the save.
		if(!Dead) PlayerPrefs.SetInt("Human_Hp",Human_Hp);
	}

	void LateUpdate () {
		if(!UI_fire.UI_open){
			if((ReTurnCD+=Time.deltaTime)>=0.2f){
				ReTurnCD=0;
				ReTurnView();
			}
		}
		if(InOut_on){
			InOut_on=false;
			// Getting out puts the hero beside the tank; getting back in needs him next to it.
			if(Game.User_Num==0){
				// One unit behind the tank, along its local up axis.
				transform.position=Tank_obj.transform.position-Tank_obj.transform.up;
				Game.User_Num=1;
				Game.Tank_Or_Human=1;
				PlayerPrefs.SetInt("User_Num",1);
				// The team and the pet come out on foot with him.
				Game_Team.ReTurn=true; Game_Pet.ReTurn_on=true;
			}else if(Game.User_Num==1&&!Dead){
				// Only within 2 world units of the tank; otherwise a tip is shown and nothing
				// changes.
				if((transform.position-Tank_obj.transform.position).magnitude<=2){
					Game.User_Num=0;
					Game.Tank_Or_Human=0;
					PlayerPrefs.SetInt("User_Num",0);
					Game_Pet.ReTurn_on=true;
				}else{
					UI_fire.Tip(UI_fire.Color_White,"离战车太远了",transform.position,1);
				}
			}
		}
		// In the tank or in the dream, the hero drops the "Player" tag and waits at Game.Null_V3.
		if(Game.User_Num!=1){
			tag="Scene";
			transform.position=Game.Null_V3;
			Autoing=false; Running=false;
		}
		if(Game.User_Num==1){
			if (UI_fire.UI_open||UI_2Jdk.on||UI_All.Panel_3Jdk_Tip_on||UI_NpcSay.NpcSay_on) Running=false;
			tag="Player";
			Game.Player_V3=transform.position;
			Game.Crit=Human_Crit;
			// On foot there is no part bonus to Player_AtkDef, unlike the tank's chassis and CPU
			// values.
			Game.Player_AtkDef=0;
			if(!Dead){
				Autoing=!Player.Lock_Tag_UI_on&&Game.Near_ToNpc<=See_Num;
				// Firing is on when the auto-aim is active or a locked target has a real position.
				Game.IsFire=Autoing||(Game.TagLock_NpcName!=string.Empty&&Game.TagLock_NpcV3!=Game.Zero_V3);
				// Regains 5 Mp a second up to 100 plus the title bonus, so 0 reaches 100 in 20 s.
				Human_Mp=Mathf.Clamp(Human_Mp+Time.deltaTime*5,0,100+Title_MpMax);
				if(Firing){
					if((Firing_timer+=Time.deltaTime)>=0.3f){Firing_timer=0;Firing=false;}
				}
				if(InSmoke_on){
					// OnTriggerStay2D re-arms InSmoke_on each physics step inside smoke, so the 80
					// holds there and lapses about 1 s after leaving.
					Miss_min=80;
					if((InSmoke_timer+=Time.deltaTime)>=1){InSmoke_timer=0;InSmoke_on=false;Miss_min=0;}
				}
				if(Debuff_def_on){if((Debuff_def_timer+=Time.deltaTime)>=5){Debuff_def_timer=0;Debuff_def_on=false;}}
				// Stunned: the death pose is held and no moving or attacking for 5 s.
				if(Debuff_dizzy_on){Player_an.Play("Dead");
					if((Debuff_dizzy_timer+=Time.deltaTime)>=5){
						Debuff_dizzy_timer=0;
						Debuff_dizzy_on=false;
						// BeHit ends the held pose when the stun wears off.
						Player_an.Play("BeHit");
					}
				}
				if(Debuff_poison_on){
					if((Debuff_poison_timer+=Time.deltaTime)>=5){Debuff_poison_timer=0;Debuff_poison_on=false;}
					if((Debuff_poison_HitCd+=Time.deltaTime)>=1){
						Debuff_poison_HitCd=0;
						// Integer truncation: at 1000 max Hp each tick takes 16.
						int c=(int)(Human_HpMax/60f);
						Human_Hp-=c;
						UI_fire.Tip(UI_fire.Color_Purple,"-"+c,transform.position,0);
					}
				}
				// Death is saved, and the health is saved full for the revive.
				if(Human_Hp<=0){
					Human_Hp=0;
					Dead=true; Game.Dead=true; Game.IsFire=false;
					Autoing=false; Running=false;
					// Clearing the debuffs stops their timers from running on after death.
					Debuff_def_on=false; Debuff_dizzy_on=false; Debuff_poison_on=false;
					Player_an.Play("Dead");
					// Written once at death. Because ReTurnView skips its save while Dead, the
					// revive loads full health.
					PlayerPrefs.SetInt("Human_Hp",Human_HpMax);
					PlayerPrefs.SetInt("Dead_save",1);
				}
			}
		}
	}

	void FixedUpdate () {
		if(!UI_fire.UI_open&&!Dead&&Game.User_Num==1&&!Debuff_dizzy_on){
			// Target order: a locked enemy with a real position, else the nearest enemy while
			// auto-aim is on, else Game.Null_V3.
			Vector3 Tag_v3=Game.Near_NpcV3;
			if(Game.TagLock_NpcName!=string.Empty&&Game.TagLock_NpcV3!=Game.Zero_V3) Tag_v3=Game.TagLock_NpcV3;
			else if(!Autoing) Tag_v3=Game.Null_V3;
			// Both cooldowns count even without a target, so a skill is ready as soon as one comes
			// into range.
			Skill_1_cd+=Time.deltaTime; Skill_cd+=Time.deltaTime;
			if(Tag_v3!=Game.Null_V3&&(transform.position-Tag_v3).magnitude<=See_Num&&!Game.Safe_on){
				// 57.29578 turns radians into degrees. The ±90 points the body's up axis at the
				// target: a target straight to the right gives atan(0)=0, then -90.
				Auto_rot_z=57.29578f*Mathf.Atan((transform.position.y-Tag_v3.y)/(transform.position.x-Tag_v3.x));
				if(transform.position.x-Tag_v3.x<0) Auto_rot_z-=90; else Auto_rot_z+=90;
				Player_obj.transform.rotation=Quaternion.Euler(0,0,Auto_rot_z);
				// Plain shots every 0.25 s; every 3 s the Mp goes into the strongest skill it pays for.
				if(Skill_1_cd>=0.25f){
					Skill_1_cd=0;
					Instantiate(Skill_1_obj,Hitdian.transform.position,Hitdian.transform.rotation);
					Player_an.Play("Hit1"); Firing=true;
				}
				// Skill_cd resets only when a skill is cast. Below 30 Mp it keeps counting, and
				// the 30 Mp skill fires as soon as the Mp reaches 30.
				if(Skill_cd>=3){
					if(Human_Mp>=100){
						Skill_cd=0; Human_Mp-=100;
						Instantiate(Skill_3_obj,Hitdian.transform.position,Hitdian.transform.rotation);
						Player_an.Play("Hit2"); Firing=true;
					}else if(Human_Mp>=30){
						Skill_cd=0; Human_Mp-=30;
						Instantiate(Skill_2_obj,Hitdian.transform.position,Hitdian.transform.rotation);
						Player_an.Play("Hit2"); Firing=true;
					}
				}
			}
			// Run and Wait only play once the 0.3 s attack window has ended. Wait also turns the
			// body back in line with the hero.
			if(!Firing&&Running) Player_an.Play("Run");
			if(!Firing&&!Running){
				Player_an.Play("Wait");
				Player_obj.transform.localRotation=Quaternion.Euler(0,0,0);
			}
		}
	}

	void OnEnable(){
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
	}
	/// <summary>
	/// Both handlers are removed on disable and destroy, matching the pair added in OnEnable.
	/// </summary>
	void OnDisable(){
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	void OnDestroy() {
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	private void On_JoystickMove(MovingJoystick move){
		if(!Dead&&Game.User_Num==1&&!UI_NpcSay.NpcSay_on&&!Debuff_dizzy_on){
			// Adding the camera's z rotation makes stick directions relative to the screen, not
			// the world.
			angle=move.Axis2Angle(true)+UI_fire.Camera_Tag.transform.eulerAngles.z;
			transform.rotation=Quaternion.Euler(0,0,angle);
			transform.Translate(Vector3.up*move.joystickValue.magnitude*Time.deltaTime*Human_MoveSpeed);
			Running=true;
			// The body stays turned toward the target while a shot is in progress.
			if(!Firing) Player_obj.transform.localRotation=Quaternion.Euler(0,0,0);
		}
	}
	private void On_JoystickMoveEnd(MovingJoystick move){
		if(Game.User_Num==1) Running=false;
	}

	void OnTriggerEnter2D(Collider2D other){
		if(!Dead&&Game.User_Num==1){
			// Hits from any of the three enemy gun kinds share one roll sequence: a miss roll,
			// then a critical roll.
			if (other.CompareTag("Npc_Zhupao_Hit")||other.CompareTag("Npc_Fupao_Hit")||other.CompareTag("Npc_Se_Hit")) {
				Miss_temp=Random.Range(0,101);
				if(Miss_temp>=Miss_min){
					Behit_crit=Random.Range(0,101);
					// Rolls 0..9 of 0..100 are criticals at 1.5x; every landed hit deals at least 1.
					if(Behit_crit>=10){
						Behit_atk=Mathf.Clamp((int)(Game.Npc_Atk*(1-Def_all)),1,99999999);
						UI_fire.Tip(UI_fire.Color_White,"-"+Behit_atk,transform.position,0);
					}else{
						Behit_atk=Mathf.Clamp((int)(Game.Npc_Atk*1.5*(1-Def_all)),1,99999999);
						UI_fire.Tip(UI_fire.Color_Yellow,"-"+Behit_atk,transform.position,0);
					}
					Human_Hp-=Behit_atk;
					// A stun or an attack animation is not interrupted by the hit reaction.
					if(!Firing&&!Debuff_dizzy_on) Player_an.Play("BeHit");
				}else{
					UI_fire.Tip(UI_fire.Color_White,"Miss",transform.position,0);
				}
			}
			// The hero has no immunity flags; only the smoke miss roll can stop these debuffs.
			if(other.CompareTag("Npc_debuff_def")&&Random.Range(0,101)>=Miss_min){
				UI_fire.Tip(UI_fire.Color_Red,"破甲",transform.position,0); Debuff_def_on=true; Debuff_def_timer=0;
			}
			if(other.CompareTag("Npc_debuff_dizzy")&&Random.Range(0,101)>=Miss_min){
				UI_fire.Tip(UI_fire.Color_Red,"昏眩",transform.position,0); Debuff_dizzy_on=true; Debuff_dizzy_timer=0;
			}
			// Both tags cause the same poison, and a new hit restarts its 5 s timer.
			if((other.CompareTag("Npc_debuff_poison")||other.CompareTag("Npc_debuff_corrosion"))&&Random.Range(0,101)>=Miss_min){
				UI_fire.Tip(UI_fire.Color_Red,"中毒",transform.position,0); Debuff_poison_on=true; Debuff_poison_timer=0;
			}
			if(other.CompareTag("Apc_buff_hpup")){
				Human_Hp=Mathf.Clamp(Human_Hp+Game.Apc_buff_hpup,0,Human_HpMax);
				UI_fire.Tip(UI_fire.Color_Green,"生命恢复："+Game.Apc_buff_hpup,transform.position,0);
				// The pickup is destroyed, so it heals only once.
				Destroy(other.gameObject);
			}
		}
	}
	void OnTriggerStay2D(Collider2D other){
		if(!Dead&&Game.User_Num==1){
			// Only refreshes the flag. The 1 s smoke timer in LateUpdate does the expiring.
			if (other.CompareTag("inSmoke")) {InSmoke_on=true;}
		}
	}
}
