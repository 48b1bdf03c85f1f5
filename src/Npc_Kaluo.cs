/*
 * Runs one boss enemy with 12000 hit points. LateUpdate decides whether the boss is active and
 * tracks its distance to the player. It also runs the skill timers and scales defence and skill
 * pacing with remaining health. Once the boss sees a target, FixedUpdate steers toward the player
 * or a team member and performs the run, a bullet barrage and a dash attack. The trigger callbacks
 * apply incoming hits, debuffs, heals and the contact melee. All coordination goes through static
 * state on Game, Game_Team, UI_fire, UI_NpcSay, MainCamera and Player, keyed by the object name
 * set in Start.
 */
using UnityEngine;
public class Npc_Kaluo : MonoBehaviour
{
    /// <summary>
    /// Starts at 1, so the first far-range check recomputes the distance on its first frame instead
    /// of waiting a second.
    /// </summary>
    private float timer = 1;
    /// <summary>
    /// True while the player is beyond Game.SeeOut and no player hit landed in the last 5 s; while
    /// it is true, FixedUpdate and OnTriggerEnter2D do nothing.
    /// </summary>
    private bool SeeOut = true;

    bool On;
    bool Seeing;//视野检测
    float Seeing_timer;
    /// <summary>
    /// Works as a 3-second lock: once Seeing has been switched on or off, it cannot be switched
    /// again until LateUpdate clears this flag.
    /// </summary>
    bool Seeing_on;
    int See_Num;

    /// <summary>
    /// Distance to Game.Player_V3 in the x-y plane only; it is refreshed once per second while far
    /// and every frame while near.
    /// </summary>
    float toPlayer_V3;
    float Tank_rot_z;
    float Tank_rot_z_temp;
    bool Behitting;
    float Behitting_timer;
    float Speed;
    public Animator Skill1_an_1;
    public Animator Skill1_an_2;
    public Animator Skill2_an;
    public Animator Skill3_an;
    public GameObject Hitdian_hit;
    public GameObject Hitdian_fire;
    public GameObject Hit_obj;
    public GameObject Bullet_obj;
    public GameObject Sprint_obj;

    string Name;//npc名称
    int Hp;//血量
    int Hp_max;//血量
    int Def_all_value;//防御值
    int Def_all_temp;//Def_all_value为固定，Def_all_temp为幅值
    float Def_all;//护甲公式
    int Miss_temp;//miss临时变量
    public Animator Npc_An;//动画
    int Behit_crit;//被攻击方暴击
    int Behit_atk;//被攻击方伤害
    bool BeHit_InOut;
    float BeHit_InOut_timer;
    int Debuff_temp;//debuff临时变量
    bool Debuff_def_on;//开-关 破甲
    float Debuff_def_timer;
    bool Debuff_dizzy_on;//开-关 眩晕
    float Debuff_dizzy_timer;
    bool Dead;//死亡
    float Dead_timer;//死亡
    bool Out_on;
    /// <summary>
    /// Boss_power is 1, 1.8 or 2.6 depending on remaining health; it shortens the skill timers and
    /// multiplies the defence.
    /// </summary>
    float Boss_power;

    bool NpcSay_on;

    bool Skill1_on;
    float Skill1_timer;
    int Skill1_temp;
    bool Skill2_on;
    float Skill2_timer;
    float Skill2_cd;
    bool Skill3_on;
    float Skill3_timer;
    float Skill3_cd;
    /// <summary>
    /// Counts the dashes of the current Skill3; the skill ends after the fifth.
    /// </summary>
    int Skill3_hit;
    public GameObject Skill3_obj;
    public GameObject Canying_obj;
    public GameObject LanGan_obj;

    int MyTag_npc_ID;
    /// <summary>
    /// Target choice for FixedUpdate: 1 to 3 pick a team member position, and any other value picks
    /// the player.
    /// </summary>
    int Tag_Apc_ID;
    Vector3 Tag_V3;
    /// <summary>
    /// Counts up to the random target re-roll at 20 s.
    /// </summary>
    float Tag_Apc_ID_ReTurn_Timer;
    void Start()
    {
        Name = "卡洛";
        
        Hp_max = 12000;
        Hp = Hp_max;

        Def_all_value = 100;
        // Def_all_temp has not been set yet here, so the real Def_all comes from the per-frame
        // recalculation in LateUpdate.
        Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);

        See_Num = 20;//视野范围*方案3*配置项*

        SeeOut = true;

        Seeing = false;
        Seeing_on = false;

        Skill1_on = false;
        Skill2_on = false;
        Skill3_on = false;
        BeHit_InOut = false;
        Out_on = false;

        Dead = false;

        NpcSay_on = false;

        gameObject.GetComponent<TrailRenderer>().enabled = false;
        Skill3_obj.gameObject.SetActive(false);

        On = false;

        // Each instance takes the next value of the shared counter, which gives it a unique object
        // name; that name is the key passed to Game.ReTurnNpcV3 and stored in Game.Near_NpcName
        // and Game.TagLock_NpcName.
        Game.Tag_npc_ID = Game.Tag_npc_ID + 1;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;

        // Random.Range with int bounds returns 0 to 9, so the first target re-roll comes after 11
        // to 20 s, and instances started together do not re-roll in step.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }
    private void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);
    }
    void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            // The boss exists only while the saved task flag equals 1 and Game_Team.Apc_Kaluo_on
            // is not 1; Destroy takes effect at the end of the frame, so the rest of this method
            // still runs once.
            if (PlayerPrefs.GetInt("FeederTask_00004_Save", 0) != 1 || Game_Team.Apc_Kaluo_on == 1)
            {
                Destroy(gameObject);//销毁体
            }

            // With no user present or a team member still coming back, the boss idles: it is
            // switched off, hands its coordinates back via Game.ReTurnNpcV3 and drops all skill
            // states and visuals.
            if (Game.User_Num == 0 || Game_Team.Apc_ComeBack_Max > 0)
            {
                On = false;
                Npc_An.Play("Wait");
                Game.ReTurnNpcV3(gameObject.name);

                Skill1_on = false;
                Skill2_on = false;
                Skill3_on = false;

                gameObject.GetComponent<TrailRenderer>().enabled = false;
                Skill3_obj.gameObject.SetActive(false);
            }
            // User_Num values other than 0 and 1 leave On as it was.
            if (Game.User_Num == 1 && Game_Team.Apc_ComeBack_Max <= 0)
            {
                On = true;
            }

            if (!Dead && On)//非死亡+区域开启
            {
                #region 视野检测
                // Far branch: the distance is refreshed only once per second, and SeeOut blocks
                // combat until the player comes within Game.SeeOut.
                if (toPlayer_V3 > Game.SeeOut && !BeHit_InOut)
                {
                    SeeOut = true;
                    if ((timer += Time.deltaTime) >= 1)
                    {
                        timer = 0;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    }
                }
                #endregion

                // Near branch, also forced by a recent player hit; everything in it runs every
                // frame.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut)
                {
                    SeeOut = false;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));//每帧计算与Player距离
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name)//当前npc距离人物最近，记录坐标并保持产生仇恨视角的朝向
                    {
                        Game.Near_NpcName = gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name)//当前npc仅次距离人物最近的npc，便反馈最近npc的坐标以转向
                                                                                              //不反馈当前npc坐标即为：除当前npc外，其它npc将转向最近的npc，当前npc将转回初始角度
                    {
                        Game.ReTurnNpcV3(gameObject.name);
                    }
                    #region 计时器
                    if (Behitting)//受创
                    {
                        Speed = 0.1f;//受击朝向不动
                        // Hit stun ends once 0.25 s have accumulated since it was set, and later
                        // hits do not restart the count; during it FixedUpdate moves at 0.1
                        // instead of 1.2 units per second.
                        if ((Behitting_timer += Time.deltaTime) >= 0.25)
                        {
                            Behitting_timer = 0;
                            Behitting = false;
                        }
                    }
                    if (!Behitting)//非受创
                    {
                        Speed = 1.2f;//可转向移动
                    }

                    // Skill1 is the contact melee started in OnTriggerStay2D; it lasts 0.5 s and
                    // clears Skill2 each frame, so no barrage runs during a swing.
                    if (Skill1_on)//1技能
                    {
                        Skill2_on = false;

                        if ((Skill1_timer += Time.deltaTime) >= 0.5)
                        {
                            Skill1_timer = 0;
                            Skill1_on = false;
                        }
                    }
                    if (!Skill1_on && !Skill2_on && !Skill3_on)//无技能时
                    {
                        // Skill2_timer is shared between waiting and firing. It counts to 4 -
                        // Boss_power to start the barrage, then is reset and counts to 6 -
                        // Boss_power to end it. At full health that is 3 s idle and 5 s firing;
                        // below a third of health it is 1.4 s and 3.4 s.
                        if ((Skill2_timer += Time.deltaTime) >= 4 - Boss_power)//boss每秒攻速
                        {
                            Skill2_timer = 0;
                            Skill2_on = true;
                        }
                    }
                    if (Skill2_on)//2技能(boss特殊)*方案2*配置项*
                    {
                        if ((Skill2_timer += Time.deltaTime) >= 6 - Boss_power)
                        {
                            Skill2_timer = 0;
                            Skill2_on = false;
                        }
                    }
                    if (!Skill3_on && !Skill1_on)//无技能(按～方案2～时boss技能2开关)
                    {
                        // The dash attack charges whenever neither Skill1 nor Skill3 is running:
                        // 10 s at Boss_power 1, 8.4 s at 1.8 and 6.8 s at 2.6. Starting it cancels
                        // Skill2, and FixedUpdate ends it after five dashes, not this timer.
                        if ((Skill3_timer += Time.deltaTime) >= 12 - 2 * Boss_power)//boss大招时间
                        {
                            Skill3_timer = 0;
                            Skill3_on = true;
                            Skill2_on = false;
                        }
                    }

                    // Seeing switches on within See_Num (20) or after a recent hit. It switches
                    // off beyond See_Num or when the player is dead, unless a hit is recent. Each
                    // switch sets Seeing_on, so the new state holds for at least 3 s.
                    if (toPlayer_V3 <= See_Num && !Seeing_on || BeHit_InOut && !Seeing_on)//距人物SeeNum内开启isView 且 关闭isViewOut
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    if (toPlayer_V3 > See_Num || Game.Dead)//超距离SeeNum关闭isView且开启isViewOut
                    {
                        if (!Seeing_on && !BeHit_InOut)
                        {
                            Seeing = false;//超SeeNum距离关闭视域检测
                            Seeing_on = true;
                        }
                    }
                    // A player hit keeps the boss in the near branch for 5 s counted from when the
                    // flag was set; further hits during those 5 s do not restart the count.
                    if (BeHit_InOut)
                    {
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5)
                        {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }

                    if (Seeing_on)//开启isView
                    {
                        if ((Seeing_timer += Time.deltaTime) >= 3)//判断Seeing的时间
                        {
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }
                    }
                    #endregion
                }
                #region 属性更新
                // Heals can push Hp above Hp_max and damage can push it below 0; this caps both
                // once per frame while the boss is alive and switched on.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                // This uses the Def_all_temp from the previous frame, because Def_all_temp is
                // updated below. The blocked share is Def_all_temp / (Game.Game_Def +
                // Def_all_temp); for example, if Game.Game_Def were 100, a Def_all_temp of 100
                // blocks half of an attack.
                Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);
                // Integer division gives thresholds of 6000 and 4000 for 12000 Hp. Hp of 6000 and
                // up gives 1, 4000 to 5999 gives 1.8, and below 4000 gives 2.6.
                if (Hp >= Hp_max / 2)
                {
                    Boss_power = 1;//正常
                }
                if (Hp < Hp_max / 2 && Hp >= Hp_max / 3)
                {
                    Boss_power = 1.8f;//1.8
                }
                if (Hp < Hp_max / 3)
                {
                    Boss_power = 2.6f;//2.6
                }
                if (Debuff_def_on)//debuff-破甲 自动检测
                {
                    // Armor break halves the base before scaling: (int)(100 / 2 * Boss_power)
                    // gives 50, 90 or 130 against the normal 100, 180 or 260; it lasts 5 s from
                    // the last proc.
                    Def_all_temp = (int)(Def_all_value / 2 * Boss_power);
                    if ((Debuff_def_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (!Debuff_def_on)
                {
                    Def_all_temp = (int)(Def_all_value * Boss_power);
                }
                if (Debuff_dizzy_on)//debuff-获得眩晕
                {
                    // Dizziness shows the "Dead" animation as the stun pose for 5 s and then plays
                    // "Behit"; FixedUpdate and the contact melee pause meanwhile, but hits still
                    // land.
                    Npc_An.Play("Dead");

                    if ((Debuff_dizzy_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                        Npc_An.Play("Behit");
                    }
                }
                #endregion
            }

            #region 死亡事件
            // The death check sits outside the On block, so it fires even while the boss is
            // switched off. Dead is only cleared in Start, so from here on movement, skills and
            // hit handling stay off. The death line depends on main-task progress: 100011 from
            // task 33 on, 100014 before.
            if (Hp <= 0 && !Dead)//死亡事件
            {
                Game.Boss_on = false;

                // Starts bullet time and locks the camera on the boss position.
                Game.BulletTime_on = true;
                MainCamera.Look_tag_on = true;//屏幕终点锁定
                MainCamera.Look_tag_timer = 0;
                MainCamera.Tag_v3 = transform.position;
                UI_NpcSay.NpcSay_on = true;

                if (PlayerPrefs.GetInt("Task_Main_ID", 0) >= 33)
                {
                    UI_NpcSay.NpcSay_Num = 100011;
                }
                if (PlayerPrefs.GetInt("Task_Main_ID", 0) < 33)
                {
                    UI_NpcSay.NpcSay_Num = 100014;
                }

                Npc_An.Play("Wait");
                Game.ReTurnNpcV3(gameObject.name);
                gameObject.tag = "Scene_bian";

                NpcView();
                Dead = true;//关闭产物
            }
            #endregion
        }
    }


    private void FixedUpdate()
    {
        // Besides the conditions noted, this also needs the player within Game.SeeOut or a recent
        // hit, the boss switched on and not dizzy.
        if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on && !SeeOut && On && !Debuff_dizzy_on)//回合事件：UI未开启+非死亡(怪物方)+NPC说话未开启
        {
            #region 回合前
            // Out_on records that the boss has already disengaged, so Boss_on is cleared and
            // Game.ReTurnNpcV3 is called once per disengagement instead of every tick; it is
            // cleared again while Seeing is on.
            if (!Seeing && toPlayer_V3 > 30 && !Out_on)
            {
                Game.Boss_on = false;
                Out_on = true;
                Game.ReTurnNpcV3(gameObject.name);//远离人物已重置村落坐标的npc不再保留自身坐标
            }
            // && binds tighter than ||, so a dead player triggers the disengage regardless of
            // Seeing or distance.
            if (!Seeing && toPlayer_V3 <= 30 || Game.Dead)
            {
                if (!Out_on)//未退散时
                {
                    Out_on = true;
                    Game.Boss_on = false;
                    Game.ReTurnNpcV3(gameObject.name);
                }
            }
            #endregion

            if (Seeing && !Game.Dead)
            {
                Out_on = false;
                //isPlayer
                switch (Tag_Apc_ID)
                {
                    case 1:
                        if (Game.Apc1_V3 != Game.Null_V3) { Tag_V3 = Game.Apc1_V3; }
                        if (Game.Apc1_V3 == Game.Null_V3) { Tag_Apc_ID = 2; }
                        break;
                    case 2:
                        if (Game.Apc2_V3 != Game.Null_V3) { Tag_V3 = Game.Apc2_V3; }
                        if (Game.Apc2_V3 == Game.Null_V3) { Tag_Apc_ID = 3; }
                        break;
                    case 3:
                        if (Game.Apc3_V3 != Game.Null_V3) { Tag_V3 = Game.Apc3_V3; }
                        if (Game.Apc3_V3 == Game.Null_V3) { Tag_Apc_ID = 0; }
                        break;
                    default:
                        Tag_V3 = Game.Player_V3;
                        break;
                }
                // Every 11 to 20 s, Random.Range(0, 4) picks 0 to 3: 0 targets the player and 1 to
                // 3 a team member.
                if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
                {
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0, 4);
                }
                //isPlayer/

                if (!NpcSay_on)
                {
                    NpcSay_on = true;
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 100010;

                    MainCamera.Look_tag_on = true;//屏幕终点锁定
                    MainCamera.Look_tag_timer = 0;
                    MainCamera.Tag_v3 = transform.position;
                }
                Game.Boss_on = true;

                // 57.29578 converts radians to degrees. Atan gives -90 to 90, and the ±90 offset
                // by the sign of the x difference turns that into a z rotation whose local up
                // points at Tag_V3. For a target directly to the right, the x difference is -1 and
                // the y difference 0, so Atan gives 0, and 0 - 90 = -90 turns up toward +x.
                Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                if ((transform.position.x - Tag_V3.x) < 0)
                {
                    Tank_rot_z_temp = Tank_rot_z_temp - 90;
                }
                if ((transform.position.x - Tag_V3.x) >= 0)
                {
                    Tank_rot_z_temp = Tank_rot_z_temp + 90;
                }

                //ToPlayer/
                if (!Skill1_on && !Skill2_on && !Skill3_on || toPlayer_V3 > 10)
                {
                    // The boss runs forward along local up when no skill is active or when it is
                    // more than 10 from the player; this distance is always to the player, even
                    // while Tag_V3 is a team member.
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    Npc_An.Play("Run");

                    gameObject.GetComponent<TrailRenderer>().enabled = false;
                    Skill3_obj.gameObject.SetActive(false);
                }

                //技能2
                if (toPlayer_V3 <= 10 && Skill2_on)
                {
                    // The barrage fires one Bullet_obj every 0.15 s while within 10 of the player;
                    // with the fixed step as deltaTime, a 5 s barrage yields up to about 33
                    // bullets.
                    if ((Skill2_cd += Time.deltaTime) >= 0.15)
                    {
                        Instantiate(Bullet_obj, Hitdian_fire.transform.position, Hitdian_fire.transform.rotation);
                        Skill2_an.Play("fire");
                        Npc_An.Play("Hit2");

                        Skill2_cd = 0;
                    }
                    gameObject.GetComponent<TrailRenderer>().enabled = false;
                    Skill3_obj.gameObject.SetActive(false);
                }

                //技能3
                if (Skill3_on)
                {
                    gameObject.GetComponent<TrailRenderer>().enabled = true;

                    // Skill3_cd is zero at the start, so the first dash comes about 1 s in. Each
                    // dash leaves an afterimage, sets the velocity to 12 along the current facing
                    // and counts toward the five dashes.
                    if ((Skill3_cd += Time.deltaTime) >= 1)
                    {
                        Skill3_cd = 0;

                        Instantiate(Canying_obj, transform.position, transform.rotation);
                        GetComponent<Rigidbody2D>().velocity = transform.up * 12f;
                        Skill3_an.Play("fire");
                        Npc_An.Play("Hit3");
                        Skill3_hit++;

                        Skill3_obj.gameObject.SetActive(true);
                    }
                    if (Skill3_hit >= 5)
                    {
                        Skill3_on = false;
                        Skill3_hit = 0;

                        Skill3_obj.gameObject.SetActive(false);
                    }
                }

                Tank_rot_z = Tank_rot_z_temp;
                // Turns at most 300 degrees per second toward the target angle, taking the shorter
                // way round.
                transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        #region 以触发条件
        // Hits and debuffs are accepted only while alive, switched on and in the near state;
        // dizziness does not block them.
        if (!Dead && !SeeOut && On)//出事件非：死亡+区域开启
        {
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {//一般人物被攻击事件(技能特效时消失)

                // Random.Range(0, 101) returns 0 to 100, so 31 of 101 values miss, about 30.7%.
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp <= 30)//命不中
                {
                    UI_fire.Tip(UI_fire.Color_White, "Miss", transform.position, 0);
                }
                if (Miss_temp > 30)//命中:
                {
                    // A player hit forces the near branch and Seeing for 5 s, so attacking from
                    // range pulls the boss into combat.
                    BeHit_InOut = true;

                    Behit_crit = Random.Range(0, 101);
                    // A roll at or below Game.Crit is a crit. With Player_Atk 1000, Def_all 0.5
                    // and Player_AtkDef 50, a normal hit does 1000 * 0.5 + 50 = 550 and a crit
                    // does 1500 * 0.5 + 75 = 825. Player_AtkDef is not reduced by defence, and
                    // both results are clamped to at least 1.
                    if (Behit_crit > Game.Crit)
                    {
                        Behit_atk = Mathf.Clamp((int)((Game.Player_Atk * (1f - Def_all)) + Game.Player_AtkDef), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                    }
                    if (Behit_crit <= Game.Crit)
                    {
                        Behit_atk = Mathf.Clamp((int)((Game.Player_Atk * 1.5) * (1 - Def_all) + (Game.Player_AtkDef * 1.5)), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                    }

                    if (other.CompareTag("Player_Zhupao_Hit"))
                    {
                        // Main-gun hits get a bonus strike on a roll of 0: 1 in 20, or 1 in 10
                        // while Player.Lock_Tag_UI_on is set. The bonus deals half of Player_Atk
                        // with no defence applied.
                        int B_C = 100;
                        if (!Player.Lock_Tag_UI_on)
                        {
                            B_C = Random.Range(0, 20);
                        }
                        if (Player.Lock_Tag_UI_on)
                        {
                            B_C = Random.Range(0, 10);
                        }
                        if (B_C == 0)
                        {
                            Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                            Hp = Hp - Behit_atk;
                            UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);

                            UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                        }
                    }
                    Npc_An.Play("Behit");
                    Behitting = true;

                    NpcView();
                }
            }
            // Team member hits use Apc_Atk reduced by defence, with no crit and no bonus strike,
            // and they do not set BeHit_InOut.
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {//Apc队员攻击
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp <= 30)//命不中
                {
                    UI_fire.Tip(UI_fire.Color_White, "Miss", transform.position, 0);
                }
                if (Miss_temp > 30)//命中:
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1f - Def_all)), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);

                    Npc_An.Play("Behit");
                    Behitting = true;

                    NpcView();
                }
            }

            if (other.CompareTag("Player_debuff_def"))//攻击时检测破甲debuff的获得*配置项+文字特效*
            {
                // Random.Range(0, 5) gives 0 to 4, so the chance is 1 in 5; each proc resets the 5
                // s timer.
                Debuff_temp = Random.Range(0, 5);//破甲debuff概率
                if (Debuff_temp == 0)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);

                    Debuff_def_on = true;
                    Debuff_def_timer = 0;
                }
                NpcView();
            }
            if (other.CompareTag("Player_debuff_dizzy"))//攻击时检测眩晕debuff的获得*配置项+文字特效*
            {
                Debuff_temp = Random.Range(0, 5);//眩晕debuff概率
                if (Debuff_temp == 0)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position, 0);
                    Debuff_dizzy_on = true;
                    Debuff_dizzy_timer = 0;
                }
                NpcView();
            }

            // The heal can exceed Hp_max here, and LateUpdate clamps it on the next frame, while
            // the tip still shows the full amount.
            if (other.CompareTag("Npc_buff_hpup"))
            {
                Hp = Hp + Game.Npc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);

                NpcView();
            }
        }
        #endregion
    }
    private void OnTriggerExit2D(Collider2D other)
    {
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // Touching the Player starts the melee unless one is running, the boss is in hit stun,
        // switched off or dizzy. Skill1_on is cleared only by LateUpdate's 0.5 s timer, so at most
        // one swing starts per 0.5 s; SeeOut is not checked here.
        if (!Dead && other.CompareTag("Player") && !Skill1_on && !Behitting && On && !Debuff_dizzy_on)
        {
            Skill1_on = true;
            Instantiate(Hit_obj, Hitdian_hit.transform.position, Hitdian_hit.transform.rotation);
            Npc_An.Play("Hit1");

            // Random.Range(0, 2) gives 0 or 1, picking one of the two swing effects evenly.
            Skill1_temp = Random.Range(0, 2);
            if (Skill1_temp == 0)
            {
                Skill1_an_1.Play("fire");
            }
            else
            {
                Skill1_an_2.Play("fire");
            }
        }
    }

    private void OnMouseDown()
    {
        if (!UI_fire.UI_open)
        {
            if (Player.Lock_Tag_UI_on && !Dead && On)//***特殊npc保存:不然无法调用游戏npc脚本***
            {
                // Records this instance's name as the locked target.
                Game.TagLock_NpcName = gameObject.name;
            }
            if (Game.User_Num == 0)
            {
                UI_NpcSay.NpcSay_on = true;
                UI_NpcSay.NpcSay_Num = 100013;
            }
            // If both conditions hold, this later assignment wins and 100021 is shown.
            if (Game_Team.Apc_ComeBack_Max > 0)
            {
                UI_NpcSay.NpcSay_on = true;
                UI_NpcSay.NpcSay_Num = 100021;
            }
        }
    }
}
