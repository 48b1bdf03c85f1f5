/*
 * Runs one enemy forklift vehicle in a top-down 2D fight. It patrols from its spawn point, engages
 * the player or an allied APC, fires at them, takes damage from triggers, and revives while the
 * boss truck lives. LateUpdate handles distance checks, combat decisions, debuff timers and death,
 * using the shared Game state and the Npc_Boss_DeathTruck statics. FixedUpdate reads those flags
 * to steer, move, turn the turret and shoot. Trigger callbacks only set flags and change Hp; the
 * update loops act on them later.
 */
using UnityEngine;

public class Npc_forklift1 : MonoBehaviour {


	//基本数据
	Vector3 Start_v3;
	/// <summary>
	/// Spawn rotation; its z is a random value written straight into the quaternion z component,
	/// not an angle in degrees.
	/// </summary>
	Vector3 Start_Rotv3;
	float RotV3_z_temp;
	/// <summary>
	/// Distance from the spawn point, compared against toStart_V3_max as a leash so the vehicle
	/// does not chase too far from home.
	/// </summary>
	float toStart_V3;
	float toStart_V3_max;
	bool Seeing;
	float Seeing_timer;
	/// <summary>
	/// Lock that holds the current engage or give-up decision for 3 seconds before it can be
	/// re-decided.
	/// </summary>
	bool Seeing_on;
	/// <summary>
	/// Engagement radius; the steering bands in FixedUpdate are 16, 16/2 = 8 and 16/3 = 5 (integer
	/// division).
	/// </summary>
	int See_Num;
	bool Firing;
	float toPlayer_V3;
	float toTag_V3;
	float Tank_rot_z;
	float Tank_rot_z_temp;
	public GameObject Paotai_rot;
	float Paotai_rot_z;
	float Speed;
    /// <summary>
    /// True while the vehicle backs up after being stuck; Speed becomes negative for one second.
    /// </summary>
    bool Speed_RD;
    /// <summary>
    /// Which side the vehicle swerves to: 0 adds the offset angle, 1 subtracts it.
    /// </summary>
    int Rot_temp;
    bool Rot_temp_on;

	/// <summary>
	/// Set while touching an obstacle; if contact lasts RD_on_timer2 seconds, a back-up manoeuvre
	/// starts.
	/// </summary>
	bool RD_on;
	float RD_on_timer;
    float RD_on_timer2;
	float RD_timer;

	public GameObject Effect_track;
	float Track_timer;

	public Animator fire_an;
	public GameObject Hitdian;
	public GameObject Bullet;
	
	//战斗数据
	float Hit_cd1;
	float Hit_cd2;

	string  Name;
	int 	Hp;
	int 	Hp_max;
	int 	Def_all_value;
	int     Def_all_temp;
	/// <summary>
	/// Damage reduction fraction, Def_all_temp / (Game.Game_Def + Def_all_temp). For example, 300 /
	/// (700 + 300) = 0.3 would cut 30% of incoming damage.
	/// </summary>
	float 	Def_all;
	public  Animator    Behit_di;
	public  Animator    Behit_top;
	int 	Behit_crit;
	int 	Behit_atk;
	bool 	BeHit_InOut;
	float 	BeHit_InOut_timer;
	bool 	Debuff_move_on;
	float 	Debuff_move_timer;
	bool 	Debuff_auto_on;
	float 	Debuff_auto_timer;
	bool 	Debuff_def_on;
	float 	Debuff_def_timer;

	public GameObject Effect_dead;
    public GameObject Tank_di;
    public GameObject Tank_top;
    public GameObject Tank_dead_di;
    public GameObject Tank_dead_top;
    bool    Out_on;
	bool 	Dead;
	float 	Dead_timer;
	float 	UnDead_timer;
	bool 	UnDead_on;

	//全域
	int MyTag_npc_ID;
	int Tag_Apc_ID;
	Vector3 Tag_V3;
	/// <summary>
	/// Seconds accumulated toward re-picking the chase target at random.
	/// </summary>
	float Tag_Apc_ID_ReTurn_Timer;

	//触发器
	float timer = 1;

	// Use this for initialization
	void Start () {
		Name = "回路战车";
		Hp_max = 3000;
		Hp = Hp_max;
		Def_all_value = 300;
		// Def_all_temp is still 0 here, so this gives 0; LateUpdate recomputes it every frame.
		Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

		See_Num = 16;

		Start_v3 = transform.position;
		// Integer Random.Range excludes the max, so this is -100..99 and the z value below is
		// -1.00..0.99.
		RotV3_z_temp = Random.Range(-100, 100);
		Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp/100);
		transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z,transform.rotation.w);

        // Integer range, so the stuck delay is 1 or 2 seconds.
        RD_on_timer2 = Random.Range(1, 3);
        // Picks swerve side 0 or 1.
        Rot_temp = Random.Range(0, 2);

		Seeing = false;
		Seeing_on = false;
		Firing = false;
        Speed_RD = false;
        Rot_temp_on = false;

		RD_on = false;

		BeHit_InOut = false;

        Out_on = false;
		Dead = false;
		UnDead_on = false;

		// Incrementing the shared counter before reading it gives each instance a distinct name.
		// Game.Near_NpcName, Game.TagLock_NpcName and Game.ReTurnNpcV3 identify this vehicle by
		// that name.
		Game.Tag_npc_ID ++ ;
		MyTag_npc_ID = Game.Tag_npc_ID;
		gameObject.name = "Npc_" + MyTag_npc_ID;

        // A random 0..9 start staggers target switching among vehicles, so the first switch comes
        // after 11 to 20 seconds.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }

	//敌人状态显示
	void NpcView(){
		UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, Debuff_move_on, Debuff_auto_on, false);
	}

	void LateUpdate(){
		//UI_false
		if (UI_fire.UI_open == false) {

			// Any positive boss timer removes every forklift at once.
			if (Game.Boss_DeathTruck_Timer > 0) {
				Destroy(gameObject);
			}

			if (Dead == false) {

				// The hit flag is shared with the boss. It is reloaded from the static each frame,
				// so hitting any linked vehicle or the boss alerts this one.
				BeHit_InOut = Npc_Boss_DeathTruck.BeHit_InOut;

				if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false) {
					// While far away and unprovoked, distances are recomputed only once per second
					// to save work. The branch below recomputes them every frame.
					if ((timer += Time.deltaTime) >= 1) {
						timer = 0;
						toStart_V3_max = Game.Boss_toStartMax;
						toPlayer_V3 = Mathf.Sqrt ((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
						toStart_V3 = Mathf.Sqrt ((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
					}
				}

				//视野范围内
				if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true) {
					toStart_V3_max = Game.Boss_toStartMax;
					toPlayer_V3 = Mathf.Sqrt ((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
					toTag_V3 = Mathf.Sqrt ((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x) + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));
					toStart_V3 = Mathf.Sqrt ((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));

					//找到最近敌人，储存名字和距离，开始追击它
					if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name) {
						Game.Near_NpcName = gameObject.name;
						Game.Near_ToNpc = toPlayer_V3;
						Game.Near_NpcV3 = transform.position;
					}
					if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name) {
						Game.ReTurnNpcV3 (gameObject.name);
					}

					//随机延迟
					if (RD_on == true) {
						// After RD_on_timer2 seconds of continuous contact, starts backing up and
						// rolls a new 1 or 2 second delay for next time.
						if ((RD_on_timer += Time.deltaTime) >= RD_on_timer2) {
							RD_on_timer = 0;
							Speed_RD = true;
							RD_on = false;
                            RD_on_timer2 = Random.Range(1, 3);
                        }
					}
					if (Speed_RD == false) {
						Speed = 1.5f;
					}
					if (Speed_RD == true) {
                        Speed = -1f;
						// The back-up lasts one second, then normal forward speed 1.5 resumes.
						if ((RD_timer += Time.deltaTime) >= 1) {
							RD_timer = 0;
							Speed_RD = false;
						}
					}

					//开始战斗
					if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false) || (BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false)) {
						Seeing = true;
						Seeing_on = true;
					}
					//战斗失败，返回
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
                    //回城
                    if (Game.InTown == true)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }

                    //战斗timer
                    if (Seeing_on == true) {
						// Releases the decision lock after 3 seconds, so both checks above run
						// again.
						if ((Seeing_timer += Time.deltaTime) >= 3) {
							Seeing_on = false;
							Seeing_timer = 0;
						}
					}

					// Shows the live sprites and hides the wreck sprites; this restores the look
					// after a revive.
					Tank_di.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
					Tank_top.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
                    Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                    Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
				}

				// Clamping here also trims any heal from Npc_buff_spup that went above Hp_max in
				// the trigger handler.
				Hp = (int)Mathf.Clamp (Hp, 0, Hp_max);

				Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

				//debuff
				if (Debuff_def_on == true) {
					// The armour-break debuff halves base defence for 5 seconds, e.g. 300 becomes
					// 150.
					Def_all_temp = Def_all_value / 2;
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
				if (Debuff_move_on == true) {
					if ((Debuff_move_timer += Time.deltaTime) >= 5) {
						Debuff_move_timer = 0;
						Debuff_move_on = false;
					}
				}

			}

			//敌人死亡
			if (Hp <= 0 && Dead == false) {
				Game.ReTurnNpcV3 (gameObject.name);
				UI_fire.Tip (UI_fire.Color_White, "回路损坏！", transform.position, 1);
				Dead = true;
			}
			//重置
			if (Npc_Boss_DeathTruck.Dead == false && Dead == true) {
				// While the boss lives, a dead forklift comes back with full Hp after 10 seconds.
				if ((UnDead_timer += Time.deltaTime) >= 10) {
					UnDead_timer = 0;
					Dead = false;
					Hp = Hp_max;
				}
			}

			// Once the boss is dead, this runs once (UnDead_on): wreck sprites, death effect and
			// the "Scene" tag. It then schedules destruction, and no revive can follow.
			if (Npc_Boss_DeathTruck.Dead == true && UnDead_on == false) {
				Tank_di.GetComponent<SpriteRenderer> ().color = new Color (0, 0, 0, 0);
				Tank_top.GetComponent<SpriteRenderer> ().color = new Color (0, 0, 0, 0);
                Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				Instantiate (Effect_dead, transform.position, Effect_dead.transform.rotation);
				Game.ReTurnNpcV3 (gameObject.name);
				gameObject.tag = "Scene";
				NpcView ();
				Dead = true;
				UnDead_on = true;
				Hp = 0;
				Destroy (gameObject, Game.Npc_DestroyTimer);
			}
		}
	}


	/// <summary>
	/// Movement and firing run in the physics step and read the flags that LateUpdate and the
	/// trigger callbacks set.
	/// </summary>
	void FixedUpdate () {
		//UI_false
		if (UI_fire.UI_open == false && Dead == false) {


			//没发现敌人，移动至出生点
			if (Seeing == false && toPlayer_V3 > 30) {
				// Too far from the player to matter: snaps back to spawn instead of driving.
				// Out_on makes the slot release happen only once per return.
				transform.position = Start_v3;
				transform.rotation = new Quaternion (Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
				if (Out_on == false) {
					Out_on = true;
					Game.ReTurnNpcV3 (gameObject.name);
				}
			}

			if (Seeing == false && toPlayer_V3 <= 30 || Game.Dead == true) {
				if (Out_on == false) {
					Out_on = true;
					Game.ReTurnNpcV3 (gameObject.name);
				}
				// Drives back until it is within a 0.1 box around the spawn point.
				if (transform.position.x > Start_v3.x + 0.1 ||
				   transform.position.y > Start_v3.y + 0.1 ||
				   transform.position.x < Start_v3.x - 0.1 ||
				   transform.position.y < Start_v3.y - 0.1) {
					
					// 57.29578 converts radians to degrees. Adding or subtracting 90 turns the
					// sprite's local up (the Translate direction) toward the goal. For example, a
					// goal directly to the right gives atan = 0 and dx < 0, so z = -90, and local
					// up points along +x.
					Tank_rot_z_temp = 57.29578f * Mathf.Atan ((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
					if (transform.position.x - Start_v3.x < 0) {
						Tank_rot_z_temp -= 90;
					} else {
						Tank_rot_z_temp += 90;
					}
                    if (Speed_RD == false)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                    }
                    if (Speed_RD == true)
                    {
                        // While backing up, a 30 degree swerve to one side helps it get free.
                        switch (Rot_temp)
                        {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 30;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 30;
                                break;
                        }
                    }

					//debuff
					if (Debuff_move_on == false) {
						// MoveTowardsAngle turns at most 100 degrees per second and handles
						// wrap-around. The engine debuff freezes both turning and driving.
						transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
						transform.Translate (Vector3.up * Time.deltaTime * Speed);
						// Drops a track mark about every 0.17 seconds of driving.
						if ((Track_timer += Time.deltaTime) >= .17f) {
							Track_timer = 0;
							Instantiate (Effect_track, transform.position, transform.rotation);
						}
					}
				}
			}

			//发现敌人，开始追击，储存最近APC位置
			if (Seeing == true && !Game.Dead) {
				Out_on = false;
				// Slots 1 to 3 are APC targets; a slot equal to Game.Null_V3 moves on to the next
				// one, and slot 0 or any other value chases the player. If an APC slot is empty,
				// Tag_V3 keeps its previous value for that step.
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
				// Every 20 seconds, minus the random 0..9 reset, it picks a new target slot 0..3.
				if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20) {
					Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
					Tag_Apc_ID = Random.Range (0, 4);
				}
				

				//追击
				Tank_rot_z_temp = 57.29578f * Mathf.Atan ((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
				if (transform.position.x - Tag_V3.x < 0) {
					Tank_rot_z_temp -= 90;
				} else {
					Tank_rot_z_temp += 90;
				}
                if (Speed_RD == false)
                {
                    // Beyond 16 it stops firing. Between 8 and 16 it heads straight in, and Firing
                    // keeps its previous value.
                    if (toTag_V3 > See_Num)
                    {
                        Firing = false;
                    }
                    if (toTag_V3 > See_Num / 2)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                    }
                    //检查
                    if (toTag_V3 <= See_Num / 2 && toTag_V3 > See_Num / 3)
                    {
                        switch (Rot_temp)
                        {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 60;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 60;
                                break;
                        }
                        Firing = true;
                    }
                    if (toTag_V3 <= See_Num / 3)
                    {
                        switch (Rot_temp)
                        {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 90;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 90;
                                break;
                        }
                        Firing = true;
                    }
                }
				// Backing up overrides the bands: swerve 30 degrees and hold fire.
				if (Speed_RD == true) {
                    switch (Rot_temp)
                    {
                        case 0:
                            Tank_rot_z = Tank_rot_z_temp + 30;
                            break;
                        case 1:
                            Tank_rot_z = Tank_rot_z_temp - 30;
                            break;
                    }
					Firing = false;
				}

				if (Debuff_move_on == false) {
					transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
					transform.Translate (Vector3.up * Time.deltaTime * Speed);
					if ((Track_timer += Time.deltaTime) >= .17f) {
						Track_timer = 0;
						Instantiate (Effect_track, transform.position, transform.rotation);
					}
				}
				// The turret aims at the target using the same angle formula. It turns 60 degrees
				// per second unless the parts debuff is active.
				Paotai_rot_z = 57.29578f * Mathf.Atan ((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
				if (transform.position.x - Tag_V3.x < 0) {
					Paotai_rot_z -= 90;
				} else {
					Paotai_rot_z += 90;
				}
                if (Debuff_auto_on == false)
                {
                    Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 60 * Time.deltaTime));
                }

				// The cooldown timer builds up even while not firing, so the first shot comes
				// right away once Firing turns on. After that it fires every 0.2 seconds.
				if ((Hit_cd1 += Time.deltaTime) >= .2f && Firing == true) {
					Instantiate (Bullet, Hitdian.transform.position, Hitdian.transform.rotation);
					fire_an.Play ("fire");
					Hit_cd1 = 0;
				}
			}
		}
	}
		

	void OnTriggerEnter2D(Collider2D other){
		if (Dead == false) {
			//卡住
			if (other.CompareTag ("Scene") || other.CompareTag ("Npc") || other.CompareTag ("Player") || other.CompareTag ("Apc")) {
				RD_on = true;
			}

			//受击
			if (other.CompareTag ("Player_Zhupao_Hit") ||
			   other.CompareTag ("Player_Fupao_Hit") ||
			   other.CompareTag ("Player_Se_Hit")) {
				BeHit_InOut = true;
				Npc_Boss_DeathTruck.BeHit_InOut = true;
				//暴击
				Behit_crit = Random.Range (0, 101);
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
				Behit_di.Play ("Behit_di");
				Behit_top.Play ("Behit_top");
				NpcView ();
			}

			//受击
			if (other.CompareTag ("Apc_Zhupao_Hit") ||
			   other.CompareTag ("Apc_Fupao_Hit") ||
			   other.CompareTag ("Apc_Se_Hit")) {
				BeHit_InOut = true;
				Npc_Boss_DeathTruck.BeHit_InOut = true;
				// APC hits ignore crits and get no flat bonus, only the defence reduction.
				Behit_atk = Mathf.Clamp ((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
				Hp -= Behit_atk;
				UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
				Behit_di.Play ("Behit_di");
				Behit_top.Play ("Behit_top");
				NpcView ();
			}

			//暴击
			if (other.CompareTag ("Player_Zhupao_Hit")) {
				// Main-cannon hits can add a bonus of half the player's attack. The chance is 1 in
				// 20, or 1 in 10 while the lock UI is open. The 100 default never triggers it.
				int Random_Crit = 100;
				if (Player.Lock_Tag_UI_on == false) {
					Random_Crit = Random.Range(0, 20);
				}
				if (Player.Lock_Tag_UI_on == true) {
					Random_Crit = Random.Range(0, 10);
				}

				if (Random_Crit == 0) {
					Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * 0.5f), 1, 99999999);
					Hp -= Behit_atk;
					UI_fire.Tip (UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
					UI_fire.Tip (UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
				}
				NpcView ();
			}

			//大红
			if (other.CompareTag ("Player_debuff_def")) {
				UI_fire.Tip (UI_fire.Color_Red, "破甲", transform.position, 0);
				// Each new debuff hit resets its timer, so repeated hits extend the duration
				// instead of stacking.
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
			if (other.CompareTag ("Player_debuff_move")) {
				UI_fire.Tip (UI_fire.Color_Red, "引擎损坏", transform.position, 0);
				Debuff_move_on = true;
				Debuff_move_timer = 0;
				NpcView ();
			}
			if (other.CompareTag ("Npc_buff_spup")) {
				Hp += Game.Npc_buff_spup;
				UI_fire.Tip (UI_fire.Color_Green, "+" + Game.Npc_buff_spup, transform.position, 0);
				Behit_di.Play ("Behit_di");
				Behit_top.Play ("BeHit_top");
				NpcView ();
			}
            //改变转向
            if (Rot_temp_on == false && Rot_temp == 0)
            {
                Rot_temp_on = true;
                Rot_temp = 1;
            }
            if (Rot_temp_on == false && Rot_temp == 1)
            {
                Rot_temp_on = true;
                Rot_temp = 0;
            }

        }
    }

	void OnTriggerExit2D(Collider2D other){
		//卡住
		if (other.CompareTag ("Scene") || other.CompareTag ("Npc") || other.CompareTag ("Player") || other.CompareTag ("Apc")) {
			RD_on = false;
			RD_on_timer = 0;
            Rot_temp_on = false;
        }
	}

	void OnTriggerStay2D(Collider2D other){
	}

	//锁定敌人
	void OnMouseDown(){
		// With the lock UI open, clicking a living forklift makes it the locked target by name.
		if (UI_fire.UI_open == false && Player.Lock_Tag_UI_on == true && Dead == false) {
			Game.TagLock_NpcName = gameObject.name;
		}
	}
}
