/*
 * A companion tank that claims one of three team formation slots, trails the player, fights the
 * locked or nearest enemy and takes damage and debuffs from 2D trigger contacts. LateUpdate runs
 * the bookkeeping: every 0.2 s it refreshes the distances, slot data and engagement range See_Num,
 * and every frame it counts down status timers, saves HP to PlayerPrefs, handles teleports and the
 * team skill, and retires the tank when HP runs out. FixedUpdate reads those distances and flags
 * to steer, sway and fire. The trigger callbacks only set flags and timers (Hitting, RD_on,
 * Rot_temp, debuffs) that the two update methods then consume. Hp and Hp_max are static, so they
 * are shared by every instance and visible to other classes.
 */
using UnityEngine;

public class Apc_LouisTank : MonoBehaviour {//定义类
    /// <summary>
    /// Accumulates frame time so the slot and range block in LateUpdate runs once per 0.2 s rather
    /// than every frame.
    /// </summary>
    float ReTurnCD;


    //左为负右为正 Vector3

    Vector3 Tag_v3= Game.Null_V3;
    /// <summary>
    /// Distance to the player in the x/y plane only. It is refreshed in the 0.2 s block, so between
    /// refreshes it can be up to 0.2 s stale, and it is set to 0 right after a teleport.
    /// </summary>
    float toPlayer_V3;//距离


    float RotV3_z_temp;




    /// <summary>
    /// Engagement radius compared with toNpc_V3. It is 0 while Game.IsSceneHit_on, so the tank then
    /// only fights a target at zero distance, 18 normally and 22 during a boss.
    /// </summary>
    int See_Num;

    bool Firing = false;

    /// <summary>
    /// Set when a Bullet_Sky1 round is launched. For the next second LateUpdate hides the track
    /// effect and FixedUpdate skips turning and moving, so each launch briefly halts the tank.
    /// </summary>
    bool Hitting = false;
    float Hittimer;

    /// <summary>
    /// Distance to Tag_v3 in the x/y plane, refreshed with toPlayer_V3 every 0.2 s.
    /// </summary>
    float toNpc_V3;//距离



    //转向
    float Tank_rot_z;//转向

    //向目标最近转向
    float Tank_rot_z_temp;



    /// <summary>
    /// Forward speed along transform.up. It goes negative (-0.8) during a sway, so the tank
    /// reverses.
    /// </summary>
    float Speed;//行走速度



    //摇摆
    bool Speed_RD = false;
    /// <summary>
    /// 0 or 1, picks which side sways and orbit offsets bend toward. It is flipped on trigger
    /// contact.
    /// </summary>
    int Rot_temp;
    /// <summary>
    /// Latch that allows one Rot_temp flip per contact until OnTriggerExit2D clears it.
    /// </summary>
    bool Rot_temp_on = false;
    /// <summary>
    /// True while in contact with scene, NPC, player or APC colliders. Once RD_on_timer reaches
    /// RD_on_timer2 it starts a 1 s sway so a blocked tank backs off.
    /// </summary>
    bool RD_on = false;
    float RD_on_timer = 0;
    /// <summary>
    /// Seconds of contact before a sway starts. The int overload of Random.Range excludes its
    /// maximum, so this is 1 or 2.
    /// </summary>
    float RD_on_timer2;
    float RD_timer;



    //效果
    public GameObject Effect_track;//履带
    float Track_timer;

    public GameObject Effect_track2;//履带

    /// <summary>
    /// Spawn points: the first three launch Bullet_Sky1 rounds, the last two launch paired
    /// Bullet_Sky2 shots.
    /// </summary>
    public GameObject Hitdian_1;
    public GameObject Hitdian_2;
    public GameObject Hitdian_3;
    public GameObject Hitdian_4;
    public GameObject Hitdian_5;

    public GameObject Bullet_Sky1;
    public GameObject Bullet_Sky2;

    /// <summary>
    /// Independent launch cooldowns, one per spawn point group. They advance only while Firing.
    /// </summary>
    float Hit_cd1;
    float Hit_cd2;
    float Hit_cd3;
    float Hit_cd4;

    //子弹射门
    public GameObject obj_Bullet_Sky1;
    public GameObject obj_Bullet_Sky2;
    public GameObject obj_Bullet_Sky3;

    string Name;


    /// <summary>
    /// Persisted under the PlayerPrefs key Apc_LouisTank_Hp. It is clamped to 0..Hp_max every 0.2 s
    /// and reset to Hp_max when the tank retires.
    /// </summary>
    public static int Hp;//HP
    public static int Hp_max;//最大HP
    /// <summary>
    /// Base defense. Def_all_temp is the effective value, halved while armor break is active.
    /// </summary>
    int Def_all_value;
    int Def_all_temp;

    /// <summary>
    /// Fraction of damage blocked, Def_all_temp / (Game.Game_Def + Def_all_temp). For example, with
    /// Game_Def 2000 and temp 2000 it is 0.5; under armor break, temp 1000 gives 1000/3000 ≈ 0.33.
    /// </summary>
    float Def_all;//全伤害减免


    float Save_timer;//保存数值 计时器

    public Animator Apc_an;//动画

    /// <summary>
    /// Roll from 0 to 100. Values 30 and below count as a critical, 31 of 101 outcomes.
    /// </summary>
    int Behit_crit;//命中暴击概率
    int Behit_atk;//被击中伤害

    //Buff状态
    bool Buff_spUp_on = false;
    float Buff_spUp_timer;

    //Smoke
    bool InSmoke_on = false;
    float InSmoke_tiemr;
    /// <summary>
    /// Lower bound a 0..100 roll must reach to land. At 0 every hit lands; in smoke it is 20, so 20
    /// of 101 rolls (0 to 19) miss.
    /// </summary>
    int Miss_min = 0;//miss几率
    int Miss_temp;

    //解析被攻击
    bool Debuff_move_on = false;
    float Debuff_move_timer;
    bool Debuff_def_on = false;
    float Debuff_def_timer;
    bool Debuff_corrosion_on = false;
    float Debuff_corrosion_timer;
    /// <summary>
    /// Seconds since the last corrosion tick. Each full second deals one tick.
    /// </summary>
    float Debuff_corrosion_HitCd;
    int Debuff_corrosion_temp;


    //死亡
    public GameObject Effect_dead;//死亡码盘
    bool Dead = false;
    float Dead_timer;


    //说话
    bool BeHitSay_on = false;
    float BeHitSay_timer = 0;



    //接近对话
    float Near_value = 0;//接近距离值





    //阵位ID分布初始化
    int Game_ApcV3_num=0;


    //大招
    bool TeamSkill_on = false;
    /// <summary>
    /// Time spent waiting for the player to pick a skill target. After 5 s the request is
    /// cancelled.
    /// </summary>
    float TeamSkill_timer;
    public GameObject TeamSkill_obj;
    /// <summary>
    /// Seconds until the skill may be used again. It is set to 60 on launch and counted down each
    /// frame in LateUpdate.
    /// </summary>
    float TeamSkill_cd;
    bool TeamSkill_Ready = false;

    bool GoAway_on = false;




    /// <summary>
    /// Loads persisted HP, defaulting to full when no value is saved, and resets flags and cooldown
    /// visuals. The slot index starts at 0 so LateUpdate's default branch claims a slot on its
    /// first 0.2 s tick.
    /// </summary>
    void Start()
    {
        Name = "路易斯";
        Hp_max = 60000;
        Hp = PlayerPrefs.GetInt("Apc_LouisTank_Hp", Hp_max);
        Def_all_value = 2000;
        // Integer arguments with exclusive maximum give 1 or 2 seconds.
        RD_on_timer2 = Random.Range(1, 3);
        // Gives 0 or 1, choosing the initial sway side.
        Rot_temp = Random.Range(0, 2);
        Firing = false;
        Speed_RD = false;
        Rot_temp_on = false;
        RD_on = false;
        Dead = false;
        BeHitSay_on = false;
        BeHitSay_timer = 0;

        Effect_track2.SetActive(false);
        obj_Bullet_Sky1.SetActive(true);
        obj_Bullet_Sky2.SetActive(true);
        obj_Bullet_Sky3.SetActive(true);

        Game_ApcV3_num = 0;

        Game_Team.ReTurnV3();
    }


    /// <summary>
    /// Runs after all Update calls. Nothing here advances while UI_fire.UI_open is true, so every
    /// timer and debuff freezes with the shop or bag open.
    /// </summary>
    void LateUpdate()//通常使用事件，是Unity编辑器游戏开发中的常用事件
    {

        if (!UI_fire.UI_open)//商店、背包没打开时
        {
            //间隔时间
            ReTurnCD += Time.deltaTime;
            if (ReTurnCD >= 0.2)
            {
                ReTurnCD = 0;


                //显示状态值
                toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));//基础敌人距离
                // Tag_v3 is reassigned further down this method, so this distance uses the target
                // picked on an earlier frame.
                toNpc_V3 = Mathf.Sqrt((Tag_v3.x - transform.position.x) * (Tag_v3.x - transform.position.x) + (Tag_v3.y - transform.position.y) * (Tag_v3.y - transform.position.y));//基础敌人距离

                // Slot state machine. While the stored slot name still matches, the tank publishes
                // its position, HP and skill readiness to the team UI; once another unit's name
                // takes the slot, the index drops to 0 and a slot is claimed again.
                switch (Game_ApcV3_num)
                {
                    case 1:
                        if (Game.Apc1_name == Name)
                        {
                            Game.Apc1_V3 = transform.position;
                            Game_Team.UI_apc1_name = Name;
                            Game_Team.UI_apc1_hp = Hp;
                            Game_Team.UI_apc1_hpMax = Hp_max;
                            Game_Team.UI_apc1_TankOff = false;

                            Game_Team.UI_apc1_skill_can = TeamSkill_Ready;
                            // Consumes the UI's skill request by clearing it, so one button press
                            // arms TeamSkill_on once.
                            if (Game_Team.UI_apc1_skill_on)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc1_skill_on = false;
                            }
                        }
                        if (Game.Apc1_name != Name)
                        {
                            Game_ApcV3_num = 0;
                        }
                        break;
                    case 2:
                        if (Game.Apc2_name == Name)
                        {
                            Game.Apc2_V3 = transform.position;
                            Game_Team.UI_apc2_name = Name;
                            Game_Team.UI_apc2_hp = Hp;
                            Game_Team.UI_apc2_hpMax = Hp_max;
                            Game_Team.UI_apc2_TankOff = false;

                            Game_Team.UI_apc2_skill_can = TeamSkill_Ready;

                            if (Game_Team.UI_apc2_skill_on)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc2_skill_on = false;
                            }
                        }
                        if (Game.Apc2_name != Name)
                        {
                            Game_ApcV3_num = 0;
                        }
                        break;
                    case 3:
                        if (Game.Apc3_name == Name)
                        {
                            Game.Apc3_V3 = transform.position;
                            Game_Team.UI_apc3_name = Name;
                            Game_Team.UI_apc3_hp = Hp;
                            Game_Team.UI_apc3_hpMax = Hp_max;
                            Game_Team.UI_apc3_TankOff = false;

                            Game_Team.UI_apc3_skill_can = TeamSkill_Ready;

                            if (Game_Team.UI_apc3_skill_on)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc3_skill_on = false;
                            }
                        }
                        if (Game.Apc3_name != Name)
                        {
                            Game_ApcV3_num = 0;
                        }
                        break;

                    default:
                        // Tests slots 3, 2 and 1 in that order, and each match overwrites the
                        // index, so the lowest free or already-owned slot wins. Every matching
                        // slot gets Name written, e.g. with slots 1 and 3 both free, both names
                        // become this tank's and the index ends at 1.
                        if (Game.Apc3_V3 == Game.Null_V3 || Game.Apc3_name == Name)
                        {
                            Game_ApcV3_num = 3;
                            Game.Apc3_name = Name;
                        }
                        if (Game.Apc2_V3 == Game.Null_V3 || Game.Apc2_name == Name)
                        {
                            Game_ApcV3_num = 2;
                            Game.Apc2_name = Name;
                        }
                        if (Game.Apc1_V3 == Game.Null_V3 || Game.Apc1_name == Name)
                        {
                            Game_ApcV3_num = 1;
                            Game.Apc1_name = Name;
                        }
                        break;
                }
                Hp = Mathf.Clamp(Hp, 0, Hp_max);//Hp上限

                // Uses Def_all_temp from the previous frame, since the armor-break handling that
                // sets it runs later in this method.
                Def_all = Def_all_temp / (float)(Game.Game_Def + Def_all_temp);//减伤百分比计算

                //索敌范围
                if (Game.IsSceneHit_on)
                {
                    See_Num = 0;
                }
                else
                {
                    if (!Game.Boss_on)
                    {
                        See_Num = 18;
                    }
                    else
                    {
                        See_Num = 22;
                    }
                }

            }
            if (!Dead)
            {
                //判断
                if (Game.TagLock_NpcName != string.Empty && Game.TagLock_NpcV3 != Game.Zero_V3)//目标不为空
                {
                    Tag_v3 = Game.TagLock_NpcV3;
                }
                else//空
                {
                    Tag_v3 = Game.Near_NpcV3;
                }


                //履带声
                if (RD_on)
                {
                    // Contact must last RD_on_timer2 seconds before a sway starts. A new 1 or 2 s
                    // threshold is drawn each time.
                    RD_on_timer += Time.deltaTime;
                    if (RD_on_timer >= RD_on_timer2)
                    {
                        RD_on_timer = 0;

                        Speed_RD = true;
                        RD_on = false;
                        RD_on_timer2 = Random.Range(1, 3);
                    }
                }

                //摇摆
                if (Speed_RD)
                {
                    RD_timer += Time.deltaTime;
                    // A sway lasts one second, then normal steering resumes in FixedUpdate.
                    if (RD_timer >= 1)
                    {
                        RD_timer = 0;
                        Speed_RD = false;
                    }
                }



                //保存角色数值
                Save_timer += Time.deltaTime;
                // HP is written to PlayerPrefs at most once per second, so up to a second of
                // damage can be lost if the game stops.
                if (Save_timer >= 1)
                {
                    Save_timer = 0;
                    PlayerPrefs.SetInt("Apc_LouisTank_Hp", Hp);
                }


                //数据初始化
                if (Game_Team.Apc_ComeBack_on)//撤退
                {
                    Game_ApcV3_num = 0;
                    transform.position = new Vector3(
                Game_Team.Apc_ComeBack_V3.x + Random.Range(-5, 5) / 10f,//x                                                                    
                Game_Team.Apc_ComeBack_V3.y + Random.Range(-5, 5) / 10f,//y
                0);//z
                    transform.localEulerAngles = new Vector3(// 欧拉角
               0,//x
               0,//y
               Tank_rot_z);//z

                    // Incremented on every frame the retreat flag stays on, not just once.
                    Game_Team.Apc_ComeBack_Temp += 1;
                }

                //停止攻击、距离太远时，随机呼叫
                if (!Game.IsFire)
                {
                    // Out of combat, either a skill request or a gap of 50 units or more teleports
                    // the tank beside the player. Outside combat, a skill request therefore only
                    // regroups the tank and is consumed.
                    if (TeamSkill_on || (toPlayer_V3 >= 50))
                    {
                        // Zeroed so this branch does not repeat on every frame before the next 0.2
                        // s distance refresh.
                        toPlayer_V3 = 0;
                        UI_fire.Tip(UI_fire.Color_White, "跟上", Game.Player_V3, 1);
                        TeamSkill_on = false;
                        Game_ApcV3_num = 0;
                        transform.position = new Vector3(
                Game.Player_V3.x + Random.Range(-5, 5) / 10f,//x                                                                    
                Game.Player_V3.y + Random.Range(-5, 5) / 10f,//y
                0);//z

                    }
                }

                //大招
                if (Game.IsFire)
                {
                    // Skill flow: the zone check is done first, then the cooldown. When both pass,
                    // target selection is enabled and the tank waits up to 5 s for a picked
                    // position before cancelling.
                    if (TeamSkill_on)//开启状态
                    {
                        if (!Game.InSide_on)//禁止狙击区
                        {
                            if (TeamSkill_cd <= 0)
                            {
                                UI_button_move.TagSkill_on = true;
                                // Game.Zero_V3 means no position has been picked yet.
                                if (UI_button_move.TagSkill_v3 != Game.Zero_V3)//不为空
                                {
                                    // The damage value is set on the prefab's component, so the
                                    // instance created next copies it.
                                    TeamSkill_obj.GetComponent<Apc_LouisTank_Skill_obj>().Atk = 900;
                                    Instantiate(TeamSkill_obj, UI_button_move.TagSkill_v3, Quaternion.identity);
                                    UI_button_move.TagSkill_v3 = Game.Zero_V3;
                                    TeamSkill_on = false;
                                    UI_button_move.TagSkill_on = false;
                                    UI_fire.Tip(UI_fire.Color_White, "指定攻击位置，将发动导弹轰炸", this.transform.position, 2);

                                    // Cooldown starts only after a successful launch. A cancelled
                                    // or refused request does not cost cooldown.
                                    TeamSkill_cd = 60;
                                    TeamSkill_timer = 0;
                                }
                                TeamSkill_timer += Time.deltaTime;
                                if (TeamSkill_timer >= 5)
                                {
                                    TeamSkill_timer = 0;
                                    UI_button_move.TagSkill_v3 = Game.Zero_V3;
                                    TeamSkill_on = false;
                                    UI_button_move.TagSkill_on = false;
                                    UI_fire.Tip(UI_fire.Color_White, "取消连接", this.transform.position, 2);
                                }

                            }
                            else
                            {
                                UI_fire.Tip(UI_fire.Color_White, "灰鲸号导弹未准备 [" + TeamSkill_cd.ToString("0.0") + "s]", this.transform.position, 2);
                                TeamSkill_on = false;
                            }
                        }
                        else
                        {
                            UI_fire.Tip(UI_fire.Color_White, "无法连接灰鲸号", this.transform.position, 2);
                            TeamSkill_on = false;
                        }
                    }
                }


                // Recomputed every frame from the current slot, so losing a slot immediately
                // collapses the stop box to zero.
                Near_value = Game_ApcV3_num * 1.5f;//编队距离*距离阳性

                //被击中
                if (Hitting)
                {
                    Effect_track2.SetActive(false);

                    // Hitting clears one second after the last launch or after it is set.
                    Hittimer += Time.deltaTime;
                    if (Hittimer >= 1)
                    {
                        Hittimer = 0;
                        Hitting = false;
                    }
                }
                //Buff

                //回复时间
                if (Buff_spUp_on)
                {
                    Buff_spUp_timer += Time.deltaTime;
                    // Blocks a second heal for 0.5 s after one is applied.
                    if (Buff_spUp_timer >= 0.5f)
                    {
                        Buff_spUp_timer = 0;

                        Buff_spUp_on = false;
                    }
                }

                //被烟围住
                if (InSmoke_on)
                {
                    // OnTriggerStay2D sets InSmoke_on again while the tank stays in smoke. Because
                    // this timer is not reset there, the flag still expires every second and
                    // Miss_min returns to 0 until the next stay callback.
                    Miss_min = 20;
                    InSmoke_tiemr += Time.deltaTime;
                    if (InSmoke_tiemr >= 1)
                    {
                        InSmoke_tiemr = 0;
                        InSmoke_on = false;
                        Miss_min = 0;
                    }
                }

                //破甲
                if (Debuff_def_on)
                {
                    // Armor break halves effective defense for 5 s. A new hit resets the timer in
                    // OnTriggerEnter2D, extending it.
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
                    // Restores full defense as soon as no armor break is active.
                    Def_all_temp = Def_all_value;//无状态时静止
                }

                //移速下降
                if (Debuff_move_on)
                {
                    // While this 5 s slow is active, FixedUpdate neither turns nor moves the tank.
                    Debuff_move_timer += Time.deltaTime;
                    if (Debuff_move_timer >= 5)
                    {
                        Debuff_move_timer = 0;
                        Debuff_move_on = false;
                    }
                }

                //腐蚀
                if (Debuff_corrosion_on)
                {
                    // Corrosion lasts 5 s from its latest application.
                    Debuff_corrosion_timer += Time.deltaTime;
                    if (Debuff_corrosion_timer >= 5)
                    {
                        Debuff_corrosion_timer = 0;
                        Debuff_corrosion_on = false;
                    }

                    Debuff_corrosion_HitCd += Time.deltaTime;
                    // Each second removes Hp_max/60, i.e. 1000 of 60000, so one application deals
                    // about five ticks.
                    if (Debuff_corrosion_HitCd >= 1)
                    {
                        Debuff_corrosion_HitCd = 0;

                        Debuff_corrosion_temp = (int)(Hp_max / 60f);

                        Hp -= Debuff_corrosion_temp;
                        UI_fire.Tip(UI_fire.Color_Purple, "-" + Debuff_corrosion_temp, transform.position, 0);
                    }
                }

                //说话计时器
                if (BeHitSay_on)
                {
                    BeHitSay_timer += Time.deltaTime;
                    // Limits hit remarks to one per two seconds.
                    if (BeHitSay_timer >= 2)
                    {
                        BeHitSay_timer = 0;
                        BeHitSay_on = false;
                    }
                }

                // Readiness is recomputed every frame: false while cooling down or inside the
                // restricted zone, true otherwise. The team UI reads it in the slot block.
                if (TeamSkill_cd > 0)
                {
                    TeamSkill_cd -= Time.deltaTime;
                    TeamSkill_Ready = false;
                }
                if (Game.InSide_on)//禁止狙击区
                {
                    TeamSkill_Ready = false;
                }
                if (TeamSkill_cd <= 0 && !Game.InSide_on)//冷却完毕
                {
                    TeamSkill_Ready = true;
                }
            }

            // Checked even while the UI is closed and outside the Dead test, so the tank retires
            // on the frame HP reaches 0.
            if (Hp <= 0)
            {
                // HP is restored and saved before deactivation, so the next activation starts at
                // full HP.
                Hp = Hp_max;
                PlayerPrefs.SetInt("Apc_LouisTank_Hp", Hp_max);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);//生成死亡效果
                ShakeCamera.Zhendong = true;
                Game_Team.ReTurnV3();
                UI_fire.Tip(UI_fire.Color_White, Name + "：撤退！", transform.position, 1);
                // Clears a pending target selection so the UI does not stay in pick mode for a
                // tank that is gone.
                if (TeamSkill_on)
                {
                    TeamSkill_on = false;
                    UI_button_move.TagSkill_v3 = Game.Zero_V3;
                    UI_button_move.TagSkill_on = false;
                }

                //保存
                Game_Team.Apc_Louis_on = 0;
                PlayerPrefs.SetInt("Apc_Louis_on", 0);
                Game_Team.Apc_Louis_feel -= 5;
                PlayerPrefs.SetInt("Apc_Louis_feel", Game_Team.Apc_Louis_feel);


                gameObject.SetActive(false);//消失
            }
        }
    }


    /// <summary>
    /// Physics-rate steering and firing. It relies on toPlayer_V3, toNpc_V3 and See_Num computed in
    /// LateUpdate.
    /// </summary>
    void FixedUpdate()//固定间隔
    {

        //行动
        if (!UI_fire.UI_open)
        {
            if (!Dead)
            {
                //向玩家转向
                if (!Game.IsFire || toNpc_V3 > See_Num)//不开火 或 目标处于开火范围外时
                {
                    // Square test, not a circle. Inside a box of half-width Near_value around the
                    // player the tank stands still with tracks hidden.
                    if (transform.position.x <= Game.Player_V3.x + Near_value && transform.position.y <= Game.Player_V3.y + Near_value && transform.position.x >= Game.Player_V3.x - Near_value && transform.position.y >= Game.Player_V3.y - Near_value)
                    {
                        Effect_track2.SetActive(false);
                    }
                    else//当被定义坐标点不在判定范围内时
                    {
                        //很粗略的计算方法- -|||

                        //偏转角度
                        Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Game.Player_V3.y) / (transform.position.x - Game.Player_V3.x));

                        //左右修正趋势
                        if (transform.position.x - Game.Player_V3.x < 0)
                        {
                            Tank_rot_z_temp = Tank_rot_z_temp - 90;
                        }
                        else
                        {
                            Tank_rot_z_temp = Tank_rot_z_temp + 90;
                        }


                        if (!Speed_RD)
                        {
                            //移速判定
                            if (!Game.IsSceneHit_on || toPlayer_V3 < 2)
                            {
                                // Matches the player's current mode speed minus 0.3 so the tank
                                // trails slightly. For any other User_Num value, Speed keeps its
                                // previous value.
                                switch (Game.User_Num)
                                {
                                    case 0:
                                        Speed = Player.Move_Speed - 0.3f;
                                        break;
                                    case 1://人形状态
                                        Speed = Player_1.Human_MoveSpeed - 0.3f;
                                        break;
                                }
                            }
                            else//不在安全区时
                            {
                                // A fixed 3 is used only when IsSceneHit_on is set and the player
                                // is at least 2 away.
                                Speed = 3f;
                            }

                            Tank_rot_z = Tank_rot_z_temp;
                        }

                        if (Speed_RD)
                        {
                            // During a sway the tank reverses at 0.8 while angled 30° off the
                            // player heading, backing out of whatever it touched.
                            Speed = -0.8f;
                            switch (Rot_temp)
                            {
                                //左曲 右曲
                                case 0:
                                    Tank_rot_z = Tank_rot_z_temp + 30f;
                                    break;
                                case 1:
                                    Tank_rot_z = Tank_rot_z_temp - 30f;
                                    break;

                            }
                        }

                        //转向
                        if (!Debuff_move_on && !Hitting)//移速下降 每次不能转向
                        {
                            // Turns at most 70° per second toward the goal heading.
                            // MoveTowardsAngle takes the shorter way around 360°.
                            transform.localEulerAngles = new Vector3(
                       0,//x
                       0,//y
                       Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, (70f) * Time.deltaTime));//


                            //平移
                            transform.Translate(Vector3.up * Time.deltaTime * Speed);
                            Effect_track2.SetActive(true);
                        }
                    }
                }

                //开火
                if (Game.IsFire && toNpc_V3 <= See_Num && Tag_v3 != Game.Null_V3)//目标不为空 开火 当目标处于开火范围内时 且选定了目标
                {
                    //定义转向

                    //偏转角度
                    Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_v3.y) / (transform.position.x - Tag_v3.x));

                    //左右修正趋势
                    if (transform.position.x - Tag_v3.x < 0)
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp - 90;
                    }
                    else
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp + 90;
                    }



                    //攻击判定
                    if (toNpc_V3 > See_Num) { Firing = false; }
                    if (toNpc_V3 <= See_Num) { Firing = true; }




                    // Range bands use integer division: See_Num 18 gives 9 and 6, 22 gives 11 and
                    // 7. Beyond half range the tank heads straight in, between a third and a half
                    // it circles at ±60°, and inside a third it starts a sway.
                    if (!Speed_RD)
                    {
                        Speed = 1.2f;
                        if (toNpc_V3 > See_Num / 2)//第一段攻击范围
                        {
                            Tank_rot_z = Tank_rot_z_temp;
                        }
                        if (toNpc_V3 <= See_Num / 2 && toNpc_V3 > See_Num / 3)//第一段攻击范围
                        {
                            switch (Rot_temp)
                            {
                                //左曲 右曲
                                case 0:
                                    Tank_rot_z = Tank_rot_z_temp + 60f;
                                    break;
                                case 1:
                                    Tank_rot_z = Tank_rot_z_temp - 60f;
                                    break;

                            }
                        }
                        if (toNpc_V3 <= See_Num / 3)//第二段攻击范围
                        {
                            // Because Speed_RD becomes true here, the sway block just below runs
                            // in the same step and replaces this heading and speed with a ±10°
                            // reverse.
                            Speed_RD = true;
                            switch (Rot_temp)
                            {
                                //左急曲 右急曲
                                case 0:
                                    Tank_rot_z = Tank_rot_z_temp + 80f;
                                    break;
                                case 1:
                                    Tank_rot_z = Tank_rot_z_temp - 80f;
                                    break;

                            }
                        }
                    }
                    if (Speed_RD)
                    {
                        Speed = -0.8f;
                        switch (Rot_temp)
                        {
                            //左急曲 右急曲
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 10f;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 10f;
                                break;

                        }
                    }




                    if (!Debuff_move_on && !Hitting)//移速下降 不开火时不转向 每次不能转向
                    {
                        // Combat turns are slower than following, 40° instead of 70° per second.
                        transform.localEulerAngles = new Vector3(
                   0,//x
                   0,//y
                   Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, (40f) * Time.deltaTime));//


                        //平移
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        Effect_track2.SetActive(true);
                    }
                    else
                    {
                        Effect_track2.SetActive(false);
                    }


                    //发动攻击
                    if (Firing)
                    {
                        // Cooldowns only advance on physics steps while in range and firing, so
                        // leaving range pauses them rather than resetting them.
                        Hit_cd1 += Time.deltaTime;
                        Hit_cd2 += Time.deltaTime;
                        Hit_cd3 += Time.deltaTime;
                        Hit_cd4 += Time.deltaTime;
                    }
                    // Each mounted missile reappears partway through its cycle (6 of 12, 8 of 14,
                    // 10 of 16 s) as a visible reload cue.
                    if (Hit_cd1 >= 6)
                    {
                        obj_Bullet_Sky1.SetActive(true);
                    }
                    if (Hit_cd2 >= 8)
                    {
                        obj_Bullet_Sky2.SetActive(true);
                    }
                    if (Hit_cd3 >= 10)
                    {
                        obj_Bullet_Sky3.SetActive(true);
                    }


                    // Three launchers fire Bullet_Sky1 on staggered 12, 14 and 16 s cycles. Each
                    // launch sets Hitting, pausing movement for a second.
                    if (Hit_cd1 >= 12 && Firing && toNpc_V3 <= See_Num)
                    {
                        Hitting = true;
                        Instantiate(Bullet_Sky1, Hitdian_1.transform.position, Hitdian_1.transform.rotation);
                        Hit_cd1 = 0;
                        obj_Bullet_Sky1.SetActive(false);
                    }
                    if (Hit_cd2 >= 14 && Firing && toNpc_V3 <= See_Num)
                    {
                        Hitting = true;
                        Instantiate(Bullet_Sky1, Hitdian_2.transform.position, Hitdian_2.transform.rotation);
                        Hit_cd2 = 0;
                        obj_Bullet_Sky2.SetActive(false);
                    }
                    if (Hit_cd3 >= 16 && Firing && toNpc_V3 <= See_Num)
                    {
                        Hitting = true;
                        Instantiate(Bullet_Sky1, Hitdian_3.transform.position, Hitdian_3.transform.rotation);
                        Hit_cd3 = 0;
                        obj_Bullet_Sky3.SetActive(false);
                    }

                    // The twin Bullet_Sky2 shot fires every 3 s, but only when the target lies
                    // within 30° of the tank's facing. It does not set Hitting.
                    if (Hit_cd4 >= 3 && Vector3.Angle(Tag_v3 - transform.position, transform.up) <= 30f && Firing && toNpc_V3 <= See_Num)
                    {
                        Instantiate(Bullet_Sky2, Hitdian_4.transform.position, Hitdian_4.transform.rotation);
                        Instantiate(Bullet_Sky2, Hitdian_5.transform.position, Hitdian_5.transform.rotation);
                        Hit_cd4 = 0;
                    }


                }




            }
        }
    }


    /// <summary>
    /// Entry point for all hit, debuff, obstacle and buff contacts. Only flags, HP and timers
    /// change here; the update methods apply the effects.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)//触发器传如值
    {
        if (!Dead)
        {

            //被击中状态
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                if (!BeHitSay_on)
                {
                    BeHitSay_on = true;
                    UI_fire.Tip(UI_fire.Color_White, "专心战斗！", this.transform.position, 0);
                }
                UI_fire.Npc_Hp_on_retrun = true;
                UI_fire.Npc_Name = Name;
                UI_fire.Npc_Hp_bar_Hp = Hp;
                UI_fire.Npc_Hp_bar_HpMax = Hp_max;

            }


            //debuff
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", this.transform.position, 0);
                Debuff_def_on = true;
                Debuff_def_timer = 0;
            }
            if (other.CompareTag("Player_debuff_move"))
            {
                //玩家debuff  减速
                UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", this.transform.position, 0);

                Debuff_move_on = true;
                Debuff_move_timer = 0;
            }


            // Starts the contact timer that leads to a sway.
            if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))//如果标签为Scene Npc Player时
            {
                RD_on = true;
            }

            //怪物攻击
            if (other.CompareTag("Npc_Zhupao_Hit") || other.CompareTag("Npc_Fupao_Hit") || other.CompareTag("Npc_Se_Hit"))
            {
                // Miss roll: a hit lands when the 0..100 roll is at least Miss_min.
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    Behit_crit = Random.Range(0, 101);
                    if (Behit_crit >30)
                    {


                        // Damage scales by the unblocked fraction and is never below 1. E.g.
                        // Npc_Atk 1000 with Def_all 0.5 deals 500, or 750 on a critical.
                        Behit_atk = (int)(Game.Npc_Atk * (1f - Def_all));
                        Behit_atk = Mathf.Clamp(Behit_atk, 1, 99999999);
                        Hp -= Behit_atk;
                        UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);
                    }
                    if (Behit_crit <= 30)
                    {
                        // The 1.5 factor makes the product a double. The cast truncates, so 749.9
                        // becomes 749.
                        Behit_atk = (int)(Game.Npc_Atk * 1.5 * (1f - Def_all));
                        Behit_atk = Mathf.Clamp(Behit_atk, 1, 99999999);
                        Hp -= Behit_atk;
                        UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, this.transform.position, 0);
                    }

                    //被击中 动画
                    Apc_an.Play("BeHit_di");
                    // Only main-gun and Se hits produce a remark, and only outside the 2 s remark
                    // cooldown.
                    if (other.CompareTag("Npc_Zhupao_Hit") || other.CompareTag("Npc_Se_Hit"))
                    {
                        if (!BeHitSay_on)
                        {
                            BeHitSay_on = true;
                            UI_fire.Tip(UI_fire.Color_Red, "被击中！", this.transform.position, 0);
                        }
                    }
                }
                else
                {
                    UI_fire.Tip(UI_fire.Color_White, "Miss", this.transform.position, 0);
                }
            }



            //debuff
            if (other.CompareTag("Npc_debuff_def"))
            {
                // NPC debuffs roll against Miss_min too, so smoke also protects against them.
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "破甲", this.transform.position, 0);
                    Debuff_def_on = true;
                    Debuff_def_timer = 0;
                }
            }
            if (other.CompareTag("Npc_debuff_move"))
            {
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    //玩家debuff  减速
                    UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", this.transform.position, 0);

                    Debuff_move_on = true;
                    Debuff_move_timer = 0;
                }
            }
            if (other.CompareTag("Npc_debuff_corrosion"))
            {
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "腐蚀", this.transform.position, 0);
                    Debuff_corrosion_on = true;
                    Debuff_corrosion_timer = 0;
                }
            }

            //摇摆效果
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


            //Buff
            if (other.CompareTag("Apc_buff_spup"))
            {
                // Restores Apc_buff_spup × 3 HP, capped at Hp_max, at most once per 0.5 s.
                if (!Buff_spUp_on)
                {
                    Buff_spUp_on = true;
                    Hp = Mathf.Clamp(Hp + Game.Apc_buff_spup * 3, 0, Hp_max);
                    UI_fire.Tip(UI_fire.Color_Green, "装甲恢复：" + Game.Apc_buff_spup * 3, this.transform.position, 0);

                }
            }

        }
    }




    /// <summary>
    /// Leaving an obstacle stops the contact timer from zero and re-arms the Rot_temp flip. If
    /// another collider is still touched, OnTriggerStay2D sets RD_on again on its next call.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)//触发器出去时
    {
        if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))//如果标签为Scene Npc Player时
        {
            RD_on = false;
            RD_on_timer = 0;
            Rot_temp_on = false;
        }
    }




    /// <summary>
    /// Called each physics step during contact. It keeps RD_on set and refreshes the smoke flag
    /// that LateUpdate expires after a second.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)//触发器传如值
    {
        if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))//如果标签为Scene Npc Player时
        {
            RD_on = true;
        }

        if (other.CompareTag("inSmoke"))
        {
            InSmoke_on = true;
        }
    }





    /// <summary>
    /// Click reaction. Outside combat it opens dialogue 9046 if no dialogue is open. In combat it
    /// only shows a tip. While Game.Pet_UseSee_on is set, it shows the pet's reaction instead.
    /// </summary>
    void OnMouseDown()//鼠标点击
    {
        if (!UI_fire.UI_open)//商店、背包没打开时
        {
            
            if (!Game.Pet_UseSee_on)
            {
                if (!Game.IsFire)//没开火
                {
                    //打招呼
                    if (!UI_NpcSay.NpcSay_on)
                    {
                        UI_NpcSay.NpcSay_on = true;
                        UI_NpcSay.NpcSay_Num = 9046;
                    }
                }
                if (Game.IsFire)
                {
                    UI_fire.Tip(UI_fire.Color_White, "战斗中，不要分心", Game.Player_V3, 1);
                }
            }
            else
            {
                UI_fire.Tip(UI_fire.Color_White, "？", this.transform.position, 1);
                UI_fire.Tip(UI_fire.Color_White, "汪！", Game_Pet.Pet_v3, 1);
                UI_fire.Say_Dog1_on = true;
            }
            

            // The camera is pointed at the tank only when it is at least 2 units from the player,
            // using the last 0.2 s distance.
            if (toPlayer_V3 >= 2)
            {
                //对准相机
                MainCamera.LookAtTag(transform.position);
            }
        }
    }


}
