/*
 * Drives one companion unit that fights beside the player. LateUpdate claims one of three team
 * slots on the shared Game and Game_Team statics and publishes position, HP and skill readiness
 * there. It also picks a target, runs the regeneration, debuff and cooldown timers, and withdraws
 * the unit when HP reaches zero. FixedUpdate uses the distances and See_Num from LateUpdate to
 * either follow the player or chase and dash at the target. The trigger callbacks apply hits,
 * debuffs, heals and the unit's own shots, while HP and team state persist through PlayerPrefs.
 */
using UnityEngine;

public class Apc_Nina : MonoBehaviour {
	float ReTurnCD;
	float toPlayer_V3;
	float RotV3_z_temp;
	int See_Num;
	float toNpc_V3;
	float Tank_rot_z;
	bool Behitting;
	float Behitting_timer;
	float Speed;
	bool Firing;
	float Firing_timer;
	int Bullet_temp;
	public GameObject Hit_obj;
	public GameObject Hit_obj2;
	public GameObject Hitdian;
	float Hit_cd_zhupao;
	bool Skill1_on;
	float Skill1_timer;
	public GameObject Canying_obj;
	/// <summary>
	/// Game.Null_V3 marks "no target"; FixedUpdate plays the idle animation instead of chasing
	/// while Tag_v3 equals it.
	/// </summary>
	Vector3 Tag_v3 = Game.Null_V3;
	string Name;
	/// <summary>
	/// Static, so HP and its maximum are shared by every instance and readable by other code
	/// without a reference.
	/// </summary>
	public static int Hp;
	public static int Hp_max;
	int Def_all_value;
	int Def_all_temp;
	float Def_all;
	float Save_timer;
	public Animator Apc_an;
	int Behit_crit;
	int Behit_atk;
	bool InSmoke_on;
	float InSmoke_tiemr;
	/// <summary>
	/// A hit lands only when a 0..100 roll is at least this value: 30 lets 71 of 101 rolls hit, and
	/// smoke's 80 lets 21 through.
	/// </summary>
	int Miss_min = 30;
	int Miss_temp;
	int Debuff_temp;
	bool Debuff_def_on;
	float Debuff_def_timer;
	bool Debuff_dizzy_on;
	float Debuff_dizzy_timer;
	bool Debuff_poison_on;
	float Debuff_poison_timer;
	float Debuff_poison_HitCd;
	bool Dead;
	float Dead_timer;
	bool BeHitSay_on;
	float BeHitSay_timer;
	float Near_value;
	bool Wait_on;
	float Wait_cd;
	/// <summary>
	/// 0 means no team slot; 1 to 3 are the Game.Apc1..Apc3 slots, and the value also widens
	/// Near_value.
	/// </summary>
	int Game_ApcV3_num;
	bool TeamSkill_on;
	float TeamSkill_timer;
	float TeamSkill_cd;
	bool TeamSkill_Ready;
	bool GoAway_on;
	/// <summary>
	/// Restores saved HP, falling back to the 12000 maximum when nothing is stored.
	/// </summary>
	void Start ()
	{
		Name = "尼娜";
		Hp_max = 12000;
		Hp = PlayerPrefs.GetInt ("Apc_Nina_Hp", Hp_max);
		Def_all_value = 400;
		Firing = false;
		GetComponent<TrailRenderer> ().enabled = false;
		Dead = false;
		Game_ApcV3_num = 0;
		Game_Team.ReTurnV3 ();
	}

	// Update is called once per frame
	void LateUpdate ()
	{
		if (!UI_fire.UI_open) {//Open时不反应
			// Distances, slot publishing, the defense ratio and sight range refresh only every 0.2
			// s, so FixedUpdate works with values up to 0.2 s old.
			if ((ReTurnCD += Time.deltaTime) >= 0.2f) {
				ReTurnCD = 0;

				// Planar distance with z ignored; 50 or more out of combat makes the unit teleport
				// back.
				toPlayer_V3 = Mathf.Sqrt ((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
				toNpc_V3 = Mathf.Sqrt ((Tag_v3.x - this.transform.position.x) * (Tag_v3.x - this.transform.position.x) + (Tag_v3.y - this.transform.position.y) * (Tag_v3.y - this.transform.position.y));

				// While the slot name still matches, the unit writes its stats into that slot's UI
				// fields and consumes a skill request from the UI. If another unit took the name,
				// it falls back to 0 and re-claims on the next tick.
				switch (Game_ApcV3_num) {
				case 1://1
					if (Game.Apc1_name == Name) {
						Game.Apc1_V3 = this.transform.position;
						Game_Team.UI_apc1_name = Name;
						Game_Team.UI_apc1_hp = Hp;
						Game_Team.UI_apc1_hpMax = Hp_max;
						Game_Team.UI_apc1_TankOff = true;
						Game_Team.UI_apc1_skill_can = TeamSkill_Ready;
						if (Game_Team.UI_apc1_skill_on) {
							TeamSkill_on = true;
							Game_Team.UI_apc1_skill_on = false;
						}
					}
					if (Game.Apc1_name != Name) {
						Game_ApcV3_num = 0;
					}				
					break;
				case 2://2
					if (Game.Apc2_name == Name) {
						Game.Apc2_V3 = this.transform.position;
						Game_Team.UI_apc2_name = Name;
						Game_Team.UI_apc2_hp = Hp;
						Game_Team.UI_apc2_hpMax = Hp_max;
						Game_Team.UI_apc2_TankOff = true;
						Game_Team.UI_apc2_skill_can = TeamSkill_Ready;
						if (Game_Team.UI_apc2_skill_on) {
							TeamSkill_on = true;
							Game_Team.UI_apc2_skill_on = false;
						}
					}
					if (Game.Apc2_name != Name) {
						Game_ApcV3_num = 0;
					}			
					break;
				case 3://3
					if (Game.Apc3_name == Name) {
						Game.Apc3_V3 = this.transform.position;
						Game_Team.UI_apc3_name = Name;
						Game_Team.UI_apc3_hp = Hp;
						Game_Team.UI_apc3_hpMax = Hp_max;
						Game_Team.UI_apc3_TankOff = true;
						Game_Team.UI_apc3_skill_can = TeamSkill_Ready;
						if (Game_Team.UI_apc3_skill_on) {
							TeamSkill_on = true;
							Game_Team.UI_apc3_skill_on = false;
						}
					}
					if (Game.Apc3_name != Name) {
						Game_ApcV3_num = 0;
					}			
					break;
				default://0
					// Slots are checked 3, then 2, then 1, and every free or already-owned slot
					// gets this Name written; the last match wins, so with all three free the unit
					// ends in slot 1 having written all three names.
					if (Game.Apc3_V3 == Game.Null_V3 || Game.Apc3_name == Name) {
						Game_ApcV3_num = 3;
						Game.Apc3_name = Name;
					} 
					if (Game.Apc2_V3 == Game.Null_V3 || Game.Apc2_name == Name) {
						Game_ApcV3_num = 2;
						Game.Apc2_name = Name;
					} 
					   if (Game.Apc1_V3 == Game.Null_V3 || Game.Apc1_name == Name) {
						Game_ApcV3_num = 1;
						Game.Apc1_name = Name;
					}
					break;
				}
			
				Hp = Mathf.Clamp (Hp, 0, Hp_max);
				// Reduction is def/(enemy def + def): with Game_Def 400 and full defense 400 it is
				// 0.5, and under armor break 200/(400+200) ≈ 0.33.
				Def_all = (float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp);

				// Sight range switches between 12, 16 and 18 depending on boss fights and
				// Tank_Or_Human.
				if (Game.Boss_on == false) {//识敌范围
					if (Game.Tank_Or_Human == 1) {
						See_Num = 12;
					} else {
						See_Num = 16;
					}
				} else {
					if (Game.Tank_Or_Human == 1) {
						See_Num = 16;
					} else {
						See_Num = 18;
					}
				}
			}
			if (!Dead) {
				//识敌机制，Tag>>Near>>null
				if (Game.TagLock_NpcName != string.Empty && Game.TagLock_NpcV3 != Game.Zero_V3) {
					Tag_v3 = Game.TagLock_NpcV3;
				} else {
					Tag_v3 = Game.Near_NpcV3;
				}
				//恢复生命
				if ((Save_timer += Time.deltaTime) >= 1) {
					Save_timer = 0;
					// Regenerates Hp_max/1000 per second, 12 at 12000 max, and saves it; overflow
					// is clamped on the next 0.2 s tick.
					Hp += (int)((float)Hp_max / 1000);
					PlayerPrefs.SetInt ("Apc_Nina_Hp", Hp);
				}
				//tank回归
				if (Game_Team.Apc_ComeBack_on) {
					Game_ApcV3_num = 0;
					this.transform.position = new Vector3 (Game_Team.Apc_ComeBack_V3.x + 0.1f, Game_Team.Apc_ComeBack_V3.y + 0.1f, 0);
					Game_Team.Apc_ComeBack_Temp++;
				}
				//打猎停止tank跟随行动
				if (!Game.IsFire) {
					// Out of combat, a skill request or a 50-unit gap teleports the unit beside
					// the player; dizziness blocks this and leaves TeamSkill_on set until it ends.
					if (TeamSkill_on || toPlayer_V3 >= 50) {//回到player
						if (!Debuff_dizzy_on) {
							toPlayer_V3 = 0;
							UI_fire.Tip (UI_fire.Color_White, "跟上", Game.Player_V3, 1);
							TeamSkill_on = false;
							Game_ApcV3_num = 0;
							this.transform.position = new Vector3 (Game.Player_V3.x + 0.1f, Game.Player_V3.y + 0.1f, 0);
						}
					}
				}
				//战斗统帅
				if (Game.IsFire && TeamSkill_on && !Debuff_dizzy_on) {
					TeamSkill_on = false;
					if (TeamSkill_cd <= 0) {
						UI_fire.Tip (UI_fire.Color_White, "我还没有技能..", this.transform.position, 2);
						TeamSkill_cd = 60;
					} else {
						UI_fire.Tip (UI_fire.Color_White, "未准备 [" + TeamSkill_cd.ToString ("0.0") + "s]", this.transform.position, 2);
					}
				}

			if (!Game.Safe_on) {
				Speed = 1.8f;		
				// Follow distance grows with slot, e.g. slot 2 keeps 1.5 units in the field and
				// 0.7 in safe areas, so units don't pile up.
				Near_value = 0.5f + Game_ApcV3_num * 0.5f;
			}	
			if (Game.Safe_on) {
				Speed = 0.5f;
				Near_value = 0.1f + Game_ApcV3_num * 0.3f;
			}

			//被击时
			if (Behitting) {
				if ((Behitting_timer += Time.deltaTime) >= 0.1f) {
					Behitting_timer = 0;
					Behitting = false;

				}
			}
			//发射时
			if (Firing) {
				// Firing gates OnTriggerStay2D, limiting shots to one per 0.2 s.
				if ((Firing_timer += Time.deltaTime) >= 0.2f) {
					Firing_timer = 0;
					Firing = false;
				}
			}
			//Skill-1
			if (Skill1_on) {
				// Skill1_timer is shared: it times this 0.5 s dash while on and the 6 s charge in
				// FixedUpdate while off, and is zeroed at each switch.
				if ((Skill1_timer += Time.deltaTime) >= 0.5f) {
					Skill1_timer = 0;
					Skill1_on = false;
					GetComponent<TrailRenderer> ().enabled = false;
					Apc_an.Play ("Wait");
				}
			}
			//inSmoke
			if (InSmoke_on) {
				// OnTriggerStay2D re-sets InSmoke_on each step in smoke; renewal doesn't reset the
				// timer, so the flag clears each second and is set again on the next step.
				Miss_min = 80;
				if ((InSmoke_tiemr += Time.deltaTime) >= 1) {
					InSmoke_tiemr = 0;
					InSmoke_on = false;
					Miss_min = 30;
				}
			}
			//Def_Debuff
			if (Debuff_def_on) {
				// Armor break halves defense for 5 s; a new break restarts the timer rather than
				// stacking.
				Def_all_temp = Def_all_value / 2;
				if ((Debuff_def_timer += Time.deltaTime) >= 5) {
					Debuff_def_timer = 0;
					Debuff_def_on = false;
				}
			} 
			if (!Debuff_def_on) {
				Def_all_temp = Def_all_value;
			}
			//dizzyAll
			if (Debuff_dizzy_on) {
				// Dizziness replays "Dead" every frame for 5 s and blocks moving, shooting, the
				// hit animation and clicks.
				Apc_an.Play ("Dead");
				if ((Debuff_dizzy_timer += Time.deltaTime) >= 5) {
					Debuff_dizzy_timer = 0;
					Debuff_dizzy_on = false;
					Apc_an.Play ("BeHit");
				}
			}
			//poison
			if (Debuff_poison_on) {
				if ((Debuff_poison_timer += Time.deltaTime) >= 5) {
					Debuff_poison_timer = 0;
					Debuff_poison_on = false;
				}
				if ((Debuff_poison_HitCd += Time.deltaTime) >= 1) {
					Debuff_poison_HitCd = 0;

						int hitpoison;
						// Poison takes Hp_max/60 per second, 200 at 12000 max, for 5 s; HP may
						// drop below zero and the check below catches it this frame.
						hitpoison = (int)((float)Hp_max / 60);
						Hp -= hitpoison;
						UI_fire.Tip (UI_fire.Color_Purple, "-" + hitpoison, this.transform.position, 0);
	
				}
			}



			//说话
			if (BeHitSay_on) {
				if ((BeHitSay_timer += Time.deltaTime) >= 2) {
					BeHitSay_timer = 0;
					BeHitSay_on = false;
				}
			}
			//战斗统帅CD
			if (TeamSkill_cd > 0) {
				TeamSkill_cd -= Time.deltaTime;
				TeamSkill_Ready = false;
			}
			if (TeamSkill_cd <= 0) {
				TeamSkill_Ready = true;
			}
			}

			//死亡
			if (Hp <= 0) {
				Hp = Hp_max;
				PlayerPrefs.SetInt ("Apc_Nina_Hp", Hp_max);
				Game_Team.ReTurnV3 ();
				UI_fire.Tip (UI_fire.Color_White, Name + "：撤退！", this.transform.position, 1);

				Game_Team.Apc_Nina_on = 0;
				PlayerPrefs.SetInt ("Apc_Nina_on", 0);
				Game_Team.Apc_Nina_feel -= 5;
				PlayerPrefs.SetInt ("Apc_Nina_feel", Game_Team.Apc_Nina_feel);
				gameObject.SetActive (false);
			}
		}
	}

	void FixedUpdate ()
	{
		if (!UI_fire.UI_open) {//Open时不反应
			if (!Dead && !Debuff_dizzy_on) {

				// Follows the player when not in combat or when the target is beyond sight, moving
				// only outside a square of half-width Near_value.
				if (!Game.IsFire || toNpc_V3 > See_Num) {

					if (this.transform.position.x > Game.Player_V3.x + Near_value || this.transform.position.y > Game.Player_V3.y + Near_value || this.transform.position.x < Game.Player_V3.x - Near_value || this.transform.position.y < Game.Player_V3.y - Near_value) {
						// 57.29578 converts radians to degrees; the ±90 turns the direction into a
						// z rotation for local up, which Translate moves along. E.g. player
						// straight right: atan(0)=0 and dx<0 give -90, pointing up along +x.
						Tank_rot_z = 57.29578f * Mathf.Atan ((this.transform.position.y - Game.Player_V3.y) / (this.transform.position.x - Game.Player_V3.x));
						if (this.transform.position.x - Game.Player_V3.x < 0) {
							Tank_rot_z = Tank_rot_z - 90;	
						} else {
							Tank_rot_z = Tank_rot_z + 90;	
						}												
						if (!Firing && !UI_NpcSay.NpcSay_on && !Behitting) {
							this.transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (this.transform.localEulerAngles.z, Tank_rot_z, 1000 * Time.deltaTime));
							this.transform.Translate (Vector3.up * Time.deltaTime * Speed);
							if (!Game.Safe_on) {
								Apc_an.Play ("Run");
							}
							if (Game.Safe_on) {
								Apc_an.Play ("Move");
							}
							Wait_on = false;
						}
					} else {
						if (!Wait_on) {
							// After 1 s inside the square the idle animation plays once; Wait_on
							// stops replays until the unit moves.
							if ((Wait_cd += Time.deltaTime) >= 1) {
								Wait_cd = 0;
								Wait_on = true;
								if (!Game.Safe_on) {
									Apc_an.Play ("Wait");
								}
								if (Game.Safe_on) {
									Apc_an.Play ("Stand");
								}
							}
						}
					}
				}

				// In combat with a target in sight, the unit turns and drives at it using the same
				// angle formula.
				if (Game.IsFire && toNpc_V3 <= See_Num) {
					if (Tag_v3 == Game.Null_V3) {
						Apc_an.Play ("Wait");
					}
					if (Tag_v3 != Game.Null_V3) {
						
						Tank_rot_z = 57.29578f * Mathf.Atan ((this.transform.position.y - Tag_v3.y) / (this.transform.position.x - Tag_v3.x));
						if (this.transform.position.x - Tag_v3.x < 0) {
							Tank_rot_z = Tank_rot_z - 90;	
						} else {
							Tank_rot_z = Tank_rot_z + 90;	
						}					
						if (!Firing && !UI_NpcSay.NpcSay_on && !Behitting) {
							this.transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (this.transform.localEulerAngles.z, Tank_rot_z, 1000 * Time.deltaTime));
							this.transform.Translate (Vector3.up * Time.deltaTime * Speed);
							Apc_an.Play ("Run");							
						}
						//Skil-1
						if (!Skill1_on && !Firing) {
							// After 6 s of charge it spawns Canying_obj at its pose, enables the
							// trail and sets velocity 2 along its facing; LateUpdate ends the
							// dash.
							if ((Skill1_timer += Time.deltaTime) >= 6) {
								Instantiate (Canying_obj, transform.position, transform.rotation);
								GetComponent<TrailRenderer> ().enabled = true;
								GetComponent<Rigidbody2D> ().velocity = transform.up * 2f;
								Apc_an.Play ("Run");
								Skill1_on = true;
								Skill1_timer = 0;
							} 						 
						}
					}
				}		



			}
		}
	}
		
	void OnTriggerEnter2D(Collider2D other)
	{
		if (!Dead) {
			//hitSelf
			if (other.CompareTag ("Npc_Zhupao_Hit") || other.CompareTag ("Npc_Fupao_Hit")  || other.CompareTag ("Npc_Se_Hit")) {
				// Integer Random.Range excludes the max, giving 0..100. A crit roll of 30 or less
				// (31 of 101) deals 1.5x, minimum 1: Npc_Atk 1000 with Def_all 0.5 gives 500, or
				// 750 on a crit.
				Miss_temp = Random.Range (0, 101);
				if (Miss_temp >= Miss_min) {//躲避率
					Behit_crit = Random.Range (0, 101); //暴击率
					if (Behit_crit > 30) {
						Behit_atk = Mathf.Clamp ((int)((float)Game.Npc_Atk * (1 - Def_all)), 1, 99999999);
						Hp -= Behit_atk;
						UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);
					} 
					if (Behit_crit <= 30) {
						Behit_atk = Mathf.Clamp ((int)(Game.Npc_Atk * 1.5 * (1 - Def_all)), 1, 99999999);
						Hp -= Behit_atk;
						UI_fire.Tip (UI_fire.Color_Yellow, "-" + Behit_atk, this.transform.position, 0);
					}
					if (!Debuff_dizzy_on) {
						Apc_an.Play ("BeHit");
						Behitting = true;
					}
				} else {
					UI_fire.Tip (UI_fire.Color_White, "Miss", this.transform.position, 0);
				}
			} 
			//debuffSelf
			if (other.CompareTag ("Npc_debuff_def")) {//破甲
				Miss_temp = Random.Range (0, 101);
				if (Miss_temp >= Miss_min) {//debuffUp
					// Past the evasion roll, armor break and poison land on 1 in 5 (a 0 from
					// 0..4); dizziness has no second roll.
					Debuff_temp = Random.Range (0, 5);//debuffRate
					if (Debuff_temp == 0) {
						UI_fire.Tip (UI_fire.Color_Red, "破甲", this.transform.position, 0);
						Debuff_def_on = true;
						Debuff_def_timer = 0;
					} 
				}				
			} 
			if (other.CompareTag ("Npc_debuff_dizzy")) {//昏眩
				Miss_temp = Random.Range (0, 101);
				if (Miss_temp >= Miss_min) {//debuffUp
					UI_fire.Tip (UI_fire.Color_Red, "昏眩", this.transform.position, 0);
					Debuff_dizzy_on = true;
					Debuff_dizzy_timer = 0;
				}				
			} 
			if (other.CompareTag ("Npc_debuff_poison") || other.CompareTag ("Npc_debuff_corrosion")) {//毒弹、酸弹
				Miss_temp = Random.Range (0, 101);
				if (Miss_temp >= Miss_min) {//debuffUp
					Debuff_temp = Random.Range (0, 5);//debuffRate
					if (Debuff_temp == 0) {
						UI_fire.Tip (UI_fire.Color_Red, "中毒", this.transform.position, 0);
						Debuff_poison_on = true;
						Debuff_poison_timer = 0;
					} 
				}				
			} 
			//buffSelf
			if (other.CompareTag ("Apc_buff_hpup")) {
				// The heal may exceed Hp_max until the next 0.2 s clamp.
				Hp += Game.Apc_buff_hpup;
				UI_fire.Tip (UI_fire.Color_Green, "生命恢复：" + Game.Apc_buff_hpup, this.transform.position, 0);
			}

		} 
	}

	void OnTriggerExit2D(Collider2D other)
	{
	}
	//当碰撞体和刚体碰撞尚未结束时被调用
	void OnTriggerStay2D (Collider2D other)
	{
		if (!Dead) {
			// Shoots while an Npc collider stays inside; a 0 from 0..9 (1 in 10) spawns Hit_obj2
			// instead of Hit_obj at Hitdian.
			if (other.CompareTag ("Npc") && !Firing && !Debuff_dizzy_on) {
				Firing = true;
				Apc_an.Play ("Hit");
				Bullet_temp = Random.Range (0, 10);
				if (Bullet_temp == 0) {
					Instantiate (Hit_obj2, Hitdian.transform.position, Hitdian.transform.rotation);
				} else {
					Instantiate (Hit_obj, Hitdian.transform.position, Hitdian.transform.rotation); 
				}
			} 
			//buffSelf
			if (other.CompareTag ("inSmoke")) {
				InSmoke_on = true;
			}
		}
	}

	void OnMouseDown ()
	{
		// Outside combat with no dialogue open, a click opens dialogue 9045; in pet sight mode it
		// shows reactions instead.
		if (!UI_fire.UI_open && !Debuff_dizzy_on) {
			if(!Game.Pet_UseSee_on){
				if(!Game.IsFire){
						if(!UI_NpcSay.NpcSay_on){
							UI_NpcSay.NpcSay_on = true;
							UI_NpcSay.NpcSay_Num = 9045;
			}
				}
				if(Game.IsFire){
					UI_fire.Tip (UI_fire.Color_White, "战斗中，不要分心", Game.Player_V3, 1);
				}
			}else{
				UI_fire.Tip (UI_fire.Color_White, "？", transform.position, 1);
				UI_fire.Tip (UI_fire.Color_White, "汪！", Game_Pet.Pet_v3, 1);
				UI_fire.Say_Dog1_on = true;
			}
			//MainCamera.update_target
			if (toPlayer_V3 >= 2) {
				MainCamera.LookAtTag (transform.position);	
			}
		}
	}
}
