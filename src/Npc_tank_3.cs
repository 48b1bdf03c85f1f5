/*
 * Drives one enemy tank. LateUpdate measures flat distances to the player, the spawn point and the
 * current target, then runs the timers for aggro, reversing, being hit and debuffs, and handles
 * death and loot. FixedUpdate reads those flags and either parks the tank at its spawn, drives it
 * home, or chases and shoots a target. Trigger callbacks feed state in: obstacle contacts arm a
 * reverse manoeuvre, and tagged hits subtract damage scaled by defense or start debuffs. Shared
 * state lives in static Game, UI_fire and Player members, and every per-frame step pauses while
 * UI_fire.UI_open is true.
 */
using UnityEngine;

public class Npc_tank_3 : MonoBehaviour {

    /// <summary>
    /// Starts at 1 so the first far-away pass in LateUpdate refreshes the distances at once rather
    /// than after a second.
    /// </summary>
    private float timer=1;
    private bool SeeOut = true;

    private Vector3 Start_v3;
    private Vector3 Start_Rotv3;
    private float RotV3_z_temp;
    private float toStart_V3;
    /// <summary>
    /// Leash radius copied from Game.Npc_toStartMax; aggro can only start while toStart_V3 is under
    /// it, and it is dropped once the tank passes it.
    /// </summary>
    private float toStart_V3_max;

    private bool Seeing;
    private float Seeing_timer;
    private bool Seeing_on;
    /// <summary>
    /// Aggro radius in world units. The chase code also uses it with integer division, so See_Num /
    /// 2 is 10 (back off) and See_Num / 3 is 6 (fire without aiming).
    /// </summary>
    private int See_Num;
    private float toPlayer_V3;
    private float toTag_V3;

    private float Tank_rot_z;
    private float Tank_rot_z_temp;
    private float Speed;
    private bool Speed_RD;
    /// <summary>
    /// Either 0 or 1; chooses whether reversing turns add or subtract the heading offset, and
    /// trigger contacts flip it.
    /// </summary>
    private int Rot_temp;
    private bool Rot_temp_on;
    /// <summary>
    /// RD_on marks an ongoing obstacle contact. RD_on_timer measures how long it lasts, and
    /// RD_on_timer2 (1 or 2 seconds) is the limit before Speed_RD starts a one-second reverse,
    /// timed by RD_timer.
    /// </summary>
    private bool RD_on;
    private float RD_on_timer;
    private float RD_on_timer2;
    private float RD_timer;

    public GameObject Effect_track;
    private float Track_timer;

    public Animator fire1_an;
    public GameObject Hitdian;
    public GameObject Bullet;
    private float Hit_cd;

    private string Name;
    private int Hp;
    private int Hp_max;
    private int Def_all_value;
    private int Def_all_temp;
    /// <summary>
    /// Fraction of incoming damage removed: Def_all_temp / (Game.Game_Def + Def_all_temp). With
    /// Def_all_temp 250 and Game.Game_Def 250 it is 0.5.
    /// </summary>
    private float Def_all;

    public Animator Behit_di;
    private int Behit_crit;
    private int Behit_atk;
    /// <summary>
    /// Set by any hit; it lets aggro start inside the leash and keeps distances updating every
    /// frame even when the player is beyond view range.
    /// </summary>
    private bool BeHit_InOut;
    private float BeHit_InOut_timer;

    private bool Debuff_move_on;
    private float Debuff_move_timer;
    private bool Debuff_def_on;
    private float Debuff_def_timer;

    public GameObject Effect_dead;
    public GameObject Tank_di;
    public GameObject Tank_dead_di;
    /// <summary>
    /// Makes the tank call Game.ReTurnNpcV3 only once per retreat; the chase branch clears it
    /// again.
    /// </summary>
    private bool Out_on;
    private bool Dead;
    private float Dead_timer;

    private int Exp;
    private int Gold;

    private int MyTag_npc_ID;
    /// <summary>
    /// 0 means the player and 1 to 3 pick one of Game's three APC positions; Tag_V3 holds the
    /// position being chased.
    /// </summary>
    private int Tag_Apc_ID;
    private Vector3 Tag_V3;
    private float Tag_Apc_ID_ReTurn_Timer;

    void Start () {
        Name = "自行火炮";

        Hp_max = 6000;
        Hp = Hp_max;
        Def_all_value = 250;
        // LateUpdate recomputes this every frame from Def_all_temp, which it sets from
        // Def_all_value only after that recompute, so a defense change shows up one frame later.
        Def_all = (float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp);

        Exp = 1200;
        Gold = 250;

        See_Num = 20;

        Start_v3 = transform.position;
        // Integer Random.Range excludes its upper bound, so this is -100 to 99 and the stored z
        // component runs from -1.00 to 0.99.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp/100);
        // Quaternion components are written directly, not through Euler angles; Start_Rotv3 keeps
        // x, y and z so the tank can be snapped back to this pose.
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);

        // Integer ranges: the reverse delay is 1 or 2 seconds and Rot_temp is 0 or 1.
        RD_on_timer2 = Random.Range(1, 3);
        Rot_temp = Random.Range(0,2);

        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Speed_RD = false;
        Rot_temp_on = false;
        RD_on = false;
        BeHit_InOut = false;
        Out_on = false;
        Dead = false;

        // Game.Tag_npc_ID is a shared counter. The resulting name "Npc_N" is the key used in
        // Game.Near_NpcName, Game.ReTurnNpcV3 and Game.TagLock_NpcName.
        Game.Tag_npc_ID = Game.Tag_npc_ID + 1;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;
        // A random head start of 0 to 9 seconds spreads out the moments when different tanks
        // re-pick their target.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);

    }  //启动

    /// <summary>
    /// Sends name, hit points and both debuff flags to the UI tip; it is called after hits,
    /// debuffs, heals and death.
    /// </summary>
    private  void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, Debuff_move_on, false,false);
    }   //NPC信息显示


    void LateUpdate()
    {

        if (UI_fire.UI_open == false)
        {
            if (Dead == false)
            {
                // Out of view range and not recently hit: distances refresh only once per second.
                // Once toPlayer_V3 drops to Game.SeeOut or below, the next block takes over every
                // frame.
                if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false)
                {
                    SeeOut = true;
                    timer += Time.deltaTime;
                    if (timer >= 1)
                    {
                        timer = 0;
                        toStart_V3_max = Game.Npc_toStartMax;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - this.transform.position.x) * (Start_v3.x - this.transform.position.x) + (Start_v3.y - this.transform.position.y) * (Start_v3.y - this.transform.position.y));
                    }
                }

                // In view range or recently hit. SeeOut false lets FixedUpdate move the tank, and
                // all three distances are updated each frame.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true)
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x) + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - this.transform.position.x) * (Start_v3.x - this.transform.position.x) + (Start_v3.y - this.transform.position.y) * (Start_v3.y - this.transform.position.y));
                    // Claims the shared nearest-NPC slot when closer than the recorded distance.
                    // The holder keeps rewriting its own distance, so the record follows it as it
                    // moves.
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name)
                    {
                        Game.Near_NpcName = gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = gameObject.transform.position;
                    }
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name)
                    {
                        Game.ReTurnNpcV3(gameObject.name);
                    }

                    // Obstacle contact lasting RD_on_timer2 seconds starts the reverse: Speed
                    // becomes -1 for one second, then returns to 0.6. For example, an RD_on_timer2
                    // of 2 gives 2 s pushing into a wall, then 1 s backing up.
                    if (RD_on == true)
                    {
                        RD_on_timer += Time.deltaTime;
                        if (RD_on_timer >= RD_on_timer2)
                        {
                            RD_on_timer = 0;
                            Speed_RD = true;
                            RD_on = false;
                            RD_on_timer2 = Random.Range(1, 3);
                        }
                    }
                    if (Speed_RD == false)
                    {
                        Speed = 0.6f;
                    }
                    if (Speed_RD == true)
                    {
                        Speed = -1;

                        RD_timer += Time.deltaTime;
                        if (RD_timer >= 1)
                        {
                            RD_timer = 0;
                            Speed_RD = false;
                        }
                    }

                    // A new aggro decision is taken only while Seeing_on is false, and each
                    // decision then holds for the 3-second Seeing_on window below. Aggro starts if
                    // the player is within See_Num or the tank was just hit, in both cases only
                    // inside the leash.
                    if ((toPlayer_V3 <= See_Num&&toStart_V3 < toStart_V3_max && Seeing_on == false) || BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false)
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // Drops aggro when the player leaves See_Num, the tank passes the leash or the
                    // player is dead, but not while a recent hit keeps it engaged.
                    if ((toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead == true) )
                    {
                        if (Seeing_on == false&& BeHit_InOut == false)
                        {
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }

                    // Later hits do not reset this counter, so engagement ends 5 seconds of
                    // counted time after it began, however many hits land meanwhile.
                    if (BeHit_InOut == true)
                    {
                        BeHit_InOut_timer += Time.deltaTime;
                        if (BeHit_InOut_timer >= 5f)
                        {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }

                    // While Game.InTown is true, the tank is pinned to its spawn pose every frame.
                    if (Game.InTown == true)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }
                    if (Seeing_on == true)
                    {
                        Seeing_timer += Time.deltaTime;
                        if (Seeing_timer >= 3)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }
                    }


                    // Shows the live sprite and hides the wreck sprite on each in-range frame; the
                    // death block swaps them.
                    Tank_di.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                    Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                }

                // The clamp absorbs overkill and caps heals from Npc_buff_spup at Hp_max.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                Def_all = (float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp);
                // The armour-break debuff halves the defense value for 5 seconds with integer
                // division (250 becomes 125). With Game_Def 250, Def_all falls from 0.5 to
                // 125/375, about 0.33.
                if (Debuff_def_on == true)
                {
                    Def_all_temp = Def_all_value / 2;
                    Debuff_def_timer += Time.deltaTime;
                    if (Debuff_def_timer >= 5f)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (Debuff_def_on == false)
                {
                    Def_all_temp = Def_all_value;
                }

                // While the move debuff is on, FixedUpdate skips turning, driving and track marks;
                // it ends after 5 seconds.
                if (Debuff_move_on == true)
                {
                    Debuff_move_timer += Time.deltaTime;
                    if (Debuff_move_timer >= 5f)
                    {
                        Debuff_move_timer = 0;
                        Debuff_move_on = false;
                    }
                }

            }   //时间及战局数字计算

            // Runs on the first frame with Hp at or below zero. Setting Dead at the end stops
            // every other update path and all trigger reactions.
            if (Hp <= 0 && Dead == false)
            {
                Tank_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                Game.ReTurnNpcV3(gameObject.name);

                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                Game.SaveNpcDead("tank_3", false);
                Game.GetCold(Gold);
                Game.ExpUp(Exp);
                // Retagging as "Scene" makes other tanks of this class treat the wreck as an
                // obstacle in their trigger checks.
                gameObject.tag = ("Scene");
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                // Drop odds: each of the first three items is 1 in 40. Otherwise (37 in 40) an
                // inner roll gives each of the next three a 1 in 10 chance, which is 37 in 400
                // each, and nothing on the other 7 inner outcomes.
                switch (Random.Range(0, 40))
                {
                    case 0: Game_Items.Get_Items("Items_Screw", 1,false); break;
                    case 1: Game_Items.Get_Items("Items_Scrap", 1, false); break;
                    case 2: Game_Items.Get_Items("Items_Gasoline", 1, false); break;
                    default:
                        switch (Random.Range(0, 10))
                        {
                            case 0: Game_Items.Get_Items("Items_OldElectron", 1, false); break;
                            case 1: Game_Items.Get_Items("Items_Pebble", 1, false); break;
                            case 2: Game_Items.Get_Items("Items_Armoredbag1", 1, false); break;
                        }break;
                }
                NpcView();
                Dead = true;
                // The wreck remains until Game.Npc_DestroyTimer seconds have passed.
                Destroy(gameObject, Game.Npc_DestroyTimer);
            }   //死亡处理
        }
    }

    void FixedUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            if (Dead == false)
            {
                if (UI_NpcSay.NpcSay_on == false)
                {
                    // Movement needs LateUpdate to have put the tank in view range. The branches
                    // below park it at home, drive it home, or chase.
                    if (SeeOut == false)
                    {
                        // Not aggroed and the player is farther than 30: teleport home at once.
                        if (Seeing == false && toPlayer_V3 > 30)
                        {
                            transform.position = Start_v3;
                            transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                            if (Out_on == false)
                            {
                                Out_on = true;
                                Game.ReTurnNpcV3(gameObject.name);
                            }
                        }

                        // Not aggroed but the player is within 30, or the player is dead: drive
                        // back in view until within 0.1 of spawn on both axes.
                        if ((Seeing == false && toPlayer_V3 <= 30) || Game.Dead == true)
                        {
                            if (Out_on == false)
                            {
                                Out_on = true;
                                Game.ReTurnNpcV3(gameObject.name);
                            }
                            if (transform.position.x > Start_v3.x + 0.1f || transform.position.y > Start_v3.y + 0.1f || transform.position.x < Start_v3.x - 0.1f || transform.position.y < Start_v3.y - 0.1f)
                            {
                                // Atan gives the angle of the spawn-to-tank vector in degrees
                                // (57.29578 per radian). Adding or subtracting 90 turns it into
                                // the z rotation whose up axis points at the target. Tank at (1,0)
                                // from spawn: 0 + 90 = 90, and up turned 90 degrees points along
                                // -x, toward spawn.
                                Tank_rot_z_temp = (Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x)) * 57.29578f);
                                if (transform.position.x - Start_v3.x < 0)
                                {
                                    Tank_rot_z_temp = Tank_rot_z_temp - 90;
                                }
                                if (transform.position.x - Start_v3.x >= 0)
                                {
                                    Tank_rot_z_temp = Tank_rot_z_temp + 90;
                                }
                                // While reversing, Rot_temp offsets the heading by 30 degrees
                                // either way, so the tank backs out at an angle.
                                if (Speed_RD == false)
                                {
                                    Tank_rot_z = Tank_rot_z_temp;
                                }
                                if (Speed_RD == true)
                                {
                                    switch (Rot_temp)
                                    {
                                        case 0: Tank_rot_z = Tank_rot_z_temp + 30;break;
                                        case 1: Tank_rot_z = Tank_rot_z_temp - 30; break;

                                    }
                                }
                                if (Debuff_move_on == false)
                                {
                                    // Turns at most 100 degrees per second toward Tank_rot_z, then
                                    // drives along its own up axis at Speed (0.6 forward, -1
                                    // backward). A track mark drops every 0.3 seconds of movement.
                                    this.transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
                                    this.transform.Translate(Vector3.up * Time.deltaTime * Speed);
                                    Track_timer += Time.deltaTime;
                                    if (Track_timer >= 0.3f)
                                    {
                                        Track_timer = 0;
                                        Instantiate(Effect_track, transform.position, transform.rotation);
                                    }
                                }

                            }
                        }

                        if (Seeing == true && Game.Dead == false)
                        {
                            Out_on = false;
                            // Target fallback: when an APC position equals Null_V3, the id moves
                            // on to the next APC and finally to 0, the player. Each step takes one
                            // frame, and Tag_V3 keeps its last value meanwhile.
                            switch (Tag_Apc_ID)
                            {
                                case 1: if (Game.Apc1_V3 != Game.Null_V3) { Tag_V3 = Game.Apc1_V3; } if (Game.Apc1_V3 == Game.Null_V3) { Tag_Apc_ID = 2; } break;
                                case 2: if (Game.Apc2_V3 != Game.Null_V3) { Tag_V3 = Game.Apc2_V3; } if (Game.Apc2_V3 == Game.Null_V3) { Tag_Apc_ID = 3; } break;
                                case 3: if (Game.Apc3_V3 != Game.Null_V3) { Tag_V3 = Game.Apc3_V3; } if (Game.Apc3_V3 == Game.Null_V3) { Tag_Apc_ID = 0; } break;
                                default: Tag_V3 = Game.Player_V3; break;
                            }
                            // The timer restarts at 0 to 9, so a random re-pick of 0 to 3 comes
                            // every 11 to 20 seconds.
                            Tag_Apc_ID_ReTurn_Timer += Time.deltaTime;
                            if (Tag_Apc_ID_ReTurn_Timer >= 20)
                            {
                                Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                                Tag_Apc_ID = Random.Range(0, 4);
                            }
                            Tank_rot_z_temp = (Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x)) * 57.29578f);
                            if (transform.position.x - Tag_V3.x < 0)
                            {
                                Tank_rot_z_temp = Tank_rot_z_temp - 90;
                            }
                            if (transform.position.x - Tag_V3.x >= 0)
                            {
                                Tank_rot_z_temp = Tank_rot_z_temp + 90;
                            }
                            // Within See_Num / 2 (10 units) of the target, the tank starts a
                            // one-second reverse with a 10-degree offset, then closes in again.
                            if (Speed_RD == false)
                            {
                                if(toTag_V3 > See_Num / 2) { Tank_rot_z = Tank_rot_z_temp; }
                                if (toTag_V3 <= See_Num / 2) { Tank_rot_z = Tank_rot_z_temp; Speed_RD = true; }
                            }
                            if (Speed_RD == true)
                            {
                                switch (Rot_temp)
                                {
                                    case 0: Tank_rot_z = Tank_rot_z_temp + 10; break;
                                    case 1: Tank_rot_z = Tank_rot_z_temp - 10; break;

                                }
                            }
                            if (Debuff_move_on == false)
                            {
                                this.transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
                                this.transform.Translate(Vector3.up * Time.deltaTime * Speed);
                                Track_timer += Time.deltaTime;
                                if (Track_timer >= 0.3f)
                                {
                                    Track_timer = 0;
                                    Instantiate(Effect_track, transform.position, transform.rotation);
                                }
                            }

                            // Hit_cd counts until a shot actually goes out. Because && binds
                            // tighter than ||, after 4 seconds it fires at any facing when the
                            // target is within See_Num / 3 (6 units), and farther out only when
                            // the target is within 10 degrees of the tank's up axis.
                            Hit_cd += Time.deltaTime;
                            if (Hit_cd >= 4)
                            {

                                    if (toTag_V3 >= See_Num/3 && Vector3.Angle(Tag_V3- transform.position, transform.up) <= 10|| toTag_V3 < See_Num / 3)
                                    {
                                        Instantiate(Bullet, Hitdian.transform.position, Hitdian.transform.rotation);
                                        fire1_an.Play("fire");
                                        Hit_cd = 0;
                                    }

                            }

                        }
                    }
                }
            }
        }
    }
   
    void OnTriggerEnter2D(Collider2D other) //接触触发事件，需要碰撞体和钢体
    {
        if (Dead == false)
        {
            // Touching scenery, another NPC, the player or an APC arms the reverse timer;
            // OnTriggerExit2D cancels it if contact ends first.
            if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player")|| other.CompareTag("Apc"))
            {
                RD_on = true;
               
            }
            // It is a crit when the roll (0 to 100) is at or below Game.Crit. Normal damage is
            // Player_Atk × (1 − Def_all) + Player_AtkDef; a crit multiplies both parts by 1.5; the
            // minimum is 1. Atk 1000, Def_all 0.5 and AtkDef 100 give 600, or 900 on a crit.
            if ((other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit")) || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)((Game.Player_Atk) * (1-Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)((Game.Player_Atk) * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }
                Behit_di.Play("Behit_di");
                NpcView();
            }
            // APC shots deal Apc_Atk × (1 − Def_all), at least 1, with no crit roll.
            if ((other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit")) || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                Behit_atk = Mathf.Clamp((int)((Game.Apc_Atk) * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);           
                Behit_di.Play("Behit_di");
                NpcView();
            }
            // A main-gun hit also rolls for bonus damage after the normal damage above: 1 in 20,
            // or 1 in 10 while Player.Lock_Tag_UI_on is true, for half of Player_Atk with no
            // defense reduction.
            if ((other.CompareTag("Player_Zhupao_Hit")))
            {           
                int Rand = 100;
                if (Player.Lock_Tag_UI_on == false) { Rand = Random.Range(0, 20); }
                if (Player.Lock_Tag_UI_on == true) { Rand = Random.Range(0, 10); }
                if (Rand == 0)
                {              
                    Behit_atk = Mathf.Clamp((int)((Game.Player_Atk) * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }
            // Applying a debuff again restarts its 5-second timer instead of stacking.
            if ((other.CompareTag("Player_debuff_def")))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                Debuff_def_on = true;
                Debuff_def_timer = 0;
                NpcView();
            }
            if ((other.CompareTag("Player_debuff_move")))
            {
                UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position, 0);
                Debuff_move_on = true;
                Debuff_move_timer = 0;
                NpcView();
            }
            // Heals by Game.Npc_buff_spup; LateUpdate then clamps the result to Hp_max.
            if ((other.CompareTag("Npc_buff_spup")))
            {
                Hp = Hp + Game.Npc_buff_spup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, transform.position, 0);
                Behit_di.Play("Behit_di");
                NpcView();
            }

            // Any trigger flips Rot_temp between 0 and 1, at most once per contact. The first line
            // sets Rot_temp_on so the second cannot flip it straight back, and leaving an obstacle
            // re-enables flipping.
            if (Rot_temp_on == false && Rot_temp == 0) { Rot_temp_on = true; Rot_temp = 1; }
            if (Rot_temp_on == false && Rot_temp == 1) { Rot_temp_on = true; Rot_temp = 0; }
        }
    }
    /// <summary>
    /// Ending obstacle contact cancels a pending reverse and resets its timer; this runs even after
    /// death.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {

        if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player")|| (other.CompareTag("Apc")))
        {
            RD_on = false;
            RD_on_timer = 0;
            Rot_temp_on = false;
        }

    }
    void OnTriggerStay2D(Collider2D other)
    {
    }

    /// <summary>
    /// In lock-target mode, clicking a living tank records its name as Game.TagLock_NpcName.
    /// </summary>
    void OnMouseDown()
    {
        if (UI_fire.UI_open == false)
        {
            if (Player.Lock_Tag_UI_on == true && Dead == false)
            {
                Game.TagLock_NpcName = gameObject.name;
            }
        }
    }

}
