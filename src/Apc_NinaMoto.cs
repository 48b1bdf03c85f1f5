/*
 * Runs one allied unit that trails the player outside combat and skirmishes with a target NPC in
 * combat. LateUpdate keeps the unit's follow slot in the shared Game and Game_Team tables,
 * refreshes its distances every 0.2 s, and ticks every buff, debuff, skill, evasion and retreat
 * timer. FixedUpdate reads those flags and distances to steer, move and spawn bullets. Trigger
 * callbacks raise the hit, debuff, evasion and collision flags that the update methods later time
 * out. HP sits in a static field, is written to PlayerPrefs once a second and is read back in
 * Start, so it survives reloads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Apc_NinaMoto : MonoBehaviour
{
    /// <summary>
    /// Current target position. It starts as Game.Null_V3, and FixedUpdate will not enter combat
    /// while it equals that value.
    /// </summary>
    Vector3 Tag_v3 = Game.Null_V3;
    /// <summary>
    /// ReTurnCD collects frame time so the slot and distance refresh runs at most every 0.2 s.
    /// toPlayer_V3 is the XY distance to the player from the last refresh, so it is stale between
    /// refreshes.
    /// </summary>
    float ReTurnCD, toPlayer_V3, RotV3_z_temp;
    /// <summary>
    /// Combat radius in world units: 0 while Game.IsSceneHit_on is set, otherwise 15, or 18 while a
    /// boss is active. The fire range and the approach bands are fractions of this value.
    /// </summary>
    int See_Num;//发现NPC后会追踪

    float toNpc_V3;//坦克与NPC距离
    /// <summary>
    /// Tank_rot_z is the heading the body eases toward each physics step. Tank_rot_z_temp is the
    /// raw heading straight at the player or target before any offset is added.
    /// </summary>
    float Tank_rot_z, Tank_rot_z_temp, Paotai_rot_z;//坦克与炮台朝向

    //移动及旋转
    public GameObject Paotai_1, Paotai_2;//炮台图像
    float angle;//方向计算
    float Speed;//移动速度
    /// <summary>
    /// Collision avoidance. RD_on counts contact time up to RD_on_timer2 (1 or 2 s); Speed_RD then
    /// backs the unit up for 1 s while it turns.
    /// </summary>
    bool Speed_RD;//随机转圈
    /// <summary>
    /// Always 0 or 1. It picks the side (+ or −) of every heading offset and of the sideways dash,
    /// and each new contact flips it.
    /// </summary>
    int Rot_temp;//随机左转右转
    bool Rot_temp_on;
    bool RD_on;//随机转圈
    float RD_on_timer, RD_on_timer2;
    float RD_timer;

    //马达发动
    public GameObject Effect_track;

    //履带痕迹    
    float Track_timer;
    public GameObject Effect_track2;

    //开火
    bool Firing;
    float Fire_timer;
    public Animator fire1_an, fire2_an, fire3_an, fire4_an, fireSE_an;

    //子弹
    public GameObject Hitdian_1, Hitdian_2, Hitdian_3, Hitdian_4;//子弹打出的位置
    public GameObject Bullet_1, Bullet_2;//子弹预制体
    /// <summary>
    /// Starts at 0.2, which is above the 0.15 threshold, so the first left-gun shot fires on the
    /// first aimed frame. The other gun timers start at 0 and wait a full interval.
    /// </summary>
    float Hit_cd_1 = 0.2f;
    float Hit_cd_2;
    float Hit_cd1;
    float Hit_cd2;

    //子弹特效
    public GameObject Hitdian_se_1, Hitdian_se_2, Hitdian_se_3, Hitdian_se_4;
    public GameObject Bullet_se_1, Bullet_se_2, Bullet_se_3;
    /// <summary>
    /// Compared against 15 / TeamSkill_value², which is 15 s normally and 3.75 s while the team
    /// skill is active.
    /// </summary>
    float Hit_cd_se;

    string Name;
    /// <summary>
    /// Static, so every instance of this class shares one value, and other classes can read it.
    /// </summary>
    public static int Hp;//血量
    public static int Hp_max;//最大血量
    /// <summary>
    /// Not a percentage. Def_all turns it into a fraction of incoming damage through Game.Game_Def.
    /// </summary>
    int Def_all_value;//最大减伤100
    int Def_all_temp;//当前减伤
    float Def_all;//减伤计算

    float Save_timer;//存档计数器

    int Behit_crit;
    int Behit_atk;

    bool Buff_spUp_on;
    float Buff_spUp_timer;

    bool InSmoke_on;
    float InSmoke_tiemr;//烟雾计数器
    /// <summary>
    /// Evasion threshold against a 0–100 roll. It is 30 normally and 80 while in smoke; the team
    /// skill doubles it when damage is rolled.
    /// </summary>
    int Miss_min = 30;
    int Miss_temp;

    bool Debuff_move_on;
    float Debuff_move_timer;
    bool Debuff_def_on;
    float Debuff_def_timer;
    bool Debuff_corrosion_on;
    float Debuff_corrosion_timer;
    float Debuff_corrosion_HitCd;
    int Debuff_corrosion_temp;

    int Moto_miss;
    bool Moto_Behit;
    float Moto_Behit_timer;
    float Moto_Fire_timer;//开火计时器

    /// <summary>
    /// Set by triggers. It is consumed only inside the combat branch of FixedUpdate, so outside
    /// combat it stays pending.
    /// </summary>
    bool ShanXian_on;//闪现
    public GameObject di;
    float ShanXian_timer;//闪现计时器
    public GameObject Canying_obj;//残影预制体
    /// <summary>
    /// Set when the special volley fires. For 0.5 s it blocks movement and the dash and turns off
    /// the trail effects.
    /// </summary>
    bool Hitting;
    float Hitting_timer;//位置限制计时器
    /// <summary>
    /// True means the attack phase, in which firing is allowed. False means the unit turns about
    /// 160° away and holds fire.
    /// </summary>
    bool RunAndHit;//进攻撤退
    float RunAndHit_timer;//战术方案计时器
    int RunAndHit_timer_temp;
    public GameObject Effect_dead;
    bool Dead = false;//死亡
    float Dead_timer;//死亡计时器

    //对话节约计数 start
    bool BeHitSay_on = false;//被击中对话开关
    float BeHitSay_timer = 0;//被击中对话计时器
    //对话节约计数 stop

    //跟随时防止NULL点 start
    float Near_value;
    /// <summary>
    /// 0 means no follow slot; 1–3 is the claimed slot. The value is copied into Near_value, the
    /// half-size of the stop box around the player.
    /// </summary>
    int Game_ApcV3_num;
    //跟随时防止NULL点 stop

    //跟随属性改变
    bool TeamSkill_on;
    float TeamSkill_timer;
    /// <summary>
    /// 2 while the skill timer runs and 1 otherwise. It multiplies combat speed, turn rate and
    /// evasion, and shortens the special volley cooldown.
    /// </summary>
    float TeamSkill_value;
    float TeamSkill_cd;
    bool TeamSkill_Ready;

    /// <summary>
    /// Prepares the unit before its first update. It restores saved HP, defaulting to the full
    /// 18000 when no key exists, rolls the first avoidance delay and turn side, and clears all
    /// state flags. Setting Game_ApcV3_num to 0 makes the first refresh go through the
    /// slot-claiming case.
    /// </summary>
    void Start()
    {
        Name = "尼娜";//角色名
        Hp_max = 18000;
        Hp = PlayerPrefs.GetInt("Apc_NinaMoto_Hp", Hp_max);
        Def_all_value = 1000;//最大减伤100

        // The int overload of Random.Range excludes the max, so this yields 1 or 2.
        RD_on_timer2 = Random.Range(1, 3);
        // Yields 0 or 1, matching the two cases used for Rot_temp.
        Rot_temp = Random.Range(0, 2);
        Firing = false;
        Speed_RD = false;
        Rot_temp_on = false;
        RD_on = false;
        Dead = false;
        ShanXian_on = false;
        Hitting = false;
        RunAndHit = false;
        BeHitSay_on = false;
        BeHitSay_timer = 0;

        Effect_track2.SetActive(false);
        di.GetComponent<TrailRenderer>().enabled = false;

        Game_ApcV3_num = 0;
        Game_Team.ReTurnV3();
    }

    /// <summary>
    /// Frame-rate bookkeeping for the unit; all of it is skipped while UI_fire.UI_open is set. Slot
    /// publishing, distances, damage reduction and See_Num refresh on a 0.2 s cadence. Targeting,
    /// timers and the skill run every frame while the unit is alive. The HP-zero exit runs last.
    /// FixedUpdate depends on the distances and flags computed here.
    /// </summary>
    void LateUpdate()
    {
        //跟随指令，固定数值
        if (!UI_fire.UI_open)
        {
            // The increment and the test share one expression, so the timer advances every frame
            // and fires at most once per 0.2 s.
            if ((ReTurnCD += Time.deltaTime) >= 0.2)
            {
                ReTurnCD = 0;

                // Uses only x and y; z is ignored for both distances.
                toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                toNpc_V3 = Mathf.Sqrt((Tag_v3.x - transform.position.x) * (Tag_v3.x - transform.position.x) + (Tag_v3.y - transform.position.y) * (Tag_v3.y - transform.position.y));
                switch (Game_ApcV3_num)
                {
                    // While this unit owns slot 1, it publishes its position and HP to the team
                    // UI. It also takes over a pending skill request from the UI and clears that
                    // request so it is handled once.
                    case 1:
                        if (Game.Apc1_name == Name)
                        {
                            Game.Apc1_V3 = transform.position;
                            Game_Team.UI_apc1_name = Name;
                            Game_Team.UI_apc1_hp = Hp;
                            Game_Team.UI_apc1_hpMax = Hp_max;
                            Game_Team.UI_apc1_TankOff = false;//不留炮台
                            Game_Team.UI_apc1_skill_can = TeamSkill_Ready;
                            if (Game_Team.UI_apc1_skill_on)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc1_skill_on = false;
                            }
                        }
                        // If another name has taken the slot, the unit drops to 0 and reclaims a
                        // slot on the next refresh.
                        if (Game.Apc1_name != Name)
                        {
                            Game_ApcV3_num = 0;//放弃位置1
                        }
                        break;
                    case 2:
                        if (Game.Apc2_name == Name)
                        {
                            Game.Apc2_V3 = transform.position;
                            Game_Team.UI_apc2_name = Name;
                            Game_Team.UI_apc2_hp = Hp;
                            Game_Team.UI_apc2_hpMax = Hp_max;
                            Game_Team.UI_apc2_TankOff = false;//不留炮台
                            Game_Team.UI_apc2_skill_can = TeamSkill_Ready;
                            if (Game_Team.UI_apc2_skill_on)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc2_skill_on = false;
                            }
                        }
                        if (Game.Apc2_name != Name)
                        {
                            Game_ApcV3_num = 0;//放弃位置2
                        }
                        break;
                    case 3:
                        if (Game.Apc3_name == Name)
                        {
                            Game.Apc3_V3 = transform.position;
                            Game_Team.UI_apc3_name = Name;
                            Game_Team.UI_apc3_hp = Hp;
                            Game_Team.UI_apc3_hpMax = Hp_max;
                            Game_Team.UI_apc3_TankOff = false;//不留炮台
                            Game_Team.UI_apc3_skill_can = TeamSkill_Ready;
                            if (Game_Team.UI_apc3_skill_on)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc3_skill_on = false;
                            }
                        }
                        if (Game.Apc3_name != Name)
                        {
                            Game_ApcV3_num = 0;//放弃位置3
                        }
                        break;
                    // Claims a slot that is free or already named for this unit. The tests run in
                    // the order 3, 2, 1, and each match overwrites Game_ApcV3_num, so when several
                    // qualify, slot 1 wins.
                    default:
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
                }//跟随系统判断优化

                // Keeps HP in 0..Hp_max after the corrosion, damage and healing applied since the
                // last refresh.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);

                // Fractional damage reduction. For example, if Game.Game_Def were 1000, full
                // armour of 1000 gives 1000/2000 = 0.5, and armour halved to 500 gives 500/1500 ≈
                // 0.33.
                Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);

                //战斗范围限制
                if (Game.IsSceneHit_on)
                {
                    See_Num = 0;
                }
                if (!Game.IsSceneHit_on)
                {
                    if (!Game.Boss_on)
                    {
                        See_Num = 15;
                    }
                    else
                    {
                        See_Num = 18;
                    }
                }
            }

            //未死亡
            if (!Dead)
            {
                // A locked target is used only when both its name and its position are set.
                // Otherwise the target is the nearest NPC.
                if (Game.TagLock_NpcName != string.Empty && Game.TagLock_NpcV3 != Game.Zero_V3)
                {
                    Tag_v3 = Game.TagLock_NpcV3;
                }
                else
                {
                    Tag_v3 = Game.Near_NpcV3;
                }//跟随最近一个NPC

                // Contact must last RD_on_timer2 seconds before the unit reverses. A new 1–2 s
                // delay is rolled for the next contact.
                if (RD_on)
                {
                    if ((RD_on_timer += Time.deltaTime) >= RD_on_timer2)
                    {
                        RD_on_timer = 0;
                        Speed_RD = true;
                        RD_on = false;
                        RD_on_timer2 = Random.Range(1, 3);
                    }
                }
                if (Speed_RD)
                {
                    if ((RD_timer += Time.deltaTime) >= 1)
                    {
                        RD_timer = 0;
                        Speed_RD = false;
                    }
                }

                // Persists HP once per second under the same key that Start reads.
                if ((Save_timer += Time.deltaTime) >= 1)
                {
                    Save_timer = 0;
                    PlayerPrefs.SetInt("Apc_NinaMoto_Hp", Hp);//每秒保存一次
                }

                // While the recall flag is set, the unit jumps to within −0.5..+0.4 of the recall
                // point on each axis and increments the shared counter. The slot is also cleared
                // so it is reclaimed.
                if (Game_Team.Apc_ComeBack_on)
                {
                    Game_ApcV3_num = 0;
                    di.GetComponent<TrailRenderer>().enabled = false;
                    transform.position = new Vector3(Game_Team.Apc_ComeBack_V3.x + (Random.Range(-5, 5) / 10.0f), Game_Team.Apc_ComeBack_V3.y + (Random.Range(-5, 5) / 10.0f), 0);
                    transform.localEulerAngles = new Vector3(0, 0, Tank_rot_z);
                    Game_Team.Apc_ComeBack_Temp++;
                }

                // Outside combat, a skill request or falling 50 or more units behind teleports the
                // unit next to the player. toPlayer_V3 is zeroed so the teleport does not repeat
                // before the next distance refresh.
                if (!Game.IsFire)
                {
                    if (TeamSkill_on || toPlayer_V3 >= 50)
                    {
                        toPlayer_V3 = 0;
                        UI_fire.Tip(UI_fire.Color_White, "跟上", Game.Player_V3, 1);
                        TeamSkill_on = false;
                        Game_ApcV3_num = 0;
                        transform.position = new Vector3(Game.Player_V3.x + (Random.Range(-5, 5) / 10.0f), Game.Player_V3.y + (Random.Range(-5, 5) / 10.0f), 0);//自动跟随
                    }
                }
                else
                {
                    // In combat, a skill request starts a 15 s burst with a 60 s cooldown. If the
                    // cooldown is still running, the request is dropped after showing the
                    // remaining time.
                    if (TeamSkill_on)
                    {
                        if (TeamSkill_cd <= 0)
                        {
                            TeamSkill_timer = 15;
                            // Setting the volley timer to 15 reaches the cooldown at once, so the
                            // first special volley can fire on the next aimed physics step.
                            Hit_cd_se = 15;
                            TeamSkill_on = false;
                            UI_fire.Tip(UI_fire.Color_White, "火力全开", transform.position, 2);
                            TeamSkill_cd = 60;
                        }
                        else
                        {
                            UI_fire.Tip(UI_fire.Color_White, "技能未恢复 [" + TeamSkill_cd.ToString("0.0") + "s]", transform.position, 2);
                            TeamSkill_on = false;
                        }
                    }
                }
                Near_value = Game_ApcV3_num;

                if (Hitting)
                {
                    // Track marks stay off during the 0.5 s lock after a special volley.
                    Effect_track2.SetActive(false);
                    if ((Hitting_timer += Time.deltaTime) >= 0.5f)
                    {
                        Hitting_timer = 0;
                        Hitting = false;
                    }
                }

                if (Buff_spUp_on)
                {
                    if ((Buff_spUp_timer += Time.deltaTime) >= 0.5f)
                    {
                        Buff_spUp_timer = 0;
                        Buff_spUp_on = false;
                    }
                }

                //烟雾计时
                if (InSmoke_on)
                {
                    // Reasserted every frame while in smoke. The unit is marked in smoke again by
                    // OnTriggerStay2D, so the 1 s countdown only completes after leaving the
                    // smoke.
                    Miss_min = 80;
                    if ((InSmoke_tiemr += Time.deltaTime) >= 1)
                    {
                        InSmoke_tiemr = 0;
                        InSmoke_on = false;
                        Miss_min = 30;
                    }
                }

                //破甲计时
                if (Debuff_def_on)
                {
                    // Written every frame rather than once, so the armour goes back to full in the
                    // same frame the 5 s timer ends.
                    Def_all_temp = Def_all_value / 2;//减半
                    if ((Debuff_def_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (!Debuff_def_on)
                {
                    Def_all_temp = Def_all_value;//恢复
                }

                //减速计时
                if (Debuff_move_on)
                {
                    if ((Debuff_move_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_move_timer = 0;
                        Debuff_move_on = false;
                    }
                }

                //腐蚀计时
                if (Debuff_corrosion_on)
                {
                    if ((Debuff_corrosion_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_corrosion_timer = 0;
                        Debuff_corrosion_on = false;
                    }
                    if ((Debuff_corrosion_HitCd += Time.deltaTime) >= 1)
                    {
                        Debuff_corrosion_HitCd = 0;
                        Debuff_corrosion_temp = (int)(Hp_max / 60.0f);
                        Hp -= Debuff_corrosion_temp;
                        UI_fire.Tip(UI_fire.Color_Purple, "-" + Debuff_corrosion_temp, transform.position, 0);
                    }
                }

                if (BeHitSay_on)
                {
                    if ((BeHitSay_timer += Time.deltaTime) >= 2)
                    {
                        BeHitSay_timer = 0;
                        BeHitSay_on = false;
                    }
                }

                if (Moto_Behit)
                {
                    // After an evaded hit, firing stays off for 0.5 s.
                    Firing = false;
                    if ((Moto_Behit_timer += Time.deltaTime) >= 0.5)
                    {
                        Moto_Behit_timer = 0;
                        Moto_Behit = false;
                    }
                }

                if (RunAndHit)
                {
                    // Retreat ends after RunAndHit_timer_temp seconds. Random.Range(2, 3) with
                    // ints returns 2, so each later retreat lasts 2 s.
                    if ((RunAndHit_timer += Time.deltaTime) >= RunAndHit_timer_temp)
                    {
                        RunAndHit_timer_temp = Random.Range(2, 3);
                        RunAndHit_timer = 0;
                        RunAndHit = false;
                    }
                }
                // The attack phase lasts 3–5 s. Being more than 10 units from the target also
                // switches straight to attack. With the initial threshold of 0, the first frame
                // switches to attack immediately.
                if (!RunAndHit)
                {
                    if ((RunAndHit_timer += Time.deltaTime) >= RunAndHit_timer_temp || toNpc_V3 > 10)
                    {
                        RunAndHit_timer_temp = Random.Range(3, 6);
                        RunAndHit_timer = 0;
                        RunAndHit = true;
                    }
                }

                if (TeamSkill_timer > 0)
                {
                    TeamSkill_timer -= Time.deltaTime;
                    TeamSkill_value = 2;
                }
                if (TeamSkill_timer <= 0)
                {
                    TeamSkill_value = 1;
                }

                // The cooldown also counts down while the target is outside See_Num. The skill
                // shows as ready only when the cooldown has expired and the target is inside the
                // radius.
                if (TeamSkill_cd > 0 || toNpc_V3 > See_Num)
                {
                    TeamSkill_cd -= Time.deltaTime;
                    TeamSkill_Ready = false;
                }
                if (TeamSkill_cd <= 0 && toNpc_V3 <= See_Num)
                {
                    TeamSkill_Ready = true;
                }
            }

            // Checked even when the unit is dead. The unit is removed from the team, HP is saved
            // back at full for its next activation, the affinity value drops by 5, and the object
            // is disabled.
            if (Hp <= 0)
            {
                Hp = Hp_max;
                PlayerPrefs.SetInt("Apc_NinaMoto_Hp", Hp_max);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                Game_Team.ReTurnV3();
                UI_fire.Tip(UI_fire.Color_White, Name + "：撤退！", transform.position, 1);
                Game_Team.Apc_Nina_on = 0;
                PlayerPrefs.SetInt("Apc_Nina_on", 0);
                Game_Team.Apc_Nina_feel -= 5;
                PlayerPrefs.SetInt("Apc_Nina_feel", Game_Team.Apc_Nina_feel);

                gameObject.SetActive(false);
            }

        }

    }


    /// <summary>
    /// Physics-step movement and attacks. It is skipped while UI_fire.UI_open is set or the unit is
    /// dead. The follow branch runs outside combat or when the target is beyond See_Num. The combat
    /// branch needs combat, a target inside See_Num and a target that is not Game.Null_V3.
    /// Distances come from the last LateUpdate refresh.
    /// </summary>
    void FixedUpdate()
    {
        //战斗指令，固定数值
        if (!UI_fire.UI_open && !Dead)
        {
            if (!Game.IsFire || toNpc_V3 > See_Num)
            {
                // Moves only while outside a square of half-size Near_value around the player.
                // Inside that square the unit stops, so units in slot 1 settle within 1 unit of
                // the player and units in slot 3 within 3.
                if (transform.position.x > Game.Player_V3.x + Near_value || transform.position.y > Game.Player_V3.y + Near_value || transform.position.x < Game.Player_V3.x - Near_value || transform.position.y < Game.Player_V3.y - Near_value)//防止滑动抖动
                {
                    // Converts atan(dy/dx) to degrees, then shifts it by ±90 so that transform.up
                    // points at the player. For example, with the player directly to the right, dx
                    // < 0 and dy = 0, giving 0 − 90 = −90, and a −90° z rotation turns up toward
                    // +x.
                    Tank_rot_z_temp = 180 / Mathf.PI * Mathf.Atan((transform.position.y - Game.Player_V3.y) / (transform.position.x - Game.Player_V3.x));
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
                        // Matches the current player type's speed minus 0.1. When the scene flag
                        // is set and the unit is at least 2 units away, it uses a fixed 3 instead.
                        if (!Game.IsSceneHit_on || toPlayer_V3 < 2f)
                        {
                            switch (Game.User_Num)
                            {
                                case 0:
                                    Speed = Player.Move_Speed - 0.1f;
                                    break;
                                case 1:
                                    Speed = Player_1.Human_MoveSpeed - 0.1f;
                                    break;
                            }
                        }
                        else
                        {
                            Speed = 3f;
                        }
                        Tank_rot_z = Tank_rot_z_temp;
                    }

                    if (Speed_RD)
                    {
                        // The unit backs up while angling 30° to the side chosen by Rot_temp.
                        Speed = -0.8f;//减速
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
                    if (!Debuff_move_on && !Hitting)//无法移动Debuff
                    {
                        // Turns at up to 300°/s toward the heading and then moves along the unit's
                        // own up axis.
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));//平滑旋转
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        Effect_track2.SetActive(true);//开启履带残痕
                    }
                }
                else
                {
                    Effect_track2.SetActive(false);//停止履带残痕
                }
            }

            // Combat steering uses the same atan-plus-90 heading, this time aimed at the target.
            if (Game.IsFire && toNpc_V3 <= See_Num && Tag_v3 != Game.Null_V3)
            {
                Tank_rot_z_temp = 180 / Mathf.PI * Mathf.Atan((transform.position.y - Tag_v3.y) / (transform.position.x - Tag_v3.x));
                if (transform.position.x - Tag_v3.x < 0)
                {
                    Tank_rot_z_temp = Tank_rot_z_temp - 90;
                }
                else
                {
                    Tank_rot_z_temp = Tank_rot_z_temp + 90;
                }
                Moto_Fire_timer += Time.deltaTime;

                if (!Speed_RD)
                {
                    // Combat speed is 1.8, or 3.6 during the team skill.
                    Speed = 1.8f * TeamSkill_value;

                    // See_Num is an int, so these bands use integer division. With 15 the bands
                    // are >7, 5–7 and ≤5; with 18 they are >9, 6–9 and ≤6. Closer bands re-roll a
                    // 10° or 20° side offset at most once per second, and the offset holds in
                    // between.
                    if (toNpc_V3 > See_Num / 2)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                    }
                    if (toNpc_V3 <= See_Num / 2 && toNpc_V3 > See_Num / 3 && Moto_Fire_timer > 1)
                    {
                        Moto_Fire_timer = 0;
                        switch (Rot_temp)
                        {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 10;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 10;
                                break;
                        }
                    }
                    if (toNpc_V3 <= See_Num / 3 && Moto_Fire_timer > 1)
                    {
                        Moto_Fire_timer = 0;
                        switch (Rot_temp)
                        {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 20;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 20;
                                break;
                        }
                    }
                    // Firing is enabled only in the attack phase and not during the post-evasion
                    // pause.
                    if (!Moto_Behit && RunAndHit) { Firing = true; }

                    // In retreat, the unit heads about 160° away from the target and holds fire.
                    if (!RunAndHit)
                    {
                        switch (Rot_temp)
                        {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 160;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 160;
                                break;
                        }
                        Firing = false;
                    }
                }

                if (Speed_RD)
                {
                    Speed = -0.8f * TeamSkill_value;//减速
                    Firing = false;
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
                if (!Debuff_move_on && !Hitting)//无法旋转移动Debuff
                {
                    // Turns at 120°/s, or 240°/s during the team skill.
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 120 * TeamSkill_value * Time.deltaTime));//平滑旋转
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    Effect_track2.SetActive(true);//开启履带残痕
                }
                else
                {
                    Effect_track2.SetActive(false);//停止履带残痕
                }

                // The guns need the target within 20° of the nose, the firing flag and a range of
                // See_Num / 1.5 (10 or 12). Bullet_1 spawns at two points every 0.15 s and
                // Bullet_2 at the other two every 0.2 s.
                if (Vector3.Angle(Tag_v3 - transform.position, transform.up) <= 20 && Firing && toNpc_V3 <= (See_Num / 1.5f))
                {
                    if ((Hit_cd_1 += Time.deltaTime) >= 0.15)
                    {
                        Instantiate(Bullet_1, Hitdian_1.transform.position, Hitdian_1.transform.rotation);
                        fire1_an.Play("fire");
                        Hit_cd_1 = 0;
                    }

                    if ((Hit_cd_2 += Time.deltaTime) >= 0.15)
                    {
                        Instantiate(Bullet_1, Hitdian_2.transform.position, Hitdian_2.transform.rotation);
                        fire1_an.Play("fire");
                        Hit_cd_2 = 0;
                    }

                    if ((Hit_cd1 += Time.deltaTime) >= 0.2)
                    {
                        Instantiate(Bullet_2, Hitdian_3.transform.position, Hitdian_3.transform.rotation);
                        fire3_an.Play("fire");
                        Hit_cd1 = 0;
                    }

                    if ((Hit_cd2 += Time.deltaTime) >= 0.2)
                    {
                        Instantiate(Bullet_2, Hitdian_4.transform.position, Hitdian_4.transform.rotation);
                        fire4_an.Play("fire");
                        Hit_cd2 = 0;
                    }
                }

                // The special volley needs a 60° cone, the same range and the cooldown. It spawns
                // each of the three prefabs at each of the four points, 12 objects in total, and
                // then locks movement through Hitting.
                if ((Hit_cd_se += Time.deltaTime) >= (15f / TeamSkill_value / TeamSkill_value) && Vector3.Angle(Tag_v3 - transform.position, transform.up) <= 60 && toNpc_V3 <= (See_Num / 1.5f))
                {
                    Hit_cd_se = 0;
                    Hitting = true;
                    Instantiate(Bullet_se_1, Hitdian_se_1.transform.position, Hitdian_se_1.transform.rotation);
                    Instantiate(Bullet_se_1, Hitdian_se_2.transform.position, Hitdian_se_2.transform.rotation);
                    Instantiate(Bullet_se_1, Hitdian_se_3.transform.position, Hitdian_se_3.transform.rotation);
                    Instantiate(Bullet_se_1, Hitdian_se_4.transform.position, Hitdian_se_4.transform.rotation);

                    Instantiate(Bullet_se_2, Hitdian_se_1.transform.position, Hitdian_se_1.transform.rotation);
                    Instantiate(Bullet_se_2, Hitdian_se_2.transform.position, Hitdian_se_2.transform.rotation);
                    Instantiate(Bullet_se_2, Hitdian_se_3.transform.position, Hitdian_se_3.transform.rotation);
                    Instantiate(Bullet_se_2, Hitdian_se_4.transform.position, Hitdian_se_4.transform.rotation);

                    Instantiate(Bullet_se_3, Hitdian_se_1.transform.position, Hitdian_se_1.transform.rotation);
                    Instantiate(Bullet_se_3, Hitdian_se_2.transform.position, Hitdian_se_2.transform.rotation);
                    Instantiate(Bullet_se_3, Hitdian_se_3.transform.position, Hitdian_se_3.transform.rotation);
                    Instantiate(Bullet_se_3, Hitdian_se_4.transform.position, Hitdian_se_4.transform.rotation);
                }

                Paotai_rot_z = 180 / Mathf.PI * Mathf.Atan((transform.position.y - Tag_v3.y) / (transform.position.x - Tag_v3.x));
                if (transform.position.x - Tag_v3.x < 0)
                {
                    Paotai_rot_z = Paotai_rot_z - 90;
                }
                else
                {
                    Paotai_rot_z = Paotai_rot_z + 90;
                }
                // Consumes a pending dash by pushing the Rigidbody2D 3 units/s sideways, spawning
                // Canying_obj and enabling the trail on di. The dash waits while Hitting is set.
                if (ShanXian_on && !Hitting)
                {
                    switch (Rot_temp)
                    {
                        case 0:
                            GetComponent<Rigidbody2D>().velocity = transform.right * 3;//闪现移速
                            break;
                        case 1:
                            GetComponent<Rigidbody2D>().velocity = transform.right * -3;//闪现移速
                            break;
                    }
                    Instantiate(Canying_obj, transform.position, transform.rotation);
                    di.GetComponent<TrailRenderer>().enabled = true;
                    ShanXian_timer = 0;
                    ShanXian_on = false;
                }

                ShanXian_timer += Time.deltaTime;
                // The dash trail is hidden 2 s after the dash, or as soon as a special volley
                // fires.
                if (ShanXian_timer >= 2 || Hitting)
                {
                    di.GetComponent<TrailRenderer>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Handles every trigger contact while the unit is alive. Player projectiles only open this
    /// unit's HP bar. NPC projectiles roll evasion and then damage. Debuff tags start 5 s timers.
    /// Obstacle tags arm avoidance. Every contact may flip the turn side once.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!Dead)//未死亡
        {
            // A Tip contact queues a sideways dash.
            if (other.CompareTag("Tip"))//闪亮提示 闲置时
            {
                ShanXian_on = true;
            }

            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                if (!BeHitSay_on)
                {
                    BeHitSay_on = true;
                    UI_fire.Tip(UI_fire.Color_White, "专心战斗！", transform.position, 0);
                }

                // Player fire does no damage here; it only points the shared NPC HP bar at this
                // unit.
                UI_fire.Npc_Hp_on_retrun = true;
                UI_fire.Npc_Name = Name;
                UI_fire.Npc_Hp_bar_Hp = Hp;
                UI_fire.Npc_Hp_bar_HpMax = Hp_max;
            }
            if (other.CompareTag("Player_debuff_def"))//破甲
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                Debuff_def_on = true;
                Debuff_def_timer = 0;
            }
            if (other.CompareTag("Player_debuff_move"))//减速
            {
                UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position, 0);
                Debuff_move_on = true;
                Debuff_move_timer = 0;
            }

            if ((other.CompareTag("Scene")) || (other.CompareTag("Npc")) || (other.CompareTag("Player")) || (other.CompareTag("Apc")))
            {
                RD_on = true;
            }

            if (other.CompareTag("Npc_Zhupao_Hit") || other.CompareTag("Npc_Fupao_Hit") || other.CompareTag("Npc_Se_Hit"))
            {
                // The roll is 0–100 inclusive. A roll of 10 or less also queues a dash. A roll at
                // or below Miss_min × TeamSkill_value evades and pauses firing. For example, a
                // threshold of 160 in smoke during the skill evades every hit.
                Moto_miss = Random.Range(0, 101);
                if (Moto_miss <= 10)//闪避
                {
                    UI_fire.Tip(UI_fire.Color_White, "Miss", transform.position, 0);
                    ShanXian_on = true;
                }
                if (Moto_miss <= Miss_min * TeamSkill_value)//闪避
                {
                    UI_fire.Tip(UI_fire.Color_White, "Miss", transform.position, 0);
                    Moto_Behit = true;
                }

                if (Moto_miss > Miss_min * TeamSkill_value)
                {
                    Behit_crit = Random.Range(0, 101);
                    // A roll of 31–100 deals normal damage and 0–30 deals 1.5×, both reduced by
                    // Def_all and never below 1. For example, Npc_Atk 1000 with Def_all 0.5 deals
                    // 500, or 750 on a crit.
                    if (Behit_crit > 30)
                    {
                        Behit_atk = Mathf.Clamp((int)(Game.Npc_Atk * (1.0f - Def_all)), 1, 99999999);
                        Hp -= Behit_atk;
                        UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                    }
                    if (Behit_crit <= 30)
                    {
                        Behit_atk = Mathf.Clamp((int)(Game.Npc_Atk * 1.5 * (1.0f - Def_all)), 1, 99999999);
                        Hp -= Behit_atk;
                        UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                    }

                    if (other.CompareTag("Npc_Zhupao_Hit") || other.CompareTag("Npc_Se_Hit"))
                    {
                        if (!BeHitSay_on)
                        {
                            BeHitSay_on = true;
                            UI_fire.Tip(UI_fire.Color_Red, "被击中！", transform.position, 1);
                        }
                    }
                }
            }
            // NPC debuffs land only when the roll is at least Miss_min: 71 of 101 rolls normally,
            // and 21 of 101 in smoke. Each hit that lands restarts the 5 s timer.
            if (other.CompareTag("Npc_debuff_def"))//破甲
            {
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp >= Miss_min)//闪避
                {
                    UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                    Debuff_def_on = true;
                    Debuff_def_timer = 0;
                }
            }
            if (other.CompareTag("Npc_debuff_move"))//减速
            {
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp >= Miss_min)//闪避
                {
                    UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position, 0);
                    Debuff_move_on = true;
                    Debuff_move_timer = 0;
                }
            }
            if (other.CompareTag("Npc_debuff_corrosion"))//腐蚀
            {
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp >= Miss_min)//闪避
                {
                    UI_fire.Tip(UI_fire.Color_Red, "腐蚀", transform.position, 0);
                    Debuff_corrosion_on = true;
                    Debuff_corrosion_timer = 0;
                }
            }

            // Flips the turn side once per contact. Setting Rot_temp_on in the first block stops
            // the second block from flipping it back. OnTriggerExit2D clears Rot_temp_on for the
            // next contact.
            if (!Rot_temp_on && (Rot_temp == 0))
            {
                Rot_temp_on = true;
                Rot_temp = 1;
            }
            if (!Rot_temp_on && (Rot_temp == 1))
            {
                Rot_temp_on = true;
                Rot_temp = 0;
            }

            if (other.CompareTag("Apc_buff_spup"))
            {
                // Heals 3 × Game.Apc_buff_spup, capped at Hp_max, at most once per 0.5 s window.
                if (!Buff_spUp_on)
                {
                    Buff_spUp_on = true;
                    Hp = Mathf.Clamp(Hp + Game.Apc_buff_spup * 3, 0, Hp_max);
                    UI_fire.Tip(UI_fire.Color_Green, "装甲恢复：" + Game.Apc_buff_spup * 3, transform.position, 0);
                }
            }
        }
    }
    /// <summary>
    /// Leaving an obstacle cancels pending avoidance, resets its delay and allows the next contact
    /// to flip the turn side.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if ((other.CompareTag("Scene")) || (other.CompareTag("Npc")) || (other.CompareTag("Player")) || (other.CompareTag("Apc")))
        {
            RD_on = false;
            RD_on_timer = 0;
            Rot_temp_on = false;

        }
    }

    //碰撞状态
    private void OnTriggerStay2D(Collider2D other)
    {
        // Staying against an obstacle keeps avoidance armed and forces the attack phase.
        if ((other.CompareTag("Scene")) || (other.CompareTag("Npc")) || (other.CompareTag("Player")) || (other.CompareTag("Apc")))
        {
            RD_on = true;
            RunAndHit = true;
        }
        if (other.CompareTag("inSmoke"))//子弹触发烟雾
        {
            // OnTriggerStay2D keeps setting this each frame, so the LateUpdate smoke timer only
            // expires about 1 s after leaving the smoke.
            InSmoke_on = true;
        }
    }

    /// <summary>
    /// Click handling is ignored while UI_fire.UI_open is set. Outside combat, with no dialogue
    /// already open, a click opens dialogue 9045. In combat it shows a tip at the player. While
    /// Game.Pet_UseSee_on is set, it shows the pet reaction instead. A click from 2 or more units
    /// away also moves the camera to the unit.
    /// </summary>
    void OnMouseDown()
    {
        if (!UI_fire.UI_open)
        {
            if (!Game.Pet_UseSee_on)
            {
                if (!Game.IsFire && !UI_NpcSay.NpcSay_on)
                {
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 9045;
                }

                if (Game.IsFire)
                {
                    UI_fire.Tip(UI_fire.Color_White, "战斗中，不要分心", Game.Player_V3, 1);
                }
            }
            else
            {
                UI_fire.Tip(UI_fire.Color_White, "？", transform.position, 1);
                UI_fire.Tip(UI_fire.Color_White, "汪！", Game_Pet.Pet_v3, 1);
                UI_fire.Say_Dog1_on = true;
            }
            if (toPlayer_V3 >= 2)
            {
                MainCamera.LookAtTag(transform.position);
            }
        }
    }

}
