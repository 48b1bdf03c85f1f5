/*
 * Drives a friendly armoured unit that waits at its spawn point, follows the player when within 30
 * units, and engages an enemy target when combat is on. LateUpdate refreshes distances every 0.2
 * s, picks the target position, runs the timers for buffs, debuffs, reversing and dialogue, and
 * handles death. FixedUpdate reads those flags and distances to steer, move, turn the Paotai_rot
 * object and fire two guns. The trigger callbacks only set flags, reset timers and apply damage,
 * heals or debuffs, so their effects show up in the following frame updates. The static Apc_No is
 * shared by every instance and, while true, sends the unit home instead of following.
 */
using UnityEngine;

public class Apc_Police1 : MonoBehaviour
{
		/// <summary>
		/// Shared by all instances; Start resets it to false, and while it is true FixedUpdate
		/// takes the return-home branch even when the player is near.
		/// </summary>
		public static bool Apc_No = false;
		/// <summary>
		/// Starts very large so Apc_on stays false until the first 0.2 s distance refresh in
		/// LateUpdate sets the real value.
		/// </summary>
		private float toPlayer_V3 = 1000000000;
		/// <summary>
		/// Accumulates frame time; distances, the Hp clamp and Def_all are recomputed only when it
		/// reaches 0.2 s, so those values can lag by up to that long.
		/// </summary>
		private float ReTurnCD;
		private bool Apc_on;
		private bool Apc_Say_on;

		private Vector3 Start_v3;

		private float RotV3_z_temp;

		/// <summary>
		/// Engagement radius: the unit fights only when toNpc_V3 is at most this. See_Num / 2 and
		/// See_Num / 3, which are integer 8 and 5 for 16, mark the bands for its circling offset.
		/// </summary>
		private int See_Num;
		/// <summary>
		/// Set once the target is within See_Num / 2; only the reverse branch clears it, and both
		/// guns need it to shoot.
		/// </summary>
		private bool Firing;
		private float toNpc_V3;
		private float Tank_rot_z;
		private float Tank_rot_z_temp;
		public GameObject Paotai_rot;
		private float Paotai_rot_z;
		private float Speed;
		/// <summary>
		/// Position of the current enemy target; Game.Null_V3 means none, which blocks all aiming
		/// and firing.
		/// </summary>
		private Vector3 Tag_v3 = Game.Null_V3;

		/// <summary>
		/// True during the 1 s reverse: Speed becomes -1 and steering is offset by 30 degrees in
		/// the Rot_temp direction.
		/// </summary>
		private bool Speed_RD;
		/// <summary>
		/// Either 0 or 1, choosing whether steering offsets are added or subtracted; each new
		/// contact flips it once.
		/// </summary>
		private int Rot_temp;
		private bool Rot_temp_on;
		/// <summary>
		/// Set while touching scenery or another unit; if contact lasts RD_on_timer2 seconds, the
		/// unit starts reversing.
		/// </summary>
		private bool RD_on;
		private float RD_on_timer;
		private float RD_on_timer2;
		private float RD_timer;

		public GameObject Effect_track;
		private float Track_timer;

		public Animator fire1_an;
		public Animator fire2_an;

		public GameObject Hitdian_1;
		public GameObject Hitdian_2;
		public GameObject Bullet;
		private float Hit_cd1;
		private float Hit_cd2;

		private string Name;
		private int Hp;
		private int Hp_max;
		private int Def_all_value;
		private int Def_all_temp;
		/// <summary>
		/// Damage reduction fraction, Def_all_temp / (Game.Game_Def + Def_all_temp); for example,
		/// with Def_all_temp 250 and Game.Game_Def 750 it is 0.25, so hits lose a quarter.
		/// </summary>
		private float Def_all;
		public Animator Behit_di;
		public Animator Behit_top;
		private int Behit_crit;
		private int Behit_atk;

		//增益-bapc-加速
		private bool Buff_spUp_on;
		private float Buff_spUp_timer;

		//烟雾
		private bool InSmoke_on;
		private float InSmoke_tiemr;
		/// <summary>
		/// Incoming NPC hits and debuffs land only when a roll of 0 to 100 is at least this value:
		/// 0 normally, and 40 while in smoke.
		/// </summary>
		private int Miss_min;
		private int Miss_temp;
		//减益-移动
		private bool Debuff_move_on;
		private float Debuff_move_timer;
		//减益-自动-攻击
		private bool Debuff_auto_on;
		private float Debuff_auto_timer;
		//减益-减防
		private bool Debuff_def_on;
		private float Debuff_def_timer;
		//减益-腐蚀
		private bool Debuff_corrosion_on;
		private float Debuff_corrosion_timer;
		private float Debuff_corrosion_HitCd;
		private int Debuff_corrosion_temp;


		public GameObject Effect_dead;
		public GameObject Tank_di;
		public GameObject Tank_top;
		public GameObject Tank_dead_di;
		public GameObject Tank_dead_top;
		public GameObject Light;
		private bool Dead;
		private float Dead_timer;

		private bool NpcSay_on;

		private bool BeHitSay_on;
		private float BeHitSay_timer;

		// Use this for initialization
		void Start ()
		{
				Name = "波布警察";
				Hp_max = (int)2000;
				Hp = Hp_max;
				Def_all_value = (int)250;
				See_Num = 16;
				// Offset from Hit_cd1's starting 0 so the two guns fire alternately, 0.1 s apart,
				// each once every 0.2 s.
				Hit_cd2 = 0.1f;

				// Home point the unit returns to when not following, and to which it is snapped
				// back while Game.InTown.
				Start_v3 = transform.position;

				// The integer overload of Random.Range excludes the upper bound, so this delay is
				// 1 or 2 seconds, and Rot_temp below is 0 or 1.
				RD_on_timer2 = Random.Range (1, 3);
				Rot_temp = Random.Range (0, 2);
				Firing = false;
				Speed_RD = false;
				Rot_temp_on = false;
				RD_on = false;
				Dead = false;

				Apc_on = false;
				Apc_Say_on = false;
				Apc_No = false;

				NpcSay_on = false;

				BeHitSay_on = false;
				BeHitSay_timer = 0f;
		}

		// Update is called once per frame
		void Update ()
		{
				//NPC对话NCP01 开场对话 0阶段
				if (!UI_fire.UI_open && Game.OutDian_Num == 15) {
						// Once set, it stays true for this instance and stops the proximity
						// dialogue in FixedUpdate from starting.
						Apc_Say_on = true;
				}
		}

		void LateUpdate ()
		{

				if (UI_fire.UI_open) {
						// Silences the engine sound while the UI is open, since the rest of the
						// logic is paused then.
						Light.GetComponent<AudioSource> ().mute = true;
				}

				if (!UI_fire.UI_open) {

						if ((ReTurnCD += Time.deltaTime) >= 0.2f) {
								ReTurnCD = 0f;
								// Planar distance in x and y only; z is ignored.
								toPlayer_V3 = Mathf.Sqrt ((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + 
										(Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
								toNpc_V3 = Mathf.Sqrt ((Tag_v3.x - transform.position.x) * (Tag_v3.x - transform.position.x) + (Tag_v3.y - transform.position.y) * (Tag_v3.y - transform.position.y));

								Hp = Mathf.Clamp (Hp, 0, Hp_max);
								// Uses the Def_all_temp left by earlier frames, so a defence
								// debuff reaches Def_all only at the next refresh.
								Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
						}

						//移动玩家目的
						if (toPlayer_V3 <= 30) {
								// Follow mode has a 30 unit radius; beyond it, FixedUpdate heads
								// back to Start_v3.
								Apc_on = true;
						}
						if (toPlayer_V3 > 30) {
								Apc_on = false;
						}

						if (!Dead) {


								// A locked target is used only when both its name and its position
								// are set; otherwise the nearest NPC position is taken, which may
								// itself be Game.Null_V3.
								if (Game.TagLock_NpcName != string.Empty && Game.TagLock_NpcV3 != Game.Null_V3) {
										Tag_v3 = Game.TagLock_NpcV3;
								} else {
										Tag_v3 = Game.Near_NpcV3;
								}

								// Reversing starts only after continuous contact for RD_on_timer2
								// seconds. OnTriggerExit2D resets the timer, and a new 1 or 2 s
								// delay is drawn each time.
								if (RD_on) {
										if ((RD_on_timer += Time.deltaTime) >= RD_on_timer2) {
												RD_on_timer = 0f;
												Speed_RD = true;
												RD_on = false;
												RD_on_timer2 = Random.Range (1, 3);
										}
								}
								if (!Speed_RD) {
										Speed = (float)1.5;
								}



								// The reverse lasts 1 s of accumulated frame time; Speed then
								// returns to 1.5 on the next frame.
								if (Speed_RD) {
										Speed = -1;
										if ((RD_timer += Time.deltaTime) >= 1f) {
												RD_timer = 0f;
												Speed_RD = false;
										}
								}

								if (Game.InTown) {
										transform.position = Start_v3;
								}
								// Re-applied every frame while alive; the death block below swaps
								// these alphas once.
								Tank_di.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
								Tank_top.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
								Tank_dead_di.GetComponent<SpriteRenderer> ().color = new Color (0f, 0f, 0f, 0f);
								Tank_dead_top.GetComponent<SpriteRenderer> ().color = new Color (0f, 0f, 0f, 0f);



								//增益-bapc-加速
								if (Buff_spUp_on) {
										// Half-second window during which OnTriggerEnter2D refuses
										// another heal.
										if ((Buff_spUp_timer += Time.deltaTime) >= 0.5f) {
												Buff_spUp_timer = 0f;
												Buff_spUp_on = false;
										}
								}

								//烟雾
								if (InSmoke_on) {
										// OnTriggerStay2D keeps setting InSmoke_on, but this timer
										// still clears it after 1 s. Miss_min can then drop to 0
										// until the next stay call turns it back on.
										Miss_min = 40;
										if ((InSmoke_tiemr += Time.deltaTime) >= 1f) {
												InSmoke_tiemr = 0f;
												InSmoke_on = false;
												Miss_min = 0;
										}
								}

								//减益-减防
								if (Debuff_def_on) {
										// Halves defence for 5 s (250 to 125, integer division);
										// the refresh block turns this into a smaller Def_all.
										Def_all_temp = Def_all_value / 2;
										if ((Debuff_def_timer += Time.deltaTime) >= 5f) {
												Debuff_def_timer = 0f;
												Debuff_def_on = false;
										}
								}
								if (!Debuff_def_on) {
										Def_all_temp = Def_all_value;
								}


								//减益-自动-攻击
								if (Debuff_auto_on) {
										// While on, FixedUpdate stops turning the Paotai_rot
										// object, both when resetting and when aiming, though the
										// guns still fire.
										if ((Debuff_auto_timer += Time.deltaTime) >= 3f) {
												Debuff_auto_timer = 0f;
												Debuff_auto_on = false;
										}
								}
								//减益-移动
								if (Debuff_move_on) {
										// While on, the unit neither turns nor moves in any
										// branch, but it can still aim and fire.
										if ((Debuff_move_timer += Time.deltaTime) >= 5f) {
												Debuff_move_timer = 0f;
												Debuff_move_on = false;
										}
								}
								//减益-腐蚀
								if (Debuff_corrosion_on) {
										if ((Debuff_corrosion_timer += Time.deltaTime) >= 5f) {
												Debuff_corrosion_timer = 0f;
												Debuff_corrosion_on = false;
										}
										if ((Debuff_corrosion_HitCd += Time.deltaTime) >= 1f) {
												Debuff_corrosion_HitCd = 0f;
												// Integer division: 2000 / 60 gives 33 per second,
												// about 165 over the 5 s duration.
												Debuff_corrosion_temp = (int)(Hp_max / 60);
												Hp -= Debuff_corrosion_temp;
												UI_fire.Tip (UI_fire.Color_Purple, "-" + Debuff_corrosion_temp, transform.position, 0);
										}
								}

								//对话
								if (BeHitSay_on) {
										// Limits the friendly-fire complaint to once every 2 s.
										if ((BeHitSay_timer += Time.deltaTime) >= 2f) {
												BeHitSay_timer = 0f;
												BeHitSay_on = false;
										}
								}

						}
						//死亡
						if (Hp <= 0 && !Dead) {
								Tank_di.GetComponent<SpriteRenderer> ().color = new Color (0f, 0f, 0f, 0f);
								Tank_top.GetComponent<SpriteRenderer> ().color = new Color (0f, 0f, 0f, 0f);
								Tank_dead_di.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
								Tank_dead_top.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
								Instantiate (Effect_dead, transform.position, Effect_dead.transform.rotation);
								ShakeCamera.Zhendong = true;
								UI_fire.Tip (UI_fire.Color_White, Name + "：撤退！", transform.position, 1);
								Dead = true;
								Light.GetComponent<AudioSource> ().mute = true;
								Light.GetComponent<Animator> ().Play ("Dead_light");
								Destroy (gameObject, 5f);
						}

				}


		}

		void FixedUpdate ()
		{
				// Time.deltaTime inside FixedUpdate returns the fixed step, so the same timers and
				// speeds apply here.
				if (!UI_fire.UI_open) {

						//移动连续部分
						if (!Dead && !Apc_on || !Dead && Apc_No) {
								Light.GetComponent<AudioSource> ().mute = true;
								//移动
								if (transform.position.x > Start_v3.x + 1 || transform.position.y > Start_v3.y + 1 || 
										transform.position.x < Start_v3.x - 1 || transform.position.y < Start_v3.y - 1) {
										// Atan gives the angle of the offset in degrees, and
										// adding or subtracting 90 by the sign of dx turns it into
										// a z rotation whose local up axis points at the
										// destination. For example, home 10 units to the right
										// gives -90.
										Tank_rot_z_temp = 360 / (2 * 3.1415926f) * Mathf.Atan ((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
										if (transform.position.x - Start_v3.x < 0) {
												Tank_rot_z_temp = Tank_rot_z_temp - 90;
										} else {
												Tank_rot_z_temp = Tank_rot_z_temp + 90;
										}
										if (!Speed_RD) {
												Tank_rot_z = Tank_rot_z_temp;
										}
										if (Speed_RD) {
												switch (Rot_temp) {
												case 0:
														Tank_rot_z = Tank_rot_z_temp + 30;
														break;
												case 1:
														Tank_rot_z = Tank_rot_z_temp - 30;
														break;
												}
										}
										if (!Debuff_move_on) {
												transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
												//开始移动
												transform.Translate (Vector3.up * Time.deltaTime * Speed);
												//移动轨迹
												if ((Track_timer += Time.deltaTime) >= 0.17f) {
														Track_timer = 0f;
														Instantiate (Effect_track, transform.position, transform.rotation);
												}
										}
								}

								//炮台自动复原
								if (!Debuff_auto_on) {
										// The Paotai_rot object eases toward the hull heading at
										// 60 degrees per second.
										Paotai_rot.transform.rotation = Quaternion.Euler (0, 0, Mathf.MoveTowardsAngle (Paotai_rot.transform.eulerAngles.z, Tank_rot_z, 60 * Time.deltaTime));
								}
						}

						//移动1单次部分
						if (!Dead && Apc_on && !Apc_No) {


								//丰盈者开场2 引战（可跳过）NCP02
								//提示对话
								if (!NpcSay_on && !Apc_Say_on && toPlayer_V3 <= 10) {
										NpcSay_on = true;
										UI_NpcSay.NpcSay_on = true;
										UI_NpcSay.NpcSay_Num = 9001;

										if (toPlayer_V3 >= 2f) {
												MainCamera.LookAtTag (transform.position);
										}
								}

								//没ok距离远
								if (!Game.IsFire || toNpc_V3 > See_Num) {
										Light.GetComponent<AudioSource> ().mute = true;
										//移动
										if (transform.position.x > Game.Player_V3.x + 1 || transform.position.y > Game.Player_V3.y + 1 || 
												transform.position.x < Game.Player_V3.x - 1 || transform.position.y < Game.Player_V3.y - 1) {
												Tank_rot_z_temp = 360 / (2 * 3.1415926f) * Mathf.Atan ((transform.position.y - Game.Player_V3.y) / (transform.position.x - Game.Player_V3.x));
												if (transform.position.x - Game.Player_V3.x < 0) {
														Tank_rot_z_temp = Tank_rot_z_temp - 90;
												} else {
														Tank_rot_z_temp = Tank_rot_z_temp + 90;
												}
												if (!Speed_RD) {
														Tank_rot_z = Tank_rot_z_temp;
												}
												if (Speed_RD) {
														switch (Rot_temp) {
														case 0:
																Tank_rot_z = Tank_rot_z_temp + 30;
																break;
														case 1:
																Tank_rot_z = Tank_rot_z_temp - 30;
																break;
														}
												}
												if (!Debuff_move_on) {
														transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
														//开始移动
														transform.Translate (Vector3.up * Time.deltaTime * Speed);
														//移动轨迹
														if ((Track_timer += Time.deltaTime) >= 0.17f) {
																Track_timer = 0f;
																Instantiate (Effect_track, transform.position, transform.rotation);
														}
												}
										}

										//炮台自动复原
										if (!Debuff_auto_on) {
												Paotai_rot.transform.rotation = Quaternion.Euler (0, 0, Mathf.MoveTowardsAngle (Paotai_rot.transform.eulerAngles.z, Tank_rot_z, 60 * Time.deltaTime));
										}

								}
								//找到Npc并开火
								if (Game.IsFire && toNpc_V3 <= See_Num) {
										// The engine sound is audible only in this fighting
										// branch; every other branch mutes it.
										Light.GetComponent<AudioSource> ().mute = false;
										//计算
										if (Tag_v3 != Game.Null_V3) {
												//计算角度始终朝向目标
												if (Tag_v3 != Game.Zero_V3) {
														Tank_rot_z_temp = 360 / (2 * 3.1415926f) * Mathf.Atan ((transform.position.y - Tag_v3.y) / (transform.position.x - Tag_v3.x));
														if (transform.position.x - Tag_v3.x < 0) {
																Tank_rot_z_temp = Tank_rot_z_temp - 90;
														} else {
																Tank_rot_z_temp = Tank_rot_z_temp + 90;
														}
												}
												//按照和目标的距离改变角度
												if (!Speed_RD) {
														// Distance bands with See_Num 16: above 8, it drives
														// straight at the target. Above 5 and up to 8, it
														// steers 60 degrees off and fires; at 5 or less, it
														// steers 90 degrees off, circling while firing.
														if (toNpc_V3 > See_Num / 2) {
																Tank_rot_z = Tank_rot_z_temp;
														}
														if (toNpc_V3 <= See_Num / 2 && toNpc_V3 > See_Num / 3) {
																switch (Rot_temp) {
																case 0:
																		Tank_rot_z = Tank_rot_z_temp + 60f;
																		break;
																case 1:
																		Tank_rot_z = Tank_rot_z_temp - 60f;
																		break;
																}
																Firing = true;
														}
														if (toNpc_V3 <= See_Num / 3) {
																switch (Rot_temp) {
																case 0:
																		Tank_rot_z = Tank_rot_z_temp + 90f;
																		break;
																case 1:
																		Tank_rot_z = Tank_rot_z_temp - 90f;
																		break;
																}
																Firing = true;
														}
												}
												//自动改向
												if (Speed_RD) {
														switch (Rot_temp) {
														case 0:
																Tank_rot_z = Tank_rot_z_temp + 30;
																break;
														case 1:
																Tank_rot_z = Tank_rot_z_temp - 30;
																break;
														}
														Firing = false;
												}

												//改向位移
												if (!Debuff_move_on) {
														//改向
														transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
														//开始移动
														transform.Translate (Vector3.up * Time.deltaTime * Speed);
														//移动轨迹
														if ((Track_timer += Time.deltaTime) >= 0.17f) {
																Track_timer = 0f;
																Instantiate (Effect_track, transform.position, transform.rotation);
														}
												}

												//炮台改向
												Paotai_rot_z = 360 / (2 * 3.1415926f) * Mathf.Atan ((transform.position.y - Tag_v3.y) / (transform.position.x - Tag_v3.x));
												if (transform.position.x - Tag_v3.x < 0) {
														Paotai_rot_z = Paotai_rot_z - 90;
												} else {
														Paotai_rot_z = Paotai_rot_z + 90;
												}
												if (!Debuff_auto_on) {
														Paotai_rot.transform.rotation = Quaternion.Euler (0, 0, Mathf.MoveTowardsAngle (Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 60 * Time.deltaTime));
												}

												//攻击
												if ((Hit_cd1 += Time.deltaTime) >= 0.2f && Firing && toNpc_V3 < See_Num) {
														Instantiate (Bullet, Hitdian_1.transform.position, Hitdian_1.transform.rotation);
														fire1_an.Play ("fire");
														Hit_cd1 = 0f;
												}
												if ((Hit_cd2 += Time.deltaTime) >= 0.2f && Firing && toNpc_V3 < See_Num) {
														Instantiate (Bullet, Hitdian_2.transform.position, Hitdian_2.transform.rotation);
														fire2_an.Play ("fire");
														Hit_cd2 = 0f;
												}	
										}

								}

						}
				}

		}

		/// <summary>
		/// Several tag checks can match the same collider in one call. The Rot_temp flip near the
		/// end runs on any contact while alive.
		/// </summary>
		void OnTriggerEnter2D (Collider2D other)//碰撞触发
		{
				if (!Dead) {
						//Hp
						if (other.CompareTag ("Player_Zhupao_Hit") || 
								other.CompareTag ("Player_Fupao_Hit") || 
								other.CompareTag ("Player_Se_Hit")) {
								if (!BeHitSay_on) {
										BeHitSay_on = true;
										UI_fire.Tip (UI_fire.Color_White, Name + "：别开火！我是友军！", transform.position, 0);
								}

								UI_fire.Npc_Hp_on_retrun = true;
								UI_fire.Npc_Name = Name;
								UI_fire.Npc_Hp_bar_Hp = Hp;
								UI_fire.Npc_Hp_bar_HpMax = Hp_max;
						}

						//减益-效果
						if (other.CompareTag ("Player_debuff_def")) {
								UI_fire.Tip (UI_fire.Color_Red, "破甲", transform.position, 0);
								Debuff_def_on = true;
								Debuff_def_timer = 0;
						}
						if (other.CompareTag ("Player_debuff_auto")) {
								UI_fire.Tip (UI_fire.Color_Red, "零件损坏", transform.position, 0);
								Debuff_auto_on = true;
								Debuff_auto_timer = 0;
						}
						if (other.CompareTag ("Player_debuff_move")) {
								UI_fire.Tip (UI_fire.Color_Red, "引擎损坏", transform.position, 0);
								Debuff_move_on = true;
								Debuff_move_timer = 0;
						}

						//回避
						if (other.CompareTag ("Scene") || other.CompareTag ("Npc") || other.CompareTag ("Player") || other.CompareTag ("Apc")) {
								// Starts the contact timer that leads to a reverse in LateUpdate.
								RD_on = true;
						}


						//受击-npc-命中值
						if (other.CompareTag ("Npc_Zhupao_Hit") || 
								other.CompareTag ("Npc_Fupao_Hit") || 
								other.CompareTag ("Npc_Se_Hit")) {
								// Roll of 0 to 100 inclusive; in smoke, with Miss_min 40, 61 of
								// the 101 values hit.
								Miss_temp = Random.Range (0, 101);
								if (Miss_temp >= Miss_min) {
										Behit_crit = Random.Range (0, 101);
										// Rolls above 30 deal normal damage, and 0 to 30 (31 of
										// 101) deal 1.5 times as much; both are reduced by Def_all
										// and never fall below 1. For example, Npc_Atk 100 with
										// Def_all 0.25 gives 75, or 112 on a crit.
										if (Behit_crit > 30) {
												Behit_atk = Mathf.Clamp ((int)(Game.Npc_Atk * (1 - Def_all)), 1, 99999999);
												Hp -= Behit_atk;
												UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
										}
										if (Behit_crit <= 30) {
												Behit_atk = Mathf.Clamp ((int)((Game.Npc_Atk * 1.5) * (1 - Def_all)), 1, 99999999);
												Hp -= Behit_atk;
												UI_fire.Tip (UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
										}										
										Behit_di.Play ("Behit_di");
										Behit_top.Play ("Behit_top");
										if (other.CompareTag ("Npc_Zhupao_Hit") || other.CompareTag ("Npc_Se_Hit")) {
												UI_fire.Tip (UI_fire.Color_White, Name + "：被击中！", transform.position, 0);
										}
								} else {
										UI_fire.Tip (UI_fire.Color_White, "Miss", transform.position, 0);
								}
						}

						//减益-效果
						if (other.CompareTag ("Npc_debuff_def")) {
								// Enemy debuffs also respect the smoke miss roll, unlike the
								// player debuffs above.
								Miss_temp = Random.Range (0, 101);
								if (Miss_temp >= Miss_min) {
										UI_fire.Tip (UI_fire.Color_Red, "破甲", transform.position, 0);
										Debuff_def_on = true;
										Debuff_def_timer = 0;
								}
						}
						if (other.CompareTag ("Npc_debuff_auto")) {
								Miss_temp = Random.Range (0, 101);
								if (Miss_temp >= Miss_min) {
										UI_fire.Tip (UI_fire.Color_Red, "零件损坏", transform.position, 0);
										Debuff_auto_on = true;
										Debuff_auto_timer = 0;
								}
						}
						if (other.CompareTag ("Npc_debuff_move")) {
								Miss_temp = Random.Range (0, 101);
								if (Miss_temp >= Miss_min) {
										UI_fire.Tip (UI_fire.Color_Red, "引擎损坏", transform.position, 0);
										Debuff_move_on = true;
										Debuff_move_timer = 0;
								}
						}
						if (other.CompareTag ("Npc_debuff_corrosion")) {
								Miss_temp = Random.Range (0, 101);
								if (Miss_temp >= Miss_min) {
										UI_fire.Tip (UI_fire.Color_Red, "腐蚀", transform.position, 0);
										Debuff_corrosion_on = true;
										Debuff_corrosion_timer = 0;
								}
						}

						//多方向转动追击
						if (!Rot_temp_on && Rot_temp == 0) {
								Rot_temp_on = true;
								Rot_temp = 1;
						}
						if (!Rot_temp_on && Rot_temp == 1) {
								Rot_temp_on = true;
								Rot_temp = 0;
						}

						//增益-Apc-恢复
						if (other.CompareTag ("Apc_buff_spup") && !Buff_spUp_on) {
								Buff_spUp_on = true;
								Hp = Mathf.Clamp (Hp + (Game.Apc_buff_spup * 3), 0, Hp_max);
								UI_fire.Tip (UI_fire.Color_Green, "装甲恢复：" + (Game.Apc_buff_spup * 3), transform.position, 0);
						}
				}
		}

		/// <summary>
		/// Ending any such contact cancels a pending reverse and rearms the Rot_temp flip, but it
		/// does not stop a reverse already under way.
		/// </summary>
		void OnTriggerExit2D (Collider2D other)//碰撞离开
		{
				if (other.CompareTag ("Scene") || other.CompareTag ("Npc") || other.CompareTag ("Player") || other.CompareTag ("Apc")) {
						RD_on = false;
						RD_on_timer = 0;
						Rot_temp_on = false;
				}
		}

		void OnTriggerStay2D (Collider2D other)
		{

				// Called every physics step while overlapping, so smoke keeps renewing the 1 s
				// InSmoke window.
				if (other.CompareTag ("inSmoke")) {
						InSmoke_on = true;
				}
		}

		void OnMouseDown ()
		{
				//打开UI
				if (!UI_fire.UI_open) {
						// Outside combat, and with no dialogue showing, a click opens dialogue
						// 9001 and clears Apc_No so the unit follows again; during combat it only
						// shows a warning.
						if (!Game.Pet_UseSee_on) {
								if (!Game.IsFire && !UI_NpcSay.NpcSay_on) {
										UI_NpcSay.NpcSay_on = true;
										UI_NpcSay.NpcSay_Num = 9001;
										Apc_No = false;
								}

								if (Game.IsFire) {
										//战斗，不要分心！
										UI_fire.Tip (UI_fire.Color_White, "战斗中，不要分心", Game.Player_V3, 1);
								}
						} else {
								// While Game.Pet_UseSee_on, the click shows reaction tips at this
								// unit and at the pet instead of dialogue.
								UI_fire.Tip (UI_fire.Color_White, "？", transform.position, 1);
								UI_fire.Tip (UI_fire.Color_White, "汪！", Game_Pet.Pet_v3, 1);
								UI_fire.Say_Dog1_on = true;
						}
						if (toPlayer_V3 >= 2f) {
								MainCamera.LookAtTag (transform.position);
						}
				}

		}
}
