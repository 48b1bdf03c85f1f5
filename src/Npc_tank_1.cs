/*
 * Runs one enemy tank in a 2D top-down scene. LateUpdate measures planar distances to the player,
 * the chosen target and the spawn point, decides aggro and chase state, runs the armour and debuff
 * timers, and handles death, rewards and loot once. FixedUpdate reads the values LateUpdate last
 * wrote and either drives the tank back to spawn or chases and circles a target (an Apc position
 * or the player) while aiming and firing the turret. The trigger callbacks apply hits, debuffs and
 * heals, and they raise the collision flag that starts a short reverse-and-swerve.
 */
using UnityEngine;
using UnityEngine.UI;

public class Npc_tank_1 : MonoBehaviour
{
    //主炮剩余子弹
    private int Bullet_temp;
    /// <summary>
    /// Counts fire attempts made while the magazine is empty; the third one arms a refill of 3 to 9
    /// shells on the next attempt.
    /// </summary>
    private int Bullet_Re;

    //出生点位置
    private Vector3 Start_v3;

    //出生方向
    private Vector3 Start_Rotv3;
    /// <summary>
    /// Random integer from -100 to 99, divided by 100 in Start to give the quaternion z used as the
    /// spawn facing.
    /// </summary>
    private float RotV3_z_temp;

    /// <summary>
    /// Planar distance from spawn, compared with toStart_V3_max, which is copied from
    /// Game.Npc_toStartMax on every refresh; beyond it the tank stops starting or keeping a chase.
    /// </summary>
    private float toStart_V3;
    private float toStart_V3_max;

    /// <summary>
    /// Seeing means chasing; Seeing_on locks that decision so it can change at most once per 3 s
    /// window, and Seeing_timer counts that window.
    /// </summary>
    private bool Seeing;
    private float Seeing_timer;
    private bool Seeing_on;

    /// <summary>
    /// Sight radius of 20. Integer division turns See_Num / 2 into 10 and See_Num / 3 into 6; these
    /// are the approach, circling and orbit bands in FixedUpdate.
    /// </summary>
    private int See_Num;

    //是否开火
    private bool Firing;

    //距离玩家坐标
    private float toPlayer_V3;

    //距离标定点坐标
    private float toTag_V3;

    //身体旋转角度
    private float Tank_rot_z;

    //身体旋转角度-缓存值
    private float Tank_rot_z_temp;

    //炮台旋转角度
    public GameObject Paotai_rot;

    //炮台角度
    private float Paotai_rot_z;

    //速度
    private float Speed;

    //是否发生移动
    private bool Speed_RD;

    //旋转方向
    private int Rot_temp;

    //旋转方向
    private bool Rot_temp_on;
    /// <summary>
    /// RD_on is set on contact with an obstacle tag; if contact lasts RD_on_timer2 seconds (1 or 2,
    /// since the int Random.Range excludes 3), LateUpdate starts a 1 s reverse via Speed_RD.
    /// </summary>
    private bool RD_on;
    private float RD_on_timer;
    private float RD_on_timer2;

    /// <summary>
    /// Measures the reverse phase, which ends after 1 s.
    /// </summary>
    private float RD_timer;

    public GameObject Effect_track;
    /// <summary>
    /// Accumulates movement time so that a track effect spawns every 0.3 s while driving.
    /// </summary>
    private float Track_timer;

    /// <summary>
    /// Starts at 1 so the first throttled distance refresh in LateUpdate happens on the very first
    /// frame.
    /// </summary>
    private float timer = 1f;

    /// <summary>
    /// True while the player is beyond Game.SeeOut and the tank is not in combat; FixedUpdate then
    /// does nothing, so a distant tank stays parked.
    /// </summary>
    private bool SeeOut = true;
    //主炮射击动画
    public Animator fire1_an;
    /// <summary>
    /// Supplies the position and rotation used to spawn each Bullet.
    /// </summary>
    public GameObject Hitdian;

    //子弹
    public GameObject Bullet;

    //开火CD
    private float Hit_cd;

    //怪物名称
    private string Name;

    //怪物血量以及最大值
    private int Hp;
    private int Hp_max;

    //装甲
    private int Def_all_value;
    /// <summary>
    /// Def_all_temp is the effective armour, halved under the armour-break debuff. Def_all = temp /
    /// (Game.Game_Def + temp) is the damage reduction fraction. For example, if Game.Game_Def were
    /// 450: 450 armour gives 0.5, and a broken 225 gives 225 / 675 ≈ 0.333.
    /// </summary>
    private int Def_all_temp;
    private float Def_all;

    //受击+暴击
    public Animator Behit_di;
    public Animator Behit_top;
    /// <summary>
    /// Behit_crit is a 0 to 100 crit roll; Behit_atk holds the last damage or heal amount computed.
    /// </summary>
    private int Behit_crit;
    private int Behit_atk;

    //是否发生战斗
    private bool BeHit_InOut;
    /// <summary>
    /// While set, the tank stays active and keeps chasing at any distance. It clears 5 s after the
    /// timer started, and later hits do not restart that timer.
    /// </summary>
    private float BeHit_InOut_timer;

    //减速debuff
    private bool Debuff_move_on;
    /// <summary>
    /// Slow debuff: blocks hull turning and movement for 5 s; a repeat hit restarts the timer in
    /// OnTriggerEnter2D.
    /// </summary>
    private float Debuff_move_timer;

    //车辆故障debuff
    private bool Debuff_auto_on;
    /// <summary>
    /// Debuff that freezes turret rotation for 3 s.
    /// </summary>
    private float Debuff_auto_timer;

    //破甲debuff
    private bool Debuff_def_on;
    /// <summary>
    /// Armour-break debuff that halves armour for 5 s.
    /// </summary>
    private float Debuff_def_timer;

    //死亡爆炸预设
    public GameObject Effect_dead;
    //普通贴图
    public GameObject Tank_di;
    /// <summary>
    /// Living and wreck sprites are swapped by setting alpha to 1 or 0, not by enabling objects.
    /// </summary>
    public GameObject Tank_top;
    //死亡贴图
    public GameObject Tank_dead_di;
    public GameObject Tank_dead_top;
    /// <summary>
    /// Makes sure Game.ReTurnNpcV3 is called once per return-to-spawn phase; it is cleared again
    /// when chasing resumes.
    /// </summary>
    private bool Out_on;

    //是否死亡
    private bool Dead;
    //死亡后销毁时间
    private float Dead_timer;

    //掉落
    private int Exp;
    private int Gold;
    /// <summary>
    /// Sets stats, randomizes the spawn facing, the reverse threshold, the swerve side and the
    /// starting ammo, and gives the object a unique name "Npc_&lt;id&gt;". That name is the key
    /// used by the aggro slot, Game.ReTurnNpcV3 and click locking.
    /// </summary>
    private void Start()
    {
        Name = "重甲坦克";
        Hp_max = 6000;
        Hp = Hp_max;
        Def_all_value = 450;
        // LateUpdate recomputes this every frame from Def_all_temp, which is not yet set here.
        Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
        Exp = 1200;
        Gold = 250;

        See_Num = 20;

        //记录出生点以及方向
        Start_v3 = transform.position;
        // Gives a z component from -1.00 to 0.99 that is written straight into the quaternion, so
        // the spawn facing varies per tank; Start_Rotv3 is reused whenever the tank is snapped
        // home.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100f);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);

        // Rot_temp 0 or 1 picks the side for swerving and circling (+ or - degrees); Bullet_temp
        // starts at 5 to 11 shells.
        RD_on_timer2 = Random.Range(1, 3);
        Rot_temp = Random.Range(0, 2);
        Bullet_temp = Random.Range(5, 12);
        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Firing = false;
        Speed_RD = false;
        Rot_temp_on = false;
        RD_on = false;
        BeHit_InOut = false;
        Out_on = false;

        Dead = false;

        // Increments the shared counter before reading it, so each tank created this way gets a
        // distinct id and name.
        Game.Tag_npc_ID++;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;


        // Starts the 20 s target-switch timer at 0 to 9, so the first switch comes after 11 to 20
        // s and different tanks switch at different times.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }

    /// <summary>
    /// Sends name, HP and the three debuff flags to UI_fire.ViewNpcStateTip; it is called after
    /// every HP or debuff change and once on death.
    /// </summary>
    private void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, Debuff_move_on, Debuff_auto_on, false);
    }
    /// <summary>
    /// Frozen while UI_fire.UI_open is set. The first block runs only while alive, and the death
    /// block runs at most once.
    /// </summary>
    private void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            if (!Dead)
            {
                // Far-away branch: refreshes the player and spawn distances only once per second.
                // If a refresh brings the player within Game.SeeOut, the near branch below also
                // runs in the same frame.
                if (toPlayer_V3 > Game.SeeOut && !BeHit_InOut)
                {

                    SeeOut = true;
                    if ((timer += Time.deltaTime) >= 1f)
                    {
                        timer = 0;
                        toStart_V3_max = Game.Npc_toStartMax;
                        // Planar distance in x and y only; z is ignored.
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));

                    }
                }
                // Near or in-combat branch, run every frame. It also computes toTag_V3 for
                // FixedUpdate's band checks.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut)
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));

                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x) + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));

                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));

                    //仇恨选取逻辑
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


                    //速度逻辑
                    if (RD_on)
                    {
                        if ((RD_on_timer += Time.deltaTime) >= RD_on_timer2)
                        {
                            RD_on_timer = 0f;
                            Speed_RD = true;
                            RD_on = false; RD_on_timer2 = Random.Range(1, 3);
                        }
                    }
                    // Forward speed is 0.8; during the 1 s reverse phase speed is -0.4, so
                    // Translate moves the tank backwards.
                    if (!Speed_RD)
                    {
                        Speed = 0.8f;
                    }
                    if (Speed_RD)
                    {
                        Speed = -0.4f;
                        if ((RD_timer += Time.deltaTime) >= 1f)
                        {
                            RD_timer = 0f;
                            Speed_RD = false;
                        }
                    }


                    //视野距离检测逻辑
                    if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on) || (BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on))
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // Drops the chase when out of sight, past the leash or when the player is
                    // dead, but not while in combat; it takes the same 3 s lock.
                    if (toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead)
                    {
                        if (!Seeing_on && !BeHit_InOut)
                        {
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }



                    //仇恨CD
                    if (BeHit_InOut)
                    {
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5f)
                        {
                            BeHit_InOut_timer = 0f;
                            BeHit_InOut = false;
                        }
                    }

                    //城内逻辑
                    if (Game.InTown)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }

                    //检测逻辑的间隔
                    if (Seeing_on)
                    {
                        if ((Seeing_timer += Time.deltaTime) >= 3f)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0f;
                        }
                    }

                    //贴图逻辑
                    Tank_di.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                    Tank_top.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                    Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
                    Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);

                }

                //怪物血量信息
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                // Uses the Def_all_temp left from the previous frame, because the debuff check
                // below updates it afterwards; a broken or restored armour value therefore takes
                // effect one frame late.
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
                if (Debuff_def_on)
                {
                    Def_all_temp = Def_all_value / 2;
                    if ((Debuff_def_timer += Time.deltaTime) >= 5f)
                    {
                        Debuff_def_timer = 0f;
                        Debuff_def_on = false;
                    }
                }
                if (!Debuff_def_on)
                {
                    Def_all_temp = Def_all_value;
                }
                if (Debuff_auto_on)
                {
                    if ((Debuff_auto_timer += Time.deltaTime) >= 3f)
                    {
                        Debuff_auto_timer = 0f;
                        Debuff_auto_on = false;
                    }
                }
                if (Debuff_move_on)
                {
                    if ((Debuff_move_timer += Time.deltaTime) >= 5f)
                    {
                        Debuff_move_timer = 0f;
                        Debuff_move_on = false;
                    }
                }
            }


            //死亡逻辑
            if (Hp <= 0 && !Dead)
            {
                //死亡贴图逻辑
                Tank_di.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
                Tank_top.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
                Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                // Calls Game.ReTurnNpcV3 with this name, as is also done when the tank leaves a
                // chase.
                Game.ReTurnNpcV3(gameObject.name);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                Game.SaveNpcDead("tank_1", false);

                Game.GetCold(Gold);
                Game.ExpUp(Exp);
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);

                gameObject.tag = "Scene";

                // First roll 0 to 39: cases 0 to 2 each give an item (1/40 each). Otherwise, with
                // 37/40 odds, a second roll 0 to 9 gives one of three items (37/400 ≈ 9.25% each),
                // and the remaining ≈64.75% gives nothing.
                switch (Random.Range(0, 40))
                {
                    case 0: Game_Items.Get_Items("Items_Screw", 1, false); break;
                    case 1: Game_Items.Get_Items("Items_Scrap", 1, false); break;
                    case 2: Game_Items.Get_Items("Items_Gasoline", 1, false); break;
                    default:
                        switch (Random.Range(0, 10))
                        {
                            case 0: Game_Items.Get_Items("Items_OldElectron", 1, false); break;
                            case 1: Game_Items.Get_Items("Items_Pebble", 1, false); break;
                            case 2: Game_Items.Get_Items("Items_Armoredbag1", 1, false); break;
                        }
                        break;
                }

                NpcView();
                Dead = true;
                // The wreck sprites stay visible until the delayed Destroy after
                // Game.Npc_DestroyTimer seconds.
                Destroy(gameObject, Game.Npc_DestroyTimer);
            }
        }

    }
    /// <summary>
    /// Does nothing while the UI or an NPC dialogue is open, after death, or while SeeOut is set.
    /// The distances and flags used here are the ones LateUpdate last wrote.
    /// </summary>
    private void FixedUpdate()
    {
        if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on && !SeeOut)
        {

            // Not chasing and the player farther than 30 units away: teleports home at once
            // instead of driving.
            if (!Seeing && toPlayer_V3 > 30f)
            {
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                if(!Out_on)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
            }
            // Not chasing with the player within 30 units, or the player dead: drives back to
            // spawn.
            if ((!Seeing && toPlayer_V3 <= 30f) || Game.Dead)
            {
                if (!Out_on)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
                // A 0.1-unit box around spawn counts as home, so the tank stops instead of
                // jittering.
                if (transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1 || transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1)
                {

                    // 57.29578 converts radians to degrees. Atan gives -90 to 90 degrees, and ±90
                    // by the sign of dx turns the local up axis to point at spawn. For example, a
                    // tank offset (3,3) from spawn gets 45 + 90 = 135 degrees, and up then points
                    // along (-0.71,-0.71).
                    Tank_rot_z_temp = (57.29578f) * (Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x)));
                    if (transform.position.x - Start_v3.x < 0.0f)
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp - 90f;
                    }
                    if (!(transform.position.x - Start_v3.x < 0.0f))
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp + 90f;
                    }

                    if (!Speed_RD)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                    }
                    // While reversing, aims 30 degrees to the Rot_temp side, so backing off also
                    // swerves.
                    if (Speed_RD)
                    {
                        switch (Rot_temp)
                        {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 30;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 30;
                                break;
                        }
                    }


                    if (!Debuff_move_on)
                    {
                        // Turns at most 100 degrees per second toward Tank_rot_z and moves along
                        // local up at Speed; the slow debuff skips both.
                        transform.localEulerAngles = new Vector3(0.0f, 0.0f, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100f * Time.deltaTime));
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        if ((Track_timer += Time.deltaTime) >= 0.3)
                        {
                            Track_timer = 0f;
                            Instantiate(Effect_track, transform.position, transform.rotation);
                        }
                    }



                }


            }


            // Chase mode. Out_on is reset so the next return home calls ReTurnNpcV3 again.
            if (Seeing && !Game.Dead)
            {
                Out_on = false;

                // Tag_Apc_ID 1 to 3 targets that Apc's position. If that slot equals Game.Null_V3
                // it falls through 1→2→3→0, one step per physics tick, and Tag_V3 keeps its old
                // value meanwhile. Id 0 (default) targets the player.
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

                // Every 20 s or more, re-rolls the target id from 0 to 3 and restarts the timer at
                // 0 to 9.
                if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20f)
                {
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0, 4);
                }


                // Same heading formula as the return path, but toward the target.
                Tank_rot_z_temp = (57.29578f) * (Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x)));
                if (transform.position.x - Tag_V3.x < 0.0f)
                {
                    Tank_rot_z_temp = Tank_rot_z_temp - 90f;
                }
                if (!(transform.position.x - Tag_V3.x < 0.0f))
                {
                    Tank_rot_z_temp = Tank_rot_z_temp + 90f;
                }

                // Uses the bands from See_Num 20: beyond 10 it heads straight in; between 6 and 10
                // it angles 60 degrees off and arms the gun; at 6 or less it runs 90 degrees off,
                // orbiting the target while armed.
                if (!Speed_RD)
                {
                    if (toTag_V3 > See_Num / 2)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                    }



                    if (toTag_V3 <= See_Num / 2 && toTag_V3 > See_Num / 3)
                    {
                        switch (Rot_temp)
                        {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 60;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 60;
                                break;
                        }
                        Firing = true;
                    }

                    if (toTag_V3 <= See_Num / 3)
                    {
                        switch (Rot_temp)
                        {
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
                // Reversing swerves 30 degrees and disarms, so no shot is taken while backing off.
                if (Speed_RD)
                {
                    switch (Rot_temp)
                    {
                        case 0:
                            Tank_rot_z = Tank_rot_z_temp + 30;
                            break;
                        case 1:
                            Tank_rot_z = Tank_rot_z_temp - 30;
                            break;
                    }
                    Firing = false;
                }

                if (!Debuff_move_on)
                {
                    transform.localEulerAngles = new Vector3(0.0f, 0.0f, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100f * Time.deltaTime));
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    if ((Track_timer += Time.deltaTime) >= 0.3)
                    {
                        Track_timer = 0f;
                        Instantiate(Effect_track, transform.position, transform.rotation);
                    }
                }

                // Turret heading toward the target, using the same ±90 correction as the hull.
                Paotai_rot_z = (57.29578f) * (Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x)));



                if (transform.position.x - Tag_V3.x < 0.0f)
                {
                    Paotai_rot_z = Paotai_rot_z - 90f;
                }
                if (!(transform.position.x - Tag_V3.x < 0.0f))
                {
                    Paotai_rot_z = Paotai_rot_z + 90f;
                }

                if (!Debuff_auto_on)
                {
                    // The turret tracks independently at 300 degrees per second and is frozen by
                    // the turret debuff.
                    Paotai_rot.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 300 * Time.deltaTime));
                }

                // Hit_cd keeps growing even while unarmed, so once 5 s have passed the first armed
                // tick fires. Each attempt resets both the cooldown and Firing.
                if ((Hit_cd += Time.deltaTime) >= 5f && Firing)
                {
                    // Reload check runs before the empty check. The third empty attempt raises
                    // Bullet_Re to 3, and the next attempt refills 3 to 9 shells and fires in the
                    // same pass.
                    if (Bullet_Re >= 3)
                    {
                        Bullet_Re = 0;
                        Bullet_temp = Random.Range(3, 10);
                    }
                    if (Bullet_temp <= 0)
                    {
                        UI_fire.Tip(UI_fire.Color_White, "缺少弹药", transform.position, 1);
                        Bullet_Re = Bullet_Re + 1;
                    }
                    if (Bullet_temp > 0)
                    {
                        Bullet_temp = Bullet_temp - 1;
                        Instantiate(Bullet, Hitdian.transform.position, Hitdian.transform.rotation);
                        fire1_an.Play("fire");

                    }
                    Hit_cd = 0f;
                    Firing = false;
                }
            }

        }
    }

    /// <summary>
    /// Tag_Apc_ID picks the target (see FixedUpdate), Tag_V3 caches the target position and
    /// Tag_Apc_ID_ReTurn_Timer times target re-rolls.
    /// </summary>
    private int MyTag_npc_ID;
    private int Tag_Apc_ID;
    private Vector3 Tag_V3;
    private float Tag_Apc_ID_ReTurn_Timer;
    /// <summary>
    /// Ignored after death. Any incoming hit sets the combat flag; damage is computed on the spot
    /// from the shared stats on Game.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!Dead)
        {
            // Touching scenery, another tank, the player or an Apc arms the reverse timer in
            // LateUpdate.
            if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                RD_on = true;
            }
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;
                Behit_crit = Random.Range(0, 101);
                // Normal hit when the 0 to 100 roll exceeds Game.Crit. Example: Player_Atk 1000,
                // Def_all 0.5 and Player_AtkDef 100 give 600; a crit gives 1000 × 1.5 × 0.5 + 150
                // = 900. Both are clamped to at least 1.
                if (Behit_crit > Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1f - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1f - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }
                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();

            }

            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                // Apc hits have no crit roll and no flat bonus; armour still reduces them.
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1f - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();

            }

            // Main-gun hits also roll a bonus proc, 1 in 20 or 1 in 10 while Player.Lock_Tag_UI_on
            // is set. The proc deals half of Player_Atk, ignores armour, and is added on top of
            // the normal hit above.
            if(other.CompareTag("Player_Zhupao_Hit"))
            {
                int SEBrust = 100;
                if (!Player.Lock_Tag_UI_on)
                {
                    SEBrust = Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on)
                {
                    SEBrust = Random.Range(0, 10);
                }
                if (SEBrust == 0)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }

                NpcView();
            }

                            
            // Each debuff hit sets its flag and restarts its timer; the countdown runs in
            // LateUpdate.
            if(other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                Debuff_def_on = true;
                Debuff_def_timer = 0f;
                NpcView(); 
            }
            if (other.CompareTag("Player_debuff_auto"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "零件损坏", transform.position, 0);
                Debuff_auto_on = true;
                Debuff_auto_timer = 0f;
                NpcView();
            }
            if (other.CompareTag("Player_debuff_move"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position, 0);
                Debuff_move_on = true;
                Debuff_move_timer = 0f;
                NpcView();
            }
            if (other.CompareTag("Npc_buff_spup"))
            {
                // A heal can push Hp above Hp_max until the next LateUpdate clamps it.
                Hp = Hp + Game.Npc_buff_spup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, transform.position, 0);
                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();
            }



            // Flips the swerve side once per contact on any trigger enter. After the first if,
            // Rot_temp_on is true, so the second if cannot flip it back. Only leaving an
            // obstacle-tagged collider clears Rot_temp_on.
            if (!Rot_temp_on && Rot_temp == 0)
            {
                Rot_temp_on = true;
                Rot_temp = 1;
            }
            if (!Rot_temp_on && Rot_temp == 1)
            {
                Rot_temp_on = true;
                Rot_temp = 0;
            }
        }
    }

    /// <summary>
    /// Leaving an obstacle cancels a pending reverse, restarts its contact timer and allows the
    /// next flip of the swerve side.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))
        {

            RD_on = false;
            RD_on_timer = 0f;
            Rot_temp_on = false;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (!Dead)
        {

        }
    }


    /// <summary>
    /// With the lock UI on, clicking a living tank stores its unique name as Game.TagLock_NpcName.
    /// </summary>
    private void OnMouseDown()
    {
        if (!UI_fire.UI_open && Player.Lock_Tag_UI_on && !Dead)
        {
            Game.TagLock_NpcName = gameObject.name;
        }
    }
}
