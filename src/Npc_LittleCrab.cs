/*
 * Runs one melee crab enemy. LateUpdate measures its 2D distance to the player and to its spawn
 * point, decides whether it is chasing, ticks the stagger, attack, debuff and aggro timers, and
 * handles death once Hp reaches zero. FixedUpdate then acts on those flags: it either sends the
 * crab home or turns it and walks it toward the player or one of the Game.Apc positions. Trigger
 * callbacks apply damage, heals and debuffs between frames and start attacks on contact with the
 * player. Much of the coordination goes through static Game fields keyed by the object's generated
 * name.
 */
using UnityEngine;

public class Npc_LittleCrab : MonoBehaviour
{
    /// <summary>
    /// Spawn position. It is the leash anchor for toStart_V3, the point the crab walks or snaps
    /// back to, and the centre of the 0.1-unit home check in FixedUpdate.
    /// </summary>
    private Vector3 Start_v3;
    /// <summary>
    /// Holds raw quaternion x, y and z components, not Euler angles; they are later written back
    /// into transform.rotation with the current w.
    /// </summary>
    private Vector3 Start_Rotv3;
    private float RotV3_z_temp;
    /// <summary>
    /// Starts at 1 so the first pass through the out-of-sight branch refreshes the distances at
    /// once instead of a second later.
    /// </summary>
    private float timer = 1;
    private float toStart_V3;
    private float toStart_V3_max;
    /// <summary>
    /// Seeing is the chase decision. Seeing_on locks that decision for 3 seconds after it is set,
    /// so the crab cannot flip between chasing and giving up every frame.
    /// </summary>
    private bool Seeing;
    private float Seeing_timer;
    private bool Seeing_on;
    private int See_Num;
    private bool Firing;
    private float Firing_timer;
    /// <summary>
    /// Attack prefab, instantiated at Hitdian's position and rotation each time an attack starts.
    /// </summary>
    public GameObject Hit_obj;
    public GameObject Hitdian;
    private bool BeHitting;
    private bool SeeOut = true;
    private float BeHitting_timer;
    private float toPlayer_V3;
    private float Npc_rot_z;
    private float Speed;
    public Animator Npc_an;
    private float Hit_cd;
    private string Name;
    private int Hp;
    private int Hp_max;
    private int Def_all_value;
    private int Def_all_temp;
    /// <summary>
    /// Damage reduction fraction, Def_all_temp / (Game.Game_Def + Def_all_temp), recomputed every
    /// LateUpdate.
    /// </summary>
    private float Def_all;
    private int Behit_crit;
    private int Behit_atk;
    /// <summary>
    /// Set by any hit and cleared 5 seconds later. While it is set, the crab counts as in sight
    /// regardless of Game.SeeOut and can start a chase from beyond See_Num.
    /// </summary>
    private bool BeHit_InOut;
    private float BeHit_InOut_timer;
    private bool Debuff_def_on;
    private float Debuff_def_timer;
    private bool Debuff_dizzy_on;
    private float Debuff_dizzy_timer;
    /// <summary>
    /// Makes FixedUpdate call Game.ReTurnNpcV3 only once per disengagement; it is cleared whenever
    /// the crab is chasing.
    /// </summary>
    private bool Out_on;
    private bool Dead;
    private float Dead_timer;
    private int Exp;
    private int Gold;
    /// <summary>
    /// This crab's own collider; its trigger flag is toggled on contact with Scene_bian objects.
    /// </summary>
    public Collider2D box;
    private void Start()
    {
        Name = "变异蟹";
        Hp_max = 3200;
        Hp = Hp_max;
        Def_all_value = 400;
        // Def_all_temp has not yet been filled from Def_all_value at this point; LateUpdate
        // recomputes Def_all every frame.
        Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
        // Random.Range on ints excludes the upper bound, so this yields 600..1299 / 1000, a speed
        // of 0.6 to 1.299 units per second (e.g. 950 gives 0.95).
        Speed = Random.Range(600, 1300) / 1000f * 1.0f;
        Exp = 50;
        Gold = 10;
        See_Num = 28;
        Start_v3 = transform.position;
        // Integer range -100..99, divided by 100 below to give a z component from -1.0 to 0.99, so
        // each crab spawns with a different facing.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Firing = false;
        BeHit_InOut = false; //获得仇恨
        Out_on = false;
        Dead = false;
        // The shared counter gives each crab a distinct object name, "Npc_" plus a number. That
        // name, not the display Name, is the key stored in Game.Near_NpcName and
        // Game.TagLock_NpcName.
        Game.Tag_npc_ID = Game.Tag_npc_ID + 1;
        MyTag_npc_ID = Game.Tag_npc_ID;
        name = "Npc_" + MyTag_npc_ID;
        // A random head start of 0..9 on the 20-second retarget timer, so crabs spawned together
        // do not all switch targets on the same frame.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }

    private void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);
    }
    private void LateUpdate()
    {

        // Everything below, including the timers and the death handling, pauses while
        // UI_fire.UI_open is set.
        if (!UI_fire.UI_open)
        {
            if (!Dead)
            {
                // Out of range and not aggroed. Distances are re-measured only once a second here,
                // so a far crab may take up to a second to notice the player.
                if (toPlayer_V3 > Game.SeeOut && !BeHit_InOut)//视觉范围外&&不处于被攻击状态
                {
                    SeeOut = true;

                    timer += Time.deltaTime;//timer开始计时，计时单位为 每秒
                    if (timer >= 1)
                    {
                        timer = 0;
                        toStart_V3_max = Game.Npc_toStartMax;
                        // Plain 2D Euclidean distance on x and y, with z ignored. E.g. a player at
                        // (3,4) from a crab at the origin gives 5.
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));


                    }
                }
                // This test runs after the block above, so a distance refreshed there can bring
                // the crab into the per-frame branch on the same frame.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut)//视觉范围内||被攻击
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));


                    // Claims the global nearest-enemy slot when it is at least as close as the
                    // recorded distance, and keeps updating that slot while it holds it.
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == name)//不远于最近怪物||最近怪物名相同
                    {
                        Game.Near_NpcName = name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == name)//大于最近怪物&&最近怪物名相同
                    {
                        Game.ReTurnNpcV3(name);
                    }

                    // && binds tighter than ||, so this reads: within See_Num and inside the
                    // leash, or recently hit and inside the leash. Either way, it applies only
                    // when the 3-second lock is not running.
                    if (toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on || BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on)
                    {

                        Seeing = true;
                        Seeing_on = true;

                    }
                    // Gives up when outside the sight radius, past the leash, or when the player
                    // is dead, but never while aggroed by a recent hit.
                    if (toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead)
                    {
                        if (!Seeing_on && !BeHit_InOut)
                        {
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }
                    if (BeHit_InOut == true)
                    {
                        BeHit_InOut_timer += Time.deltaTime;
                        // A new hit sets the flag again but does not reset this timer, so aggro
                        // ends 5 seconds after counting began, not 5 seconds after the last hit.
                        if (BeHit_InOut_timer >= 5)
                        {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }
                    if (Game.InTown == true)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }
                    // Runs down the decision lock; after 3 seconds the tests above may change
                    // Seeing again.
                    if (Seeing_on)
                    {
                        Seeing_timer += Time.deltaTime;
                        if (Seeing_timer >= 3.0f)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0;

                        }

                    }
                }

                // Heals can push Hp above Hp_max and hits can push it below zero. This clamps Hp
                // to 0..Hp_max after the triggers have run.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);

                // Uses the Def_all_temp left by the previous frame, since the debuff blocks below
                // update it afterwards. Example: Def_all_temp 400 with Game.Game_Def 600 gives
                // 0.4.
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

                // A 0.2-second stagger after any hit or heal. It stops walking in FixedUpdate and
                // melee attacks in OnTriggerStay2D.
                if (BeHitting)
                {

                    BeHitting_timer += Time.deltaTime;
                    if (BeHitting_timer >= 0.2)
                    {
                        BeHitting_timer = 0f;
                        BeHitting = false;
                    }
                }
                // Attack cooldown: no new attack can start until 0.5 seconds after the last one.
                if (Firing)
                {
                    Firing_timer += Time.deltaTime;
                    if (Firing_timer >= 0.5)
                    {
                        Firing_timer = 0f;
                        Firing = false;
                    }
                }
                // Armor break halves defense from 400 to 200; with Game.Game_Def 600, Def_all
                // drops from 0.4 to 0.25. A new debuff hit resets the timer to a full 5 seconds.
                if (Debuff_def_on)
                {
                    Def_all_temp = Def_all_value / 2;
                    Debuff_def_timer += Time.deltaTime;
                    if (Debuff_def_timer >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (!Debuff_def_on)
                {
                    Def_all_temp = Def_all_value;
                }
                // While dizzy, FixedUpdate skips all movement and OnTriggerStay2D skips attacks.
                // The animation is restarted every frame for 5 seconds.
                if (Debuff_dizzy_on)
                {

                    Npc_an.Play("Dead");
                    Debuff_dizzy_timer += Time.deltaTime;
                    if (Debuff_dizzy_timer >= 5)
                    {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                    }
                }
            }

            // Dead is set inside this block, so the rewards and the counter decrement run once per
            // crab. The object then lingers Game.Npc_DestroyTimer seconds before it is destroyed.
            if (Hp <= 0 && !Dead)
            {
                Npc_Boss_MachineCrab.LittleCrab_max--;
                Game.ReTurnNpcV3(name);
                Game.GetCold(Gold);
                Game.SaveNpcDead("LittleCrab", false);
                Game.ExpUp(Exp);
                // With this tag, the corpse makes any living crab that touches it switch its own
                // collider to a trigger until it leaves.
                gameObject.tag = "Scene_bian";
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                NpcView();
                Dead = true;
                Npc_an.Play("Dead");
                Destroy(gameObject, Game.Npc_DestroyTimer);
            }
        }


    }
    private int MyTag_npc_ID;
    private int Tag_Apc_ID;
    private Vector3 Tag_V3;
    /// <summary>
    /// Seconds since the last random retarget; a new pick is made when it reaches 20.
    /// </summary>
    private float Tag_Apc_ID_ReTurn_Timer;
    private void FixedUpdate()
    {
        // Movement also halts during NPC dialogue, whereas the LateUpdate timers keep running when
        // only UI_NpcSay is open.
        if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on) //UI未开启&对话未开启
        {
            // A crab outside Game.SeeOut with no recent hit does not move at all and stays
            // wherever it stopped.
            if (!SeeOut)
            {
                if (!Debuff_dizzy_on)
                {
                    // Lost the chase and more than 30 units from the player: instead of walking,
                    // it snaps straight back to its spawn pose.
                    if (!Seeing && toPlayer_V3 > 30f)
                    {

                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                        if (!Out_on)
                        {
                            Out_on = true;
                            Game.ReTurnNpcV3(name);
                        }
                    }


                    // && binds tighter than ||, so a dead player sends the crab home even while
                    // Seeing is true.
                    if (!Seeing && toPlayer_V3 <= 30f || Game.Dead) //不见&玩家30
                    {
                        if (!Out_on)
                        {
                            Out_on = true;
                            Game.ReTurnNpcV3(name);
                        }
                        // Within 0.1 units of spawn on both axes, the crab stands in place playing
                        // Run.
                        if (transform.position.x <= Start_v3.x + 0.1)
                        {
                            if (transform.position.y <= Start_v3.y + 0.1)
                            {
                                if (transform.position.x >= Start_v3.x - 0.1)
                                {
                                    if (transform.position.y >= Start_v3.y - 0.1)
                                    {
                                        Npc_an.Play("Run");
                                    }
                                }
                            }
                        }
                        if (transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1 || transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1)
                        {
                            // 57.29578 converts radians to degrees. Atan alone only spans -90..90,
                            // so the sign of dx picks whether to add or subtract 90, which makes
                            // local up point at the spawn point for the Translate below.
                            Npc_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
                            //直线与X轴夹角，转换为角度

                            if (transform.position.x - Start_v3.x < 0)
                            {
                                Npc_rot_z = Npc_rot_z - 90;
                            }
                            else
                            {
                                Npc_rot_z = Npc_rot_z + 90;
                            }

                            // Turns at most 300 degrees per second along the shorter way round. In
                            // FixedUpdate, Time.deltaTime is the fixed step, so a 0.02 s step
                            // allows 6 degrees.
                            transform.localEulerAngles = new Vector3(0.0f, 0.0f, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 300 * Time.deltaTime));

                            if (!Firing && !BeHitting)
                            {

                                Npc_an.Play("Run");
                                transform.Translate(Vector3.up * Time.deltaTime * Speed);
                            }
                        }
                    }

                    if (Seeing && !Game.Dead)
                    {
                        Out_on = false;

                        // Ids 1 to 3 follow Game.Apc1_V3 to Apc3_V3, and any other id follows the
                        // player. An empty slot (equal to Game.Null_V3) keeps the old Tag_V3 for
                        // one step and moves on to the next id, with 3 falling back to 0. E.g. id
                        // 1 with Apc1 empty and Apc2 set follows Apc2 from the next step.
                        switch (Tag_Apc_ID)
                        {
                            case 1:
                                if (Game.Apc1_V3 != Game.Null_V3)
                                {
                                    Tag_V3 = Game.Apc1_V3;
                                }
                                if (Game.Apc1_V3 == Game.Null_V3)
                                {
                                    Tag_Apc_ID = 2;
                                }
                                break;
                            case 2:
                                if (Game.Apc2_V3 != Game.Null_V3)
                                {
                                    Tag_V3 = Game.Apc2_V3;
                                }
                                if (Game.Apc2_V3 == Game.Null_V3)
                                {
                                    Tag_Apc_ID = 3;
                                }
                                break;
                            case 3:
                                if (Game.Apc3_V3 != Game.Null_V3)
                                {
                                    Tag_V3 = Game.Apc3_V3;
                                }
                                if (Game.Apc3_V3 == Game.Null_V3)
                                {
                                    Tag_Apc_ID = 0;
                                }
                                break;
                            default:
                                Tag_V3 = Game.Player_V3;
                                break;
                        }
                        Tag_Apc_ID_ReTurn_Timer += Time.deltaTime;
                        if (Tag_Apc_ID_ReTurn_Timer >= 20)
                        {
                            Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                            // Integer range 0..3, so the player and each Apc slot are equally
                            // likely. The timer restarts at 0..9, giving 11 to 20 seconds between
                            // picks.
                            Tag_Apc_ID = Random.Range(0, 4);
                        }

                        // Example: crab at (0,0), target at (10,0). Atan(0) is 0 and dx is -10, so
                        // the result is -90, and rotating local up by -90 about z points it at +x.
                        Npc_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                        if (transform.position.x - Tag_V3.x < 0)
                        {
                            Npc_rot_z = Npc_rot_z - 90;
                        }
                        else
                        {
                            Npc_rot_z = Npc_rot_z + 90;
                        }

                        transform.localEulerAngles = new Vector3(0.0f, 0.0f, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 300 * Time.deltaTime));

                        if (!Firing && !BeHitting)    //未攻击 未受击
                        {
                            Npc_an.Play("Run");
                            transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only the Dead flag gates these callbacks, so hits still land while the UI is open.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!Dead)
        {
            if (other.CompareTag("Scene_bian"))
            {
                box.isTrigger = true;
            }
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;
                // Roll of 0..100 inclusive that crits at or below Game.Crit; a Crit of 20 gives 21
                // chances in 101.
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit)//一般
                {
                    // Defense scales only base attack; Game.Player_AtkDef is added afterwards,
                    // with a minimum of 1. Example: attack 1000, Def_all 0.4, AtkDef 50 gives 600
                    // + 50 = 650.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk; //扣血
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);

                }
                if (Behit_crit <= Game.Crit)//暴击
                {
                    // Both parts are multiplied by 1.5: with the same numbers, 900 + 75 = 975.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp = Hp - Behit_atk; //扣血
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);

                }
                BeHitting = true;
                NpcView();
            }

            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                // Apc hits get no crit roll and no flat bonus, only defense-reduced Game.Apc_Atk
                // with a minimum of 1.
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk; //扣血
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);

                BeHitting = true;
                NpcView();
            }
            //BUFF DEBUFF-----------------------------
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                // Player_Zhupao_Hit already dealt normal damage above. It also has a 1-in-20
                // chance of bonus damage, or 1-in-10 while Player.Lock_Tag_UI_on is set.
                int HitBuff_Num = 100;
                if (!Player.Lock_Tag_UI_on)
                {
                    HitBuff_Num = Random.Range(0, 20);

                }
                if (Player.Lock_Tag_UI_on)
                {
                    HitBuff_Num = Random.Range(0, 10);

                }
                if (HitBuff_Num == 0)
                {
                    // The bonus is half of base attack with no defense applied, e.g. 500 for an
                    // attack of 1000.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk; //扣血
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                Debuff_def_on = true;
                Debuff_def_timer = 0;
                NpcView();
            }
            if (other.CompareTag("Player_debuff_dizzy"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position, 0);
                Debuff_dizzy_on = true;
                Debuff_dizzy_timer = 0;
                NpcView();
            }
            if (other.CompareTag("Npc_buff_hpup"))
            {
                // Not clamped here; LateUpdate caps Hp at Hp_max. Setting BeHitting also makes the
                // crab pause briefly.
                Hp = Hp + Game.Npc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);

                BeHitting = true;
                NpcView();
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (!Dead)
        {
            if (other.CompareTag("Scene_bian"))
            {
                box.isTrigger = false;
            }
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {


        // Runs every physics step while touching the player, so the 0.5-second Firing cooldown is
        // what paces the attacks.
        if (!Dead && other.CompareTag("Player"))
        {
            if (!Firing)
            {
                if (!BeHitting)
                {
                    if (!Game.Dead)
                    {
                        if (!Debuff_dizzy_on)
                        {
                            Firing = true;
                            Npc_an.Play("Hit");
                            Instantiate(Hit_obj, Hitdian.transform.position, Hitdian.transform.rotation);
                        }

                    }
                }
            }
        }
    }
    /// <summary>
    /// Clicking the crab while Player.Lock_Tag_UI_on is set stores its generated object name in
    /// Game.TagLock_NpcName.
    /// </summary>
    private void OnMouseDown()
    {
        if (!UI_fire.UI_open)
        {
            if (Player.Lock_Tag_UI_on)
            {
                if (!Dead)
                {
                    Game.TagLock_NpcName = name;
                }
            }
        }
    }
}
