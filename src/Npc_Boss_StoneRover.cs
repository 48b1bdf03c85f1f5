/*
 * Runs a respawning boss enemy in a 2D Unity scene: it chases a target, fires five guns and grants
 * its rewards once when it dies. LateUpdate measures the distances to the player and to the spawn
 * point, switches Seeing on and off, and picks the Boss_power phase from the remaining health. It
 * also refreshes defense, counts down debuffs and handles death. FixedUpdate reads those same
 * fields to either return to the spawn point or steer toward the player or an Apc, firing on
 * cooldowns divided by Boss_power. The trigger handlers lower Hp and set debuff flags, which
 * LateUpdate later clamps, expires and turns into death.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Npc_Boss_StoneRover : MonoBehaviour {

	Vector3 Start_v3;     //原点
	Vector3 Start_Rotv3;
	float RotV3_z_temp;
	float toStart_V3=0;		//距离原点
	float toStart_V3_max=0;
	/// <summary>
	/// True while the boss is engaged; FixedUpdate chases and fires only while this is set, and
	/// otherwise heads back to Start_v3.
	/// </summary>
	bool Seeing=false;
	float Seeing_timer=0;
	/// <summary>
	/// Lockout flag: once Seeing changes, further entry or exit checks are blocked until
	/// Seeing_timer reaches 3 seconds and clears it.
	/// </summary>
	bool Seeing_on=false;
	/// <summary>
	/// Starts at 1 so the first far-away frame refreshes the distances at once; after that they are
	/// refreshed once per second while the player is out of range.
	/// </summary>
	float timer = 1.0f;
	int See_Num=16;		//距离追踪 Int
	float toPlayer_V3;		//距离玩家
	float Tank_rot_z;		//拐弯
	public GameObject Paotai_rot;
	float Paotai_rot_z;
	float Speed;		//速度
	/// <summary>
	/// True while the player is beyond Game.SeeOut and the boss has not been hit recently;
	/// FixedUpdate and OnTriggerEnter2D do nothing while it is set.
	/// </summary>
	bool SeeOut=true;

	bool Firing=false;		//开火
	float Firing_timer=0;   //开火时间
	public GameObject Hit_obj;
	public GameObject Hitdian;
	public Animator fire_an_1;
	public Animator fire_an_2;
	public Animator fire_an_3;
	public Animator fire_an_4;
	public Animator fire_an_zhupao;
	public GameObject Bullet_fupao;
	public GameObject Bullet_zhupao;
	public GameObject Hitdian_1;
	public GameObject Hitdian_2;
	public GameObject Hitdian_3;
	public GameObject Hitdian_4;
	public GameObject Hitdian_zhupao;
	/// <summary>
	/// Fire accumulators for the four side guns; guns 3 and 4 start at 0.5 against 0.1 for guns 1
	/// and 2, so 3 and 4 fire first the first time.
	/// </summary>
	float Hit_cd_1;
	float Hit_cd_2;
	float Hit_cd_3;
	float Hit_cd_4;
	/// <summary>
	/// Starts at zero, so the main gun's first shot comes a full 10/Boss_power seconds after
	/// chasing begins.
	/// </summary>
	float Hit_cd_zhupao;

	string Name; //怪物名称
	int Hp;       //怪物血量
	int Hp_max;       //怪物血量上限
	int Def_all_value;       //防御力
	int Def_all_temp;
	float Def_all;       //伤害减免
	public GameObject Effect_dead;   //死亡特效

	bool BeHitting=false;		//被攻击开关
	float BeHitting_timer=0;      //被攻击时间
	public Animator Npc_an;       //动画机
	public Animator Behit_top;
	int Behit_crit;        //伤害浮动
	int Behit_atk;       //造成伤害
	bool BeHit_InOut=false;      //被攻击开关
	float BeHit_InOut_timer=0;

	int Debuff_temp;        //Debuff几率
	bool Debuff_auto_on=false;     //Debuff - 子弹射速减少
	float Debuff_auto_timer=0;    //Debuff子弹射速减少时间
	bool Debuff_def_on=false;    // Debuff - 防御力降低
	float Debuff_def_timer=0;    // Debuff防御力降低时间
	bool Debuff_dizzy_on=false;    // Debuff - 眩晕 无法攻击
	float Debuff_dizzy_timer=0;    // Debuff眩晕时间

	bool Out_on=false;       //回归原点开关

	bool Dead=false;   //死亡开关
	float Dead_timer=0;      //死亡时间

	int Exp;        //经验给予
	int Gold;       //金币给予

	/// <summary>
	/// Phase multiplier from remaining health: 1.0 at or above half, 1.8 down to a third and 2.6
	/// below that; it scales defense and divides every gun cooldown.
	/// </summary>
	float Boss_power;     //Boss能力提升

	bool NpcSay_on=false;

	/// <summary>
	/// Unique number taken from the global counter in Start; it forms the name Npc_N, which
	/// Game.Near_NpcName and Game.TagLock_NpcName use to refer to this boss.
	/// </summary>
	int MyTag_npc_ID;     //公开的npcID
	/// <summary>
	/// 0 targets the player; 1 to 3 target the matching Game.ApcN_V3 position.
	/// </summary>
	int Tag_Apc_ID;   //公开的Apc_ID
	Vector3 Tag_V3;
	float Tag_Apc_ID_ReTurn_Timer=0;

	void Start () {
		Name = "巨石漫游者";
		Hp_max = 9000;
		Hp = Hp_max;
		Def_all_value = 1250;
		// Def_all_temp is still zero here, so Def_all starts at zero and only gets a real value
		// after LateUpdate's first pass refreshes Def_all_temp.
		Def_all = (float)Def_all_temp / (Game.Game_Def + (float)Def_all_temp);
		Exp = 5000;
		Gold = 1500;
		Hit_cd_1=0.1f;
		Hit_cd_2=0.1f;
		Hit_cd_3=0.5f;
		Hit_cd_4=0.5f;
		See_Num = 16;
		Start_v3 = transform.position;
		// Integer Range gives -100 to 99, so the stored z runs from -1.00 to 0.99; it is written
		// straight into the quaternion's z component, and the same value is reapplied whenever the
		// boss is sent home.
		RotV3_z_temp = Random.Range (-100, 100);
		Start_Rotv3 = new Vector3 (transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100);
		transform.rotation = new Quaternion (transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
		SeeOut = true;
		Seeing = false;
		Seeing_on = false;
		Firing = false;
		BeHit_InOut = false;
		Out_on = false;
		Dead = false;
		NpcSay_on = false;

		// Incrementing before reading gives each spawned NPC its own number and name.
		Game.Tag_npc_ID++;
		MyTag_npc_ID = Game.Tag_npc_ID;
		gameObject.name = "Npc_" + MyTag_npc_ID;
		// A random start from 0 to 9 staggers the first 20-second target switch between NPCs.
		Tag_Apc_ID_ReTurn_Timer=Random.Range(0,10);
	}

	void NpcView()
	{
		UI_fire.ViewNpcStateTip (Name, Hp, Hp_max, Debuff_def_on, false, Debuff_auto_on, Debuff_dizzy_on);
	}

	void LateUpdate () {

		// Nothing updates while the UI is open, so timers and debuffs pause.
		if (!UI_fire.UI_open) {

			// Death sets Game.Boss_StoneRover_Timer to 3600, so a living boss found while that
			// timer is above zero is removed at once.
			if (Game.Boss_StoneRover_Timer > 0 && Dead == false) {
				Destroy (gameObject);
			}
			if (Dead == false) {
				// Far branch: toPlayer_V3 holds the value from the last refresh, so the boss is
				// re-measured only once a second until the player comes within Game.SeeOut or a
				// hit sets BeHit_InOut.
				if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false) {
					SeeOut = true;
					if ((timer += Time.deltaTime) >= 1f) {
						timer = 0f;
						toStart_V3_max = Game.Boss_toStartMax;
						// Planar distance in x and y only, with z ignored; for example, the player
						// at (3,4) and the boss at (0,0) gives 5.
						toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
						toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
					}
				}
				if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true) {
					SeeOut = false;
					toStart_V3_max = Game.Boss_toStartMax;
					toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
					toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));

					// Claims the global nearest-NPC slot when closer than the recorded distance,
					// and keeps it updated each frame while holding it.
					if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name) {								//最近的Npc
						Game.Near_NpcName = gameObject.name;
						Game.Near_ToNpc = toPlayer_V3;
						Game.Near_NpcV3 = transform.position;
					}
					if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name) {	//最近的Npc - 赋默认值
						Game.ReTurnNpcV3 (gameObject.name);
					}

					Speed = 0.4f;

					// Enters sight when the player is within See_Num or a recent hit happened,
					// provided the boss is still closer to its spawn than Game.Boss_toStartMax and
					// no lockout is active.
					if (toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false || BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false) {          //进入视野
						Seeing = true;
						Seeing_on = true;
					}
					// Loses sight only when the player is beyond See_Num and the boss is past its
					// leash, or when the player is dead; a recent hit or an active lockout keeps
					// the current state.
					if (toPlayer_V3 > See_Num && toStart_V3 > toStart_V3_max || Game.Dead == true) {                                                  //离开视野
						if (Seeing_on == false && BeHit_InOut == false) {
							Seeing = false;
							Seeing_on = true;
						}
					}
					// Counts 5 seconds from the moment BeHit_InOut went from false to true;
					// further hits in that window do not restart the count.
					if (BeHit_InOut == true) {  //离开视野延时
						if ((BeHit_InOut_timer += Time.deltaTime) >= 5f) {
							BeHit_InOut_timer = 0f;
							BeHit_InOut = false;
						}
					}
					if (Game.InTown) {						//回城怪点转移
						transform.position = Start_v3;
						transform.rotation = new Quaternion (Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
					}
					if (Seeing_on == true) {
						if ((Seeing_timer += Time.deltaTime) >= 3) {
							Seeing_on = false;
							Seeing_timer = 0;
						}
					}
				}

				// Heals can push Hp above Hp_max and hits can push it below zero; clamping here
				// bounds it before the phase and death checks.
				Hp = Mathf.Clamp (Hp, 0, Hp_max);
				// Uses Def_all_temp from the previous frame, because it is refreshed further down;
				// for example, Game_Def 1250 and Def_all_temp 1250 give 0.5, which halves damage.
				Def_all = (float)Def_all_temp / (Game.Game_Def + (float)Def_all_temp);

				// Integer halves and thirds: with Hp_max 9000 the phases switch at 4500 and 3000,
				// so Hp 3500 gives 1.8.
				if (Hp >= Hp_max / 2) {
					Boss_power = 1.0f;
				}
				if (Hp < Hp_max / 2 && Hp >= Hp_max / 3) {
					Boss_power = 1.8f;
				}
				if (Hp < Hp_max / 3) {
					Boss_power = 2.6f;
				}

				if (BeHitting == true) {	//被攻击动画时间
					if ((BeHitting_timer += Time.deltaTime) >= 0.2) {
						BeHitting_timer = 0;
						BeHitting = false;
					}
				}

				// Firing limits contact attacks from OnTriggerStay2D to one every 0.2 seconds.
				if (Firing == true) {	//开火时间
					if ((Firing_timer += Time.deltaTime) >= 0.2) {
						Firing_timer = 0f;
						Firing = false;
					}
				}

				if (Debuff_def_on == true) {	//防御力减少
					// Broken armor halves base defense before the phase multiplier: 1250/2 is 625
					// by integer division, and at phase 1.8 that gives 1125 instead of 2250.
					Def_all_temp = (int)(Def_all_value / 2 * Boss_power);
					if ((Debuff_def_timer += Time.deltaTime) >= 5) {
						Debuff_def_timer = 0;
						Debuff_def_on = false;
					}
				}
				if (Debuff_def_on == false) {	//恢复防御力
					Def_all_temp = (int)(Def_all_value * Boss_power);
				}

				// While this is set, FixedUpdate stops turning the turret, which stays at its
				// current angle.
				if (Debuff_auto_on == true) {	//子弹射速减少
					if ((Debuff_auto_timer += Time.deltaTime) >= 3) {
						Debuff_auto_timer = 0;
						Debuff_auto_on = false;
					}
				}

				// Dazed: the Dead animations are replayed every frame, and FixedUpdate and
				// OnTriggerStay2D skip all movement and attacks until the 5 seconds run out.
				if (Debuff_dizzy_on == true) {	//眩晕 无法攻击
					Npc_an.Play ("Dead");
					Behit_top.Play ("Dead_top");
					if ((Debuff_dizzy_timer += Time.deltaTime) >= 5) {
						Debuff_dizzy_timer = 0;
						Debuff_dizzy_on = false;
						Npc_an.Play ("BeHit");
						Behit_top.Play ("BeHit_top");
					}
				}

			}

			// Runs once, because Dead is set at the end of this block; Hp was clamped to zero
			// above.
			if (Hp <= 0 && Dead == false) {
				Game.Boss_on = false;
				// Starts the respawn wait that the check at the top of LateUpdate reads.
				Game.Boss_StoneRover_Timer = 3600;
				UI_fire.Say_Defeat_on = true;
				Game.BulletTime_on = true;
				PlayerPrefs.SetInt ("Boss_StoneRover_Kill", 1);
				Game.Boss_StoneRover_Kill = 1;
				Player_Zhupao.GetWeapon (3, 1);
				PlayerPrefs.SetFloat ("Boss_StoneRover_KillTimerNow", Game.Boss_KillTimer);
				// Saves the kill time as the best when no best is stored yet (0) or the new time
				// is not slower.
				if (PlayerPrefs.GetFloat ("Boss_StoneRover_KillTimerBest", 0) >= Game.Boss_KillTimer || PlayerPrefs.GetFloat ("Boss_StoneRover_KillTimerBest", 0) == 0) {
					PlayerPrefs.SetFloat ("Boss_StoneRover_KillTimerBest", Game.Boss_KillTimer);
				}
				Game.Boss_KillTimer = 0;

				Game.ReTurnNpcV3 (gameObject.name);
				Instantiate (Effect_dead, transform.position, Effect_dead.transform.rotation);
				ShakeCamera.Zhendong = true;
				Game.GetCold (Gold);

				Game.SaveNpcDead ("Boss_StoneRover", true);
				Game.ExpUp (Exp);
				gameObject.tag = "Scene";
				UI_fire.Tip (UI_fire.Color_White, "EXP "+Exp+" Gold "+Gold, transform.position, 1);  //飘字 - 信息

				// Drop roll: 0 to 3 each give a boss item (4 chances in 20); any other result
				// rolls 0 to 9, where 0 to 5 give a common item and 6 to 9 give nothing.
				switch (Random.Range (0, 20)) {
				case 0:
					Game_Items.Get_Items ("Items_AStiffTurtleShell", 1, false);
					break;
				case 1:
					Game_Items.Get_Items ("Items_TurtleMeat", 1, false);
					break;
				case 2:
					Game_Items.Get_Items ("Items_Pebble", 1, false);
					break;
				case 3:
					Game_Items.Get_Items ("Items_Goods", 1, false);
					break;
				default:
					switch (Random.Range (0, 10)) {
					case 0:
						Game_Items.Get_Items ("Items_StrongHair", 1, false);
						break;
					case 1:
						Game_Items.Get_Items ("Items_Rag", 1, false);
						break;
					case 2:
						Game_Items.Get_Items ("Items_Armoredbag1", 1, false);
						break;
					case 3:
						Game_Items.Get_Items ("Items_Human_Hp1", 1, false);
						break;
					case 4:
						Game_Items.Get_Items ("Items_Screw", 1, false);
						break;
					case 5:
						Game_Items.Get_Items ("Items_Scrap", 1, false);
						break;
					}
					break;
				}

				NpcView ();
				Dead = true;
				Npc_an.Play ("Dead");
				Behit_top.Play ("Dead_top");
				// Removal is delayed by Game.Npc_DestroyTimer, and Dead keeps every update path
				// idle in the meantime.
				Destroy (gameObject, Game.Npc_DestroyTimer);
			}
		}
	}

	/// <summary>
	/// Pauses while the UI or an NPC dialogue is open, while the player is out of range, or while
	/// dazed.
	/// </summary>
	void FixedUpdate () {
		if (!UI_fire.UI_open) {
			if (Dead == false) {
				if (!UI_NpcSay.NpcSay_on) {
					if (SeeOut == false) {
						if (Debuff_dizzy_on == false) {
							// Out of sight and more than 30 units from the player: the boss snaps
							// back to the spawn point instead of walking.
							if (Seeing == false && toPlayer_V3 > 30) {
								transform.position = Start_v3;
								transform.rotation = new Quaternion (Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
								// Out_on makes the release of Game.Boss_on and of the nearest-NPC
								// slot happen once per return rather than on every step.
								if (Out_on == false) {
									Game.Boss_on=false;
									Out_on=true;
									Game.ReTurnNpcV3(gameObject.name);
								}
							}
							// Within 30 units, or once the player is dead, the boss walks back at
							// Speed and idles once inside a 0.1-unit box around the spawn point.
							if (Seeing == false && toPlayer_V3 <= 30 || Game.Dead == true) {
								if (Out_on == false) {
									Game.Boss_on=false;
									Out_on=true;
									Game.ReTurnNpcV3(gameObject.name);
								}
								if (transform.position.x <= Start_v3.x + 0.1 && transform.position.y <= Start_v3.y + 0.1 && transform.position.x >= Start_v3.x - 0.1 && transform.position.y >= Start_v3.y - 0.1) {
									Npc_an.Play ("Wait");
								}
								if (transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1 || transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1) {
									// Atan of the slope gives -90 to 90 degrees; subtracting 90
									// when the target lies to the right, and adding 90 otherwise,
									// gives the z angle whose local up axis points at the target.
									// For example, a target straight to the right gives 0, then
									// -90, so up faces +x.
									Tank_rot_z = 57.29578f * Mathf.Atan ((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
									if (transform.position.x - Start_v3.x < 0) {
										Tank_rot_z = Tank_rot_z - 90;
									} else {
										Tank_rot_z = Tank_rot_z + 90;
									}
									transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, 30f * Time.deltaTime));
									transform.Translate (Vector3.up * Time.deltaTime * Speed);
									if (BeHitting == false) {
										Npc_an.Play ("Run");
									}
								}
							}
							if (Seeing == true && Game.Dead == false) {
								Out_on=false;
								// Apc slots fall through from 1 to 2 to 3 and then to the player
								// whenever a slot holds Game.Null_V3; Tag_V3 keeps its last value
								// in the frame a slot is found empty.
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
								// A new target from 0 to 3 is picked at 20 seconds; restarting the
								// timer at 0 to 9 makes the next pick 11 to 20 seconds later.
								if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20) {
									Tag_Apc_ID_ReTurn_Timer = Random.Range (0, 10);
									Tag_Apc_ID = Random.Range (0, 4);
								}

								// First sighting only: opens the boss dialogue and points the
								// camera at the boss; NpcSay_on is set false only in Start, so
								// this happens once per spawned boss.
								if (NpcSay_on == false) {
									NpcSay_on = true;
									UI_NpcSay.NpcSay_on = true;
									UI_NpcSay.NpcSay_Num = 0;
									MainCamera.Look_tag_on = true;
									MainCamera.Look_tag_timer = 0;
									MainCamera.Tag_v3 = transform.position;
								}
								Game.Boss_on=true;
								Tank_rot_z = 57.29578f * Mathf.Atan ((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
								if (transform.position.x - Tag_V3.x < 0) {
									Tank_rot_z = Tank_rot_z - 90;
								} else {
									Tank_rot_z = Tank_rot_z + 90;
								}
								transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, 30f * Time.deltaTime));
								transform.Translate (Vector3.up * Time.deltaTime * Speed);
								if (BeHitting == false) {
									Npc_an.Play ("Run");
								}

								// Same heading rule as the hull, but the turret turns at 80
								// degrees per second instead of 30.
								Paotai_rot_z = 57.29578f * Mathf.Atan ((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
								if (transform.position.x - Tag_V3.x < 0) {
									Paotai_rot_z = Paotai_rot_z - 90;
								} else {
									Paotai_rot_z = Paotai_rot_z + 90;
								}
								if (Debuff_auto_on == false) {
									Paotai_rot.transform.rotation = Quaternion.Euler (0f, 0f, Mathf.MoveTowardsAngle (Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 80f * Time.deltaTime));
								}

								// Side guns fire every 0.8/Boss_power seconds: 0.8 s at full
								// health, about 0.44 s at phase 1.8 and about 0.31 s at phase 2.6.
								if ((Hit_cd_1 += Time.deltaTime) >= 0.8f/Boss_power) {
									Instantiate (Bullet_fupao, Hitdian_1.transform.position, Hitdian_1.transform.rotation);
									fire_an_1.Play ("fire");
									Hit_cd_1 = 0f;
								}
								if ((Hit_cd_2 += Time.deltaTime) >= 0.8f/Boss_power) {
									Instantiate (Bullet_fupao, Hitdian_2.transform.position, Hitdian_2.transform.rotation);
									fire_an_2.Play ("fire");
									Hit_cd_2 = 0f;
								}
								if ((Hit_cd_3 += Time.deltaTime) >= 0.8f/Boss_power) {
									Instantiate (Bullet_fupao, Hitdian_3.transform.position, Hitdian_3.transform.rotation);
									fire_an_3.Play ("fire");
									Hit_cd_3 = 0f;
								}
								if ((Hit_cd_4 += Time.deltaTime) >= 0.8f/Boss_power) {
									Instantiate (Bullet_fupao, Hitdian_4.transform.position, Hitdian_4.transform.rotation);
									fire_an_4.Play ("fire");
									Hit_cd_4 = 0f;
								}
								// The main gun fires every 10/Boss_power seconds, about 3.85 s in
								// the last phase.
								if ((Hit_cd_zhupao += Time.deltaTime) >= 10f/Boss_power) {
									Instantiate (Bullet_zhupao, Hitdian_zhupao.transform.position, Hitdian_zhupao.transform.rotation);
									fire_an_zhupao.Play ("fire");
									Hit_cd_zhupao = 0f;
								}

							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Damage is taken only while SeeOut is false, so a far-away player cannot hurt the boss.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other) {
		if (Dead == false) {
			if (SeeOut == false) {
				// Any player hit marks the boss as recently hit, which keeps it engaged and lets
				// it enter sight even beyond See_Num.
				if (other.CompareTag ("Player_Zhupao_Hit") || other.CompareTag ("Player_Fupao_Hit") || other.CompareTag ("Player_Se_Hit")) {
					BeHit_InOut = true;
					// Rolls 0 to 100; a roll at or below Game.Crit is a critical hit, so Crit 20
					// wins on 21 of 101 rolls.
					Behit_crit = Random.Range (0, 101);
					if (Behit_crit > Game.Crit) {
						// Attack is reduced by Def_all, then flat Player_AtkDef is added without
						// reduction, with a floor of 1; Atk 1000, Def_all 0.5 and AtkDef 100 give
						// 600.
						Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * (1f - Def_all) + Game.Player_AtkDef), 1, 99999999);
						Hp = Hp - Behit_atk;
						UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
					}
					if (Behit_crit <= Game.Crit) {
						// Critical hits multiply both parts by 1.5, so the same example gives 900.
						Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * 1.5 * (1f - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
						Hp = Hp - Behit_atk;
						UI_fire.Tip (UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
					}
					Npc_an.Play ("BeHit");
					BeHitting = true;
					Behit_top.Play ("BeHit_top");
					NpcView ();
				}
				if (other.CompareTag ("Apc_Zhupao_Hit") || other.CompareTag ("Apc_Fupao_Hit") || other.CompareTag ("Apc_Se_Hit")) {
					BeHit_InOut = true;
					// Apc hits have no crit or flat bonus; only Def_all reduces them, with a floor
					// of 1.
					Behit_atk = Mathf.Clamp ((int)(Game.Apc_Atk * (1f - Def_all)), 1, 99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
					Npc_an.Play ("BeHit");
					Behit_top.Play ("BeHit_top");
					BeHitting = true;
					NpcView ();
				}
				// Main-gun shells also roll for a bonus hit on top of the damage above: 1 in 20
				// normally and 1 in 10 while target lock is on; the bonus is half of Player_Atk
				// and ignores defense.
				if (other.CompareTag ("Player_Zhupao_Hit")) {
					int a = 100;
					if (Player.Lock_Tag_UI_on == false) {
						a = Random.Range (0, 20);
					}
					if (Player.Lock_Tag_UI_on == true) {
						a = Random.Range (0, 10);
					}
					if (a == 0) {
						Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * 0.5f), 1, 99999999);
						Hp = Hp - Behit_atk;
						UI_fire.Tip (UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
						UI_fire.Tip (UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
					}
					NpcView ();
				}
				if (other.CompareTag ("Player_debuff_def")) {
					// Each debuff tag has a 1-in-5 chance (a roll of 0 out of 0 to 4); success
					// restarts that debuff's timer.
					Debuff_temp = Random.Range (0, 5);
					if (Debuff_temp == 0) {
						UI_fire.Tip (UI_fire.Color_Red, "破甲", transform.position, 0);
						Debuff_def_on = true;
						Debuff_def_timer = 0;
					}
					NpcView ();
				}
				if (other.CompareTag ("Player_debuff_auto")) {
					Debuff_temp = Random.Range (0, 5);
					if (Debuff_temp == 0) {
						UI_fire.Tip (UI_fire.Color_Red, "零件损坏", transform.position, 0);
						Debuff_auto_on = true;
						Debuff_auto_timer = 0;
					}
					NpcView ();
				}
				if (other.CompareTag ("Player_debuff_dizzy")) {
					Debuff_temp = Random.Range (0, 5);
					if (Debuff_temp == 0) {
						UI_fire.Tip (UI_fire.Color_Red, "昏眩", transform.position, 0);
						Debuff_dizzy_on = true;
						Debuff_dizzy_timer = 0;
					}
					NpcView ();
				}

				// Heals may overshoot Hp_max until LateUpdate clamps it.
				if (other.CompareTag ("Npc_buff_hpup")) {
					Hp = Hp + Game.Npc_buff_hpup;
					UI_fire.Tip (UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);
					Npc_an.Play ("BeHit");
					Behit_top.Play ("BeHit_top");
					BeHitting = true;
					NpcView ();
				}
			}
		}
	}

	void OnTriggerExit2D (Collider2D other) {
	}

	/// <summary>
	/// While touching the player or an Apc, spawns Hit_obj at Hitdian at most once per 0.2 s, gated
	/// by Firing.
	/// </summary>
	void OnTriggerStay2D (Collider2D other) {
		if (Dead == false) {
			if (other.CompareTag ("Player") || other.CompareTag ("Apc")) {
				if (Game.Dead == false && Firing == false && Debuff_dizzy_on == false) {
					Firing = true;
					Instantiate (Hit_obj, Hitdian.transform.position, Hitdian.transform.rotation);
				}
			}
		}
	}

	/// <summary>
	/// With target lock active, clicking a living boss records its name as the locked target.
	/// </summary>
	void OnMouseDown () {
		if (UI_fire.UI_open == false) {
			if (Player.Lock_Tag_UI_on == true) {
				if (Dead == false) {
					Game.TagLock_NpcName = gameObject.name;
				}
			}
		}
	}

}
