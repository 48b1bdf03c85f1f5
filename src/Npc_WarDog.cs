/*
 * Drives one hostile unit. LateUpdate measures its distance to the player and to its spawn point,
 * decides whether it is engaged, runs the hit, fire and debuff timers, and handles death.
 * FixedUpdate uses those decisions to walk home, or to chase, aim and shoot. The trigger callbacks
 * apply incoming damage, debuffs and heals, and start contact attacks. State is shared through
 * static fields on Game, UI_fire, UI_NpcSay, MainCamera and Player, including a single "nearest
 * NPC" slot. Both update methods do nothing while UI_fire.UI_open is true.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Npc_WarDog : MonoBehaviour {

	/// <summary>
	/// Spawn position, captured in Start; the unit returns here, or is snapped back here, when it
	/// disengages or the player is in town.
	/// </summary>
	private Vector3 Start_v3;
	private Vector3 Start_Rotv3;
	private float RotV3_z_temp;
	private float toStart_V3;
	private float toStart_V3_max;
	/// <summary>
	/// Seeing is the engage decision that FixedUpdate acts on. Seeing_on latches it so it cannot
	/// flip again until Seeing_timer reaches 3 seconds.
	/// </summary>
	private bool Seeing;
	private float Seeing_timer;
	private bool Seeing_on;
	/// <summary>
	/// Aggro radius in world units, compared against toPlayer_V3.
	/// </summary>
	private int See_Num;
	private float toPlayer_V3;
	private float Tank_rot_z;

	public GameObject Paotai_rot;
	private float Paotai_rot_z;

	private float Speed;

	public Animator fire_an;
	private bool Firing;
	private float Firing_timer;
	public GameObject Hit_obj;
	public GameObject Hitdian_hit;
	public GameObject Hitdian;
	public GameObject Bullet;
	private float Hit_cd;

	private string Name;
	private int Hp;
	private int Hp_max;
	private int Def_all_value;
	private int Def_all_temp;
	/// <summary>
	/// Fraction of incoming damage blocked, derived each frame from Def_all_temp and Game.Game_Def.
	/// </summary>
	private float Def_all;
	public GameObject Effect_dead;
	private bool BeHitting;
	private float BeHitting_timer;
	public Animator Npc_an;
	public Animator Behit_top;
	private int Behit_crit;
	private int Behit_atk;
	/// <summary>
	/// Set by any damage hit; it forces the unit into the engaged branch even outside the sight
	/// range, and clears after 5 seconds of accumulated time.
	/// </summary>
	private bool BeHit_InOut;
	private float BeHit_InOut_timer;

	private bool Debuff_auto_on;
	private float Debuff_auto_timer;
	private bool Debuff_def_on;
	private float Debuff_def_timer;
	private bool Debuff_dizzy_on;
	private float Debuff_dizzy_timer;

	bool Out_on;
	private bool Dead;
	private float Dead_timer;
	private int Exp;
	private int Gold;
	private bool SeeOut = true;
	private float timer = 1;

	private bool NpcSay_on;

	/// <summary>
	/// Tag_Apc_ID picks the chase target: 1 to 3 follow the matching Apc position, and any other
	/// value follows the player.
	/// </summary>
	private int MyTag_npc_ID;
	private int Tag_Apc_ID;
	private Vector3 Tag_V3;
	private float Tag_Apc_ID_ReTurn_Timer;

	void Start () {
		Name = "荒野战狗";
		Hp_max = 3000;
		Hp = Hp_max;
		Def_all_value = 480;
		// Def_all_temp is still 0 here, so Def_all starts at 0 until LateUpdate recomputes it from
		// the live value.
		Def_all = (float)Def_all_temp/(float)(Game.Game_Def+Def_all_temp);
		Exp = 600;
		Gold = 350;

		See_Num = 15;
		Start_v3 = transform.position;
		// The integer range gives -100..99, so the value written into the quaternion's z component
		// lies between -1.0 and 0.99.
		RotV3_z_temp = Random.Range (-100, 100);
		Start_Rotv3 = new Vector3 (transform.rotation.x, transform.rotation.y, RotV3_z_temp/100);
		transform.rotation = new Quaternion (transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);

		SeeOut = true;
		Seeing = false;
		Seeing_on = false;

		Firing = false;

		BeHit_InOut = false;
		Out_on = false;
		Dead = false;

		// Takes the next value of the global counter so each unit gets a distinct "Npc_N" name,
		// which the Game slots and the lock-on use to identify it.
		Game.Tag_npc_ID++;
		MyTag_npc_ID = Game.Tag_npc_ID;
		gameObject.name = "Npc_" + MyTag_npc_ID;
		// Random start offset, so units do not all re-roll their targets at the same moment.
		Tag_Apc_ID_ReTurn_Timer = Random.Range (0, 10);
	}

	private void NpcView () {
		UI_fire.ViewNpcStateTip (Name, Hp, Hp_max, Debuff_def_on, false, Debuff_auto_on, Debuff_dizzy_on);
	}

	void LateUpdate () {
		if (UI_fire.UI_open == false) {
			if (Dead == false) {
				//判断看见玩家
				if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false){
					SeeOut = true;
					if ((timer += Time.deltaTime) >= 1) {
						timer = 0;
						toStart_V3_max = Game.Npc_toStartMax;
						toPlayer_V3 = Mathf.Sqrt ((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
						toStart_V3 = Mathf.Sqrt ((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
					}
				}
				if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true){
					SeeOut = false;
					toStart_V3_max = Game.Npc_toStartMax;

					toPlayer_V3 = Mathf.Sqrt ((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
					toStart_V3 = Mathf.Sqrt ((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));

					// Claims the shared nearest-NPC slot when closer than the current holder, or
					// keeps it updated when this unit already holds it.
					if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name) {
						Game.Near_NpcName = gameObject.name;
						Game.Near_ToNpc = toPlayer_V3;
						Game.Near_NpcV3 = transform.position;
					}
					if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name) {
						Game.ReTurnNpcV3 (gameObject.name);
					}

					Speed = 1.2f;

					// Engages when the player is within See_Num, or when it has just been hit, but
					// only while still inside the leash distance toStart_V3_max.
					if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false) || 
						(BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false)) {
						Seeing = true;
						Seeing_on = true;
					}
					// Disengages when out of range, past the leash, or when the player is dead,
					// unless a hit in the last few seconds keeps it engaged.
					if (toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead == true) {
						if (Seeing_on == false && BeHit_InOut == false) {
							Seeing = false;
							Seeing_on = true;
						}
					}

					if (BeHit_InOut == true) {
						if ((BeHit_InOut_timer += Time.deltaTime) >= 5) {
							BeHit_InOut_timer = 0;
							BeHit_InOut = false;
						}
					}

					if (Game.InTown == true) {
						transform.position = Start_v3;
						transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
					}

					if (Seeing_on == true) {
						if ((Seeing_timer += Time.deltaTime) >= 3) {
							Seeing_on = false;
							Seeing_timer = 0;
						}
					}
				}

				Hp = Mathf.Clamp (Hp, 0, Hp_max);
				// Worked example: if Game.Game_Def were 480, armor 480 gives 480/960 = 0.5
				// blocked. The armor-break debuff halves it to 240, giving 240/720 ≈ 0.33.
				Def_all = (float)Def_all_temp/(float)(Game.Game_Def+Def_all_temp);

				if (BeHitting == true) {
					if ((BeHitting_timer += Time.deltaTime) >= 0.1) {
						BeHitting_timer = 0;
						BeHitting = false;
					}
				}
				if (Firing == true) {
					if ((Firing_timer += Time.deltaTime) >= 0.2) {
						Firing_timer = 0;
						Firing = false;
					}
				}



				if (Debuff_def_on == true) {
					Def_all_temp = Def_all_value/2;
					if ((Debuff_def_timer += Time.deltaTime) >= 5) {
						Debuff_def_timer = 0;
						Debuff_def_on = false;
					}
				}
				if (Debuff_def_on == false) {
					Def_all_temp = Def_all_value;
				}

				if (Debuff_auto_on == true) {
					if ((Debuff_auto_timer += Time.deltaTime) >= 3) {
						Debuff_auto_timer = 0;
						Debuff_auto_on = false;
					}
				}

				// Stun replays the Dead animations every frame, and FixedUpdate skips all
				// movement, until 5 seconds pass.
				if (Debuff_dizzy_on == true) {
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


			// Sits outside the Dead check but is guarded by it, so rewards, the speech and
			// scheduled destruction happen only once. Changing the tag to "Scene" stops the object
			// from counting as an NPC.
			if (Hp <= 0 && Dead == false) {
				UI_NpcSay.NpcSay_on = true;
				UI_NpcSay.NpcSay_Num = 10004;
				Game.BulletTime_on = true;
				Game.ReTurnNpcV3 (gameObject.name);
				Instantiate (Effect_dead, transform.position, Effect_dead.transform.rotation);
				ShakeCamera.Zhendong = true;
				Game.SaveNpcDead ("WarDog", false);
				Game.GetCold (Gold);
				Game.ExpUp (Exp);
				gameObject.tag = "Scene";
				UI_fire.Tip (UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
				NpcView ();
				Dead = true;
				Npc_an.Play ("Dead");
				Behit_top.Play ("Dead_top");
				Destroy (gameObject, Game.Npc_DestroyTimer);
			}
		}
	}

	void FixedUpdate () {
		if (UI_fire.UI_open == false) {
			if (Dead == false && UI_NpcSay.NpcSay_on == false) {
				if (SeeOut == false) {
					if (Debuff_dizzy_on == false) {
						// Disengaged and more than 30 units from the player: teleports home
						// instead of walking. Out_on makes ReTurnNpcV3 run once per disengagement.
						if (Seeing == false && toPlayer_V3 > 30) {
							transform.position = Start_v3;
							transform.rotation = new Quaternion (Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
							if (Out_on == false) {
								Out_on = true;
								Game.ReTurnNpcV3 (gameObject.name);
							}
						}
						if (Seeing == false && toPlayer_V3 <= 30 ||  Game.Dead == true) {
							if (Out_on == false) {
								Out_on = true;
								Game.ReTurnNpcV3 (gameObject.name);
							}
							// Within a 0.1-unit box around the spawn point, the unit counts as
							// home and idles.
							if (transform.position.x <= Start_v3.x + 0.1 && transform.position.y <= Start_v3.y + 0.1
								&& transform.position.x >= Start_v3.x - 0.1 && transform.position.y >= Start_v3.y - 0.1) {
								Npc_an.Play ("Wait");
							}
							if (transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1
								|| transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1) {
								//面向出生点
								Tank_rot_z = 57.29578f * Mathf.Atan ((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
								if (transform.position.x - Start_v3.x < 0) {
										Tank_rot_z = Tank_rot_z - 90;
								} else {
										Tank_rot_z = Tank_rot_z + 90;
								}
								transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
								//前进（回出生点）
								if (BeHitting == false) {
										Npc_an.Play ("Run");
								}
								// Moves along local up at Speed (1.2) units per second.
								transform.Translate (Vector3.up * Time.deltaTime * Speed);
							}
						}
						if (Seeing == true && Game.Dead == false) {
							Out_on = false;
							// A slot is skipped when its Apc position equals Game.Null_V3, in the
							// order 1→2→3→0 (player). On that frame Tag_V3 keeps its previous
							// value.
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
							// Every 20 seconds it picks a random target 0..3. Restarting the timer
							// at 0..9 puts the next switch 11 to 20 seconds later.
							if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20) {
								Tag_Apc_ID_ReTurn_Timer = Random.Range (0, 10);
								Tag_Apc_ID = Random.Range (0, 4);
							}

							// Runs on the first engagement only: it starts speech 10003 and points
							// the main camera at this unit.
							if (NpcSay_on == false) {
								NpcSay_on = true;
								UI_NpcSay.NpcSay_on = true;
								UI_NpcSay.NpcSay_Num = 10003;
								MainCamera.Look_tag_on = true;
								MainCamera.Look_tag_timer = 0;
								MainCamera.Tag_v3 = transform.position;
							}

							Tank_rot_z = 57.29578f * Mathf.Atan ((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
							if (transform.position.x - Tag_V3.x < 0) {
								Tank_rot_z = Tank_rot_z - 90;
							} else {
								Tank_rot_z = Tank_rot_z + 90;
							}
							transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
							if (BeHitting == false) {
								Npc_an.Play ("Run");
							}
							transform.Translate (Vector3.up * Time.deltaTime * Speed);


							// The turret uses the same heading formula but turns at 120°/s,
							// compared with 300°/s for the body, and freezes while the auto debuff
							// is active.
							Paotai_rot_z = 57.29578f * Mathf.Atan ((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
							if (transform.position.x - Tag_V3.x < 0) {
								Paotai_rot_z = Paotai_rot_z - 90;
							} else {
								Paotai_rot_z = Paotai_rot_z + 90;
							}
							if (Debuff_auto_on == false) {
								Paotai_rot.transform.rotation = Quaternion.Euler (0, 0, Mathf.MoveTowardsAngle (Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 120 * Time.deltaTime));
							}

							// Fires one Bullet every 0.15 seconds of accumulated time while
							// engaged.
							if ((Hit_cd += Time.deltaTime) >= 0.15) {//间隔
								Instantiate (Bullet, Hitdian.transform.position, Hitdian.transform.rotation);
								fire_an.Play ("fire");
								Hit_cd = 0;
							}
						}
					}
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (Dead == false) {
			if (other.CompareTag ("Player_Zhupao_Hit") || other.CompareTag ("Player_Fupao_Hit") || other.CompareTag ("Player_Se_Hit")) {
				BeHit_InOut = true;
				// The roll is 0..100 inclusive, and a roll at or below Game.Crit is a crit.
				// Example: Atk 1000, Def_all 0.5, AtkDef 50 gives 550 normal or 1000·1.5·0.5+75 =
				// 825 on a crit. Damage is never below 1.
				Behit_crit = Random.Range (0, 101);
				if (Behit_crit > Game.Crit) {
					Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * (1.0f - Def_all) + Game.Player_AtkDef), 1, 99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
				}
				if (Behit_crit <= Game.Crit) {
					Behit_atk = Mathf.Clamp ((int)((Game.Player_Atk * 1.5) * (1.0f - Def_all) + (Game.Player_AtkDef * 1.5)), 1, 99999999);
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
				Behit_atk = Mathf.Clamp ((int)(Game.Apc_Atk * (1.0f - Def_all)), 1, 99999999);
				Hp = Hp - Behit_atk;
				UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
				Npc_an.Play ("BeHit");
				Behit_top.Play ("BeHit_top");
				BeHitting = true;
				NpcView ();
			}
			// Main-gun hits also get a bonus of half the player's attack, ignoring armor. The
			// chance is 1 in 20, or 1 in 10 while lock-on targeting is active.
			if (other.CompareTag ("Player_Zhupao_Hit")) {
				int Rom = 100;
				if (Player.Lock_Tag_UI_on == false) {
					Rom = Random.Range (0, 20);
				}
				if (Player.Lock_Tag_UI_on == true) {
					Rom = Random.Range (0, 10);
				}
				if (Rom == 0) {
					Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * 0.5f), 1, 99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip (UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
					UI_fire.Tip (UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
				}
				NpcView ();
			}
			if (other.CompareTag ("Player_debuff_def")) {
				UI_fire.Tip (UI_fire.Color_Red, "破甲", transform.position, 0);
				// Re-applying a debuff restarts its timer rather than stacking it.
				Debuff_def_on = true;
				Debuff_def_timer = 0;
				NpcView ();
			}
			if (other.CompareTag ("Player_debuff_auto")) {
				UI_fire.Tip (UI_fire.Color_Red, "零件损坏", transform.position, 0);
				Debuff_auto_on = true;
				Debuff_auto_timer = 0;
				NpcView ();
			}
			if (other.CompareTag ("Player_debuff_dizzy")) {
				UI_fire.Tip (UI_fire.Color_Red, "昏眩", transform.position, 0);
				Debuff_dizzy_on = true;
				Debuff_dizzy_timer = 0;
				NpcView ();
			}
			if (other.CompareTag ("Npc_buff_hpup")) {
				// Healing can exceed Hp_max here; LateUpdate clamps Hp back to 0..Hp_max.
				Hp = Hp + Game.Npc_buff_hpup;
				UI_fire.Tip (UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);
				Npc_an.Play ("BeHit");
				Behit_top.Play ("BeHit_top");
				BeHitting = true;
				NpcView ();
			}
		}
	}

	void OnTriggerExit2D(Collider2D other){
	}

	void OnTriggerStay2D(Collider2D other){
		if (Dead == false) {
			if (other.CompareTag ("Player") || other.CompareTag ("Apc")) {
				// Contact attack: spawns Hit_obj at most once per 0.2-second Firing window, and
				// not during the 0.1-second hit stagger.
				if (Firing == false && BeHitting == false && Game.Dead == false) {
					Firing = true;
					Instantiate (Hit_obj, Hitdian_hit.transform.position, Hitdian_hit.transform.rotation);
				}
			}
		}
	}

	void OnMouseDown () {
		// A click selects this unit as the locked target only while lock-on mode is active.
		if (UI_fire.UI_open == false && Player.Lock_Tag_UI_on == true && Dead == false) {
			Game.TagLock_NpcName = gameObject.name;
		}
	}
}
