using UnityEngine;

//玩家的战车
public class Player : MonoBehaviour {
	public static string Name;						//玩家名字
	public static bool Dead;
	public static bool Autoing;						//自动攻击最近的敌人
	public static bool Running;
	public static bool Lock_Tag_UI_on;				//锁定模式（由界面的锁定按钮开关）
	public static bool Fire_fupao_on;				//副炮自动射击装置
	public static bool Tow_on;						//拖车中
	public static int Sp;							//装甲
	public static int Sp_max;
	public static int Hp;							//同装甲，道具按此回复
	public static int Hp_max;
	public static float Move_Speed;
	public static int Kill_Num;
	public static int Tank_Color_ID;
	public static int AtkUp_all;					//全炮攻击加成
	public static int Crit_temp_chassis;
	public static int Crit_temp_cpu;
	public static int Atk_temp_chassis;
	public static int Atk_temp_cpu;
	public static bool Immune_def_on;
	public static bool Immune_auto_on;
	public static bool Immune_move_on;

	public GameObject Paotai_rot;					//炮塔，炮口都挂在下面
	public GameObject Hitdian_Zhupao;
	public GameObject Hitdian_Fupao_1;
	public GameObject Hitdian_Fupao_2;
	public GameObject Hitdian_Se_1;
	public GameObject Hitdian_Se_2;
	public GameObject Bullet_Zhupao;
	public GameObject Bullet_Fupao;
	public GameObject Bullet_Se;
	public GameObject Effect_dead;

	float ReTurnCD;
	int See_Num;
	Vector3 Tag_v3;
	float toNpc_V3;
	bool Fire_on;
	float Paotai_rot_z;
	float Hit_cd_zhupao;
	float Hit_cd_fupao;
	float Hit_cd_se;
	bool Fupao_side;
	bool Se_side;
	int Hp_temp;
	int Loadout_temp;

	int Def_all_value;
	float Def_all;
	int Behit_crit;
	int Behit_atk;
	int Miss_min;
	int Miss_temp;
	bool InSmoke_on;
	float InSmoke_timer;
	bool Buff_spUp_on;
	float Buff_spUp_timer;
	bool Debuff_def_on;
	float Debuff_def_timer;
	bool Debuff_auto_on;
	float Debuff_auto_timer;
	bool Debuff_move_on;
	float Debuff_move_timer;
	bool Debuff_corrosion_on;
	float Debuff_corrosion_timer;
	float Debuff_corrosion_HitCd;

	void Start () {
		Name=PlayerPrefs.GetString("Name",string.Empty);
		Kill_Num=PlayerPrefs.GetInt("Kill_Num",0);
		Tank_Color_ID=PlayerPrefs.GetInt("Tank_Color_ID",0);
		// The sub gun's auto-fire device is switched on in the prologue, so any save past it has it on.
		Fire_fupao_on=PlayerPrefs.GetInt("Town_Save_Lado",0)==1;
		// A missing save clamps to full armour on the first ReTurnView.
		Sp=PlayerPrefs.GetInt("Player_Sp",999999999);
		Hp=Hp_temp=0;
		Dead=false; Game.Dead=false;
		// Back from the revive scene: the armour was saved full at death.
		PlayerPrefs.SetInt("Dead_save",0);
		Loadout_temp=-1;
		ReTurnCD=1;
		// Continued on foot: the tank stands parked at its saved spawn point.
		if(Game.User_Num==1) transform.position=GameObject.Find("OutDian_"+Game.OutDian_Num_tank).transform.position;
	}
	//每0.2秒刷新
	void ReTurnView(){
		Sp_max=Player_Chassis.Use_HpMax;
		Hp_max=Sp_max;
		// Items heal Hp; the change is carried over to the armour.
		Sp=Mathf.Clamp(Sp+Hp-Hp_temp,0,Sp_max);
		Hp=Hp_temp=Sp;
		Def_all_value=Player_Zhupao.Use_Def+Player_Fupao.Use_Def+Player_SE.Use_Def+Player_Cpu.Use_Def+Player_Power.Use_Def+Player_Chassis.Use_Def;
		if(Debuff_def_on) Def_all_value/=2;
		Def_all=(float)Def_all_value/(float)(Game.Game_Def+Def_all_value);
		// A broken engine runs at half speed.
		Move_Speed=Player_Power.Use_OK?Player_Power.Use_MoveSpeed:Player_Power.Use_MoveSpeed/2;
		See_Num=Game.Boss_on?18:15;
		// Each hunter level above 1 adds 20 attack to every gun.
		if(AtkUp_all!=(Player_1.Hunter_Lv-1)*20){
			AtkUp_all=(Player_1.Hunter_Lv-1)*20;
			Player_Zhupao.ReTurn=true; Player_Fupao.ReTurn=true; Player_SE.ReTurn=true;
		}
		// Any change of parts, colour or driver rebuilds the tank's look and the gear-7 pieces.
		int temp=Player_Zhupao.Zhupao_Num+Player_Fupao.Fupao_Num*10+Player_SE.Se_Num*100+Player_Chassis.Chassis_Num*1000+Player_Cpu.Cpu_Num*10000+Player_Power.Power_Num*100000+Tank_Color_ID*1000000+Game.User_Num*10000000;
		if(temp!=Loadout_temp){
			Loadout_temp=temp;
			Player_Replace.ReTurn=true; ZB_All.ReTurn=true;
		}
		if(!Dead) PlayerPrefs.SetInt("Player_Sp",Sp);
		PlayerPrefs.SetInt("Kill_Num",Kill_Num);
		PlayerPrefs.SetInt("Tank_Color_ID",Tank_Color_ID);
	}

	void LateUpdate () {
		if(!UI_fire.UI_open){
			if((ReTurnCD+=Time.deltaTime)>=0.2f){
				ReTurnCD=0;
				ReTurnView();
			}
		}
		if(Game.User_Num!=0){
			// On foot the tank waits where it was left; in the dream it is parked out of play.
			tag="Scene";
			Autoing=false; Running=false;
			if(Game.User_Num==2) transform.position=Game.Null_V3;
			// Out of the dream on foot: the tank stands again at its saved spawn point.
			else if(transform.position==Game.Null_V3) transform.position=GameObject.Find("OutDian_"+Game.OutDian_Num_tank).transform.position;
		}
		if(Game.User_Num==0){
			if (UI_fire.UI_open||UI_2Jdk.on||UI_All.Panel_3Jdk_Tip_on||UI_NpcSay.NpcSay_on) Running=false;
			tag="Player";
			Game.Player_V3=transform.position;
			Game.Crit=Crit_temp_chassis+Crit_temp_cpu;
			Game.Player_AtkDef=Atk_temp_chassis+Atk_temp_cpu;
			if(!Dead){
				// Lock mode is manual aiming, so the automatic aim is off while it lasts.
				Autoing=!Lock_Tag_UI_on&&Game.Near_ToNpc<=See_Num;
				if(Game.TagLock_NpcName!=string.Empty&&Game.TagLock_NpcV3!=Game.Zero_V3) Tag_v3=Game.TagLock_NpcV3;
				else if(Autoing) Tag_v3=Game.Near_NpcV3;
				else Tag_v3=Game.Null_V3;
				toNpc_V3=Mathf.Sqrt((Tag_v3.x-transform.position.x)*(Tag_v3.x-transform.position.x)+(Tag_v3.y-transform.position.y)*(Tag_v3.y-transform.position.y));
				Fire_on=Tag_v3!=Game.Null_V3&&toNpc_V3<=See_Num&&!Game.Safe_on;
				Game.IsFire=Fire_on;

				if(InSmoke_on){
					Miss_min=40;
					if((InSmoke_timer+=Time.deltaTime)>=1){InSmoke_timer=0;InSmoke_on=false;Miss_min=0;}
				}
				if(Buff_spUp_on){if((Buff_spUp_timer+=Time.deltaTime)>=0.5f){Buff_spUp_timer=0;Buff_spUp_on=false;}}
				if(Debuff_def_on){if((Debuff_def_timer+=Time.deltaTime)>=5){Debuff_def_timer=0;Debuff_def_on=false;}}
				if(Debuff_auto_on){if((Debuff_auto_timer+=Time.deltaTime)>=3){Debuff_auto_timer=0;Debuff_auto_on=false;}}
				if(Debuff_move_on){if((Debuff_move_timer+=Time.deltaTime)>=5){Debuff_move_timer=0;Debuff_move_on=false;}}
				if(Debuff_corrosion_on){
					if((Debuff_corrosion_timer+=Time.deltaTime)>=5){Debuff_corrosion_timer=0;Debuff_corrosion_on=false;}
					if((Debuff_corrosion_HitCd+=Time.deltaTime)>=1){
						Debuff_corrosion_HitCd=0;
						// 1/60 of max armour per second for 5 s.
						int c=(int)(Sp_max/60f);
						Sp-=c; Hp=Hp_temp=Sp;
						UI_fire.Tip(UI_fire.Color_Purple,"-"+c,transform.position,0);
					}
				}
				// Destroyed: the camera goes grey, the death is saved and the armour is saved full for the revive.
				if(Sp<=0){
					Sp=0; Hp=Hp_temp=0;
					Dead=true; Game.Dead=true; Game.IsFire=false;
					Autoing=false; Running=false;
					Debuff_def_on=false; Debuff_auto_on=false; Debuff_move_on=false; Debuff_corrosion_on=false;
					Instantiate(Effect_dead,transform.position,transform.rotation);
					ShakeCamera.Zhendong=true;
					PlayerPrefs.SetInt("Player_Sp",Sp_max);
					PlayerPrefs.SetInt("Dead_save",1);
				}
			}
		}
	}

	void FixedUpdate () {
		if(!UI_fire.UI_open&&!Dead&&Game.User_Num==0){
			// The turret turns at the fire-control computer's speed; a damaged computer freezes it.
			if(Fire_on){
				Paotai_rot_z=57.29578f*Mathf.Atan((transform.position.y-Tag_v3.y)/(transform.position.x-Tag_v3.x));
				if(transform.position.x-Tag_v3.x<0) Paotai_rot_z-=90; else Paotai_rot_z+=90;
			}else{
				Paotai_rot_z=transform.eulerAngles.z;
			}
			if(!Debuff_auto_on)
				Paotai_rot.transform.rotation=Quaternion.Euler(0,0,Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z,Paotai_rot_z,Player_Cpu.Use_RotSpeed*Time.deltaTime));

			// Cooldowns keep counting, so a gun fires as soon as it lines up.
			Hit_cd_zhupao+=Time.deltaTime; Hit_cd_fupao+=Time.deltaTime; Hit_cd_se+=Time.deltaTime;
			if(Fire_on){
				float Aim=Vector3.Angle(Tag_v3-transform.position,Paotai_rot.transform.up);
				if(Hit_cd_zhupao>=Player_Zhupao.Use_HitCD&&Player_Zhupao.Use_OK&&Aim<=10){
					Hit_cd_zhupao=0;
					Instantiate(Bullet_Zhupao,Hitdian_Zhupao.transform.position,Hitdian_Zhupao.transform.rotation);
					Player_Zhupao.Save_Bullet(-1);
				}
				// Sub gun 7 is the pair of drones, which fire by themselves.
				if(Fire_fupao_on&&Player_Fupao.Fupao_Num!=7&&Hit_cd_fupao>=Player_Fupao.Use_HitCD&&Player_Fupao.Use_OK&&toNpc_V3<=Player_Fupao.Use_Range&&Aim<=30){
					Hit_cd_fupao=0;
					Fupao_side=!Fupao_side;
					GameObject h=Fupao_side?Hitdian_Fupao_1:Hitdian_Fupao_2;
					Instantiate(Bullet_Fupao,h.transform.position,h.transform.rotation);
					Player_Fupao.Save_Bullet(-1);
				}
				if(Hit_cd_se>=Player_SE.Use_HitCD&&Player_SE.Use_OK&&Aim<=30){
					Hit_cd_se=0;
					Se_side=!Se_side;
					GameObject h=Se_side?Hitdian_Se_1:Hitdian_Se_2;
					Instantiate(Bullet_Se,h.transform.position,h.transform.rotation);
					Player_SE.Save_Bullet(-1);
				}
			}
		}
	}

	void OnEnable(){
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
		if(!Dead&&Game.User_Num==0&&!UI_NpcSay.NpcSay_on){
			transform.rotation=Quaternion.Euler(0,0,move.Axis2Angle(true)+UI_fire.Camera_Tag.transform.eulerAngles.z);
			// A damaged engine stops the tank but it can still turn.
			if(!Debuff_move_on){
				transform.Translate(Vector3.up*move.joystickValue.magnitude*Time.deltaTime*Move_Speed);
				Running=true;
			}
		}
	}
	private void On_JoystickMoveEnd(MovingJoystick move){
		if(Game.User_Num==0) Running=false;
	}
	//点战车：上下车
	void OnMouseDown(){
		if(!UI_fire.UI_open&&!Dead&&Game.User_Num!=2) Player_1.InOut_on=true;
	}

	void OnTriggerEnter2D(Collider2D other){
		if(!Dead&&Game.User_Num==0){
			if (other.CompareTag("Npc_Zhupao_Hit")||other.CompareTag("Npc_Fupao_Hit")||other.CompareTag("Npc_Se_Hit")) {
				Miss_temp=Random.Range(0,101);
				if(Miss_temp>=Miss_min){
					Behit_crit=Random.Range(0,101);
					if(Behit_crit>=10){
						Behit_atk=Mathf.Clamp((int)(Game.Npc_Atk*(1-Def_all)),1,99999999);
						UI_fire.Tip(UI_fire.Color_White,"-"+Behit_atk,transform.position,0);
					}else{
						// A critical hit also wears one random part.
						Behit_atk=Mathf.Clamp((int)(Game.Npc_Atk*1.5*(1-Def_all)),1,99999999);
						UI_fire.Tip(UI_fire.Color_Yellow,"-"+Behit_atk,transform.position,0);
						switch(Random.Range(0,5)){
						case 0:Player_Zhupao.Save_Naijiu(-1);break;
						case 1:Player_Fupao.Save_Naijiu(-1);break;
						case 2:Player_SE.Save_Naijiu(-1);break;
						case 3:Player_Cpu.Save_Naijiu(-1);break;
						case 4:Player_Power.Save_Naijiu(-1);break;
						}
					}
					Sp-=Behit_atk; Hp=Hp_temp=Sp;
				}else{
					UI_fire.Tip(UI_fire.Color_White,"Miss",transform.position,0);
				}
			}
			if(other.CompareTag("Npc_debuff_def")&&!Immune_def_on&&Random.Range(0,101)>=Miss_min){
				UI_fire.Tip(UI_fire.Color_Red,"破甲",transform.position,0); Debuff_def_on=true; Debuff_def_timer=0;
			}
			if(other.CompareTag("Npc_debuff_auto")&&!Immune_auto_on&&Random.Range(0,101)>=Miss_min){
				UI_fire.Tip(UI_fire.Color_Red,"零件损坏",transform.position,0); Debuff_auto_on=true; Debuff_auto_timer=0;
			}
			if(other.CompareTag("Npc_debuff_move")&&!Immune_move_on&&Random.Range(0,101)>=Miss_min){
				UI_fire.Tip(UI_fire.Color_Red,"引擎损坏",transform.position,0); Debuff_move_on=true; Debuff_move_timer=0;
			}
			if((other.CompareTag("Npc_debuff_corrosion")||other.CompareTag("Npc_debuff_poison"))&&Random.Range(0,101)>=Miss_min){
				UI_fire.Tip(UI_fire.Color_Red,"腐蚀",transform.position,0); Debuff_corrosion_on=true; Debuff_corrosion_timer=0;
			}
			if(other.CompareTag("Apc_buff_spup")&&!Buff_spUp_on){
				Buff_spUp_on=true;
				Sp=Mathf.Clamp(Sp+Game.Apc_buff_spup*3,0,Sp_max); Hp=Hp_temp=Sp;
				UI_fire.Tip(UI_fire.Color_Green,"装甲恢复："+Game.Apc_buff_spup*3,transform.position,0);
			}
		}
	}
	void OnTriggerStay2D(Collider2D other){
		if(!Dead&&Game.User_Num==0){
			if (other.CompareTag("inSmoke")) {InSmoke_on=true;}
		}
	}
}
