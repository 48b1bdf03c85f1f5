/*
 * Runs one 2D boss enemy. LateUpdate refreshes its distances to the player, to its spawn point and
 * to its current target, runs the aggro and debuff timers, and pays out rewards on death.
 * FixedUpdate moves it: back to its spawn point when it is not aggroed, otherwise circling its
 * target, firing the main gun every 6 seconds, and every 12 seconds entering an 8-second skill
 * phase with its colliders off that drops dilei objects. Trigger callbacks apply damage, crits,
 * debuffs and heals from tagged colliders. The flags Seeing, SeeOut, Skill_on and BeHit_InOut tie
 * these paths together, along with static state in Game and UI_fire.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Npc_DesertCrocodile : MonoBehaviour {
	/********************************************************************/

	private Vector3 Start_v3;
	private Vector3 Start_Rotv3;
	private float  RotV3_z_temp;
	
	private float toStart_V3 = 0;
	private float toStart_V3_max = 0;
	
	private bool Seeing = false;
	private float Seeing_timer;
	private bool  Seeing_on = false;
	private int   See_Num;

	private float  toPlayer_V3 = 0;
	private float  toTag_V3 = 0;
	
	private float  Tank_rot_z;
	private float Tank_rot_z_temp;
	private int Rot_temp;	
	private bool Rot_temp_on;
	public GameObject Paotai_rot;
	private float Paotai_rot_z;
	private float Speed = 0;
	
    private bool Firing = false;
	private float Firing_timer;
	
	public Animator fire_an_zhupao;
	public GameObject Bullet_zhupao;
	public GameObject Hitdian_zhupao;
	private float Hit_cd_zhupao;
	
	string Name;
	int Hp;
	int Hp_max;
	private int Def_all_value;
	private int Def_all_temp;
	private float Def_all;
	
	public GameObject Effect_dead;
	
	private bool BeHitting = false;
	private float BeHitting_timer;
	public Animator Npc_an;
	public Animator Behit_top;
	private int Behit_crit=0;
	private int Behit_atk=0;
	public bool  BeHit_InOut=false;
	private float  BeHit_InOut_timer;
    
	private int Debuff_temp=0;
	private bool Debuff_auto_on;
	private float Debuff_auto_timer;
	private bool Debuff_def_on = false;
	private float Debuff_def_timer;
	private bool Debuff_dizzy_on;
	private float Debuff_dizzy_timer;
	
	private bool Out_on = false;
	
	private bool Dead = false;
	private float Dead_timer;
	private int Exp = 0;
	private int Gold = 0;
	
	private bool Skill_on = false;
	public bool Skill_on_return = false;
	private float Skill_timer;
	public GameObject dilei;
	private float dilei_CD;
	public CircleCollider2D CC1;
	public CircleCollider2D CC2;
	public CircleCollider2D CC3;
	public CircleCollider2D CC4;
	
	private int MyTag_npc_ID;
	private int Tag_Apc_ID;
	private Vector3 Tag_V3;
	private float Tag_Apc_ID_ReTurn_Timer;
	/********************************************************************/

	void Start () {
		Name = "沙漠巨鳄";
		Hp_max = 5000;
		Hp = Hp_max;
		Def_all_value = 800;
		// Def_all_temp is still 0 here, so this yields 0 until LateUpdate copies Def_all_value
		// into Def_all_temp.
		Def_all = (float)Def_all_temp/(float)(Game.Game_Def + Def_all_temp);
		Exp = 1200;
		Gold = 500;
		See_Num = 20;
		
		Start_v3 = transform.position;
		// The int overload excludes the upper bound, so this picks -100..99. After dividing by
		// 100, the value goes straight into the raw quaternion z component, not into an Euler
		// angle.
		RotV3_z_temp = Random.Range(-100,100);
		Start_Rotv3 = new Vector3(transform.rotation.x,transform.rotation.y,RotV3_z_temp/100);
		transform.rotation = new Quaternion(transform.rotation.x,transform.rotation.y,Start_Rotv3.z,transform.rotation.w);
		CC1.enabled = true;
		CC2.enabled = true;
		CC3.enabled = true;
		CC4.enabled = true;
	
		SeeOut = true;
		Seeing = false;
		Seeing_on = false;
		
		Firing = false;
		
		Rot_temp_on = false;
		
		Out_on = false;
		
		if(BeHit_InOut){ BeHit_InOut_timer = -999; }
		
		Dead = false;
		
		Skill_on = false;
		Skill_on_return = false;
		
		// Each instance takes the next value of a shared counter, so the resulting name Npc_N is
		// unique. Game.Near_NpcName, ReTurnNpcV3 and TagLock_NpcName identify this enemy by that
		// name.
		Game.Tag_npc_ID++;
		MyTag_npc_ID = Game.Tag_npc_ID;
		gameObject.name = "Npc_" + MyTag_npc_ID;

		Tag_Apc_ID_ReTurn_Timer = Random.Range(0,10);
    }
	
	void NpcView(){	
	    // Pushes the name, current HP and debuff flags to the shared NPC status display. The
	    // second flag is always passed as false.
	    UI_fire.ViewNpcStateTip(Name,Hp,Hp_max,Debuff_def_on,false,Debuff_auto_on,Debuff_dizzy_on);
	}
	
	/********************************************************************/
	float timer = 1.0f;
	/// <summary>
	/// True while the player is beyond Game.SeeOut. FixedUpdate and OnTriggerEnter2D do nothing
	/// while it is set.
	/// </summary>
	bool SeeOut = true;
	
	void LateUpdate () {//LateUpdate
		if(UI_fire.UI_open == false){

			if(Dead == false){
				// While the player is far and the enemy is not provoked, distances are recomputed
				// only once per second. Because toPlayer_V3 starts at 0, the first frame goes to
				// the near branch.
				if(toPlayer_V3 > Game.SeeOut && BeHit_InOut == false){
					SeeOut = true;
					// timer starts at 1.0, so the first far-side pass recomputes at once.
					timer += Time.deltaTime;
					if (timer >= 1.0f){
					timer = 0.0f;
					toStart_V3_max = Game.Boss_toStartMax;
					toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
					toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));	
				    }
				}
				// This is a separate if, not an else, so when the far branch has just measured a
				// smaller distance, the near branch still runs in the same frame.
				if(toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true){
                    SeeOut = false;
					toStart_V3_max = Game.Boss_toStartMax;
					toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
					toTag_V3 = Mathf.Sqrt((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x) + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));	
					toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));	
				
					// Claims the global nearest-enemy slot when closer than the current record or
					// already its owner, but not during the skill phase. The next block releases
					// the slot when this enemy is farther away or in its skill.
					if( toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name){
						   if(Skill_on == false){
                           Game.Near_NpcName = gameObject.name;
                           Game.Near_ToNpc =  toPlayer_V3;
						   Game.Near_NpcV3 = transform.position;
						   }
                    } 
                    if((toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name) || Skill_on == true ){
                           Game.ReTurnNpcV3(gameObject.name);
                    }
				
				    Speed = 1.0f;
					
					if((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false) || (BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false)){
						Seeing = true;
						Seeing_on = true;
					}
					// Aggro drops only when the player is beyond 20 and the enemy is beyond the
					// leash, or the player is dead. It never drops while the enemy is provoked.
					if((toPlayer_V3 > See_Num && toStart_V3 > toStart_V3_max) || Game.Dead == true){
						if(Seeing_on == false && BeHit_InOut == false){
						Seeing = false;
						Seeing_on = true;
					    }
					}

					
					if(BeHit_InOut == true){	
                    BeHit_InOut_timer += Time.deltaTime;
                    if( BeHit_InOut_timer >= 5 ){
                       BeHit_InOut_timer = 0; BeHit_InOut = false;
                    }
					}
					
					// In town the enemy is pinned to its spawn position and rotation every frame.
					if(Game.InTown){
					transform.position = Start_v3;
					transform.rotation = new Quaternion(Start_Rotv3.x,Start_Rotv3.y,Start_Rotv3.z,transform.rotation.w);
					}
					
					if(Seeing_on == true){
					   Seeing_timer += Time.deltaTime;
					   if(Seeing_timer >= 3){
						   Seeing_on = false;
						   Seeing_timer = 0;
					   } 
				    }
					
					if(Skill_on_return == true){
					}
					
				}
				
				// Caps HP after heals from Npc_buff_hpup and floors it at 0 after damage.
				Hp = Mathf.Clamp(Hp, 0, Hp_max);
				// Runs before the armour debuff block below, so a change to Def_all_temp takes
				// effect in Def_all one frame later.
				Def_all = (float)Def_all_temp/(float)(Game.Game_Def + Def_all_temp);
				
				if(BeHitting == true){
                BeHitting_timer += Time.deltaTime;
                if( BeHitting_timer >= 0.2 ){
                  BeHitting_timer = 0; BeHitting = false;
                }
				}
				
				if(Firing == true){
				Firing_timer += Time.deltaTime;
                if( Firing_timer >= 0.2 ){
                  Firing_timer = 0; Firing = false;
                }
				}
				

				if(Debuff_def_on == true){
	            Def_all_temp = Def_all_value / 2;
	            Debuff_def_timer += Time.deltaTime;
	            if( Debuff_def_timer >= 5 ){
		            Debuff_def_timer = 0; Debuff_def_on = false;
	            }
				}
	            if(Debuff_def_on == false){
	            Def_all_temp = Def_all_value;
	            }
	            
				if(Debuff_auto_on == true){
					Debuff_auto_timer += Time.deltaTime;
					if( Debuff_auto_timer >= 3 ){
						Debuff_auto_timer = 0; Debuff_auto_on = false;
					}
				}
				
				// Dizzy replays the Dead animations each frame for 5 seconds. FixedUpdate skips
				// all movement while it is on.
				if(Debuff_dizzy_on == true){
					Npc_an.Play("Dead");
				    Behit_top.Play("Dead_top");
					Debuff_dizzy_timer += Time.deltaTime;
					if( Debuff_dizzy_timer >= 5 ){
						Debuff_dizzy_timer = 0; Debuff_dizzy_on = false;
						Npc_an.Play("Wait");
				        Behit_top.Play("Wait_top");
					}
				}
				
            }


			// This sits outside the Dead == false block but still behind UI_open. Dead is set
			// below, so rewards are paid once.
			if(Hp <= 0 && Dead == false){
				Game.ReTurnNpcV3(gameObject.name);
				Instantiate(Effect_dead,transform.position,Effect_dead.transform.rotation);//死亡特效
				ShakeCamera.Zhendong = true;
				Game.GetCold(Gold);
				Game.SaveNpcDead("DesertCrocodile",false);
				Game.ExpUp(Exp);
				gameObject.tag = "Scene";
				UI_fire.Tip(UI_fire.Color_White,"EXP " + Exp + " Gold " + Gold,transform.position,1);			
				// Range(0,20) gives 0..19, so each item drops with a 1 in 20 chance, and at most
				// one item drops.
				switch(Random.Range(0,20)){//物品随机掉落
					case 1:Game_Items.Get_Items("Items_Camouflage",1,false); break;
					case 2:Game_Items.Get_Items("Items_SpecialSkill_7",1,false); break;
				}
				NpcView();
				Dead = true;
				Npc_an.Play("Dead");
				Behit_top.Play("Dead_top");
				Destroy(gameObject,Game.Npc_DestroyTimer);
			}
			
		}
		
	}
	/********************************************************************/

	bool Out_onNow=false;
	void FixedUpdate () {//FixedUpdate
		// Movement runs only when the player is near (SeeOut false), nothing is paused, and the
		// enemy is not dizzy.
		if(UI_fire.UI_open == false && Dead == false && UI_NpcSay.NpcSay_on == false && SeeOut == false && Debuff_dizzy_on == false){
			
			if(Seeing == false && toPlayer_V3 > 30.0f){
						Behit_top.Play("Wait_top");
						CC1.enabled = true;
	                    CC2.enabled = true;
	                    CC3.enabled = true;
	                    CC4.enabled = true;
			            transform.position = Start_v3;
					    transform.rotation = new Quaternion(Start_Rotv3.x,Start_Rotv3.y,Start_Rotv3.z,transform.rotation.w);
						if(Out_on == false){
						   Game.Boss_on = false;
						   Out_on = true;
						   Game.ReTurnNpcV3(gameObject.name);
						}
					}
					
		      // && binds tighter than ||, so this is (not aggroed and the player is within 30) or
		      // the player is dead. In that case the enemy walks home instead of teleporting.
		      if(Seeing == false && toPlayer_V3 <= 30.0f || Game.Dead == true){
						Behit_top.Play("Wait_top");
						CC1.enabled = true;
	                    CC2.enabled = true;
	                    CC3.enabled = true;
	                    CC4.enabled = true;
						if(Out_on == false){
							Game.Boss_on = false;
							Out_on = true;
							Game.ReTurnNpcV3(gameObject.name);
						}
						// Within a 0.1 box around the spawn point it stands still. Anywhere
						// outside, it turns toward the spawn point and walks.
						if( ( transform.position.x <= Start_v3.x + 0.1 ) && ( transform.position.y <= Start_v3.y + 0.1 ) && ( transform.position.x >= Start_v3.x - 0.1 ) && ( transform.position.y >= Start_v3.y - 0.1 ) ){
						Npc_an.Play("Wait");
					}else if( ( transform.position.x > Start_v3.x + 0.1 ) || ( transform.position.y > Start_v3.y + 0.1 ) || ( transform.position.x < Start_v3.x - 0.1 ) || ( transform.position.y < Start_v3.y - 0.1 ) ){
					
				    	// 57.29578 is degrees per radian. Atan returns -90..90; subtracting 90
				    	// when the target lies to the right, or adding 90 otherwise, turns local
				    	// up toward it. Example: spawn 1 unit to the right gives atan(0) - 90 =
				    	// -90, so up points along +x.
				    	Tank_rot_z_temp = 57.29578f * Mathf.Atan( (transform.position.y - Start_v3.y) / ( transform.position.x - Start_v3.x) );
						if(transform.position.x - Start_v3.x < 0){
						Tank_rot_z_temp -= 90;
						}else{
						Tank_rot_z_temp += 90;                                                                                                                                                                                              
						}
						Tank_rot_z = Tank_rot_z_temp;
					
						// Turns at up to 60 degrees per second, then moves along local up at Speed
						// (1).
						transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, 60 * Time.deltaTime));
						transform.Translate(Vector3.up * Time.deltaTime * Speed,Space.Self);
						if(BeHitting == false){
						Npc_an.Play("Run");
						}
					}
		      }
			
			if(Seeing == true && Game.Dead == false ){
				
			
				Out_on = false;
		        // IDs 1 to 3 follow an Apc position. If that position equals Game.Null_V3, the ID
		        // advances, and the next tick checks the next Apc. After 3 it falls to 0, which
		        // tracks the player.
		        switch (Tag_Apc_ID)
				{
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
						Tag_V3 = Game.Player_V3;//目标
						break;
				}
				
				Tag_Apc_ID_ReTurn_Timer +=  Time.deltaTime;
				// Every 10 to 20 seconds the enemy picks a random target ID from 0 to 3.
				if(Tag_Apc_ID_ReTurn_Timer >= 20 ){
					Tag_Apc_ID_ReTurn_Timer = Random.Range(0,10); Tag_Apc_ID = Random.Range(0,4);
				}


				if(Skill_on == false){
					Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y)/(transform.position.x - Tag_V3.x));
			    	if(transform.position.x - Tag_V3.x < 0){
						Tank_rot_z_temp -= 90;
					}else{
						Tank_rot_z_temp += 90;
					}
					
					// See_Num/2 and See_Num/3 are integer divisions (10 and 6). Beyond 10 the
					// enemy heads straight at the target. From 6 to 10 it offsets by 60 degrees,
					// and within 6 by 90 degrees, to the side chosen by Rot_temp, so it circles
					// the target. toTag_V3 is measured in LateUpdate.
					if( toTag_V3 >  See_Num/2){ Tank_rot_z = Tank_rot_z_temp; }
					if( toTag_V3 <= See_Num/2 && toTag_V3 > See_Num/3 ){
					    switch (Rot_temp){
						    case 0: Tank_rot_z = Tank_rot_z_temp + 60; break;
						    case 1: Tank_rot_z = Tank_rot_z_temp - 60;break;
										}
					}
					
					if( toTag_V3 <= See_Num/3 ){
					    switch (Rot_temp){
						    case 0 : Tank_rot_z = Tank_rot_z_temp + 90; break;
						    case 1:  Tank_rot_z = Tank_rot_z_temp - 90; break;
										}
					}
	
					transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, 180 * Time.deltaTime));
				    transform.Translate(Vector3.up * Time.deltaTime * Speed,Space.Self);
					if(BeHitting == false){
					Npc_an.Play("Run");
					}
					
					// The turret uses the same bearing but turns separately at 60 degrees per
					// second. It freezes while Debuff_auto_on is set.
					Paotai_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y)/(transform.position.x - Tag_V3.x));
				    if(transform.position.x - Tag_V3.x < 0){
						Paotai_rot_z -= 90;
					}else{
						Paotai_rot_z += 90;
					}
					if(Debuff_auto_on == false){ 
					Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 60 * Time.deltaTime));
					}
				}
				
				
				// Both timers advance only outside the skill phase. The main gun fires every 6
				// seconds. Skill_timer triggers the skill at 12 seconds and is then reused to time
				// the 8-second skill.
				if(Skill_on == false){
				    Hit_cd_zhupao += Time.deltaTime;//主炮
			        if(Hit_cd_zhupao >= 6){ 
		            Instantiate(Bullet_zhupao, Hitdian_zhupao.transform.position, Hitdian_zhupao.transform.rotation); 
			        fire_an_zhupao.Play("fire");
			        Hit_cd_zhupao = 0;
					}
					
					Skill_timer += Time.deltaTime;
					if(Skill_timer >= 12){
					Skill_timer = 0;
					Skill_on = true;
					}
				}
				
				

				
				// During the skill the four colliders are off and OnTriggerEnter2D ignores hits.
				// Steering uses toPlayer_V3 with smaller offsets (30 and 60 degrees), turning at
				// 80 degrees per second at speed 2.
				if(Skill_on == true){
					Npc_an.Play("Sneak");
				    Behit_top.Play("Dead_top");
				    CC1.enabled = false;
	                CC2.enabled = false;
	                CC3.enabled = false;
	                CC4.enabled = false;
					Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y)/(transform.position.x - Tag_V3.x));
			    	if(transform.position.x - Tag_V3.x < 0){
						Tank_rot_z_temp -= 90;
					}else{
						Tank_rot_z_temp += 90;
					}
					
					if( toPlayer_V3 >  See_Num/2){ Tank_rot_z = Tank_rot_z_temp; }
					if( toPlayer_V3 <= See_Num/2 && toPlayer_V3 > See_Num/3 ){
					    switch (Rot_temp){
						    case 0: Tank_rot_z = Tank_rot_z_temp + 30; break;
						    case 1: Tank_rot_z = Tank_rot_z_temp - 30;break;
										}
					}
					
					if( toPlayer_V3 <= See_Num/3 ){
					    switch (Rot_temp){
						    case 0 : Tank_rot_z = Tank_rot_z_temp + 60; break;
						    case 1:  Tank_rot_z = Tank_rot_z_temp - 60; break;
										}
					}
	
					transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, 80 * Time.deltaTime));
				    transform.Translate(Vector3.up * Time.deltaTime * (Speed + 1.0f),Space.Self);

					dilei_CD += Time.deltaTime;
					// A dilei is dropped every 3 seconds, unless the Skill_tip helper reports an
					// overlap with Scene.
					if(dilei_CD >= 3 && Skill_on_return == false){
					Instantiate(dilei, transform.position, transform.rotation); 
					dilei_CD = 0;
					}
					
					Skill_timer += Time.deltaTime;
					if(Skill_timer >= 8){
						Skill_timer = 0;
						Skill_on = false;
						Npc_an.Play("Wait");
				        Behit_top.Play("Wait_top");
                        CC1.enabled = true;
	                    CC2.enabled = true;
	                    CC3.enabled = true;
	                    CC4.enabled = true;
						// Rot_temp_on keeps the second line from undoing the first. Once set,
						// neither line runs again in this class.
						if(Rot_temp_on == false && Rot_temp == 0){ Rot_temp_on = true; Rot_temp = 1; }
					    if(Rot_temp_on == false && Rot_temp == 1){ Rot_temp_on = true; Rot_temp = 0; }
					}
				}
				
			}
			
		}	
		
		
	}
	/********************************************************************/

	void OnTriggerEnter2D(Collider2D other) {
	  // Hits are ignored while the enemy is dead, while the player is far, or during the skill.
	  if(Dead == false && SeeOut == false && Skill_on == false){
		  if(other.CompareTag("Scene")){
		  }
		  if(other.CompareTag("Npc") || other.CompareTag("Scene") || other.CompareTag("Player") || other.CompareTag("Apc")){
		  }
		  
		  if( other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit") ){//受击
			  BeHit_InOut = true;
			  // Range(0,101) gives 0..100, and a roll at or below Game.Crit is a crit. Example:
			  // Player_Atk 100, Def_all 0.5 and AtkDef 20 give 70 normally and 105 on a crit, with
			  // 1 as the minimum.
			  Behit_crit = Random.Range(0,101);
			  if( Behit_crit > Game.Crit ){
				  Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
				  Hp -= Behit_atk;
				  UI_fire.Tip(UI_fire.Color_White,"-"+Behit_atk,transform.position,0);//伤害提示
			  }
			  if( Behit_crit <= Game.Crit ){
				  Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
				  Hp -= Behit_atk;
				  UI_fire.Tip(UI_fire.Color_Yellow,"-"+Behit_atk,transform.position,0);
			  }
			  Npc_an.Play("BeHit");
			  Behit_top.Play("BeHit_top");
			  BeHitting = true;
			  NpcView();
		  }else if( other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit") ){
			  BeHit_InOut = true;
			  Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
			  Hp -= Behit_atk;
			  UI_fire.Tip(UI_fire.Color_White,"-"+Behit_atk,transform.position,0);
			  Npc_an.Play("BeHit");
			  Behit_top.Play("BeHit_top");
			  BeHitting = true;
			  NpcView();
		  }
		  
		  if( other.CompareTag("Player_Zhupao_Hit") ){
			  // Starting a at 100 means no proc unless a roll is made. Main gun hits get an extra
			  // 1 in 20 proc, or 1 in 10 while lock targeting is on, for half of Player_Atk with
			  // defence ignored.
			  int a = 100;
			  if(Player.Lock_Tag_UI_on == false){
			  a = Random.Range(0,20);
			  }
			  if(Player.Lock_Tag_UI_on == true){
			  a = Random.Range(0,10);
			  }
			  if(a == 0){
			      Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
				  Hp -= Behit_atk;
				  UI_fire.Tip(UI_fire.Color_Orange,"-"+Behit_atk,transform.position,0); 
				  UI_fire.Tip(UI_fire.Color_Orange,UI_fire.Crit_tip,Game.Player_V3,0);//暴击提示
			  }
			  NpcView();
		  }
		  
		  if( other.CompareTag("Player_debuff_def") ){//破甲
			  // Each debuff lands with a 1 in 5 chance. A new hit restarts its timer.
			  Debuff_temp = Random.Range(0,5);
			  if(Debuff_temp == 0){
				  UI_fire.Tip(UI_fire.Color_Red,"破甲",transform.position,0);
				  Debuff_def_on = true; Debuff_def_timer = 0;
			  }
			  NpcView();
		  }else if( other.CompareTag("Player_debuff_auto") ){//行动力干扰
		      Debuff_temp = Random.Range(0,5);
			  if(Debuff_temp == 0){
				  UI_fire.Tip(UI_fire.Color_Red,"零件损坏",transform.position,0);
				  Debuff_auto_on = true; Debuff_auto_timer = 0;
			  }
			  NpcView();
		  }else if( other.CompareTag("Player_debuff_dizzy") ){//昏眩
			  Debuff_temp = Random.Range(0,5);
			  if(Debuff_temp == 0){
				  UI_fire.Tip(UI_fire.Color_Red,"昏眩",transform.position,0);
				  Debuff_dizzy_on = true; Debuff_dizzy_timer = 0;
			  }
			  NpcView();
		  }
		  
		  if( other.CompareTag("Npc_buff_hpup") ){//生命支援
			  // This may push HP over Hp_max until the clamp in LateUpdate.
			  Hp += Game.Npc_buff_hpup;
			  UI_fire.Tip(UI_fire.Color_Green,"+" + Game.Npc_buff_hpup,transform.position,0);
			  Npc_an.Play("BeHit");
			  Behit_top.Play("BeHit_top");
			  BeHitting = true;
			  NpcView();
		  }
	  } 
    }
	
	void OnTriggerExit2D(Collider2D other) {
		if(other.CompareTag("Npc") || other.CompareTag("Scene") || other.CompareTag("Player") || other.CompareTag("Apc")){
		}
    }
	
	void OnTriggerStay2D(Collider2D other) {
	   if(Dead == false){
		  if(other.CompareTag("Player")){
		  }
		  if(other.CompareTag("Scene")){
		  }
		} 
    }
	
	void OnMouseDown(){
		// Clicking sets this enemy as the locked target, but only while lock targeting is on and
		// the enemy is targetable.
		if(UI_fire.UI_open == false && Player.Lock_Tag_UI_on == true && Skill_on == false && Dead == false){
		   Game.TagLock_NpcName = gameObject.name;
	   }
	}

}
