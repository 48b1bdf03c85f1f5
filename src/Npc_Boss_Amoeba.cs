/*
 * Runs a boss enemy that waits at its spawn point, notices the player within range, and then
 * chases either the player or one of three companion positions. While chasing it uses two timed
 * skills whose rate rises as its health falls, and when its health reaches zero it pays out
 * rewards and saves a kill record. LateUpdate recomputes distances, sight state, defence and
 * debuff timers each frame and handles death. FixedUpdate reads those flags to walk back toward
 * the spawn point or to pursue and attack. Trigger callbacks change Hp, and much of the
 * coordination goes through static fields on Game, UI_fire, UI_NpcSay and MainCamera.
 */
using UnityEngine;

public class Npc_Boss_Amoeba : MonoBehaviour
{


	/// <summary>
	/// Spawn position. The boss is snapped back here in town or when far away and unseen, and
	/// otherwise walks back to it when it loses sight.
	/// </summary>
	private Vector3 Start_v3;
	private Vector3 Start_Rotv3;
	/// <summary>
	/// Random integer from -100 to 99, which Start divides by 100 and writes directly as the raw
	/// quaternion z component of the spawn rotation.
	/// </summary>
	private float RotV3_z_temp;
    /// <summary>
    /// Distance from the spawn point. It is compared with toStart_V3_max, copied each refresh from
    /// Game.Boss_toStartMax, to bound how far sight can drag the boss from home.
    /// </summary>
    private float toStart_V3;
    private float toStart_V3_max;

	/// <summary>
	/// Seeing means chasing. Seeing_on latches each sight decision for 3 seconds through
	/// Seeing_timer so the state cannot flip every frame.
	/// </summary>
	private bool Seeing;
	private bool Seeing_on;
	private float Seeing_timer;

	/// <summary>
	/// Sight radius in world units, compared against toPlayer_V3.
	/// </summary>
	private int See_Num;
	/// <summary>
	/// Planar distance to Game.Player_V3. While the boss is out of view it is refreshed only once
	/// per second.
	/// </summary>
	private float toPlayer_V3;
	/// <summary>
	/// Target z angle that makes the local up axis point at the current destination.
	/// </summary>
	private float Tank_rot_z;
	private float Tank_rot_z_temp;
	private int Rot_temp;
	private float Speed;
    /// <summary>
    /// Contact-attack cooldown, set by OnTriggerStay2D and cleared by LateUpdate 0.2 seconds later.
    /// </summary>
    private bool Firing;
    private float Firing_timer;

	private string Name;
	private int Hp;
	private int Hp_max;

    /// <summary>
    /// Base defence. Def_all_temp is that value scaled by Boss_power (halved under armor break),
    /// and Def_all is the damage reduction fraction Def_all_temp / (Game.Game_Def + Def_all_temp);
    /// with 1250 against a Game_Def of 1250 it is 0.5.
    /// </summary>
    private int Def_all_value;
    private int Def_all_temp;
    private float Def_all;

	public GameObject Effect_dead;
	public GameObject Dead_obj;

	/// <summary>
	/// Set by hits and heals and cleared after 0.2 seconds; it blocks the Run animation and contact
	/// attacks meanwhile.
	/// </summary>
	private bool BeHitting;
	private float BeHitting_timer = 0f;
	public Animator Npc_an;
	private int Behit_crit;
    private int Behit_atk;
    /// <summary>
    /// Set by any player or companion hit; for 5 seconds it forces per-frame processing and lets
    /// the boss see the player even beyond See_Num.
    /// </summary>
    private bool BeHit_InOut;
    private float BeHit_InOut_timer;
    private int Debuff_temp;
    private bool Debuff_def_on;
    private float Debuff_def_timer;
    private bool Debuff_dizzy_on;
    private float Debuff_dizzy_timer;

	/// <summary>
	/// True while the player is beyond Game.SeeOut; FixedUpdate and OnTriggerEnter2D do nothing
	/// while it is set.
	/// </summary>
	private bool SeeOut = true;
	/// <summary>
	/// Guards the one-time release of Game.Boss_on and the nearest-NPC record when the boss stops
	/// chasing.
	/// </summary>
	private bool Out_on;
	/// <summary>
	/// Starting at 1 makes the first out-of-view check refresh distances immediately.
	/// </summary>
	private float timer = 1f;
	private bool Dead;
	private float Dead_timer = 0f;
	private int Exp;
	private int Gold;
	/// <summary>
	/// Health-phase multiplier: 1 at or above half health, 1.8 from a third up to half, 2.6 below a
	/// third. It scales defence and divides both skill cooldowns.
	/// </summary>
	private float Boss_power;
	/// <summary>
	/// Makes the sighting dialogue fire only once per instance.
	/// </summary>
	private bool NpcSay_on = false;


	public GameObject Hit_obj;
	public GameObject HitDian;

	/// <summary>
	/// Skill1 spawns Little_Amoeba_obj at one of four points every 3 / Boss_power seconds while
	/// chasing.
	/// </summary>
	private float Skill1_CD = 0;
	private bool Skill1_on = false;
	public GameObject Little_Amoeba_obj;
	private int Little_temp;
	public GameObject HitDian1;
	public GameObject HitDian2;
	public GameObject HitDian3;
	public GameObject HitDian4;

	/// <summary>
	/// Skill2 triggers after 30 seconds of normal chasing; the boss then stands still for 20
	/// seconds firing Skill2_Bullte every 3.5 / Boss_power seconds.
	/// </summary>
	private bool Skill2_on;
	private float Skill2_CD;
	private float Skill2_timer_Hit;
	private float Skill2_timer_Wait;
    public GameObject Skill2_Bullte;
    public GameObject Come_obj;

    /// <summary>
    /// Unique id taken from the shared Game.Tag_npc_ID counter. It forms the GameObject name that
    /// Game's nearest-NPC and target-lock fields compare against.
    /// </summary>
    private int MyTag_npc_ID;

    /// <summary>
    /// Chase target selector: 1 to 3 pick the matching companion position, and any other value
    /// picks the player.
    /// </summary>
    private int Tag_Apc_ID;
    private Vector3 Tag_V3;
    /// <summary>
    /// Counts up to 20 seconds and then rerolls Tag_Apc_ID; restarting from a random 0 to 9
    /// staggers the rerolls between instances.
    /// </summary>
    private float Tag_Apc_ID_ReTurn_Timer;

    private bool IsStartFight_on;

	// Use this for initialization
	void Start () {

		Name = "嗜血变形虫";

		Hp_max = 56000;
		Hp = Hp_max;
		Def_all_value = 1250;

		// LateUpdate recomputes Def_all every frame from Def_all_temp, so this value only holds
		// until the first LateUpdate.
		Def_all = (float)Def_all_temp/ (float)(Game.Game_Def + Def_all_temp);
		
		Exp = 37000;
		Gold = 4500;
		GetComponent<Rigidbody2D> ().isKinematic = true;
		
		See_Num = 16;

		Start_v3 = transform.position;
		// The integer overload of Random.Range excludes the upper bound, so after the division
		// below z lies between -1.00 and 0.99.
		RotV3_z_temp = Random.Range (-100, 100);
		Start_Rotv3 = new Vector3 (transform.rotation.x,transform.rotation.y,RotV3_z_temp / 100);
		transform.rotation = new Quaternion (transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
		// Only before the first recorded kill does the boss taunt and spawn Come_obj.
		if(Game.Boss_Amoeba_Kill == 0){
		    UI_fire.Tip (UI_fire.Color_White,"哈哈！别跑啊",transform.position,1);
		    Instantiate (Come_obj,transform.position,transform.rotation);
		}

		SeeOut = true;
		Seeing = false;
		Seeing_on = false;
		Firing = false;
		BeHit_InOut = false;
		Out_on = false;
		Dead = false;
		NpcSay_on = false;
		Skill1_on = false;
		Skill2_on = false;
		// The counter is incremented before it is read, so each instance gets a fresh id; the
		// fifth boss spawned overall, for example, becomes "Npc_5".
		Game.Tag_npc_ID++;
		MyTag_npc_ID = Game.Tag_npc_ID;
		name = "Npc_" + MyTag_npc_ID;
		Tag_Apc_ID_ReTurn_Timer = Random.Range (0, 10);
		
	}

    /// <summary>
    /// Pushes name, health and debuff flags to the shared NPC status tip; called after every hit,
    /// debuff and heal, and once on death.
    /// </summary>
    void NpcView(){
        UI_fire.ViewNpcStateTip (Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);
    }


	void LateUpdate(){
        if (!UI_fire.UI_open) {
            // Death sets Game.Boss_Amoeba_Timer to 3600, and any instance running while that value
            // is above zero removes itself.
            if (Game.Boss_Amoeba_Timer > 0f) {
                Destroy (gameObject);
            }
            if (Dead == false) {
                //屏幕视野外计时器
                if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false) {
                    SeeOut = true;
                    if ((timer += Time.deltaTime) >= 1f) {
                        timer = 0f;
                        toStart_V3_max = Game.Boss_toStartMax;
                        toPlayer_V3 = Mathf.Sqrt ((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                        toStart_V3 = Mathf.Sqrt ((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                    }
                }
                // In view or recently hit, distances are recomputed every frame and the sight and
                // nearest-NPC logic runs.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true) {
                    SeeOut = false;
                    toStart_V3_max = Game.Boss_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt ((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    toStart_V3 = Mathf.Sqrt ((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                    //判断距离玩家最近NPC
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name) {
                        Game.Near_NpcName = gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name) {
                        Game.ReTurnNpcV3 (gameObject.name);
                    }
                    Speed = 1.1f;
                    //判断是否看见玩家
                    if (toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false || BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false) {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // Sight is lost only when the player is both out of range and past the leash,
                    // or is dead. The change is ignored while the latch is active or the boss was
                    // recently hit.
                    if (toPlayer_V3 > See_Num && toStart_V3 > toStart_V3_max || Game.Dead == true) {
                        if (Seeing_on == false && BeHit_InOut == false) {
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }
                    if (BeHit_InOut == true) {
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5f) {
                            BeHit_InOut_timer = 0f;
                            BeHit_InOut = false;
                        }
                    }
                    //玩家进入安全区
                    if (Game.InTown) {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion (Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }
            
                    //看见玩家计时器
                    if (Seeing_on == true) {
                        if ((Seeing_timer += Time.deltaTime) >= 3f) {
                            Seeing_on = false;
                            Seeing_timer = 0f;
                        }
                    }
                }
                // Trigger damage and heals can push Hp outside its range, so it is clamped here
                // before the phase checks.
                Hp = Mathf.Clamp (Hp, 0, Hp_max);
                // Uses Def_all_temp from the previous frame, because the debuff block below
                // updates it only afterward.
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
                // The thresholds use integer division: with 56000 maximum they are 28000 and
                // 18666, so Hp 20000 gives Boss_power 1.8.
                if (Hp >= Hp_max / 2) {
                    Boss_power = 1f;
                }
                if (Hp < Hp_max / 2 && Hp >= Hp_max / 3) {
                    Boss_power = 1.8f;
                }
                if (Hp < Hp_max / 3) {
                    Boss_power = 2.6f;
                }
                //受击计时器
                if (BeHitting == true) {
                    if ((BeHitting_timer += Time.deltaTime) >= 0.2) {
                        BeHitting_timer = 0;
                        BeHitting = false;
                    }
                }
                if (Firing == true) {
                    if ((Firing_timer += Time.deltaTime) >= 0.2) {
                        Firing_timer = 0;
                        Firing = false;
                    }

                }
                //debuff计时器
                if (Debuff_def_on == true) {
                    // Armor break halves base defence before scaling (1250 / 2 = 625 in integer
                    // math), so at Boss_power 2.6 the effective value is 1625 instead of 3250.
                    Def_all_temp = (int)(Def_all_value / 2 * Boss_power);
                    if ((Debuff_def_timer += Time.deltaTime) >= 5f) {
                        Debuff_def_timer = 0f;
                        Debuff_def_on = false;
                    }
                }
                if (Debuff_def_on == false) {
                    Def_all_temp = (int)(Def_all_value * Boss_power);
                }
                if (Debuff_dizzy_on == true) {
                    // Dizziness forces the Wait animation every frame, and FixedUpdate skips
                    // movement and skills while it lasts.
                    Npc_an.Play ("Wait");
                    if ((Debuff_dizzy_timer += Time.deltaTime) >= 5f) {
                        Debuff_dizzy_timer = 0f;
                        Debuff_dizzy_on = false;
                    }
                }

            }
            // Runs once, because Dead is set before the object is destroyed. It releases the
            // shared boss flag, persists the kill flag and kill time, grants a weapon, experience
            // and gold, and spawns the death effects.
            if (Hp <= 0 && Dead == false) {
                GetComponent<Rigidbody2D> ().drag = 1f;
                Game.Boss_on = false;
                Game.Boss_Amoeba_Timer = 3600f;
                UI_fire.Say_Defeat_on = true;
                Game.BulletTime_on = true;
                PlayerPrefs.SetInt ("Boss_Amoeba_Kill", 1);
                Game.Boss_Amoeba_Kill = 1;
                Player_Chassis.GetWeapon (4, 2);
                PlayerPrefs.SetFloat ("Boss_Amoeba_KillTimerNow", Game.Boss_KillTimer);
                // The best time is overwritten when no record exists yet (stored 0) or the new
                // time is not slower.
                if (PlayerPrefs.GetFloat ("Boss_Amoeba_KillTimerBest", 0f) >= Game.Boss_KillTimer || PlayerPrefs.GetFloat ("Boss_Amoeba_KillTimerBest", 0f) == 0) {
                    PlayerPrefs.SetFloat ("Boss_Amoeba_KillTimerBest", Game.Boss_KillTimer);
                }
                Game.Boss_KillTimer = 0f;
                Game.ReTurnNpcV3 (gameObject.name);
                Instantiate (Effect_dead, transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                Game.GetCold (Gold);
                Game.SaveNpcDead ("Boss_Amoeba", true);
                Game.ExpUp (Exp);
                gameObject.tag = "Scene_bian";
                UI_fire.Tip (UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                // Each of the first five items drops with a 1 in 20 chance. In the remaining 15 in
                // 20 cases, each of two more items has a 1 in 10 chance (3 in 40 overall), and
                // otherwise nothing drops.
                switch (Random.Range (0, 20)) {
                    case 0:
                        Game_Items.Get_Items ("Items_PeristalticCell", 1, false);
                        break;
                    case 1:
                        Game_Items.Get_Items ("Items_GreenCell", 1, false);
                        break;
                    case 2:
                        Game_Items.Get_Items ("Items_GlowStones", 1, false);
                        break;
                    case 3:
                        Game_Items.Get_Items ("Items_Goods", 1, false);
                        break;
                    case 4:
                        Game_Items.Get_Items ("Items_TigerFood", 1, false);
                        break;
                    default:
                        switch (Random.Range (0, 10)) {
                            case 0:
                                Game_Items.Get_Items ("Items_Rag", 1, false);
                                break;
                            case 1:
                                Game_Items.Get_Items ("Items_StrongHair", 1, false);
                                break;
                        }
                        break;
                }
                // Refreshes the status tip one last time so it shows the final health.
                NpcView ();
                Dead = true;
                Instantiate (Dead_obj, transform.position, transform.rotation);
                Destroy (gameObject);
            }
				
        }
	}

	void FixedUpdate () {
        // Movement and skills run only while the boss is in view, alive, not frozen by dialogue
        // and not dizzy.
        if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on && !SeeOut && !Debuff_dizzy_on) {
            // Unseen and more than 30 units away, the boss teleports home. The first time, it also
            // releases Game.Boss_on and the nearest-NPC record.
            if (Seeing == false && toPlayer_V3 > 30f) {
                transform.position = Start_v3;
                transform.rotation = new Quaternion (Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                if (Out_on == false) {
                    Game.Boss_on = false;
                    Out_on = true;
                    Game.ReTurnNpcV3 (gameObject.name);
                }
            }
            // Unseen but within 30 units, or the player is dead, the boss walks home instead of
            // teleporting.
            if (Seeing == false && toPlayer_V3 <= 30f || Game.Dead == true) {
                if (Out_on == false) {
                    Game.Boss_on = false;
                    Out_on = true;
                    Game.ReTurnNpcV3 (gameObject.name);
                }
                // Inside a 0.1 unit box around the spawn point the boss only idles.
                if (transform.position.x <= Start_v3.x + 0.1) {
                    if (transform.position.y <= Start_v3.y + 0.1) {
                        if (transform.position.x >= Start_v3.x - 0.1) {
                            if (transform.position.y >= Start_v3.y - 0.1) {
                                Npc_an.Play ("Wait");
                            }
                        }
                    }
                }
                if (transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1 || transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1) {
                    // Atan covers only half a circle, so the sign of the x offset picks whether to
                    // subtract or add 90 degrees. For example, standing at (0,0) with home at
                    // (1,0) gives 0 - 90 = -90, which turns local up toward +x so Translate moves
                    // toward home.
                    Tank_rot_z_temp = Mathf.Rad2Deg * Mathf.Atan ((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
                    if (transform.position.x - Start_v3.x < 0) {
                        Tank_rot_z_temp -= 90;
                    } else {
                        Tank_rot_z_temp += 90;
                    }
                    Tank_rot_z = Tank_rot_z_temp;
                    // Turns at most 300 degrees per second toward the target angle.
                    transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
                    transform.Translate (Vector3.up * Time.deltaTime * Speed);
                    if (BeHitting == false) {
                        Npc_an.Play ("Run");
                    }
                }
            }
            //发现玩家
            //-------------------------------
            if (Seeing == true && Game.Dead == false) {
                Out_on = false;
                // A companion position is used while it differs from Game.Null_V3. An empty slot
                // advances the id 1 → 2 → 3 → 0, which falls back to the player.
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
                // Every 20 seconds or so, a target from 0 to 3 is rerolled.
                if((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >=20f){
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0,10);
                    Tag_Apc_ID = Random.Range(0,4);
                }
                // When the boss is sighted after a previous kill, dialogue 12 plays once and the
                // camera pans to the boss.
                if(NpcSay_on == false && Game.Boss_Amoeba_Kill == 1){
                    NpcSay_on = true;
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 12;
                    MainCamera.Look_tag_on = true;
                    MainCamera.Look_tag_timer = 0f;
                    MainCamera.Tag_v3 = transform.position;
                }
                Game.Boss_on = true;
                // While chasing the body is dynamic so collisions can push it, except during
                // Skill2, which makes it kinematic again.
                GetComponent<Rigidbody2D> ().isKinematic = false;
                Tank_rot_z_temp = Mathf.Rad2Deg * Mathf.Atan ((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                if (transform.position.x - Tag_V3.x < 0) {
                    Tank_rot_z_temp -= 90;
                } else {
                    Tank_rot_z_temp += 90;
                }
                Tank_rot_z = Tank_rot_z_temp;
                transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
                if(Skill2_on == false){
                    if (BeHitting == false) {
                        Npc_an.Play ("Run");
                    }
                GetComponent<Rigidbody2D> ().isKinematic = false; 
                transform.Translate (Vector3.up * Time.deltaTime * Speed);
                
                        // After 30 seconds of normal chasing the boss announces and enters Skill2.
                        if((Skill2_timer_Wait += Time.deltaTime ) >= 30f){
                            UI_fire.Tip (UI_fire.Color_White, "我要吃了你哟！",transform.position, 1);
                            Skill2_timer_Wait = 0f;
                            Skill2_on = true;
                        }
                }
                if(Skill2_on == true){
                    Npc_an.Play ("Hit");
                    GetComponent<Rigidbody2D> ().isKinematic = true;
                    // Shot interval is 3.5 s at full power, about 1.94 s at 1.8 and about 1.35 s
                    // at 2.6.
                    if((Skill2_CD += Time.deltaTime) >= 3.5f / Boss_power){
                        Skill2_CD = 0f;
                        Instantiate(Skill2_Bullte,HitDian.transform.position,HitDian.transform.rotation);
                        UI_fire.Tip (UI_fire.Color_White, "生化大炮！",transform.position, 1);
                    }
                    if((Skill2_timer_Hit += Time.deltaTime) >= 20f){
                        UI_fire.Tip (UI_fire.Color_White, "别跑啊！",transform.position, 1);
                        Skill2_timer_Hit = 0f;
                        Skill2_on = false;
                        Npc_an.Play ("Run");
                    }
                }
                if(Skill1_on == true){
                    // The integer Random.Range gives 0 to 3, so each of the four spawn points is
                    // equally likely and the default case covers 3.
                    Little_temp = Random.Range(0,4);
                    switch(Little_temp){
                        case 0:
                        Instantiate(Little_Amoeba_obj,HitDian1.transform.position,HitDian1.transform.rotation);
                        break;
                        case 1:
                        Instantiate(Little_Amoeba_obj,HitDian2.transform.position,HitDian2.transform.rotation);
                        break;
                        case 2:
                        Instantiate(Little_Amoeba_obj,HitDian3.transform.position,HitDian3.transform.rotation);
                        break;
                        default:
                        Instantiate(Little_Amoeba_obj,HitDian4.transform.position,HitDian4.transform.rotation);
                        break;
                    }
                    Skill1_on = false;
                }
                if(Skill1_on == false){
                    // Cooldown is 3 s, about 1.67 s or about 1.15 s depending on phase. The flag
                    // set here makes the spawn happen on the next FixedUpdate.
                    if((Skill1_CD += Time.deltaTime) >= 3f / Boss_power){
                        Skill1_CD = 0f;
                        Skill1_on = true;
                    }
                }
            }
        }
    }              
	void OnTriggerEnter2D (Collider2D other){
        // Hits are ignored while the boss is out of view. Player and companion hits set
        // BeHit_InOut, so the boss keeps processing and notices the attacker for 5 seconds.
        if (Dead == false && SeeOut == false) {
            //被玩家攻击
            if (other.CompareTag ("Player_Zhupao_Hit") || other.CompareTag ("Player_Fupao_Hit") || other.CompareTag ("Player_Se_Hit")) {
                BeHit_InOut = true;
                // The roll is 0 to 100 inclusive, and it counts as a crit when at most Game.Crit.
                // Normal damage is Atk * (1 - Def_all) + AtkDef with a minimum of 1: Atk 1000,
                // Def_all 0.5 and AtkDef 100 give 600, and a crit multiplies both parts by 1.5 for
                // 900.
                Behit_crit = Random.Range (0, 101);
                if (Behit_crit > Game.Crit) {
                    Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                if (Behit_crit <= Game.Crit) {
                    Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip (UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }
                BeHitting = true;
                NpcView ();
            }
            //被出战宠物攻击
            if (other.CompareTag ("Apc_Zhupao_Hit") || other.CompareTag ("Apc_Fupao_Hit") || other.CompareTag ("Apc_Se_Hit")) {

                BeHit_InOut = true;
                // Companion hits have no flat bonus and no crit roll.
                Behit_atk = Mathf.Clamp ((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip (UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                BeHitting = true;
                NpcView ();
            }
            //被玩家暴击
            if (other.CompareTag ("Player_Zhupao_Hit")) {
                // Main-gun hits get an extra roll of 1 in 20, or 1 in 10 while the lock-target UI
                // is on. A success adds half of Player_Atk, ignoring defence, on top of the normal
                // hit above.
                int Cri = 100;
                if (!Player.Lock_Tag_UI_on) {
                    Cri = Random.Range (0, 20);
                }
                if (Player.Lock_Tag_UI_on) {
                    Cri = Random.Range (0, 10);
                }
                if (Cri == 0) {
                    Behit_atk = Mathf.Clamp ((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip (UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip (UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView ();
            }
            //被玩家技能攻击 破甲
            if (other.CompareTag ("Player_debuff_def")) {
                // Armor break lands with a 1 in 5 chance; a fresh success restarts its 5 second
                // timer.
                Debuff_temp = Random.Range (0, 5);
                if (Debuff_temp == 0) {
                    UI_fire.Tip (UI_fire.Color_Red, "破甲", transform.position, 0);
                    Debuff_def_on = true;
                    Debuff_def_timer = 0f;
                }
                NpcView ();
            }
            //玩家技能攻击debuff 停滞
            if (other.CompareTag ("Player_debuff_dizzy")) {
                // Dizziness lands with a 1 in 5 chance and restarts its 5 second timer.
                Debuff_temp = Random.Range (0, 5);
                if (Debuff_temp == 0) {
                    UI_fire.Tip (UI_fire.Color_Red, "昏眩", transform.position, 0);
                    Debuff_dizzy_on = true;
                    Debuff_dizzy_timer = 0f;
                    NpcView ();
                }
            }
            //被治疗
            if (other.CompareTag ("Npc_buff_hpup")) {
                // Healing may push Hp above the maximum until LateUpdate clamps it.
                Hp = Hp + Game.Npc_buff_hpup;
                UI_fire.Tip (UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);
                BeHitting = true;
                NpcView ();
            }
        }
	}

	void OnTriggerExit2D (Collider2D other){
    }

	void OnTriggerStay2D (Collider2D other){
        // Touching the player or a companion triggers a bite. It is rate-limited by the 0.2 second
        // Firing cooldown, skipped while hit, during Skill2, while dizzy or when the player is
        // dead, and it heals 1% of max health (560).
        if (Dead == false) {
            //攻击
            if (other.CompareTag ("Player") || other.CompareTag ("Apc")) {
                if (Firing == false && BeHitting == false && Game.Dead == false && Skill2_on == false && Debuff_dizzy_on == false) {
                    Firing = true;
                    Instantiate (Hit_obj, HitDian.transform.position, HitDian.transform.rotation);
                    //吞噬恢复
                    Hp = Mathf.Clamp (Hp + Hp_max / 100, 0, Hp_max);
                    UI_fire.Tip (UI_fire.Color_Green, "+" + Hp_max / 100, transform.position, 0);
                }       
            }
        }
	}
		

	void OnMouseDown(){
		// In lock-target mode, clicking the living boss stores its name as the locked target.
		if (UI_fire.UI_open == false && Player.Lock_Tag_UI_on == true && Dead == false) {
			Game.TagLock_NpcName = gameObject.name;
		}
	}
		

}
