/*
 * Runs one half of a two-part boss from spawn to death, with Num choosing which half. Start sets
 * stats, a random tilt and a unique numbered name. LateUpdate measures distances, decides aggro,
 * scales power as health drops, times debuffs and pays out rewards on death. FixedUpdate moves the
 * boss: it snaps home when far away, walks back to spawn, or chases the player or an Apc while
 * cycling a stealth dash and a sweeping laser. Trigger callbacks apply contact hits, damage,
 * debuffs and heals. Static Game fields, the static kill counter and PlayerPrefs keys link both
 * halves, so the fight completes only when both are killed.
 */
using UnityEngine;

public class Npc_Boss_GeminiShark : MonoBehaviour
{
	/// <summary>
	/// Num 0 uses the first name, view range and death key; every other value falls to the default
	/// branch.
	/// </summary>
	public int Num;
	/// <summary>
	/// Static count of halves killed, shared by both instances and reloaded from PlayerPrefs in
	/// each Start; reaching 2 finishes the fight and resets it to 0.
	/// </summary>
	public static int GeminiShark_Max = 0;

	/// <summary>
	/// Holds 1 once this half has died while its twin still lives; LateUpdate then destroys the
	/// respawned copy.
	/// </summary>
	private int GeminiShark_1_DeadSave;
	private int GeminiShark_2_DeadSave;
	private Vector3 Start_v3;
	private Vector3 Start_Rotv3;
	private float RotV3_z_temp;
	private float toStart_V3;
	/// <summary>
	/// Leash radius around Start_v3, refreshed from Game.Boss_toStartMax; aggro only starts inside
	/// it.
	/// </summary>
	private float toStart_V3_max;
	/// <summary>
	/// Seeing means chasing a target; Seeing_on is a 3 second latch that blocks further changes to
	/// Seeing.
	/// </summary>
	private bool Seeing;
	private float Seeing_timer;
	private bool Seeing_on;
	private int See_Num;
	/// <summary>
	/// Starts at 1 so the throttled distance refresh in LateUpdate fires on its first out-of-range
	/// pass.
	/// </summary>
	private float timer = 1f;
	private float toPlayer_V3;
	private float toTag_V3;
	/// <summary>
	/// True while the player is beyond Game.SeeOut; FixedUpdate and OnTriggerEnter2D do nothing
	/// while it is set.
	/// </summary>
	private bool SeeOut = true;
	private float Tank_rot_z;
	private float Tank_rot_z_temp;
	private float Rot_Speed;
	private float Speed;
	private string Name;





	private int Hp;
	private int Hp_max;
	private int Def_all_value;
	private int Def_all_temp;
	/// <summary>
	/// Damage reduction fraction, Def_all_temp / (Game.Game_Def + Def_all_temp); with 1000 and 1000
	/// it is 0.5, halving incoming damage.
	/// </summary>
	private float Def_all;
	public GameObject Effect_dead;
	public Animator Npc_an;

	private int Behit_crit;
	private int Behit_atk;
	/// <summary>
	/// Static, so a hit on either half sets it for both; it forces in-range handling and aggro
	/// until it times out after 5 seconds.
	/// </summary>
	public static bool BeHit_InOut;
	private float BeHit_InOut_timer;


	private int Debuff_temp;
	private bool Debuff_def_on;
	private float Debuff_def_timer;

	private bool Debuff_dizzy_on;
	private float Debuff_dizzy_timer;

	private bool Out_on;
	private bool Dead;
	private float Dead_timer;
	private int Exp;
	private int Gold;
	/// <summary>
	/// Multiplier of 1, 1.8 or 2.6 picked from remaining health; it scales chase speed and defense.
	/// </summary>
	private float Boss_power;

	private bool NpcSay_on;

	/// <summary>
	/// Skill1_on marks the 12 second stealth-dash phase; Skill2_on marks an active laser sweep.
	/// </summary>
	private bool Skill1_on;
	private float Skill1_timer;
	private bool Skill2_on;
	private float Skill2_timer;
	private bool Sneak_on;
	private float Sneak_CD;
	private bool TurnAround_on;


	public GameObject Skill1_Hit_obj;
	public GameObject Sneak_on_effect;
	public GameObject HitDian;

	public GameObject Skill2_laser;
	public GameObject Skill2_laser_fire;
	public GameObject Skill2_bullet_obj1;
	public GameObject Skill2_bullet_obj2;
	/// <summary>
	/// Set when a contact hit object is spawned and cleared 0.5 seconds later in FixedUpdate, so
	/// contact hits repeat at most once per cooldown.
	/// </summary>
	private bool Skill1_Can;
	private float Skill1_CD;
	private float Skill2_Rot;
	private float Skill2_Rot_Max;
	private int Skill2_temp;
	private float Skill2_CD_1;
	private float Skill2_CD_2;

	public Collider2D CC1;
	public Collider2D CC2;

	private int MyTag_npc_ID;
	/// <summary>
	/// 0 targets the player and 1 to 3 target the matching Apc; FixedUpdate re-rolls it
	/// periodically.
	/// </summary>
	private int Tag_Apc_ID;
	private Vector3 Tag_V3;
	private float Tag_Apc_ID_ReTurn_Timer;




	void Start ()
	{
		switch (Num)
		{
			case 0: //左

			Name = "双子鲨-棕";
			See_Num = 22; //视野范围
			Skill1_timer = 0;
			Skill2_timer = 0;

			GeminiShark_1_DeadSave = PlayerPrefs.GetInt ("GeminiShark_1_DeadSave", 0);
			break;


			case 1:
			default:

			Name = "双子鲨-蓝";
			// Negative starts delay this half: Skill1 needs 4 seconds of counting, so it arrives
			// after 8 seconds instead of 4, and the laser after 23 seconds instead of 15.
			Skill1_timer = -4;
			Skill2_timer = -8;
			See_Num = 20;//视野范围
			GeminiShark_2_DeadSave = PlayerPrefs.GetInt ("GeminiShark_2_DeadSave", 0);
			break;
		}

		Hp_max = 26000;
		Hp = Hp_max;
		
		Def_all_value = 1000;//已装甲有的
		// Def_all_temp is still zero here, so the value stays zero until LateUpdate fills
		// Def_all_temp.
		Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp); 

		Exp = 25000;
		Gold = 3200;
		Start_v3 = transform.position;

		// Integer Range gives -100 to 99, so the z component lies between -1.00 and 0.99. It is
		// written straight into the quaternion's raw z, not as Euler degrees.
		RotV3_z_temp = UnityEngine.Random.Range (-100, 100);
		Start_Rotv3 = new Vector3 (transform.rotation.x, transform.rotation.y,RotV3_z_temp / 100);
		transform.rotation = new Quaternion (transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);

		SeeOut = true;
		Seeing = false;
		Seeing_on = false;
		BeHit_InOut = false;
		Out_on = false;
		Dead = false;
		NpcSay_on = false;


		Skill1_on = false;
		Skill2_on = false;
		Sneak_on = false;
		// Reloads the shared kill count so a half killed in an earlier session still counts.
		GeminiShark_Max = PlayerPrefs.GetInt ("GeminiShark_Max", 0);


		// Bumps the global counter and names the object "Npc_<id>"; Game uses this name to track
		// the nearest NPC and the locked target.
		Game.Tag_npc_ID++;
		MyTag_npc_ID = Game.Tag_npc_ID;
		name = "Npc_" + MyTag_npc_ID;
		// A random 0 to 9 second head start staggers target re-rolls between instances.
		Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range (0, 10);

	}

	void NpcView ()
	{
		// Sends name, health and debuff flags to the on-screen state tip; the two middle flags are
		// always false here.
		UI_fire.ViewNpcStateTip (
			Name, 
			Hp, 
			Hp_max, 
			Debuff_def_on, 
			false, 
			false, 
			Debuff_dizzy_on
		);
	}










	void LateUpdate () {

		// While the UI is open the boss freezes entirely, including its death handling.
		if (!UI_fire.UI_open) {
			switch (Num) {
			case 0:
				// A living copy of a boss on cooldown, or of a half already killed, removes itself
				// every frame the UI is closed.
				if ((Game.Boss_GeminiShark_Timer > 0 || GeminiShark_1_DeadSave == 1) && !Dead) {
					Destroy (gameObject);
				}
				break;
			default:
				if ((Game.Boss_GeminiShark_Timer > 0 || GeminiShark_2_DeadSave == 1) && !Dead) {
					Destroy (gameObject);
				}
				break;
			}
			if (!Dead) {

				// Out of range, distances are refreshed only once per second and toTag_V3 is not
				// updated; both branches can run in one frame when the distance crosses
				// Game.SeeOut.
				if (toPlayer_V3 > Game.SeeOut && !BeHit_InOut) { //视野判断


					SeeOut = true;
					if ((timer += Time.deltaTime) >= 1) {
						timer = 0;
						toStart_V3_max = Game.Boss_toStartMax;
						toPlayer_V3 = Mathf.Sqrt ((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
						toStart_V3 = Mathf.Sqrt ((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
					}
				}
				// In range or recently hit, every distance is recomputed each frame, including the
				// distance to the current chase target.
				if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut) {
					SeeOut = false;
					toStart_V3_max = Game.Boss_toStartMax;
					toPlayer_V3 = Mathf.Sqrt ((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
					toTag_V3 = Mathf.Sqrt ((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x) + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));
					toStart_V3 = Mathf.Sqrt ((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));

					// Claims the shared nearest-NPC slot when closer than the current holder; once
					// it holds the slot it keeps rewriting its own distance.
					if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == name) {
						Game.Near_NpcName = name;
						Game.Near_ToNpc = toPlayer_V3;
						Game.Near_NpcV3 = transform.position;
					}
					if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == name) {
						Game.ReTurnNpcV3 (name);
					}

					Speed = 1;
					// Aggro starts when the player is within See_Num or the boss was hit, but only
					// inside the leash and outside the 3 second latch.
					if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on) || (BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on)) { //视野范围内，在出生点范围内
						Seeing = true;
						Seeing_on = true;
						BeHit_InOut = true;
					}
					// Aggro drops only when both beyond view and beyond the leash, or when the
					// player is dead, and never while recently hit.
					if ((toPlayer_V3 > See_Num && toStart_V3 > toStart_V3_max) || Game.Dead) { //视野范围外且在出生点范围外
						if (!Seeing_on && !BeHit_InOut) {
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




					// Entering town pins the boss back at its spawn pose every frame.
					if (Game.InTown) {
						transform.position = Start_v3;
						transform.rotation = new Quaternion (Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
					}




					if (Seeing_on) {
						if ((Seeing_timer += Time.deltaTime) >= 3) {
							Seeing_on = false;
							Seeing_timer = 0;
						}
					}
				}

				// Heals can push Hp past Hp_max, so it is clamped here each frame.
				Hp = Mathf.Clamp (Hp, 0, Hp_max);
				Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp); 


				//血量控制Boss强度倍数
				if (Hp >= Hp_max / 2) {
					Boss_power = 1;
				}
				if (Hp < Hp_max / 2 && Hp >= Hp_max / 3) {
					Boss_power = 1.8f;
				}
				if (Hp < Hp_max / 3) {
					Boss_power = 2.6f;
				}

				//无敌
				if (!Sneak_on) {
					tag = "Npc";
					CC1.isTrigger = false;
					CC2.isTrigger = false;
				}

				if (Sneak_on || Game.Dead) {
					tag = "Untagged";
					CC1.isTrigger = true;
					CC2.isTrigger = true;
				}


				//受到debuff时间控制，清零，debuff失效
				if (Debuff_def_on) {
					// Armor break halves defense before scaling: 1000/2 = 500, times 1.8 gives 900
					// instead of 1800.
					Def_all_temp = (int)(Def_all_value / 2 * Boss_power);
					if ((Debuff_def_timer += Time.deltaTime) >= 5) {
						Debuff_def_timer = 0;
						Debuff_def_on = false;
					}
				}

				if (!Debuff_def_on) {
					Def_all_temp = (int)(Def_all_value * Boss_power);
				}

				// Dizzy loops the Dead animation for 5 seconds; FixedUpdate skips all movement and
				// skills meanwhile.
				if (Debuff_dizzy_on) {
					Npc_an.Play ("Dead");
					if ((Debuff_dizzy_timer += Time.deltaTime) >= 5) {
						Debuff_dizzy_timer = 0;
						Debuff_dizzy_on = false;
					}
				}
			}

			// The Dead flag set at the end makes this block run once; the laser is shut off first
			// so it does not outlive the boss.
			if (Hp <= 0 && !Dead) {
			
				Skill2_on = false;
				Skill2_laser_fire.gameObject.SetActive (false);
				Skill2_laser.gameObject.SetActive (false);

				GeminiShark_Max++;
				PlayerPrefs.SetInt ("GeminiShark_Max", GeminiShark_Max);
				Game.BulletTime_on = true;
				// First half killed: it grants an item and persists this half's death, so a reload
				// destroys it while the twin fight goes on.
				if (GeminiShark_Max == 1) {
					Game_Items.Get_Items ("Items_seNeed", 1, true);
					switch (Num) {
					case 0:
						GeminiShark_1_DeadSave = 1;
						PlayerPrefs.SetInt ("GeminiShark_1_DeadSave", GeminiShark_1_DeadSave);
						break;
					default:
						GeminiShark_2_DeadSave = 1;
						PlayerPrefs.SetInt ("GeminiShark_2_DeadSave", GeminiShark_2_DeadSave);
						break;
					}

				}

				// Second half killed: it clears both death keys and the counter, starts a 3600
				// second cooldown, records the kill, grants a weapon and stores the kill time.
				if (GeminiShark_Max == 2) {
					GeminiShark_1_DeadSave = 0;
					GeminiShark_2_DeadSave = 0;
					PlayerPrefs.SetInt ("GeminiShark_1_DeadSave", GeminiShark_1_DeadSave);
					PlayerPrefs.SetInt ("GeminiShark_2_DeadSave", GeminiShark_2_DeadSave);
					GeminiShark_Max = 0;
					PlayerPrefs.SetInt ("GeminiShark_Max", GeminiShark_Max);
					Game.Boss_on = false;
					Game.Boss_GeminiShark_Timer = 3600; //剩余60分钟不遇见
					UI_fire.Say_Defeat_on = true;
					PlayerPrefs.SetInt ("Boss_GeminiShark_Kill", 1);
					Game.Boss_GeminiShark_Kill = 1;
					Player_SE.GetWeapon (5, 2);
					//最佳记录保存
					PlayerPrefs.SetFloat ("Boss_GeminiShark_KillTimerNow", Game.Boss_KillTimer);
					// A stored best of 0 means none yet, so any time replaces it; otherwise only
					// an equal or faster time does.
					if (PlayerPrefs.GetFloat ("Boss_GeminiShark_KillTimerBest", 0) >= Game.Boss_KillTimer || PlayerPrefs.GetFloat ("Boss_GeminiShark_KillTimerBest", 0) == 0) {
						PlayerPrefs.SetFloat ("Boss_GeminiShark_KillTimerBest", Game.Boss_KillTimer);
					}
					Game.Boss_KillTimer = 0;
				}

				// Releases the nearest-NPC slot held under this name.
				Game.ReTurnNpcV3 (name);
				Instantiate (Effect_dead, transform.position, Effect_dead.transform.rotation);
				ShakeCamera.Zhendong = true;
				Game.GetCold (Gold);
				Game.SaveNpcDead ("Boss_GeminiShark", true);
				Game.ExpUp (Exp);
				gameObject.tag = "Scene";
				UI_fire.Tip (UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);

				// Cases 0 to 4 each drop with 1 in 20 chance. The other 15 in 20 reach a second
				// roll, where cases 0 to 2 each hit 1 in 10, or 3 in 40 overall. The rest, 52.5%,
				// drop nothing.
				switch (UnityEngine.Random.Range (0, 20)) {
				case 0:
					Game_Items.Get_Items ("Items_SuperalloyTeeth", 1, false);
					break;
				case 1:
					Game_Items.Get_Items ("Items_Iron", 1, false);
					break;
				case 2:
					Game_Items.Get_Items ("Items_Scrap", 1, false);
					break;
				case 3:
					Game_Items.Get_Items ("Items_Goods", 1, false);
					break;
				case 4:
					Game_Items.Get_Items ("Items_SpecialSkill_5", 1, false);
					break;
				default:
					switch (UnityEngine.Random.Range (0, 10)) {
						case 0:
							Game_Items.Get_Items ("Items_StrongHair", 1, false);
							break;
						case 1:
							Game_Items.Get_Items ("Items_Rag", 1, false);
							break;
						case 2:
							Game_Items.Get_Items ("Items_Armoredbag1", 1, false);
							break;
					}
					break;
				}

				NpcView ();
				Dead = true;
				Npc_an.Play ("Dead");
				// Destroyed after Game.Npc_DestroyTimer so the death animation can play first.
				Destroy (gameObject, Game.Npc_DestroyTimer);
			}
		}

	}


	void FixedUpdate ()
	{

	if (!UI_fire.UI_open ) {
			// Movement and skills run only while alive, not in dialogue, in range and not dizzy.
			if (!Dead && !UI_NpcSay.NpcSay_on && !SeeOut && !Debuff_dizzy_on) {
				
				//巡逻没有发现目标
				if (!Seeing && toPlayer_V3 > 30) {

					Skill2_laser_fire.gameObject.SetActive (false);
					Skill2_laser.gameObject.SetActive (false);
					transform.position = Start_v3;
					transform.rotation = new Quaternion (Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
					if (!Out_on) {
						Game.Boss_on = false;
						Out_on = true;
						Game.ReTurnNpcV3 (name);
					}

				}

				//返回出生点
				if ((!Seeing && toPlayer_V3 <= 30) || Game.Dead) {
				
					Skill2_laser_fire.gameObject.SetActive (false);
					Skill2_laser.gameObject.SetActive (false);
					if (!Out_on) {
						Game.Boss_on = false;
						Out_on = true;
						Game.ReTurnNpcV3 (name);
					}

					if (!(transform.position.x <= Start_v3.x + 0.1 && transform.position.y <= Start_v3.y + 0.1 &&
					    transform.position.x >= Start_v3.x - 0.1 && transform.position.y >= Start_v3.y - 0.1)) {
						// 57.29578 converts radians to degrees. The ±90 offset turns the bearing
						// so local up faces the spawn. Example: spawn directly to the right gives
						// atan 0 - 90 = -90, which points up toward +x.
						Tank_rot_z_temp = 57.29578f * Mathf.Atan ((transform.position.y - Start_v3.y) 
							/ (transform.position.x - Start_v3.x));
						if (transform.position.x - Start_v3.x < 0) {
							Tank_rot_z_temp -= 90;
						} else {
							Tank_rot_z_temp += 90;
						}
						Tank_rot_z = Tank_rot_z_temp;
				
						transform.localEulerAngles = new Vector3 (
							0,
							0, 
							Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, 60f * Time.deltaTime)
						);
						transform.Translate (Vector3.up * Time.deltaTime * Speed);
					}
				}

				//巡逻发现目标
				if (Seeing && !Game.Dead) {
					Out_on = false;

					// If the chosen Apc's position equals Game.Null_V3, the id steps 1 to 2 to 3
					// to 0 on later steps; Tag_V3 keeps its old value meanwhile, and id 0 targets
					// the player.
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

					// Re-rolls the target among 0 to 3 whenever the timer hits 20; restarting at 0
					// to 9 gives 11 to 20 seconds between rolls.
					if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20) {
						Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range (0, 10);
						Tag_Apc_ID = UnityEngine.Random.Range (0, 4);
					}

	

					// Only the Num 0 half opens the boss dialogue, once per instance, and pans the
					// camera to itself.
					if (!NpcSay_on) {
						if (Num == 0) {
							NpcSay_on = true;
							UI_NpcSay.NpcSay_on = true;
							UI_NpcSay.NpcSay_Num = 13;//Boss，双子鲨对话
							MainCamera.Look_tag_on = true;
							MainCamera.Look_tag_timer = 0;
							MainCamera.Tag_v3 = transform.position;
						}
					}

					Game.Boss_on = true;

					Tank_rot_z_temp = 57.29578f * Mathf.Atan ((transform.position.y - Tag_V3.y) 
						/ (transform.position.x - Tag_V3.x));
					if (transform.position.x - Tag_V3.x < 0) {
						Tank_rot_z_temp -= 90;
					} else {
						Tank_rot_z_temp += 90;
					}








					if (!Skill2_on) {

						// Distance bands with See_Num 22 are above 11, 8 to 11, and 7 or less. Far
						// means near-instant turning and speed Speed*power+1, with the Run
						// animation and effect once per entry. Closer bands turn slower but move
						// faster, at +3 and +5.
						if (toTag_V3 > See_Num / 2) {
							Rot_Speed = 10000;
							if (!TurnAround_on) {
								Npc_an.Play ("Run");
								Instantiate (Sneak_on_effect, transform.position, transform.rotation);
								TurnAround_on = true;
							}
							transform.Translate (Vector3.up * Time.deltaTime * (Speed * Boss_power + 1));
						}
						if (toTag_V3 <= See_Num / 2 && toTag_V3 > See_Num / 3) {
							Rot_Speed = 24;
							TurnAround_on = false;
							transform.Translate (Vector3.up * Time.deltaTime * (Speed * Boss_power + 3));
						}
						if (toTag_V3 <= See_Num / 3) {
							Rot_Speed = 7;
							TurnAround_on = false;
							transform.Translate (Vector3.up * Time.deltaTime * (Speed * Boss_power + 5));
						}
				


							Tank_rot_z = Tank_rot_z_temp;
							transform.localEulerAngles = new Vector3 (
								0,
								0, 
								Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, Rot_Speed * Time.deltaTime))
							;

							//释放技能
							if (Skill1_on) {
								if (toTag_V3 <= 10) {
									if ((Sneak_CD += Time.deltaTime) >= 1.5 && Sneak_on) {
										Sneak_CD = 0;
										Sneak_on = false;
									Npc_an.Play ("Run");
									Instantiate (Sneak_on_effect, transform.position, transform.rotation);
									}
									if ((Sneak_CD += Time.deltaTime) >= 1 && !Sneak_on) {
										Sneak_CD = 0;
										Sneak_on = true;
									}
								}
								// The stealth-dash phase lasts 12 seconds of chasing.
								if ((Skill1_timer += Time.deltaTime) >= 12) {
									Skill1_timer = 0;
									Skill1_on = false;
								}
							}

							Skill2_laser_fire.gameObject.SetActive (false);
							Skill2_laser.gameObject.SetActive (false);
							// A laser starts after 15 seconds, but only when the player is beyond
							// See_Num/3. It begins 30 degrees to one side of the target bearing
							// and sweeps toward 30 degrees on the other side.
							if ((Skill2_timer += Time.deltaTime) >= 15 && toPlayer_V3 > See_Num / 3) {
								Skill2_timer = 0;
								Skill2_on = true;
								Skill2_temp = Random.Range (0, 2);
								switch (Skill2_temp) {
								case 0:
								Skill2_Rot = Tank_rot_z_temp - 30;
								Skill2_Rot_Max = Tank_rot_z_temp + 30;
									break;
								default:
								Skill2_Rot = Tank_rot_z_temp + 30;
								Skill2_Rot_Max = Tank_rot_z_temp - 30;
									break;
								}
							transform.localEulerAngles = new Vector3 (0, 0, Skill2_Rot);
							}
					}


				// Between dash phases the boss stays in stealth for 4 seconds before Skill1
				// restarts.
				if (!Skill1_on) {
					Sneak_on = true;
					if ((Skill1_timer += Time.deltaTime) >= 4) {
						Skill1_timer = 0;
						Skill1_on = true;
						}
					}
				


				// After a 1 second wind-up it turns 8 degrees per second and fires two bullets
				// from HitDian about every 0.1 seconds. The 60 degree arc would take 7.5 seconds,
				// so the 6 second cap ends it at about 40 degrees.
				if (Skill2_on) {
					Npc_an.Play("Hit");
					Skill2_laser_fire.gameObject.SetActive (true);
					Sneak_on = false;
					if ((Skill2_CD_1 += Time.deltaTime) >= 1) {
						Skill2_Rot = Mathf.MoveTowardsAngle (Skill2_Rot, Skill2_Rot_Max, Time.deltaTime * 8);
						transform.localEulerAngles = new Vector3 (0, 0, Skill2_Rot);
						Skill2_laser.gameObject.SetActive (true);
						if ((Skill2_CD_2 += Time.deltaTime) >= 0.1) {
							Skill2_CD_2 = 0;
							Instantiate (Skill2_bullet_obj1, HitDian.transform.position, HitDian.transform.rotation);
							Instantiate (Skill2_bullet_obj2, HitDian.transform.position, HitDian.transform.rotation);
						}
					}

					if (Skill2_Rot == Skill2_Rot_Max || Skill2_CD_1 >= 6) {
						Npc_an.Play("Run");
						Skill2_CD_1 = 0;
						// Next laser wait restarts at -5 to 4, so it comes 11 to 20 seconds later;
						// facing snaps back and the dash phase begins at once.
						Skill2_timer = UnityEngine.Random.Range (-5, 5);
						Skill2_on = false;
						Skill2_laser_fire.gameObject.SetActive (false);
						Skill2_laser.gameObject.SetActive (false);
						transform.localEulerAngles = new Vector3 (0,0,Tank_rot_z_temp);
						Skill1_on = true;
					}

				}
						// Clears the contact-hit cooldown after 0.5 seconds; this only ticks while
						// chasing.
						if (Skill1_Can) {
							if ((Skill1_CD += Time.deltaTime) >= 0.5) {
								Skill1_CD = 0;
								Skill1_Can = false;
							}
						}
					}
				}
		}
	}

	private void OnTriggerEnter2D (Collider2D other)
	{

		// Dead or out-of-range bosses ignore every trigger.
		if (!Dead && !SeeOut) {

			if (other.CompareTag ("Player")) {


				if (!Skill1_Can) {
					Instantiate (Skill1_Hit_obj, HitDian.transform.position, HitDian.transform.rotation);
					Skill1_Can = true;
				}
			}
			if (other.CompareTag ("Apc")) {


				if (!Skill1_Can) {
					Instantiate (Skill1_Hit_obj, HitDian.transform.position, HitDian.transform.rotation);
					Skill1_Can = true;
				}
			}

			// Touching scenery, the player or an Apc drops the boss into stealth at once, so it
			// passes through until the dash cycle clears Sneak_on.
			if (other.CompareTag ("Scene") || other.CompareTag ("Player") || other.CompareTag ("Apc")) {
				Sneak_on = true;
				tag = "Untagged";
				CC1.isTrigger = true;
				CC2.isTrigger = true;
			}
				
				



			// Crit when the 0 to 100 roll is at or below Game.Crit. Example: Atk 1000, Def_all 0.5
			// and AtkDef 100 deal 600, or 900 on a crit. Damage is at least 1.
			if (other.CompareTag ("Player_Zhupao_Hit") || other.CompareTag ("Player_Fupao_Hit") || other.CompareTag ("Player_Se_Hit")) {
				if (!Sneak_on) {
					BeHit_InOut = true;
					Behit_crit = UnityEngine.Random.Range (0, 101);
					if (Behit_crit > Game.Crit) {
						Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
						Hp -= Behit_atk;
						UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
					}
					if (Behit_crit <= Game.Crit) {
						Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
						Hp -= Behit_atk;
						UI_fire.Tip (UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
					}

					NpcView ();
				}
			}
			// Apc hits get no crit and no flat bonus, only defense-reduced attack.
			if (other.CompareTag ("Apc_Zhupao_Hit") || other.CompareTag ("Apc_Fupao_Hit") || other.CompareTag ("Apc_Se_Hit")) {
				if (!Sneak_on) {
					BeHit_InOut = true;
					Behit_atk = Mathf.Clamp ((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
					Hp -= Behit_atk;
					UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
					NpcView ();
				}
			}
			// Main-gun bonus proc: 1 in 20, or 1 in 10 with the lock UI on. It deals half attack,
			// ignoring both defense and stealth.
			if (other.CompareTag ("Player_Zhupao_Hit")) {
			

				int Null = 100;

				if (!Player.Lock_Tag_UI_on) {
					Null = UnityEngine.Random.Range (0, 20);
				}
				if (Player.Lock_Tag_UI_on) {
					Null = UnityEngine.Random.Range (0, 10);
				}
				if (Null == 0) {
					Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * 0.5f), 1, 99999999);
					Hp -= Behit_atk;
					UI_fire.Tip (UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
					UI_fire.Tip (UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
				}
				NpcView ();
			}

			// Armor break lands 1 time in 5 and restarts its 5 second timer.
			if (other.CompareTag ("Player_debuff_def")) {
				Debuff_temp = UnityEngine.Random.Range (0, 5);
				if (Debuff_temp == 0) {
					UI_fire.Tip (UI_fire.Color_Red, "破甲", transform.position, 0);
					Debuff_def_on = true;
					Debuff_def_timer = 0;
				}
				NpcView ();
			}
			// Dizzy lands 1 time in 5 and restarts its 5 second timer.
			if (other.CompareTag ("Player_debuff_dizzy")) {
				Debuff_temp = UnityEngine.Random.Range (0, 5);
				if (Debuff_temp == 0) {
					UI_fire.Tip (UI_fire.Color_Red, "昏眩", transform.position, 0);
					Debuff_dizzy_on = true;
					Debuff_dizzy_timer = 0;
				}
				NpcView ();
			}

			if (other.CompareTag ("Npc_buff_hpup")) {

				// Excess healing is clamped to Hp_max by the next LateUpdate.
				Hp += Game.Npc_buff_hpup;
				UI_fire.Tip (UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);

				NpcView ();
			
			}
		}
	}

	private void OnTriggerExit2D (Collider2D other)
	{
	}

	/// <summary>
	/// Repeats contact hits each physics step while touching, gated by the Skill1_Can cooldown and
	/// skipped while dizzy; unlike the enter handler, it ignores SeeOut.
	/// </summary>
	private void OnTriggerStay2D (Collider2D other)
	{
		if (!Dead) {
			if (other.CompareTag ("Player")) {


				if (!Skill1_Can && !Debuff_dizzy_on) {
					Instantiate (Skill1_Hit_obj, HitDian.transform.position, HitDian.transform.rotation);
					Skill1_Can = true;
				}
			}
			if (other.CompareTag ("Apc")) {

				if (!Skill1_Can && !Debuff_dizzy_on) {
					Instantiate (Skill1_Hit_obj, HitDian.transform.position, HitDian.transform.rotation);
					Skill1_Can = true;
				}
			}

			if (other.CompareTag ("Scene") || other.CompareTag ("Player") || other.CompareTag ("Apc")) {
				Sneak_on = true;
				tag = "Untagged";
				CC1.isTrigger = true;
				CC2.isTrigger = true;
			}
		}
	}

	private void OnMouseDown ()
	{
		if (!UI_fire.UI_open) {
			if (Player.Lock_Tag_UI_on) {
				if (!Dead) {
					// With the lock UI active, clicking a living boss makes it the locked target
					// by its unique name.
					Game.TagLock_NpcName = name;
				}
			}
		}
	}
}
