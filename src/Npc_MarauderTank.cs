/*
 * Drives one hostile tank enemy in a 2D top-down scene. LateUpdate measures distances to the
 * player, the start point and the current target, and updates the shared nearest-NPC record, the
 * sight and reverse states, the debuff timers and death. FixedUpdate uses those cached results to
 * steer the hull, aim two turrets, fire, and launch escort units. The trigger callbacks apply
 * damage, debuffs, heals and collision-backoff flags, and both update methods read these. Death is
 * detected in LateUpdate and pays out rewards once, guarded by Dead.
 */
using UnityEngine;

public class Npc_MarauderTank : MonoBehaviour {
	/// <summary>
	/// Shells left in the first gun's load, 5 to 11 because the int Random.Range excludes its upper
	/// bound. Bullet_Re1 counts empty cooldown ticks toward a reload.
	/// </summary>
	int Bullet_temp1;
	int Bullet_Re1;
	int Bullet_temp2;
	int Bullet_Re2;
	Vector3 Start_v3;
	Vector3 Start_Rotv3;
	float RotV3_z_temp;
	float toStart_V3;
	/// <summary>
	/// Leash radius around Start_v3, refreshed from Game.Npc_toStartMax. Beyond it the tank stops
	/// noticing the player.
	/// </summary>
	float toStart_V3_max;
	/// <summary>
	/// Seeing is the chase state. Seeing_on is a 3-second latch that blocks further changes to
	/// Seeing until Seeing_timer runs out.
	/// </summary>
	bool Seeing;
	float Seeing_timer;
	bool Seeing_on;
	int See_Num;
	bool Firing;
	public GameObject Npc_Predator1_csys;
	float Npc_Predator1_obj_timer;
	/// <summary>
	/// Counts launched escort units. Launching stops at 12.
	/// </summary>
	int Npc_Predator1_obj_max;
	public Animator tip_an;
	float toPlayer_V3;
	float toTag_V3;
	float Tank_rot_z;
	float Tank_rot_z_temp;
	public GameObject Paotai1_rot;
	float Paotai1_rot_z;
	public GameObject Paotai2_rot;
	float Paotai2_rot_z;
	float Speed;
	/// <summary>
	/// Speed_RD means reversing at -0.4 for one second. RD_on marks an ongoing contact that starts
	/// the reversing after RD_on_timer2 seconds.
	/// </summary>
	bool Speed_RD;
	/// <summary>
	/// Picks the side for angle offsets, 0 adding and 1 subtracting degrees. It flips once per new
	/// contact.
	/// </summary>
	int Rot_temp;
	bool Rot_temp_on;
	bool RD_on;
	float RD_on_timer;
	float RD_on_timer2;
	float RD_timer;
	public GameObject Effect_track;
	float Track_timer;
	public Animator fire1_an;
	public Animator fire2_an;
	public GameObject Hitdian1;
	public GameObject Hitdian2;
	public GameObject Bullet;
	float Hit_cd1;
	float Hit_cd2;
	string Name;
	int Hp;
	int Hp_max;
	int Def_all_value;
	int Def_all_temp;
	/// <summary>
	/// Fraction of incoming damage removed, computed as Def_all_temp / (Game.Game_Def +
	/// Def_all_temp).
	/// </summary>
	float Def_all;
	public Animator Behit_di;
	public Animator Behit_top1;
	public Animator Behit_top2;
	int Behit_crit;
	int Behit_atk;
	/// <summary>
	/// Public, so a spawner can set it before Start. While true the tank chases regardless of
	/// distance, and it clears 5 seconds after the last hit.
	/// </summary>
	public bool BeHit_InOut;
	float BeHit_InOut_timer;
	bool Debuff_move_on;
	float Debuff_move_timer;
	bool Debuff_auto_on;
	float Debuff_auto_timer;
	bool Debuff_def_on;
	float Debuff_def_timer;
	public GameObject Effect_dead;
	public GameObject Tank_di;
	public GameObject Tank_top1;
	public GameObject Tank_top2;
	public GameObject Tank_dead_di;
	public GameObject Tank_dead_top1;
	public GameObject Tank_dead_top2;
	/// <summary>
	/// Makes the nearest-NPC record get released only once per loss of sight. It is cleared
	/// whenever Seeing is true.
	/// </summary>
	bool Out_on;
	bool Dead;
	float Dead_timer;
	int Exp;
	int Gold;
	/// <summary>
	/// Unique number taken from Game.Tag_npc_ID. The object name built from it is the key compared
	/// against Near_NpcName and TagLock_NpcName.
	/// </summary>
	int MyTag_npc_ID;
	/// <summary>
	/// Values 1 to 3 select an APC position as the chase target; any other value selects the
	/// player.
	/// </summary>
	int Tag_Apc_ID;
	Vector3 Tag_V3;
	float Tag_Apc_ID_ReTurn_Timer;
	/// <summary>
	/// Starts at 1, so the first far-range LateUpdate measures distances at once instead of waiting
	/// a second.
	/// </summary>
	float timer = 1;
	bool SeeOut = true;
	
	void Start () {
		
		//NPC掠夺者战车
		Name = "掠夺者战车";
		Hp_max = 18000;
		Hp = Hp_max;
		Def_all_value = 1250;
		// Def_all_temp has not been assigned yet at this point. LateUpdate recomputes Def_all
		// every frame.
		Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);
		Exp = 4200;
		Gold = 1000;
		See_Num = 20;
		Start_v3 = transform.position;
		// The integer Random.Range gives -100..99, so the stored z runs from -1.00 to 0.99. This
		// pose is restored whenever the tank is reset to its start.
		RotV3_z_temp = Random.Range(-100,100);
		Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp/100);
		transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
		// Random.Range(1,3) on ints yields 1 or 2 seconds of contact before reversing.
		RD_on_timer2 = Random.Range(1,3);
		Rot_temp = Random.Range(0,2);
		Bullet_temp1 = Random.Range(5, 12);
		Bullet_temp2 = Random.Range(5, 12);
		SeeOut = true;
		Seeing = false;
		Seeing_on = false;
		Firing = false;
		Speed_RD = false;
		Rot_temp_on = false;
		RD_on = false;
		Out_on = false;
		// A tank spawned already provoked gets a -999 timer, so the 5-second provoke countdown
		// lasts about 1004 seconds.
		if(BeHit_InOut){
			BeHit_InOut_timer = -999f;
		}
		Dead = false;
		Npc_Predator1_obj_max = 0;
		// Increments before reading, so each instance gets a distinct id and name.
		Game.Tag_npc_ID++;
		MyTag_npc_ID = Game.Tag_npc_ID;
		gameObject.name = "Npc_"+MyTag_npc_ID;
		// Starts at 0 to 9, so the first random retarget comes after 11 to 20 seconds of sight.
		Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
	}
	
	/// <summary>
	/// Sends the name, hp and debuff flags to the shared NPC status panel. It is called after each
	/// hit and at death.
	/// </summary>
	void NpcView(){
		UI_fire.ViewNpcStateTip (Name, Hp, Hp_max, Debuff_def_on, Debuff_move_on, Debuff_auto_on, false);
	}
	
	void LateUpdate(){
		if(!UI_fire.UI_open){
			if(!Dead){
				// Far and unprovoked: SeeOut makes FixedUpdate idle, and distances refresh only
				// once per second.
				if((toPlayer_V3 > Game.SeeOut) && !(BeHit_InOut)){
					SeeOut = true;
					if((timer += Time.deltaTime) >= 1){
						timer = 0;
						toStart_V3_max = Game.Npc_toStartMax;
						toPlayer_V3 = Mathf.Sqrt( (Game.Player_V3.x - transform.position.x)*(Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y)*(Game.Player_V3.y - transform.position.y) );
						toStart_V3 = Mathf.Sqrt( (Start_v3.x - transform.position.x)*(Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y)*(Start_v3.y - transform.position.y) );
					}
				}
				// Re-reads the toPlayer_V3 refreshed just above, so a tank coming into range
				// switches to the full per-frame update in the same frame.
				if((toPlayer_V3 <= Game.SeeOut) || (BeHit_InOut)){
					SeeOut = false;
					toStart_V3_max = Game.Npc_toStartMax;
					toPlayer_V3 = Mathf.Sqrt( (Game.Player_V3.x - transform.position.x)*(Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y)*(Game.Player_V3.y - transform.position.y) );
					toTag_V3 = Mathf.Sqrt( (Tag_V3.x - transform.position.x)*(Tag_V3.x - transform.position.x) + (Tag_V3.y - transform.position.y)*(Tag_V3.y - transform.position.y) );
					toStart_V3 = Mathf.Sqrt( (Start_v3.x - transform.position.x)*(Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y)*(Start_v3.y - transform.position.y) );
					// Claims the shared nearest-NPC record when closer than the recorded distance.
					// It keeps updating the record while already the holder.
					if((toPlayer_V3 <= Game.Near_ToNpc) || Game.Near_NpcName == gameObject.name){
						Game.Near_NpcName = gameObject.name;
						Game.Near_ToNpc = toPlayer_V3;
						Game.Near_NpcV3 = transform.position;
					}
					if((toPlayer_V3 > Game.Near_ToNpc) && Game.Near_NpcName == gameObject.name){
						Game.ReTurnNpcV3(gameObject.name);
					}
					// After RD_on_timer2 seconds of continuous contact, switches to reversing and
					// rolls a new delay.
					if(RD_on){
						if((RD_on_timer += Time.deltaTime) >= RD_on_timer2){
							RD_on_timer = 0;
							Speed_RD = true;
							RD_on = false;
							RD_on_timer2 = Random.Range(1,3);
						}
					}
					if(!Speed_RD){
						Speed = 0.8f;
					}
					if(Speed_RD){
						Speed = -0.4f;
						if((RD_timer += Time.deltaTime) >= 1){
							RD_timer = 0;
							Speed_RD = false;
						}
					}
					// Starts chasing when the player is within See_Num (20) and the tank is inside
					// its leash, or when provoked. The Seeing_on latch then holds this for 3
					// seconds.
					if(((toPlayer_V3 <= See_Num) && (toStart_V3 < toStart_V3_max) && !(Seeing_on)) || ((BeHit_InOut) && (toStart_V3 < toStart_V3_max) && !(Seeing_on))){
						Seeing = true;
						Seeing_on = true;
					}
					// Gives up when the player is out of range, the leash is exceeded or the
					// player is dead, unless provoked. The latch again holds the choice for 3
					// seconds.
					if((toPlayer_V3 > See_Num) || (toStart_V3 > toStart_V3_max) || Game.Dead){
						if(!(Seeing_on) && !(BeHit_InOut)){
							Seeing = false;
							Seeing_on = true;
						}
					}
					//BeHit_InOut state
					if(BeHit_InOut){
						if((BeHit_InOut_timer += Time.deltaTime) >= 5){
							BeHit_InOut_timer = 0;
							BeHit_InOut = false;
						}
					}
					//InTown state
					if(Game.InTown){
						transform.position = Start_v3;
						transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
					}
					if(Seeing_on){
						if((Seeing_timer += Time.deltaTime) >= 3){
							Seeing_on = false;
							Seeing_timer = 0;
						}
					}
					// Keeps the live sprites opaque and the wreck sprites transparent while alive.
					// The death block inverts this.
					Tank_di.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
					Tank_top1.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
					Tank_top2.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
					Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(0f,0f,0f,0f);
					Tank_dead_top1.GetComponent<SpriteRenderer>().color = new Color(0f,0f,0f,0f);
					Tank_dead_top2.GetComponent<SpriteRenderer>().color = new Color(0f,0f,0f,0f);
					
				}
				// Caps heals from Npc_buff_spup at Hp_max and lifts negative Hp to 0 before the
				// death check.
				Hp = Mathf.Clamp(Hp,0,Hp_max);
				// Uses the Def_all_temp set on the previous frame, so armor changes take effect
				// one frame late. Example: if Game.Game_Def were 1250, full armor gives 1250/2500
				// = 0.5 and halved armor gives 625/1875 ≈ 0.33.
				Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);
				//debuff state
				if(Debuff_def_on){
					// Armor break halves defense for 5 seconds.
					Def_all_temp = Def_all_value / 2;
					if((Debuff_def_timer += Time.deltaTime) >= 5){
						Debuff_def_timer = 0;
						Debuff_def_on = false;
					}
				}
				if(!Debuff_def_on){
					Def_all_temp = Def_all_value;
				}
				// Turret turning stays disabled for 3 seconds.
				if(Debuff_auto_on){
					if((Debuff_auto_timer += Time.deltaTime) >= 3){
						Debuff_auto_timer = 0;
						Debuff_auto_on = false;
					}
				}
				// Hull steering, driving and track marks stay frozen for 5 seconds.
				if(Debuff_move_on){
					if((Debuff_move_timer += Time.deltaTime) >= 5){
						Debuff_move_timer = 0;
						Debuff_move_on = false;
					}
				}
			}
			// Runs once, because Dead is set at the end. The "Scene" tag makes the wreck count as
			// an obstacle in OnTriggerEnter2D's contact check.
			if(Hp <= 0 && !Dead){
				Tank_di.GetComponent<SpriteRenderer>().color = new Color(0f,0f,0f,0f);
				Tank_top1.GetComponent<SpriteRenderer>().color = new Color(0f,0f,0f,0f);
				Tank_top2.GetComponent<SpriteRenderer>().color = new Color(0f,0f,0f,0f);
				Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
				Tank_dead_top1.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
				Tank_dead_top2.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
				// Releases the nearest-NPC record if this tank holds it.
				Game.ReTurnNpcV3(gameObject.name);
				Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
				ShakeCamera.Zhendong = true;
				Game.GetCold(Gold);
				Game.SaveNpcDead("MarauderTank", false);
				Game.ExpUp(Exp);
				gameObject.tag = "Scene";
				UI_fire.Tip(UI_fire.Color_White,("EXP "+Exp+" Gold "+Gold),transform.position, 1);
				// Rolls 0, 1 or 2 of 40 for screw, scrap or gasoline (1/40 each). The other 37/40
				// roll 0..9: 0 to 2 give worn tyre, gasoline or armored bag (37/400 each), and 3
				// to 9 give nothing. Gasoline totals 47/400.
				switch(Random.Range(0,40)){
				case 0:
					Game_Items.Get_Items("Items_Screw",1,false);
					break;
				case 1:
					Game_Items.Get_Items("Items_Scrap",1,false);
					break;
				case 2:
					Game_Items.Get_Items("Items_Gasoline",1,false);
					break;
				default:
					switch(Random.Range(0,10)){
					case 0:
						Game_Items.Get_Items("Items_WornTyre",1,false);
						break;
					case 1:
						Game_Items.Get_Items("Items_Gasoline",1,false);
						break;
					case 2:
						Game_Items.Get_Items ("Items_Armoredbag1", 1, false);
						break;
					}
					break;
				}
				NpcView ();
				Dead = true;
				// The wreck stays for Game.Npc_DestroyTimer seconds before removal.
				Destroy (gameObject, Game.Npc_DestroyTimer);
			}
		}
	}
	
	void FixedUpdate () {
		// Paused while UI or dialogue is open, after death, or while LateUpdate marks the player
		// as far away.
		if(!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on && !(SeeOut)){
			// Lost sight with the player beyond 30: snaps back to the start pose instead of
			// driving.
			if(!Seeing && (toPlayer_V3 > 30)){
				transform.position = Start_v3;
				transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
				if(!Out_on){
					Out_on = true;
					Game.ReTurnNpcV3(gameObject.name);
				}
			}
			// Lost sight with the player within 30, or the player is dead: drives back until
			// within 0.1 of the start on both axes.
			if((!Seeing && (toPlayer_V3 <= 30)) || Game.Dead){
				if(!Out_on){
					Out_on = true;
					Game.ReTurnNpcV3(gameObject.name);
				}
				if((transform.position.x > (Start_v3.x + 0.1))||(transform.position.y > (Start_v3.y + 0.1))||(transform.position.x < (Start_v3.x - 0.1))||(transform.position.y < (Start_v3.y - 0.1))){
					// 57.29578 converts radians to degrees. Atan covers only -90..90, so the ±90
					// correction picks the half-plane and aims the sprite's up axis. Example: tank
					// at (0,0), target at (10,0): Atan(0) is 0, dx < 0 gives -90, and local up
					// points toward +x.
					Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y-Start_v3.y)/(transform.position.x-Start_v3.x));
					if(transform.position.x - Start_v3.x < 0){
						Tank_rot_z_temp = Tank_rot_z_temp - 90;
					}else{
						Tank_rot_z_temp = Tank_rot_z_temp + 90;
					}
					if(!Speed_RD){
						Tank_rot_z = Tank_rot_z_temp;
					}
					// While reversing, the heading is skewed 30 degrees to one side so the tank
					// backs off at an angle.
					if(Speed_RD){
						switch(Rot_temp){
						case 0:
							Tank_rot_z = Tank_rot_z_temp + 30;
							break;
						case 1:
							Tank_rot_z = Tank_rot_z_temp - 30;
							break;
						}
					}
					if(!Debuff_move_on){
						// The hull turns at most 30 degrees per second and drives along its local
						// up axis. A track mark spawns every 0.5 seconds of driving.
						transform.localEulerAngles = new Vector3(0,0,Mathf.MoveTowardsAngle(transform.localEulerAngles.z,Tank_rot_z,30*Time.deltaTime));
						transform.Translate(Vector3.up * Time.deltaTime * Speed);
						if((Track_timer += Time.deltaTime) >= 0.5){
							Track_timer = 0;
							Instantiate(Effect_track, transform.position, transform.rotation);
						}
					}
					if(!Debuff_auto_on){
						// The turrets follow the hull heading at 60 degrees per second while
						// returning.
						Paotai1_rot.transform.rotation = Quaternion.Euler(0,0,Mathf.MoveTowardsAngle(Paotai1_rot.transform.eulerAngles.z,Tank_rot_z,60*Time.deltaTime));
						Paotai2_rot.transform.rotation = Quaternion.Euler(0,0,Mathf.MoveTowardsAngle(Paotai2_rot.transform.eulerAngles.z,Tank_rot_z,60*Time.deltaTime));
					}
				}
			}
			if(Seeing && !Game.Dead){
				Out_on = false;
				// An APC with no position (Game.Null_V3) advances the id, 1→2→3→0, one step per
				// FixedUpdate, until a live APC or the player is found.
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
				// Every 20 seconds, counted from a random 0 to 9 start, re-picks a target id from
				// 0 to 3.
				if((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20){
					Tag_Apc_ID_ReTurn_Timer = Random.Range(0,10);
					Tag_Apc_ID = Random.Range(0,4);
				}
				Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y-Tag_V3.y)/(transform.position.x-Tag_V3.x));
				if(transform.position.x - Tag_V3.x < 0){
					Tank_rot_z_temp = Tank_rot_z_temp - 90;
				}else{
					Tank_rot_z_temp = Tank_rot_z_temp + 90;
				}
				if(!Speed_RD){
					// With See_Num 20, integer division gives these bands. Beyond 10 the tank
					// drives straight at the target without firing. Over 6 up to 10 it angles 60
					// degrees off and fires. At 6 or less it turns 90 degrees to circle and fires.
					if(toTag_V3 > (See_Num/2)){
						Tank_rot_z = Tank_rot_z_temp;
						Firing = false;
					}
					if(toTag_V3 <= (See_Num/2) && toTag_V3 > (See_Num/3)){
						switch(Rot_temp){
						case 0:
							Tank_rot_z = Tank_rot_z_temp + 60;
							break;
						case 1:
							Tank_rot_z = Tank_rot_z_temp - 60;
							break;
						}
						Firing = true;
					}
					if(toTag_V3 <= (See_Num/3)){
						switch(Rot_temp){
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
				// Reversing overrides the bands: the tank holds fire and backs off at 30 degrees.
				if(Speed_RD){
					switch(Rot_temp){
					case 0:
						Tank_rot_z = Tank_rot_z_temp + 30;
						break;
					case 1:
						Tank_rot_z = Tank_rot_z_temp - 30;
						break;
					}
					Firing = false;
				}
				if(!Debuff_move_on){
					transform.localEulerAngles = new Vector3(0,0,Mathf.MoveTowardsAngle(transform.localEulerAngles.z,Tank_rot_z,30*Time.deltaTime));
					transform.Translate(Vector3.up * Time.deltaTime * Speed);
					if((Track_timer += Time.deltaTime) >= 0.5){
						Track_timer = 0;
						Instantiate(Effect_track, transform.position, transform.rotation);
					}
				}
				// Each turret aims from its own pivot, with the same atan half-plane correction as
				// the hull.
				Paotai1_rot_z = 57.29578f * Mathf.Atan((Paotai1_rot.transform.position.y-Tag_V3.y)/(Paotai1_rot.transform.position.x-Tag_V3.x));
				if(Paotai1_rot.transform.position.x - Tag_V3.x < 0){
					Paotai1_rot_z = Paotai1_rot_z - 90;
				}else{
					Paotai1_rot_z = Paotai1_rot_z + 90;
				}
				if(!Debuff_auto_on){
					Paotai1_rot.transform.rotation = Quaternion.Euler(0,0,Mathf.MoveTowardsAngle(Paotai1_rot.transform.eulerAngles.z,Paotai1_rot_z,60*Time.deltaTime));
				}
				// Hit_cd1 keeps counting while not firing, so an elapsed cooldown fires on the
				// first step Firing turns true. An empty gun shows a tip on five cooldown ticks.
				// On the sixth tick it refills to 5..11 shells and fires at once.
				if(((Hit_cd1 += Time.deltaTime) >= 5) && Firing){
					if(Bullet_Re1 >= 5){
						Bullet_Re1 = 0;
						Bullet_temp1 = Random.Range(5, 12);
					}
					if(Bullet_temp1 <= 0){
						UI_fire.Tip(UI_fire.Color_White,("缺少弹药"),transform.position, 1);
						Bullet_Re1++;
					}
					if(Bullet_temp1 > 0){
						Bullet_temp1--;
						Instantiate(Bullet, Hitdian1.transform.position, Hitdian1.transform.rotation);
						fire1_an.Play("fire");
					}
					Hit_cd1 = 0;
				}
				Paotai2_rot_z = 57.29578f * Mathf.Atan((Paotai2_rot.transform.position.y-Tag_V3.y)/(Paotai2_rot.transform.position.x-Tag_V3.x));
				if(Paotai2_rot.transform.position.x - Tag_V3.x < 0){
					Paotai2_rot_z = Paotai2_rot_z - 90;
				}else{
					Paotai2_rot_z = Paotai2_rot_z + 90;
				}
				if(!Debuff_auto_on){
					Paotai2_rot.transform.rotation = Quaternion.Euler(0,0,Mathf.MoveTowardsAngle(Paotai2_rot.transform.eulerAngles.z,Paotai2_rot_z,60*Time.deltaTime));
				}
				// Same cycle as the first gun but on a 5.5-second cooldown, so the two guns drift
				// apart.
				if(((Hit_cd2 += Time.deltaTime) >= 5.5f) && Firing){
					if(Bullet_Re2 >= 5){
						Bullet_Re2 = 0;
						Bullet_temp2 = Random.Range(5, 12);
					}
					if(Bullet_temp2 <= 0){
						UI_fire.Tip(UI_fire.Color_White,("缺少弹药"),transform.position, 1);
						Bullet_Re2++;
					}
					if(Bullet_temp2 > 0){
						Bullet_temp2--;
						Instantiate(Bullet, Hitdian2.transform.position, Hitdian2.transform.rotation);
						fire2_an.Play("fire");
					}
					Hit_cd2 = 0;
				}
				// The escort timer advances only while Firing and fewer than 12 have launched.
				// Every 5 seconds it spawns one if the frame rate is at least 20; otherwise it
				// shows a tip without counting the attempt. Both paths set Say_closedoor_on and
				// play tip_an.
				if((Npc_Predator1_obj_max < 12) && Firing){
					if((Npc_Predator1_obj_timer += Time.deltaTime) >= 5){
						Npc_Predator1_obj_timer = 0;
						if(UI_fire.m_FPS >= 20){
							Npc_Predator1_obj_max++;
							// Sets BeHit_InOut on the Npc_Predator1 referenced by Npc_all right
							// before spawning.
							Npc_all.Npc_Predator1.GetComponent<Npc_Predator1>().BeHit_InOut = true;
							Npc_all.Npc_Instantiate (11, Npc_Predator1_csys.transform.position);
							UI_fire.Tip(UI_fire.Color_White,("出击！"),transform.position,1);
						}else{
							UI_fire.Tip(UI_fire.Color_White,("卡住了！！"),transform.position,1);
						}
						UI_fire.Say_closedoor_on = true;
						tip_an.Play ("on");
					}
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if(!Dead){
			// Touching scenery, another NPC, the player or an APC arms the reverse timer.
			// OnTriggerExit2D disarms it.
			if(other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc")){
				RD_on = true;
			}
			if(other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit")){
				BeHit_InOut = true;
				// Rolls 0..100 inclusive; rolls at or below Game.Crit crit for 1.5x. Example:
				// Game.Crit of 20 means 21 of 101 rolls crit. Player_AtkDef bypasses armor, and
				// damage never drops below 1.
				Behit_crit = Random.Range(0,101);
				if(Behit_crit > Game.Crit){
					Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1-Def_all) + Game.Player_AtkDef), 1, 99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip(UI_fire.Color_White,("-"+Behit_atk),transform.position, 0);
				}
				if(Behit_crit <= Game.Crit){
					Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5  * (1-Def_all) + Game.Player_AtkDef*1.5), 1, 99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip(UI_fire.Color_Yellow,("-"+Behit_atk),transform.position, 0);
				}
				Behit_di.Play("Behit_di");
				Behit_top1.Play("Behit_top");
				Behit_top2.Play("Behit_top");
				NpcView ();
			}
			if(other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit")){
				BeHit_InOut = true;
				// APC hits cannot crit and carry no armor-bypassing bonus.
				Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1-Def_all)), 1, 99999999);
				Hp = Hp - Behit_atk;
				UI_fire.Tip(UI_fire.Color_White,("-"+Behit_atk),transform.position, 0);
				Behit_di.Play("Behit_di");
				Behit_top1.Play("Behit_top");
				Behit_top2.Play("Behit_top");
				NpcView ();
			}
			// An extra proc on top of the normal hit. With 1 in 20 odds, or 1 in 10 while lock-on
			// is active, it deals half Player_Atk ignoring armor.
			if(other.CompareTag("Player_Zhupao_Hit")){
				int all = 100;
				if(!Player.Lock_Tag_UI_on){
					all = Random.Range(0,20);
				}
				if(Player.Lock_Tag_UI_on){
					all = Random.Range(0,10);
				}
				if(all == 0){
					Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip(UI_fire.Color_Orange,("-"+Behit_atk),transform.position, 0);
					UI_fire.Tip(UI_fire.Color_Orange,(UI_fire.Crit_tip),Game.Player_V3, 0);
				}
				NpcView ();
			}
			if(other.CompareTag("Player_debuff_def")){
				UI_fire.Tip(UI_fire.Color_Red,("破甲"),transform.position, 0);
				// Re-applying a debuff resets its timer, extending it rather than stacking.
				Debuff_def_on = true;
				Debuff_def_timer = 0;
				NpcView ();
			}
			if(other.CompareTag("Player_debuff_auto")){
				UI_fire.Tip(UI_fire.Color_Red,("零件损坏"),transform.position, 0);
				Debuff_auto_on = true;
				Debuff_auto_timer = 0;
				NpcView ();
			}
			if(other.CompareTag("Player_debuff_move")){
				UI_fire.Tip(UI_fire.Color_Red,("引擎损坏"),transform.position, 0);
				Debuff_move_on = true;
				Debuff_move_timer = 0;
				NpcView ();
			}
			if(other.CompareTag("Npc_buff_spup")){
				// The heal can push Hp past Hp_max until LateUpdate clamps it.
				Hp = Hp + Game.Npc_buff_spup;
				UI_fire.Tip(UI_fire.Color_Green,("+"+Game.Npc_buff_spup),transform.position, 0);
				Behit_di.Play("Behit_di");
				Behit_top1.Play("Behit_top");
				Behit_top2.Play("Behit_top");
				NpcView ();
			}
			// Flips the side choice once for any trigger entered. Setting Rot_temp_on first stops
			// the second check from flipping it back.
			if(!Rot_temp_on && Rot_temp == 0){
				Rot_temp_on = true;
				Rot_temp = 1;
			}
			if(!Rot_temp_on && Rot_temp == 1){
				Rot_temp_on = true;
				Rot_temp = 0;
			}
		}
	}
	
	/// <summary>
	/// Also runs after death. It clears the contact state so the next contact can flip Rot_temp
	/// again.
	/// </summary>
	void OnTriggerExit2D(Collider2D other){
		if(other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc")){
			RD_on = false;
			RD_on_timer = 0;
			Rot_temp_on = false;
		}
	}
	
	void OnTriggerStay2D(Collider2D other) {
		if(!Dead){
		}
	}
	
	/// <summary>
	/// Clicking selects this tank as the lock target while lock-on mode is active.
	/// </summary>
	void OnMouseDown() {
		if(!UI_fire.UI_open && Player.Lock_Tag_UI_on && !Dead){
			Game.TagLock_NpcName = gameObject.name;
		}
	}
}
