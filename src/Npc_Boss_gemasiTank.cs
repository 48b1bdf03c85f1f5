/*
 * Runs one boss tank enemy. LateUpdate measures distances, decides whether the boss has spotted
 * the player, scales its strength by remaining health, ticks debuff timers and handles death
 * rewards. FixedUpdate uses those results to steer the hull, aim the turret and fire three kinds
 * of shots. The trigger callbacks feed damage, debuffs, healing and obstacle contact back into the
 * shared fields. The SeeOut flag set in LateUpdate gates both FixedUpdate and damage intake.
 * Boss_power, recomputed every frame from health as 1, 1.8 or 2.6, ties health to speed, armor and
 * skill cooldowns.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Npc_Boss_gemasiTank : MonoBehaviour
{

    //  Npc基本数值 Start
    private string Name;//敌人名称
    private int Hp, Hp_max;//当前血量/最大血量
    /// <summary>
    /// Def_all_value is the fixed base armor; Def_all_temp is that value after Boss_power scaling
    /// and the armor-break halving, and it is what feeds the Def_all fraction.
    /// </summary>
    private int Def_all_value, Def_all_temp;
    /// <summary>
    /// Fraction of player damage absorbed, Def_all_temp / (Game.Game_Def + Def_all_temp); with
    /// Def_all_temp 1450 and a Game_Def of 1450 it would be 0.5, halving the defense-scaled part of
    /// each hit.
    /// </summary>
    private float Def_all;//总抗性
    //Npc基本数值
    //Npc战斗伤害数值
    public Animator Behit_di, Behit_top;
    private int Behit_crit;//战车所受攻击暴击判定
    private int Behit_atk; //战车所受攻击的伤害量
    /// <summary>
    /// Set by every damaging hit; while true the boss stays in near mode and can spot the player
    /// regardless of See_Num.
    /// </summary>
    private bool BeHit_InOut;//战车被攻击后的视野扩大
    private float BeHit_InOut_timer;//战车被攻击后的视野扩大计时器
    /// <summary>
    /// Shared roll for the three debuff tags; only a 0 out of 0..4 applies a debuff.
    /// </summary>
    private int Debuff_temp;
    private bool Debuff_move_on;//战车引擎被击中，无法移动
    private float Debuff_move_timer;
    private bool Debuff_auto_on;//战车零件被击中，无法旋转炮塔
    private float Debuff_auto_timer;
    private bool Debuff_def_on;//战车装甲破碎，抗性降低
    private float Debuff_def_timer;
    //Npc战斗伤害数值
    //  Npc基本数值 End
    //Npc尸体设置
    public GameObject Effect_dead;
    public GameObject Tank_di, Tank_top;
    public GameObject Tank_dead_di, Tank_dead_top;
    /// <summary>
    /// Once true, nearly all per-frame logic and trigger handling stop, and the death rewards
    /// cannot run a second time.
    /// </summary>
    private bool Dead;
    private float Dead_timer;
    private int Exp;
    private int Gold;
    /// <summary>
    /// Latches so the retreat bookkeeping (clearing Game.Boss_on and releasing the nearest-enemy
    /// record) runs once per disengagement; cleared again when the boss sees a target.
    /// </summary>
    private bool Out_on;

    //Npc尸体设置
    //Npc值获取
    private Vector3 Start_v3;//Npcspwan时的坐标数据
    /// <summary>
    /// Holds raw quaternion x and y components plus a random z component, not Euler angles; it is
    /// written back into a quaternion whenever the boss is sent home.
    /// </summary>
    private Vector3 Start_Rotv3;
    private float RotV3_z_temp;
    /// <summary>
    /// Current distance from the spawn point and the leash limit copied from Game.Boss_toStartMax;
    /// beyond the leash the boss will not start a new engagement.
    /// </summary>
    private float toStart_V3, toStart_V3_max;

    private bool Seeing;//初始化是否能看到玩家,若看到玩家则视野大距离远
    private float Seeing_timer;//看到玩家后的持续视野范围的计时器
    /// <summary>
    /// Acts as a 3-second lock: it is set each time Seeing is changed, and until the timer clears
    /// it Seeing cannot change again.
    /// </summary>
    private bool Seeing_on;//开关，用于限制看到玩家后的持续视野范围的计时器
    private int See_Num;//视野范围内的基础距离
    /// <summary>
    /// Raised by the distance bands in FixedUpdate and consumed by the first shot that uses it, so
    /// each raise allows at most one main-gun shot or skill trigger.
    /// </summary>
    private bool Firing;//射击开关

    public GameObject Paotai_rot;//炮塔，代码生成位置用
    private float toPlayer_V3, toTag_V3;
    private float Tank_rot_z, Tank_rot_z_temp;
    private float Paotai_rot_z;
    private float Speed;//移动速度
    /// <summary>
    /// True during a 1-second reverse phase that follows 1 to 2 seconds of continuous obstacle
    /// contact.
    /// </summary>
    private bool Speed_RD;//避免碰撞的机制，利用随机后退来达到持续移动效果，并转向 负值为后退，制动距离远
    public GameObject Effect_track;//履带移动时所留下的痕迹
    private float Track_timer;//履带痕迹计时器

    public Animator fire1_an;
    public GameObject Hitdian, Bullet;//代码生成战车炮弹位置
    private float Hit_cd;//炮弹之间的发射时间间隔
    /// <summary>
    /// 0 or 1, choosing which side the 30, 60 and 90 degree heading offsets go to; flipped once per
    /// contact in OnTriggerEnter2D.
    /// </summary>
    private int Rot_temp;
    /// <summary>
    /// Keeps Rot_temp from flipping more than once until an obstacle-tagged collider exits.
    /// </summary>
    private bool Rot_temp_on;//碰撞开关 随机发生碰撞时，后退转向
    private bool RD_on;
    /// <summary>
    /// RD_on_timer counts contact time toward RD_on_timer2 (1 or 2 seconds); RD_timer measures the
    /// reverse phase.
    /// </summary>
    private float RD_on_timer, RD_on_timer2, RD_timer;

    /// <summary>
    /// Sets fixed stats, records the spawn pose, randomizes the initial facing and timers, and
    /// gives this instance a unique GameObject name.
    /// </summary>
    private void Start()
    {
        Name = "戈麦斯战车";
        Hp_max = 26800;
        Hp = Hp_max;//生命值
        Def_all_value = 1450;//装甲抗性
        // Def_all_temp is still 0 here, so the working fraction comes from the per-frame recompute
        // in LateUpdate.
        Def_all = Def_all_temp / (float)(Game.Game_Def + Def_all_temp);//装甲抗性公式
        Exp = 30000;
        Gold = 1500;
        See_Num = 16;//视野距离

        Start_v3 = transform.position;//Npcspwan时的坐标数据
        // Integer Random.Range excludes the upper bound, so this is -100..99 and the z component
        // below ranges from -1.00 to 0.99.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100);//-1<-100/100<0<100/100<1
        // The random value goes straight into the quaternion's z component, keeping the existing
        // w, to vary the spawn facing.
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        // Integer overload gives 1 or 2 seconds of contact before the first reverse.
        RD_on_timer2 = Random.Range(1, 3);

        Rot_temp = Random.Range(0, 2);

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

        NpcSay_on = false;
        skill2_on = false;

        // Incrementing the shared counter gives each NPC a distinct "Npc_N" name, which the
        // nearest-enemy and target-lock records compare as strings.
        Game.Tag_npc_ID = Game.Tag_npc_ID + 1;//用于自动标记目标Apc
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;

        // A random 0..9 second head start staggers the target re-roll in FixedUpdate across
        // instances.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }
    /// <summary>
    /// Pushes the name, current health and the three debuff flags to the on-screen state panel.
    /// </summary>
    private void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, Debuff_move_on, Debuff_auto_on, false);
    }

    /// <summary>
    /// Per-frame bookkeeping while the UI is closed; FixedUpdate depends on toPlayer_V3, toTag_V3,
    /// Seeing, SeeOut, Speed and Boss_power computed here.
    /// </summary>
    private void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            // The death branch sets Game.Boss_gemasiTank_Timer to 3600, so a boss instance that
            // runs while it is still positive removes itself at once.
            if (Game.Boss_gemasiTank_Timer > 0 && Dead == false)//如果BOSS计时未归零，自动摧毁
            {
                Destroy(gameObject);
            }
            //攻击
            if (!Dead)
            {
                // Far mode: while the player is beyond Game.SeeOut and no hit is active, distances
                // are refreshed only once per second; timer starts at 1, so the first far frame
                // refreshes immediately.
                if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false)
                {
                    SeeOut = true;
                    timer += Time.deltaTime;
                    //以下为计算npc与目标的距离，太频繁会导致卡顿，因此规定1秒对npc与目标距离计算1次
                    if (timer >= 1f)
                    {
                        timer = 0f;
                        toStart_V3_max = Game.Boss_toStartMax;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                    }
                }
                // Near mode refreshes every distance each frame and clears SeeOut, so movement,
                // firing and damage intake can run.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true)
                {
                    SeeOut = false;

                    toStart_V3_max = Game.Boss_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x) + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));

                    // Claims the shared nearest-enemy record when closer than the stored distance
                    // or already its owner, so the player's automatic targeting can fall on this
                    // boss.
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name)//比较距离最近的敌人，若玩家锁定关闭则自动攻击距离最近的敌人
                    {
                        Game.Near_NpcName = gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name)
                    {
                        Game.ReTurnNpcV3(gameObject.name);
                    }
                    //碰撞测试 Start

                    if (RD_on)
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
                    // Forward speed follows Boss_power: 1, 1.8 or 2.6 units per second.
                    if (!Speed_RD)
                    {
                        Speed = 1f * Boss_power;
                    }

                    // Reverses at half the forward speed for 1 second, e.g. -1.3 at Boss_power
                    // 2.6, then returns to forward motion.
                    if (Speed_RD)
                    {
                        Speed = -0.5f * Boss_power;
                        RD_timer += Time.deltaTime;
                        if (RD_timer >= 1)
                        {
                            RD_timer = 0;
                            Speed_RD = false;
                        }
                    }
                    //碰撞测试 End
                    if (toPlayer_V3 <= See_Num && (toStart_V3 < toStart_V3_max && Seeing_on == false) || (BeHit_InOut == true && (toStart_V3 < toStart_V3_max && Seeing_on == false)))
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // Gives up only when the player is beyond See_Num and the boss is beyond its
                    // leash, or when the player is dead; never during the lock or while a hit is
                    // active.
                    if ((toPlayer_V3 > See_Num && toStart_V3 > toStart_V3_max) || Game.Dead == true)
                    {
                        if (Seeing_on == false && BeHit_InOut == false)
                        {
                            Seeing = false;
                            Seeing_on = true;
                        }

                    }
                    // Later hits do not reset the timer, so the flag expires 5 seconds after it
                    // began counting, even under continuous fire.
                    if (BeHit_InOut == true)//如果受到攻击，视野扩大，并持续5秒，若超过，则自动回家
                    {
                        BeHit_InOut_timer += Time.deltaTime;
                        if (BeHit_InOut_timer >= 5f)
                        {
                            BeHit_InOut_timer = 0f;
                            BeHit_InOut = false;
                        }

                    }
                    // Entering a town teleports the boss to its spawn pose on every frame while
                    // this holds.
                    if (Game.InTown)//如果进入城镇，则自动回家
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);

                    }
                    // Releases the Seeing lock 3 seconds after it was taken.
                    if (Seeing_on == true)//回家过程重复初始化，看到玩家则停止回家。BeHit_InOut 受攻击时重新激活
                    {
                        Seeing_timer += Time.deltaTime;
                        if (Seeing_timer >= 3f)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0f;
                        }
                    }

                    // Restores the intact sprites and hides the wreck sprites on each near-mode
                    // frame; the death branch does the reverse.
                    Tank_di.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1);//activself不生效，用透明度替代
                    Tank_top.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1);
                    Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0,0);//activself不生效，用透明度替代
                    Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                }
                // Healing in OnTriggerEnter2D may exceed Hp_max; it is clipped back here.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                // Runs before Def_all_temp is updated below, so the fraction lags one frame behind
                // a Boss_power or debuff change.
                Def_all = Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
                //生命值 难度增加公式
                if (Hp >= Hp_max / 2)
                {
                    Boss_power = 1;
                }
                if (Hp < Hp_max / 2 && Hp >= Hp_max / 3)
                {
                    Boss_power = 1.8f;
                }
                if (Hp < Hp_max / 3)
                {
                    Boss_power = 2.6f;
                }

                //特殊效果debuff 降低对方的抗性 Start
                if (Debuff_def_on)//装甲破碎后，抗性减半，并延续5秒，之后重置值
                {
                    // 1450/2 is integer 725, so broken armor is 725, 1305 or 1885 depending on
                    // Boss_power, against 1450, 2610 or 3770 when intact.
                    Def_all_temp = (int)(Def_all_value / 2 * Boss_power);//减半处理后与boss难度相结合
                    Debuff_def_timer += Time.deltaTime;
                    if (Debuff_def_timer >= 5f)
                    {
                        Debuff_def_timer = 0f;
                        Debuff_def_on = false;
                    }
                }
                if (!Debuff_def_on)
                {
                    Def_all_temp = (int)(Def_all_value * Boss_power);
                }

                // In FixedUpdate this flag freezes only the turret rotation; the timer restarts
                // from 0 whenever a new debuff lands.
                if (Debuff_auto_on)//零件损坏后，无法攻击，延续3秒，之后重置值
                {
                    Debuff_auto_timer += Time.deltaTime;
                    if (Debuff_auto_timer >= 3f)
                    {
                        Debuff_auto_timer = 0f;
                        Debuff_auto_on = false;
                    }
                }

                // Blocks both hull rotation and translation in FixedUpdate for 5 seconds.
                if (Debuff_move_on)//引擎损坏后无法移动，延续5秒，之后重置值
                {
                    Debuff_move_timer += Time.deltaTime;
                    if (Debuff_move_timer >= 5f)
                    {
                        Debuff_move_timer = 0f;
                        Debuff_move_on = false;
                    }
                }
                //特殊效果debuff 降低对方的抗性 End
            }
            //死亡掉落设置 Start
            if (Hp <= 0 && !Dead)//死亡掉落 摧毁战车，显示战车残骸，爆炸效果，爆炸后摧毁战车残骸物体
            {
                Game.Boss_on = false;
                Game.Boss_gemasiTank_Timer = 3600;
                UI_fire.Say_Defeat_on = true;
                Game.BulletTime_on = true;
                // Persists the kill both in PlayerPrefs and in the static Game field.
                PlayerPrefs.SetInt("Boss_gemasiTank_Kill", 1);
                Game.Boss_gemasiTank_Kill = 1;

                Player_SE.GetWeapon(4, 2);

                PlayerPrefs.SetFloat("Boss_gemasiTank_KillTimerNow", Game.Boss_KillTimer);//最新击杀时间
                // Stores the new time as best when it is no slower than the stored best, or when
                // no best exists yet, because the default 0 is treated as unset.
                if (PlayerPrefs.GetFloat("Boss_gemasiTank_KillTimerBest", 0f) >= Game.Boss_KillTimer || PlayerPrefs.GetFloat("Boss_gemasiTank_KillTimerBest", 0f) == 0)
                {
                    PlayerPrefs.SetFloat("Boss_gemasiTank_KillTimerBest", Game.Boss_KillTimer);//最佳击杀时间
                }
                // Resets the shared kill clock after both times are stored.
                Game.Boss_KillTimer = 0;

                Tank_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_top.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                // Releases the nearest-enemy record so targeting moves on from the wreck.
                Game.ReTurnNpcV3(gameObject.name);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                Game.GetCold(Gold);
                Game.SaveNpcDead("Boss_gemasiTank", true);
                Game.ExpUp(Exp);
                gameObject.tag = "Scene";//摧毁后的残骸为scene，子弹碰到后自动消失
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                // Rolls 0..19: values 0 to 3 each give one item (1 in 20 each). The other 16
                // values roll 0..4 for an armored bag, where 0 to 2 each give a bag (16% each
                // overall) and 3 or 4 give nothing (32% overall).
                switch (Random.Range(0, 20))
                {
                    case 0:
                        {
                            Game_Items.Get_Items("Items_MemoryMetal", 1, false);
                            break;
                        }
                    case 1:
                        {
                            Game_Items.Get_Items("Items_Gasoline", 1, false);
                            break;
                        }
                    case 2:
                        {
                            Game_Items.Get_Items("Items_Scrap", 1, false);
                            break;
                        }
                    case 3:
                        {
                            Game_Items.Get_Items("Items_Goods", 1, false);
                            break;
                        }
                    default:
                        switch (Random.Range(0, 5))//掉落战车箱 Start
                            {
                            case 0:
                                {
                                    Game_Items.Get_Items("Items_Armoredbag3", 1, false);
                                    break;
                                }
                            case 1:
                                {
                                    Game_Items.Get_Items("Items_Armoredbag2", 1, false);
                                    break;
                                }
                            case 2:
                                {
                                    Game_Items.Get_Items("Items_Armoredbag1", 1, false);
                                    break;
                                }
                        }//掉落战车箱 End
                        break;
                }




                // Called before Dead is set, so the panel shows the final state with 0 health.
                NpcView();
                Dead = true;
                // The delay keeps the wreck sprites and the death effect visible before removal.
                Destroy(gameObject, Game.Npc_DestroyTimer);
            }
            //死亡掉落 End
        }




    }



    //以下为攻击机制  移动机制
    private void FixedUpdate()
    {
        // Movement and attacks run only when the UI and NPC dialogue are closed and the boss is
        // alive and in near mode. This boss's own first engagement sets UI_NpcSay.NpcSay_on, so it
        // stands still until that flag is cleared.
        if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on && SeeOut == false)
        {
            //回家设置 Start
            if (Seeing == false && toPlayer_V3 > 30)
            {
                // Snaps straight back to the spawn pose when not engaged and the player is more
                // than 30 units away.
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);

                if (!Out_on)
                {
                    Game.Boss_on = false;
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
            }
            //回家设置 End
            if (Seeing == false && toPlayer_V3 <= 30 || Game.Dead == true)
            {
                //返回开关 Start
                if (!Out_on)
                {
                    Game.Boss_on = false;
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
                //返回开关 End

                //回家设置 Start
                //只在回家的过程里持续运行 Seeing标识判定玩家是否存在 不存在返回原理的视野范围之内
                if (transform.position.x > Start_v3.x + 0.1f || transform.position.y > Start_v3.y + 0.1f || transform.position.x < Start_v3.x - 0.1f || transform.position.y < Start_v3.y - 0.1f)
                {
                    //战车角度 Start
                    Tank_rot_z_temp = (float)(180 / System.Math.PI) * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
                    // Converts the atan of the offset from spawn (-90 to 90 degrees) into a z
                    // rotation whose local up axis points at the spawn point. For example, spawn 5
                    // units straight to the right gives atan 0, minus 90, so z is -90 and up faces
                    // +x.
                    if (transform.position.x - Start_v3.x < 0)
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp - 90;
                    }
                    else
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp + 90;
                    }
                    // Normal driving heads straight home; during the reverse phase the heading is
                    // turned 30 degrees to the side chosen by Rot_temp, so each reverse also
                    // changes direction.
                    if (!Speed_RD)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                    }

                    if (Speed_RD)//随机后退，转向，保持持续移动
                    {
                        switch (Rot_temp)
                        {
                            case 0:
                                {
                                    Tank_rot_z = Tank_rot_z_temp + 30;
                                    break;
                                }
                            case 1:
                                {
                                    Tank_rot_z = Tank_rot_z_temp - 30;
                                    break;
                                }
                        }
                    }
                    //战车角度 End
                    if (Debuff_move_on == false)
                    {
                        // Turns at up to 100 degrees per second and moves along local up; a
                        // negative Speed backs up along the same axis.
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);

                        Track_timer += Time.deltaTime;
                        // Track marks appear more often at higher speed. Speed 1 gives 0.2 - 0.042
                        // = 0.158 s, Speed 2.6 gives about 0.091 s, and reversing at -0.5 gives
                        // 0.221 s.
                        if (Track_timer >= Mathf.Clamp(0.2f - 0.021f * (Speed / 0.5f), 0.01f, 3f))
                        {
                            Track_timer = 0;
                            Instantiate(Effect_track, transform.position, transform.rotation);//战车攻击时前进，移动时保持前进或后退的痕迹，并实现持续痕迹
                        }
                    }
                }
                //回家设置 End
            }


            //攻击设置 Start
            if (Seeing == true && !Game.Dead)
            {
                // Re-arms the retreat bookkeeping for the next disengagement.
                Out_on = false;//返回时取消返回
                //ID切换开关 增加攻击延续性
                switch (Tag_Apc_ID)
                {
                    // Tag_Apc_ID 1 to 3 picks an escort position. An empty slot (Game.Null_V3)
                    // advances to the next ID, and 3 falls through to 0, which targets the player.
                    // Tag_V3 keeps its previous value on the step the ID advances.
                    case 1:
                        {
                            if (Game.Apc1_V3 != Game.Null_V3)
                            {
                                Tag_V3 = Game.Apc1_V3;
                            }
                            if (Game.Apc1_V3 == Game.Null_V3)
                            {
                                Tag_Apc_ID = 2;
                            }
                            break;
                        }
                    case 2:
                        {
                            if (Game.Apc2_V3 != Game.Null_V3)
                            {
                                Tag_V3 = Game.Apc2_V3;
                            }
                            if (Game.Apc2_V3 == Game.Null_V3)
                            {
                                Tag_Apc_ID = 3;
                            }
                            break;
                        }
                    case 3:
                        {
                            if (Game.Apc3_V3 != Game.Null_V3)
                            {
                                Tag_V3 = Game.Apc3_V3;
                            }
                            if (Game.Apc3_V3 == Game.Null_V3)
                            {
                                Tag_Apc_ID = 0;
                            }
                            break;
                        }
                    default:
                        {
                            Tag_V3 = Game.Player_V3;
                        }
                        break;
                }
                Tag_Apc_ID_ReTurn_Timer += Time.deltaTime;
                // Every 11 to 20 seconds (the timer restarts at 0..9 and fires at 20), a new ID
                // 0..3 is rolled; 0 targets the player directly.
                if (Tag_Apc_ID_ReTurn_Timer >= 20)
                {
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0, 4);
                }
                // Runs only on this instance's first engagement, since NpcSay_on is never cleared
                // in this class; it triggers the dialogue and points the camera at the boss.
                if (!NpcSay_on)//NPC初次攻击保持视角聚焦5秒
                {
                    NpcSay_on = true;
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 3;
                    MainCamera.Look_tag_on = true;
                    MainCamera.Look_tag_timer = 0;
                    MainCamera.Tag_v3 = transform.position;
                }

                // Raised on every engaged step; the retreat branches clear it.
                Game.Boss_on = true;
                //战车角度 Start
                Tank_rot_z_temp = (float)(180 / System.Math.PI) * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                // Same angle conversion as the homing path, but toward Tag_V3.
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Tank_rot_z_temp = Tank_rot_z_temp - 90;
                }
                else
                {
                    Tank_rot_z_temp = Tank_rot_z_temp + 90;
                }
                if (!Speed_RD)
                {
                    // Integer See_Num/2 = 8 and See_Num/3 = 5. Beyond 8 units the tank drives
                    // straight at the target without firing; from 5 to 8 it angles 60 degrees off
                    // and fires; within 5 it turns 90 degrees to circle and fires.
                    if (toTag_V3 > See_Num / 2)//战车距离小于视野距离一半时，角度偏移进行攻击
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                    }
                    if (toTag_V3 <= See_Num / 2 && toTag_V3 > See_Num / 3)
                    {
                        switch (Rot_temp)
                        {
                            case 0:
                                {
                                    Tank_rot_z = Tank_rot_z_temp + 60;
                                    break;
                                }
                            case 1:
                                {
                                    Tank_rot_z = Tank_rot_z_temp - 60;
                                    break;
                                }
                        }
                        Firing = true;
                    }
                    if (toTag_V3 <= See_Num / 3)
                    {
                        switch (Rot_temp)
                        {
                            case 0:
                                {
                                    Tank_rot_z = Tank_rot_z_temp + 90;
                                    break;
                                }
                            case 1:
                                {
                                    Tank_rot_z = Tank_rot_z_temp - 90;
                                    break;
                                }
                        }
                        Firing = true;
                    }
                }
                // The reverse phase overrides the bands: the heading is offset 30 degrees and
                // firing is cancelled.
                if (Speed_RD)//战车角度切换成躲避
                {
                    switch (Rot_temp)
                    {
                        case 0:
                            {
                                Tank_rot_z = Tank_rot_z_temp + 30;
                                break;
                            }
                        case 1:
                            {
                                Tank_rot_z = Tank_rot_z_temp - 30;
                                break;
                            }
                    }
                    Firing = false;
                }



                if (Debuff_move_on == false)
                {
                    // Same 100 degrees per second turn and forward or backward translation as the
                    // homing path.
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);

                    Track_timer += Time.deltaTime;
                    if (Track_timer >= Mathf.Clamp(0.2f - 0.021f * (Speed / 0.5f), 0.01f, 3f))
                    {
                        Track_timer = 0;
                        Instantiate(Effect_track, transform.position, transform.rotation);//战车攻击时前进，移动时保持前进或后退的痕迹，并实现持续痕迹
                    }
                }

                //战车角度 End
                //炮塔角度 Start
                Paotai_rot_z = (float)(180 / System.Math.PI) * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));//求解角度，作用于战车炮塔观看玩家
                // The turret uses the same conversion and turns up to 120 degrees per second
                // toward Tag_V3, independently of the hull.
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Paotai_rot_z = Paotai_rot_z - 90;
                }
                else
                {
                    Paotai_rot_z = Paotai_rot_z + 90;
                }
                if (Debuff_auto_on == false)
                {
                    Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 120 * Time.deltaTime));
                }
                //炮塔角度 End
                //射击时间 Start
                Hit_cd += Time.deltaTime;
                // The main gun needs 0.2 s of cooldown and a raised Firing flag, and it consumes
                // the flag, so the skills below only see Firing on steps when the main gun was
                // still cooling down.
                if (Hit_cd >= 0.2 && Firing)
                {
                    Instantiate(Bullet, Hitdian.transform.position, Hitdian.transform.rotation);//普通攻击 发射子弹
                    fire1_an.Play("fire");
                    Hit_cd = 0;
                    Firing = false;
                }
                skill_timer += Time.deltaTime;
                // Cooldown is 10 / Boss_power: 10 s, about 5.6 s or about 3.8 s. The shell spawns
                // at the player's position rather than at Tag_V3.
                if (skill_timer >= 1 * 10 / Boss_power && Firing)//技能攻击，在玩家位置生成技能弹，难度越大，CD越短
                {
                    Instantiate(skill_Bullet, Game.Player_V3, skill_Bullet.transform.rotation);
                    skill_timer = 0;
                    Firing = false;
                }
                // The 15 / Boss_power cooldown (15, about 8.3 or about 5.8 s) counts only while no
                // burst is running; starting a burst does not consume Firing.
                if (!skill2_on)//技能攻击，持续性发射二炮塔，难度越大，CD越短
                {
                    skill2_timer += Time.deltaTime;
                    if (skill2_timer >= 1 * 15 / Boss_power && Firing)
                    {
                        skill2_timer = 0;
                        skill2_on = true;

                    }
                }
                // A burst fires both secondary bullets every 0.5 s, four times (about 2 s),
                // without needing Firing.
                if (skill2_on)
                {
                    skill2_CD += Time.deltaTime;
                    if (skill2_CD >= 0.5)
                    {
                        skill2_CD = 0;
                        skill2_hit += 1;
                        Instantiate(skill2_Bullet_1, skill2_hitdian.transform.position, skill2_hitdian.transform.rotation);
                        Instantiate(skill2_Bullet_2, skill2_hitdian.transform.position, skill2_hitdian.transform.rotation);
                        skill2_an.Play("fire");
                        if (skill2_hit >= 4)
                        {
                            skill2_on = false;
                            skill2_hit = 0;
                        }
                    }
                }
                //射击时间 End
            }
            //攻击设置 End
        }

    }


    /// <summary>
    /// Spawned at the player's position by the timed skill shot.
    /// </summary>
    public GameObject skill_Bullet;
    private float skill_timer;

    public GameObject skill2_hitdian, skill2_Bullet_1, skill2_Bullet_2;
    private float skill2_timer, skill2_CD;
    public Animator skill2_an;
    private bool skill2_on;
    /// <summary>
    /// Counts shots in the current burst; reset to 0 after the fourth.
    /// </summary>
    private int skill2_hit;

    /// <summary>
    /// Set every LateUpdate from health; it is 0 until the first LateUpdate runs.
    /// </summary>
    private float Boss_power;
    private bool NpcSay_on;
    private int MyTag_npc_ID;
    /// <summary>
    /// 0 targets the player; 1 to 3 target the escort positions Game.Apc1_V3 to Game.Apc3_V3.
    /// </summary>
    private int Tag_Apc_ID;
    private Vector3 Tag_V3;
    private float Tag_Apc_ID_ReTurn_Timer;
    /// <summary>
    /// Starts at 1 so the first far-mode frame refreshes distances immediately.
    /// </summary>
    private float timer = 1f;
    /// <summary>
    /// True means far mode: FixedUpdate and OnTriggerEnter2D do nothing while it holds.
    /// </summary>
    private bool SeeOut = true;

    /// <summary>
    /// Ignored while dead or in far mode. The tag groups are checked independently, so a main-gun
    /// hit both deals damage and rolls for bonus damage.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!Dead && !SeeOut)
        {
            //碰撞EVENT Start
            if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                // Starts the contact count that leads to a reverse phase in LateUpdate.
                RD_on = true;
            }
            //碰撞EVENT  End
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))//npc被战车主炮 副炮 吊舱击中
            {
                BeHit_InOut = true;
                // Random.Range(0, 101) yields 0..100, so a Game.Crit of 10 crits on 11 of 101
                // rolls.
                Behit_crit = Random.Range(0, 101);//暴击判定
                if (Behit_crit > Game.Crit)//没有暴击
                {
                    // Damage is Player_Atk scaled by (1 - Def_all) plus the flat Player_AtkDef, at
                    // least 1. For example, Atk 1000, Def_all 0.5 and AtkDef 100 give 600, or 900
                    // on a crit.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)//暴击
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);//1.5倍暴击
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }

                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();
            }



            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))//npc被甲车主炮 副炮 吊舱击中
            {
                BeHit_InOut = true;
                // Escort hits have no crit and no flat bonus: only Apc_Atk * (1 - Def_all), at
                // least 1.
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);

                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();
            }
            //特殊效果判定 Start
            if (other.CompareTag("Player_Zhupao_Hit"))//战车主炮特殊效果 随机发生
            {
                // The starting 100 can never equal 0; the roll replaces it with 1-in-20 odds
                // normally and 1-in-10 while the lock UI is on.
                int chance = 100;//概率基础值
                if (Player.Lock_Tag_UI_on == false)
                {
                    chance = Random.Range(0, 20);//判定概率
                }
                if (Player.Lock_Tag_UI_on == true)
                {
                    chance = Random.Range(0, 10);
                }//判定概率
                if (chance == 0)
                {
                    // Bonus damage is half of Player_Atk and ignores defense.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();

            }
            if (other.CompareTag("Player_debuff_def"))//主炮特殊效果 debuff 战车装甲破损 随机发生
            {
                // Each debuff tag applies with a 1-in-5 chance and restarts that debuff's timer: 5
                // s armor break, 3 s turret lock, 5 s engine stop.
                Debuff_temp = Random.Range(0, 5);
                if (Debuff_temp == 0)//判定概率
                {
                    UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                    Debuff_def_on = true;
                    Debuff_def_timer = 0;
                }
                NpcView();

            }
            if (other.CompareTag("Player_debuff_auto"))//副炮特殊效果 debuff战车炮塔卡死 随机发生
            {
                Debuff_temp = Random.Range(0, 5);
                if (Debuff_temp == 0)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "零件损坏", transform.position, 0);
                    Debuff_auto_on = true;
                    Debuff_auto_timer = 0;
                }
                NpcView();

            }
            if (other.CompareTag("Player_debuff_move"))//吊舱特殊效果 debuff战车主引擎损坏 随机发生
            {
                Debuff_temp = Random.Range(0, 5);
                if (Debuff_temp == 0)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position, 0);
                    Debuff_move_on = true;
                    Debuff_move_timer = 0;
                }
                NpcView();

            }
            if (other.CompareTag("Npc_buff_spup"))//受到强化效果，恢复生命值
            {
                // Adds Game.Npc_buff_spup directly; LateUpdate clips any excess over Hp_max.
                Hp = Hp + Game.Npc_buff_spup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, transform.position, 0);
                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();
            }
            //特殊效果判定 End
            //碰撞检测 Start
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
            //碰撞检测 End
        }
    }

    /// <summary>
    /// Not gated by Dead or SeeOut. Leaving any obstacle cancels the pending reverse count and
    /// re-arms the side flip, even if another obstacle is still touching.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        //碰撞检测 Start
        if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))
        {
            RD_on = false;
            RD_on_timer = 0f;
            Rot_temp_on = false;
        }

        //碰撞检测 End
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (!Dead)
        {
        }

    }



    /// <summary>
    /// Clicking the boss while the lock UI is on stores its unique name as the player's locked
    /// target.
    /// </summary>
    private void OnMouseDown()
    {
        if (!UI_fire.UI_open && Player.Lock_Tag_UI_on && !Dead)
        {
            Game.TagLock_NpcName = gameObject.name;
        }
    }











}
