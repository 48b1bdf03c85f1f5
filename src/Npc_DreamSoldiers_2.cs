/*
 * Drives one enemy soldier. LateUpdate measures flat x/y distances to the player, the spawn point
 * and the current target, and decides when the soldier spots or loses something through the Seeing
 * flag and its 3-second Seeing_on latch. It also runs the debuff, strafe-side and move/fire timers
 * and handles death. FixedUpdate reads those distances and flags: it sends the soldier back to
 * spawn, or chases the player or an Apc slot, circling at distance-dependent angles and firing on
 * a cooldown. OnTriggerEnter2D applies damage, heals and debuffs from tagged colliders, and sets
 * BeHit_InOut, which forces LateUpdate's every-frame branch for 5 seconds.
 */
using UnityEngine;
 
public class Npc_DreamSoldiers_2 : MonoBehaviour {
 
	//初始位置
	private Vector3 Start_v3;
	private Vector3 Start_Rotv3;
	
	private float RotV3_z_temp;
	
	/// <summary>
	/// Flat distance from spawn, compared with toStart_V3_max, which is refreshed from
	/// Game.Npc_toStartMax.
	/// </summary>
	private float toStart_V3;
	private float toStart_V3_max;
	
	//发现玩家
	private bool Seeing;
	private float Seeing_timer;
	
	/// <summary>
	/// Latch set whenever Seeing is changed in LateUpdate; while it is true, Seeing cannot be
	/// changed again until Seeing_timer reaches 3 seconds.
	/// </summary>
	private bool Seeing_on;
	
	/// <summary>
	/// Starts at 1 so the throttled far-branch refresh in LateUpdate runs on its first pass.
	/// </summary>
	private float timer=1;
	/// <summary>
	/// True while the player is beyond Game.SeeOut and the soldier has not been hit recently;
	/// FixedUpdate does nothing while it is true.
	/// </summary>
	private bool SeeOut=true;
	
	/// <summary>
	/// Engagement radius. The chase bands in FixedUpdate divide it with integer division.
	/// </summary>
	private int See_Num;
	/// <summary>
	/// Firing and Move alternate: Firing is set when in range and not moving, and Move opens a
	/// 2-second movement window after each shot or every 3 seconds of firing.
	/// </summary>
	private bool Firing;
	
	private bool Move;
	/// <summary>
	/// Both start at a random 0 to 1.99 seconds, so soldiers spawned together do not move and fire
	/// in step.
	/// </summary>
	private float Move_timer;
	private float Move_timer2;
			
	//与玩家相对位置
	private float toPlayer_V3;
	/// <summary>
	/// Distance to Tag_V3; it is only updated in LateUpdate's near branch.
	/// </summary>
	private float toTag_V3;
	//方向角度
	private float Tank_rot_z;
	
	/// <summary>
	/// Raw bearing toward the spot being approached; Tank_rot_z is that bearing plus the strafe
	/// offset.
	/// </summary>
	private float Tank_rot_z_temp;
	
	/// <summary>
	/// Turret child object; it is rotated separately from the body so it can aim while the body
	/// circles.
	/// </summary>
	public GameObject Paotai_rot;
	private float Paotai_rot_z;
	
	/// <summary>
	/// Set each LateUpdate from RD_on: 0.5 forward, or -0.8 to back away. A change of RD_on
	/// therefore takes effect on the next frame.
	/// </summary>
	private float Speed;
	
	private bool RD_on;
	
	/// <summary>
	/// Flips between 0 and 1 every 5 seconds and chooses which side the strafe offset is added to,
	/// so the soldier circles one way and then the other.
	/// </summary>
	private int Rot_temp;
	
	private float Rot_timer;
	
	public GameObject Hitdian;
	public GameObject Bullet;
	/// <summary>
	/// Only accumulates while standing and firing, and keeps its value between firing windows.
	/// </summary>
	private float Hit_cd;
	
	private string Name;
	
	//生命值
	private int Hp;
	private int Hp_max;
	//防御力
	private int Def_all_value; //初始值
	/// <summary>
	/// Defence ratio Def_all = temp / (Game.Game_Def + temp). If Game_Def were 100, a temp of 100
	/// gives 0.5, and armour break halves temp to 50, giving 50 / 150, about 0.33.
	/// </summary>
	private int Def_all_temp;  //降低后值
	private float Def_all;     //百分比
	
	public Animator Npc_an; //Npc状态
	
	//受击
	private int Behit_crit; //暴击
	private int Behit_atk; //伤害
	/// <summary>
	/// Set by any damaging hit. For 5 seconds it keeps LateUpdate in its every-frame branch and
	/// lets the soldier spot even outside See_Num.
	/// </summary>
	private bool BeHit_InOut;
	private float BeHit_InOut_timer;
	
	//破甲
	private bool Debuff_def_on;
	private float Debuff_def_timer;
	//昏眩
	private bool Debuff_dizzy_on;
	private float Debuff_dizzy_timer;
	//死亡
	public GameObject Effect_dead;
	/// <summary>
	/// Makes Game.ReTurnNpcV3 run once per return-to-spawn episode. It is cleared when a chase
	/// starts.
	/// </summary>
	private bool Out_on;
	private bool Dead;
	private float Dead_timer;
	
	//自身UI标签ID
	private int MyTag_npc_ID;
	//指定追击apcID
	private int Tag_Apc_ID;
	//索定位置
	private Vector3 Tag_V3;
	//索定返回
	private float Tag_Apc_ID_ReTurn_Timer;
	
	/// <summary>
	/// Sets the base stats, spawn point, a random starting tilt and random timers. It then takes
	/// the next value of the shared Game.Tag_npc_ID counter and renames the object
	/// "Npc_&lt;id&gt;", the key that Game.Near_NpcName and Game.TagLock_NpcName store.
	/// </summary>
	void Start () 
	{
		Name = "士兵";
		Hp_max = 1600;
		Hp = Hp_max;
		
		Def_all_value = 100;
		// LateUpdate recomputes this every frame from Def_all_temp.
		Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
		
		See_Num = 5;
		
		Start_v3 = transform.position;
		
		// Integer Random.Range gives -100 to 99, so the value / 100 lies between -1 and 0.99. It
		// is written straight into the quaternion's z component, not used as an angle.
		RotV3_z_temp = Random.Range( -100, 100);
		Start_Rotv3 = new Vector3(transform.rotation.x,transform.rotation.y,RotV3_z_temp / 100);
		transform.rotation = new Quaternion(transform.rotation.x,transform.rotation.y,Start_Rotv3.z,transform.rotation.w);
		//初始
		Move_timer = Random.Range( 0, 200) / 100f;
		Move_timer2 = Random.Range( 0, 200) / 100f;
		
		SeeOut = true;
		Seeing = false;
		Seeing_on = false;
		Firing = false;
		RD_on = false;
		
		Out_on = false;
		Dead = false;
		
		//自身UI标签
		Game.Tag_npc_ID++;
		MyTag_npc_ID = Game.Tag_npc_ID;
		name = "Npc_"+MyTag_npc_ID;
		
		// An integer range gives 0 to 9 seconds of head start toward the 20-second target re-roll.
		Tag_Apc_ID_ReTurn_Timer = Random.Range( 0, 10);
	}
	
	/// <summary>
	/// Sends name, hit points and debuff flags to the shared state tip, so the UI shows this
	/// soldier's latest values.
	/// </summary>
	void NpcView()
	{
		UI_fire.ViewNpcStateTip(Name,Hp,Hp_max,Debuff_def_on,false,false,Debuff_dizzy_on);
	}
	
	void LateUpdate () 
	{
		if(UI_fire.UI_open == false)
		{
			if(Dead == false)
			{	
				//一但发现玩家后会持续追击直到死亡或消失
				if(toPlayer_V3 > Game.SeeOut && BeHit_InOut == false)
				{
					SeeOut = true;
					if((timer += Time.deltaTime) >= 1) //减少频率提高性能
					{
						//刷新
						timer = 0;
						
						toStart_V3_max = Game.Npc_toStartMax;
						
						//计算与玩家相对位置
						toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + 
										  (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
						toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + 
										  (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
										  
					}
				}
				
				// Near branch: runs every frame while the player is within Game.SeeOut or the
				// soldier was hit recently.
				if(toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true)
				{
					SeeOut = false;
					toStart_V3_max = Game.Npc_toStartMax;
					
					//计算与玩家相对位置
						toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + 
										  (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
						
						toTag_V3 = Mathf.Sqrt(( Tag_V3.x - transform.position.x) * ( Tag_V3.x - transform.position.x) + 
										  ( Tag_V3.y - transform.position.y) * ( Tag_V3.y - transform.position.y));
						
						toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + 
										  (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
					
					// Claims the shared nearest-NPC record when closer than the stored distance,
					// and keeps refreshing it while it holds the record.
					if(toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == name)
					{
						Game.Near_NpcName = name;
						Game.Near_ToNpc = toPlayer_V3;
						Game.Near_NpcV3 = transform.position;
					}
					if(toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == name)
					{
						Game.ReTurnNpcV3(name);
					}
					
					if(RD_on == false)
					{
						Speed = 0.5f;
					}
					if(RD_on == true)
					{
						Speed = -0.8f;
					}
					
					//寻路改变方向
					if(toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false || BeHit_InOut == true 
					&& toStart_V3 < toStart_V3_max && Seeing_on == false)
					{
						Seeing = true;
						Seeing_on = true;
					}
					// Gives up beyond 20 units, outside the leash or when the player is dead, but
					// only when unlatched and not recently hit.
					if(toPlayer_V3 > 20 || toStart_V3 > toStart_V3_max|| Game.Dead == true)
					{
					
						if(Seeing_on == false && BeHit_InOut == false)
						{
							Seeing = false;
							//锁定
							Seeing_on = true;
						}
					}
					
					if(BeHit_InOut == true)
					{
						if((BeHit_InOut_timer += Time.deltaTime) >= 5)
						{
							BeHit_InOut_timer=0;
							BeHit_InOut = false;
						}
					}
					
					// In town the soldier is snapped back to spawn every frame.
					if(Game.InTown == true)
					{
						transform.position = Start_v3;
						transform.rotation = new Quaternion(Start_Rotv3.x,Start_Rotv3.y,Start_Rotv3.z,transform.rotation.w);
					}
					
					//上个追击不在
					if(Seeing_on == true)
					{
						//锁定时间
						if((Seeing_timer += Time.deltaTime) >= 3)
						{
							Seeing_on = false;
							Seeing_timer = 0;
						}
					}
				}
			
				// Caps heals at Hp_max and floors damage at 0, so the death check below sees
				// exactly 0.
				Hp = Mathf.Clamp( Hp, 0, Hp_max);
				
				// Uses the Def_all_temp left by the previous frame, because the debuff update
				// comes after this line.
				Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
				
				if(Debuff_def_on == true)
				{
					Def_all_temp = Def_all_value / 2;
					if((Debuff_def_timer += Time.deltaTime) >= 5)
					{
						Debuff_def_timer = 0;
						Debuff_def_on = false;
					}
				}
				if(Debuff_def_on == false)
				{
					Def_all_temp = Def_all_value;
				}
				
				//昏眩
				if(Debuff_dizzy_on == true)
				{
					// The stun shows the "Dead" animation for 5 seconds, then "Behit".
					Npc_an.Play("Dead");
					if((Debuff_dizzy_timer += Time.deltaTime) >= 5)
					{
						Debuff_dizzy_timer = 0;
						Debuff_dizzy_on = false;
						Npc_an.Play("Behit");
					}
				}
				
				// Both checks can run in the same frame, but Rot_timer is reset to 0 on a flip, so
				// the second check cannot fire straight after it.
				if(Rot_temp == 0)
				{
					if((Rot_timer += Time.deltaTime) >= 5)
					{
						Rot_timer = 0;
						Rot_temp = 1;
					}
				}
				if(Rot_temp == 1)
				{
					if((Rot_timer += Time.deltaTime) >= 5)
					{
						Rot_timer = 0;
						Rot_temp = 0;
					}
				}

				if(Firing == true)
				{
					if((Move_timer2 += Time.deltaTime) >= 3) //减少频率提高性能
					{
						Move_timer2 = 0;
						Move = true;
					}
				}
				
				if(Move == true)
				{
					if((Move_timer += Time.deltaTime) >= 2) //减少频率提高性能
					{
						Move_timer = 0;
						Move = false;
					}
				}
			}
			
			//血量归0
			if(Hp <=0 && Dead == false)
			{
				Game.ReTurnNpcV3(name);
				Instantiate (Effect_dead, transform.position, Effect_dead.transform.rotation);
				gameObject.tag = "Scene_bian";
				NpcView();
				Dead = true;
				Npc_an.Play("Dead");
				Destroy (gameObject,Game.Npc_DestroyTimer);
			}
			
		}
	}
	
	void FixedUpdate () 
	{
		if(UI_fire.UI_open == false && Dead == false && UI_NpcSay.NpcSay_on == false && SeeOut == false && Debuff_dizzy_on == false)
		{
			//超出范围自动返回
			if(Seeing == false && toPlayer_V3 > 30)
			{
				transform.position = Start_v3;
				transform.rotation = new Quaternion(Start_Rotv3.x,Start_Rotv3.y,Start_Rotv3.z,transform.rotation.w);
				RD_on = false;
				if(Firing == false && Move == false)
				{
					Npc_an.Play("Wait");
				}
				if(
				Out_on == false)
				{
					Out_on = true;
					Game.ReTurnNpcV3(name);
				}
			}
			
			//发现玩家活着
			if(Seeing == false && toPlayer_V3 <= 30 || Game.Dead == true)
			{
				if(Out_on == false)
				{
					Out_on = true;
					Game.ReTurnNpcV3(name);
				}
				if(transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1
				|| transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1)
				{
					//方向计算
				Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
					if(transform.position.x - Start_v3.x < 0)
					{
						Tank_rot_z_temp = Tank_rot_z_temp - 90;
					}
					else
					{
						Tank_rot_z_temp = Tank_rot_z_temp + 90;
					}
					Tank_rot_z = Tank_rot_z_temp;
					
					RD_on = false;
					//改变方向
					if(Firing == false || Move == true)
					{
						Npc_an.Play("Run");
						// Turns at most 100 degrees per second and steps along local up at Speed.
						transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
			   		 	transform.Translate(Vector3.up * Time.deltaTime * Speed);
					}
				}
				//炮台转向
				Paotai_rot.transform.rotation = Quaternion.Euler(0,0,Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
			}
			//发现玩家追击
			if(Seeing == true && Game.Dead == false)
			{
				Out_on = false;
					//更换索定
						switch(Tag_Apc_ID)
						{
							case 1:
								if(Game.Apc1_V3 != Game.Null_V3)
								{ 		
									Tag_V3 = Game.Apc1_V3;
								}
								if(Game.Apc1_V3 == Game.Null_V3)
								{ 		
									Tag_Apc_ID =2;
								}
								break;
							
							case 2:
								if(Game.Apc2_V3 != Game.Null_V3)
								{ 		
									Tag_V3 = Game.Apc2_V3;
								}
								if(Game.Apc2_V3 == Game.Null_V3)
								{ 		
									Tag_Apc_ID =3;
								}
								break;
							
							case 3:
								if(Game.Apc3_V3 != Game.Null_V3)
								{ 		
									Tag_V3 = Game.Apc3_V3;
								}
								if(Game.Apc3_V3 == Game.Null_V3)
								{ 		
									Tag_Apc_ID =0;
								}
								break;
							
							default:
							Tag_V3 = Game.Player_V3;
							break;
						}
						
						
						//更换返回
						if((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
						{
							Tag_Apc_ID_ReTurn_Timer = Random.Range( 0, 10);
							Tag_Apc_ID = Random.Range( 0, 4);
						}
				
				//方向计算
				Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
					if(transform.position.x - Tag_V3.x < 0)
					{
						Tank_rot_z_temp = Tank_rot_z_temp - 90;
					}
					else
					{
						Tank_rot_z_temp = Tank_rot_z_temp + 90;
					}
					
					// Beyond See_Num the soldier heads straight at the target and stops firing.
					if(toTag_V3 > See_Num)
					{
						Tank_rot_z = Tank_rot_z_temp;
						Firing = false;
						RD_on = false;
						
						Move = true;

					}
					// With See_Num 5 and integer division, this band is distances above 2 up to 5:
					// strafe at 30 degrees and fire whenever not moving.
					if(toTag_V3 > See_Num / 2 && toTag_V3 <= See_Num)
					{
						switch(Rot_temp)
						{
							case 0:
								Tank_rot_z = Tank_rot_z_temp + 30;
								break;
								
							case 1:
								Tank_rot_z = Tank_rot_z_temp - 30;
								break;
						}
						
						if(Move == false)
						{
							RD_on = false;
							Firing = true;
						}
						
						if(Firing == false)
						{
							Move = true;
						}
					}
					// The band above 1 up to 2: a 70-degree strafe, and RD_on makes the moving
					// phases back away.
					if(toTag_V3 <= See_Num / 2 && toTag_V3 > See_Num / 3)
					{
						switch(Rot_temp)
						{
							case 0:
								Tank_rot_z = Tank_rot_z_temp + 70;
								break;
								
							case 1:
								Tank_rot_z = Tank_rot_z_temp - 70;
								break;
						}
						
						if(Move == false)
						{
							Firing = true;
							RD_on = false;
						}
						
						if(Firing == false)
						{
							Move = true;
						}
						if(Move == true)
						{
							RD_on = true;
						}
					}
					if(toTag_V3 <= See_Num / 3 && toTag_V3 > See_Num / 4)
					{
						switch(Rot_temp)
						{
							case 0:
								Tank_rot_z = Tank_rot_z_temp + 100;
								break;
								
							case 1:
								Tank_rot_z = Tank_rot_z_temp - 100;
								
								break;
						}
						
						if(Move == false)
						{
							Firing = true;
						}
						
						if(Firing == false)
						{
							Move = true;
						}
						if(Move == true)
						{
							RD_on = true;
						}
					}
					// At 1 or closer the soldier faces the target's bearing, but RD_on while
					// moving reverses it away.
					if(toTag_V3 <= See_Num / 4)
					{
						switch(Rot_temp)
						{
							case 0:
								Tank_rot_z = Tank_rot_z_temp;
								break;
								
							case 1:
								Tank_rot_z = Tank_rot_z_temp;
								break;
						}
						
						if(Move == false)
						{
							Firing = true;
						}
						
						if(Firing == false)
						{
							Move = true;
						}
						if(Move == true)
						{
							RD_on = true;
						}
					}
				
				
				
				//改变方向
				if(Firing == false || Move == true)
				{
					transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
			   		 transform.Translate(Vector3.up * Time.deltaTime * Speed);
					 Npc_an.Play("Run");
				}
					
				//炮台计算
				Paotai_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
				if(transform.position.x - Tag_V3.x < 0)
				{
					Paotai_rot_z = Paotai_rot_z - 90;
				}
				else
				{
					Paotai_rot_z = Paotai_rot_z + 90;
				}
				
				//炮台转向
				Paotai_rot.transform.rotation = Quaternion.Euler(0,0,Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 500 * Time.deltaTime));
				
				//发现玩家开火
				if(Firing == true && Move == false)
				{
					if((Hit_cd += Time.deltaTime) >= 3)
					{
						Instantiate (Bullet, Hitdian.transform.position, Hitdian.transform.rotation);
						Npc_an.Play("Hit");
						Move = true;
						Hit_cd = 0;
					}
						
				}
			}
		}
	}
	
	/// <summary>
	/// The checks below are independent, so a single Player_Zhupao_Hit collider deals normal damage
	/// and also rolls for bonus damage.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other)
    { 	
    	if(Dead == false)
    	{
    		//受到类型伤害
			if (other.CompareTag ("Player_Zhupao_Hit") ||other.CompareTag ("Player_Fupao_Hit") 
			||other.CompareTag ("Player_Se_Hit"))
			{
				BeHit_InOut = true;
				
				// 0 to 100 inclusive; a roll at or below Game.Crit is a crit.
				Behit_crit = Random.Range( 0, 101);
				if(Behit_crit > Game.Crit)
				{
					// Example: Player_Atk 200, Def_all 0.5 and Player_AtkDef 10 give 110, and a
					// crit gives 165. Damage is never below 1.
					Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
					Hp = Hp - Behit_atk;
					
					UI_fire.Tip(UI_fire.Color_White,"-"+Behit_atk, transform.position,0);
				}
				if(Behit_crit <= Game.Crit)
				{
					Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
					Hp = Hp - Behit_atk;
					
					UI_fire.Tip(UI_fire.Color_Yellow,"-"+Behit_atk, transform.position,0);
				}
				
				if(Firing == false)
				{
					Npc_an.Play("Behit");	
				}
								
				NpcView();
			}
			
			//受到类型伤害
			if (other.CompareTag ("Apc_Zhupao_Hit") ||other.CompareTag ("Apc_Fupao_Hit") ||other.CompareTag ("Apc_Se_Hit"))
			{
				BeHit_InOut = true;

				// Apc hits use only Apc_Atk scaled by defence, with no crit roll.
				Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
				Hp = Hp - Behit_atk;
					
				UI_fire.Tip(UI_fire.Color_White,"-"+Behit_atk, transform.position,0);
				
				if(Firing == false)
				{
					Npc_an.Play("Behit");	
				}
								
				NpcView();
			}
			
			//主炮暴击伤害
			if (other.CompareTag ("Player_Zhupao_Hit"))
			{
				// Bonus damage is half of Player_Atk and ignores defence; the chance is 1 in 20,
				// or 1 in 10 while Player.Lock_Tag_UI_on is set.
				int Crit_Na = 100;
				if(Player.Lock_Tag_UI_on == false)
				{
					Crit_Na = Random.Range( 0, 20);
				}
				if(Player.Lock_Tag_UI_on == true)
				{
					Crit_Na = Random.Range( 0, 10);
				}
				if(Crit_Na == 0)
				{
					Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
					Hp = Hp - Behit_atk;
						
					UI_fire.Tip(UI_fire.Color_Orange,"-"+Behit_atk, transform.position,0);
					UI_fire.Tip(UI_fire.Color_Orange,UI_fire.Crit_tip, Game.Player_V3,0);
				}
				
				NpcView();
			}
			
			//主炮破甲
			if (other.CompareTag ("Player_debuff_def"))
			{
				UI_fire.Tip(UI_fire.Color_Red,"破甲", transform.position,0);
				Debuff_def_on = true;
				// Resetting the timer means a repeat hit restarts the full 5 seconds.
				Debuff_def_timer = 0;
				NpcView();
			}
			
			//主炮昏眩
			if (other.CompareTag ("Player_debuff_dizzy"))
			{
				UI_fire.Tip(UI_fire.Color_Red,"昏眩", transform.position,0);
				Debuff_dizzy_on = true;
				Debuff_dizzy_timer = 0;
				NpcView();
			}
			
			//盟友提供buff hp恢复
			if (other.CompareTag ("Npc_buff_hpup"))
			{
				// The heal may overshoot Hp_max until the clamp in the next LateUpdate.
				Hp = Hp + Game.Npc_buff_hpup;
				UI_fire.Tip(UI_fire.Color_Green,"+"+Game.Npc_buff_hpup, transform.position,0);
				
				if(Firing == false)
				{
					Npc_an.Play("Behit");	
				}
				
				NpcView();
			}
		}
		
	}
    	    	
	void OnTriggerExit2D (Collider2D other)
	{
		if(other.CompareTag ("Scene") || other.CompareTag ("Npc") || other.CompareTag ("Player") || other.CompareTag ("Apc"))
		{
			
			
		}
	}
	
	void OnTriggerStay2D (Collider2D other)
	{		
		if(Dead == false)
    	{
    		
    	}
	}
	
	/// <summary>
	/// While the target-lock UI is active, clicking a living soldier stores its unique name as the
	/// locked target.
	/// </summary>
	void OnMouseDown()
 	{
		if(UI_fire.UI_open == false && Player.Lock_Tag_UI_on == true && Dead == false)
		{
			Game.TagLock_NpcName = name;
		}
 	}
}
