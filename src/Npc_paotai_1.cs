/*
 * Runs a stationary four-launcher turret enemy. Start sets its stats and gives it a unique object
 * name. LateUpdate measures the distance to the player, updates the global nearest-enemy record,
 * ages the sight and debuff timers and handles death once. FixedUpdate aims and fires while the
 * player is in sight, and OnTriggerEnter2D applies hits, debuffs and heals. The methods share
 * state through fields: LateUpdate sets SeeOut, Seeing and Dead, which gate FixedUpdate, while
 * trigger hits change Hp, BeHit_InOut and the debuff flags, which LateUpdate then clamps, times
 * out and checks for death.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.XPath;



public class Npc_paotai_1 : MonoBehaviour {
	//See
	private bool Seeing;
	private float Seeing_timer = 0;
	/// <summary>
	/// Latch for Seeing: once set, Seeing cannot change again until Seeing_timer reaches 3 seconds,
	/// so sight is re-decided at most every 3 s.
	/// </summary>
	private bool Seeing_on = false;
	private int See_Num;
	private float toPlayer_V3 ;
	private float timer = 1;
	/// <summary>
	/// True while the player is beyond Game.SeeOut and the turret was not hit recently; while true,
	/// FixedUpdate does nothing.
	/// </summary>
	private bool SeeOut = true;

	//看向玩家
	public GameObject Paotai_rot;
	private float Paotai_rot_z;

	public Animator fire1_an;
	public Animator fire2_an;
	public Animator fire3_an;
	public Animator fire4_an;
	public GameObject Hitdian_1;
	public GameObject Hitdian_2;
	public GameObject Hitdian_3;
	public GameObject Hitdian_4;
	public GameObject Bullet;
	/// <summary>
	/// Per-launcher cooldowns counting up to 10 s. Start gives them 0, -3, -6 and -9, so the first
	/// volleys come at 10, 13, 16 and 19 s of active time and each launcher then repeats every 10
	/// s, keeping shots 3 s apart.
	/// </summary>
	private float Hit_cd_1;
	private float Hit_cd_2;
	private float Hit_cd_3;
	private float Hit_cd_4;

	//NPC属性
	private string Name;
	private int Hp;
	private int Hp_max;
	private int Def_all_value;
	private int Def_all_temp;
	/// <summary>
	/// Damage reduction ratio Def_all_temp / (Game.Game_Def + Def_all_temp); e.g. if Game.Game_Def
	/// were 450, full armour 450 gives 0.5 and broken armour 225 gives 225 / 675, about 0.33.
	/// </summary>
	private float Def_all;
	//动画
	public Animator Behit_di;
	public Animator Behit_top;
	private int Behit_crit;
	private int Behit_atk;
	/// <summary>
	/// Set by any hit; for 5 s it forces the near branch in LateUpdate even when the player is far,
	/// so a turret shot from out of range still wakes up. Further hits during those 5 s do not
	/// restart the count.
	/// </summary>
	private bool BeHit_InOut;
	private float BeHit_InOut_timer;
	//状态
	private bool Debuff_auto_on;
	private float Debuff_auto_timer;
	private bool Debuff_def_on;
	private float Debuff_def_timer;

	//底盘物品
	public GameObject Effect_dead;
	//Tank
	public GameObject Tank_di;
	public GameObject Tank_top;
	public GameObject Tank_dead_di;
	public GameObject Tank_dead_top;
	
	//死亡
	private bool Out_on;
	private bool Dead;
	private float Dead_timer;
	private int Exp;
	private int Gold;
	private int MyTag_npc_ID;
	/// <summary>
	/// Target selector: 1 to 3 aim at the matching Game.Apc position, anything else aims at the
	/// player.
	/// </summary>
	private int Tag_Apc_ID;
	private Vector3 Tag_V3;
	private float Tag_Apc_ID_ReTurn_Timer;

	void Start () {
		Name = "NR导弹发射器";
		Hp_max = 2000;
		Hp = Hp_max;
		Def_all_value = 450;
		Def_all = (float)Def_all_temp/((float) Game.Game_Def+(float)Def_all_temp);
		Exp = 1500;
		Gold = 350;
		See_Num = 24;

		Hit_cd_1 = 0;
		Hit_cd_2 = -3;
		Hit_cd_3 = -6;
		Hit_cd_4 = -9;

		this.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
		SeeOut = true;
		Seeing = false;
		Seeing_on = false;
		BeHit_InOut = false;

		Out_on = false;
		Dead = false;


		// The GameObject name built from the next global ID is the key used by Game.Near_NpcName,
		// Game.ReTurnNpcV3 and Game.TagLock_NpcName.
		Game.Tag_npc_ID = Game.Tag_npc_ID + 1;
		MyTag_npc_ID = Game.Tag_npc_ID;
		this.gameObject.name = "Npc_"+MyTag_npc_ID;

		// Int Random.Range returns 0 to 9, so the first retarget at 20 s comes 11 to 20 s after
		// start, spreading retargets across turrets.
		Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range(0,10);
	}
	
	//NPC属性提示
	void NpcView(){
		UI_fire.ViewNpcStateTip (Name,Hp,Hp_max, Debuff_def_on,false, Debuff_auto_on,false);
	}
	//LateUpdate
	void LateUpdate () {
		//活祭状态
		if (!UI_fire.UI_open) {
			if (!Dead) {
				// Far branch: distance is re-measured only once a second while the player stays
				// out of range; timer starts at 1 so the first far frame measures at once.
				if(toPlayer_V3>Game.SeeOut && !BeHit_InOut){
					SeeOut=true;
					if((timer+=Time.deltaTime)>=1){
						timer=0;
						toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.gameObject.transform.position.x) * (Game.Player_V3.x - this.gameObject.transform.position.x) + (Game.Player_V3.y - this.gameObject.transform.position.y) * (Game.Player_V3.y - this.gameObject.transform.position.y));
					}
				}

				// Near branch: distance is measured every frame, and if it grows past Game.SeeOut
				// without a recent hit, the far branch takes over on the next frame.
				if(toPlayer_V3<=Game.SeeOut || BeHit_InOut){
					SeeOut=false;
					toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.gameObject.transform.position.x) * (Game.Player_V3.x - this.gameObject.transform.position.x) + (Game.Player_V3.y - this.gameObject.transform.position.y) * (Game.Player_V3.y - this.gameObject.transform.position.y));

					// Claims the global nearest-enemy slot when at least as close as the current
					// holder, or refreshes the stored distance and position while it already holds
					// it.
					if(toPlayer_V3<=Game.Near_ToNpc || Game.Near_NpcName==this.gameObject.name){
						Game.Near_NpcName=this.gameObject.name;
						Game.Near_ToNpc=toPlayer_V3;
						Game.Near_NpcV3=this.gameObject.transform.position;
					}
					if(toPlayer_V3>Game.Near_ToNpc && Game.Near_NpcName==this.gameObject.name){
						Game.ReTurnNpcV3(this.gameObject.name);
					}
					//Seeing
					if (toPlayer_V3 <= See_Num && !Seeing_on) {
						Seeing = true;
						Seeing_on = true;
					}
					if (toPlayer_V3 > See_Num || Game.Dead) {
						if (!Seeing_on) {
							Seeing = false;
							Seeing_on = true;
						}
					}
					if (BeHit_InOut) {
						if ((BeHit_InOut_timer += Time.deltaTime) >= 5) {
							BeHit_InOut_timer = 0;
							BeHit_InOut = false;
						}
					}
					if (Seeing_on) {
						if ((Seeing_timer += Time.deltaTime) >= 3) {
							Seeing_on = false;
							Seeing_timer = 0;
						}
					}
						Tank_di.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
						Tank_top.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
						Tank_dead_di.GetComponent<SpriteRenderer> ().color = new Color (0f, 0f, 0f, 0f);
						Tank_dead_top.GetComponent<SpriteRenderer> ().color = new Color (0f, 0f, 0f, 0f);
				}
				// Clamping trims heals that went over Hp_max and sets Hp to exactly 0 when a hit
				// overshoots.
				Hp = Mathf.Clamp (Hp, 0, Hp_max);
				// Uses the Def_all_temp left by the previous frame's debuff step below, so a new
				// armour break lowers defence one frame later.
				Def_all = (float)Def_all_temp/((float) Game.Game_Def+(float)Def_all_temp);
				//破甲
				if (Debuff_def_on) {
					// Armour break halves armour by integer division, 450 / 2 = 225, for 5 s; a
					// new hit resets the timer in OnTriggerEnter2D.
					Def_all_temp = Def_all_value / 2;
					if((Debuff_def_timer += Time.deltaTime)>=5){
						Debuff_def_timer=0;
						Debuff_def_on = false;
					}
				}
				if (!Debuff_def_on) {
					Def_all_temp = Def_all_value;
				}
				//临时
				if (Debuff_auto_on) {
					// Part damage lasts 3 s; while on, FixedUpdate stops turning the turret but
					// firing continues.
					if((Debuff_auto_timer += Time.deltaTime)>=3){
						Debuff_auto_timer=0;
						Debuff_auto_on = false;
					}
				}
			}
			// Runs once: Dead is set at the end, which also stops the live block here,
			// FixedUpdate, trigger handling and clicks.
			if (Hp <= 0 && !Dead) {
				Tank_di.GetComponent<SpriteRenderer> ().color = new Color (0f, 0f, 0f, 0f);
				Tank_top.GetComponent<SpriteRenderer> ().color = new Color (0f, 0f, 0f, 0f);
				Tank_dead_di.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
				Tank_dead_top.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
				
				Game.ReTurnNpcV3(this.gameObject.name);
				Instantiate (Effect_dead, transform.position, Effect_dead.transform.rotation);
				ShakeCamera.Zhendong = true;
				Game.GetCold (Gold);
				Game.SaveNpcDead ("paotai_1", false);
				Game.ExpUp (Exp);
				this.gameObject.tag = "Scene";
				UI_fire.Tip (UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
				// Loot roll: a is 0 to 19, so old electronics drop 1 time in 20; otherwise b is 0
				// to 4 and scrap drops in 1 of 5 of the rest, 19 in 100 overall.
				int a = UnityEngine.Random.Range(0,20);
				switch(a){
				case 0:
					Game_Items.Get_Items("Items_OldElectron",1,false);
					break;
				default:
					int b = UnityEngine.Random.Range(0,5);
					switch(b){
					case 0:
						Game_Items.Get_Items("Items_Scrap",1,false);
						break;
					}
					break;
				}

				NpcView();
				Dead = true;
				// The wreck sprites stay visible for Game.Npc_DestroyTimer seconds before removal.
				Destroy(this.gameObject, Game.Npc_DestroyTimer);
			}
		}
	}
	
	void FixedUpdate () {
		//基础状态

		if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on && !SeeOut) {
			//活祭状态
			if (!Seeing || Game.Dead) {
				// Out_on makes the release call to Game.ReTurnNpcV3 happen once per loss of sight
				// instead of every physics step; regaining sight clears it.
				if (!Out_on) {
					Out_on = true;
					Game.ReTurnNpcV3(this.gameObject.name);
				}
			}
			if (Seeing && !Game.Dead) {
				Out_on = false;
				// If the chosen APC's position equals Game.Null_V3, the ID steps 1 to 2 to 3 to 0,
				// one physics step at a time, keeping the old Tag_V3 meanwhile.
				switch (Tag_Apc_ID) {
				case 1:
					if (Game.Apc1_V3 != Game.Null_V3) {
						Tag_V3 = Game.Apc1_V3;
					}
					if (Game.Apc1_V3 == Game.Null_V3) {
						Tag_Apc_ID = 2;
					}
					break;
				case 2:
					if (Game.Apc2_V3 != Game.Null_V3) {
						Tag_V3 = Game.Apc2_V3;
					}
					if (Game.Apc2_V3 == Game.Null_V3) {
						Tag_Apc_ID = 3;
					}
					break;
				case 3:
					if (Game.Apc3_V3 != Game.Null_V3) {
						Tag_V3 = Game.Apc3_V3;
					}
					if (Game.Apc3_V3 == Game.Null_V3) {
						Tag_Apc_ID = 0;
					}
					break;
				default:
					Tag_V3 = Game.Player_V3;
					break;
				}

				if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20) {
					Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range (0,10);
					// A fresh ID from 0 to 3 is drawn, so the player is picked 1 time in 4.
					Tag_Apc_ID = UnityEngine.Random.Range (0,4);
				}

				// 57.29578 converts radians to degrees. Atan only covers -90 to 90, so the ±90
				// offset picks the side and turns the sprite's up axis toward the target: a target
				// straight right gives atan(0) = 0, then -90; one straight above gives dy/0 =
				// -infinity, atan -90, then +90 = 0.
				Paotai_rot_z = 57.29578f * Mathf.Atan ((this.transform.position.y - Tag_V3.y) / (this.transform.position.x - Tag_V3.x));

				if (this.transform.position.x - Tag_V3.x < 0) {
					Paotai_rot_z = Paotai_rot_z - 90f;
				} else {
					Paotai_rot_z = Paotai_rot_z + 90f;
				}

				if(!Debuff_auto_on){
					// Turns at most 300 degrees per second toward the aim, the shorter way round.
					Paotai_rot.transform.rotation = Quaternion.Euler (0f, 0f, Mathf.MoveTowardsAngle (Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 300f * Time.deltaTime));
				}

				if ((Hit_cd_1 += Time.deltaTime) >= 10) {
					Instantiate (Bullet, Hitdian_1.transform.position, Hitdian_1.transform.rotation);
					fire1_an.Play ("fire");
					Hit_cd_1 = 0;
				}
				if ((Hit_cd_2 += Time.deltaTime) >= 10) {
					Instantiate (Bullet, Hitdian_2.transform.position, Hitdian_2.transform.rotation);
					fire2_an.Play ("fire");
					Hit_cd_2 = 0;
				}
				if ((Hit_cd_3 += Time.deltaTime) >= 10) {
					Instantiate (Bullet, Hitdian_3.transform.position, Hitdian_3.transform.rotation);
					fire3_an.Play ("fire");
					Hit_cd_3 = 0;
				}
				if ((Hit_cd_4 += Time.deltaTime) >= 10) {
					Instantiate (Bullet, Hitdian_4.transform.position, Hitdian_4.transform.rotation);
					fire4_an.Play ("fire");
					Hit_cd_4 = 0;
				}

			}
		}
	}

	// 当该物体的 Trigger 碰触带有标签 “xxx” 的其他物体时，将会执行下面这些代码。
	void OnTriggerEnter2D (Collider2D other)//碰撞检测
	{
		if (!Dead) {
			//玩家
			if (other.CompareTag ("Player_Zhupao_Hit") ||
			    other.CompareTag ("Player_Fupao_Hit") ||
			    other.CompareTag ("Player_Se_Hit")) {
				BeHit_InOut = true;
				// Crit roll 0 to 100; at or below Game.Crit the hit is critical, so Game.Crit 20
				// gives 21 chances in 101.
				Behit_crit = UnityEngine.Random.Range (0, 101);
				if (Behit_crit > Game.Crit) {
					// e.g. Player_Atk 100, Def_all 0.5, Player_AtkDef 10 gives 60; the critical
					// branch gives 150 × 0.5 + 15 = 90. Damage never drops below 1.
					Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
				}
				if (Behit_crit <= Game.Crit) {
					Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip (UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
				}
				Behit_di.Play ("Behit_di");
				Behit_top.Play ("Behit_top");
				NpcView();
			}
			if (other.CompareTag ("Apc_Zhupao_Hit") ||
			    other.CompareTag ("Apc_Fupao_Hit") || 
			    other.CompareTag ("Apc_Se_Hit")) {
				BeHit_InOut = true;
				// APC shots use Game.Apc_Atk reduced by defence, with no crit roll.
				Behit_atk = Mathf.Clamp ((int)(Game.Apc_Atk * (1 - Def_all)),1,99999999);
				Hp = Hp - Behit_atk;
				UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
				Behit_di.Play ("Behit_di");
				Behit_top.Play ("BeHit_top");
				NpcView();
			}
			// Main-gun hits get an extra proc on top of normal damage: 1 in 20, or 1 in 10 in
			// lock-on mode, for half of Player_Atk with no defence applied.
			if (other.CompareTag ("Player_Zhupao_Hit")) {
				int temp = 100;
				if (!Player.Lock_Tag_UI_on) {
					temp = UnityEngine.Random.Range (0, 20);
				}
				if (Player.Lock_Tag_UI_on) {
					temp = UnityEngine.Random.Range (0, 10);
				}
				if (temp == 0) {
					Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * 0.5f),1,99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip (UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
					UI_fire.Tip (UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
				}
				NpcView();
			}

			if (other.CompareTag ("Player_debuff_def")) {
				UI_fire.Tip (UI_fire.Color_Red, "破甲", transform.position, 0);
				Debuff_def_on =true;
				Debuff_def_timer=0;
				NpcView();
			}
			if (other.CompareTag ("Player_debuff_auto")) {
				UI_fire.Tip (UI_fire.Color_Red, "零件损坏", transform.position, 0);
				Debuff_auto_on =true;
				Debuff_auto_timer=0;
				NpcView();
			}

			if (other.CompareTag ("Npc_buff_spup")) {
				// Heals are added unbounded here and clamped to Hp_max in the next LateUpdate.
				Hp = Hp+Game.Npc_buff_spup;
				UI_fire.Tip (UI_fire.Color_Green, "+"+Game.Npc_buff_spup, transform.position, 0);
				Behit_di.Play ("Behit_di");
				Behit_top.Play ("BeHit_top");
				NpcView();
			}
		}
    }

	void OnTriggerExit2D (Collider2D other)//碰撞检测
	{
    }

	void OnTriggerStay2D(Collider2D other)//碰撞检测底层
	{
	}
	//点击
	void OnMouseDown () {
		// In lock-on mode, clicking the turret makes it the locked target by its unique name.
		if (!UI_fire.UI_open && Player.Lock_Tag_UI_on && !Dead) {
			Game.TagLock_NpcName = this.gameObject.name;
		}
	}
}
