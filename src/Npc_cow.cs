/*
 * Runs an NPC that idles and roams near its spawn point, hands out one Items_CowMilk after the
 * player stays in contact for 10 seconds, and turns hostile once hit or debuffed. The `on` flag
 * splits the behaviour: while it is false, FixedUpdate roams or runs the milking countdown; while
 * it is true, FixedUpdate chases a target or walks home. LateUpdate refreshes distances and the
 * Seeing decision, ticks the hit, attack and debuff timers, and pays out death rewards once Hp
 * reaches zero. The trigger callbacks write damage, debuffs and the milking flag into this shared
 * state, and OnTriggerStay2D spawns the attack object. All per-frame work is skipped while
 * UI_fire.UI_open is true.
 */
using UnityEngine;



using UnityEngine.UI;

using System;



public class Npc_cow : MonoBehaviour {



    /// <summary>
    /// Hostile flag. Every hit and debuff trigger sets it, and nothing in this class clears it, so
    /// once provoked the NPC stays hostile until it is destroyed.
    /// </summary>
    bool on;

    /// <summary>
    /// Seconds since the last roaming target was picked. A value of 10 forces a new pick on the
    /// next passive FixedUpdate, and collisions set it to 10 for that reason.
    /// </summary>
    float timer_run;

    /// <summary>
    /// Roaming destination: the spawn point plus an integer offset of -5..4 on each of x and y,
    /// because the int Random.Range excludes its maximum.
    /// </summary>
    Vector3 run_on_tag;

    /// <summary>
    /// Throttles the out-of-range distance refresh to once per second. Starting at 1 makes the
    /// first pass refresh at once.
    /// </summary>
    float timer = 1;

    /// <summary>
    /// Seconds of continuous player contact. It is reset whenever the player leaves the trigger.
    /// </summary>
    float CowMilk_timer;

    bool CowMilk_on;

    /// <summary>
    /// Latches once the milk has been given. It is never reset, so each instance yields milk at
    /// most once.
    /// </summary>
    bool CowMilk_temp;



    bool SeeOut = true;



    /// <summary>
    /// Home position. Roaming targets are placed around it, disengaging snaps back to it, and the
    /// leash distance is measured from it.
    /// </summary>
    Vector3 Start_v3;

    /// <summary>
    /// Holds the quaternion's raw x and y components plus a random raw z component. It is not Euler
    /// angles, and it is used to restore the spawn rotation.
    /// </summary>
    Vector3 Start_Rotv3;

    float RotV3_z_temp;

    /// <summary>
    /// Current x–y distance from home, compared against the leash toStart_V3_max copied from
    /// Game.Npc_toStartMax.
    /// </summary>
    float toStart_V3;

    float toStart_V3_max;



    /// <summary>
    /// True while the NPC should chase. Seeing_on is a 3-second lockout after each change, so the
    /// chase decision cannot flip every frame.
    /// </summary>
    bool Seeing;

    float Seeing_timer;

    bool Seeing_on;

    /// <summary>
    /// Aggro radius in world units, compared directly with toPlayer_V3.
    /// </summary>
    int See_Num;

    /// <summary>
    /// True for 0.2 s after an attack object is spawned. It blocks both movement and further
    /// attacks.
    /// </summary>
    bool Firing;

    float Firing_timer;

    public GameObject Hit_obj;

    public GameObject Hitdian;



    /// <summary>
    /// Stagger flag set by hits and heals. It freezes movement for 0.2 s.
    /// </summary>
    bool BeHitting;

    float BeHitting_timer;



    /// <summary>
    /// Planar distance to Game.Player_V3 (z is ignored). It is refreshed only in LateUpdate, so
    /// until then it keeps its last value.
    /// </summary>
    float toPlayer_V3;

    float Npc_rot_z;

    /// <summary>
    /// Chase speed in units per second: the int range 600..1299 divided by 1000 gives 0.6 to about
    /// 1.3.
    /// </summary>
    float Speed;

    float Hit_cd;



    public Animator Npc_an;

    string Name;

    int Hp;

    int Hp_max;

    /// <summary>
    /// Base defence. Def_all_temp is the effective defence after debuffs, and Def_all is the damage
    /// reduction temp/(Game.Game_Def+temp). For example, with Game_Def 200, 200 gives 0.5 and the
    /// halved 100 gives about 0.33.
    /// </summary>
    int Def_all_value;

    int Def_all_temp;

    float Def_all;



    int Behit_crit;

    int Behit_atk;

    /// <summary>
    /// Set by any player or companion hit. It lets the NPC start chasing even beyond the aggro
    /// radius and blocks disengaging until the 5-second count in LateUpdate clears it.
    /// </summary>
    bool BeHit_InOut;

    float BeHit_InOut_timer;



    /// <summary>
    /// Armour-break and stun flags, each lasting 5 seconds. Re-applying either resets its timer to
    /// 0, which restarts the full duration.
    /// </summary>
    bool Debuff_def_on;

    float Debuff_def_timer;

    bool Debuff_dizzy_on;

    float Debuff_dizzy_timer;



    /// <summary>
    /// Ensures Game.ReTurnNpcV3 is called only once per disengagement. It is cleared again whenever
    /// chasing resumes.
    /// </summary>
    bool Out_on;



    /// <summary>
    /// Latch that makes the death block run exactly once.
    /// </summary>
    bool Dead;

    float Dead_timer;

    int Exp;

    int Gold;



    /// <summary>
    /// Per-instance id taken from the shared counter Game.Tag_npc_ID. It forms the object name
    /// "Npc_N", and that name is the key used by Game.Near_NpcName, Game.ReTurnNpcV3 and
    /// Game.TagLock_NpcName.
    /// </summary>
    int MyTag_npc_ID;

    /// <summary>
    /// Chase target selector: 1 to 3 read Game.Apc1_V3 to Game.Apc3_V3, and any other value reads
    /// the player position.
    /// </summary>
    int Tag_Apc_ID;

    Vector3 Tag_V3;

    /// <summary>
    /// Accumulates toward a 20-second target re-roll.
    /// </summary>
    float Tag_Apc_ID_ReTurn_Timer;



    void Start () //主
    {

        Name = "奶牛";

        Hp_max = 3200;

        Hp = Hp_max;

        Def_all_value = 200;

        Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

        // The int Range gives 600..1299, so Speed lies in 0.6..1.299.
        Speed = UnityEngine.Random.Range(600, 1300) / 1000f * 1; //随机0.6-1.3速度

        Exp = 60;

        Gold = 120;

        See_Num = 13;



        Start_v3 = transform.position;

        // A value of -100..99 scaled to -1.00..0.99 is written straight into the quaternion's z
        // component, while x, y and w are kept.
        RotV3_z_temp = UnityEngine.Random.Range(-100, 100);

        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100f);

        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);



        SeeOut = true;

        Seeing = false;

        Seeing_on = false;

        Firing = false;

        BeHit_InOut = false;

        Out_on = false;



        Dead = false;



        timer_run = 10;

        // The shared counter is incremented before it is read, so each instance takes the next
        // unused number.
        Game.Tag_npc_ID++;

        MyTag_npc_ID = Game.Tag_npc_ID;

        gameObject.name = "Npc_" + MyTag_npc_ID;

        // The timer re-rolls at 20 and is reset to 0..9, so each target re-roll comes 11 to 20
        // seconds after the previous one, and the first one does too.
        Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range(0, 10); //首次0-10秒自动刷新Tag
    }



    /// <summary>
    /// Sends the name, current and maximum Hp, and the two debuff flags to UI_fire's status tip.
    /// The two middle flags are fixed to false.
    /// </summary>
    void NpcView()
    {

        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);

    }



    void LateUpdate()
    {

        if (!UI_fire.UI_open)
        {//副



            // The tag switches between "Npc" while hostile and "Untagged" while passive. Both
            // branches require !Dead, so the death retag is never overwritten.
            if (on && !Dead)
            {//怪物锁定
                gameObject.tag = "Npc";
            }

            if (!on && !Dead)
            {//怪物放开时可打刀层
                gameObject.tag = "Untagged";
            }



            if (!Dead)
            {

                // While the player is beyond Game.SeeOut and no recent hit forces engagement,
                // distances are refreshed only once a second.
                if ((toPlayer_V3 > Game.SeeOut) && !BeHit_InOut)
                {// 领地进入视野（除挨打，觉醒，逃跑）

                    SeeOut = true;



                    if ((timer += Time.deltaTime) >= 1)
                    {

                        timer = 0;



                        toStart_V3_max = Game.Npc_toStartMax;

                        // Euclidean distance in the x–y plane, written out by hand.
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));

                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));

                    }



                }



                // This is the complement of the branch above, but it only acts while hostile;
                // passive instances refresh nothing here.
                if (!(toPlayer_V3 > Game.SeeOut) || BeHit_InOut)
                {// 领地离开视野除 （挨打 或者 怪已锁定）

                    if (on)
                    {// 检测怪物锁定挂机时停止追踪



                        SeeOut = false;



                        toStart_V3_max = Game.Npc_toStartMax;

                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));

                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));



                        // Claims the shared "nearest NPC" record if this NPC is at least as close
                        // as the recorded one. If it already owns the record, it keeps rewriting
                        // its own distance and position every frame.
                        if ((toPlayer_V3 <= Game.Near_ToNpc) || Game.Near_NpcName == gameObject.name)
                        {

                            //怪物本地标记

                            Game.Near_NpcName = gameObject.name;

                            Game.Near_ToNpc = toPlayer_V3;

                            Game.Near_NpcV3 = transform.position;

                        }



                        if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name)
                        {// tag老个体且靠近我时

                            Game.ReTurnNpcV3(gameObject.name);//重新获取新的最近个体

                        }



                        // Starts a chase when the player is inside See_Num or a hit just landed,
                        // provided home is within the leash and no lockout is active. For example,
                        // with the player 10 units away, 13 ≥ 10 starts the chase.
                        if (((toPlayer_V3 <= See_Num) && toStart_V3 < toStart_V3_max && !Seeing_on) || (BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on))
                        {

                            Seeing = true;//进入被挨打区或者进入视野区

                            Seeing_on = true;

                        }



                        // Ends the chase when the player is out of range, the NPC is past the
                        // leash, or the player is dead. A recent hit or an active lockout
                        // postpones this.
                        if (toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead)
                        {

                            if (!Seeing_on && !BeHit_InOut)
                            {

                                Seeing = false;//人走远了（如果挨打了就不会返回）

                                Seeing_on = true;

                            }

                        }



                        // The 5-second count only runs in this hostile branch. Later hits do not
                        // restart it, because the trigger code never resets BeHit_InOut_timer.
                        if (BeHit_InOut)
                        {// 挨打计时5秒后需要返回

                            if ((BeHit_InOut_timer += Time.deltaTime) >= 5)
                            {

                                BeHit_InOut_timer = 0;

                                BeHit_InOut = false;

                            }

                        }



                        // While Game.InTown is set, a hostile NPC is snapped home and its rotation
                        // restored on every frame.
                        if (Game.InTown)
                        {// 进入主城即返回

                            transform.position = Start_v3;

                            transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);

                        }



                        // Clearing Seeing_on after 3 seconds re-enables both the start and the end
                        // checks above.
                        if (Seeing_on)
                        {// Seeing可中断

                            if ((Seeing_timer += Time.deltaTime) >= 3)
                            {

                                Seeing_on = false;

                                Seeing_timer = 0;

                            }

                        }



                    }



                }



                // Keeps Hp within 0..Hp_max, so overkill reads as 0 and heals from Npc_buff_hpup
                // cannot exceed the maximum.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);

                // Recomputed every frame so armour-break changes take effect. Def_all_temp is set
                // further down, so the new value applies from the next frame.
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);



                if (BeHitting)
                {

                    if ((BeHitting_timer += Time.deltaTime) >= 0.2)
                    {
                        BeHitting_timer = 0;

                        BeHitting = false;

                    }

                }



                if (Firing)
                {

                    if ((Firing_timer += Time.deltaTime) >= 0.2)
                    {
                        Firing_timer = 0;

                        Firing = false;

                    }

                }

                // Halves the defence while armour-break lasts (200 becomes 100); the branch below
                // restores the base value.
                if (Debuff_def_on)
                {//debuff

                    Def_all_temp = Def_all_value / 2;//减半

                    if ((Debuff_def_timer += Time.deltaTime) >= 5)
                    {

                        Debuff_def_timer = 0;

                        Debuff_def_on = false;

                    }

                }

                if (!Debuff_def_on)
                {

                    Def_all_temp = Def_all_value;

                }




                // The "Dead" clip is replayed every frame as the stun pose, and "Wait" is played
                // when the 5 seconds end. While stunned, FixedUpdate movement and OnTriggerStay2D
                // attacks are skipped.
                if (Debuff_dizzy_on)
                {//debuff

                    Npc_an.Play("Dead");

                    if ((Debuff_dizzy_timer += Time.deltaTime) >= 5)
                    {

                        Debuff_dizzy_timer = 0;

                        Debuff_dizzy_on = false;

                        Npc_an.Play("Wait");

                    }

                }

            }



            // Death is handled once Hp reaches 0. It updates the hunter, map, team and reward
            // systems, releases the nearest-NPC record and retags the object.
            if (Hp <= 0 && !Dead)
            {//死亡判定

                Game_Hunter.HunterGaE(-1);

                Map_Nina_cow.Cow_life--;

                Game_Team.Feel("尼娜", -1);



                Game.ReTurnNpcV3(gameObject.name);

                Game.GetCold(Gold);

                Game.SaveNpcDead("cow", false);

                Game.ExpUp(Exp);

                gameObject.tag = "Scene_bian";



                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);

                // Int range 0..19, so the extra item drops with a 1-in-20 chance.
                if (UnityEngine.Random.Range(0, 20) == 0)
                {

                    Game_Items.Get_Items("Items_AirConditioner", 1, false);

                }



                NpcView();

                Dead = true;

                Npc_an.Play("Dead");

                // The delayed destroy leaves time for the death animation to show.
                Destroy(gameObject, Game.Npc_DestroyTimer);

            }



        }

    }



    void FixedUpdate()
    {

        if (!UI_fire.UI_open)
        {//副



            // Passive behaviour also pauses while UI_NpcSay.NpcSay_on is set or the NPC is
            // stunned.
            if (!Dead && !on && !UI_NpcSay.NpcSay_on && !Debuff_dizzy_on)
            {//无意识时自动寻路+待机

                if (CowMilk_on)
                {

                    if (!CowMilk_temp)
                    {

                        UI_fire.Tip_War_on = true;

                        // Shows the remaining time of the 10-second milking as minutes and
                        // seconds. For example, CowMilk_timer 4 leaves 6, which shows as 00:06.
                        UI_fire.Tip_War_text = "进行中 " + ((10 - CowMilk_timer) / 60).ToString("00") + ":" + ((10 - CowMilk_timer) % 60).ToString("00");

                        Npc_an.Play("Wait");



                        // Milk is granted only after 10 uninterrupted seconds, because
                        // OnTriggerExit2D resets the timer.
                        if ((CowMilk_timer += Time.deltaTime) >= 10)
                        {

                            UI_fire.Say_CowMilk_on = true;

                            CowMilk_temp = true;

                            CowMilk_timer = 0;

                            Game_Items.Get_Items("Items_CowMilk", 1, true);

                        }

                    }
                    else
                    {

                        UI_fire.Tip_War_on = true;

                        UI_fire.Tip_War_text = "已采集完毕";

                    }

                }



                if (!CowMilk_on)
                {

                    // Within 0.1 units of the roaming target on both axes counts as arrived. The
                    // next block is the exact opposite test.
                    if ((transform.position.x <= run_on_tag.x + 0.1
                            && transform.position.y <= run_on_tag.y + 0.1
                            && transform.position.x >= run_on_tag.x - 0.1
                            && transform.position.y >= run_on_tag.y - 0.1)) //待机

                    {

                        Npc_an.Play("Wait");

                    }



                    if ((transform.position.x > run_on_tag.x + 0.1
                          || transform.position.y > run_on_tag.y + 0.1
                          || transform.position.x < run_on_tag.x - 0.1
                          || transform.position.y < run_on_tag.y - 0.1))
                    { // 以run_on_tag为目标移动 走动





                        // Converts the atan of dy/dx to degrees, then shifts it by ±90 so that
                        // local up points at the target. For a target straight to the right,
                        // atan(0)=0 and dx<0, giving -90, which turns up toward +x.
                        Npc_rot_z = 360f * Mathf.Atan((transform.position.y - run_on_tag.y) / (transform.position.x - run_on_tag.x)) / (Mathf.PI * 2f);

                        if (transform.position.x - run_on_tag.x < 0)
                        {

                            Npc_rot_z = Npc_rot_z - 90;

                        }

                        else
                        {

                            Npc_rot_z = Npc_rot_z + 90;

                        }



                        // Turns at most 100° per second while roaming; chasing below uses 300.
                        transform.localEulerAngles = new Vector3(0f, 0f,
                            Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 100 * Time.deltaTime));



                        if (!Firing && !BeHitting)
                        {

                            Npc_an.Play("Run");



                            // Roaming moves at a fixed 0.3 units per second along local up, not at
                            // Speed.
                            transform.Translate(Vector3.up * Time.deltaTime * 0.3f);

                        }

                    }



                    // A new roaming target is picked every 10 seconds, or on the next step after a
                    // collision sets timer_run to 10.
                    if ((timer_run += Time.deltaTime) >= 10)
                    {

                        timer_run = 0;

                        run_on_tag = new Vector3(Start_v3.x + UnityEngine.Random.Range(-5, 5),

                        Start_v3.y + UnityEngine.Random.Range(-5, 5), Start_v3.z);

                    }

                }

            }



            // Hostile behaviour: walk home when disengaged, otherwise chase the selected target.
            if (!Dead && on && !Debuff_dizzy_on)
            {//有意识时自动攻击存在目标时追踪目标

                // Beyond 30 units without a chase, the NPC teleports home instead of walking.
                if (!Seeing && toPlayer_V3 > 30)
                {

                    transform.position = Start_v3;

                    transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);

                    if (!Out_on)
                    {

                        Out_on = true;

                        Game.ReTurnNpcV3(gameObject.name);

                    }

                }



                // Because && binds tighter than ||, the player's death alone also sends the NPC
                // walking home, even while Seeing is set.
                if (!Seeing && toPlayer_V3 <= 30 || Game.Dead)
                {

                    if (!Out_on)
                    {

                        Out_on = true;

                        Game.ReTurnNpcV3(gameObject.name);

                    }



                    // Uses the same 0.1-unit arrival box as roaming, but walks at Speed and turns
                    // at 300° per second.
                    if (transform.position.x <= Start_v3.x + 0.1
                      && transform.position.y <= Start_v3.y + 0.1
                      && transform.position.x >= Start_v3.x - 0.1
                      && transform.position.y >= Start_v3.y - 0.1) //待机

                    {

                        Npc_an.Play("Wait");

                    }



                    if ((transform.position.x > Start_v3.x + 0.1
                          || transform.position.y > Start_v3.y + 0.1
                          || transform.position.x < Start_v3.x - 0.1
                          || transform.position.y < Start_v3.y - 0.1))
                    { // 以Start_v3为目标移动 走动





                        Npc_rot_z = 360f * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x)) / (Mathf.PI * 2f);

                        if (transform.position.x - Start_v3.x < 0)
                        {

                            Npc_rot_z = Npc_rot_z - 90;

                        }

                        else
                        {

                            Npc_rot_z = Npc_rot_z + 90;

                        }



                        transform.localEulerAngles = new Vector3(0f, 0f,
                            Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 300 * Time.deltaTime));



                        if (!Firing && !BeHitting)
                        {

                            Npc_an.Play("Run");



                            transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        }

                    }



                }



                // The chase runs whether or not a hit is recent, and resumes the disengage
                // bookkeeping by clearing Out_on.
                if (Seeing && !Game.Dead)
                {// seeing目标时无论挨打

                    Out_on = false;



                    switch (Tag_Apc_ID)
                    {

                        case 1:

                            Tag_V3 = Game.Apc1_V3;

                            // An empty companion slot, marked by Game.Null_V3, advances the
                            // selector: 1 goes to 2, then 3, then 0 (the player). On that frame,
                            // Tag_V3 still holds the empty position.
                            if (Game.Apc1_V3 == Game.Null_V3)
                            {

                                Tag_Apc_ID = 2;

                            }

                            break;



                        case 2:

                            Tag_V3 = Game.Apc2_V3;

                            if (Game.Apc2_V3 == Game.Null_V3)
                            {

                                Tag_Apc_ID = 3;

                            }

                            break;



                        case 3:

                            Tag_V3 = Game.Apc3_V3;

                            if (Game.Apc3_V3 == Game.Null_V3)
                            {

                                Tag_Apc_ID = 0;

                            }

                            break;



                        default:

                            Tag_V3 = Game.Player_V3;

                            break;

                    }



                    if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
                    {
                        // 独轮20秒获取不同目标（0 1 2自己）

                        Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range(0, 10);

                        // The int range is 0..3, so 0 selects the player and 1 to 3 select a
                        // companion.
                        Tag_Apc_ID = UnityEngine.Random.Range(0, 4);

                    }



                    Npc_rot_z = 360f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x)) / (Mathf.PI * 2f);

                    if (transform.position.x - Tag_V3.x < 0)
                    {

                        Npc_rot_z = Npc_rot_z - 90;

                    }

                    else
                    {

                        Npc_rot_z = Npc_rot_z + 90;

                    }



                    transform.localEulerAngles = new Vector3(0f, 0f,
                        Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 300 * Time.deltaTime));



                    if (!Firing && !BeHitting)
                    {

                        Npc_an.Play("Run");



                        // The chase moves at Speed along local up. An attack or stagger freezes
                        // movement but not turning.
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    }

                }

            }

        }

    }



    void OnTriggerEnter2D(Collider2D other)
    {

        if (!Dead)
        {

            // Bumping into scenery, another NPC or a companion while roaming forces a new roaming
            // target.
            if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Apc"))
            {
                if (!CowMilk_on)
                {
                    timer_run = 10;
                }

            }



            // Player contact starts milking only while the NPC is passive and Game.User_Num equals
            // 1.
            if (other.CompareTag("Player") && !on && Game.User_Num == 1)
            {

                CowMilk_on = true;

            }



            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                //玩家近战攻击打击

                BeHit_InOut = true;

                // Rolls 0..100, and a crit happens when the roll is ≤ Game.Crit. For example, Crit
                // 20 covers 21 of the 101 outcomes.
                Behit_crit = UnityEngine.Random.Range(0, 101);

                if (Behit_crit > Game.Crit)
                {

                    // Example: Player_Atk 100, Def_all 0.5 and Player_AtkDef 10 give 60 normal
                    // damage, or 90 on a crit after the 1.5 multiplier. Damage never drops below
                    // 1.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef),

                        1, 99999999);

                    Hp -= Behit_atk;

                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);

                }

                if (Behit_crit <= Game.Crit)
                {

                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5),

                        1, 99999999);

                    Hp -= Behit_atk;

                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);

                }



                BeHitting = true;

                NpcView();

                on = true;

            }



            // Companion hits never crit, and their damage is only Apc_Atk reduced by defence.
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                //宠物近战攻击打击

                BeHit_InOut = true;

                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)),

                    1, 99999999);

                Hp -= Behit_atk;

                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);



                BeHitting = true;

                NpcView();

                on = true;

            }



            // Rolls on top of the normal damage above: a 1-in-20 chance, or 1-in-10 with
            // Player.Lock_Tag_UI_on, of an extra half of Player_Atk that ignores defence.
            if (other.CompareTag("Player_Zhupao_Hit"))
            {//玩家暴击

                int i = 100;

                if (!Player.Lock_Tag_UI_on)
                {
                    i = UnityEngine.Random.Range(0, 20);
                }

                if (Player.Lock_Tag_UI_on)
                {
                    i = UnityEngine.Random.Range(0, 10);
                }

                if (i == 0)
                {

                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f),

                        1, 99999999);

                    Hp -= Behit_atk;

                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);

                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);

                }

                NpcView();

                on = true;

            }



            // Re-applying restarts the full 5 seconds, because the timer is zeroed.
            if (other.CompareTag("Player_debuff_def"))
            {//玩家debuff

                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);

                Debuff_def_on = true;

                Debuff_def_timer = 0;

                NpcView();

                on = true;

            }



            if (other.CompareTag("Player_debuff_dizzy"))
            {//玩家debuff

                UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position, 0);

                Debuff_dizzy_on = true;

                Debuff_dizzy_timer = 0;

                NpcView();

                on = true;

            }



            // Heals without setting `on`, and the LateUpdate clamp caps the result at Hp_max.
            // BeHitting briefly freezes movement.
            if (other.CompareTag("Npc_buff_hpup"))
            {//怪物buff

                Hp += Game.Npc_buff_hpup;

                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);

                BeHitting = true;

                NpcView();

            }



        }

    }



    /// <summary>
    /// Leaving contact discards milking progress. The "interrupted" text appears only if the milk
    /// has not been collected yet.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {

        if (other.CompareTag("Player"))
        {

            CowMilk_timer = 0;

            CowMilk_on = false;

            if (!CowMilk_temp)
            {

                UI_fire.Tip_War_on = true;

                UI_fire.Tip_War_text = "操作中断";

            }

        }

    }



    void OnTriggerStay2D(Collider2D other)
    {

        if (!Dead && on)
        {//怪物锁定 与目标碰撞时攻击

            // Attacks repeat while the player or a companion stays in contact, at most once per
            // 0.2-second Firing window and never while staggered or stunned.
            if ((other.CompareTag("Player") || other.CompareTag("Apc")) && !Firing && !BeHitting && !Game.Dead && !Debuff_dizzy_on)
            {

                Firing = true;

                Instantiate(Hit_obj, Hitdian.transform.position, Hitdian.transform.rotation);

            }

        }



        // Sets the milking flag again on every overlap step, so milking starts if the conditions
        // become true while the player is already inside the trigger.
        if (!Dead && !on && Game.User_Num == 1 && other.CompareTag("Player"))
        {

            CowMilk_on = true;

        }



    }



    /// <summary>
    /// When the lock-target UI is active, a click records this NPC's name as Game.TagLock_NpcName.
    /// </summary>
    void OnMouseDown()
    {

        if (!UI_fire.UI_open && Player.Lock_Tag_UI_on && !Dead)
        {

            Game.TagLock_NpcName = gameObject.name;

        }

    }



}
