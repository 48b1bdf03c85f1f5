/*
 * Drives a single boss enemy. It idles at its spawn point and wakes when the player comes within
 * two units or hits it. Once awake it chases or wanders, fires timed skill volleys, takes damage
 * from player and Apc hit triggers, and pays out rewards on death. LateUpdate does the per-frame
 * bookkeeping (distances, sight and leash latches, the HP-based power tier, debuff timers and the
 * death sequence), and FixedUpdate reads those results to move, turn and cast skills. Trigger
 * callbacks feed back in by lowering Hp, starting debuffs and setting BeHit_InOut. Much of the
 * coordination runs through static fields on Game, UI_fire, UI_NpcSay and MainCamera.
 */
using UnityEngine;

public class Npc_Boss_Mouse : MonoBehaviour
{

    /// <summary>
    /// Starts at 1 so the first out-of-view frame refreshes both distances at once instead of
    /// waiting a second.
    /// </summary>
    private float timer = 1;//获取玩家的位置的时间设置
    private Vector3 Start_v3;//设（变异老鼠）起始点的位置坐标
    private Vector3 Start_Rotv3;//起始时旋转角度
    private float RotV3_z_temp;//起始时旋转角度z临时
    /// <summary>
    /// Distance from Start_v3 compared against the leash toStart_V3_max, which LateUpdate copies
    /// from Game.Boss_toStartMax.
    /// </summary>
    private float toStart_V3;//计算出距离起始点的距离
    private float toStart_V3_max;//设追到离起始点多远就停止，巡逻
    private bool Seeing;//巡逻中在起始点附近，后来看到了Player要追他发射子弹
    private float Seeing_timer;//保持3秒追Player的时间设置
    /// <summary>
    /// Works as a three-second latch: while true, the checks that switch Seeing on or off are
    /// skipped. LateUpdate clears it after three seconds, so the sight decision is re-made at most
    /// every three seconds.
    /// </summary>
    private bool Seeing_on;//只执行一次看到target的条件判断开关
    /// <summary>
    /// Radius in world units within which the player is spotted; Start sets it to 2.
    /// </summary>
    private int See_Num;//设时行走范围
    private float toPlayer_V3;//计算出此Apc与Player的距离
    private float Tank_rot_z;//最终的Tank角度
    private float Tank_rot_z_temp;//临时的Tank角度
    private int Rot_temp;//旋转方向临时数
    private float Speed;//a速度
    /// <summary>
    /// Firing and BeHitting each block the contact shot in OnTriggerStay2D for 0.2 seconds after
    /// being set; LateUpdate counts them down.
    /// </summary>
    private bool Firing;//攻击的判断开关
    private float Firing_timer;//攻击器
    public GameObject Hit_obj;//设npc打出的子弹物体
    public GameObject Hitdian;//设npc打出的子弹在场景中位置点

    private string Name;//这辆坦克的名字
    private int Hp;//生命值
    private int Hp_max;//设生命值上限
    private int Def_all_value;//设装甲防御最大值，防御上限是 x/(x+160)
    private int Def_all_temp;//装甲防御临时值
    private float Def_all;//最高防御是设定的装甲防御值
    public GameObject Effect_dead;//死亡特效
    private bool BeHitting;//被击中的判断开关
    private float BeHitting_timer;//被击中0.2秒的计时器
    public Animator Npc_an;//受击后短暂停Animator.锁定"Anim_paly0.2s"布尔改成zero,0.2秒后再解锁。
    private int Behit_crit;//被击中产生的暴击
    private int Behit_atk;//实际造成的伤害
    /// <summary>
    /// Set by any player or Apc hit. It forces the in-view branch and lets the boss engage beyond
    /// See_Num until its five-second timer runs out.
    /// </summary>
    private bool BeHit_InOut;//开启察觉Player的条件判断开关
    private float BeHit_InOut_timer;//保持5秒追Player的时间设置
    private int Debuff_temp;//debuff临时节点
    private bool Debuff_def_on;//开启减防debuff判断开关
    private float Debuff_def_timer;//debuff减防时间计时器 
    private bool Debuff_dizzy_on;//开启昏眩debuff判断开关
    private float Debuff_dizzy_timer;//debuff昏眩时间计时器 
    private bool Out_on;//脱战只执行一次判断开关
    private bool Dead;//死了的判断开关
    private float Dead_timer;//设死后原地装死浪费时间的计时器
    private int Exp;//设击杀获得的经验值
    private int Gold;//设击杀获得的金币
    /// <summary>
    /// Tier 1, 2 or 3, derived from Hp in LateUpdate; it multiplies armour and shortens the skill
    /// cooldowns.
    /// </summary>
    private float Boss_power;//Boss实力系数

    private bool NpcSay_on;

    private float Skill1_CD;//主动技能1冷却
    private bool Skill1_on;//主动技能1开启条件
    [HideInInspector]
    public GameObject[] Skill1_csys;//ai子弹释放位置
    private int Skill1_temp;//ai技能临时号
    public GameObject Skill1_box;//技能框
    public GameObject Skill1_bullet;//主动技能1方向子弹
    public GameObject Skill1_effect;//主动技能1特效
    private float Skill1_bullet_cd1;//发射子弹cd
    private float Skill1_bullet_cd2;//发射子弹cd
    private float Skill1_bullet_timer;//发射子弹技能开启计时器

    private float Skill2_CD;//主动技能2冷却
    private bool Skill2_on;//主动技能2开启条件
    [HideInInspector]
    public GameObject[] Skill2_csys;//ai子弹释放位置
    [HideInInspector]
    public GameObject Skill2_bullet;//主动技能2方向子弹
    private float Skill2_bullet_cd1;//发射子弹cd
    private float Skill2_bullet_timer;//发射子弹技能开启计时器

    private bool Skill3_on;//技能3开启判断开关
    [HideInInspector]
    public GameObject Skill3_Sewer2F_hitBOx;//技能
    private float Skill3_bullet_cd1;//发射子弹cd
    private float Skill3_bullet_timer;//发射子弹技能开启计时器

    /// <summary>
    /// A value of 0 makes the boss chase a target and allows its contact shot; 1 or 2 makes it
    /// wander near its start point. It is rerolled whenever Skill1 or Skill2 ends.
    /// </summary>
    private int Skill0_temp;//技能0临时节点
    private float timer_run;//随机跑动计时器
    private Vector3 run_on_tag;//走动用的位置坐标
    private int MyTag_npc_ID;//别npc用的我ID
    /// <summary>
    /// 0 chases the player; 1 to 3 chase the position stored in Game.Apc1_V3 to Game.Apc3_V3.
    /// </summary>
    private int Tag_Apc_ID;//别Apc追的ID
    private Vector3 Tag_V3;//别追的位置坐标
    /// <summary>
    /// Starting and resetting this at a random 0 to 9 makes each target switch come after 11 to 20
    /// seconds rather than exactly 20.
    /// </summary>
    private float Tag_Apc_ID_ReTurn_Timer;//20秒内执行减攻击次数任务计时器

    /// <summary>
    /// While true, FixedUpdate does not move the boss and OnTriggerEnter2D ignores every hit,
    /// debuff and heal.
    /// </summary>
    private bool SeeOut = true;//视野外时的判断开关

    void Start()
    {
        Name = "变异老鼠";

        Hp_max = 12000;//设生命值上限
        Hp = Hp_max;//设生命值 
        Def_all_value = 1250;//设装甲防御最大值，防御上限是 x/(x+160)
        // Def_all_temp is still 0 here; LateUpdate recomputes Def_all every frame once
        // Def_all_temp holds the tiered armour value.
        Def_all = (float)(Def_all_temp) / (float)(Game.Game_Def + Def_all_temp);//防御实际值是选择的装甲防御数值/(测试防御值+选择的装甲防御数值)
        Exp = 12000;//设击杀获得的经验值
        Gold = 2500;//设击杀获得的金币

        // The body is dynamic while alive; the death branch switches it back to kinematic.
        GetComponent<Rigidbody2D>().isKinematic = false;
        See_Num = 2;//设时行走范围
        Start_v3 = transform.position;//获取（变异老鼠）起始点的位置坐标
        RotV3_z_temp = Random.Range(-100, 100);//起始时旋转角度z临时
        // RotV3_z_temp/100 lies between -1 and 0.99 and is written straight into the quaternion's
        // z component, not used as an angle. The same value is reapplied whenever the boss is
        // reset to Start_v3.
        Start_Rotv3 = new Vector3(this.transform.rotation.x, this.transform.rotation.y, RotV3_z_temp / 100);//起始时旋转角度
        transform.rotation = new Quaternion(this.transform.rotation.x, this.transform.rotation.y, Start_Rotv3.z, transform.rotation.w);//执行
        SeeOut = true;//视野外的判断开关
        Seeing = false;//巡逻中在起始点附近，后来看到了Player要追他发射子弹
        Seeing_on = false;//只执行一次看到target的条件判断开关
        Firing = false;//攻击的判断开关
        BeHit_InOut = false;//开启察觉Player的条件判断开关
        Out_on = false;//只执行一次
        Dead = false;//尸体判断
        NpcSay_on = false;//Boss表白的次数
        Skill1_on = false;//主动技能1开启条件
        Skill1_box.gameObject.SetActive(false);//技能框关闭
        Skill2_on = false;//主动技能2开启条件
        Skill3_on = false;//主动技能3开启条件
        // Random.Range with int bounds excludes the upper bound, so this yields 0, 1 or 2: a
        // one-in-three chance of chase mode.
        Skill0_temp = Random.Range(0, 3);//技能0临时节点

        // The shared counter gives each NPC a distinct "Npc_N" name. That name is what
        // Game.Near_NpcName, Game.TagLock_NpcName and the Skill1 bullets' TagID_Name refer to.
        Game.Tag_npc_ID++;//给每个npc编号
        MyTag_npc_ID = Game.Tag_npc_ID;//给每个npc编号
        gameObject.name = "Npc_" + MyTag_npc_ID;//赋物体名字

        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);//20秒内执行减攻击次数任务计时器，一开始10秒内乱
    }
    /// <summary>
    /// Pushes the name, Hp and the armour-break and dizzy flags to the shared NPC status panel; it
    /// is called after each change to health or debuffs.
    /// </summary>
    void NpcView()//显示Boss的血条
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);//显示UI
    }
    /// <summary>
    /// Bookkeeping for distances, sight state, power tier, hit and fire cooldowns, debuff timers
    /// and the death sequence, all frozen while UI_fire.UI_open is true.
    /// </summary>
    void LateUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            // A positive respawn timer means the boss was recently killed, so any living instance
            // is removed; the wreck of this kill stays for its delayed Destroy.
            if (Game.Boss_Mouse_Timer > 0 && Dead == false)//不在开岛
            {
                Destroy(gameObject);//删除物体
            }
            // Everything in this block stops once Dead is set, so a corpse keeps its last tier,
            // debuff flags and distances.
            if (Dead == false)
            {
                //视野里办事 
                if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false)//视野外的判断开关
                {
                    // toPlayer_V3 starts at 0, so unless Game.SeeOut is negative the first frame
                    // takes the in-view branch below, which measures the real distance. Out of
                    // view, distances refresh only once per second.
                    SeeOut = true;//视野外的判断开关
                    if ((timer = timer + Time.deltaTime) >= 1)//执行一次取得一次位置
                    {
                        timer = 0;//时间清空重新计时
                        toStart_V3_max = Game.Boss_toStartMax;
                        // A 2D Euclidean distance that ignores z: a dx of 3 and a dy of 4 give 5.
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));//计算出此Apc与Player的距离
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - this.transform.position.x) * (Start_v3.x - this.transform.position.x) + (Start_v3.y - this.transform.position.y) * (Start_v3.y - this.transform.position.y));//计算出距离起始点的距离
                    }
                }

                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true)//视野里的判断开关
                {
                    SeeOut = false;//视野外的判断开关
                    toStart_V3_max = Game.Boss_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));//计算出此Apc与Player的距离
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - this.transform.position.x) * (Start_v3.x - this.transform.position.x) + (Start_v3.y - this.transform.position.y) * (Start_v3.y - this.transform.position.y));//计算出距离起始点的距离
                    // Game.Near_* holds the NPC nearest the player. The boss claims that slot when
                    // it is at least as close as the recorded distance, and keeps refreshing the
                    // distance and position while it holds it.
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name)//npc距离的判断
                    {
                        Game.Near_NpcName = gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name)//npc距离的判断
                    {
                        Game.ReTurnNpcV3(gameObject.name);
                    }
                    Speed = 1.3f;//Npc的速度（不能超过Player的速度）


                    // Spotting needs Seeing_on false and the boss inside its leash, plus either
                    // the player within See_Num or a recent hit. It then starts the three-second
                    // latch.
                    if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false) || (BeHit_InOut && toStart_V3 < toStart_V3_max && Seeing_on == false))//Player到（变异老鼠）的位置与起始点与半径区域{x=30,y=10}的位置关系
                    {
                        Seeing = true;//巡逻中在起始点附近，后来看到了target要打他
                        Seeing_on = true;//只执行一次看到target的条件判断开关
                    }
                    // Losing the player needs both the player beyond See_Num and the boss beyond
                    // its leash, or the player dead, and is blocked by a recent hit. It also arms
                    // the latch, so Seeing stays false for at least three seconds.
                    if ((toPlayer_V3 > See_Num && toStart_V3 > toStart_V3_max) || Game.Dead)//Player到（变异老鼠）的位置与起始点与半径区域{x=30,y=10}的位置关系
                    {
                        if (Seeing_on == false && BeHit_InOut == false)//只执行一次看到target的条件判断开关
                        {
                            Seeing = false;//看不到时恢复只执行一次看到target的条件判断开关
                            Seeing_on = true;//只执行一次看到target的条件判断开关

                        }

                    }

                    if (BeHit_InOut == true)
                    {
                        // Further hits do not reset this timer, so BeHit_InOut ends five seconds
                        // after it was first set; the next hit then starts a fresh five seconds.
                        if ((BeHit_InOut_timer = BeHit_InOut_timer + Time.deltaTime) >= 5)
                        {
                            BeHit_InOut_timer = 0;//设追击时间计时器
                            BeHit_InOut = false;//开启察觉/=Player的条件判断开关
                        }
                    }
                    // While the player is in town, the boss is pinned to its start point and start
                    // rotation every frame.
                    if (Game.InTown)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);//执行
                    }
                    if (Seeing_on)//看到目标后计时3秒就算丢失目标
                    {
                        if ((Seeing_timer = Seeing_timer + Time.deltaTime) >= 3)
                        {
                            Seeing_on = false;//只执行一次看到target的条件判断开关
                            Seeing_timer = 0;//时间清空重新计时
                        }
                    }

                }

                //开始检测实力系数
                Hp = Mathf.Clamp(Hp, 0, Hp_max);//血量限制在0到上限
                // Def_all uses the previous frame's Def_all_temp, because Def_all_temp is only
                // updated further down. Example: with Def_all_temp 1250 and Game.Game_Def 1250,
                // 1250 / 2500 = 0.5, so hits lose half their attack.
                Def_all = (float)(Def_all_temp) / (float)(Game.Game_Def + Def_all_temp);//防御实际值是选择的装甲防御数值/(测试防御值+选择的装甲防御数值)
                // Integer division gives thresholds of 6000 and 4000 for Hp_max 12000. Hp of 6000
                // and up is tier 1, 4000 to 5999 is tier 2, and below 4000 is tier 3.
                if (Hp >= Hp_max / 2)
                {
                    Boss_power = 1;
                }
                if (Hp < Hp_max / 2 && Hp >= Hp_max / 3)
                {
                    Boss_power = 2;
                }
                if (Hp < Hp_max / 3)
                {
                    Boss_power = 3;
                }
                //结束检测实力系数
                if (BeHitting)
                {
                    if ((BeHitting_timer = BeHitting_timer + Time.deltaTime) >= 0.2)
                    {
                        BeHitting_timer = 0;
                        BeHitting = false;
                    }
                }
                if (Firing)
                {
                    if ((Firing_timer = Firing_timer + Time.deltaTime) >= 0.2)
                    {
                        Firing_timer = 0;
                        Firing = false;
                    }
                }

                //开始检测debuff
                if (Debuff_def_on)
                {
                    // Def_all_value / 2 is integer division, so armour-break gives 625 × tier
                    // (625, 1250, 1875) instead of 1250 × tier (1250, 2500, 3750).
                    Def_all_temp = (int)(Def_all_value / 2 * Boss_power);
                    // A new proc in OnTriggerEnter2D resets this timer, so armour-break lasts five
                    // seconds from the latest proc.
                    if ((Debuff_def_timer = Debuff_def_timer + Time.deltaTime) >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (Debuff_def_on == false)
                {
                    Def_all_temp = (int)(Def_all_value * Boss_power);
                }
                if (Debuff_dizzy_on)
                {
                    // Dizzy replays the "Dead" animation every frame for five seconds. FixedUpdate
                    // and OnTriggerStay2D skip movement, skills and the contact shot while it is
                    // on.
                    Npc_an.Play("Dead");
                    if ((Debuff_dizzy_timer = Debuff_dizzy_timer + Time.deltaTime) >= 5)
                    {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                    }
                }
                //结束检测debuff
            }
            //尸体处理

            if (Hp <= 0 && Dead == false)
            {
                // Guarded by Dead == false and ending with Dead = true, so the death branch runs
                // once. The kinematic body stops physics from moving the corpse.
                GetComponent<Rigidbody2D>().isKinematic = true;
                Game.Boss_on = false;
                // A value above 0 makes the check at the top of LateUpdate remove any other living
                // instance.
                Game.Boss_Mouse_Timer = 3600f;
                UI_fire.Say_Defeat_on = true;
                Game.BulletTime_on = true;

                PlayerPrefs.SetInt("Boss_Mouse_Kill", 1);
                Game.Boss_Mouse_Kill = 1;//变异老鼠记录

                Game_Items.Get_Items("Items_fupaoNeed", 1, true);

                // A saved value of 1 for this task key is advanced to 2; other values are left
                // unchanged.
                if (PlayerPrefs.GetInt("FeederTask_00011_Save", 0) == 1)
                {
                    PlayerPrefs.SetInt("FeederTask_00011_Save", 2);
                }

                Game.ReTurnNpcV3(gameObject.name);//判断近战距离
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);//死亡特效
                ShakeCamera.Zhendong = true;
                Game.GetCold(Gold);//金币增加（整数）
                Game.SaveNpcDead("Boss_Mouse", true);
                Game.ExpUp(Exp);//经验到账（整数）
                gameObject.tag = "Scene";//设成background是为了避免子弹与坦克身体碰撞
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);

                //奖励表在这里
                int reward = Random.Range(0, 20);
                // reward runs 0 to 19, so Items_Goods drops with a 1 in 20 chance. Otherwise a
                // second roll of 0 to 9 gives one of four items on 0 to 3 (9.5% each overall) and
                // nothing on 4 to 9 (57% overall).
                if (reward == 0)
                {
                    Game_Items.Get_Items("Items_Goods", 1, false);
                }//物品栏打开描述才不会叠加显示
                else
                {
                    switch (Random.Range(0, 10))
                    {
                        case 0:
                            Game_Items.Get_Items("Items_Coin", 1, false);//物品栏打开描述才不会叠加显示
                            break;
                        case 1:
                            Game_Items.Get_Items("Items_hp4", 1, false);//物品栏打开描述才不会叠加显示
                            break;
                        case 2:
                            Game_Items.Get_Items("Items_Rag", 1, false);//物品栏打开描述才不会叠加显示
                            break;
                        case 3:
                            Game_Items.Get_Items("Items_StrongHair", 1, false);//物品栏打开描述才不会叠
                            break;
                    }
                }

                NpcView();//血量变化值赋值

                Dead = true;
                Npc_an.Play("Dead");
                // The object lingers for Game.Npc_DestroyTimer seconds before removal, while Dead
                // keeps all other logic off.
                Destroy(gameObject, Game.Npc_DestroyTimer);//删除克隆物体
            }
        }
    }
    /// <summary>
    /// Moves the boss and runs its skills. Inside FixedUpdate, Time.deltaTime returns the fixed
    /// timestep, so every timer here counts physics time.
    /// </summary>
    void FixedUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            //移动行为 
            if (Dead == false && UI_NpcSay.NpcSay_on == false && SeeOut == false && Debuff_dizzy_on == false)//视野外的判断开关
            {
                // Needs a living boss, no NPC dialogue open, the player in view and no dizzy. Idle
                // and far away, the boss snaps to its start pose and, once per fight, releases
                // Game.Boss_on and the nearest-NPC slot; Out_on stops that repeating until the
                // boss engages again.
                if (Seeing == false && toPlayer_V3 > 30)//Player到Boss的巡逻范围
                {
                    transform.position = Start_v3;
                    transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);//执行
                    if (Out_on == false)
                    {
                        Game.Boss_on = false;
                        Out_on = true;//只执行一次
                        Game.ReTurnNpcV3(gameObject.name);
                    }
                }
                // && binds tighter than ||, so this runs when (not seeing and player within 30) or
                // when the player is dead. With the player dead and over 30 away, both branches
                // run in the same step.
                if (Seeing == false && toPlayer_V3 <= 30 || Game.Dead)//Player到Boss的巡逻范围
                {
                    Skill1_box.gameObject.SetActive(false);//技能框关闭
                    if (Out_on == false)
                    {
                        Game.Boss_on = false;
                        Out_on = true;//只执行一次
                        Game.ReTurnNpcV3(gameObject.name);
                    }

                    // Together the four nested checks mean "within ±0.1 of the start point on both
                    // axes"; the following if is their exact complement.
                    if (transform.position.x <= Start_v3.x + 0.1)//Boss在起始点附近才停止
                    {
                        if (transform.position.y <= Start_v3.y + 0.1)//Boss在起始点附近才停止
                        {
                            if (transform.position.x >= Start_v3.x - 0.1)//Boss在起始点附近才停止
                            {
                                if (transform.position.y >= Start_v3.y - 0.1)//Boss在起始点附近才停止
                                {
                                    Npc_an.Play("Wait");//设成等待动作
                                }
                            }
                        }
                    }

                    if (transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1 || transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1)
                    {

                        // The atan of dy/dx gives the line's angle in degrees within -90..90.
                        // Adding or subtracting 90 by side turns it into a z rotation whose local
                        // up axis faces the target, which Translate(Vector3.up) follows. Example:
                        // with the start directly right of the boss, atan(0) = 0 and dx < 0, so
                        // -90°, facing +x.
                        Tank_rot_z_temp = (180f / 3.1415926f) * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));//计算旋转角度
                        if (transform.position.x - Start_v3.x < 0)//计算旋转角度
                        {
                            Tank_rot_z_temp = Tank_rot_z_temp - 90;//计算旋转角度
                        }
                        else
                        {
                            Tank_rot_z_temp = Tank_rot_z_temp + 90;//计算旋转角度
                        }
                        Tank_rot_z = Tank_rot_z_temp;//计算旋转角度


                        // Turns at most 300 degrees per second while walking home, against 1000 in
                        // combat movement.
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));//车去目标地的旋转

                        transform.Translate(Vector3.up * Time.deltaTime * Speed);//向目标前进
                        Npc_an.Play("Run");//设成走动作
                    }
                }
                // While engaged, Out_on is re-armed and Game.Boss_on is held true every step.
                if (Seeing && Game.Dead == false)
                {
                    Out_on = false;//下次脱战可以发动一次
                    // Opens dialogue 16 and points the main camera at the boss only on this
                    // instance's first engagement, since NpcSay_on is never cleared.
                    if (NpcSay_on == false)
                    {
                        NpcSay_on = true;
                        UI_NpcSay.NpcSay_on = true;
                        UI_NpcSay.NpcSay_Num = 16;
                        MainCamera.Look_tag_on = true;
                        MainCamera.Look_tag_timer = 0f;
                        MainCamera.Tag_v3 = this.transform.position;
                    }
                    Game.Boss_on = true;
                    //技能1
                    if (Skill1_on == true)
                    {
                        // Skill1 lasts eight seconds. Every 0.5 s a bullet spawns from a random
                        // Skill1_csys point and an effect spawns on the boss. While Skill1_on is
                        // true, the boss ignores player and Apc hits, debuffs and its own contact
                        // shot.
                        Skill1_box.gameObject.SetActive(true);//技能框开启
                        Npc_an.Play("Skill");//设成发射动作
                        if ((Skill1_bullet_cd1 = Skill1_bullet_cd1 + Time.deltaTime) >= 0.5)//计时器
                        {
                            Skill1_bullet_cd1 = 0;
                            // The int range excludes the upper bound, so this always indexes
                            // inside Skill1_csys, which must hold at least one point.
                            Skill1_temp = Random.Range(0, Skill1_csys.Length);//计时器

                            // The boss name is written onto the prefab's Bullet_Track just before
                            // each clone is made.
                            Skill1_bullet.GetComponent<Bullet_Track>().TagID_Name = "Npc_" + MyTag_npc_ID;

                            Instantiate(Skill1_bullet, Skill1_csys[Skill1_temp].transform.position, transform.rotation);//发射子弹1
                        }
                        if ((Skill1_bullet_cd2 = Skill1_bullet_cd2 + Time.deltaTime) >= 0.5)//计时器
                        {
                            Skill1_bullet_cd2 = 0;
                            Instantiate(Skill1_effect, transform.position, transform.rotation);//发射子弹特效
                        }
                        if ((Skill1_bullet_timer = Skill1_bullet_timer + Time.deltaTime) >= 8)
                        {
                            Skill1_bullet_timer = 0;//计时器
                            Skill1_on = false;//主动技能1关闭
                            Skill1_box.gameObject.SetActive(false);//技能框关闭
                            Npc_an.Play("Wait");//设成等待动作

                            Skill0_temp = Random.Range(0, 3);//技能0临时节点
                        }
                    }
                    //技能2
                    if (Skill2_on == true)
                    {
                        // Skill2 charges for three seconds, spawning the Skill1 effect every 0.3
                        // s. It then fires Skill2_bullet from each of Skill2_csys[0] to [8] with
                        // that point's rotation, so the array needs at least nine points.
                        Npc_an.Play("Skill");//设成发射动作
                        if ((Skill2_bullet_cd1 = Skill2_bullet_cd1 + Time.deltaTime) >= 0.3)//计时器
                        {
                            Skill2_bullet_cd1 = 0;
                            Instantiate(Skill1_effect, transform.position, transform.rotation);//发射子弹特效
                        }
                        if ((Skill2_bullet_timer = Skill2_bullet_timer + Time.deltaTime) >= 3)
                        {

                            ShakeCamera.Zhendong = true;
                            Instantiate(Skill2_bullet, Skill2_csys[0].transform.position, Skill2_csys[0].transform.rotation);//发射子弹1
                            Instantiate(Skill2_bullet, Skill2_csys[1].transform.position, Skill2_csys[1].transform.rotation);//发射子弹1
                            Instantiate(Skill2_bullet, Skill2_csys[2].transform.position, Skill2_csys[2].transform.rotation);//发射子弹1
                            Instantiate(Skill2_bullet, Skill2_csys[3].transform.position, Skill2_csys[3].transform.rotation);//发射子弹1
                            Instantiate(Skill2_bullet, Skill2_csys[4].transform.position, Skill2_csys[4].transform.rotation);//发射子弹1
                            Instantiate(Skill2_bullet, Skill2_csys[5].transform.position, Skill2_csys[5].transform.rotation);//发射子弹1
                            Instantiate(Skill2_bullet, Skill2_csys[6].transform.position, Skill2_csys[6].transform.rotation);//发射子弹1
                            Instantiate(Skill2_bullet, Skill2_csys[7].transform.position, Skill2_csys[7].transform.rotation);//发射子弹1
                            Instantiate(Skill2_bullet, Skill2_csys[8].transform.position, Skill2_csys[8].transform.rotation);//发射子弹1

                            // The volley ends Skill2, rerolls the movement mode and switches
                            // Skill3 on in the same step.
                            Skill2_bullet_timer = 0;//计时器
                            Skill2_on = false;//主动技能2关闭
                            Npc_an.Play("Wait");//设成等待动作


                            Skill0_temp = Random.Range(0, 3);//技能0临时节点
                            //追加主动技能3
                            Skill3_on = true;
                        }
                    }
                    //技能3
                    if (Skill3_on == true)
                    {
                        // For three seconds, Skill3 clones Skill3_Sewer2F_hitBOx at that object's
                        // own position and rotation every 0.2 s, about 15 copies per use. Unlike
                        // Skill1, it does not stop hits or basic movement.
                        if ((Skill3_bullet_cd1 = Skill3_bullet_cd1 + Time.deltaTime) >= 0.2)//计时器
                        {
                            Skill3_bullet_cd1 = 0;
                            Instantiate(Skill3_Sewer2F_hitBOx, Skill3_Sewer2F_hitBOx.transform.position, Skill3_Sewer2F_hitBOx.transform.rotation);//发射子弹特效
                        }
                        if ((Skill3_bullet_timer = Skill3_bullet_timer + Time.deltaTime) >= 3)
                        {

                            Skill3_bullet_timer = 0;//计时器
                            Skill3_on = false;//主动技能3关闭
                        }
                    }
                    //cd计时
                    if (Skill1_on == false && Skill2_on == false)
                    {
                        // Both cooldowns advance only while neither skill runs. Boss_power is a
                        // float, so the thresholds are 25, 17.5 or 15 s for Skill1 and 30, 20 or
                        // about 16.7 s for Skill2 at tiers 1 to 3. Both skills can become ready in
                        // the same step.
                        if ((Skill1_CD = Skill1_CD + Time.deltaTime) >= 15 / Boss_power + 10)
                        {
                            Skill1_CD = 0;
                            Skill1_on = true;
                        }
                        if ((Skill2_CD = Skill2_CD + Time.deltaTime) >= 20 / Boss_power + 10)
                        {
                            Skill2_CD = 0;
                            Skill2_on = true;
                        }
                    }

                    // Basic movement runs only when neither Skill1 nor Skill2 is active.
                    if (Skill1_on == false && Skill2_on == false)
                    {
                        switch (Skill0_temp)
                        {
                            case 0:
                                // When the chosen Apc's position equals Game.Null_V3, the ID moves
                                // on (1→2→3→0, where 0 is the player) one step per physics tick,
                                // keeping the previous Tag_V3 in the meantime.
                                if (Tag_Apc_ID == 1)
                                {
                                    if (Game.Apc1_V3 != Game.Null_V3)
                                    {
                                        Tag_V3 = Game.Apc1_V3;
                                    }
                                    if (Game.Apc1_V3 == Game.Null_V3)
                                    {
                                        Tag_Apc_ID = 2;
                                    }
                                }
                                else if (Tag_Apc_ID == 2)
                                {
                                    if (Game.Apc2_V3 != Game.Null_V3)
                                    {
                                        Tag_V3 = Game.Apc2_V3;
                                    }
                                    if (Game.Apc2_V3 == Game.Null_V3)
                                    {
                                        Tag_Apc_ID = 3;
                                    }
                                }
                                else if (Tag_Apc_ID == 3)
                                {
                                    if (Game.Apc3_V3 != Game.Null_V3)
                                    {
                                        Tag_V3 = Game.Apc3_V3;
                                    }
                                    if (Game.Apc3_V3 == Game.Null_V3)
                                    {
                                        Tag_Apc_ID = 0;
                                    }

                                }
                                else
                                {
                                    Tag_V3 = Game.Player_V3;
                                }
                                // Every 11 to 20 seconds a new target ID from 0 to 3 is drawn,
                                // each equally likely.
                                if ((Tag_Apc_ID_ReTurn_Timer = Tag_Apc_ID_ReTurn_Timer + Time.deltaTime) >= 20)
                                {
                                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                                    Tag_Apc_ID = Random.Range(0, 4);
                                }


                                // Same angle formula as the homing branch, measured from the boss
                                // to Tag_V3.
                                Tank_rot_z = (180f / 3.1415926f) * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));//计算旋转角度
                                if (transform.position.x - Tag_V3.x < 0)//计算旋转角度
                                {
                                    Tank_rot_z = Tank_rot_z - 90;//计算旋转角度
                                }
                                else
                                {
                                    Tank_rot_z = Tank_rot_z + 90;//计算旋转角度
                                }

                                transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 1000 * Time.deltaTime));//车去目标地的旋转
                                // For 0.2 s after a contact shot the boss keeps turning toward its
                                // target but does not advance.
                                if (Firing == false)
                                {
                                    Npc_an.Play("Run");//设成走动作
                                    transform.Translate(Vector3.up * Time.deltaTime * Speed);//向目标前进
                                }

                                break;
                            default:
                                // Wander mode walks to run_on_tag at Speed + 1 (2.3) and plays
                                // Wait once within ±0.1 of it on both axes.
                                if (transform.position.x <= run_on_tag.x + 0.1)//Boss在目标点附近才停止
                                {
                                    if (transform.position.y <= run_on_tag.y + 0.1)//Boss在目标点附近才停止
                                    {
                                        if (transform.position.x >= run_on_tag.x - 0.1)//Boss在目标点附近才停止
                                        {
                                            if (transform.position.y >= run_on_tag.y - 0.1)//Boss在目标点附近才停止
                                            {
                                                Npc_an.Play("Wait");//设成等待动作
                                            }
                                        }
                                    }
                                }

                                if (transform.position.x > run_on_tag.x + 0.1 || transform.position.y > run_on_tag.y + 0.1 || transform.position.x < run_on_tag.x - 0.1 || transform.position.y < run_on_tag.y - 0.1)
                                {

                                    Tank_rot_z = (180f / 3.1415926f) * Mathf.Atan((transform.position.y - run_on_tag.y) / (transform.position.x - run_on_tag.x));//计算旋转角度
                                    if (transform.position.x - run_on_tag.x < 0)//计算旋转角度
                                    {
                                        Tank_rot_z = Tank_rot_z - 90;//计算旋转角度
                                    }
                                    else
                                    {
                                        Tank_rot_z = Tank_rot_z + 90;//计算旋转角度
                                    }

                                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 1000 * Time.deltaTime));//车去目标地的旋转

                                    Npc_an.Play("Run");//设成走动作
                                    transform.Translate(Vector3.up * Time.deltaTime * (Speed + 1));//向目标前进
                                }
                                // Every five seconds run_on_tag is redrawn at integer offsets of
                                // -10 to 9 from Start_v3 on each axis; it stays (0,0,0) until the
                                // first draw.
                                if ((timer_run = timer_run + Time.deltaTime) >= 5)
                                {
                                    timer_run = 0;
                                    run_on_tag = new Vector3(Start_v3.x + Random.Range(-10, 10), Start_v3.y + Random.Range(-10, 10), Start_v3.z);
                                }
                                break;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Applies hits, debuffs and heals from trigger contacts, only while alive and in view. A
    /// "Scene" contact sets timer_run to 5, so the wander point is redrawn on the next physics
    /// step.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)//碰撞检测
    {
        if (Dead == false && SeeOut == false)//视野外的判断开关
        {
            if (other.CompareTag("Scene"))//判断碰撞到的物体tag是否是"Scene"
            {
                timer_run = 5;
            }
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                if (Skill1_on == false)
                {
                    BeHit_InOut = true;//开启察觉Player的条件判断开关
                    // The crit roll of 0 to 100 is compared with Game.Crit, and rolls at or below
                    // it deal 1.5×. Example: Player_Atk 100, Def_all 0.5 and Player_AtkDef 10 give
                    // int(50 + 10) = 60, or int(75 + 15) = 90 on a crit. The clamp keeps every hit
                    // at least 1.
                    Behit_crit = Random.Range(0, 101);//随机0到100
                    //装甲防御开始
                    if (Behit_crit > Game.Crit)
                    {
                        Behit_atk = Mathf.Clamp((int)((float)(Game.Player_Atk) * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                    }
                    if (Behit_crit <= Game.Crit)
                    {
                        Behit_atk = Mathf.Clamp((int)((float)(Game.Player_Atk) * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                    }
                    //装甲防御结束
                    BeHitting = true;//被击中的判断开关
                    NpcView();//显示Boss的血条
                }
            }
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                if (Skill1_on == false)
                {
                    // Apc hits use only Apc_Atk scaled by armour, with no crit and no flat bonus.
                    // Example: Apc_Atk 80 with Def_all 0.5 gives 40.
                    BeHit_InOut = true;//开启察觉Player的条件判断开关
                    //装甲防御开始
                    Behit_atk = Mathf.Clamp((int)((float)(Game.Apc_Atk) * (float)(1 - Def_all)), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                    //装甲防御结束
                    BeHitting = true;//被击中的判断开关
                    NpcView();//显示Boss的血条
                }
            }
            // Main-gun hits also get an extra proc of half Player_Atk that ignores armour: 1 in 20
            // normally, 1 in 10 while Player.Lock_Tag_UI_on is true. It adds to the damage above.
            if (other.CompareTag("Player_Zhupao_Hit") && Skill1_on == false)
            {
                int baoji;
                if (Player.Lock_Tag_UI_on == false)
                {
                    baoji = Random.Range(0, 20);//随机0到20
                    if (baoji == 0)//判断随机值
                    {
                        Behit_atk = Mathf.Clamp((int)((float)(Game.Player_Atk) * 0.5f), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                        UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                    }
                }
                if (Player.Lock_Tag_UI_on == true)
                {
                    baoji = Random.Range(0, 10);//随机0到10
                    if (baoji == 0)//判断随机值
                    {
                        Behit_atk = Mathf.Clamp((int)((float)(Game.Player_Atk) * 0.5f), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                        UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                    }
                }
                NpcView();//显示Boss的血条
            }
            // Each debuff hit has a 1 in 5 chance; a proc restarts that debuff's five-second
            // timer.
            if (other.CompareTag("Player_debuff_def") && Skill1_on == false)
            {
                Debuff_temp = Random.Range(0, 5);
                if (Debuff_temp == 0)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                    Debuff_def_on = true;
                    Debuff_def_timer = 0;
                }

                NpcView();//显示Boss的血条
            }
            if (other.CompareTag("Player_debuff_dizzy") && Skill1_on == false)
            {
                Debuff_temp = Random.Range(0, 5);
                if (Debuff_temp == 0)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position, 0);
                    Debuff_dizzy_on = true;
                    Debuff_dizzy_timer = 0;
                }

                NpcView();//显示Boss的血条
            }
            //回复血量
            if (other.CompareTag("Npc_buff_hpup"))
            {
                // Healing is not blocked by Skill1 and can push Hp above Hp_max until LateUpdate
                // clamps it. Setting BeHitting also pauses the contact shot for 0.2 s.
                Hp = Hp + Game.Npc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);
                BeHitting = true;//被击中的判断开关
                NpcView();//显示Boss的血条
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)//碰撞检测
    {
        if (!other.CompareTag("Scene") && !other.CompareTag("Npc") && !other.CompareTag("Player") && other.CompareTag("Apc"))
        {
        }
    }

    /// <summary>
    /// Fires Hit_obj from Hitdian while touching the Player or an Apc, at most once per 0.2 s
    /// through Firing. It fires only in chase mode with no skill or dizzy active, and unlike
    /// OnTriggerEnter2D it does not check SeeOut.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)//碰撞检测
    {
        if (Dead == false)
        {
            if (other.CompareTag("Player"))//判断碰撞到的物体tag是否是"Player"
            {
                if (Firing == false && BeHitting == false && Game.Dead == false && Skill1_on == false && Skill2_on == false && Skill0_temp == 0 && Debuff_dizzy_on == false)//主动技能执行时不能放平A
                {
                    Firing = true;//攻击的判断开关
                    Instantiate(Hit_obj, Hitdian.transform.position, Hitdian.transform.rotation);//发射子弹
                }
            }
            if (other.CompareTag("Apc"))//判断碰撞到的物体tag是否是"Apc"
            {
                if (Firing == false && BeHitting == false && Game.Dead == false && Skill1_on == false && Skill2_on == false && Skill0_temp == 0 && Debuff_dizzy_on == false)//主动技能执行时不能放平A
                {
                    Firing = true;//攻击的判断开关
                    Instantiate(Hit_obj, Hitdian.transform.position, Hitdian.transform.rotation);//发射子弹
                }
            }
            // Time spent touching a "Scene" collider adds to timer_run, so a blocked boss picks
            // its next wander point sooner.
            if (other.CompareTag("Scene"))//判断碰撞到的物体tag是否是"Scene"
            {
                timer_run = timer_run + Time.deltaTime;
            }
        }
    }
    /// <summary>
    /// Clicking the living boss while the player's lock mode is on records its name in
    /// Game.TagLock_NpcName as the lock target.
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
