/*
 * Drives one allied companion that claims one of three shared team slots, follows the player
 * outside combat, and in combat wanders near the player and channels a timed skill, while enemy
 * trigger hits cost it health or apply debuffs. LateUpdate does the bookkeeping: every 0.2 s it
 * claims or refreshes its slot in Game and Game_Team, then ticks regeneration, buffs, debuffs and
 * cooldowns, and makes the unit retreat when health reaches zero. FixedUpdate reads values that
 * LateUpdate leaves behind, such as Near_value, Speed, Behitting and Debuff_dizzy_on, to decide
 * movement, animation and the skill. The trigger callbacks only set flags or change Hp; the clamp
 * happens later in LateUpdate. Clicking the unit opens its dialog or shows a tip.
 */
using UnityEngine;

public class Apc_Luka : MonoBehaviour
{
    /// <summary>
    /// Wander target for combat movement. It starts as Game.Null_V3 and FixedUpdate replaces it
    /// with a point near the player every 5 s, or right after the unit arrives.
    /// </summary>
    Vector3 Tag_v3 = Game.Null_V3;  //存储要不要巡回点
    /// <summary>
    /// ReTurnCD paces the 0.2 s bookkeeping tick. toPlayer_V3 is the distance to the player,
    /// refreshed on that tick and read by the catch-up teleport and by OnMouseDown.
    /// </summary>
    float ReTurnCD, toPlayer_V3,RotV3_z_temp;  //缓存识别cd
    int See_Num;
    /// <summary>
    /// Miss threshold on a roll of 0..100: a hit lands only when the roll is at least this value.
    /// At 30, 30 of the 101 outcomes miss; smoke raises the value to 80.
    /// </summary>
    int Miss_min = 30;
    float toNpc_V3;
    float Tank_rot_z;  //存储转向角度
    bool Behitting;  //正在受打
    float Behitting_timer;  //受打时间
    float Speed;  //行进速度
    public GameObject Hitdian;  //攻击点
    float Skill_Cd;  //技能cd
    float Skill_Timer;  //技能施放时间
    bool Skill_on;
    /// <summary>
    /// Counts landed hits since the last interrupt; FixedUpdate cancels the skill when it reaches
    /// 10.
    /// </summary>
    int Skill_stop;  //技能打断
    public GameObject Apc_Skill_obj1;
    public GameObject Apc_Skill_obj2;
    float Skill_on_timer;  //技能在施放的时间
    public GameObject Effect_skill_obj;  //技能在释放过程中的特效
    public GameObject Skill_Bar;  //技能进度条
    public GameObject Skill_BarTop;  //技能内部
    float timer_run;
    string Name;  //名字
    /// <summary>
    /// Static, so every instance of this class shares one Hp and one Hp_max.
    /// </summary>
    public static int Hp;  //生命值
    public static int Hp_max;  //最大生命值
    int Def_all_value; //定义当前防御
    int Def_all_temp;  //最终防御
    /// <summary>
    /// Damage reduction fraction, rebuilt every 0.2 s from Def_all_temp and Game.Game_Def.
    /// </summary>
    float Def_all;  //最终it防御判定
    float Save_timer;  //生命值自动增加
    public Animator Apc_an;  //动画
    int Behit_crit;  //被击爆击判定
    int Behit_atk;  //默认攻击力
    bool InSmoke_on;  //测试在烟雾内
    float InSmoke_tiemr;  //测试在烟雾内时间
    int Miss_temp;  //miss
    int Debuff_temp;  //debuff的不稳定
    bool Debuff_def_on, Debuff_dizzy_on, Debuff_poison_on;  //效果开启
    float Debuff_def_timer, Debuff_dizzy_timer, Debuff_poison_timer;  //效果时间
    float Debuff_poison_HitCd;  //中毒cd
    //-------------------------------------------------------------------------
    bool Dead;  //是否死亡
    float Dead_timer;  //死亡时间
    bool BeHitSay_on;
    float BeHitSay_timer;
    float Near_value;  //跟随玩家距离
    bool Wait_on;  //待机开关
    float Wait_cd;  //待机cd
    /// <summary>
    /// Team slot held by this unit: 0 means none, and 1 to 3 select which Game.ApcN_* and
    /// Game_Team.UI_apcN_* fields it writes.
    /// </summary>
    int Game_ApcV3_num;  //存储
    bool TeamSkill_on;  //队伍技能是否开启
    float TeamSkill_timer;  //队伍技能时间
    float TeamSkill_cd;  //队伍技能cd
    bool TeamSkill_Ready;  //队伍技能是否在准备期
    bool GoAway_on;  //离开
                     //-------------------------------------------------------------
    void Start()
    {
        Name = "卢卡";
        Hp_max = 6000;
        // Restores the Hp saved by the regeneration tick, or starts at full health when nothing is
        // saved yet.
        Hp = PlayerPrefs.GetInt("Apc_Luka_Hp", Hp_max);
        Def_all_value = 400;
        Skill_on = false;
        Dead = false;
        // The bar is only shown while a channel is running.
        Skill_Bar.SetActive(false);
        Game_ApcV3_num = 0;
        Game_Team.ReTurnV3();
    }
    void LateUpdate()
    {
        // Every timer below only advances inside this block, so all of them freeze while
        // UI_fire.UI_open is set.
        if (UI_fire.UI_open != true)
        {
            //-------------------------------------------------
            if ((ReTurnCD = ReTurnCD + Time.deltaTime) >= 0.2)
            {
                ReTurnCD = 0;
                //识别NPC与player的距离
                toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
                toNpc_V3 = Mathf.Sqrt((Tag_v3.x - this.transform.position.x) * (Tag_v3.x - this.transform.position.x) + (Tag_v3.y - this.transform.position.y) * (Tag_v3.y - this.transform.position.y));
                // Cases 1 to 3 refresh a slot that is already held; the default case claims one.
                switch (Game_ApcV3_num)
                {
                    case 1:
                        // While the slot still carries this name, the unit publishes its position,
                        // health and team-skill readiness for the team UI. It also consumes a
                        // skill request from the UI by turning it into TeamSkill_on.
                        if (Game.Apc1_name == Name)
                        {
                            Game.Apc1_V3 = this.transform.position;
                            Game_Team.UI_apc1_name = Name;
                            Game_Team.UI_apc1_hp = Hp;
                            Game_Team.UI_apc1_hpMax = Hp_max;
                            Game_Team.UI_apc1_TankOff = true;
                            Game_Team.UI_apc1_skill_can = TeamSkill_Ready;
                            if (Game_Team.UI_apc1_skill_on == true)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc1_skill_on = false;
                            }
                        }
                        // If another unit has taken the slot name, the slot drops to 0 so the
                        // default branch picks a new one on the next tick.
                        if (Game.Apc1_name != Name)
                        {
                            Game_ApcV3_num = 0;
                        }
                        break;
                    case 2:
                        if (Game.Apc2_name == Name)
                        {
                            Game.Apc2_V3 = this.transform.position;
                            Game_Team.UI_apc2_name = Name;
                            Game_Team.UI_apc2_hp = Hp;
                            Game_Team.UI_apc2_hpMax = Hp_max;
                            Game_Team.UI_apc2_TankOff = true;
                            Game_Team.UI_apc2_skill_can = TeamSkill_Ready;
                            if (Game_Team.UI_apc2_skill_on == true)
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
                            Game.Apc3_V3 = this.transform.position;
                            Game_Team.UI_apc3_name = Name;
                            Game_Team.UI_apc3_hp = Hp;
                            Game_Team.UI_apc3_hpMax = Hp_max;
                            Game_Team.UI_apc3_TankOff = true;
                            Game_Team.UI_apc3_skill_can = TeamSkill_Ready;
                            if (Game_Team.UI_apc3_skill_on == true)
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
                        // Slots are tested in the order 3, 2, 1, and each match overwrites
                        // Game_ApcV3_num, so the lowest free or already-named slot wins. Every
                        // free slot tested also gets this name written into it. Example: if only
                        // slot 2 is held by another unit, slot 3 is named first, then slot 1, and
                        // the unit ends up in slot 1.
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
                // Regeneration and heal pickups can push Hp past the maximum between ticks; this
                // clamp brings it back into range.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                // Reduction = defense / (Game_Def + defense). If Game.Game_Def were 400, full
                // defense 400 gives 400 / 800 = 0.5, so hits deal half damage. Armor break lowers
                // defense to 200, giving 200 / 600, about 0.33.
                Def_all = (float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp);
                if (Game.Boss_on != true)
                {
                    if (Game.Tank_Or_Human == 1)
                    {
                        See_Num = 8;
                    }
                    else
                    {
                        See_Num = 12;
                    }
                }
                else
                {
                    if (Game.Tank_Or_Human == 1)
                    {
                        See_Num = 10;
                    }
                    else
                    {
                        See_Num = 16;
                    }
                }
            }
            if (Dead != true)
            {
                // Once per second the unit regenerates Hp_max / 1000 using integer division, which
                // is 6 for 6000. It then saves Hp so a reload resumes from that value.
                if ((Save_timer = Save_timer + Time.deltaTime) >= 1)
                {
                    Save_timer = 0;
                    Hp = Hp + (int)(Hp_max / 1000);
                    PlayerPrefs.SetInt("Apc_Luka_Hp", Hp);
                }
                // While the recall flag is on, the unit is placed beside the recall point and
                // gives up its slot, so it claims one again on the next tick. The counter is
                // raised on every frame the flag stays on.
                if (Game_Team.Apc_ComeBack_on == true)
                {
                    Game_ApcV3_num = 0;
                    this.transform.position = new Vector3(Game_Team.Apc_ComeBack_V3.x + 0.1f, Game_Team.Apc_ComeBack_V3.y + 0.1f, 0);
                    Game_Team.Apc_ComeBack_Temp = Game_Team.Apc_ComeBack_Temp + 1;
                }
                // Outside combat, a team-skill request or a distance of 50 or more teleports the
                // unit beside the player and frees its slot. Zeroing toPlayer_V3 stops the jump
                // from repeating before the next distance tick.
                if (Game.IsFire != true)
                {
                    if (TeamSkill_on == true || toPlayer_V3 >= 50)
                    {
                        if (Debuff_dizzy_on != true)
                        {
                            toPlayer_V3 = 0;
                            UI_fire.Tip(UI_fire.Color_White, "跟上", Game.Player_V3, 1);
                            TeamSkill_on = false;
                            Game_ApcV3_num = 0;
                            this.transform.position = new Vector3(Game.Player_V3.x + 0.1f, Game.Player_V3.y + 0.1f, 0);
                        }
                    }
                }
                // In combat the team-skill request is only consumed. With no cooldown running, it
                // shows a tip and starts a 60 s cooldown; otherwise it shows the seconds left.
                // While the unit is dizzy the request stays pending, both here and for the
                // teleport.
                if(Game.IsFire && TeamSkill_on == true && Debuff_dizzy_on != true)
                {
                    TeamSkill_on = false;
                    if (TeamSkill_cd <= 0)
                    {
                        UI_fire.Tip(UI_fire.Color_White, "我还没有技能..", this.transform.position, 2);
                        TeamSkill_cd = 60;
                    }
                    else
                    {
                        UI_fire.Tip(UI_fire.Color_White, "未准备 [" + TeamSkill_cd.ToString("0.0") + "s]", this.transform.position, 2);
                    }
                }
                // Safe mode slows the unit and tightens its follow box. Near_value grows with the
                // slot so followers stop at staggered distances: slot 2 gives 1.5 outside safe
                // mode and 0.7 inside it, while slot 0 gives 0.5 and 0.1.
                if (Game.Safe_on != true)
                {
                    Speed = 1.8f;
                    Near_value = 0.5f + (float)Game_ApcV3_num * 0.5f;
                }
                if (Game.Safe_on == true)
                {
                    Speed = 0.5f;
                    Near_value = 0.1f + (float)Game_ApcV3_num * 0.3f;
                }
                //---------------------------------------受打后摇
                if (Behitting == true)
                {
                    // Hit stagger lasts 0.1 s; while Behitting is set, FixedUpdate does not move
                    // the unit.
                    if ((Behitting_timer = Behitting_timer + Time.deltaTime) >= 0.1)
                    {
                        Behitting_timer = 0;
                        Behitting = false;
                    }
                }
                // OnTriggerStay2D sets InSmoke_on on each physics step inside smoke but never
                // resets this timer. The flag therefore clears after 1 s of accumulated time,
                // Miss_min returns to 30, and the next stay call sets the flag again.
                if (InSmoke_on == true)
                {
                    Miss_min = 80;
                    if ((InSmoke_tiemr = InSmoke_tiemr + Time.deltaTime) >= 1)
                    {
                        InSmoke_tiemr = 0;
                        InSmoke_on = false;
                        Miss_min = 30;
                    }
                }
                //-------------------------debuff
                if (Debuff_def_on == true)
                {
                    // Armor break halves base defense for 5 s using integer division, so 400
                    // becomes 200.
                    Def_all_temp = (int)Def_all_value / 2;
                    if ((Debuff_def_timer = Debuff_def_timer + Time.deltaTime) >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                // This check comes after the timer, so on the frame the debuff expires full
                // defense is already restored.
                if (Debuff_def_on != true)
                {
                    Def_all_temp = Def_all_value;
                }
                if (Debuff_dizzy_on == true)
                {
                    // Dizziness replays the Dead animation every frame for 5 s and plays BeHit
                    // once on recovery. FixedUpdate, OnMouseDown and both teleports skip their
                    // work while it lasts.
                    Apc_an.Play("Dead");
                    if ((Debuff_dizzy_timer = Debuff_dizzy_timer + Time.deltaTime) >= 5)
                    {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                        Apc_an.Play("BeHit");
                    }
                }
                if (Debuff_poison_on == true)
                {
                    // Poison lasts 5 s and ticks once per second for Hp_max / 60, which is 100 at
                    // 6000. The tick timer is not cleared when the debuff ends, so leftover time
                    // carries into the next poisoning.
                    if ((Debuff_poison_timer = Debuff_poison_timer + Time.deltaTime) >= 5)
                    {
                        Debuff_poison_timer = 0;
                        Debuff_poison_on = false;
                    }
                    if ((Debuff_poison_HitCd = Debuff_poison_HitCd + Time.deltaTime) >= 1)
                    {
                        Debuff_poison_HitCd = 0;
                        int Right_poison = (int)(Hp_max / 60);
                        Hp = Hp - Right_poison;
                        UI_fire.Tip(UI_fire.Color_Purple, "-" + Right_poison, this.transform.position, 0);
                    }
                }
                if (BeHitSay_on == true)
                {
                    if ((BeHitSay_timer = BeHitSay_timer + Time.deltaTime) >= 2)
                    {
                        BeHitSay_timer = 0;
                        BeHitSay_on = false;
                    }
                }
                // The team-skill cooldown counts down here, and TeamSkill_Ready is the value the
                // slot tick publishes to the team UI.
                if (TeamSkill_cd > 0)
                {
                    TeamSkill_cd = TeamSkill_cd - Time.deltaTime;
                    TeamSkill_Ready = false;
                }
                if (TeamSkill_cd <= 0)
                {
                    TeamSkill_Ready = true;
                }
            }
            // This check sits outside the Dead check. Hp is refilled and saved, and Apc_Luka_on is
            // set to 0 in both Game_Team and PlayerPrefs. Apc_Luka_feel drops by 5 and is saved,
            // and disabling the object stops these update calls.
            if (Hp <= 0)
            {
                Hp = Hp_max;
                PlayerPrefs.SetInt("Apc_Luka_Hp", Hp_max);
                Game_Team.ReTurnV3();
                UI_fire.Tip(UI_fire.Color_White, Name + "：撤退！", this.transform.position, 1);
                Game_Team.Apc_Luka_on = 0;
                PlayerPrefs.SetInt("Apc_Luka_on", 0);
                Game_Team.Apc_Luka_feel = Game_Team.Apc_Luka_feel - 5;
                PlayerPrefs.SetInt("Apc_Luka_feel", Game_Team.Apc_Luka_feel);
                this.gameObject.SetActive(false);
            }
        }
    }
    //------------------------------------------------------------------------------
    void FixedUpdate()
    {
        // Movement runs on the physics step, where Time.deltaTime returns the fixed step. Nothing
        // moves while the UI is open, after death, or while the unit is dizzy.
        if (UI_fire.UI_open != true && Dead != true && Debuff_dizzy_on != true)
        {
            if (Game.IsFire != true)
            {
                //重置技能
                Skill_on = false;
                // Leaving combat cancels any channel. Setting timer_run to 5 makes the first
                // combat step pick a wander point at once, and Skill_Cd = 10 makes the skill start
                // channeling on that same step.
                Skill_Bar.SetActive(false);
                timer_run = 5;
                Skill_Cd = 10;
                // The unit follows only when it leaves an axis-aligned square of half-width
                // Near_value around the player, not a circle.
                if (this.transform.position.x > Game.Player_V3.x + Near_value || this.transform.position.y > Game.Player_V3.y + Near_value || this.transform.position.x < Game.Player_V3.x - Near_value || this.transform.position.y < Game.Player_V3.y - Near_value)
                {
                    // Atan of dy/dx gives the line's angle within plus or minus 90 degrees. The
                    // ±90 correction picks the side and turns this into a z rotation whose local
                    // up axis points at the player, which is the axis Translate moves along.
                    // Example: with the player straight to the right, atan(0) = 0 and dx < 0, so z
                    // = -90 and up faces +x.
                    Tank_rot_z = Mathf.Rad2Deg * Mathf.Atan((this.transform.position.y - Game.Player_V3.y) / (this.transform.position.x - Game.Player_V3.x));
                    if (this.transform.position.x - Game.Player_V3.x < 0)
                    {
                        Tank_rot_z = Tank_rot_z - 90;
                    }
                    else
                    {
                        Tank_rot_z = Tank_rot_z + 90;
                    }
                    if (Skill_on != true && UI_NpcSay.NpcSay_on != true && Behitting != true)
                    {
                        // At 1000 degrees per second, the turn is close to instant.
                        this.transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(this.transform.localEulerAngles.z, Tank_rot_z, 1000 * Time.deltaTime));
                        this.transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        if (Game.Safe_on != true)
                        {
                            Apc_an.Play("Run");
                        }
                        if (Game.Safe_on == true)
                        {
                            Apc_an.Play("Move");
                        }
                        Wait_on = false;
                    }
                }
                else
                {
                    // After 1 s inside the box, the idle animation plays once. Wait_on stops it
                    // from replaying each step and is cleared as soon as the unit moves again.
                    if (Wait_on != true)
                    {
                        if ((Wait_cd = Wait_cd + Time.deltaTime) >= 1)
                        {
                            Wait_cd = 0;
                            Wait_on = true;
                            if (Game.Safe_on != true)
                            {
                                Apc_an.Play("Wait");
                            }
                            if (Game.Safe_on == true)
                            {
                                Apc_an.Play("Stand");
                            }
                        }
                    }
                }
            }
            if (Game.IsFire == true)
            {
                // Combat behaviour only runs when Game.Near_ToNpc is 20 or less.
                if (Game.Near_ToNpc <= 20)
                {
                    if (Skill_on != true && UI_NpcSay.NpcSay_on != true && Behitting != true)
                    {
                        // Random.Range with int arguments excludes the maximum, so each offset is
                        // -2, -1, 0 or 1.
                        if ((timer_run = timer_run + Time.deltaTime) >= 5)
                        {
                            timer_run = 0;
                            Tag_v3 = new Vector3(Game.Player_V3.x + Random.Range(-2, 2), Game.Player_V3.y + Random.Range(-2, 2), Game.Player_V3.z);
                        }
                        //移动
                        if (this.transform.position.x > Tag_v3.x + 0.1 || this.transform.position.y > Tag_v3.y + 0.1 || this.transform.position.x < Tag_v3.x - 0.1 || this.transform.position.y < Tag_v3.y - 0.1)
                        {
                            // Uses the same heading math as the follow branch, aimed at Tag_v3
                            // with an arrival box of 0.1.
                            Tank_rot_z = Mathf.Rad2Deg * Mathf.Atan((this.transform.position.y - Tag_v3.y) / (this.transform.position.x - Tag_v3.x));
                            if (this.transform.position.x - Tag_v3.x < 0)
                            {
                                Tank_rot_z = Tank_rot_z - 90;
                            }
                            else
                            {
                                Tank_rot_z = Tank_rot_z + 90;
                            }
                            this.transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(this.transform.localEulerAngles.z, Tank_rot_z, 1000 * Time.deltaTime));
                            this.transform.Translate(Vector3.up * Time.deltaTime * Speed);
                            Apc_an.Play("Run");
                        }
                        else
                        {
                            Apc_an.Play("Wait");
                            // Setting timer_run to 5 on arrival forces a new wander point on the
                            // next step.
                            timer_run = 5;
                        }
                    }
                    //技能时间
                    if (Skill_on == true)
                    {
                        // A channel lasts 3 s. The bar fills as Skill_Timer / 3 and an effect
                        // spawns every 0.3 s at Hitdian. On completion Apc_Skill_obj1 spawns and
                        // Skill_Cd restarts at 0, so the next channel begins 10 s later. Movement
                        // is blocked while Skill_on is set.
                        Skill_Bar.SetActive(true);
                        Skill_BarTop.transform.localScale = new Vector3(Mathf.Clamp(Skill_Timer / 3, 0, 1), 1, 1);
                        Apc_an.Play("Hit");
                        if ((Skill_on_timer = Skill_on_timer + Time.deltaTime) >= 0.3f)
                        {
                            Skill_on_timer = 0;
                            Instantiate(Effect_skill_obj, Hitdian.transform.position, Hitdian.transform.rotation);
                        }
                        if ((Skill_Timer = Skill_Timer + Time.deltaTime) >= 3)
                        {
                            Skill_Timer = 0;
                            Skill_on = false;
                            Skill_Cd = 0;
                            UI_fire.Tip(UI_fire.Color_White, Name + "：去吧！", this.transform.position, 1);
                            Instantiate(Apc_Skill_obj1, Hitdian.transform.position, Hitdian.transform.rotation);
                        }
                    }
                    //技能开始cd
                    if (Skill_on != true)
                    {
                        Skill_Bar.SetActive(false);
                        if ((Skill_Cd = Skill_Cd + Time.deltaTime) >= 10f)
                        {
                            Skill_Cd = 0;
                            Skill_on = true;
                        }
                    }
                    // Every landed hit raises Skill_stop, whether the unit is channeling or not.
                    // At 10 the channel is cancelled and Skill_Cd is set to 5, so the next cast
                    // comes 5 s later instead of 10, and a new wander point is forced.
                    if (Skill_stop >= 10)
                    {
                        Skill_stop = 0;
                        Skill_Cd = 5f;
                        Skill_on = false;
                        Skill_Timer = 0;
                        timer_run = 5;
                    }
                }
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (Dead != true)
        {
            // An enemy shot first rolls 0..100 against Miss_min. A second roll of 0..30 (31 of 101
            // outcomes) is a critical at 1.5 times damage. Damage is Npc_Atk * (1 - Def_all) with
            // a minimum of 1. Example: Npc_Atk 1000 with Def_all 0.5 gives 500, or 750 on a
            // critical.
            if (other.CompareTag("Npc_Zhupao_Hit") || other.CompareTag("Npc_Fupao_Hit") || other.CompareTag("Npc_Se_Hit"))
            {
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    Behit_crit = Random.Range(0, 101);//被爆击判定
                    if (Behit_crit > 30)
                    {
                        Behit_atk = Mathf.Clamp((int)((int)Game.Npc_Atk * (1 - Def_all)), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);
                    }
                    if (Behit_crit <= 30)
                    {
                        Behit_atk = Mathf.Clamp((int)((int)Game.Npc_Atk * 1.5 * (1 - Def_all)), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, this.transform.position, 0);
                    }
                    // The unit staggers and the hit counts toward the interrupt even while
                    // channeling; only the BeHit animation is skipped then, so the channel
                    // animation keeps playing.
                    if (Skill_on != true && Debuff_dizzy_on != true)
                    {
                        Apc_an.Play("BeHit");
                    }
                    Behitting = true;
                    Skill_stop = Skill_stop + 1;
                }
                //如果miss
                if (Miss_temp < Miss_min)
                {
                    UI_fire.Tip(UI_fire.Color_White, "Miss", this.transform.position, 0);
                }
            }
            //-------------------------------
            if (other.CompareTag("Npc_debuff_def"))
            {
                // Armor break and poison need the miss roll to fail and then a 1-in-5 roll, where
                // 0..4 must equal 0. Dizziness below needs only the miss roll. Applying a debuff
                // again restarts its 5 s timer.
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    Debuff_temp = Random.Range(0, 5);
                    if (Debuff_temp == 0)
                    {
                        UI_fire.Tip(UI_fire.Color_Red, "破甲", this.transform.position, 0);
                        Debuff_def_on = true;
                        Debuff_def_timer = 0;
                    }
                }
            }
            if (other.CompareTag("Npc_debuff_dizzy"))
            {
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "昏眩", this.transform.position, 0);
                    Debuff_dizzy_on = true;
                    Debuff_dizzy_timer = 0;
                }
            }
            if (other.CompareTag("Npc_debuff_poison") || other.CompareTag("Npc_debuff_corrosion"))
            {
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    Debuff_temp = Random.Range(0, 5);
                    if (Debuff_temp == 0)
                    {
                        UI_fire.Tip(UI_fire.Color_Red, "中毒", this.transform.position, 0);
                        Debuff_poison_on = true;
                        Debuff_poison_timer = 0;
                    }
                }
            }
            // Heal pickups skip the miss roll; any overheal is trimmed by the clamp on the next
            // 0.2 s tick.
            if (other.CompareTag("Apc_buff_hpup"))
            {
                Hp = Hp + Game.Apc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "生命恢复：" + Game.Apc_buff_hpup, this.transform.position, 0);
            }
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (Dead != true)
        {
            // Runs on each physics step while the unit overlaps smoke, keeping InSmoke_on set for
            // the smoke timer in LateUpdate.
            if (other.CompareTag("inSmoke"))
            {
                InSmoke_on = true;
            }
        }
    }
    void OnMouseDown()
    {
        // While Game.Pet_UseSee_on is set, a click shows tips at this unit and at the pet instead
        // of opening dialog 9051. Otherwise the dialog opens only outside combat when no dialog is
        // open, and in combat the click just shows a tip. The camera pans to the unit when it is 2
        // or more away, using the distance from the last 0.2 s tick.
        if (UI_fire.UI_open != true && Debuff_dizzy_on != true)
        {
            if (Game.Pet_UseSee_on != true)
            {
                if (Game.IsFire != true && UI_NpcSay.NpcSay_on != true)
                {
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 9051;
                }

                if (Game.IsFire == true)
                {
                    UI_fire.Tip(UI_fire.Color_White, "战斗中，不要分心", Game.Player_V3, 1);
                }
            }
            if (Game.Pet_UseSee_on == true)
            {
                UI_fire.Tip(UI_fire.Color_White, "？", this.transform.position, 1);
                UI_fire.Tip(UI_fire.Color_White, "汪！", Game_Pet.Pet_v3, 1);
                UI_fire.Say_Dog1_on = true;
            }
            if (toPlayer_V3 >= 2)
            {
                MainCamera.LookAtTag(this.transform.position);
            }
        }
    }
}
