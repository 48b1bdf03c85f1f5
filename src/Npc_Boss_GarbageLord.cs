/*
 * Runs a two-handed boss fight in Unity 2D. LateUpdate handles proximity targeting, aggro, phase
 * strength, defense and the one-time death rewards. FixedUpdate runs a timed cycle of four attack
 * states, random ground strikes, target selection and movement. While either hand is alive, the
 * body stays pinned at its spawn point and ignores player and drone hits. Once both static hand
 * flags are set, the body becomes damageable and drives toward its target while spinning Paotai.
 * Boss status, nearest-target data, dialogue and camera focus are exchanged with the rest of the
 * game through static fields on Game, UI_fire, UI_NpcSay and MainCamera.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class Npc_Boss_GarbageLord : MonoBehaviour
{
	//===========================================================================

	public GameObject obj_hand_left;
	public GameObject obj_hand_right;
	/// <summary>
	/// Pose references copied onto the hands; rot_temp indexes them from 0 to 5, so each array
	/// needs at least six entries.
	/// </summary>
	public GameObject[] left_rot;
	public GameObject[] right_rot;
	int rot_temp;

	/// <summary>
	/// Hand visuals toggled per attack state; every access is null-checked, so any slot may be left
	/// unassigned.
	/// </summary>
	public GameObject obj_hand_left_state1;
	public GameObject obj_hand_left_state2;
	public GameObject obj_hand_left_state3;
	public GameObject obj_hand_left_state4;
	public GameObject obj_hand_left_state5;
	public GameObject obj_hand_left_state6;

	public GameObject obj_hand_right_state1;
	public GameObject obj_hand_right_state2;
	public GameObject obj_hand_right_state3;
	public GameObject obj_hand_right_state4;
	public GameObject obj_hand_right_state5;
	public GameObject obj_hand_right_state6;



	//===========================================================================


	Vector3 Start_v3;

	/// <summary>
	/// Seeing marks the boss as engaged, and Seeing_on locks that decision for 3 seconds before it
	/// can be re-evaluated.
	/// </summary>
	bool Seeing;
	float Seeing_timer;
	bool Seeing_on;
	int See_Num;
	/// <summary>
	/// Planar distance to the player, recomputed each LateUpdate and read by FixedUpdate for the
	/// disengage checks.
	/// </summary>
	float toPlayer_V3;
	float Rot_z;
	bool Rot_on;

	string Name;
	int Hp;
	int Hp_max;
	/// <summary>
	/// Def_all_value is base defense, Def_all_temp is that value after phase scaling and debuff,
	/// and Def_all = temp / (Game.Game_Def + temp) is the damage fraction removed; with temp 2000
	/// and Game_Def 2000 it is 0.5.
	/// </summary>
	int Def_all_value;
	int Def_all_temp;
	float Def_all;

	/// <summary>
	/// Static, so these are shared by every instance and survive this object; Start resets them so
	/// a new boss does not inherit a previous fight's hand state.
	/// </summary>
	public static bool Left_dead = false;
	public static bool Right_dead = false;

	public GameObject Paotai;

	/// <summary>
	/// Static hand health, clamped each frame by LateUpdate.
	/// </summary>
	public static int Hp_left;
	public static int Hp_max_left;

	public static int Hp_right;
	public static int Hp_max_right;

	int Behit_crit;
	int Behit_atk;
	/// <summary>
	/// Set on every damaging hit and cleared after 5 seconds; while set it forces engagement and
	/// blocks disengaging.
	/// </summary>
	bool BeHit_InOut;
	float BeHit_InOut_timer;
	int Debuff_temp;

	/// <summary>
	/// Armor-break debuff that halves defense for 5 seconds; a new proc restarts the timer.
	/// </summary>
	bool Debuff_def_on;
	float Debuff_def_timer;

	public GameObject Effect_dead;
	bool Dead;
	float Dead_timer;
	int Exp;
	int Gold;

	/// <summary>
	/// Makes each disengage path run its Boss_on reset and ReTurnNpcV3 call once, until engagement
	/// clears it again.
	/// </summary>
	bool Out_on;

	//===========================================================================

	int hitdian_temp;

	/// <summary>
	/// The four State_skill flags form a cycle in which FixedUpdate keeps exactly one set at a time
	/// while a hand lives.
	/// </summary>
	bool State_skill0_on;
	float Skill0_timer;
	float Skill0_cd;

	bool State_skill1_on;
	float Skill1_timer;
	float Skill1_cd;
	float Skill1_cd1;
	float Skill1_cd2;
	float Skill1_cd3;
	/// <summary>
	/// During skill 1, false while the hands are opening and firing, true once rot_temp has reached
	/// 5 and they start closing.
	/// </summary>
	bool Op_or_close_on;

	bool State_skill2_on;
	float Skill2_timer;
	float Skill2_cd;


	bool State_skill3_on;
	float Skill3_timer;
	float Skill3_cd;

	public GameObject Hitdian_left;
	public GameObject Hitdian_right;
	public GameObject Hitdian_left1;
	public GameObject Hitdian_right1;

	public GameObject Skill1_Bullet;
	public GameObject Skill3_Bullet;
	public GameObject Skill4_Bullet;
	public GameObject Chongji_obj;
	/// <summary>
	/// One-shot latches so each hand fires a single Skill3_Bullet per 1.3-second swing.
	/// </summary>
	bool Skill3_left_on, Skill3_right_on;

	float Skill4_cd;
	Vector3 Skill4_v3;
	int Skill4_v3_x, Skill4_v3_y;

	public GameObject[] Skill4_obj;
	/// <summary>
	/// Counts Skill4_obj spawns; once it passes 100, ground strikes still spawn their bullet and
	/// shockwave but no further Skill4_obj.
	/// </summary>
	int Skill4_max;

	bool Skill5_on;
	public GameObject Skill5_obj;
	public GameObject Skill_fire_obj;

	/// <summary>
	/// Phase multiplier of 1, 1.8 or 2.6 chosen from remaining Hp; it shortens skill timers and
	/// raises defense, turn speed and movement speed.
	/// </summary>
	float Boss_power;
	/// <summary>
	/// Ensures the intro dialogue and camera focus fire only once per instance.
	/// </summary>
	bool NpcSay_on;

    public GameObject door_obj;
    public GameObject door_close;

    //===========================================================================

    int MyTag_npc_ID;

    /// <summary>
    /// Target slot: 1 to 3 follow Game.Apc1_V3 to Apc3_V3, and any other value follows the player.
    /// </summary>
    int Tag_Apc_ID;
    Vector3 Tag_V3;
	/// <summary>
	/// Counts toward the 20-second re-roll of Tag_Apc_ID.
	/// </summary>
	float Tag_Apc_ID_ReTurn_Timer;

	/// <summary>
	/// Sets fixed stats, resets the shared hand flags, pins the body in place and registers a
	/// unique object name used for targeting.
	/// </summary>
	void Start ()
	{
		Name = "废墟领主";

		Hp_max = 20000;
		Hp = Hp_max;

		Def_all_value = 2000;
		Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

		Hp_max_left = 12000;
		Hp_left = Hp_max_left;

		Hp_max_right = 12000;
		Hp_right = Hp_max_right;

		Exp = 30000;
		Gold = 5000;

		// A range this large makes the distance check in LateUpdate pass at practically any
		// distance, so aggro is effectively always available.
		See_Num = 99999;
		Start_v3 = this.transform.position;
		// Starting as if just hit forces engagement on the first frame and holds it for 5 seconds.
		BeHit_InOut = true;

		State_skill0_on = true;

		Skill5_on = false;
		Skill5_obj.SetActive( false );

		// Huge drag plus kinematic keep the body fixed while the hands fight; FixedUpdate switches
		// to drag 1 and dynamic once both hands are dead.
		GetComponent<Rigidbody2D>().drag = 100000;
		GetComponent<Rigidbody2D>().isKinematic = true;

        door_obj.SetActive(false);
        door_close.SetActive(true);

        //===========================================================================

        Seeing = false;
		Seeing_on = false;
		Out_on = false;

		Dead = false;
		NpcSay_on = false;

		Left_dead = false;
		Right_dead = false;

		State_skill1_on = false;
		Op_or_close_on = false;
		State_skill2_on = false;
		State_skill3_on = false;
		Skill3_left_on = false;
		Skill3_right_on = false;

		//===========================================================================

			Game.Tag_npc_ID = Game.Tag_npc_ID + 1;
			MyTag_npc_ID = Game.Tag_npc_ID;
			gameObject.name = "Npc_" + MyTag_npc_ID;

			// Integer Range gives 0 to 9, so the first target re-roll happens after 11 to 20
			// seconds.
			Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range (0, 10);
	}

	void NpcView ()
	{
		// Pushes name, health and the armor-break flag to the shared NPC status tip.
		UI_fire.ViewNpcStateTip (Name, Hp, Hp_max, Debuff_def_on, false ,false, false);
	}

	void LateUpdate ()
	{
		// All per-frame logic, including the death check, is suspended while the UI is open.
		if (!UI_fire.UI_open) {


            // This class sets the timer to 3600 on death, so while it is positive a live instance
            // removes itself and leaves the door open.
            if (Game.Boss_GarbageLord_Timer > 0 && !Dead) {
                Destroy(this.gameObject);
                door_obj.SetActive(true);
                door_close.SetActive(false);
            }

            //===========================================================================

            if (!Dead) {

				// Euclidean distance on x and y only; z is ignored.
				toPlayer_V3 = Mathf.Sqrt ((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));

				// Only the damageable body (both hands dead) can claim the shared nearest-target
				// slot, and only when it is at least as close as the current holder or already
				// holds it.
				if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name) {
					if (Left_dead && Right_dead) {
						Game.Near_NpcName = gameObject.name;
						Game.Near_ToNpc = toPlayer_V3;
						Game.Near_NpcV3 = this.transform.position;
					}
				}

				// Releases the slot when the boss is farther than the recorded nearest or a hand
				// is still alive.
				if (toPlayer_V3 > Game.Near_ToNpc || !Left_dead || !Right_dead) {
					if (Game.Near_NpcName == gameObject.name) {
						Game.ReTurnNpcV3 (gameObject.name);
					}
				}

				//===========================================================================


				if (toPlayer_V3 <= See_Num && Seeing_on == false || BeHit_InOut == true && Seeing_on == false) {
					Seeing = true;
					Seeing_on = true;
				}

				// Disengages only when not locked and not recently hit; setting Seeing_on then
				// locks the disengaged state for 3 seconds.
				if (toPlayer_V3 > See_Num || Game.Dead == true) {
					if (Seeing_on == false && BeHit_InOut == false) {
						Seeing = false;
						Seeing_on = true;
					}
				}

				//===========================================================================

				if (BeHit_InOut == true) {
					BeHit_InOut_timer = BeHit_InOut_timer + Time.deltaTime;
					if (BeHit_InOut_timer >= 5) {
						BeHit_InOut_timer = 0;
						BeHit_InOut = false;
					}
				}

				if (Seeing_on == true) {
					Seeing_timer = Seeing_timer + Time.deltaTime;
					if (Seeing_timer >= 3 ) {
						Seeing_on = false;
						Seeing_timer = 0;
					}
				}

				//===========================================================================

				Hp = Mathf.Clamp (Hp, 0, Hp_max);

				Hp_left = Mathf.Clamp (Hp_left, 0, Hp_max_left);

				Hp_right = Mathf.Clamp (Hp_right, 0, Hp_max_right);

				Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);


				//===========================================================================

				if (Hp >= Hp_max / 2) {
					Boss_power = 1;
				}

				if (Hp < Hp_max / 2 && Hp >= Hp_max / 3) {
					Boss_power = 1.8f;
				}

				if (Hp < Hp_max / 3) {
					Boss_power = 2.6f;
				}

				//===========================================================================

				if (Debuff_def_on == true) {
					// Integer division runs first: 2000 / 2 = 1000, so at power 1.8 the debuffed
					// defense is 1800, against 3600 without the debuff.
					Def_all_temp = (int)(Def_all_value / 2 * Boss_power);
					Debuff_def_timer = Debuff_def_timer + Time.deltaTime;
					if (Debuff_def_timer >= 5) {
						Debuff_def_timer = 0;
						Debuff_def_on = false;
					}
				}

				if (Debuff_def_on == false) {
					Def_all_temp = (int)(Def_all_value * Boss_power);
				}

				//===========================================================================

				if (Skill5_on == true && !UI_fire.UI_open) {
					Skill5_obj.SetActive (true);
					if (Left_dead && Right_dead) {
						Skill_fire_obj.SetActive (true);
					}
				}

				// Runs after the show step, so an open UI or death always hides both objects.
				if (Skill5_on == false || UI_fire.UI_open || Dead) {
					Skill5_obj.SetActive (false);
					Skill_fire_obj.SetActive (false);
				}

				//===========================================================================


				if (Left_dead) {
					if (obj_hand_left_state1 != null) {
						obj_hand_left_state1.SetActive (false);
					}

					if (obj_hand_left_state2 != null) {
						obj_hand_left_state2.SetActive (false);
					}

					if (obj_hand_left_state3 != null) {
						obj_hand_left_state3.SetActive (false);
					}

					if (obj_hand_left_state4 != null) {
						obj_hand_left_state4.SetActive (false);
					}

					if (obj_hand_left_state5 != null) {
						obj_hand_left_state5.SetActive (false);
					}

					if (obj_hand_left_state6 != null) {
						obj_hand_left_state6.SetActive (false);
					}

				}

				//===========================================================================


				if (Right_dead) {
					if (obj_hand_right_state1 != null) {
						obj_hand_right_state1.SetActive (false);
					}

					if (obj_hand_right_state2 != null) {
						obj_hand_right_state2.SetActive (false);
					}

					if (obj_hand_right_state3 != null) {
						obj_hand_right_state3.SetActive (false);
					}

					if (obj_hand_right_state4 != null) {
						obj_hand_right_state4.SetActive (false);
					}

					if (obj_hand_right_state5 != null) {
						obj_hand_right_state5.SetActive (false);
					}

					if (obj_hand_right_state6 != null) {
						obj_hand_right_state6.SetActive (false);
					}

				}

			}


			//===========================================================================

			if (Hp <= 0 && Dead == false) {

				Game.Boss_on = false;

				// Starts the cooldown that makes later instances remove themselves on spawn.
				Game.Boss_GarbageLord_Timer = 3600 * 1;

				UI_fire.Say_Defeat_on = true;

				Game.BulletTime_on = true;

				//发掘第一个BOSS的击杀状态。

				PlayerPrefs.SetInt ("Boss_GarbageLord_Kill", 1);

				Game.Boss_GarbageLord_Kill = 1;

				Player_Power.GetWeapon (4, 2);

				//最新时间
				PlayerPrefs.SetFloat ("Boss_GarbageLord_KillTimerNow", Game.Boss_KillTimer);

				// The best time is replaced when none exists yet (stored as 0) or when the new
				// time is equal or faster.
				if (PlayerPrefs.GetFloat ("Boss_GarbageLord_KillTimerBest", 0) >= Game.Boss_KillTimer || PlayerPrefs.GetFloat ("Boss_GarbageLord_KillTimerBest", 0) == 0) {
					PlayerPrefs.SetFloat ("Boss_GarbageLord_KillTimerBest", Game.Boss_KillTimer);
				}

				Game.Boss_KillTimer = 0;

				//==================================================

				Game.ReTurnNpcV3 (gameObject.name);

				Instantiate (Effect_dead, this.transform.position, Effect_dead.transform.rotation);
				ShakeCamera.Zhendong = true;

				Game.GetCold (Gold);
				Game.SaveNpcDead ("Boss_GarbageLord", true);

				Game.ExpUp (Exp);

				gameObject.tag = "Scene";

				UI_fire.Tip (UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, this.transform.position, 1);

                door_obj.SetActive(true);
                door_close.SetActive(false);

                // Drop roll over 0 to 19. Cases 0 to 3 each give one item at 5%. The other 80%
                // re-rolls 0 to 4: 0, 1 and 2 each give an armored bag (16% overall each), and 3
                // or 4 give nothing (32% overall).
                int skill_temp = UnityEngine.Random.Range (0, 20);

				switch (skill_temp) {

				case 0:
					Game_Items.Get_Items ("Items_BurningCircuitBoard", 1, false);
					break;
				case 1:
					Game_Items.Get_Items ("Items_Gasoline", 1, false);
					break;
				case 2:
					Game_Items.Get_Items ("Items_Scrap", 1, false);
					break;
				case 3:
					Game_Items.Get_Items ("Items_Goods", 1, false);
					break;

				default:
					{

						int item_temp = UnityEngine.Random.Range (0, 5);

						if (item_temp == 0) {
							Game_Items.Get_Items ("Items_Armoredbag3", 1, false);
						}

						if (item_temp == 1) {
							Game_Items.Get_Items ("Items_Armoredbag2", 1, false);
						}

						if (item_temp == 2) {
							Game_Items.Get_Items ("Items_Armoredbag1", 1, false);
						}

					}
					break;
				}
			



				// Final status push before marking dead; the object is destroyed after
				// Game.Npc_DestroyTimer seconds so the death effect can play.
				NpcView ();
				Dead = true;
				Destroy (gameObject, Game.Npc_DestroyTimer);
			}

			//===========================================================================
		}

	}

	void FixedUpdate ()
	{
		// Combat is frozen while the UI is open, after death, and during any NPC dialogue,
		// including this boss's own intro.
		if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on) {

			//===========================================================================


			if (State_skill0_on == true) {
				Skill0_timer = Skill0_timer + Time.deltaTime;
				if (Skill0_timer >= 3 / Boss_power) {
					Skill0_timer = 0;
					State_skill0_on = false;
					State_skill1_on = true;
					State_skill2_on = false;
					State_skill3_on = false;
					Game.ReTurnNpcV3 ("");
				}
			}

			//===========================================================================


			if (State_skill1_on == true) {
				Skill1_timer = Skill1_timer + Time.deltaTime;
				if (Skill1_timer >= 3) {
					Skill1_timer = 0;
					Skill1_cd = 0;
					State_skill0_on = false;
					State_skill1_on = false;
					State_skill2_on = true;
					State_skill3_on = false;
					Game.ReTurnNpcV3 ("");
				}
			}

			//===========================================================================

			if (State_skill2_on == true) {
				Skill2_timer = Skill2_timer + Time.deltaTime;
				if (Skill2_timer >= 3 / Boss_power) {
					Skill2_timer = 0;
					State_skill0_on = false;
					State_skill1_on = false;
					State_skill2_on = false;
					State_skill3_on = true;
					Game.ReTurnNpcV3 ("");
				}
			}

			//===========================================================================

			if (State_skill3_on == true) {
				Skill3_timer = Skill3_timer + Time.deltaTime;
				if (Skill3_timer >= 8) {
					Skill3_timer = 0;
					Skill3_cd = 0;
					State_skill0_on = true;
					State_skill1_on = false;
					State_skill2_on = false;
					State_skill3_on = false;
					Game.ReTurnNpcV3 ("");
				}
			}

			//===========================================================================

			if (Left_dead == false || Right_dead == false) {
				if (Game.Dead == false) {
					Skill4_cd = Skill4_cd + Time.deltaTime;
					if (Skill4_cd >= 4) {
						Skill4_cd = UnityEngine.Random.Range (0, 3);
						Skill4_v3_x = UnityEngine.Random.Range (-15, 15);
						Skill4_v3_y = UnityEngine.Random.Range (-15, 15);
						Skill4_v3 = new Vector3 (this.transform.position.x + Skill4_v3_x, this.transform.position.y + Skill4_v3_y, this.transform.position.z);
						Instantiate (Skill3_Bullet, Skill4_v3, Skill3_Bullet.transform.rotation);

						Instantiate (Chongji_obj, Skill4_v3, Chongji_obj.transform.rotation);

						if (Skill4_max <= 100) {
							// Picks index 0 to 4, so Skill4_obj must hold at least five prefabs.
							int skill4 = UnityEngine.Random.Range (0, 5);
							Instantiate (Skill4_obj [skill4], Skill4_v3, Skill4_obj [skill4].transform.rotation);
							Skill4_max = Skill4_max + 1;
						}

					}
				}
			}

			//===========================================================================

			if (Seeing == false && toPlayer_V3 > 30) {
				this.transform.position = Start_v3;
				if (Out_on == false) {
					Game.Boss_on = false;
					Out_on = true;

					Game.ReTurnNpcV3 (gameObject.name);
				}
			}

			// Read as (disengaged and within 30) or player dead; it ends the fight once without
			// moving the boss.
			if (Seeing == false && toPlayer_V3 <= 30 || Game.Dead == true) {
				if (Out_on == false) {
					Game.Boss_on = false;
					Out_on = true;

					Game.ReTurnNpcV3 (gameObject.name);
				}
			}

			//===========================================================================


			if (Seeing == true && Game.Dead == false) {
				Out_on = false;

				// If the chosen drone slot is empty (Null_V3), the slot advances and Tag_V3 keeps
				// its previous value for this step. Slot 3 falls back to 0, which means the
				// player.
				switch (Tag_Apc_ID) {
				case 1:
					if (Game.Apc1_V3 != Game.Null_V3) {Tag_V3 = Game.Apc1_V3; }
					if (Game.Apc1_V3 == Game.Null_V3) {Tag_Apc_ID = 2;}
					break;
				case 2:
					if (Game.Apc2_V3 != Game.Null_V3) {Tag_V3 = Game.Apc2_V3; }
					if (Game.Apc2_V3 == Game.Null_V3) {Tag_Apc_ID = 3;}
					break;
				case 3:
					if (Game.Apc3_V3 != Game.Null_V3) {Tag_V3 = Game.Apc3_V3; }
					if (Game.Apc3_V3 == Game.Null_V3) {Tag_Apc_ID = 0;}
					break;
				default:
					Tag_V3 = Game.Player_V3;
					break;
				}

				// Every 20 seconds a new target slot 0 to 3 is picked, and the timer restarts at 0
				// to 9, so re-rolls come every 11 to 20 seconds.
				Tag_Apc_ID_ReTurn_Timer = Tag_Apc_ID_ReTurn_Timer + Time.deltaTime;
				if (Tag_Apc_ID_ReTurn_Timer >= 20) {
					Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range (0, 10);
					Tag_Apc_ID = UnityEngine.Random.Range (0, 4);
				}


				//===========================================================================


				if (NpcSay_on == false) {
					NpcSay_on = true;
					UI_NpcSay.NpcSay_on = true;
					UI_NpcSay.NpcSay_Num = 11;
					MainCamera.Look_tag_on = true;
					MainCamera.Look_tag_timer = 0;
					MainCamera.Tag_v3 = this.transform.position;
				}
					
				//===========================================================================

				Game.Boss_on = true;

				//===========================================================================


				Rot_z = 57.29578f * Mathf.Atan ((this.transform.position.y - Tag_V3.y) / (this.transform.position.x - Tag_V3.x));
				if (this.transform.position.x - Tag_V3.x < 0) {
					Rot_z = Rot_z - 90f;
				} else {
					Rot_z = Rot_z + 90f;
				}

				//===========================================================================

				if (Left_dead && Right_dead) {

					GetComponent<Rigidbody2D>().drag = 1;
					GetComponent<Rigidbody2D>().isKinematic = false;

					Skill5_on = true;

					State_skill0_on = false;
					State_skill1_on = false;
					State_skill2_on = false;
					State_skill3_on = false;

					transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Rot_z, 30 * Time.deltaTime));
					Paotai.transform.Rotate(Vector3.forward * 60 * Time.deltaTime * Boss_power, Space.Self);

					transform.Translate (Vector3.up * Time.deltaTime * 1.3f * Boss_power);
				}

				//===========================================================================

				if (Left_dead == false || Right_dead == false) {

					GetComponent<Rigidbody2D>().isKinematic = true;
					this.transform.position = Start_v3;

					if (State_skill1_on == false) {
						Skill5_on = false;
					}

					if (Rot_on == true) {
						transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Rot_z, 60 * Time.deltaTime));
					}
				}

				//===========================================================================

				if (State_skill0_on == true) {

					Rot_on = true;

					Skill0_cd = Skill0_cd + Time.deltaTime;

					rot_temp = 0;

					obj_hand_left.transform.rotation = left_rot [rot_temp].transform.rotation;
					obj_hand_right.transform.rotation = right_rot [rot_temp].transform.rotation;

					if (Left_dead == false) {
						if (obj_hand_left_state1 != null) {
							obj_hand_left_state1.SetActive (false);
						}

						if (obj_hand_left_state2 != null) {
							obj_hand_left_state2.SetActive (false);
						}

						if (obj_hand_left_state5 != null) {
							obj_hand_left_state5.SetActive (false);
						}

						if (obj_hand_left_state6 != null) {
							obj_hand_left_state6.SetActive (false);
						}
					
						if (Skill0_cd <= 0.15) {

							if (obj_hand_left_state3 != null) {
								obj_hand_left_state3.SetActive (true);
							}

							if (obj_hand_left_state4 != null) {
								obj_hand_left_state4.SetActive (false);
							}
						}

						if (Skill0_cd > 0.15) {

							if (obj_hand_left_state3 != null) {
								obj_hand_left_state3.SetActive (false);
							}

							if (obj_hand_left_state4 != null) {
								obj_hand_left_state4.SetActive (true);
							}
						}
					}

					if (Right_dead == false) {
						if (obj_hand_right_state1 != null) {
							obj_hand_right_state1.SetActive (false);
						}

						if (obj_hand_right_state2 != null) {
							obj_hand_right_state2.SetActive (false);
						}

						if (obj_hand_right_state5 != null) {
							obj_hand_right_state5.SetActive (false);
						}

						if (obj_hand_right_state6 != null) {
							obj_hand_right_state6.SetActive (false);
						}

						if (Skill0_cd <= 0.15) {

							if (obj_hand_right_state3 != null) {
								obj_hand_right_state3.SetActive (true);
							}

							if (obj_hand_right_state4 != null) {
								obj_hand_right_state4.SetActive (false);
							}
						}

						if (Skill0_cd > 0.15) {

							if (obj_hand_right_state3 != null) {
								obj_hand_right_state3.SetActive (false);
							}

							if (obj_hand_right_state4 != null) {
								obj_hand_right_state4.SetActive (true);
							}
						}
					}
						
					// Wrapping at 0.3 s restarts the 0.15-second alternation.
					if (Skill0_cd > 0.3) {
						Skill0_cd = 0;
					}

				}

				//===========================================================================



				if (State_skill1_on == true) {

					Rot_on = false;

					Skill1_cd = Skill1_cd + Time.deltaTime;

					if (Op_or_close_on == false) {
						Skill1_cd3 = Skill1_cd3 + Time.deltaTime;
						if (Skill1_cd3 >= 0.15) {
							// Clamp keeps rot_temp a valid index into the six-entry pose arrays.
							rot_temp = Mathf.Clamp (rot_temp + 1, 0, 5);
							Skill1_cd3 = 0;
						}

						if (rot_temp >= 5) {
							Op_or_close_on = true;
						}
					}

					if (Op_or_close_on == true && Skill1_cd >= 1) {
						Skill5_on = true;

						Skill1_cd3 = Skill1_cd3 + Time.deltaTime;
						if (Skill1_cd3 >= 0.1) {
							rot_temp = Mathf.Clamp (rot_temp - 1, 0, 5);
							Skill1_cd3 = 0;
						}
					}

					obj_hand_left.transform.rotation = left_rot [rot_temp].transform.rotation;
					obj_hand_right.transform.rotation = right_rot [rot_temp].transform.rotation;

					if (Left_dead == false) {
						if (obj_hand_left_state3 != null) {
							obj_hand_left_state3.SetActive (false);
						}

						if (obj_hand_left_state4 != null) {
							obj_hand_left_state4.SetActive (false);
						}

						if (obj_hand_left_state5 != null) {
							obj_hand_left_state5.SetActive (false);
						}

						if (obj_hand_left_state6 != null) {
							obj_hand_left_state6.SetActive (false);
						}
					

						if (Op_or_close_on == false) {

							if (obj_hand_left_state1 != null) {
								obj_hand_left_state1.SetActive (true);
							}

							if (obj_hand_left_state2 != null) {
								obj_hand_left_state2.SetActive (false);
							}

							Skill1_cd1 = Skill1_cd1 + Time.deltaTime;
							if (Skill1_cd1 >= 0.1) {
								Skill1_cd1 = 0;
								Instantiate (Skill1_Bullet, Hitdian_left1.transform.position, Hitdian_left1.transform.rotation);
							}
						}

						if (Op_or_close_on == true) {
							if (obj_hand_left_state1 != null) {
								obj_hand_left_state1.SetActive (false);
							}

							if (obj_hand_left_state2 != null) {
								obj_hand_left_state2.SetActive (true);
							}
						}

					}

					if (Right_dead == false) {
						if (obj_hand_right_state3 != null) {
							obj_hand_right_state3.SetActive (false);
						}

						if (obj_hand_right_state4 != null) {
							obj_hand_right_state4.SetActive (false);
						}

						if (obj_hand_right_state5 != null) {
							obj_hand_right_state5.SetActive (false);
						}

						if (obj_hand_right_state6 != null) {
							obj_hand_right_state6.SetActive (false);
						}

						if (Op_or_close_on == false) {

							if (obj_hand_right_state1 != null) {
								obj_hand_right_state1.SetActive (true);
							}

							if (obj_hand_right_state2 != null) {
								obj_hand_right_state2.SetActive (false);
							}

							Skill1_cd2 = Skill1_cd2 + Time.deltaTime;
							if (Skill1_cd2 >= 0.1) {
								Skill1_cd2 = 0;
								Instantiate (Skill1_Bullet, Hitdian_right1.transform.position, Hitdian_right1.transform.rotation);
							}
						}

						if (Op_or_close_on == true) {
							if (obj_hand_right_state1 != null) {
								obj_hand_right_state1.SetActive (false);
							}

							if (obj_hand_right_state2 != null) {
								obj_hand_right_state2.SetActive (true);
							}
						}

					}
				}

				//===========================================================================


				if (State_skill2_on == true) {

					Op_or_close_on = false;
					Skill1_cd = 0;

					Rot_on = true;

					Skill2_cd = Skill2_cd + Time.deltaTime;

					rot_temp = 0;

					obj_hand_left.transform.rotation = left_rot [rot_temp].transform.rotation;
					obj_hand_right.transform.rotation = right_rot [rot_temp].transform.rotation;

					if (Left_dead == false) {
						if (obj_hand_left_state1 != null) {
							obj_hand_left_state1.SetActive (false);
						}

						if (obj_hand_left_state2 != null) {
							obj_hand_left_state2.SetActive (false);
						}

						if (obj_hand_left_state5 != null) {
							obj_hand_left_state5.SetActive (false);
						}

						if (obj_hand_left_state6 != null) {
							obj_hand_left_state6.SetActive (false);
						}

						if (Skill2_cd <= 0.15) {

							if (obj_hand_left_state3 != null) {
								obj_hand_left_state3.SetActive (true);
							}

							if (obj_hand_left_state4 != null) {
								obj_hand_left_state4.SetActive (false);
							}
						}

						if (Skill2_cd > 0.15) {

							if (obj_hand_left_state3 != null) {
								obj_hand_left_state3.SetActive (false);
							}

							if (obj_hand_left_state4 != null) {
								obj_hand_left_state4.SetActive (true);
							}
						}
					}

					if (Right_dead == false) {
						if (obj_hand_right_state1 != null) {
							obj_hand_right_state1.SetActive (false);
						}

						if (obj_hand_right_state2 != null) {
							obj_hand_right_state2.SetActive (false);
						}

						if (obj_hand_right_state5 != null) {
							obj_hand_right_state5.SetActive (false);
						}

						if (obj_hand_right_state6 != null) {
							obj_hand_right_state6.SetActive (false);
						}

						if (Skill2_cd <= 0.15) {

							if (obj_hand_right_state3 != null) {
								obj_hand_right_state3.SetActive (true);
							}

							if (obj_hand_right_state4 != null) {
								obj_hand_right_state4.SetActive (false);
							}
						}

						if (Skill2_cd > 0.15) {

							if (obj_hand_right_state3 != null) {
								obj_hand_right_state3.SetActive (false);
							}

							if (obj_hand_right_state4 != null) {
								obj_hand_right_state4.SetActive (true);
							}
						}
					}

					if (Skill2_cd > 0.3) {
						Skill2_cd = 0;
					}

				}

				//===========================================================================


				if (State_skill3_on == true) {

					Rot_on = false;
					Skill3_cd = Skill3_cd + Time.deltaTime;

					obj_hand_left.transform.rotation = left_rot [rot_temp].transform.rotation;
					obj_hand_right.transform.rotation = right_rot [rot_temp].transform.rotation;



					if (Left_dead == false) {
						if (obj_hand_left_state1 != null) {
							obj_hand_left_state1.SetActive (false);
						}

						if (obj_hand_left_state2 != null) {
							obj_hand_left_state2.SetActive (false);
						}

						if (obj_hand_left_state3 != null) {
							obj_hand_left_state3.SetActive (false);
						}

						if (obj_hand_left_state4 != null) {
							obj_hand_left_state4.SetActive (false);
						}

						if (Skill3_cd <= 1) {
							if (obj_hand_left_state6 != null) {
								obj_hand_left_state6.SetActive (true);
							}

							if (obj_hand_left_state5 != null) {
								obj_hand_left_state5.SetActive (false);
							}
							// Re-arming during the first second lets the left hand fire again on
							// the next swing.
							Skill3_left_on = false;
						}

						if (Skill3_cd > 1) {

							if (obj_hand_left_state6 != null) {
								obj_hand_left_state6.SetActive (false);
							}

							if (obj_hand_left_state5 != null) {
								obj_hand_left_state5.SetActive (true);
							}

							if (Skill3_left_on == false) {
								Instantiate (Skill3_Bullet, Hitdian_left.transform.position, Hitdian_left.transform.rotation);
								int chongji_temp = UnityEngine.Random.Range (0, 10);

								if (chongji_temp == 0) {
									ShakeCamera.Zhendong = true;
									Instantiate (Chongji_obj, Hitdian_left.transform.position, Hitdian_left.transform.rotation);
								}
								Skill3_left_on = true;
							}
						}

					}

					if (Right_dead == false) {
						if (obj_hand_right_state1 != null) {
							obj_hand_right_state1.SetActive (false);
						}

						if (obj_hand_right_state2 != null) {
							obj_hand_right_state2.SetActive (false);
						}

						if (obj_hand_right_state3 != null) {
							obj_hand_right_state3.SetActive (false);
						}

						if (obj_hand_right_state4 != null) {
							obj_hand_right_state4.SetActive (false);
						}


						if (Skill3_cd <= 0.3) {
							if (obj_hand_right_state6 != null) {
								obj_hand_right_state6.SetActive (false);
							}

							if (obj_hand_right_state5 != null) {
								obj_hand_right_state5.SetActive (true);
							}

							if (Skill3_right_on == false) {
								Instantiate (Skill3_Bullet, Hitdian_right.transform.position, Hitdian_right.transform.rotation);

								int chongji_temp = UnityEngine.Random.Range (0, 10);

								if (chongji_temp == 0) {
									ShakeCamera.Zhendong = true;
									Instantiate (Chongji_obj, Hitdian_right.transform.position, Hitdian_right.transform.rotation);
								}
								Skill3_right_on = true;
							}
						}

						if (Skill3_cd > 0.3) {
							if (obj_hand_right_state6 != null) {
								obj_hand_right_state6.SetActive (true);
							}

							if (obj_hand_right_state5 != null) {
								obj_hand_right_state5.SetActive (false);
							}
							// Re-arming after 0.3 s lets the right hand fire again when Skill3_cd
							// wraps.
							Skill3_right_on = false;
						}
					}

					// Wrapping at 1.3 s starts the next swing and picks a new pose 0 to 5.
					if (Skill3_cd > 1.3) {
						Skill3_cd = 0;
						rot_temp = UnityEngine.Random.Range (0, 6);
					}
				}

				//===========================================================================

			}
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (!Dead) {


			// Player and drone damage, the extra proc and armor break apply only once both hands
			// are dead.
			if (Left_dead && Right_dead) {

				// 玩家的弹药

				if (other.CompareTag ("Player_Zhupao_Hit") || other.CompareTag ("Player_Fupao_Hit") || other.CompareTag ("Player_Se_Hit")) {
					BeHit_InOut = true;
					// Roll 0 to 100; any roll at or below Game.Crit is a critical hit.
					Behit_crit = UnityEngine.Random.Range (0, 101);
					if (Behit_crit > Game.Crit) {
						// Example: Atk 1000, Def_all 0.5, AtkDef 100 gives 1000 × 0.5 + 100 = 600
						// normally, and 900 on a crit. Each hit deals at least 1.
						Behit_atk = Mathf.Clamp ((int)((float)Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
						Hp = Hp - Behit_atk;

						UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);

					}

					if (Behit_crit <= Game.Crit) {
						Behit_atk = Mathf.Clamp ((int)((float)Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
						Hp = Hp - Behit_atk;
						UI_fire.Tip (UI_fire.Color_Yellow, "-" + Behit_atk, this.transform.position, 0);

					}

					NpcView ();
				}

				// 无人机

				if (other.CompareTag ("Apc_Zhupao_Hit") || other.CompareTag ("Apc_Fupao_Hit") || other.CompareTag ("Apc_Se_Hit")) {
					BeHit_InOut = true;
					// Drone hits get neither the flat bonus nor crits.
					Behit_atk = Mathf.Clamp ((int)((float)Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);
					NpcView ();
				}

				//===========================================================================

				if (other.CompareTag ("Player_Zhupao_Hit")) {
					// Starting at 100 means no proc unless a roll lands on 0. A main-gun hit procs
					// 1 time in 20, or 1 in 10 with lock-on, and adds half of Player_Atk that
					// ignores defense, on top of the normal hit.
					int a = 100;
					if (!Player.Lock_Tag_UI_on)
						a = UnityEngine.Random.Range (0, 20);
					if (Player.Lock_Tag_UI_on)
						a = UnityEngine.Random.Range (0, 10);
					if (a == 0) {
						Behit_atk = Mathf.Clamp ((int)((float)Game.Player_Atk * 0.5f), 1, 99999999);
						Hp = Hp - Behit_atk;
						UI_fire.Tip (UI_fire.Color_Orange, "-" + Behit_atk, this.transform.position, 0);
						UI_fire.Tip (UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
					}
					NpcView ();
				}

				//===========================================================================

				if (other.CompareTag ("Player_debuff_def")) {
					// One-in-five chance to apply armor break; a proc restarts its 5-second timer.
					Debuff_temp = UnityEngine.Random.Range (0, 5);
					if (Debuff_temp == 0) {
						UI_fire.Tip (UI_fire.Color_Red, "破甲", this.transform.position, 0);
						Debuff_def_on = true;
						Debuff_def_timer = 0;
					}
					NpcView ();
				}
			}


			//===========================================================================


			if (other.CompareTag ("Npc_buff_spup")) {
				// Heals apply whether or not the hands are dead; LateUpdate's clamp caps the
				// result at Hp_max.
				Hp = Hp + Game.Npc_buff_spup;
				UI_fire.Tip (UI_fire.Color_Green, "+" + Game.Npc_buff_spup, this.transform.position, 0);
				NpcView ();
			}

		}
	}

	void OnTriggerExit2D (Collider2D other)
	{
	}

	void OnTriggerStay2D (Collider2D other)
	{
	}

	//===========================================================================

	void OnMouseDown ()
	{
		if (!UI_fire.UI_open) {
			// Clicking locks this boss as the target only in lock-on mode, and only while its body
			// is damageable.
			if (Player.Lock_Tag_UI_on == true && !Dead) {

				if (Left_dead && Right_dead) {
					Game.TagLock_NpcName = gameObject.name;
				}
			}
		}
	}

	//===========================================================================
}
