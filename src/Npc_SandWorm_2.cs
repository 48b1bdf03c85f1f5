/*
 * A Unity enemy that alternates between a Sneak phase and a surfaced phase. While idle it wanders
 * near its spawn point; once provoked it chases and fires at the player or an allied target. It
 * takes damage from tagged trigger hits and pays out rewards when it dies. LateUpdate runs the
 * timers, distance checks and state flags, FixedUpdate reads those flags to turn, move and fire,
 * and the trigger callbacks write damage, debuffs and the `on` aggro flag. State is shared through
 * static fields on Game, UI_fire and Player, and everything pauses while UI_fire.UI_open is true.
 */
using UnityEngine;

public class Npc_SandWorm_2 : MonoBehaviour {

	/// <summary>
	/// Aggro flag. Any player or Apc hit or debuff trigger sets it true, and nothing in this class
	/// sets it back to false.
	/// </summary>
	public bool on = false;

	/// <summary>
	/// Starts at 1 so the throttled far-range distance refresh fires on its first pass instead of
	/// after a second.
	/// </summary>
	float timer = 1;


	/// <summary>
	/// Wander target for the idle mode. It stays at the origin until the first 10-second pick.
	/// </summary>
	float timer_run;
	Vector3 run_on_tag;

	/// <summary>
	/// Spawn pose, used whenever the worm is reset to or walks back to its spawn point.
	/// </summary>
	Vector3 Start_v3;
	Vector3 Start_Rotv3;
	float RotV3_z_temp;


	/// <summary>
	/// Current distance from spawn and the leash limit copied from Game.Npc_toStartMax; chasing
	/// only starts inside the leash.
	/// </summary>
	float toStart_V3 = 0;
	float toStart_V3_max = 0;

	/// <summary>
	/// True while the player is beyond Game.SeeOut - 15 and the worm has not been hit recently;
	/// FixedUpdate does nothing while it is true.
	/// </summary>
	bool SeeOut = true;

	/// <summary>
	/// Seeing means chasing. Seeing_on locks that decision for 3 seconds so it cannot flip every
	/// frame.
	/// </summary>
	bool Seeing = false;
	float Seeing_timer = 0;
	bool Seeing_on = false;

	int See_Num = 0;

	/// <summary>
	/// Firing is a shot cooldown set on each shot and cleared in LateUpdate.
	/// </summary>
	bool Firing = false;
	float Firing_timer = 0;

	public GameObject Hit_obj;

	public GameObject Hitdian;

	bool BeHitting = false;
	float BeHitting_timer = 0;

	float toPlayer_V3 = 0;

	float Npc_rot_z;
	float Speed;
	float Hit_cd;

	public Animator Npc_an;
	string Name;

	/// <summary>
	/// Def_all = Def_all_temp / (Game.Game_Def + Def_all_temp). Example: 500 / (500 + 500) = 0.5,
	/// so half of Player_Atk gets through.
	/// </summary>
	int Hp;
	int Hp_max;
	int Def_all_value;
	int Def_all_temp;
	float Def_all;

	int Behit_crit;
	int Behit_atk;



	/// <summary>
	/// Hit-provoked override: forces near mode and allows chasing regardless of range for 5
	/// seconds.
	/// </summary>
	bool BeHit_InOut = false;
	float BeHit_InOut_timer;




	bool Debuff_def_on = false;
	float Debuff_def_timer = 0;


	bool Debuff_dizzy_on = false;
	float Debuff_dizzy_timer = 0;


	bool Sneak_on = false;

	public GameObject Sneak_obj;

	float Sneak_timer = 0;




	public Collider2D box;




	bool Out_on = false;

	bool Dead = false;
	float Dead_timer;

	int Exp;
	int Gold;





	/// <summary>
	/// MyTag_npc_ID makes the object name unique. Tag_Apc_ID (0 to 3) selects the chase target and
	/// Tag_V3 holds its resolved position.
	/// </summary>
	int MyTag_npc_ID;
	int Tag_Apc_ID;
	Vector3 Tag_V3;
	float Tag_Apc_ID_ReTurn_Timer;


	// Use this for initialization
	void Start () {

		Name = "变异蠕虫";

		Hp_max = 8200;
		Hp = Hp_max;

		Def_all_value = 500;
		Def_all = ((float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp));

		// Integer Random.Range excludes 1800, so Speed falls between 1.000 and 1.799 units per
		// second.
		Speed = Random.Range(1000,1800)/1000f*1*1;

		Exp = 750;
		Gold = 200;

		See_Num = 12;



		Start_v3 = this.transform.position;

		// Gives -100 to 99, scaled to -1.00 to 0.99 and written straight into the quaternion's z
		// component.
		RotV3_z_temp = Random.Range(-100,100);

		Start_Rotv3 = new Vector3(transform.rotation.x,transform.rotation.y,RotV3_z_temp/100);

		transform.rotation = new Quaternion(transform.rotation.x,transform.rotation.y,Start_Rotv3.z,transform.rotation.w);




		SeeOut = true;

		Seeing = false;
		Seeing_on = false;

		Firing = false;


		BeHit_InOut = false;




		Out_on = false;


		Sneak_on = true;

		Dead = false;

		// The shared counter gives a name "Npc_<id>". That name is the key for Game.Near_NpcName,
		// ReTurnNpcV3 and TagLock_NpcName.
		Game.Tag_npc_ID += 1;
		MyTag_npc_ID = Game.Tag_npc_ID;
		gameObject.name = "Npc_"+MyTag_npc_ID;

		// Staggers the first target re-pick so worms spawned together do not switch targets in the
		// same frame.
		Tag_Apc_ID_ReTurn_Timer = Random.Range(0,10);



	}

	void NpcView(){

		// Pushes name, HP and the defence and dizzy debuff flags to the shared state tip.
		UI_fire.ViewNpcStateTip(Name,Hp,Hp_max,Debuff_def_on,false,false,Debuff_dizzy_on);

	}

	// Update is called once per frame
	void LateUpdate () {

		if(UI_fire.UI_open == false){

			// Tag follows `on` while alive, but the Sneak block below overrides it to Untagged
			// during the Sneak phase.
			if(on && !Dead){
				gameObject.tag = "Npc";
			}

			if(!on && !Dead){
				gameObject.tag = "Untagged";
			}



			if(!Dead && on){

				// Far mode refreshes distances only once per second. Once the player comes within
				// the threshold, the branch below takes over every frame.
				if(toPlayer_V3 > (Game.SeeOut - 15) && BeHit_InOut == false){

					SeeOut = true;

					if((timer += Time.deltaTime) >= 1){
						timer = 0;

						toStart_V3_max = Game.Npc_toStartMax;

						toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x)*(Game.Player_V3.x - transform.position.x)+(Game.Player_V3.y - transform.position.y)*(Game.Player_V3.y - transform.position.y));
						toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x)*(Start_v3.x - transform.position.x)+(Start_v3.y - transform.position.y)*(Start_v3.y - transform.position.y));

					}
				}


				if(toPlayer_V3 <= (Game.SeeOut - 15) || BeHit_InOut){

					SeeOut = false;

					toStart_V3_max = Game.Npc_toStartMax;

					toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x)*(Game.Player_V3.x - transform.position.x)+(Game.Player_V3.y - transform.position.y)*(Game.Player_V3.y - transform.position.y));
					toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x)*(Start_v3.x - transform.position.x)+(Start_v3.y - transform.position.y)*(Start_v3.y - transform.position.y));

					// Claims the shared nearest-enemy slot when closer than the current holder or
					// already holding it, but only while surfaced.
					if(toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name){
						if(Sneak_on == false){
							Game.Near_NpcName = gameObject.name;
							Game.Near_ToNpc = toPlayer_V3;
							Game.Near_NpcV3 = transform.position;
						}
					}

					// Releases the slot when this worm holds it but is now farther away, or
					// whenever it is sneaking.
					if((toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name) || Sneak_on == true){
						Game.ReTurnNpcV3(gameObject.name);
					}


					// Starts chasing within See_Num (12) of the player, or after a hit, as long as
					// it is inside the leash and not locked. Both this and the stop branch set the
					// 3-second lock. Example: the player enters range at t=0 and leaves at t=1,
					// but Seeing stays true until t≥3.
					if((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false)||(BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false)){
						Seeing = true;
						Seeing_on = true;
					}

					// Stops chasing when out of range, beyond the leash or when the player is
					// dead, unless a hit is still provoking it.
					if(toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead == true){
						if(Seeing_on == false && BeHit_InOut == false){
							Seeing = false;
							Seeing_on = true;
						}
					}



					if(BeHit_InOut == true){

						// The timer only advances in near mode and later hits do not reset it, so
						// the override ends 5 seconds after it was first set.
						if((BeHit_InOut_timer += Time.deltaTime) >= 5){
							BeHit_InOut_timer = 0;
							BeHit_InOut = false;
						}
					}

					// Inside town the worm is held at its spawn pose every frame.
					if(Game.InTown == true){
						transform.position = Start_v3;
						transform.rotation = new Quaternion(Start_Rotv3.x,Start_Rotv3.y,Start_Rotv3.z,transform.rotation.w);
					}

					if(Seeing_on == true){

						if((Seeing_timer += Time.deltaTime) >= 3){
							Seeing_on = false;
							Seeing_timer = 0;
						}

					}

				}






				// Clamping here also caps heals from Npc_buff_hpup at Hp_max on the next frame.
				Hp = Mathf.Clamp(Hp,0,Hp_max);

				// Recomputed every frame because the defence debuff below changes Def_all_temp.
				Def_all = ((float)Def_all_temp/((float)Game.Game_Def+(float)Def_all_temp));



				if(BeHitting){
					// The 0.2-second stagger window blocks movement and the idle animation in
					// FixedUpdate.
					if((BeHitting_timer += Time.deltaTime) >= 0.2){
						BeHitting_timer = 0;
						BeHitting = false;
					}
				}

				if(Firing){
					if((Firing_timer += Time.deltaTime) >= 3){
						// After the 3-second cooldown the timer restarts at 0 to 1.99, so the next
						// cooldown lasts between 1.01 and 3 seconds.
						Firing_timer = Random.Range(0,200)/100f;
						Firing = false;
					}
				}


				// The defence debuff halves defence for 5 seconds: 500 becomes 250, giving 250 /
				// (Game_Def + 250).
				if(Debuff_def_on){
					Def_all_temp = Def_all_value/2;
					if((Debuff_def_timer += Time.deltaTime) >= 5){
						Debuff_def_timer = 0;
						Debuff_def_on = false;
					}
				}
				if(Debuff_def_on == false){
					Def_all_temp = Def_all_value;
				}

				// Dizzy replays Wait every frame for 5 seconds, and FixedUpdate skips all movement
				// while it lasts.
				if(Debuff_dizzy_on){
					Npc_an.Play("Wait");
					if((Debuff_dizzy_timer += Time.deltaTime) >= 5){
						Debuff_dizzy_timer = 0;
						Debuff_dizzy_on = false;
						Npc_an.Play("BeHit");
					}
				}


				// Surfaced phase: solid collider, takes hits, and lasts 20 seconds from a start of
				// 0 to 4. Each hit adds 1 and shortens the phase.
				if(Sneak_on == false){
					if(on){
						gameObject.tag = "Npc";
					}
					box.isTrigger = false;
					if((Sneak_timer += Time.deltaTime) >= 20){
						Sneak_timer = Random.Range(0,5);
						Sneak_on = true;
					}
				}

				// Sneak phase: trigger collider, Untagged, immune to hits (OnTriggerEnter2D skips
				// them). After 10 seconds it surfaces and spawns Sneak_obj at its pose.
				if(Sneak_on){
					gameObject.tag = "Untagged";
					Npc_an.Play("Sneak");
					box.isTrigger = true;
					if((Sneak_timer += Time.deltaTime) >= 10){
						Sneak_timer = Random.Range(0,5);
						Sneak_on = false;

						Instantiate(Sneak_obj,transform.position,transform.rotation);

						Npc_an.Play("Wait");

					}
				}
			}




			// Sits outside the alive-and-aggro block, so death is handled even when `on` is false.
			// The Dead guard runs the rewards only once.
			if(Hp <= 0){
				if(Dead == false){
					Game.ReTurnNpcV3(gameObject.name);
					Game.GetCold(Gold);
					Game.SaveNpcDead("SandWorm_2",false);

					Game.ExpUp(Exp);

					// The new tag no longer matches "Npc", so player targeting that looks for that
					// tag stops finding it.
					gameObject.tag = "Scene_bian";

					UI_fire.Tip(UI_fire.Color_White,"EXP "+Exp+" Gold "+Gold,transform.position,1);



					// Pebble chance is 1/100 + 99/100 × 1/10 ≈ 10.9%. Gasoline, Rag and StrongHair
					// are each 9.9%, and rolls 4 to 9 drop nothing.
					int day = Random.Range(0,100);

					if(day == 0){
						Game_Items.Get_Items("Items_Pebble",1,false);
					} else {
						int r = Random.Range(0,10);

						switch(r){

						case 0:
							Game_Items.Get_Items("Items_Pebble",1,false);
							break;

						case 1:
							Game_Items.Get_Items("Items_Gasoline",1,false);
							break;

						case 2:
							Game_Items.Get_Items("Items_Rag",1,false);
							break;

						case 3:
							Game_Items.Get_Items("Items_StrongHair",1,false);
							break;
						}
					}






					NpcView();

					Dead = true;

					Npc_an.Play("Dead");

					// Destruction is delayed by Game.Npc_DestroyTimer seconds so the Dead
					// animation can play.
					Destroy(gameObject,Game.Npc_DestroyTimer);

				}
			}


		}
	}

	void FixedUpdate(){

		if(UI_fire.UI_open == false){

			// Movement only runs while alive, outside dialog, not dizzy, and with the player in
			// near range.
			if(Dead == false && UI_NpcSay.NpcSay_on == false && SeeOut == false && Debuff_dizzy_on == false){

				if(on == false){

					// Within a 0.1 box around the target it idles instead of steering.
					if(transform.position.x <= (run_on_tag.x+0.1)){
						if(transform.position.y <= (run_on_tag.y+0.1)){
							if(transform.position.x >= (run_on_tag.x-0.1)){
								if(transform.position.y >= (run_on_tag.y-0.1)){
									if(Firing == false && BeHitting == false && Sneak_on == false){
										Npc_an.Play("Wait");
									}
								}
							}
						}
					}

					if(transform.position.x > (run_on_tag.x+0.1) || transform.position.y > (run_on_tag.y+0.1) || transform.position.x < (run_on_tag.x-0.1) || transform.position.y < (run_on_tag.y-0.1)){

						// Atan gives the line angle between -90 and 90; the ±90 turns it into the
						// z rotation that points local up at the target. Example: worm at (0,0),
						// target at (1,0): atan(0 / -1) = 0, then -90, and up rotated -90° points
						// to (1,0).
						Npc_rot_z = (180/Mathf.PI)*Mathf.Atan((transform.position.y - run_on_tag.y)/(transform.position.x - run_on_tag.x));

						if(transform.position.x - run_on_tag.x < 0){
							Npc_rot_z = Npc_rot_z-90;
						} else {
							Npc_rot_z = Npc_rot_z+90;
						}

						// Turns at most 100° per second while idle, and only moves while in the
						// Sneak phase, so a surfaced worm stands still.
						transform.localEulerAngles = new Vector3(0.0f, 0.0f,Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, (100*Time.deltaTime)));

						if(Firing == false && BeHitting == false && Sneak_on == true){
							Npc_an.Play("Sneak");
							transform.Translate(Vector3.up  * Time.deltaTime *Speed);
						}
					}

					if((timer_run += Time.deltaTime) >= 10){
						timer_run = 0;
						// Integer Random.Range gives offsets from -5 to 4 around the spawn point.
						run_on_tag = new Vector3(Start_v3.x+Random.Range(-5,5),Start_v3.y+Random.Range(-5,5),Start_v3.z);
					}


				}

				if(on){


					// Out of chase and beyond 30 units it snaps home. Out_on makes it release the
					// nearest slot only once per disengage.
					if(Seeing == false && toPlayer_V3 > 30){
						transform.position = Start_v3;
						transform.rotation = new Quaternion(Start_Rotv3.x,Start_Rotv3.y,Start_Rotv3.z,transform.rotation.w);
						if(Out_on == false){
							Out_on = true;
							Game.ReTurnNpcV3(gameObject.name);
						}
					}

					// && binds tighter than ||, so a dead player alone also sends it walking home.
					if(Seeing == false && toPlayer_V3 <= 30 || Game.Dead == true){

						if(Out_on == false){
							Out_on = true;
							Game.ReTurnNpcV3(gameObject.name);
						}

						if(transform.position.x <= (Start_v3.x+0.1)){
							if(transform.position.y <= (Start_v3.y+0.1)){
								if(transform.position.x >= (Start_v3.x-0.1)){
									if(transform.position.y >= (Start_v3.y-0.1)){
										if(Firing == false && BeHitting == false && Sneak_on == false){
											Npc_an.Play("Wait");
										}
									}
								}
							}
						}

						if(transform.position.x > (Start_v3.x+0.1) || transform.position.y > (Start_v3.y+0.1) || transform.position.x < (Start_v3.x-0.1) || transform.position.y < (Start_v3.y-0.1)){

							Npc_rot_z = (180/Mathf.PI)*Mathf.Atan((transform.position.y - Start_v3.y)/(transform.position.x - Start_v3.x));

							if(transform.position.x - Start_v3.x < 0){
								Npc_rot_z = Npc_rot_z-90;
							} else {
								Npc_rot_z = Npc_rot_z+90;
							}

							transform.localEulerAngles = new Vector3(0.0f, 0.0f,Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, (300*Time.deltaTime)));

							if(Firing == false && BeHitting == false && Sneak_on == true){
								Npc_an.Play("Sneak");
								transform.Translate(Vector3.up  * Time.deltaTime *Speed);
							}



						}

					}


					if(Seeing && Game.Dead == false){

						Out_on = false;



						// Each Apc slot that equals Game.Null_V3 moves the choice on to the next
						// slot, and 3 moves on to 0, the player. The switch takes effect the next
						// step, keeping the old Tag_V3 meanwhile.
						switch(Tag_Apc_ID){
						case 1:
							if(Game.Apc1_V3 != Game.Null_V3){
								Tag_V3 = Game.Apc1_V3;
							}
							if(Game.Apc1_V3 == Game.Null_V3){
								Tag_Apc_ID = 2;
							}
							break;

						case 2:
							if(Game.Apc2_V3 != Game.Null_V3){
								Tag_V3 = Game.Apc2_V3;
							}
							if(Game.Apc2_V3 == Game.Null_V3){
								Tag_Apc_ID = 3;
							}
							break;

						case 3:
							if(Game.Apc3_V3 != Game.Null_V3){
								Tag_V3 = Game.Apc3_V3;
							}
							if(Game.Apc3_V3 == Game.Null_V3){
								Tag_Apc_ID = 0;
							}
							break;

						default:

							Tag_V3 = Game.Player_V3;

							break;


						}


						// Every 20 seconds (minus the staggered start) it picks a new target from
						// 0 to 3.
						if((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20){
							Tag_Apc_ID_ReTurn_Timer = Random.Range(0,10);
							Tag_Apc_ID = Random.Range(0,4);
						}




						Npc_rot_z = (180/Mathf.PI)*Mathf.Atan((transform.position.y - Tag_V3.y)/(transform.position.x - Tag_V3.x));

						if(transform.position.x - Tag_V3.x < 0){
							Npc_rot_z = Npc_rot_z-90;
						} else {
							Npc_rot_z = Npc_rot_z+90;
						}

						transform.localEulerAngles = new Vector3(0.0f, 0.0f,Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, (300*Time.deltaTime)));



						// Fires whenever surfaced and off cooldown, spawning Hit_obj at the
						// Hitdian point.
						if(Firing == false && Sneak_on == false){

							Firing = true;
							Npc_an.Play("Hit");

							Instantiate(Hit_obj,Hitdian.transform.position,Hitdian.transform.rotation);
						}


						if(Firing == false && BeHitting == false && Sneak_on == true){
							Npc_an.Play("Sneak");
							transform.Translate(Vector3.up  * Time.deltaTime *Speed);
						}

					}

				}
			}

		}
	}

	void OnTriggerEnter2D(Collider2D other) {

		if(Dead == false && Sneak_on == false){


			// Crit when a 0 to 100 roll is at most Game.Crit. Example: Player_Atk 1000, Def_all
			// 0.5, AtkDef 50 gives 550 normal or 825 crit, never below 1.
			if(other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit")){

				BeHit_InOut = true;

				Sneak_timer = Sneak_timer + 1;


				Npc_an.Play("BeHit");

				BeHitting = true;

				Behit_crit = Random.Range(0,101);


				if(Behit_crit > Game.Crit){

					Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef),1,99999999);

					Hp = Hp - Behit_atk;

					UI_fire.Tip(UI_fire.Color_White,"-"+Behit_atk,transform.position,0);
				}


				if(Behit_crit <= Game.Crit){

					Behit_atk = Mathf.Clamp((int)((Game.Player_Atk*1.5) * (1 - Def_all) + (Game.Player_AtkDef*1.5)),1,99999999);

					Hp = Hp - Behit_atk;

					UI_fire.Tip(UI_fire.Color_Yellow,"-"+Behit_atk,transform.position,0);
				}


				NpcView();

				on = true;

			}

			// Apc hits never crit and add no AtkDef.
			if(other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit")){

				BeHit_InOut = true;

				Sneak_timer = Sneak_timer + 1;

				Npc_an.Play("BeHit");

				BeHitting = true;

				Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)),1,99999999);

				Hp = Hp - Behit_atk;

				UI_fire.Tip(UI_fire.Color_White,"-"+Behit_atk,transform.position,0);

				NpcView();

				on = true;

			}

			// A Player_Zhupao_Hit hit also counts in the block above and has a 1-in-20 chance (1
			// in 10 with lock UI on) of a bonus hit for half Player_Atk, ignoring defence.
			if(other.CompareTag("Player_Zhupao_Hit")){

				int r_behit = 100;


				if(Player.Lock_Tag_UI_on == false){
					r_behit = Random.Range(0,20);
				}
				if(Player.Lock_Tag_UI_on == true){
					r_behit = Random.Range(0,10);
				}

				if(r_behit == 0){
					Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (0.5f)),1,99999999);

					Hp = Hp - Behit_atk;

					UI_fire.Tip(UI_fire.Color_Orange,"-"+Behit_atk,transform.position,0);
					UI_fire.Tip(UI_fire.Color_Orange,UI_fire.Crit_tip,Game.Player_V3,0);

				}

				NpcView();

				on = true;

			}

			// Reapplying restarts the 5-second timer.
			if(other.CompareTag("Player_debuff_def")){

				UI_fire.Tip(UI_fire.Color_Red,"破甲",transform.position,0);

				Debuff_def_on = true;

				Debuff_def_timer = 0;

				NpcView();

				on = true;

			}

			if(other.CompareTag("Player_debuff_dizzy")){

				UI_fire.Tip(UI_fire.Color_Red,"昏眩",transform.position,0);

				Debuff_dizzy_on = true;

				Debuff_dizzy_timer = 0;

				NpcView();

				on = true;

			}

			// A heal refreshes the tip but does not set aggro.
			if(other.CompareTag("Npc_buff_hpup")){


				Hp = Hp + Game.Npc_buff_hpup;

				UI_fire.Tip(UI_fire.Color_Green,"+"+Game.Npc_buff_hpup,transform.position,0);


				Npc_an.Play("BeHit");
				
				BeHitting = true;


				NpcView();


			}



		}
	}



	void OnTriggerExit2D(Collider2D other) {

	}

	/// <summary>
	/// While sneaking and aggro, contact with the player or an Apc adds 10 per physics step, which
	/// reaches the 10-second threshold so it surfaces on the next LateUpdate.
	/// </summary>
	void OnTriggerStay2D(Collider2D other) {

		if(Dead == false){

			if(other.CompareTag("Player")){
				if(Sneak_on == true){
					if(on == true){
						Sneak_timer = Sneak_timer + 10;
					}
				}
			}

			if(other.CompareTag("Apc")){
				if(Sneak_on == true){
					if(on == true){
						Sneak_timer = Sneak_timer + 10;
					}
				}
			}

		}

	}




	/// <summary>
	/// A click sets this worm as the lock target, but only while lock UI is on and the worm is
	/// alive.
	/// </summary>
	void OnMouseDown(){

		if(UI_fire.UI_open == false){

			if(Player.Lock_Tag_UI_on){
				if(Dead == false){
					Game.TagLock_NpcName = gameObject.name;
				}
			}

		}

	}


}
