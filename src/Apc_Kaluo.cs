/*
 * Runs a companion unit that follows the player, fights nearby enemies, and keeps its health and
 * its team-UI slot in shared static state. Start loads the saved Hp and sets up visuals.
 * LateUpdate runs each frame while the UI is closed: every 0.2 s it refreshes distances, the team
 * slot and the engage range, and every frame it ticks regen, saving, recall, skills and debuffs,
 * then retreats the unit when Hp reaches 0. FixedUpdate reads the distances and skill flags that
 * LateUpdate sets, and either walks back to the player or turns on the target to run, shoot or
 * dash. The trigger callbacks apply damage, debuffs and heals, and start the melee skill.
 */
using UnityEngine;

public class Apc_Kaluo : MonoBehaviour
{
	/// <summary>
	/// Current target position, set each frame from the locked or nearest NPC; a value equal to
	/// Game.Null_V3 means there is no target.
	/// </summary>
	private Vector3 Tag_v3 = Game.Null_V3;

	/// <summary>
	/// Accumulates frame time so the distance and slot refresh runs only every 0.2 s.
	/// </summary>
	private float ReTurnCD;

	/// <summary>
	/// Dodge threshold. A hit lands only when a 0..100 roll is at least this, so 30 gives 71 of 101
	/// outcomes. Smoke raises it to 80.
	/// </summary>
	private int Miss_min = 30;

	private float toPlayer_V3;

	private float RotV3_z_temp;

	/// <summary>
	/// Engage range compared with toNpc_V3. Beyond it the unit follows the player instead of
	/// fighting.
	/// </summary>
	private int See_Num;

	private float toNpc_V3;

	private float Tank_rot_z;

	private float Tank_rot_z_temp;

	/// <summary>
	/// Set when damage lands and cleared after 0.1 s; while set, movement and melee are frozen.
	/// </summary>
	private bool Behitting;

	private float Behitting_timer;

	private float Speed;

	public Animator Skill1_an_1;

	public Animator Skill1_an_2;

	public Animator Skill2_an;

	public Animator Skill3_an;

	public GameObject Hitdian_hit;

	public GameObject Hitdian_fire;

	public GameObject Hit_obj;

	public GameObject Bullet_obj;

	public GameObject Sprint_obj;

	private string Name;

	/// <summary>
	/// Static, so every instance and the team UI share one value.
	/// </summary>
	public static int Hp;

	public static int Hp_max;

	/// <summary>
	/// Base defence. Def_all_temp holds the effective value after debuffs, and Def_all is the
	/// damage fraction derived from it.
	/// </summary>
	private int Def_all_value;

	private int Def_all_temp;

	private float Def_all;

	private float Save_timer;

	public Animator Apc_an;

	private int Behit_crit;

	private int Behit_atk;

	private bool InSmoke_on;

	private float InSmoke_tiemr;

	private int Miss_temp;

	private int Debuff_temp;

	private bool Debuff_def_on;

	private float Debuff_def_timer;

	private bool Debuff_dizzy_on;

	private float Debuff_dizzy_timer;

	private bool Debuff_poison_on;

	private float Debuff_poison_timer;

	private float Debuff_poison_HitCd;

	private bool Dead;

	private float Dead_timer;

	private bool Skill1_on;

	private float Skill1_timer;

	private int Skill1_temp;

	private bool Skill2_on;

	private float Skill2_timer;

	private float Skill2_cd;

	private bool Skill3_on;

	private float Skill3_timer;

	private float Skill3_cd;

	private int Skill3_hit;

	public GameObject Skill3_obj;

	public GameObject Canying_obj;

	private bool BeHitSay_on;

	private float BeHitSay_timer;

	private float Near_value;

	private bool Wait_on;

	private float Wait_cd;

	/// <summary>
	/// Team slot 1..3 held by this unit, or 0 while unassigned, which makes the next refresh claim
	/// a slot.
	/// </summary>
	private int Game_ApcV3_num;

	private bool TeamSkill_on;

	private float TeamSkill_timer;

	private float TeamSkill_cd;

	private bool TeamSkill_Ready;

	private bool GoAway_on;

	// Use this for initialization
	void Start()
	{
		Name = "卡洛";
		Hp_max = 12000;
		// Restores saved health, or full health when nothing has been saved.
		Hp = PlayerPrefs.GetInt("Apc_Kaluo_Hp", Hp_max);
		Def_all_value = 400;
		Skill1_on = false;
		Skill2_on = false;
		Skill3_on = false;
		Dead = false;
		GetComponent<TrailRenderer>().enabled = false;
		Skill3_obj.gameObject.SetActive(false);
		Game_ApcV3_num = 0;
		Game_Team.ReTurnV3();
	}

	void LateUpdate()
	{
		if (UI_fire.UI_open == false)
		{
			if ((ReTurnCD += Time.deltaTime) >= 0.2f)
			{
				ReTurnCD = 0f;
				// Planar distance: z is ignored, so only x and y matter.
				toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
				toNpc_V3 = Mathf.Sqrt((Tag_v3.x - transform.position.x) * (Tag_v3.x - transform.position.x) + (Tag_v3.y - transform.position.y) * (Tag_v3.y - transform.position.y));
				switch (Game_ApcV3_num)
				{
				// While this unit holds a slot it publishes its position and stats to the team UI
				// and consumes a pending team-skill press. If another name owns the slot, the unit
				// drops to 0 and claims again.
				case 1:
					if (Game.Apc1_name == Name)
					{
						Game.Apc1_V3 = transform.position;
						Game_Team.UI_apc1_name = Name;
						Game_Team.UI_apc1_hp = Hp;
						Game_Team.UI_apc1_hpMax = Hp_max;
						Game_Team.UI_apc1_TankOff = true;
						Game_Team.UI_apc1_skill_can = TeamSkill_Ready;
						if (Game_Team.UI_apc1_skill_on)
						{
							TeamSkill_on = true;
							Game_Team.UI_apc1_skill_on = false;
						}
					}
					if (Game.Apc1_name != Name)
					{
						Game_ApcV3_num = 0;
					}
					break;
				case 2:
					if (Game.Apc2_name == Name)
					{
						Game.Apc2_V3 = transform.position;
						Game_Team.UI_apc2_name = Name;
						Game_Team.UI_apc2_hp = Hp;
						Game_Team.UI_apc2_hpMax = Hp_max;
						Game_Team.UI_apc2_TankOff = true;
						Game_Team.UI_apc2_skill_can = TeamSkill_Ready;
						if (Game_Team.UI_apc2_skill_on)
						{
							TeamSkill_on = true;
							Game_Team.UI_apc2_skill_on = false;
						}
					}
					if (Game.Apc2_name != Name)
					{
						Game_ApcV3_num = 0;
					}
					break;
				case 3:
					if (Game.Apc3_name == Name)
					{
						Game.Apc3_V3 = transform.position;
						Game_Team.UI_apc3_name = Name;
						Game_Team.UI_apc3_hp = Hp;
						Game_Team.UI_apc3_hpMax = Hp_max;
						Game_Team.UI_apc3_TankOff = true;
						Game_Team.UI_apc3_skill_can = TeamSkill_Ready;
						if (Game_Team.UI_apc3_skill_on)
						{
							TeamSkill_on = true;
							Game_Team.UI_apc3_skill_on = false;
						}
					}
					if (Game.Apc3_name != Name)
					{
						Game_ApcV3_num = 0;
					}
					break;
				// Checks run in slot order 3, 2, 1 and the last match wins, so the unit ends up in
				// the lowest slot that is free or already carries its Name. With slots 1 and 3
				// free it settles on 1.
				default:
					if (Game.Apc3_V3 == Game.Null_V3 || Game.Apc3_name == Name)
					{
						Game_ApcV3_num = 3;
						Game.Apc3_name = Name;
					}
					if (Game.Apc2_V3 == Game.Null_V3 || Game.Apc2_name == Name)
					{
						Game_ApcV3_num = 2;
						Game.Apc2_name = Name;
					}
					if (Game.Apc1_V3 == Game.Null_V3 || Game.Apc1_name == Name)
					{
						Game_ApcV3_num = 1;
						Game.Apc1_name = Name;
					}
					break;
				}
				// Clamped only at refresh time, so regen or heals may briefly exceed Hp_max.
				Hp = Mathf.Clamp(Hp, 0, Hp_max);
				// Example: Def_all_temp 400 and Game_Def 400 give 0.5, which halves damage. Under
				// the armour debuff, 200/(400+200) gives about 0.33.
				Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
				// Engage range: 12 or 16 outside boss fights and 16 or 18 in them, chosen by
				// Game.Tank_Or_Human.
				if (!Game.Boss_on)
				{
					if (Game.Tank_Or_Human == 1)
					{
						See_Num = 12;
					}
					else
					{
						See_Num = 16;
					}
				}
				else if (Game.Tank_Or_Human == 1)
				{
					See_Num = 16;
				}
				else
				{
					See_Num = 18;
				}
			}
			if (!Dead)
			{
				// A locked target takes priority over the nearest NPC.
				if (Game.TagLock_NpcName != string.Empty && Game.TagLock_NpcV3 != Game.Zero_V3)
				{
					Tag_v3 = Game.TagLock_NpcV3;
				}
				else
				{
					Tag_v3 = Game.Near_NpcV3;
				}
				// Once per second it regenerates Hp_max/1000 (12 at 12000) and saves Hp.
				if ((Save_timer += Time.deltaTime) >= 1f)
				{
					Save_timer = 0f;
					Hp += (int)((float)Hp_max / 1000f);
					PlayerPrefs.SetInt("Apc_Kaluo_Hp", Hp);
				}
				// Recall: it moves beside the recall point, counts itself in Apc_ComeBack_Temp,
				// and frees its slot so it claims one again.
				if (Game_Team.Apc_ComeBack_on)
				{
					Game_ApcV3_num = 0;
					base.transform.position = new Vector3(Game_Team.Apc_ComeBack_V3.x - 0.1f, Game_Team.Apc_ComeBack_V3.y + 0.1f, 0f);
					Game_Team.Apc_ComeBack_Temp++;
				}
				// Outside combat, a team-skill press or drifting 50 units away teleports the unit
				// next to the player. Zeroing toPlayer_V3 keeps this from repeating before the
				// next refresh.
				if (!Game.IsFire && (TeamSkill_on || toPlayer_V3 >= 50f) && !Debuff_dizzy_on)
				{
					toPlayer_V3 = 0f;
					UI_fire.Tip(UI_fire.Color_White, "跟上", Game.Player_V3, 1);
					TeamSkill_on = false;
					Game_ApcV3_num = 0;
					base.transform.position = new Vector3(Game.Player_V3.x + 0.1f, Game.Player_V3.y + 0.1f, 0f);
				}
				// In combat, a press while the cooldown is 0 shows a tip and starts a 60 s
				// cooldown. Otherwise it shows the remaining seconds.
				if (Game.IsFire && TeamSkill_on && !Debuff_dizzy_on)
				{
					TeamSkill_on = false;
					if (TeamSkill_cd <= 0f)
					{
						UI_fire.Tip(UI_fire.Color_White, "我还没有技能..", base.transform.position, 2);
						TeamSkill_cd = 60f;
					}
					else
					{
						UI_fire.Tip(UI_fire.Color_White, "未准备 [" + TeamSkill_cd.ToString("0.0") + "s]", base.transform.position, 2);
					}
				}
				// Follow tolerance grows with the slot number so units spread out. Slot 2 outside
				// a safe zone gives 1.5; inside it gives 0.7.
				if (!Game.Safe_on)
				{
					Speed = 1.2f;
					Near_value = 0.5f + (float)Game_ApcV3_num * 0.5f;
				}
				if (Game.Safe_on)
				{
					Speed = 0.5f;
					Near_value = 0.1f + (float)Game_ApcV3_num * 0.3f;
				}
				if (Behitting && (Behitting_timer += Time.deltaTime) >= 0.1f)
				{
					Behitting_timer = 0f;
					Behitting = false;
				}
				// Melee lasts 0.5 s and cancels shooting.
				if (Skill1_on)
				{
					Skill2_on = false;
					if ((Skill1_timer += Time.deltaTime) >= 0.5f)
					{
						Skill1_timer = 0f;
						Skill1_on = false;
					}
				}
				// One timer serves both phases: 3 s of idle time turn shooting on, then the same
				// timer counts 4 s of shooting before it turns off.
				if (!Skill1_on && !Skill2_on && !Skill3_on && (Skill2_timer += Time.deltaTime) >= 3f)
				{
					Skill2_timer = 0f;
					Skill2_on = true;
				}
				if (Skill2_on && (Skill2_timer += Time.deltaTime) >= 4f)
				{
					Skill2_timer = 0f;
					Skill2_on = false;
				}
				// The dash skill starts after 8 s of time without dash or melee and cancels
				// shooting. FixedUpdate ends it after five dashes.
				if (!Skill3_on && !Skill1_on && (Skill3_timer += Time.deltaTime) >= 8f)
				{
					Skill3_timer = 0f;
					Skill3_on = true;
					Skill2_on = false;
				}
				// OnTriggerStay2D keeps re-arming this, so the higher dodge threshold lasts while
				// in smoke and for up to 1 s after.
				if (InSmoke_on)
				{
					Miss_min = 80;
					if ((InSmoke_tiemr += Time.deltaTime) >= 1f)
					{
						InSmoke_tiemr = 0f;
						InSmoke_on = false;
						Miss_min = 30;
					}
				}
				// Armour break halves defence for 5 s. Outside it the base value is restored each
				// frame.
				if (Debuff_def_on)
				{
					Def_all_temp = Def_all_value / 2;
					if ((Debuff_def_timer += Time.deltaTime) >= 5f)
					{
						Debuff_def_timer = 0f;
						Debuff_def_on = false;
					}
				}
				if (!Debuff_def_on)
				{
					Def_all_temp = Def_all_value;
				}
				// Stun replays the Dead animation for 5 s. FixedUpdate, melee and clicks are
				// blocked meanwhile.
				if (Debuff_dizzy_on)
				{
					Apc_an.Play("Dead");
					if ((Debuff_dizzy_timer += Time.deltaTime) >= 5f)
					{
						Debuff_dizzy_timer = 0f;
						Debuff_dizzy_on = false;
						Apc_an.Play("Behit");
					}
				}
				// Poison lasts 5 s and deals Hp_max/60 (200) each second.
				if (Debuff_poison_on)
				{
					if ((Debuff_poison_timer += Time.deltaTime) >= 5f)
					{
						Debuff_poison_timer = 0f;
						Debuff_poison_on = false;
					}
					if ((Debuff_poison_HitCd += Time.deltaTime) >= 1f)
					{
						Debuff_poison_HitCd = 0f;
						int hurt_poison = (int)((float)Hp_max / 60f);
						Hp -= hurt_poison;
						UI_fire.Tip(UI_fire.Color_Purple, "-" + hurt_poison, transform.position);
					}
				}
				if (BeHitSay_on && (BeHitSay_timer += Time.deltaTime) >= 2f)
				{
					BeHitSay_timer = 0f;
					BeHitSay_on = false;
				}
				if (TeamSkill_cd > 0f)
				{
					TeamSkill_cd -= Time.deltaTime;
					TeamSkill_Ready = false;
				}
				if (TeamSkill_cd <= 0f)
				{
					TeamSkill_Ready = true;
				}
			}
			// Retreat runs even while Dead. Hp is refilled and saved before the object is
			// disabled, so the unit returns at full health. It also leaves the team and loses 5
			// feel.
			if (Hp <= 0)
			{
				Hp = Hp_max;
				PlayerPrefs.SetInt("Apc_Kaluo_Hp", Hp_max);
				Game_Team.ReTurnV3();
				UI_fire.Tip(UI_fire.Color_White, Name + "：撤退！", transform.position, 1);
				Game_Team.Apc_Kaluo_on = 0;
				PlayerPrefs.SetInt("Apc_Kaluo_on", 0);
				Game_Team.Apc_Kaluo_feel -= 5;
				PlayerPrefs.SetInt("Apc_Kaluo_feel", Game_Team.Apc_Kaluo_feel);
				base.gameObject.SetActive(false);
			}
		}
	}

	void FixedUpdate()
	{
		if (!UI_fire.UI_open && !Dead && !Debuff_dizzy_on)
		{
			// Follow mode, used when not in combat or when the target is out of range.
			if (!Game.IsFire || toNpc_V3 > (float)See_Num)
			{
				GetComponent<TrailRenderer>().enabled = false;
				Skill3_obj.gameObject.SetActive(false);
				// Moves only when outside a square of half-width Near_value around the player.
				// Otherwise it idles after 1 s.
				if (transform.position.x > Game.Player_V3.x + Near_value || transform.position.y > Game.Player_V3.y + Near_value || transform.position.x < Game.Player_V3.x - Near_value || transform.position.y < Game.Player_V3.y - Near_value)
				{
					// Heading in degrees (57.29578 is 180/π). The ±90 points transform.up at the
					// player: a player directly to the right gives atan 0 minus 90, which is -90
					// and faces +x.
					Tank_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Game.Player_V3.y) / (transform.position.x - Game.Player_V3.x));
					if (transform.position.x - Game.Player_V3.x < 0f)
					{
						Tank_rot_z -= 90f;
					}
					else
					{
						Tank_rot_z += 90f;
					}
					if (!UI_NpcSay.NpcSay_on && !Behitting)
					{
						// Turns at up to 1000 degrees per second, then moves forward along the
						// facing.
						base.transform.localEulerAngles = new Vector3(0f, 0f, Mathf.MoveTowardsAngle(base.transform.localEulerAngles.z, Tank_rot_z, 1000f * Time.deltaTime));
						base.transform.Translate(Vector3.up * Time.deltaTime * Speed);
						if (!Game.Safe_on)
						{
							Apc_an.Play("Run");
						}
						if (Game.Safe_on)
						{
							Apc_an.Play("Move");
						}
						Wait_on = false;
					}
				}
				else if (Wait_on == false && (Wait_cd += Time.deltaTime) >= 1f)
				{
					Wait_cd = 0f;
					Wait_on = true;
					if (!Game.Safe_on)
					{
						Apc_an.Play("Wait");
					}
					if (Game.Safe_on)
					{
						Apc_an.Play("Stand");
					}
				}
			}
			// Combat mode needs combat on and the target within See_Num.
			if (!Game.IsFire || !(toNpc_V3 <= (float)See_Num))
			{
				return;
			}
			if (Tag_v3 == Game.Null_V3)
			{
				Apc_an.Play("Wait");
			}
			if (!(Tag_v3 != Game.Null_V3))
			{
				return;
			}
			Tank_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_v3.y) / (transform.position.x - Tag_v3.x));
			if (transform.position.x - Tag_v3.x < 0f)
			{
				Tank_rot_z -= 90f;
			}
			else
			{
				Tank_rot_z += 90f;
			}
			base.transform.localEulerAngles = new Vector3(0f, 0f, Mathf.MoveTowardsAngle(base.transform.localEulerAngles.z, Tank_rot_z, 1000f * Time.deltaTime));
			// Advances when no skill is active or the target is beyond half the range. Integer
			// division makes 16 give 8.
			if (!Skill1_on && !Skill2_on && !Skill3_on || toNpc_V3 > (float)(See_Num / 2))
			{
				if (!Behitting)
				{
					base.transform.Translate(Vector3.up * Time.deltaTime * Speed);
					Apc_an.Play("Run");
					GetComponent<TrailRenderer>().enabled = false;
					Skill3_obj.gameObject.SetActive(false);
				}
			}
			// Within 10 units, shooting spawns one bullet every 0.15 s.
			if (toNpc_V3 <= 10f && Skill2_on)
			{
				if ((Skill2_cd += Time.deltaTime) >= 0.15f)
				{
					Object.Instantiate(Bullet_obj, Hitdian_fire.transform.position, Hitdian_fire.transform.rotation);
					Skill2_an.Play("fire");
					Apc_an.Play("Hit2");
					Skill2_cd = 0f;
				}
				GetComponent<TrailRenderer>().enabled = false;
				Skill3_obj.gameObject.SetActive(false);
			}
			if (!Skill3_on)
			{
				return;
			}
			// Each second it spawns an afterimage and launches the body at speed 12 along its
			// facing. After five launches the skill ends and its visuals are turned off.
			GetComponent<TrailRenderer>().enabled = true;
			if ((Skill3_cd += Time.deltaTime) >= 1f)
			{
				Skill3_cd = 0f;
				Object.Instantiate(Canying_obj, transform.position, transform.rotation);
				base.GetComponent<Rigidbody2D>().velocity = transform.up * 12f;
				Skill3_an.Play("fire");
				Apc_an.Play("Hit3");
				Skill3_hit++;
				Skill3_obj.gameObject.SetActive(true);
			}
			if (Skill3_hit >= 5)
			{
				Skill3_on = false;
				Skill3_hit = 0;
				Skill3_obj.gameObject.SetActive(false);
				GetComponent<TrailRenderer>().enabled = false;
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (!Dead)
		{
			if (other.CompareTag("Npc_Zhupao_Hit") || other.CompareTag("Npc_Fupao_Hit") || other.CompareTag("Npc_Se_Hit"))
			{
				// Random.Range with ints excludes the upper bound, so the roll is 0..100.
				Miss_temp = Random.Range(0, 101);
				if (Miss_temp >= Miss_min)
				{
					// A roll of 30 or less (31 of 101) deals 1.5x. Npc_Atk 1000 with Def_all 0.5
					// gives 500, or 750 as a crit. Damage is never below 1.
					Behit_crit = Random.Range(0, 101);
					if (Behit_crit > 30)
					{
						Behit_atk = Mathf.Clamp((int)((float)Game.Npc_Atk * (1f - Def_all)), 1, 99999999);
						Hp -= Behit_atk;
						UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position);
					}
					if (Behit_crit <= 30)
					{
						Behit_atk = Mathf.Clamp((int)(Game.Npc_Atk * 1.5 * (1f - Def_all)), 1, 99999999);
						Hp -= Behit_atk;
						UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position);
					}
					if (!Debuff_dizzy_on)
					{
						Apc_an.Play("Behit");
						Behitting = true;
					}
				}
				else
				{
					UI_fire.Tip(UI_fire.Color_White, "Miss", transform.position);
				}
			}
			if (other.CompareTag("Npc_debuff_def"))
			{
				Miss_temp = Random.Range(0, 101);
				if (Miss_temp >= Miss_min)
				{
					// After passing the dodge roll, armour break applies with a 1 in 5 chance.
					Debuff_temp = Random.Range(0, 5);
					if (Debuff_temp == 0)
					{
						UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position);
						Debuff_def_on = true;
						Debuff_def_timer = 0f;
					}
				}
			}
			if (other.CompareTag("Npc_debuff_dizzy"))
			{
				Miss_temp = Random.Range(0, 101);
				if (Miss_temp >= Miss_min)
				{
					// Stun has no second roll and restarts its 5 s timer.
					UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position);
					Debuff_dizzy_on = true;
					Debuff_dizzy_timer = 0f;
				}
			}
			if (other.CompareTag("Npc_debuff_poison") || other.CompareTag("Npc_debuff_corrosion"))
			{
				Miss_temp = Random.Range(0, 101);
				if (Miss_temp >= Miss_min)
				{
					Debuff_temp = Random.Range(0, 5);
					if (Debuff_temp == 0)
					{
						UI_fire.Tip(UI_fire.Color_Red, "中毒", transform.position);
						Debuff_poison_on = true;
						Debuff_poison_timer = 0f;
					}
				}
			}
			if (other.CompareTag("Apc_buff_hpup"))
			{
				// Heals bypass the dodge roll. The amount is clamped at the next refresh.
				Hp += Game.Apc_buff_hpup;
				UI_fire.Tip(UI_fire.Color_Green, "生命恢复：" + Game.Apc_buff_hpup, transform.position);
			}
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		if (!Dead)
		{
			// Touching an NPC starts melee. Skill1_on blocks a restart until its 0.5 s window
			// ends, and one of two effect animators is picked at random.
			if (other.CompareTag("Npc") && !Skill1_on && !Behitting && !Debuff_dizzy_on)
			{
				Skill1_on = true;
				Object.Instantiate(Hit_obj, Hitdian_hit.transform.position, Hitdian_hit.transform.rotation);
				Apc_an.Play("Hit1");
				Skill1_temp = Random.Range(0, 2);
				if (Skill1_temp == 0)
				{
					Skill1_an_1.Play("fire");
				}
				else
				{
					Skill1_an_2.Play("fire");
				}
			}
			if (other.CompareTag("inSmoke"))
			{
				InSmoke_on = true;
			}
		}
	}
	private void OnMouseDown()
	{
		if (UI_fire.UI_open || Debuff_dizzy_on)
		{
			return;
		}
		// With the pet viewing mode on, a click shows pet tips instead of dialog. Otherwise it
		// opens dialog 9044 outside combat, or shows a tip in combat.
		if (Game.Pet_UseSee_on)
		{
			UI_fire.Tip(UI_fire.Color_White, "？", transform.position, 1);
			UI_fire.Tip(UI_fire.Color_White, "汪！", Game_Pet.Pet_v3, 1);
			UI_fire.Say_Dog1_on = true;
		}
		else
		{
			if (!Game.IsFire && !UI_NpcSay.NpcSay_on)
			{
				UI_NpcSay.NpcSay_on = true;
				UI_NpcSay.NpcSay_Num = 9044;
			}
			if (Game.IsFire)
			{
				UI_fire.Tip(UI_fire.Color_White, "战斗中，不要分心", Game.Player_V3, 1);
			}
		}
		// The camera pans only when the unit is at least 2 units from the player.
		if (toPlayer_V3 >= 2f)
		{
			MainCamera.LookAtTag(transform.position);
		}
	}
}
