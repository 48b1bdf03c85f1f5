/*
 * Drives an allied tank companion that follows the player, fights the current target and publishes
 * its state into shared static fields. Each LateUpdate claims or keeps one of three team slots
 * (Game.ApcN_name and ApcN_V3) and mirrors position, HP and skill readiness into Game_Team's UI
 * fields. It also ticks buff and debuff timers, saves HP to PlayerPrefs every second and handles
 * death. FixedUpdate moves the hull and turret: toward the player outside combat, or around Tag_v3
 * when a target is within See_Num, spawning bullets from four muzzle points. The trigger callbacks
 * apply incoming damage, dodge rolls and debuffs, and flag contacts that start a one-second
 * reversing move.
 */
using UnityEngine;

public class Apc_KaluoTank : MonoBehaviour {

    /// <summary>
    /// Accumulates frame time so the slot, distance, defence and range block runs once every 0.2 s
    /// instead of every frame.
    /// </summary>
    float ReTurnCD;//计时
    /// <summary>
    /// Planar (x, y) distance to Game.Player_V3, refreshed every 0.2 s; it is zeroed after a follow
    /// teleport so the same check cannot fire again before the next refresh.
    /// </summary>
    float toPlayer_V3;
    float RotV3_z_temp;

    /// <summary>
    /// Engagement radius: 0 while Game.IsSceneHit_on, otherwise 15, or 18 when Game.Boss_on.
    /// FixedUpdate fights only when toNpc_V3 &lt;= See_Num.
    /// </summary>
    int See_Num;

    /// <summary>
    /// Planar distance to Tag_v3, refreshed with toPlayer_V3.
    /// </summary>
    float toNpc_V3;
    /// <summary>
    /// Heading the hull turns toward. Tank_rot_z_temp holds the raw bearing to the player or target
    /// before any side offset is added.
    /// </summary>
    float Tank_rot_z;
    float Tank_rot_z_temp;

    public GameObject Paotai_rot;
    float Paotai_rot_z;

    /// <summary>
    /// Forward speed along the hull's local up axis. A negative value backs the tank up.
    /// </summary>
    float Speed;
    /// <summary>
    /// True while the tank reverses at -1.5 with a 30 degree side offset. LateUpdate clears it
    /// after 1 s.
    /// </summary>
    bool Speed_RD;

    /// <summary>
    /// Picks the side of the heading offsets: 0 adds degrees and 1 subtracts them. Rot_temp_on
    /// allows only one flip per contact, until OnTriggerExit2D clears it.
    /// </summary>
    int Rot_temp = 0;
    bool Rot_temp_on = false;

    /// <summary>
    /// Set while touching scene, NPC, player or APC colliders. Once RD_on_timer reaches
    /// RD_on_timer2, a reverse (Speed_RD) starts.
    /// </summary>
    bool RD_on;
    float RD_on_timer;
    float RD_on_timer2 = 0;
    float RD_timer;

    public GameObject Effect_track;
    float Track_timer;

    public GameObject Effect_track2;

    bool Firing;
    float Fire_timer;

    public Animator fire1_an;
    public Animator fire2_an;
    public Animator fire3_an;
    public Animator fire4_an;

    public GameObject Hitdian_1;
    public GameObject Hitdian_2;
    public GameObject Hitdian_3;
    public GameObject Hitdian_4;

    public GameObject Bullet_1;
    public GameObject Bullet_2;

    float Hit_cd2;

    float Hit_cd1;
    float Hit_cd3;
    float Hit_cd4;

    string Name;

    /// <summary>
    /// Static, so every instance of this class reads and writes the same HP pool.
    /// </summary>
    public static int Hp;//当前
    public static int Hp_max;//最大

    /// <summary>
    /// Base defence. Def_all_temp is this value, or half of it under armour break. Def_all = temp /
    /// (Game.Game_Def + temp); for example, with Game_Def at 1800, 1800 gives 0.5 and the halved
    /// 900 gives 900/2700 ≈ 0.333.
    /// </summary>
    int Def_all_value;//防值

    int Def_all_temp;//防值
    float Def_all;//防率

    float Save_timer;//存档计时器

    //受击属性
    int Behit_crit;

    int Behit_atk;
    bool Buff_spUp_on;
    float Buff_spUp_timer;

    bool InSmoke_on;
    float InSmoke_tiemr;

    /// <summary>
    /// An incoming hit or debuff lands when Random.Range(0, 101) &gt;= Miss_min. At 0 every hit
    /// lands; at 40 only 61 of the 101 outcomes land.
    /// </summary>
    int Miss_min;//0,0无，40有

    int Miss_temp;
    //受debuff影响
    bool Debuff_move_on;
    float Debuff_move_timer;

    bool Debuff_auto_on;
    float Debuff_auto_timer;

    bool Debuff_def_on;
    float Debuff_def_timer;

    bool Debuff_corrosion_on;
    float Debuff_corrosion_timer;
    float Debuff_corrosion_HitCd;
    int Debuff_corrosion_temp;

    bool Hitting;
    float Hitting_timer;

    public GameObject Effect_dead;
    //死亡
    bool Dead;
    float Dead_timer;

    /// <summary>
    /// Limits the 'being hit' and 'stay focused' tips to one every 2 s.
    /// </summary>
    bool BeHitSay_on;//t2
    float BeHitSay_timer;

    //队友标签/坐标
    float Near_value = 0;

    /// <summary>
    /// Position the tank aims and steers at in combat. It starts as Game.Null_V3 until LateUpdate
    /// picks a target.
    /// </summary>
    Vector3 Tag_v3 = Game.Null_V3;
    /// <summary>
    /// 0 means no team slot is held; 1 to 3 is the slot whose Game.ApcN fields this tank keeps
    /// updated.
    /// </summary>
    int Game_ApcV3_num;

    //有技能，开炮增强（20炮弹）cd 60s
    bool TeamSkill_on;
    /// <summary>
    /// Request flag raised from the team UI slot's skill button. It is consumed the same frame: out
    /// of combat it causes a follow teleport, in combat it tries to arm the special rounds.
    /// </summary>
    float TeamSkill_timer;

    /// <summary>
    /// Counts down in LateUpdate. TeamSkill_Ready is true only once it reaches 0 or less.
    /// </summary>
    float TeamSkill_cd;//60s
    bool TeamSkill_Ready;

    public GameObject TeamSkill_bullet_obj;
    /// <summary>
    /// Special rounds left. Both main guns draw from this one counter, so arming gives 20 shells in
    /// total between them.
    /// </summary>
    int TeamSkill_bullet_value;//20

    /// <summary>
    /// Hp_max is assigned before the PlayerPrefs read, so a tank with no saved HP starts at 32000.
    /// </summary>
    void Start()
    {
        Name = "卡洛";

        Hp_max = 32000;
        Hp = PlayerPrefs.GetInt("Apc_KaluoTank_Hp", Hp_max);

        Def_all_value = 1800;

        // Random.Range with ints excludes the upper bound, so the first reverse delay is 1 or 2 s
        // and Rot_temp starts at 0 or 1.
        RD_on_timer2 = Random.Range(1, 3);
        Rot_temp = Random.Range(0, 2);

        Firing = false;
        Speed_RD = false;

        Rot_temp_on = false;
        RD_on = false;
        Dead = false;

        Hitting = false;
        BeHitSay_on = false;
        BeHitSay_timer = 0;

        Effect_track2.SetActive(false);
        Game_ApcV3_num = 0;

        Game_Team.ReTurnV3();
    }
    /// <summary>
    /// All per-frame logic, death included, is skipped while UI_fire.UI_open is set.
    /// </summary>
    void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            if ((ReTurnCD += Time.deltaTime) >= 0.2)
            {
                ReTurnCD = 0;

                // Only x and y are used; z is ignored.
                toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                toNpc_V3 = Mathf.Sqrt((Tag_v3.x - transform.position.x) * (Tag_v3.x - transform.position.x) + (Tag_v3.y - transform.position.y) * (Tag_v3.y - transform.position.y));

                // Slot state machine. A held slot is kept only while Game.ApcN_name still equals
                // Name; otherwise the tank drops back to 0 and reclaims a slot on the next tick.
                switch (Game_ApcV3_num)
                {
                    case 1:
                        // While the slot is held, position, HP and skill readiness are pushed to
                        // the UI every 0.2 s. A pending UI skill press is moved into TeamSkill_on
                        // and cleared so it fires once.
                        if (Game.Apc1_name == Name)
                        {
                            Game.Apc1_V3 = transform.position;

                            Game_Team.UI_apc1_name = Name;
                            Game_Team.UI_apc1_hp = Hp;
                            Game_Team.UI_apc1_hpMax = Hp_max;
                            Game_Team.UI_apc1_TankOff = false;

                            Game_Team.UI_apc1_skill_can = TeamSkill_Ready;
                            //技能判断
                            if (Game_Team.UI_apc1_skill_on)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc1_skill_on = false;
                            }
                        }
                        if (Game.Apc1_name != Name) { Game_ApcV3_num = 0; }//获取失败，重置Game_ApcV3_num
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
                            //技能判断
                            if (Game_Team.UI_apc2_skill_on)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc2_skill_on = false;
                            }
                        }
                        if (Game.Apc2_name != Name) { Game_ApcV3_num = 0; }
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
                            //技能判断
                            if (Game_Team.UI_apc3_skill_on)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc3_skill_on = false;
                            }
                        }
                        if (Game.Apc3_name != Name) { Game_ApcV3_num = 0; }
                        break;
                    default:
                        // Checks run from 3 down to 1, and each match overwrites Game_ApcV3_num,
                        // so the lowest free or already-owned slot wins. If all three positions
                        // are Null_V3, Name is written into all three name fields and the tank
                        // ends on slot 1.
                        if (Game.Apc3_V3 == Game.Null_V3 || Game.Apc3_name == Name) { Game_ApcV3_num = 3; Game.Apc3_name = Name; }
                        if (Game.Apc2_V3 == Game.Null_V3 || Game.Apc2_name == Name) { Game_ApcV3_num = 2; Game.Apc2_name = Name; }
                        if (Game.Apc1_V3 == Game.Null_V3 || Game.Apc1_name == Name) { Game_ApcV3_num = 1; Game.Apc1_name = Name; }
                        break;
                }
                // Clamps HP after damage, corrosion and healing, so the value published to the UI
                // stays in 0..Hp_max.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);

                // Uses the Def_all_temp chosen in the previous frames, so a new armour break
                // lowers the defence rate within 0.2 s.
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

                // A range of 0 while IsSceneHit_on keeps FixedUpdate in the follow branch, because
                // the combat branch needs toNpc_V3 <= 0.
                if (Game.IsSceneHit_on) { See_Num = 0; } else { See_Num = !Game.Boss_on ? 15 : 18; }
            }
            //定标
            if (!Dead)
            {
                // A locked NPC takes priority if it has a name and a non-zero position; otherwise
                // the nearest NPC is used.
                if (Game.TagLock_NpcName != string.Empty && Game.TagLock_NpcV3 != Game.Zero_V3) { Tag_v3 = Game.TagLock_NpcV3; } else { Tag_v3 = Game.Near_NpcV3; }
                //随机移动
                if (RD_on)
                {
                    // Contact must last RD_on_timer2 seconds before the tank reverses. A new delay
                    // of 1 or 2 s is then rolled for the next time.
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
                    // The reverse lasts 1 s.
                    if ((RD_timer += Time.deltaTime) >= 1)
                    {
                        RD_timer = 0;

                        Speed_RD = false;
                    }
                }
                //存档
                if ((Save_timer += Time.deltaTime) >= 1) { Save_timer = 0; PlayerPrefs.SetInt("Apc_KaluoTank_Hp", Hp); }
                //REB
                if (Game_Team.Apc_ComeBack_on)
                {
                    // Recall: the slot is dropped so it is reclaimed on the next tick, and the
                    // tank is placed near Apc_ComeBack_V3. The integer range -5..4 divided by 10
                    // gives an offset of -0.5 to 0.4 on each axis. Apc_ComeBack_Temp counts the
                    // tanks that answered.
                    Game_ApcV3_num = 0;

                    transform.position = new Vector3(Game_Team.Apc_ComeBack_V3.x + Random.Range(-5, 5) / 10f, Game_Team.Apc_ComeBack_V3.y + Random.Range(-5, 5) / 10f, 0);
                    transform.localEulerAngles = new Vector3(0, 0, Tank_rot_z);

                    Game_Team.Apc_ComeBack_Temp++;
                }
                //跟随
                if (!Game.IsFire)
                {
                    // Out of combat, a skill press or being 50 or more units from the player
                    // teleports the tank next to the player with the same small random offset. The
                    // skill request is consumed without arming anything.
                    if (TeamSkill_on || toPlayer_V3 >= 50)
                    {
                        toPlayer_V3 = 0;
                        UI_fire.Tip(UI_fire.Color_White, "跟上", Game.Player_V3, 1);

                        TeamSkill_on = false;
                        Game_ApcV3_num = 0;

                        transform.position = new Vector3(Game.Player_V3.x + Random.Range(-5, 5) / 10f, Game.Player_V3.y + Random.Range(-5, 5) / 10f, 0);
                    }
                }
                //技能
                if (Game.IsFire && TeamSkill_on)
                {
                    // In combat, a press arms 20 special rounds and starts a 60 s cooldown if
                    // ready. Otherwise it shows the remaining cooldown to one decimal.
                    TeamSkill_on = false;

                    if (TeamSkill_cd <= 0)
                    {
                        UI_fire.Tip(UI_fire.Color_White, "震撼弹已装备", transform.position, 2);
                        TeamSkill_bullet_value = 20;
                        TeamSkill_cd = 60;
                    }
                    else
                    {
                        UI_fire.Tip(UI_fire.Color_White, "震撼弹未准备 [" + TeamSkill_cd.ToString("0.0") + "s]", transform.position, 2);
                    }
                }

                // The slot number doubles as the half-width of the square around the player where
                // the tank stops following: slot 1 stops within 1 unit, slot 3 within 3, and an
                // unslotted tank (0) never stops.
                Near_value = Game_ApcV3_num;


                #region 受击
                // Hides the track effect for 0.5 s and blocks hull movement in FixedUpdate while
                // set.
                if (Hitting)
                {
                    Effect_track2.SetActive(false);

                    if ((Hitting_timer += Time.deltaTime) >= 0.5f) { Hitting_timer = 0; Hitting = false; }
                }

                // Cooldown that allows healing from Apc_buff_spup at most once every 0.5 s.
                if (Buff_spUp_on) { if ((Buff_spUp_timer += Time.deltaTime) >= 0.5f) { Buff_spUp_timer = 0; Buff_spUp_on = false; } }

                // OnTriggerStay2D keeps setting InSmoke_on while the tank is in smoke, so the 40
                // dodge threshold lasts about 1 s after it leaves.
                if (InSmoke_on)
                {
                    Miss_min = 40;
                    if ((InSmoke_tiemr += Time.deltaTime) >= 1) { InSmoke_tiemr = 0; InSmoke_on = false; Miss_min = 0; }
                }
                #endregion
                //受debuff影响
                if (Debuff_def_on)
                {
                    // This runs before the check below, so on the frame the 5 s armour break
                    // expires, the base defence is restored at once.
                    Def_all_temp = Def_all_value / 2;
                    if ((Debuff_def_timer += Time.deltaTime) >= 5) { Debuff_def_timer = 0; Debuff_def_on = false; }
                }
                if (!Debuff_def_on) { Def_all_temp = Def_all_value; }

                if (Debuff_auto_on) { if ((Debuff_auto_timer += Time.deltaTime) >= 3) { Debuff_auto_timer = 0; Debuff_auto_on = false; } }

                if (Debuff_move_on) { if ((Debuff_move_timer += Time.deltaTime) >= 5) { Debuff_move_timer = 0; Debuff_move_on = false; } }

                // Corrosion lasts 5 s and deals Hp_max/60 per second, truncated to an int:
                // 32000/60 = 533 per tick, so up to 5 ticks and about 2665 HP.
                if (Debuff_corrosion_on)
                {
                    if ((Debuff_corrosion_timer += Time.deltaTime) >= 5) { Debuff_corrosion_timer = 0; Debuff_corrosion_on = false; }

                    if ((Debuff_corrosion_HitCd += Time.deltaTime) >= 1)
                    {
                        Debuff_corrosion_HitCd = 0;
                        Debuff_corrosion_temp = (int)(Hp_max / 60f);

                        Hp -= Debuff_corrosion_temp;
                        UI_fire.Tip(UI_fire.Color_Purple, "-" + Debuff_corrosion_temp, transform.position, 0);
                    }
                }

                if (BeHitSay_on) { if ((BeHitSay_timer += Time.deltaTime) >= 2) { BeHitSay_timer = 0; BeHitSay_on = false; } }

                // The cooldown is wall-clock and keeps running in or out of combat.
                if (TeamSkill_cd > 0)
                {
                    TeamSkill_cd -= Time.deltaTime;
                    TeamSkill_Ready = false;
                }
                if (TeamSkill_cd <= 0) { TeamSkill_Ready = true; }
            }
            // Death check runs outside the !Dead block. HP is restored and saved at full, so the
            // next spawn starts fresh. The companion flag is saved as 0, affinity drops by 5 and
            // is persisted, and the object is deactivated.
            if (Hp <= 0)
            {
                Hp = Hp_max;
                PlayerPrefs.SetInt("Apc_KaluoTank_Hp", Hp_max);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);

                ShakeCamera.Zhendong = true;
                Game_Team.ReTurnV3();
                UI_fire.Tip(UI_fire.Color_White, Name + "：撤退！", transform.position, 1);

                Game_Team.Apc_Kaluo_on = 0;
                PlayerPrefs.SetInt("Apc_Kaluo_on", 0);
                Game_Team.Apc_Kaluo_feel -= 5;
                PlayerPrefs.SetInt("Apc_Kaluo_feel", Game_Team.Apc_Kaluo_feel);

                gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so speeds and turn rates are per
    /// second.
    /// </summary>
    void FixedUpdate()
    {
        if (!UI_fire.UI_open)
        {
            if (!Dead)
            {
                //非战斗
                if (!Game.IsFire || toNpc_V3 > See_Num)
                {
                    // Follow branch: the tank moves only when outside the square of half-width
                    // Near_value centred on the player; inside it, the track effect is hidden.
                    if (transform.position.x > Game.Player_V3.x + Near_value || transform.position.y > Game.Player_V3.y + Near_value || transform.position.x < Game.Player_V3.x - Near_value || transform.position.y < Game.Player_V3.y - Near_value)
                    {
                        // Converts atan(dy/dx) from radians to degrees, then adds or subtracts 90
                        // so local up faces the player. For a tank at (0,0) and the player at
                        // (10,0): atan(0/-10) = 0, dx < 0 gives -90, and rotating up by -90 points
                        // along +x.
                        Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Game.Player_V3.y) / (transform.position.x - Game.Player_V3.x));
                        if (transform.position.x - Game.Player_V3.x < 0) { Tank_rot_z_temp -= 90; } else { Tank_rot_z_temp += 90; }

                        if (!Speed_RD)
                        {
                            // Matches the current player type's move speed minus 0.3 when the
                            // scene is clear or the player is within 2 units; otherwise it uses a
                            // fixed 3. A User_Num other than 0 or 1 keeps the previous Speed.
                            if (!Game.IsSceneHit_on || toPlayer_V3 < 2)
                            {
                                switch (Game.User_Num)
                                {
                                    case 0:
                                        Speed = Player.Move_Speed - 0.3f;
                                        break;
                                    case 1:
                                        Speed = Player_1.Human_MoveSpeed - 0.3f;
                                        break;
                                }
                            }
                            else
                            {
                                Speed = 3;
                            }
                            Tank_rot_z = Tank_rot_z_temp;
                        }

                        // A reverse overrides the heading with a 30 degree offset to one side and
                        // backs up at 1.5 units per second.
                        if (Speed_RD)
                        {
                            Speed = -1.5f;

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

                        if (!Debuff_move_on && !Hitting)
                        {
                            // The hull turns at most 60 degrees per second and always drives along
                            // its own facing, so a large heading change produces a curve rather
                            // than a sharp turn.
                            transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, (60 * Time.deltaTime)));
                            transform.Translate(Vector3.up * Time.deltaTime * Speed, Space.Self);

                            Effect_track2.SetActive(true);
                        }

                        if (!Debuff_auto_on)
                        {
                            // Out of combat the turret realigns with the hull at up to 300 degrees
                            // per second, unless the auto-parts debuff freezes it.
                            Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, transform.eulerAngles.z, (300 * Time.deltaTime)));
                        }
                    }
                    else
                    {
                        Effect_track2.SetActive(false);
                    }
                }
                //战斗
                if (Game.IsFire && toNpc_V3 <= See_Num)
                {
                    // Combat steering needs a real target. Without one, the previous heading and
                    // speed are kept.
                    if (Tag_v3 != Game.Null_V3)
                    {
                        Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_v3.y) / (transform.position.x - Tag_v3.x));
                        if (transform.position.x - Tag_v3.x < 0) { Tank_rot_z_temp -= 90; } else { Tank_rot_z_temp += 90; }

                        if (!Speed_RD)
                        {
                            // See_Num / 2 and See_Num / 3 use integer division: 15 gives 7 and 5,
                            // 18 gives 9 and 6. Beyond half range the tank drives straight in at
                            // 2, inside it circles at 1.2 with a 60 degree offset, and inside a
                            // third it starts a reverse.
                            if (toNpc_V3 > (See_Num / 2))
                            {
                                Speed = 2;
                                Firing = true;
                                Tank_rot_z = Tank_rot_z_temp;
                            }
                            if (toNpc_V3 <= (See_Num / 2))
                            {
                                Speed = 1.2f;
                                Firing = true;

                                switch (Rot_temp)
                                {
                                    case 0:
                                        Tank_rot_z = Tank_rot_z_temp + 60;
                                        break;
                                    case 1:
                                        Tank_rot_z = Tank_rot_z_temp - 60;
                                        break;
                                }
                            }
                            if (toNpc_V3 <= (See_Num / 3)) { Firing = true; Speed_RD = true; }
                        }
                    }

                    if (Speed_RD)
                    {
                        Speed = -1.5f;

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

                    if (!Debuff_move_on && !Hitting)
                    {
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, (60 * Time.deltaTime)));
                        transform.Translate(Vector3.up * Time.deltaTime * Speed, Space.Self);

                        Effect_track2.SetActive(true);
                    }
                    else
                    {
                        Effect_track2.SetActive(false);
                    }
                    //战斗
                    if (Firing && toNpc_V3 <= See_Num)
                    {
                        // The two hull guns fire only while the target is within 30 degrees of the
                        // hull's facing, at one shot every 0.2 s and 0.25 s.
                        if (Vector3.Angle(Tag_v3 - transform.position, transform.up) <= 30)
                        {
                            if ((Hit_cd1 += Time.deltaTime) >= 0.2)
                            {
                                Instantiate(Bullet_1, Hitdian_1.transform.position, Hitdian_1.transform.rotation);
                                fire1_an.Play("fire");

                                Hit_cd1 = 0;
                            }
                            if ((Hit_cd2 += Time.deltaTime) >= 0.25)
                            {
                                Instantiate(Bullet_1, Hitdian_2.transform.position, Hitdian_2.transform.rotation);
                                fire2_an.Play("fire");

                                Hit_cd2 = 0;
                            }
                        }

                        // The cooldown keeps accumulating while the turret is off target, so a
                        // main gun fires on the first frame its aim comes within 10 degrees. Each
                        // shot uses a special round first while any remain.
                        if ((Hit_cd3 += Time.deltaTime) >= 0.8 && Vector3.Angle(Tag_v3 - transform.position, Paotai_rot.transform.up) <= 10)
                        {
                            if (TeamSkill_bullet_value > 0)
                            {
                                TeamSkill_bullet_value -= 1;
                                Instantiate(TeamSkill_bullet_obj, Hitdian_3.transform.position, Hitdian_3.transform.rotation);
                            }
                            else
                            {
                                Instantiate(Bullet_2, Hitdian_3.transform.position, Hitdian_3.transform.rotation);
                            }
                            fire3_an.Play("fire");

                            Hit_cd3 = 0;
                        }
                        if ((Hit_cd4 += Time.deltaTime) >= 0.85 && Vector3.Angle(Tag_v3 - transform.position, Paotai_rot.transform.up) <= 10)
                        {
                            if (TeamSkill_bullet_value > 0)
                            {
                                TeamSkill_bullet_value -= 1;
                                Instantiate(TeamSkill_bullet_obj, Hitdian_4.transform.position, Hitdian_4.transform.rotation);
                            }
                            else
                            {
                                Instantiate(Bullet_2, Hitdian_4.transform.position, Hitdian_4.transform.rotation);
                            }
                            fire4_an.Play("fire");

                            Hit_cd4 = 0;
                        }
                    }

                    // The turret bearing uses the same atan and ±90 conversion as the hull, aimed
                    // at Tag_v3.
                    Paotai_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_v3.y) / (transform.position.x - Tag_v3.x));
                    if (transform.position.x - Tag_v3.x < 0) { Paotai_rot_z -= 90; } else { Paotai_rot_z += 90; }

                    if (!Debuff_auto_on)
                    {
                        Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, (300 * Time.deltaTime)));
                    }
                }
            }
        }
    }
    /// <summary>
    /// Enter callbacks handle one-off events. Continuous contact and smoke are also refreshed in
    /// OnTriggerStay2D.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (!Dead)
        {
            //小队名字栏
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                // Friendly fire deals no damage. It only shows a throttled tip and sends this
                // tank's name and HP to the NPC health bar.
                if (!BeHitSay_on) { BeHitSay_on = true; UI_fire.Tip(UI_fire.Color_White, "专心战斗！", transform.position, 0); }

                UI_fire.Npc_Hp_on_retrun = true;
                UI_fire.Npc_Name = Name;
                UI_fire.Npc_Hp_bar_Hp = Hp;
                UI_fire.Npc_Hp_bar_HpMax = Hp_max;
            }
            //玩家破甲
            if (other.CompareTag("Player_debuff_def")) { UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0); Debuff_def_on = true; Debuff_def_timer = 0; }
            // Player-sourced debuffs skip the dodge roll. A repeat hit resets the timer instead of
            // stacking.
            if (other.CompareTag("Player_debuff_auto")) { UI_fire.Tip(UI_fire.Color_Red, "零件损坏", transform.position, 0); Debuff_auto_on = true; Debuff_auto_timer = 0; }
            if (other.CompareTag("Player_debuff_move")) { UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position, 0); Debuff_move_on = true; Debuff_move_timer = 0; }
            //应对碰撞
            if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc")) { RD_on = true; }

            //受击
            if (other.CompareTag("Npc_Zhupao_Hit") || other.CompareTag("Npc_Fupao_Hit") || other.CompareTag("Npc_Se_Hit"))
            {
                // Rolls to dodge first, then for a crit: 0..30 is 31 of 101 outcomes, dealing
                // 1.5×. For example, with Npc_Atk 1000 and Def_all 0.5, a normal hit deals 500 and
                // a crit 750. The damage is never below 1.
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    Behit_crit = Random.Range(0, 101);
                    if (Behit_crit <= 30)
                    {
                        Behit_atk = Mathf.Clamp(((int)(Game.Npc_Atk * 1.5 * (1 - Def_all))), 1, 99999999);
                        Hp -= Behit_atk;
                        UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                    }
                    if (Behit_crit > 30)
                    {
                        Behit_atk = Mathf.Clamp(((int)(Game.Npc_Atk * (1 - Def_all))), 1, 99999999);
                        Hp -= Behit_atk;
                        UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                    }

                    // Only main-gun and Se hits trigger the throttled 'being hit' tip.
                    if (other.CompareTag("Npc_Zhupao_Hit") || other.CompareTag("Npc_Se_Hit")) { if (!BeHitSay_on) { BeHitSay_on = true; UI_fire.Tip(UI_fire.Color_Red, "被击中！", transform.position, 0); } }
                }
                else
                {
                    UI_fire.Tip(UI_fire.Color_White, "Miss", transform.position, 0);
                }
            }

            // NPC debuffs pass through the same dodge roll as damage, and a repeat hit resets the
            // duration.
            if (other.CompareTag("Npc_debuff_def")) { Miss_temp = Random.Range(0, 101); if (Miss_temp >= Miss_min) { UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0); Debuff_def_on = true; Debuff_def_timer = 0; } }
            if (other.CompareTag("Npc_debuff_auto")) { Miss_temp = Random.Range(0, 101); if (Miss_temp >= Miss_min) { UI_fire.Tip(UI_fire.Color_Red, "零件损坏", transform.position, 0); Debuff_auto_on = true; Debuff_auto_timer = 0; } }
            if (other.CompareTag("Npc_debuff_move")) { Miss_temp = Random.Range(0, 101); if (Miss_temp >= Miss_min) { UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position, 0); Debuff_move_on = true; Debuff_move_timer = 0; } }
            if (other.CompareTag("Npc_debuff_corrosion")) { Miss_temp = Random.Range(0, 101); if (Miss_temp >= Miss_min) { UI_fire.Tip(UI_fire.Color_Red, "腐蚀", transform.position, 0); Debuff_corrosion_on = true; Debuff_corrosion_timer = 0; } }

            // Run in this order, the first match sets Rot_temp_on and the second is skipped, so
            // any trigger entry flips the offset side once until an obstacle exit re-arms it.
            if (!Rot_temp_on && Rot_temp == 0) { Rot_temp_on = true; Rot_temp = 1; }
            if (!Rot_temp_on && Rot_temp == 1) { Rot_temp_on = true; Rot_temp = 0; }

            // Heals 3× Game.Apc_buff_spup, capped at Hp_max, then waits out the 0.5 s Buff_spUp
            // cooldown.
            if (other.CompareTag("Apc_buff_spup") && !Buff_spUp_on)
            {
                Buff_spUp_on = true;

                Hp = Mathf.Clamp(Hp + (Game.Apc_buff_spup * 3), 0, Hp_max);

                UI_fire.Tip(UI_fire.Color_Green, "装甲恢复：" + Game.Apc_buff_spup * 3, transform.position, 0);
            }
        }
    }
    /// <summary>
    /// Leaving an obstacle cancels a pending reverse and its wait, and re-arms the side flip. A
    /// reverse already under way still runs its full second.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))
        {
            RD_on = false;
            RD_on_timer = 0;

            Rot_temp_on = false;
        }
    }
    /// <summary>
    /// Stay keeps RD_on set for as long as contact lasts. Smoke is refreshed here every physics
    /// step.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (!Dead)
        {
            if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc")) { RD_on = true; }
            if (other.CompareTag("inSmoke")) { InSmoke_on = true; }
        }
    }
    //队友
    void OnMouseDown()
    {
        // Clicking the tank opens dialogue number 9044 when out of combat and no dialogue is open,
        // or shows a combat warning. With the pet view active, it shows pet tips instead. Either
        // way, the camera centres on the tank if it is 2 or more units from the player.
        if (!UI_fire.UI_open)
        {
            if (!Game.Pet_UseSee_on)
            {
                if (!Game.IsFire && !UI_NpcSay.NpcSay_on) { UI_NpcSay.NpcSay_on = true; UI_NpcSay.NpcSay_Num = 9044; }
                if (Game.IsFire) { UI_fire.Tip(UI_fire.Color_White, "战斗中，不要分心", Game.Player_V3, 1); }
            }
            else
            {
                UI_fire.Tip(UI_fire.Color_White, "？", transform.position, 1);
                UI_fire.Tip(UI_fire.Color_White, "汪！", Game_Pet.Pet_v3, 1); UI_fire.Say_Dog1_on = true;
            }
            if (toPlayer_V3 >= 2) { MainCamera.LookAtTag(transform.position); }
        }
    }
}
