/*
 * A boss enemy for a 2D Unity scene. LateUpdate measures distance to the player, keeps the aggro
 * latch, sets Boss_power from the remaining health, runs the buff and debuff timers, and pays out
 * the death rewards once. FixedUpdate picks a target (the player or one of three allies), faces it
 * and runs four timed skills chosen at random. The trigger callbacks apply incoming damage,
 * debuffs and contact melee. LateUpdate writes Boss_power, Def_all and BeHit_Down, which
 * FixedUpdate and OnTriggerEnter2D then read, and almost all state is shared through static
 * classes such as Game and UI_fire.
 */
using UnityEngine;

public class Npc_Boss_SandWorm : MonoBehaviour{
	
	private Vector3 Start_v3;
	private Vector3 Start_Rotv3;
	private bool Seeing = false;
	private float Seeing_timer = 0;
	private bool Seeing_on = false;
	private int See_Num;
	private float timer = 1;
	private float toPlayer_V3;
  /// <summary>
  /// True while the player is beyond Game.SeeOut; while it is set, FixedUpdate and OnTriggerEnter2D
  /// do nothing.
  /// </summary>
  private bool SeeOut = true;
	private float toTag_V3;
	private float Rot_z;
	
	private string Name;
  private int Hp;
  private int Hp_max;

  private int Def_all_value;
  private int Def_all_temp;
  private float Def_all;
	
	public Animator Npc_an;
	public GameObject Effect_dead;
	private bool BeHitting = false;
	private float BeHitting_timer = 0;
	private int Behit_crit ;
	private int Behit_atk ;
	private bool BeHit_InOut = false;
	private float BeHit_InOut_timer = 0;

  private int Debuff_temp = 0;
  private bool Debuff_def_on = false;
  private float Debuff_def_timer = 0;
  private bool Debuff_dizzy_on = false;
  private float Debuff_dizzy_timer = 0;

	private bool Out_on = false;
	private bool Dead = false;
	private float Dead_timer = 0;
	
	private int Exp;
  private int Gold;

	/// <summary>
	/// Flat amount subtracted from each player hit. LateUpdate scales it by Boss_power every frame
	/// and halves it under the defence debuff.
	/// </summary>
	private int BeHit_DownTemp = 30;
	private int BeHit_Down;

	/// <summary>
	/// Set in LateUpdate to 1, 1.8 or 2.6 from the remaining health; skill intervals divide by it
	/// and skill counts multiply by it.
	/// </summary>
	private float Boss_power = 0;
	
	private bool NpcSay_on = false;
	
	public GameObject Hitdian;

	private int Skill_temp = 0;
	private float Skill_temp_timer = 0;
	private bool Skill_1_on = false;
  private float Skill_1_timer = 0;
  private Vector3 Skill_1_MoveToV3;
  public GameObject Sneak_obj;
  public Collider2D box;

  private bool Skill_2_on = false;
	public GameObject Skill_2_Bullet_obj;
	private float Skill_2_cd = 0;
	private int Skill_2_Max = 0;
  
  private bool Skill_3_on = false;
  public GameObject Skill_3_obj;
  private float Skill_3_timer = 0;
  private GameObject Skill_3_tag1;
  private GameObject[] Skill_3_tag2;
	private int Skill_3_tag2_Max ;
  
  private bool Skill_4_on = false;
	private int Skill_4_Max = 0;
	
	private int MyTag_npc_ID;
	private int Tag_Apc_ID = 0;
	private Vector3 Tag_V3;
	private float Tag_Apc_ID_ReTurn_Timer;
	private bool Hitting = false;
	private float Hitting_timer = 0;
	public GameObject Hit_obj;
	
	
	//Function
	
	void Start(){
		Name = "巨大荒野蠕虫";
    Hp_max = 65000;
    Hp = Hp_max;
    Def_all_value = 1800;
    // Def_all_temp is still 0 here, so Def_all starts at 0. LateUpdate recomputes it every frame
    // from the previous frame's Def_all_temp. For example, with Def_all_temp 1800 and a
    // Game.Game_Def of 1800 it gives 0.5, which halves the player's attack.
    Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
		Exp = 58000;
		Gold = 3500;
		See_Num = 40;
		Start_v3 = transform.position;
		SeeOut = true;
		Seeing = false;
		Seeing_on = false;
		BeHit_InOut = false;
		Out_on = false;
		Skill_3_obj.SetActive(false);
		Dead = false;
		NpcSay_on = false;
		// Each NPC takes the next value of a global counter and is named "Npc_N".
		// Game.Near_NpcName and Game.TagLock_NpcName identify NPCs by this name.
		Game.Tag_npc_ID ++;
		MyTag_npc_ID = Game.Tag_npc_ID;
		gameObject.name = "Npc_" + MyTag_npc_ID;
	  // Random.Range with ints gives 0–9, so the first target switch at 20 s happens after 11–20
	  // s.
	  Tag_Apc_ID_ReTurn_Timer = Random.Range(0,10);
  // A missing key reads as 0, so Sneak_obj is spawned unless a positive respawn timer is stored.
  if(PlayerPrefs.GetFloat("Boss_SandWorm_Timer") <= 0){
    Instantiate(Sneak_obj,transform.position ,transform.rotation);
    }
	}
	
	void NpcView(){
		UI_fire.ViewNpcStateTip(Name , Hp , Hp_max , Debuff_def_on , false , false , Debuff_dizzy_on );
		}
	
	void LateUpdate(){
	if(UI_fire.UI_open == true){
		Skill_3_obj.SetActive(false);
		}
	if(UI_fire.UI_open == false){
		
		if(Game.Boss_SandWorm_Timer > 0 && !Dead)
		  Destroy(gameObject);
		
		if(!Dead){
			
			//Vs
			if(toPlayer_V3 > Game.SeeOut && BeHit_InOut == false){
				            SeeOut = true;
				if((timer += Time.deltaTime) >= 1){timer = 0;
					toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x)*(Game.Player_V3.x - transform.position.x)
				                           +(Game.Player_V3.y - transform.position.y)*(Game.Player_V3.y - transform.position.y));
				}
			}
      // toPlayer_V3 starts at 0, so the first frame always takes this branch and measures the real
      // distance.
      if(toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true){
			              SeeOut = false;
				toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x)*(Game.Player_V3.x - transform.position.x)
				                       +(Game.Player_V3.y - transform.position.y)*(Game.Player_V3.y - transform.position.y));
			
			// Claims the global nearest-NPC slot when closer than the current holder or already
			// holding it, but not while burrowing.
			if(toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name){
				if(!Skill_1_on){
					Game.Near_NpcName = gameObject.name;
					Game.Near_ToNpc = toPlayer_V3;
					Game.Near_NpcV3 = transform.position;
					}
				}
			// Releases the slot by name when the boss is farther than the holder distance or is
			// burrowing.
			if(toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name || Skill_1_on){
			    Game.ReTurnNpcV3(gameObject.name);
				}
			
		  if(toPlayer_V3 <= See_Num && Seeing_on == false || BeHit_InOut == true && Seeing_on == false){
			Seeing = true;
			Seeing_on = true;
				}
			
		  // Aggro drops out of range or when the player is dead, unless an ally hit is still being
		  // remembered.
		  if(toPlayer_V3 > See_Num || Game.Dead == true){
		  if(Seeing_on == false && BeHit_InOut == false){
			Seeing = false;
			Seeing_on = true;
				}
				}
			
			//BeHit_InOut
		  if(BeHit_InOut == true){
		  // The 5 s count starts at the first ally hit; further hits while it is set do not
		  // restart it.
		  if((BeHit_InOut_timer += Time.deltaTime) >= 5){ BeHit_InOut_timer = 0;
			BeHit_InOut = false;
				}}
			
			//InTown
			if(Game.InTown == true){transform.position = Start_v3;}
			
			//Seeing
			if(Seeing_on == true){
			if((Seeing_timer += Time.deltaTime) >= 3){
				Seeing_on = false;Seeing_timer = 0;
				}}
      }
			
      // Keeps heals from the buff below Hp_max and damage from taking Hp negative.
      Hp = Mathf.Clamp( Hp , 0 , Hp_max );
      Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
			
			// With Hp_max 65000: Hp of 32500 or more gives 1; 21666 to 32499 gives 1.8 (65000/3 is
			// integer 21666); below 21666 gives 2.6.
			if(Hp >= Hp_max / 2){
				Boss_power = 1;
				}
			if(Hp < Hp_max / 2 && Hp >= Hp_max / 3){
				Boss_power = 1.8f;
				}
			if(Hp < Hp_max / 3){
				Boss_power = 2.6f;
				}
			
			//BeHitting
			if(BeHitting == true){
			if((BeHitting_timer += Time.deltaTime) >= 0.2){
				BeHitting_timer = 0;
				BeHitting = false;
				}}
			
			//Hitting
			if(Hitting == true){
			if((Hitting_timer += Time.deltaTime) >= 1){
				Hitting_timer = 0;
				Hitting = false;
				}}
			
			//Debuff
			if(Debuff_def_on == true){
				// Integer 1800/2 = 900, then ×1.8 gives 1620 at mid health. BeHit_Down becomes
				// 30×1.8/2 = 27.
				Def_all_temp = (int)(Def_all_value / 2 * Boss_power);
				BeHit_Down = (int)(BeHit_DownTemp * Boss_power / 2);
				if((Debuff_def_timer += Time.deltaTime) >= 5){
					Debuff_def_timer = 0;
					Debuff_def_on = false;
					}
				}
			if(Debuff_def_on == false){
				Def_all_temp = (int)(Def_all_value * Boss_power);
				BeHit_Down = (int)(BeHit_DownTemp * Boss_power);
				}
			
			// FixedUpdate skips all AI while dizzy, so this keeps the idle animation and hides the
			// skill 3 object for the 5 s.
			if(Debuff_dizzy_on == true){
				Npc_an.Play("Wait");
				Skill_3_obj.SetActive(false);
				if((Debuff_dizzy_timer += Time.deltaTime) >= 5){
					Debuff_dizzy_timer = 0;
					Debuff_dizzy_on = false;
					}
				}
			
			}
		
		
		//Hp --> 0
	  if(Hp <= 0 && Dead == false){
	  Game.Boss_on = false;
	  Game.Boss_SandWorm_Timer = 3600;
	  UI_fire.Say_Defeat_on = true;
	  Game.BulletTime_on = true;
    PlayerPrefs.SetInt("Boss_SandWorm_Kill", 1);
    Game.Boss_SandWorm_Kill = 1;
    Player_SE.GetWeapon(4,3);
    PlayerPrefs.SetFloat("Boss_SandWorm_KillTimerNow", Game.Boss_KillTimer);
    // A stored best of 0 means no best yet. Otherwise the best is replaced by any time that is not
    // longer.
    if(PlayerPrefs.GetFloat("Boss_SandWorm_KillTimerBest") >= Game.Boss_KillTimer || PlayerPrefs.GetFloat("Boss_SandWorm_KillTimerBest") == 0){
      PlayerPrefs.SetFloat("Boss_SandWorm_KillTimerBest", Game.Boss_KillTimer);
      }
    Game.Boss_KillTimer = 0;
  	Game.ReTurnNpcV3(gameObject.name);
	  Instantiate(Effect_dead ,transform.position ,Effect_dead.transform.rotation );
	  ShakeCamera.Zhendong = true;
	  Game.GetCold(Gold);
    Game.SaveNpcDead("Boss_SandWorm", true);
    Game.ExpUp(Exp);
	  gameObject.tag = "Scene";
    UI_fire.Tip(UI_fire.Color_White , "EXP " + Exp + " Gold " + Gold , transform.position , 1);
  
    // 1 in 20 gives Items_Goods. Otherwise 0–9 is rolled, and only 0–6 drop an item, so each of
    // the seven items has a 9.5% chance and nothing drops 28.5% of the time.
    int a = Random.Range(0,20);
	  if(a == 0){Game_Items.Get_Items("Items_Goods" , 1 , false);}
	  else{
    a = Random.Range(0,10);
	  switch(a){ case 0:{Game_Items.Get_Items("Items_StrongHair" , 1 , false);};break;
				     case 1:{Game_Items.Get_Items("Items_Rag" , 1 , false);};break;
                     case 2:{Game_Items.Get_Items("Items_Armoredbag2" , 1 , false);};break;
				     case 3:{Game_Items.Get_Items("Items_Human_Hp4" , 1 , false);};break;
					 case 4:{Game_Items.Get_Items("Items_Gasoline" , 1 , false);};break;
				     case 5:{Game_Items.Get_Items("Items_Screw" , 1 , false);};break;
					 case 6:{Game_Items.Get_Items("Items_Scrap" , 1 , false);};break;
		        	}}
	  
	 NpcView();
	 // Dead is set before the delayed Destroy, so every other branch stops while the death
	 // animation plays for Game.Npc_DestroyTimer seconds.
	 Dead = true;
	 Npc_an.Play("Dead");
	 Destroy(gameObject , Game.Npc_DestroyTimer);
	 }
	}}
	
	/// <summary>
	/// AI runs only with the UI closed, the boss alive, no dialogue open, the player in range and
	/// the boss not dizzy.
	/// </summary>
	void FixedUpdate(){
	if(UI_fire.UI_open == false){
	if(Dead == false){
	if(UI_NpcSay.NpcSay_on == false){
	if(SeeOut == false){
	if(Debuff_dizzy_on == false){
	//---
	
	if(Seeing == false || Game.Dead == true){if(Out_on == false){
			Game.Boss_on = false;
			Out_on = true;
			Game.ReTurnNpcV3(gameObject.name);
	 		Npc_an.Play("Wait");
	 		Skill_1_on = false;Skill_1_timer = 0;
	 		gameObject.tag = "Npc";
            box.isTrigger = false;
	 		Skill_2_on = false;Skill_2_cd = 0;Skill_2_Max = 0;
	 		Skill_3_on  = false;Skill_3_obj.SetActive(false);
	 		}}
	
	if(Seeing == true && Game.Dead == false){
		 Out_on = false;
		
		// Ids 1–3 chase the matching ally. An ally whose position equals Game.Null_V3 passes the
		// id on to the next one, ending at 0 (the player). On that tick Tag_V3 keeps its previous
		// value.
		switch(Tag_Apc_ID){ case 1:{ if(Game.Apc1_V3 != Game.Null_V3){Tag_V3 = Game.Apc1_V3;}
	 							     if(Game.Apc1_V3 == Game.Null_V3){Tag_Apc_ID = 2;}}
							break;
				         case 2:{ if(Game.Apc2_V3 != Game.Null_V3){Tag_V3 = Game.Apc2_V3;}
	 							     if(Game.Apc2_V3 == Game.Null_V3){Tag_Apc_ID = 3;}}
							break;
				         case 3:{ if(Game.Apc3_V3 != Game.Null_V3){Tag_V3 = Game.Apc3_V3;}
	 							     if(Game.Apc3_V3 == Game.Null_V3){Tag_Apc_ID = 0;}}
							break;
			        default:{ Tag_V3 = Game.Player_V3;}
			             break;
		}
		toTag_V3 = Mathf.Sqrt((Tag_V3.x - transform.position.x)*(Tag_V3.x - transform.position.x)
				             +(Tag_V3.y - transform.position.y)*(Tag_V3.y - transform.position.y));
			
	// Every 11–20 s a random target id from 0 to 3 is chosen.
	if((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20){
	Tag_Apc_ID_ReTurn_Timer = Random.Range(0,10);
	Tag_Apc_ID = Random.Range(0,4);
	}
	
	                 // NpcSay_on is never cleared, so dialogue 17 and the camera focus happen once
	                 // per instance.
	                 if(NpcSay_on == false){
				     NpcSay_on = true;
						UI_NpcSay.NpcSay_on = true;UI_NpcSay.NpcSay_Num = 17;
				        MainCamera.Look_tag_on = true;
				        MainCamera.Look_tag_timer = 0;
				        MainCamera.Tag_v3 = transform.position;
				       }
	 Game.Boss_on = true; 
	
	
	if(Skill_1_on == false && Skill_2_on == false && Skill_3_on == false && Skill_4_on == false && Hitting == false){
	 Npc_an.Play("Wait");
	 }
	
	//Skill_1
	if(Skill_1_on == true){
		// While burrowing, the boss is untagged and its collider is a trigger, so OnTriggerEnter2D
		// ignores hits and contact melee is blocked.
		gameObject.tag = "Untagged";
        box.isTrigger = true;
		Skill_3_obj.SetActive(false);
		// 57.29578 converts radians to degrees. Atan only covers −90..90, so the ±90 picks the
		// side that points the local up axis at the destination, and Translate(Vector3.up) then
		// moves the boss toward it.
		Rot_z = 57.29578f * Mathf.Atan((transform.position.y - Skill_1_MoveToV3.y)/(transform.position.x - Skill_1_MoveToV3.x));
			
		         if(transform.position.x - Skill_1_MoveToV3.x < 0)           Rot_z = Rot_z - 90;
		         else                                                        Rot_z = Rot_z + 90;
			
			transform.localEulerAngles = new Vector3(0,0,Rot_z);
		// Moves until within 0.1 on both axes, at 4 + 2×Boss_power units/s: 6, 7.6 or 9.2.
		if(transform.position.x > Skill_1_MoveToV3.x + 0.1 || transform.position.y > Skill_1_MoveToV3.y + 0.1 || transform.position.x < Skill_1_MoveToV3.x - 0.1 || transform.position.y < Skill_1_MoveToV3.y - 0.1){
			Npc_an.Play("Sneak");
			transform.Translate( Vector3.up * Time.deltaTime * (4 + Boss_power * 2) );
			}else{
				Skill_1_on = false;
                Instantiate(Sneak_obj,transform.position ,transform.rotation);
				ShakeCamera.Heidi_off = true;
				ShakeCamera.Zhendong = true;
			Npc_an.Play("Wait");
			
				// 100 exceeds every pick interval, so a new random skill is chosen on the next
				// tick.
				Skill_temp_timer = 100;
				}
		}//Skill_1_on 
	//No Skill_1
	if(Skill_1_on == false){
		gameObject.tag = "Npc";
        box.isTrigger = false;
		Rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y)/(transform.position.x - Tag_V3.x));
			
		         if(transform.position.x - Tag_V3.x < 0)             Rot_z = Rot_z - 90;
		         else                                                Rot_z = Rot_z + 90;
			
			transform.rotation = Quaternion.Euler(0,0,Rot_z);
	
	// A burrow starts after 15/Boss_power s (15, about 8.3 or 5.8) or when the target is 18 units
	// or more away, but only with no other skill active. The random 0–9 reset makes the next
	// interval shorter.
	if((Skill_1_timer += Time.deltaTime) >= 15 / Boss_power || toTag_V3 >= 18){
		if(Skill_2_on == false && Skill_3_on == false && Skill_4_on == false){
			Skill_1_timer = Random.Range(0,10);
			Skill_1_on = true;
			Skill_1_MoveToV3 = Tag_V3;
			}
		}//Skill_1_timer
	
	//Skill_2
	if(Skill_2_on == true){
	// Fires a bullet every 1 + 2/Boss_power s, up to (int)(3×Boss_power) bullets: 3, 5 or 7.
	if((Skill_2_cd += Time.deltaTime) >= 1 + 2 / Boss_power && Skill_2_Max < (int)(3 * Boss_power)){
	                             Skill_2_cd = 0;Skill_2_Max ++;
								 Instantiate(Skill_2_Bullet_obj,Hitdian.transform.position ,Hitdian.transform.rotation);
								 Npc_an.Play("Hit");
	                                 }
	if(Skill_2_Max >= (int)(3 * Boss_power)){
		Skill_2_on = false;Skill_2_Max = 0;
		}
	}//Skill_2_on

	//Skill_3
	if(Skill_3_on == true){
		ShakeCamera.Zhendong = true;
		ShakeCamera.Heidi_off = true;
		Skill_3_obj.SetActive(true);
		// Skill 3 drags the player and the first three Apc-tagged objects toward the boss for 6 s,
		// with lerp factor deltaTime×0.8.
		if(Skill_3_tag1 != null){
		Skill_3_tag1.transform.position = new Vector3(Mathf.Lerp(Skill_3_tag1.transform.position.x , transform.position.x , Time.deltaTime * 0.8f) ,
		                            Mathf.Lerp(Skill_3_tag1.transform.position.y , transform.position.y , Time.deltaTime * 0.8f) ,
							        Skill_3_tag1.transform.position.z);
		}
		if(Skill_3_tag2.Length > 0){
		Skill_3_tag2[0].transform.position = new Vector3(Mathf.Lerp(Skill_3_tag2[0].transform.position.x , transform.position.x , Time.deltaTime * 0.8f) ,
		                            Mathf.Lerp(Skill_3_tag2[0].transform.position.y , transform.position.y , Time.deltaTime * 0.8f) ,
							        Skill_3_tag2[0].transform.position.z);
		}
		if(Skill_3_tag2.Length > 1){
		Skill_3_tag2[1].transform.position = new Vector3(Mathf.Lerp(Skill_3_tag2[1].transform.position.x , transform.position.x , Time.deltaTime * 0.8f) ,
		                            Mathf.Lerp(Skill_3_tag2[1].transform.position.y , transform.position.y , Time.deltaTime * 0.8f) ,
							        Skill_3_tag2[1].transform.position.z);
		}
		if(Skill_3_tag2.Length > 2){
		Skill_3_tag2[2].transform.position = new Vector3(Mathf.Lerp(Skill_3_tag2[2].transform.position.x , transform.position.x , Time.deltaTime * 0.8f) ,
		                            Mathf.Lerp(Skill_3_tag2[2].transform.position.y , transform.position.y , Time.deltaTime * 0.8f) ,
							        Skill_3_tag2[2].transform.position.z);
		}
	if((Skill_3_timer += Time.deltaTime) >= 6){Skill_3_timer = 0;
		Skill_3_on = false;
	    Npc_an.Play("Wait");
		Skill_3_obj.SetActive(false);
		}
	}//Skill_3_on 
	
	//Skill_4
	if(Skill_4_on == true){
		// Summons NPC type 24 only when the frame rate is at least 24 and fewer than 10 have been
		// summoned. Otherwise it shows a tip and sets Skill_temp_timer to 10 so the next pick
		// comes sooner.
		if(UI_fire.m_FPS >= 24 && Skill_4_Max < 10){
		Skill_4_Max ++;
		Npc_all.Npc_SandWorm_2.GetComponent<Npc_SandWorm_2>().on = true;
	    Npc_all.Npc_Instantiate(24 , transform.position);
		Skill_4_on = false;
		}else{
		UI_fire.Tip(UI_fire.Color_White,"咕噜咕噜……" , transform.position , 1);
		Skill_temp_timer = 10;
		Skill_4_on = false;
		}
		UI_fire.Say_closedoor_on = true;
		}//Skill_4_on 
	
	
	//Skill_temp
	if(Skill_2_on == false && Skill_3_on == false && Skill_4_on == false){
	// Picks a skill every 3 + 6/Boss_power s (9, about 6.3 or 5.3) while skills 2–4 are idle.
	// Range(0,4) gives 0–3: skill 3, +5 s to the burrow timer, skill 4, or skill 2.
	if((Skill_temp_timer += Time.deltaTime) >= 3 + 6 / Boss_power){
		Skill_temp_timer = 0;
		Skill_temp = Random.Range(0,4);
		switch(Skill_temp){ case 0:{
			Skill_3_on = true;
			Skill_3_tag1 = GameObject.FindWithTag("Player");
			Skill_3_tag2 = GameObject.FindGameObjectsWithTag("Apc");
			Npc_an.Play("HitLoop");
		};break;
							case 1:{
			Skill_1_timer += 5;
		};break;
							case 2:{
			Skill_4_on = true;
		};break;
						default:{
			Skill_2_on = true;
		};break;
		}
		}//Skill_temp_timer
	}
	//END
	
	}}}}}}}}
	//---
	
	void OnTriggerEnter2D(Collider2D other){
		// All hits are ignored while out of range or burrowing.
		if(Dead == false && SeeOut == false){if(Skill_1_on == false){
		
		if(other.CompareTag("Player_Zhupao_Hit") 
		|| other.CompareTag("Player_Fupao_Hit") 
		|| other.CompareTag("Player_Se_Hit")					){
		// A roll of 0–100 is a critical hit when it is no more than Game.Crit. For example, with
		// attack 1000, Def_all 0.5, AtkDef 50 and BeHit_Down 30, a normal hit deals 520 and a
		// critical hit 795, never less than 1.
		Behit_crit = Random.Range(0,101);
		if(Behit_crit > Game.Crit){
        Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef - BeHit_Down),1,99999999);
		Hp -= Behit_atk;
		UI_fire.Tip(UI_fire.Color_White , "-" + Behit_atk , transform.position , 0);
		}
		if(Behit_crit <= Game.Crit){
		Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5  - BeHit_Down),1,99999999);
		Hp -= Behit_atk;
		UI_fire.Tip(UI_fire.Color_Yellow , "-" + Behit_atk , transform.position , 0);
		}
		BeHitting = true;
		NpcView();
		}
		
		if(other.CompareTag("Apc_Zhupao_Hit") 
		|| other.CompareTag("Apc_Fupao_Hit") 
		|| other.CompareTag("Apc_Se_Hit")							){
		     // An ally hit keeps aggro and per-frame distance checks alive for the next 5 s.
		     BeHit_InOut = true;
        Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)),1,99999999);
        Hp -= Behit_atk;
		UI_fire.Tip(UI_fire.Color_White , "-" + Behit_atk , transform.position , 0);
		BeHitting = true;
		NpcView();
		}
		
		// Extra proc on main-gun hits, 1 in 20 or 1 in 10 with lock-on. It deals half attack,
		// ignores defence, and stacks with the hit applied above.
		if(other.CompareTag("Player_Zhupao_Hit")){
				int a = 100;
				
				if(Player.Lock_Tag_UI_on == false){a = Random.Range(0,20);}
				if(Player.Lock_Tag_UI_on == true){a = Random.Range(0,10);}
				                                  
				if(a == 0){
				  Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f),1,99999999);
                  Hp -= Behit_atk;
				UI_fire.Tip(UI_fire.Color_Orange , "-" + Behit_atk , transform.position , 0);
				  UI_fire.Tip(UI_fire.Color_Orange , UI_fire.Crit_tip , Game.Player_V3 , 0);
				    }
				NpcView();
				}
		
		// 1 in 5 chance. Reapplying restarts the 5 s defence break.
		if(other.CompareTag("Player_debuff_def")){
				 Debuff_temp = Random.Range(0,5);
				 if(Debuff_temp == 0){
				 UI_fire.Tip(UI_fire.Color_Red , "破甲" , transform.position , 0);
				 Debuff_def_on = true;
				 Debuff_def_timer = 0;
				 }
				 NpcView();	
		}
		
		if(other.CompareTag("Player_debuff_dizzy")){
				     Debuff_temp = Random.Range(0,5);
				 if(Debuff_temp == 0){
				 UI_fire.Tip(UI_fire.Color_Red , "昏眩" , transform.position , 0);
				 Debuff_dizzy_on = true;
				 Debuff_dizzy_timer = 0;
				 }
				 NpcView();	
		}
		
		// The excess over Hp_max is clamped off in the next LateUpdate.
		if(other.CompareTag("Npc_buff_hpup")){
			Hp += Game.Npc_buff_hpup;
			UI_fire.Tip(UI_fire.Color_Green , "+" + Game.Npc_buff_hpup , transform.position , 0);
		    NpcView();	
			}
		
	}}}
	void OnTriggerExit2D(Collider2D other){
	}
	/// <summary>
	/// Contact melee fires at most once per second, because LateUpdate clears Hitting after 1 s. A
	/// strike also cancels skill 3.
	/// </summary>
	void OnTriggerStay2D(Collider2D other){
		if(Dead == false){
          if(other.CompareTag("Player") || other.CompareTag("Apc")){
        	if(Hitting == false && Game.Dead == false 
        	&& Skill_1_on == false && Skill_2_on == false && Debuff_dizzy_on == false){
			  Hitting = true;
			  Npc_an.Play("Hit");
		      Instantiate(Hit_obj,Hitdian.transform.position ,Hitdian.transform.rotation);
			if(Skill_3_on == true){
				Skill_3_timer = 0;
				Skill_3_on = false;
				Skill_3_obj.SetActive(false);
				}
				}
			}
		}
		}
	
	/// <summary>
	/// With lock-on mode active, clicking the living boss makes it the locked target by name.
	/// </summary>
	void OnMouseDown(){
		if(UI_fire.UI_open == false){
		if(Player.Lock_Tag_UI_on == true){
		if(Dead == false){
		Game.TagLock_NpcName = gameObject.name;
		}}}
		}
	}
