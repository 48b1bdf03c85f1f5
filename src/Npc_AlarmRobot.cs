/*
 * Drives one alarm robot enemy. A body instance (Num 0) patrols, turns hostile, drives around and
 * shoots its target, takes damage and debuffs, and drops rewards on death. Detector instances (Num
 * 1) only raise the body's on flag once a player or Apc stays inside their trigger. LateUpdate
 * refreshes distances, once per second when the player is far and every frame when near or
 * recently hit, and it runs the reverse, tracking, debuff and death logic. FixedUpdate is skipped
 * while SeeOut is set, and otherwise steers the hull and turret from those values and fires.
 * Trigger callbacks feed hits, debuffs, heals and collisions into the shared flags, while the
 * static Game class holds the player's position, stats and the nearest-robot record.
 */
using UnityEngine;

public class Npc_AlarmRobot : MonoBehaviour
{
    /// <summary>
    /// Accumulates LateUpdate time while the player is far, so distances there refresh once per
    /// second; starting at 1 makes the first far frame refresh at once.
    /// </summary>
    float timer = 1;
    /// <summary>
    /// Set while the player is beyond Game.SeeOut and no recent hit keeps the robot engaged;
    /// FixedUpdate does nothing while it is true.
    /// </summary>
    bool SeeOut = true;
    /// <summary>
    /// Alert flag, raised by a hit or by a Num 1 detector and cleared in LateUpdate when the target
    /// is lost; it gates targeting and firing in FixedUpdate.
    /// </summary>
    public bool on;//触发
    float on_timer;//触发定时器
    /// <summary>
    /// Makes Tip_obj spawn only once per alert; it is cleared together with on.
    /// </summary>
    bool Tip_on;
    public GameObject Tip_obj;
    /// <summary>
    /// 0 marks the body, which carries all the behaviour; 1 marks a detector, which only handles
    /// trigger stay and exit and sets All's on flag.
    /// </summary>
    public int Num;
    /// <summary>
    /// On a detector, the object whose Npc_AlarmRobot component receives on = true.
    /// </summary>
    public GameObject All;

    Vector3 Start_v3;//初始位置
    Vector3 Start_Rotv3;
    float RotV3_z_temp;
    float toStart_V3;//与初始点距离
    /// <summary>
    /// The far branch copies Game.Npc_toStartMax here, but the near branch sets 10000 before its
    /// range checks read it.
    /// </summary>
    float toStart_V3_max;//与初始点距离上限
    float Seeing_timer;
    /// <summary>
    /// Three-second tracking window, started on approach or hit and ended by Seeing_timer in
    /// LateUpdate.
    /// </summary>
    bool Seeing_on;//跟踪中

    /// <summary>
    /// Engagement radius, 6 for the body; integer division turns it into the 3 and 2 unit bands
    /// used for approach, strafing and circling.
    /// </summary>
    int See_Num;
    bool Firing;
    float toPlayer_V3;//与玩家距离
    float toTag_V3;//与锁定距离
    float Tank_rot_z;
    float Tank_rot_z_temp;
    public GameObject Paotai_rot;
    float Paotai_rot_z;

    float Speed;
    bool Speed_RD;
    /// <summary>
    /// 0 or 1; picks whether sidestep and strafe offsets are added to or subtracted from the
    /// heading.
    /// </summary>
    int Rot_temp;//RD偏转方向
    /// <summary>
    /// Lets Rot_temp flip only once per contact; cleared by OnTriggerExit2D for scenery, an Npc,
    /// the player or an Apc.
    /// </summary>
    bool Rot_temp_on;
    /// <summary>
    /// Set while touching scenery, an Npc, the player or an Apc; after RD_on_timer2 seconds of
    /// contact, Speed_RD makes the robot reverse for one second with its heading turned 30 degrees.
    /// </summary>
    bool RD_on;
    float RD_on_timer;//速度改变定时器
    float RD_on_timer2;//速度改变时间点
    float RD_timer;//恢复速度定时器
    public Animator fire1_an;
    public Animator fire2_an;
    /// <summary>
    /// Each array needs at least three entries, since a shot picks index 0, 1 or 2.
    /// </summary>
    public GameObject[] Hitdian_1;
    public GameObject[] Hitdian_2;
    int temp;
    public GameObject Bullet;//子弹
    /// <summary>
    /// Cooldowns of 0.4 s and 0.45 s for the two muzzle sets; they keep counting while not firing,
    /// so a shot goes off on the first frame Firing turns true.
    /// </summary>
    float Hit_cd1;//1cd
    float Hit_cd2;//2cd

    string Name;//npc名称
    int Hp;//当前生命
    int Hp_max;//最大生命
    int Def_all_value;
    int Def_all_temp;
    /// <summary>
    /// Damage reduction fraction Def_all_temp / (Game.Game_Def + Def_all_temp); e.g. armour 200
    /// with a Game_Def of 200 gives 0.5, halving a hit.
    /// </summary>
    float Def_all;//总减伤
    public Animator An_di;//动画
    public GameObject An_top;//动画

    //受击
    int Behit_crit;
    int Behit_atk;
    /// <summary>
    /// Set by any player or Apc hit; keeps the robot in the per-frame near branch whatever the
    /// distance, and clears after 5 seconds.
    /// </summary>
    public bool BeHit_InOut;
    float BeHit_InOut_timer;

    //debuff
    bool Debuff_move_on;
    float Debuff_move_timer;
    bool Debuff_auto_on;
    float Debuff_auto_timer;
    bool Debuff_def_on;
    float Debuff_def_timer;

    //死亡
    public GameObject Effect_dead;
    /// <summary>
    /// Makes the return-home branches call ReTurnNpcV3, and play Wait_di, only once.
    /// </summary>
    bool Out_on;
    bool Dead;
    float Dead_timer;
    int Exp;
    int Gold;

    //队友
    int MyTag_npc_ID;
    /// <summary>
    /// Chosen target: 1 to 3 select Game.Apc1_V3 to Apc3_V3, any other value the player.
    /// </summary>
    int Tag_Apc_ID;
    Vector3 Tag_V3;
    float Tag_Apc_ID_ReTurn_Timer;
    void Start()
    {
        // Only the body is initialised; a detector keeps its default field values.
        if (Num == 0)//主体
        {
            //特征
            Name = "NR警示机械";
            Hp_max = 8000;
            Hp = Hp_max;
            Def_all_value = 200;
            // Def_all_temp still holds its default here; LateUpdate sets it from Def_all_value and
            // recomputes Def_all every frame.
            Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);//总减伤
            Exp =200;
            Gold = 120;
            Hit_cd2 = 0.1f;

            See_Num = 6;

            Start_v3 = transform.position;//初始位置
            // The integer Random.Range yields -100 to 99, so the stored value lies in -1 to 0.99
            // and is written straight into the quaternion's z component, not used as an angle in
            // degrees.
            RotV3_z_temp = Random.Range(-100, 100);
            Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp/ 100);//初始旋转
            transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);


            // Integer overload with an exclusive upper bound: 1 or 2 seconds of contact before
            // reversing.
            RD_on_timer2 = Random.Range(1, 3);
            Rot_temp = Random.Range(0, 2);//RD偏转方向随机


            SeeOut = true;
            Seeing_on = false;
            Firing = false;
            Speed_RD = false;
            Rot_temp_on = false;
            RD_on = false;
            BeHit_InOut = false;
            Dead = false;

   

            // Increment then read, so each body gets its own ID.
            Game.Tag_npc_ID++;
            MyTag_npc_ID = Game.Tag_npc_ID;
            gameObject.name= "Npc_" + MyTag_npc_ID;

            // Starting the retarget timer 0 to 9 seconds in makes the first switch come after 11
            // to 20 seconds.
            Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
        }
    }
    /// <summary>
    /// Pushes name, HP and the three debuff flags to the state UI; called after every hit, debuff
    /// or heal and once at death.
    /// </summary>
    void NpcView()//打开状态UI
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, Debuff_move_on, Debuff_auto_on, false);
    }
    void LateUpdate()
    {
        // Runs only for the body and only while no UI is open, so timers, debuffs and death
        // handling all pause with the UI.
        if (!UI_fire.UI_open && Num == 0)//没打开UI 并且为自身
        {
            if(on && !Tip_on)
            {
                Tip_on = true;
                Instantiate(Tip_obj,transform.position, Quaternion.identity);
            }


            if (!Dead)//没死
            {
                // Far branch: distances are measured in x and y only, once per second, and SeeOut
                // blocks FixedUpdate.
                if (toPlayer_V3 > Game.SeeOut && !BeHit_InOut)//统一索敌和释放，距离30米外 射线检测
                {
                    //跳帧优化
                    SeeOut = true;
                    if ((timer += Time.deltaTime) >= 1)
                    {
                        timer = 0;

                        //更新数据
                        toStart_V3_max = Game.Npc_toStartMax;//初始点距离上限 玩家中止 采集中止
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) +(Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));//玩家距离
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));//初始点距离
                    }
                }
                // Checked after the far branch, so a refresh that just brought the player inside
                // Game.SeeOut takes effect in the same frame; here everything is recomputed every
                // frame.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut)
                {
                    //更新数据
                    SeeOut = false;
                    toStart_V3_max = 10000;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));//玩家距离
                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x) + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));//锁定距离
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));//初始点距离


                    //ReTurn范围内最近索敌单位
                    if (toPlayer_V3 <= Game.Near_ToNpc || (Game.Near_NpcName == gameObject.name))
                    {
                        // The robot claims the shared nearest-robot record when at least as close
                        // as the recorded distance, and refreshes it every frame while it owns it.
                        Game.Near_NpcName = gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }

                    if (toPlayer_V3 > Game.Near_ToNpc && (Game.Near_NpcName == gameObject.name))
                    {
                        Game.ReTurnNpcV3(gameObject.name);
                    }


                    //索敌时间走完 恢复正常移动方向
                    if (RD_on)//随机RD
                    {
                        // RD_on_timer counts only during contact in the near branch; on expiry
                        // reversing starts and a new 1 or 2 second delay is drawn.
                        if ((RD_on_timer += Time.deltaTime) >= RD_on_timer2)
                        {
                            RD_on_timer = 0;
                            Speed_RD = true;
                            RD_on = false;
                            RD_on_timer2 = Random.Range(1, 3);
                        }

                    }
                    //速度
                    if (!Speed_RD)
                    {
                        Speed = 0.3f;
                    }
                    if (Speed_RD)
                    {
                        // A negative speed makes Translate move backwards along the hull's up
                        // axis, for one second of RD_timer.
                        Speed = -0.2f;
                        if ((RD_timer += Time.deltaTime) >= 1f)
                        {
                            RD_timer = 0;
                            Speed_RD = false;
                        }
                    }


                    //检测最佳范围
                    if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on) || (BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on))
                    {
                        // Tracking starts when the player is within See_Num or the robot was hit,
                        // provided toStart_V3 is under the leash.
                        Seeing_on = true;
                    }

                    //丢失最佳范围
                    if (toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead)
                    {
                        //跟踪中...
                        if (!Seeing_on && !BeHit_InOut)
                        {
                            // Target out of range with no tracking window running and no recent
                            // hit: the alert, tip and the body's own on_timer are cleared, and a
                            // new 3-second window begins.
                            on_timer = 0;
                            on = false;
                            Tip_on = false;
                            Seeing_on = true;
                        }


                    }

                    if (BeHit_InOut)
                    {
                        //退出战斗
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5f)
                        {
                            // Further hits do not reset this timer, so it counts five seconds from
                            // when BeHit_InOut was first set.
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }

                    if (Game.InTown)//小镇瞬移
                    {
                        // While the player is in town the robot is pinned to its spawn pose every
                        // near frame.
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }
      

                    //跟踪中...
                    if (Seeing_on)
                    {
                        if((Seeing_timer+= Time.deltaTime) >= 3f)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }

                    }



                }
                //防止数据溢出
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                // This reads the Def_all_temp set in the previous frame, because the debuff code
                // below assigns it afterwards; a debuff change reaches damage one frame later.
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);//总减伤
                                                                                      //debuff
                if (Debuff_def_on)
                {
                    // The armour debuff halves armour, e.g. 200 becomes 100, for 5 seconds.
                    Def_all_temp = Def_all_value / 2;
                    if ((Debuff_def_timer += Time.deltaTime) >= 5f)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (!Debuff_def_on)
                {
                    Def_all_temp = Def_all_value;
                }
                // The auto debuff lasts 3 seconds and stops the turret turning in FixedUpdate.
                if (Debuff_auto_on)
                {
                    if ((Debuff_auto_timer += Time.deltaTime) >= 3f)
                    {
                        Debuff_auto_timer = 0;
                        Debuff_auto_on = false;
                    }
                }
                // The move debuff lasts 5 seconds and freezes hull turning and movement.
                if (Debuff_move_on)
                {
                    if ((Debuff_move_timer += Time.deltaTime) >= 5f)
                    {
                        Debuff_move_timer = 0;
                        Debuff_move_on = false;
                    }
                }

            }


            // Runs once, because Dead is set at the end; the object is destroyed
            // Game.Npc_DestroyTimer seconds later.
            if (Hp <= 0 && !Dead)//死亡
            {
                Game.ReTurnNpcV3(gameObject.name);

                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                Game.SaveNpcDead("AlarmRobot", false);
                Game.GetCold(Gold);
                Game.ExpUp(Exp);
      

                gameObject.tag = "Scene_bian";
                UI_fire.Tip(UI_fire.Color_White,"EXP "+Exp+" Gold "+Gold,transform.position,1);

                // Drop roll: 1 in 20 gives Items_WornTyre; otherwise 1 in 10 gives
                // Items_OldElectron, about 9.5% overall (19/20 × 1/10).
                int bi = Random.Range(0, 20);
                if (bi == 0)
                {
                    Game_Items.Get_Items("Items_WornTyre",1,false);
                }
                else
                {
                    int by = Random.Range(0, 10);
                    if (by == 0)
                    {
                        Game_Items.Get_Items("Items_OldElectron",1,false);

                    }
                }

                Paotai_rot.SetActive(false);
                An_di.Play("Dead");
                NpcView();

                Dead = true;
                Destroy(gameObject, Game.Npc_DestroyTimer);

            }
        }
    }
    void FixedUpdate()
    {
        // Moves and shoots only for a live body outside SeeOut, pausing while a UI or NPC dialogue
        // is open; Time.deltaTime here returns the fixed timestep.
        if (!UI_fire.UI_open && Num == 0 && !Dead && !UI_NpcSay.NpcSay_on && !SeeOut)//打开UI暂停其他移动等 铁匠打开UI
        {



            // Unalerted and more than 30 units away: snapped to the spawn pose every step instead
            // of driving back.
            if (!on && toPlayer_V3 > 30)//不被发现，在30米外，回正常巡逻
            {
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                if (!Out_on)
                {
                    Out_on = true;
                    An_di.Play("Wait_di");
                    Game.ReTurnNpcV3(gameObject.name);
                }
                   
            }

            // Unalerted within 30 units, or once the player is dead: drive back to spawn.
            if ((!on && toPlayer_V3 <= 30) || Game.Dead)
            {
                if (!Out_on)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
                // Home is a 0.1 box on x and y, not a circle; inside it the robot stops.
                if (transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1 || transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1)
                {
                    //朝初始方向
                    Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));//-90~90
                    // 57.29578 converts radians to degrees. Atan gives -90 to 90, and the ±90
                    // shift picks the half-plane so local up points at the goal: a start 1 unit to
                    // the right gives dx -1, atan 0, then -90, turning up (0,1) into (1,0).
                    // Straight above gives -1/0 = -Infinity, atan -90, then +90 = 0.
                    if ((transform.position.x - Start_v3.x) < 0)
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp - 90;
                    }
                    else
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp + 90;
                    }
                    if (!Speed_RD)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                    }

                    // While reversing, the heading is turned 30 degrees to the side chosen by
                    // Rot_temp, so backing off also moves sideways.
                    if (Speed_RD)
                    {
                        //朝初始方向偏转30度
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
                    //移动
                    if (!Debuff_move_on)
                    {
                        // The hull turns at most 300 degrees per second toward Tank_rot_z, then
                        // advances Speed units per second along its own up axis.
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        An_di.Play("Move_di");
                    }
  
                }

            }

            //炮塔朝向正常 巡逻中...
            if (!on && !Debuff_auto_on)
            {
                // Idle scan: the turret spins 40 degrees per second unless the auto debuff is on.
                Paotai_rot.transform.Rotate(Vector3.forward * 40 * Time.deltaTime, Space.Self);
            }

            if (on && !Game.Dead)//被发现
            {
                // Empty Apc slots (equal to Game.Null_V3) cascade 1→2→3→0, one step per physics
                // step, keeping the previous Tag_V3 meanwhile.
                switch (Tag_Apc_ID)
                {
                    case 1:
                        if(Game.Apc1_V3 != Game.Null_V3)
                        Tag_V3 = Game.Apc1_V3;
                        if (Game.Apc1_V3 == Game.Null_V3)
                        Tag_Apc_ID = 2;
                        break;

                    case 2:
                        if (Game.Apc2_V3 != Game.Null_V3)
                            Tag_V3 = Game.Apc2_V3;
                        if (Game.Apc2_V3 == Game.Null_V3)
                            Tag_Apc_ID = 3;
                        break;

                    case 3:
                        if (Game.Apc3_V3 != Game.Null_V3)
                            Tag_V3 = Game.Apc3_V3;
                        if (Game.Apc3_V3 == Game.Null_V3)
                            Tag_Apc_ID = 0;
                        break;

                    default:
                        Tag_V3 = Game.Player_V3;
                        break;
                }
                //多长时间 转向其他方向攻击 避免固定单位锁怪集群
                if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
                {
                    // Every 20 seconds a random target 0 to 3 is drawn and the timer restarts at 0
                    // to 9, so the next switch comes 11 to 20 seconds later.
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0, 4);

                }


                //炮塔轴向
                Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));//-90~90
                // Same heading formula as the return path, now toward Tag_V3.
                if ((transform.position.x - Tag_V3.x) < 0)
                {
                    Tank_rot_z_temp = Tank_rot_z_temp - 90;
                }
                else
                {
                    Tank_rot_z_temp = Tank_rot_z_temp + 90;
                }
                // With See_Num 6: beyond 6 firing stops; beyond 3 the hull drives straight at the
                // target; over 2 up to 3 it steers 60 degrees off and fires; at 2 or less it
                // steers 90 degrees off, circling, and fires. Between 3 and 6 Firing keeps its
                // previous value.
                if (!Speed_RD)
                {
                    //超出最大索敌范围 停止攻击，朝向目标
                    if (toTag_V3 > See_Num)
                    {
                        Firing = false;
                    }

                    //攻击中...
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
                //发现后RD
                if (Speed_RD)
                {
                    //朝向目标偏转30度
                    switch (Rot_temp)
                    {
                        case 0:
                            Tank_rot_z = Tank_rot_z_temp + 30;
                            break;

                        case 1:
                            Tank_rot_z = Tank_rot_z_temp - 30;
                            break;
                    }
                    // Reversing overrides the bands: a 30 degree offset and no firing.
                    Firing = false;
                }
                //移动中...
                if (!Debuff_move_on)
                {
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);

                    An_di.Play("Move_di");
                }

                //炮台角度
                Paotai_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));//-90~90
                if ((transform.position.x - Tag_V3.x) < 0)
                {
                    Paotai_rot_z = Paotai_rot_z - 90;
                }
                else
                {
                    Paotai_rot_z = Paotai_rot_z + 90;
                }
                //锁定目标
                if (!Debuff_auto_on)
                {
                    // The turret is set in world rotation, independent of the hull, turning up to
                    // 500 degrees per second; the auto debuff freezes it.
                    Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 500 * Time.deltaTime));
                }


                if ((Hit_cd1 += Time.deltaTime) >= 0.4 && Firing)
                {
                    temp = Random.Range(0, 3);
                    GameObject HitPre1 = GameObject.Instantiate(Bullet, Hitdian_1[temp].transform.position, Hitdian_1[temp].transform.rotation);
                    fire1_an.Play("fire");
                    Hit_cd1 = 0;
                }
                if ((Hit_cd2 += Time.deltaTime) >= 0.45 && Firing)
                {
                    temp = Random.Range(0, 3);
                     GameObject HitPre2 = GameObject.Instantiate(Bullet, Hitdian_2[temp].transform.position, Hitdian_2[temp].transform.rotation);
                     fire2_an.Play("fire");
                    Hit_cd2 = 0;
                }



            }


        }


    }
    /// <summary>
    /// Every trigger entry on a living body comes here, and one collider can match several blocks,
    /// e.g. a main-gun hit gets normal damage and the extra roll.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)//进入
    {
        if (Num == 0 && !Dead)
        {

            if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                // Contact starts the reverse countdown in LateUpdate.
                RD_on = true;
            }
            //Player受击
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;
                on = true;
                // Roll 0 to 100 inclusive; a roll at or below Game.Crit is critical, so Crit 10
                // gives 11 chances in 101.
                Behit_crit = Random.Range(0, 101);//0~100
                if (Behit_crit > Game.Crit)
                {
                    // Attack × (1 − Def_all) plus the player's flat bonus, truncated and at least
                    // 1; e.g. attack 100, bonus 10, Def_all 0.5 gives 60, and the critical branch
                    // 90.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }


                NpcView();



            }
            //Apc受击
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                on = true;
                {
                    // Apc hits have no critical roll and no flat bonus.
                    Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
         

                NpcView();



            }

            //玩家主炮暴击
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                // The extra hit comes 1 in 20 normally and 1 in 10 while the lock UI is on; it
                // deals half of Player_Atk, ignoring defence.
                int a = 100;
                if (!Player.Lock_Tag_UI_on)
                {
                    a = Random.Range(0, 20);//开锁0-19 概率5%  
                }
                if (Player.Lock_Tag_UI_on)
 
                {
                    a = Random.Range(0, 10);//解锁0-9 概率10%
                }
                
                if (a == 0)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);

                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }

            //debuff
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                Debuff_def_on = true;
                // Re-applying a debuff restarts its full duration; the same holds for the two
                // below.
                Debuff_def_timer = 0;

                NpcView();
            }
            if (other.CompareTag("Player_debuff_auto"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "零件损坏", transform.position, 0);
                Debuff_auto_on = true;
                Debuff_auto_timer = 0;

                NpcView();
            }
            if (other.CompareTag("Player_debuff_move"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position, 0);
                Debuff_move_on = true;
                Debuff_move_timer = 0;

                NpcView();
            }

            //群怪治疗BUFF
            if (other.CompareTag("Npc_buff_spup"))
            {
                // The heal can push Hp above Hp_max until LateUpdate clamps it.
                Hp += Game.Npc_buff_spup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, transform.position, 0);

                NpcView();
            }


            //转变误触RD方向
            if (!Rot_temp_on && Rot_temp == 0)
            {
                // Setting Rot_temp_on first keeps the next block from flipping Rot_temp back in
                // the same call; any entry, whatever its tag, flips the side once until an exit
                // clears the flag.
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

    private void OnTriggerExit2D(Collider2D other)//退出
    {
        if (Num == 0)
        {
            if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                // Leaving contact cancels a pending reverse countdown and allows the next flip; a
                // reverse already running still finishes its second.
                RD_on = false;
                RD_on_timer = 0;
                Rot_temp_on = false;
            }
        }
        if (Num == 1)
        {
            if (other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                // On a detector, this resets the detector's own dwell timer, so 0.3 seconds must
                // build up again.
                on_timer = 0;
            }
        }
    }

    private void OnTriggerStay2D(Collider2D other)//逗留
    {
        if (Num == 1)
        {
            if (other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                // Dwell time adds up over stay callbacks; at 0.3 seconds the body's alert is
                // raised and counting restarts.
                if ((on_timer += Time.deltaTime) >= 0.3)
                {
                    on_timer = 0;
                    All.GetComponent<Npc_AlarmRobot>().on = true;
                }
            }

        }
    }


    void OnMouseDown()
    {
        if (!UI_fire.UI_open)//没打开任何UI
        {
            // In lock mode, clicking a live body records its name as Game's locked target.
            if (Num == 0 && Player.Lock_Tag_UI_on && !Dead)
            {
                Game.TagLock_NpcName = gameObject.name;

            }

        }

    }






    
}
