/*
 * Runs one amoeba enemy in a 2D scene, and its strength grows with Amoeba_Num. Start sets the
 * stats and records the spawn point. Each LateUpdate measures the distance to the player and to
 * the spawn point, updates the detection, combat and debuff timers, and handles death. FixedUpdate
 * reads those flags and distances to walk toward a target, which is the player or one of three Apc
 * positions, or to walk back home. The trigger callbacks apply hits, debuffs and heals, and
 * contact with the player or an Apc makes it attack. All cross-object state goes through static
 * fields on Game, UI_fire and Player.
 */
using UnityEngine;

public class Npc_Amoeba_2 : MonoBehaviour {
    /// <summary>
    /// Scales every stat in Start. For example, 3 gives Hp_max 4500, base shield 300, Exp 60 and
    /// Gold 45. Any value other than 1 splits on death, and only 5 saves a kill record.
    /// </summary>
    public int Amoeba_Num;
    /// <summary>
    /// Prefab that is instantiated twice at this position when a non-1 amoeba dies.
    /// </summary>
    public GameObject Amoeaba_obj;
    public GameObject Dead_obj;
    Vector3 Start_v3;
    Vector3 Start_Rotv3;
    float RotV3_z_temp;
    float toStart_V3; //起始点距离
    /// <summary>
    /// Leash radius, copied from Game.Npc_toStartMax during distance updates; detection is only
    /// granted while toStart_V3 is below it.
    /// </summary>
    float toStart_V3_max; //起始点
    /// <summary>
    /// Detection latch that FixedUpdate follows: true chases Tag_V3, false returns home.
    /// </summary>
    bool Seeing;//探测标志
    float Seeing_timer; //探测计时
    /// <summary>
    /// Starts at 1 so the first out-of-range frame recomputes distances immediately instead of
    /// waiting a second.
    /// </summary>
    float timer = 1;
    /// <summary>
    /// While true, the Seeing decision is frozen; it is cleared 3 seconds after being set.
    /// </summary>
    bool Seeing_on;
    /// <summary>
    /// True while the player is beyond Game.SeeOut and the NPC is not recently hit; FixedUpdate
    /// does nothing in that state.
    /// </summary>
    bool SeeOut = true;//视线外
    int See_Num; //侦探距离
    /// <summary>
    /// 0.2 second attack lock set by OnTriggerStay2D; it also stops forward movement in
    /// FixedUpdate.
    /// </summary>
    bool Firing; //交战锁
    float Firing_timer; //交战计时锁
    public GameObject Hit_obj;
    public GameObject Hitdian;

    bool BeHitting; //被攻击中
    float BeHitting_timer; //被攻击计时

    float toPlayer_V3; //与玩家距离
    float Npc_rot_z; //与玩家角度
    float Speed;//移动速度
    float Hit_cd; //攻击CD

    //动画声明
    public Animator Npc_an;

    //数据变量
    string Name; //姓名
    int Hp; //血
    int Hp_max;//最大血
    int Def_all_value; //基础护盾总量
    int Def_all_temp;//临时护盾总量
    /// <summary>
    /// Fraction of damage absorbed, temp / (Game_Def + temp). If Game.Game_Def were 300, a temp of
    /// 300 gives 0.5.
    /// </summary>
    float Def_all;//NPC护盾
    int Behit_crit; //被攻击暴击系数
    int Behit_atk; //被攻击总伤值
    /// <summary>
    /// Set by any damaging hit; it keeps the per-frame update running and can grant detection
    /// regardless of distance.
    /// </summary>
    bool BeHit_InOut; //脱战标志 
    float BeHit_InOut_timer; //脱战计时
    //常驻效果
    bool Debuff_def_on; //debuff破甲on
    float Debuff_def_timer; //debuff破甲计时

    bool Debuff_dizzy_on; //debuff晕眩on
    float Debuff_dizzy_timer; //debuff晕眩计时
    //特殊
    bool Out_on;
    bool Dead; //死亡标志
    float Dead_timer; //死亡计时
    int Exp;//给予的经验
    int Gold;//给予的G
    int MyTag_npc_ID;
    int Tag_Apc_ID;//随机目标块崩撞击点
    Vector3 Tag_V3;//目标坐标
    float Tag_Apc_ID_ReTurn_Timer; //随机目标快崩撞击点计时

    void Start() {
        //数据初始设置
        Name = "变形虫";
        Hp_max = 1500 * Amoeba_Num;
        Hp = Hp_max;
        Def_all_value = 100 * Amoeba_Num;
        // Def_all_temp is still 0 here, so the shield starts at 0 until LateUpdate fills
        // Def_all_temp in.
        Def_all = Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
        // Random.Range on ints gives 600..799, so the first term is 0.6..0.799, plus 1.5 /
        // Amoeba_Num. With 3 the speed is 1.1..1.299, so smaller amoebas move faster.
        Speed = (Random.Range(600, 800) / 1000.0f) * 1f + 1.5f * (1 / (float)Amoeba_Num);
        Exp = 20 * Amoeba_Num;
        Gold = 15 * Amoeba_Num;

        //NPC常驻参数
        See_Num = 13; //侦探距离
        //玩法开始
        Start_v3 = transform.position;
        // Integer range -100..99 becomes -1..0.99 and is written raw into the quaternion's z
        // component, not as degrees; the same value is restored when snapping home.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / (float)100);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        //玩法测试
        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Firing = false;
        BeHit_InOut = false;
        Out_on = false;
        //动态测试
        Dead = false;

        // The static counter gives each NPC a unique "Npc_<id>" name, which is the key used by
        // Near_NpcName, ReTurnNpcV3 and TagLock_NpcName.
        Game.Tag_npc_ID++;
        MyTag_npc_ID = Game.Tag_npc_ID;
        name = "Npc_" + MyTag_npc_ID;
        // Integer 0..9 staggers the first retarget, so it happens after 11 to 20 seconds of
        // chasing.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }

    void NpcView() {
        // Pushes name, Hp and active debuffs to the shared target status display.
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);
    }

    void LateUpdate() {
        if (!UI_fire.UI_open) {
            if (!Dead) {
                // Far branch: distances are refreshed only once per second to save work.
                if (toPlayer_V3 > Game.SeeOut && !BeHit_InOut) {
                    SeeOut = true;
                    #region 目标点检测
                    timer += Time.deltaTime;
                    if (timer >= 1) {
                        timer = 0;
                        toStart_V3_max = Game.Npc_toStartMax;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                    }
                    #endregion
                }
                #region 目标点检测
                // Near branch: distances are refreshed every frame. It can also run in the same
                // frame right after the far branch has brought toPlayer_V3 into range.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut) {
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                    // Claims the global nearest-NPC slot if it is at least as close as the
                    // recorded one, or keeps updating it if it already owns it, so the owner's
                    // distance stays current as it moves.
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == name) {
                        Game.Near_NpcName = gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name) {
                        Game.ReTurnNpcV3(gameObject.name);
                    }

                    //探测距离小于玩家侦探距离
                    if (toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on || (BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on)) {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // Detection is dropped when the player is too far, the NPC is past the leash,
                    // or the player is dead. A recent hit blocks the drop, and the drop also
                    // freezes the decision for 3 seconds.
                    if (toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead) {
                        if (!Seeing_on && !BeHit_InOut) {
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }
                    //脱战条件计时检测
                    if (BeHit_InOut) {
                        BeHit_InOut_timer += Time.deltaTime;
                        // The timer accumulates from when the flag was set. A later hit sets the
                        // flag again but does not zero the timer, so the flag clears 5 accumulated
                        // seconds after it was first raised.
                        if (BeHit_InOut_timer >= 5) {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }
                    //回家复原
                    if (Game.InTown) {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }
                    if (Seeing_on) {
                        Seeing_timer += Time.deltaTime;
                        if (Seeing_timer >= 3) {
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }
                    }
                }
                #endregion

                #region 数据更新
                // Caps overheal from Npc_buff_hpup and negative Hp before the death check below
                // reads it.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);//数值范围控制
                // Runs before Def_all_temp is updated below, so Def_all lags the armor-break state
                // by one frame.
                Def_all = Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

                //控制动画锁
                if (BeHitting) {
                    BeHitting_timer += Time.deltaTime;
                    // 0.2 second lock; while BeHitting is true, OnTriggerStay2D cannot attack.
                    if (BeHitting_timer >= 0.2) {
                        BeHitting_timer = 0;
                        BeHitting = false;
                    }
                }
                if (Firing) {
                    Firing_timer += Time.deltaTime;
                    if (Firing_timer >= 0.2) {
                        Firing_timer = 0;
                        Firing = false;
                    }
                }

                //debuff检测

                //弱化
                if (Debuff_def_on) {
                    // Armor break halves the base shield with integer division, so 300 becomes 150
                    // and 500 becomes 250; the block below restores the full value once the 5
                    // seconds end.
                    Def_all_temp = Def_all_value / 2;//护盾基础量修正
                    Debuff_def_timer += Time.deltaTime;
                    if (Debuff_def_timer >= 5) {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (!Debuff_def_on) {
                    Def_all_temp = Def_all_value;
                }
                //昏眩
                if (Debuff_dizzy_on) {
                    // Forces the Wait animation every frame while dizzy, and FixedUpdate skips all
                    // movement; Behit plays once when the 5 seconds end.
                    Npc_an.Play("Wait");
                    Debuff_dizzy_timer += Time.deltaTime;
                    if (Debuff_dizzy_timer >= 5) {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                        Npc_an.Play("Behit");
                    }
                }
                #endregion
            }
            // Sits outside the !Dead block but inside the UI check, so death is processed only
            // while the UI is closed, and the Dead flag stops it running twice.
            if (Hp <= 0 && !Dead) {
                Game.ReTurnNpcV3(gameObject.name);
                if (Amoeba_Num == 5) {
                    Game.SaveNpcDead("Amoeba_2", false);
                }
                Game.GetCold(Gold);
                Game.ExpUp(Exp);
                gameObject.tag = "Scene_bian";
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                // 0..29: 1/30 for each of the first two items. Otherwise (28/30) a second roll of
                // 0..9 gives Rag or StrongHair at 1/10 each, which is 28/300 overall, and nothing
                // 8 times in 10.
                switch (Random.Range(0, 30)) {
                    case 0:
                        Game_Items.Get_Items("Items_PeristalticCell", 1, false);
                        break;
                    case 1:
                        Game_Items.Get_Items("Items_TigerFood", 1, false);
                        break;
                    default:
                        switch (Random.Range(0, 10)) {
                            case 0:
                                Game_Items.Get_Items("Items_Rag", 1, false);
                                break;
                            case 1:
                                Game_Items.Get_Items("Items_StrongHair", 1, false);
                                break;
                        }
                        break;
                }
                // Splitting: two copies of the prefab appear at the same pose, with their size
                // taken from the prefab's own Amoeba_Num.
                if (Amoeba_Num != 1) {
                    UI_fire.Tip(UI_fire.Color_White, "细胞分裂", transform.position, 1);
                    Instantiate(Amoeaba_obj, transform.position, transform.rotation);
                    Instantiate(Amoeaba_obj, transform.position, transform.rotation);
                }
                // Shows the final state, with Hp clamped to 0 this frame, before the object is
                // destroyed.
                NpcView();
                Dead = true;
                Instantiate(Dead_obj, transform.position, transform.rotation);
                Destroy(gameObject);
            }
        }
    }

    void FixedUpdate() {
        if (!UI_fire.UI_open) {
            if (!Dead) {
                if (!UI_NpcSay.NpcSay_on) {
                    if (!SeeOut) {
                        if (!Debuff_dizzy_on) {

                            // A lost target more than 30 units away teleports the NPC home instead
                            // of walking back.
                            if (!Seeing && toPlayer_V3 > 30) {
                                transform.position = Start_v3;
                                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                                if (!Out_on) {
                                    Out_on = true;
                                    Game.ReTurnNpcV3(gameObject.name);
                                }
                            }
                            // Precedence groups this as (!Seeing && toPlayer_V3 <= 30) ||
                            // Game.Dead, so a dead player always sends it walking home.
                            if (!Seeing && toPlayer_V3 <= 30 || Game.Dead) {
                                if (!Out_on) {
                                    Out_on = true;
                                    Game.ReTurnNpcV3(gameObject.name);
                                }
                                //判断是否在起始点
                                if (transform.position.x <= Start_v3.x + 0.1) {
                                    if (transform.position.y <= Start_v3.y + 0.1) {
                                        if (transform.position.x >= Start_v3.x - 0.1) {
                                            if (transform.position.y >= Start_v3.y - 0.1) {
                                                Npc_an.Play("Wait");
                                            }
                                        }
                                    }
                                }
                                if (transform.position.x > Start_v3.x + 0.1 ||
                                    transform.position.y > Start_v3.y + 0.1 ||
                                    transform.position.x < Start_v3.x - 0.1 ||
                                    transform.position.y < Start_v3.y - 0.1) {
                                    // 57.29578 converts radians to degrees, and ±90 turns the
                                    // bearing so the sprite's local up faces home. For a home
                                    // point directly above, dy/0 is -Infinity, Atan gives -90, and
                                    // +90 makes 0, which is up.
                                    Npc_rot_z = (57.29578f * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x)));
                                    if (transform.position.x - Start_v3.x < 0) {
                                        Npc_rot_z = Npc_rot_z - 90;
                                    } else {
                                        Npc_rot_z = Npc_rot_z + 90;
                                    }
                                    // MoveTowardsAngle limits turning to 300 degrees per second,
                                    // so a large change of direction turns gradually.
                                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 300 * Time.deltaTime));

                                    if (!Firing) {
                                        Npc_an.Play("Run");
                                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                                    }
                                }
                            }
                            if (Seeing && !Game.Dead) {
                                Out_on = false;
                                // IDs 1..3 follow the matching Apc. When that Apc's position
                                // equals Game.Null_V3, the ID steps to the next one for the
                                // following tick, and 3 falls back to 0, the player. During the
                                // switching tick Tag_V3 keeps its previous value.
                                switch (Tag_Apc_ID) {
                                    case 1:
                                        if (Game.Apc1_V3 != Game.Null_V3) {
                                            Tag_V3 = Game.Apc1_V3;
                                        }

                                        if (Game.Apc1_V3 == Game.Null_V3) {
                                            Tag_Apc_ID = 2;
                                        }
                                        break;
                                    case 2:
                                        if (Game.Apc2_V3 != Game.Null_V3) {
                                            Tag_V3 = Game.Apc2_V3;
                                        }

                                        if (Game.Apc2_V3 == Game.Null_V3) {
                                            Tag_Apc_ID = 3;
                                        }
                                        break;
                                    case 3:
                                        if (Game.Apc3_V3 != Game.Null_V3) {
                                            Tag_V3 = Game.Apc3_V3;
                                        }

                                        if (Game.Apc3_V3 == Game.Null_V3) {
                                            Tag_Apc_ID = 0;
                                        }
                                        break;
                                    default:
                                        Tag_V3 = Game.Player_V3;
                                        break;
                                }
                                Tag_Apc_ID_ReTurn_Timer += Time.deltaTime;
                                // Every 20 seconds the timer restarts at 0..9 and a new target ID
                                // 0..3 is rolled.
                                if (Tag_Apc_ID_ReTurn_Timer >= 20) {
                                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                                    Tag_Apc_ID = Random.Range(0, 4);
                                }
                                // Same bearing formula as the return path, aimed at Tag_V3. For a
                                // target directly right, dx < 0 and Atan(0) = 0, so -90 rotates up
                                // to +x.
                                Npc_rot_z = (57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x)));
                                if (transform.position.x - Tag_V3.x < 0) {
                                    Npc_rot_z = Npc_rot_z - 90;
                                } else {
                                    Npc_rot_z = Npc_rot_z + 90;
                                }
                                transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 300 * Time.deltaTime));

                                // Forward movement pauses during the 0.2 second attack lock.
                                if (!Firing) {
                                    Npc_an.Play("Run");
                                    transform.Translate(Vector3.up * Time.deltaTime * Speed);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (!Dead) {
            // Scene, Npc and Player colliders never affect this NPC. Every other tag check below
            // is an independent if, so one collider can match several.
            if (!other.CompareTag("Scene")) {
                if (!other.CompareTag("Npc")) {
                    if (!other.CompareTag("Player")) {
                        if (other.CompareTag("Player_Zhupao_Hit") ||
                            other.CompareTag("Player_Fupao_Hit") ||
                            other.CompareTag("Player_Se_Hit")
                            ) //受玩家攻击
                        {
                            BeHit_InOut = true;
                            // Integer 0..100 gives 101 outcomes, and a crit happens when the roll
                            // is at most Game.Crit; for example, Crit 10 gives 11/101.
                            Behit_crit = Random.Range(0, 101);
                            if (Behit_crit > Game.Crit) //若不暴击
                            {
                                // Example: Atk 1000, Def_all 0.5 and AtkDef 50 give 550 damage.
                                // Both the crit and non-crit paths floor damage at 1.
                                Behit_atk = Mathf.Clamp((int)((Game.Player_Atk) * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999); // 下限为1 
                                Hp = Hp - Behit_atk;
                                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position);
                            }
                            if (Behit_crit <= Game.Crit) //若暴击
                            {
                                // The crit path multiplies both terms by 1.5, so the same numbers
                                // give 825.
                                Behit_atk = Mathf.Clamp((int)((Game.Player_Atk) * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999); // 下限为1 
                                Hp = Hp - Behit_atk;
                                UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position);
                            }
                            Npc_an.Play("Behit");
                            BeHitting = true;
                            NpcView();
                        }
                        if (other.CompareTag("Apc_Zhupao_Hit") ||
                            other.CompareTag("Apc_Fupao_Hit") ||
                            other.CompareTag("Apc_Se_Hit")
                            ) //受友军攻击
                        {
                            BeHit_InOut = true;
                            // An ally hit has no crit and no flat bonus, so 1000 Atk against 0.5
                            // gives 500.
                            Behit_atk = Mathf.Clamp((int)((Game.Apc_Atk) * (1 - Def_all)), 1, 99999999); // 下限为1 
                            Hp = Hp - Behit_atk;
                            UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position);
                            Npc_an.Play("Behit");
                            BeHitting = true;
                            NpcView();
                        }
                        if (other.CompareTag("Player_Zhupao_Hit")) {
                            // Both following branches overwrite z. The proc chance is 1/20
                            // normally and 1/10 in lock mode.
                            int z = 100;
                            if (Player.Lock_Tag_UI_on == false) {
                                z = Random.Range(0, 20);
                            }
                            if (Player.Lock_Tag_UI_on == true) {
                                z = Random.Range(0, 10);
                            }

                            if (z == 0) //侦测能量炮
                            {
                                // The proc adds half of Player_Atk, ignoring the shield, on top of
                                // the regular main-gun hit already applied above.
                                Behit_atk = Mathf.Clamp((int)((Game.Player_Atk * 0.5f)), 1, 99999999); // 下限为1 
                                Hp = Hp - Behit_atk;
                                UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position);
                                UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3);
                            }
                            NpcView();
                        }
                        if (other.CompareTag("Player_debuff_def")) {
                            UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position);
                            // Reapplying zeroes the timer, which refreshes the full 5 seconds.
                            Debuff_def_on = true;
                            Debuff_def_timer = 0;
                            NpcView();
                        }
                        if (other.CompareTag("Player_debuff_dizzy")) {
                            UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position);
                            Debuff_dizzy_on = true;
                            Debuff_dizzy_timer = 0;
                            NpcView();
                        }
                        if (other.CompareTag("Npc_buff_hpup")) //回血
                        {
                            // Can exceed Hp_max until the next LateUpdate clamps it.
                            Hp = Hp + Game.Npc_buff_hpup;
                            UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position);
                            Npc_an.Play("Behit");
                            BeHitting = true;
                            NpcView();
                        }
                    }
                }
            }
        }
    }

    void OnTriggerStay2D(Collider2D other) {
        if (!Dead) {
            if (other.CompareTag("Player") || other.CompareTag("Apc")) {
                // While touching the player or an Apc it attacks at most once per 0.2 second
                // Firing lock, and not during the hit lock or while dizzy.
                if (!Firing && !BeHitting && !Game.Dead) {
                    if (!Debuff_dizzy_on) {
                        Firing = true;
                        Instantiate(Hit_obj, Hitdian.transform.position, Hitdian.transform.rotation);
                        // Each attack heals 1% of Hp_max with integer division, so 4500 heals 45,
                        // capped at Hp_max.
                        Hp = Mathf.Clamp(Hp + (Hp_max / 100), 0, Hp_max);
                        UI_fire.Tip(UI_fire.Color_Green, "+" + Hp_max / 100, transform.position);
                    }
                }
            }
        }
    }

    void OnMouseDown() {
        if (!UI_fire.UI_open) {
            if (Player.Lock_Tag_UI_on && !Dead) //锁定开启
            {
                // In lock mode, clicking this NPC makes it the locked target, identified by its
                // unique name.
                Game.TagLock_NpcName = gameObject.name;
            }
        }
    }
}
