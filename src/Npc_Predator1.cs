/*
 * Drives one hostile NPC in a 2D Unity scene. LateUpdate measures distances to the player, the
 * spawn point and the current target, and runs the detection latch, the debuff timers and the
 * move/fire timers. It also pays out death rewards and loot once Hp reaches zero. FixedUpdate
 * reads the flags LateUpdate sets and either parks the unit at its spawn, walks it home, or chases
 * and circles a target while the turret child aims and fires. OnTriggerEnter2D applies damage,
 * heals and debuffs from tagged colliders, and OnMouseDown registers the unit as the lock target;
 * much state is shared through static Game, UI_fire and Player members.
 */
using UnityEngine;
using UnityEngine.UI;
public class Npc_Predator1 : MonoBehaviour
{
    /// <summary>
    /// Spawn position: the leash anchor for toStart_V3, the point the unit walks back to, and where
    /// it is snapped when the player is far away or in town.
    /// </summary>
    Vector3 Start_v3;
    Vector3 Start_Rotv3;
    float RotV3_z_temp;
    float toStart_V3;
    float toStart_V3_max;
    /// <summary>
    /// True while the unit is engaged; FixedUpdate chases and fires only in that state.
    /// </summary>
    bool Seeing;
    float Seeing_timer;
    /// <summary>
    /// Latch that blocks any change to Seeing for 3 seconds after it is set, so the unit cannot
    /// switch between engaging and giving up on every frame at the edge of range.
    /// </summary>
    bool Seeing_on;
    /// <summary>
    /// Detection radius in world units, also split into distance bands by integer division (12/2=6,
    /// 12/3=4, 12/4=3).
    /// </summary>
    int See_Num;
    bool Firing;
    bool Move;
    float Move_timer;
    float Move_timer2;
    float toPlayer_V3;
    float toTag_V3;
    float Tank_rot_z;
    float Tank_rot_z_temp;
    public GameObject Paotai_rot;
    float Paotai_rot_z;
    float Speed;
    /// <summary>
    /// When true, LateUpdate makes Speed negative, so Translate moves the unit backwards while it
    /// keeps facing its heading.
    /// </summary>
    bool RD_on;
    /// <summary>
    /// Selects which side the strafe offset goes to; flips between 0 and 1 about every 5 seconds.
    /// </summary>
    int Rot_temp;
    float Rot_timer;
    /// <summary>
    /// Starts at 1 so the first far-branch frame refreshes distances at once instead of after a
    /// second.
    /// </summary>
    float timer = 1;
    /// <summary>
    /// True when the player is beyond Game.SeeOut and no hit has aggroed the unit; FixedUpdate does
    /// nothing then.
    /// </summary>
    bool SeeOut = true;


    public Animator fire_an;
    public GameObject Hitdian;
    public GameObject Bullet;
    float Hit_cd;


    //状态
    string Name;
    int Hp;
    int Hp_max;
    int Def_all_value;
    int Def_all_temp;
    float Def_all;//减伤比例
    public Animator Npc_an;
    int Behit_crit;//受击
    int Behit_atk;//受击
    /// <summary>
    /// Set by any damaging hit and cleared 5 seconds later; while set, the unit stays in full
    /// update mode and engages regardless of player distance, as long as it is inside its leash.
    /// </summary>
    public bool BeHit_InOut;
    float BeHit_InOut_timer;
    //压力
    bool Pressure_on;
    float Pressure_timer;
    //--------------减益
    //破甲
    bool Debuff_def_on;
    float Debuff_def_timer;
    //昏眩
    bool Debuff_dizzy_on;
    float Debuff_dizzy_timer;
    //---爆炸特效
    public GameObject Effect_dead;
    /// <summary>
    /// Makes the Game.ReTurnNpcV3 release happen once per disengagement; cleared again while
    /// engaged.
    /// </summary>
    bool Out_on;
    bool Dead;
    float Dead_timer;
    int Exp;
    int Gold;
    int MyTag_npc_ID;
    /// <summary>
    /// 0 targets the player, 1 to 3 the matching Game.Apc slot.
    /// </summary>
    int Tag_Apc_ID;
    Vector3 Tag_V3;
    float Tag_Apc_ID_ReTurn_Timer;
    // Start is called before the first frame update
    void Start()
    {
        //--------怪物名称定义
        Name = "掠夺者士兵";
        //--------怪物属性定义
        Hp_max = 2200;
        Hp = Hp_max;
        //属性计算
        Def_all_value = 250;
        Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);
        //--------属性定义
        Exp = 300;
        Gold = 125;
        See_Num = 12;
        //--------初始化
        Start_v3 = transform.position;
        // A random integer in -100..99 divided by 100 is written straight into the quaternion's z
        // component, giving each unit a random starting facing; Start_Rotv3 keeps it for later
        // resets.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);

        // Random 0..1.99 s offsets, so units spawned together do not start their move and fire
        // cycles in step.
        Move_timer = Random.Range(0, 200) / (float)100;
        Move_timer2 = Random.Range(0, 200) / (float)100;
        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Firing = false;
        RD_on = false;
        Out_on = false;
        // An inspector-set BeHit_InOut starts its 5 s expiry timer at -999, so that forced aggro
        // lasts about 1004 seconds.
        if (BeHit_InOut)
        {
            BeHit_InOut_timer = -999;
        }
        Dead = false;
        // The shared counter gives each unit a distinct name Npc_<id>, which the nearest-NPC slot
        // and the lock target use to identify it.
        Game.Tag_npc_ID++;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;
        // Random 0..9 start, so the first target reroll comes after 11 to 20 seconds.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }
    void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);
    }
    void LateUpdate()
    {
        // Nothing here runs while the UI is open, including the death check below.
        if (UI_fire.UI_open == false)
        {
            if (Dead == false)
            {

                // Far branch: with the player beyond Game.SeeOut and no recent hit, the timer
                // limits distance refreshes to one per second, and toTag_V3 is not refreshed.
                if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false)
                {
                    SeeOut = true;
                    if ((timer += Time.deltaTime) >= 1)
                    {
                        timer = 0;
                        toStart_V3_max = Game.Npc_toStartMax;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));

                    }
                }
                // Near branch: every frame recomputes planar (x,y) distances to the player, the
                // current target and the spawn.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true)
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x) + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                    // Claims the global nearest-NPC slot when closer than the current holder, and
                    // keeps its distance and position current while holding it.
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name)
                    {
                        Game.Near_NpcName = gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name)
                    {
                        Game.ReTurnNpcV3(gameObject.name);
                    }
                    //返回
                    if (RD_on == false)
                    {
                        // Speed follows the RD_on value set in FixedUpdate: 1.5 forward, or -1.5
                        // to back away.
                        Speed = 1.5f;
                    }
                    if (RD_on == true)
                    {
                        Speed = -1.5f;
                    }

                    // Engages when the player is within See_Num and the unit is inside its leash,
                    // or when it was hit and is inside its leash; Seeing_on must be clear, and
                    // setting it starts the 3 s latch.
                    if (toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false || BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false)
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // Disengages when the player leaves See_Num, the unit passes the leash or the
                    // player is dead, but not while a hit keeps it aggroed or the latch is active.
                    if (toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead == true)
                    {
                        if (Seeing_on == false && BeHit_InOut == false)
                        {
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }
                    if (BeHit_InOut == true)
                    {
                        // Hit aggro expires 5 s after it started counting; further hits set the
                        // flag again but do not reset this timer.
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5)
                        {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }
                    // While the player is in town, the unit is pinned to its spawn position and
                    // facing every frame.
                    if (Game.InTown == true)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }
                    if (Seeing_on == true)
                    {
                        // The latch releases after 3 seconds, letting Seeing change again.
                        if ((Seeing_timer += Time.deltaTime) >= 3)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }
                    }
                }
                // The clamp caps heals that pushed Hp above Hp_max and floors damage at 0 before
                // the death check.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                // Reduction is Def_all_temp / (Game.Game_Def + Def_all_temp), using last frame's
                // Def_all_temp because that value is updated below. With Game.Game_Def at 250, 250
                // defense gives 0.5 and the halved 125 gives 125/375 ≈ 0.33.
                Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);
                if (Debuff_def_on == true)
                {
                    // Armor break halves defense for 5 seconds from its last application.
                    Def_all_temp = Def_all_value / 2;
                    if ((Debuff_def_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (Debuff_def_on == false)
                {
                    Def_all_temp = Def_all_value;
                }
                if (Debuff_dizzy_on == true)
                {
                    // While stunned, the Dead clip is replayed each frame and FixedUpdate is
                    // blocked; when the 5 s end, the Behit clip plays.
                    Npc_an.Play("Dead");
                    if ((Debuff_dizzy_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                        Npc_an.Play("Behit");
                    }
                }
                // Both checks share Rot_timer, so the second block starts counting in the same
                // frame the first one flips Rot_temp.
                if (Rot_temp == 0)
                {
                    if ((Rot_timer += Time.deltaTime) >= 5)
                    {
                        Rot_timer = 0;
                        Rot_temp = 1;
                    }
                }
                if (Rot_temp == 1)
                {
                    if ((Rot_timer += Time.deltaTime) >= 5)
                    {
                        Rot_timer = 0;
                        Rot_temp = 0;
                    }
                }
                // Move_timer2 keeps counting while Move is true. From Firing at 0 s, Move runs
                // from 3 to 5 s, then again from 6 to 8 s, so after the first cycle the unit
                // shoots about 1 s in every 3.
                if (Firing == true)
                {
                    if ((Move_timer2 += Time.deltaTime) >= 3)
                    {
                        Move_timer2 = 0;
                        Move = true;
                    }
                }
                if (Move == true)
                {
                    if ((Move_timer += Time.deltaTime) >= 2)
                    {
                        Move_timer = 0;
                        Move = false;
                    }
                }
                //压力
                if (Pressure_on == false)
                {
                    // Pressure_on turns on after 3 s of active updates and then stays on; it
                    // enables the contact kill in OnTriggerEnter2D.
                    if ((Pressure_timer += Time.deltaTime) >= 3)
                    {
                        Pressure_timer = 0;
                        Pressure_on = true;
                    }
                }
            }

            // Runs once: Dead is set at the end, which also stops the update block above.
            if (Hp <= 0 && Dead == false)
            {
                //重置指向
                Game.ReTurnNpcV3(gameObject.name);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                Game.GetCold(Gold);
                Game.SaveNpcDead("Predator_1", false);
                Game.ExpUp(Exp);
                // The corpse is retagged Scene_bian and kept for Game.Npc_DestroyTimer before it
                // is destroyed.
                gameObject.tag = "Scene_bian";
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                //掉落
                switch (Random.Range(0, 100))
                {
                    // Random.Range(0,100) yields 0..99: values 0 to 3 each give one item (1%
                    // each). The other 96% roll 0..9, and a 0 gives Items_Rag, about 9.6% overall.
                    case 0:
                        Game_Items.Get_Items("Items_MaraudersID", 1, false);
                        break;
                    case 1:
                        Game_Items.Get_Items("Items_Wrench", 1, false);
                        break;
                    case 2:
                        Game_Items.Get_Items("Items_Human_Hp1", 1, false);
                        break;
                    case 3:
                        Game_Items.Get_Items("Items_Coin", 1, false);
                        break;
                    default:
                        switch (Random.Range(0, 10))
                        {
                            case 0:
                                Game_Items.Get_Items("Items_Rag", 1, false);
                                break;
                        }
                        break;
                }
                NpcView();
                Dead = true;
                Npc_an.Play("Dead");
                Destroy(gameObject, Game.Npc_DestroyTimer);
            }
        }
    }

    void FixedUpdate()
    {
        // Movement and shooting run only while the UI and NPC dialog are closed and the unit is
        // alive, near the player and not stunned.
        if (UI_fire.UI_open == false && Dead == false && UI_NpcSay.NpcSay_on == false && SeeOut == false && Debuff_dizzy_on == false)
        {

            //靠近玩家
            if (Seeing == false && toPlayer_V3 > 30)
            {
                // Disengaged with the player beyond 30 units, the unit is teleported to its spawn
                // position and facing instead of walking back.
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                RD_on = false;
                if (Firing == false && Move == false)
                {
                    Npc_an.Play("Wait");
                }

                if (Out_on == false)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
            }
            if (Seeing == false && toPlayer_V3 <= 30 || Game.Dead == true)//玩家视线超出视野但还在攻速内
            {

                if (Out_on == false)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
                // Walks home only while more than 0.1 units off spawn on either axis; inside that
                // box it stops.
                if (transform.position.x > Start_v3.x + 0.1 ||
                transform.position.y > Start_v3.y + 0.1 ||
                transform.position.x < Start_v3.x - 0.1 ||
                transform.position.y < Start_v3.y - 0.1)
                {
                    // Heading toward a point: atan(dy/dx) in degrees, shifted by -90 when the
                    // point lies to the right and +90 otherwise, gives the z angle at which local
                    // up faces it. With the spawn 10 units to the right, dy=0 and dx=-10, so atan
                    // is 0 and the result -90 turns up to point right.
                    Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
                    if (transform.position.x - Start_v3.x < 0)
                    {
                        Tank_rot_z_temp += -90;
                    }
                    if (transform.position.x - Start_v3.x >= 0)
                    {
                        Tank_rot_z_temp += 90;
                    }
                    Tank_rot_z = Tank_rot_z_temp;
                    RD_on = false;
                    // Moves while not firing or during the move window; the body turns toward the
                    // heading at 100°/s.
                    if (Firing == false || Move == true)
                    {
                        Npc_an.Play("Run");
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100f * Time.deltaTime));
                        transform.Translate(Vector2.up * Time.deltaTime * Speed);
                    }

                }
                // The turret follows the same heading at 300°/s.
                Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Tank_rot_z, 300f * Time.deltaTime));
            }
            if (Seeing == true && Game.Dead == false)
            {
                Out_on = false;
                // Targets fall through when a slot holds Game.Null_V3: 1 to 2 to 3 to 0, and 0 or
                // any other value targets the player. One step moves only one slot, so Tag_V3
                // keeps its old value in the step where the ID advances.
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
                //主目标重置
                if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
                {
                    // Rerolls every 11 to 20 s: the timer restarts at a random 0..9, and
                    // Random.Range(0,4) picks 0..3, so the player and each of the three slots are
                    // equally likely.
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0, 4);
                }
                //追上角度计算
                Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                // Same heading formula as the walk-home path, toward Tag_V3. For a target 10 units
                // directly above, dy=-10 and dx=0, so atan(-infinity) is -90; adding 90 for dx>=0
                // gives z=0, and local up points at the target.
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Tank_rot_z_temp += -90;
                }
                if (transform.position.x - Tag_V3.x >= 0)
                {
                    Tank_rot_z_temp += 90;
                }
                if (toTag_V3 > See_Num)//看到玩家追击
                {
                    // Beyond See_Num the unit heads straight at the target, moving forward and not
                    // firing.
                    Tank_rot_z = Tank_rot_z_temp;
                    Firing = false;
                    RD_on = false;
                    Move = true;
                }
                // With See_Num 12, the bands are (6,12] strafe 30° off the line, (4,6] 60° and
                // back away, (3,4] 100° and back away, and up to 3 face the target directly and
                // back away; Rot_temp picks the side.
                if (toTag_V3 > See_Num / 2 && toTag_V3 <= See_Num)
                {
                    //旋转轮盘
                    switch (Rot_temp)
                    {
                        case 0:
                            Tank_rot_z = Tank_rot_z_temp + 30;
                            break;
                        case 1:
                            Tank_rot_z = Tank_rot_z_temp - 30;
                            break;
                    }
                    // Firing starts whenever Move is off; otherwise Move keeps the unit
                    // repositioning.
                    if (Move == false)
                    {
                        RD_on = false;
                        Firing = true;
                    }
                    if (Firing == false)
                    {
                        Move = true;
                    }
                }
                if (toTag_V3 <= See_Num / 2 && toTag_V3 > See_Num / 3)
                {
                    //旋转轮盘
                    switch (Rot_temp)
                    {
                        case 0:
                            Tank_rot_z = Tank_rot_z_temp + 60;
                            break;
                        case 1:
                            Tank_rot_z = Tank_rot_z_temp - 60;
                            break;
                    }
                    if (Move == false)
                    {
                        Firing = true;
                        RD_on = false;
                    }
                    if (Firing == false)
                    {
                        Move = true;
                    }
                    if (Move == true)
                    {
                        RD_on = true;//后退
                    }
                }
                if (toTag_V3 <= See_Num / 3 && toTag_V3 > See_Num / 4)
                {
                    switch (Rot_temp)
                    {
                        case 0:
                            Tank_rot_z = Tank_rot_z_temp + 100;
                            break;
                        case 1:
                            Tank_rot_z = Tank_rot_z_temp - 100;
                            break;
                    }
                    if (Move == false)
                    {
                        Firing = true;
                    }
                    if (Firing == false)
                    {
                        Move = true;
                    }
                    if (Move == true)
                    {
                        RD_on = true;
                    }
                }
                if (toTag_V3 <= See_Num / 4)
                {
                    switch (Rot_temp)
                    {
                        case 0:
                            Tank_rot_z = Tank_rot_z_temp;
                            break;
                        case 1:
                            Tank_rot_z = Tank_rot_z_temp;
                            break;
                    }
                    if (Move == false)
                    {
                        Firing = true;
                    }
                    if (Firing == false)
                    {
                        Move = true;
                    }
                    if (Move == true)
                    {
                        RD_on = true;//后退
                    }
                }
                // The body turns toward Tank_rot_z at 100°/s and translates along local up by
                // Speed, which is negative when backing away.
                if (Firing == false || Move == true)
                {
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100f * Time.deltaTime));
                    transform.Translate(Vector2.up * Time.deltaTime * Speed);
                    Npc_an.Play("Run");
                }
                // The turret aims straight at the target, independent of the strafe offset applied
                // to the body.
                Paotai_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Paotai_rot_z += -90;
                }
                if (transform.position.x - Tag_V3.x >= 0)
                {
                    Paotai_rot_z += 90;
                }
                Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 300f * Time.deltaTime));

                if (Firing == true && Move == false)
                {
                    // One bullet per 0.2 s of accumulated time, spawned at Hitdian's position and
                    // rotation.
                    if ((Hit_cd += Time.deltaTime) >= 0.2)
                    {
                        Instantiate(Bullet, Hitdian.transform.position, Hitdian.transform.rotation);
                        fire_an.Play("fire");
                        Npc_an.Play("Hit");
                        Hit_cd = 0;

                    }
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)//进入触发检查tag
    {
        if (Dead == false)
        {
            // Contact with the player's body kills the unit outright once Pressure_on is set and
            // Game.User_Num is 0.
            if (other.CompareTag("Player") && Game.User_Num == 0 && Pressure_on == true)//碰撞检查
            {
                Hp = 0;
            }
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))//碰撞检查
            {
                BeHit_InOut = true;

                // Random.Range(0,101) gives 0..100; a roll at or below Game.Crit is critical, so
                // higher Game.Crit values mean more critical hits.
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit)
                {
                    // Normal damage is Player_Atk scaled by (1 - Def_all) plus unscaled
                    // Player_AtkDef, at least 1. For Player_Atk 100, Def_all 0.5 and Player_AtkDef
                    // 10 it is 60; the critical branch multiplies both parts by 1.5, giving 90.
                    Behit_atk = Mathf.Clamp((int)((Game.Player_Atk * (1 - Def_all)) + Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)((Game.Player_Atk * 1.5 * (1 - Def_all)) + (Game.Player_AtkDef * 1.5)), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }
                if (Firing == false)
                {
                    Npc_an.Play("Behit");
                }
                NpcView();
            }
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))//碰撞检查
            {
                BeHit_InOut = true;
                // APC hits use Game.Apc_Atk reduced by Def_all, with no critical roll and no flat
                // bonus.
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                if (Firing == false)
                {
                    Npc_an.Play("Behit");
                }
                NpcView();
            }
            // Main-cannon hits, after their normal damage above, roll an extra hit: 1 in 20, or 1
            // in 10 with the lock UI on, dealing half of Player_Atk without defense reduction.
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                int temp = 100;
                if (Player.Lock_Tag_UI_on == false)
                {
                    temp = Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on == true)
                {
                    temp = Random.Range(0, 10);
                }
                if (temp == 0)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }
            if (other.CompareTag("Player_debuff_def"))//----破甲
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                // Reapplying refreshes the full 5 s by resetting the timer.
                Debuff_def_on = true;
                Debuff_def_timer = 0;
                NpcView();
            }
            if (other.CompareTag("Player_debuff_dizzy"))//----昏眩
            {
                UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position, 0);
                // Reapplying likewise restarts the 5 s stun.
                Debuff_dizzy_on = true;
                Debuff_dizzy_timer = 0;
                NpcView();
            }
            if (other.CompareTag("Npc_buff_hpup"))
            {
                // Heals can push Hp above Hp_max until the next LateUpdate clamps it.
                Hp = Hp + Game.Npc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);
                if (Firing == false)
                {
                    Npc_an.Play("Behit");
                }
                NpcView();
            }
        }
    }


    void OnTriggerExit2D(Collider2D other)//离开触发检查tag
    {
        if (!other.CompareTag("Scene") && !other.CompareTag("Npc") && !other.CompareTag("Player"))//碰撞检查  
       {

       }
        if (other.CompareTag("Apc"))//碰撞检查
        {

        }
    }
    void OnTriggerStay2D(Collider2D other)//保持触发检查tag
    {
        if (Dead == false)
        {
        }
    }

    void OnMouseDown()
    {
        if (UI_fire.UI_open == false)
        {
            // Clicking a live unit while the lock UI is active stores its unique name as the
            // global lock target.
            if (Player.Lock_Tag_UI_on == true && Dead == false)
            {
                Game.TagLock_NpcName = gameObject.name;

            }
        }
    }
}
