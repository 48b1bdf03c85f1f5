/*
 * Runs a stationary boss turret through detection, aiming, timed attacks, damage, death rewards
 * and a revival countdown. Its state lives in static fields (Hp, Dead, Seeing, the six power_on
 * flags, BeHit_InOut), so other scripts such as the box script below read and write it directly.
 * LateUpdate updates bookkeeping: detection, anger level, defense, debuffs, the death payout and
 * revival. FixedUpdate uses that state to pick a target, turn the turret, fire the side guns every
 * cycle and start the charged laser. OnTriggerEnter2D applies incoming hits and buffs to Hp, and
 * LateUpdate clamps Hp and detects death on its next run.
 */
using UnityEngine;

public class Npc_Boss_Artillery : MonoBehaviour {
    /// <summary>
    /// Set by outside code; when all six are true, LateUpdate forces Hp to 0. While the revival
    /// countdown runs, they are all held true, and they are cleared on revival.
    /// </summary>
    public static bool power_on_1 = false;
    public static bool power_on_2 = false;
    public static bool power_on_3 = false;
    public static bool power_on_4 = false;
    public static bool power_on_5 = false;
    public static bool power_on_6 = false;

    /// <summary>
    /// Public combat switch read by Npc_Boss_Artillery_Box. It turns on when the player is within
    /// See_Num or after a recent hit, and turns off when the player leaves range or dies.
    /// </summary>
    public static bool Seeing = false;
    float Seeing_timer;
    /// <summary>
    /// Seeing_on is a three-second lock set whenever Seeing is written, so a new detection state
    /// holds for at least three seconds before it can change again.
    /// </summary>
    bool Seeing_on;
    int See_Num;
    float toPlayer_V3;
    public GameObject Paotai_rot;
    float Paotai_rotSpeed;
    float Paotai_rot_z;
    public Animator fire_an_1;
    public Animator fire_an_2;
    public Animator fire_an_3;
    public Animator fire_an_4;
    public Animator fire_an_zhupao;
    public GameObject Bullet_fupao;
    public GameObject Bullet_zhupao;
    public GameObject Bullet_laser;
    public GameObject Bullet_laser_wait;
    bool laser_on = false;
    bool laser_wait_on = false;

    public GameObject Hitdian_1;
    public GameObject Hitdian_2;
    public GameObject Hitdian_3;
    public GameObject Hitdian_4;
    public GameObject Hitdian_zhupao;
    /// <summary>
    /// Cooldown accumulators in seconds. The four side guns fire when theirs reaches 0.8 /
    /// Boss_power, and Hit_cd_zhupao times the laser phase.
    /// </summary>
    float Hit_cd_1; float Hit_cd_2; float Hit_cd_3; float Hit_cd_4; float Hit_cd_zhupao; float Hit_cd_zhupao2;
    string Name;
    /// <summary>
    /// Hp is static and is reset in Start and at revival.
    /// </summary>
    public static int Hp;
    public static int Hp_max;
    int Def_all_value;
    /// <summary>
    /// Def_all_value is the base defense, Def_all_temp the scaled value for the current frame, and
    /// Def_all the resulting damage reduction fraction.
    /// </summary>
    int Def_all_temp;
    float Def_all;
    bool Hitting;
    public Animator Light_an_1; bool Light_an_1_on = false;
    public Animator Light_an_2; bool Light_an_2_on = false;
    public Animator Light_an_3; bool Light_an_3_on = false;
    public Animator Light_an_4; bool Light_an_4_on = false;
    float Hit_timer;

    public GameObject Effect_dead;

    //硬直相关
    bool BeHitting;
    float BeHitting_timer;//受击秒数记录
    public Animator Behit_top;

    //受击计算
    int Behit_crit;
    int Behit_atk;
    /// <summary>
    /// Raised by any hit. It forces detection on and lasts about five seconds.
    /// </summary>
    public static bool BeHit_InOut = false;
    float BeHit_InOut_timer;

    //debuff计算
    int Debuff_temp;
    bool Debuff_auto_on;
    float Debuff_auto_timer;
    bool Debuff_def_on;
    float Debuff_def_timer;

    //移动计算
    bool Out_on;

    //死亡判定
    public static bool Dead = false;
    float Dead_timer;
    int Exp;
    int Gold;
    /// <summary>
    /// Anger multiplier chosen from Hp each LateUpdate: 1, 1.8 or 2.6. It speeds turning and firing
    /// and scales defense.
    /// </summary>
    float Boss_power;


    //NpcSay语音
    bool NpcSay_on;

    public GameObject Time_tip;

    int MyTag_npc_ID;

    int Tag_Apc_ID;

    Vector3 Tag_V3;

    /// <summary>
    /// Counts up to 20 seconds between random target changes. It starts at a random whole number
    /// from 0 to 9, so the first change comes after 11 to 20 seconds.
    /// </summary>
    float Tag_Apc_ID_ReTurn_Timer;

    /// <summary>
    /// Resets every static flag here because static values keep their state between scene loads.
    /// </summary>
    private void Start() {

        Name = "巨型炮-NR1";
        Hp_max = 30000;
        Hp = Hp_max;
        Def_all_value = 1650;
        // Def_all_temp is still 0 at this point, so this gives 0. LateUpdate recomputes Def_all
        // every frame.
        Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);
        Exp = 15000;
        Gold = 2000;

        //攻击初始化
        Hit_cd_1 = 0.1f;
        Hit_cd_2 = 0.1f;
        Hit_cd_3 = 0.5f;
        Hit_cd_4 = 0.5f;
        // Detection radius in world units, measured on the 2D distance to the player.
        See_Num = 20;

        //二阶段开启数据
        power_on_1 = false;
        power_on_2 = false;
        power_on_3 = false;
        power_on_4 = false;
        power_on_5 = false;
        power_on_6 = false;

        //侦查更新
        Seeing = false;
        Seeing_on = false;
        BeHit_InOut = false;
        Out_on = false;
        Dead = false;

        //npcSaying
        NpcSay_on = false;

        //特殊攻击
        laser_on = false;
        laser_wait_on = false;
        Light_an_1_on = false;
        Light_an_2_on = false;
        Light_an_3_on = false;
        Light_an_4_on = false;

        // Takes the next shared counter value so each NPC gets a unique "Npc_" name. Target lock
        // and nearest-NPC tracking compare against this name.
        Game.Tag_npc_ID++;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;
        Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range(0,10);
    }

    /// <summary>
    /// Sends the name, Hp and the two active debuff flags to the on-screen state panel. It is
    /// called after every hit and at death.
    /// </summary>
    void NpcView() {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, Debuff_auto_on, false);
    }

    /// <summary>
    /// Does nothing while UI_fire.UI_open is set, so timers and debuffs pause with the UI.
    /// </summary>
    private void LateUpdate() {
        if (!UI_fire.UI_open)
        {
            //战斗回复时间
            if (Game.Boss_Artillery_Timer > 0)
            {
                // While the revival countdown runs, Dead and all power flags are held true. This
                // keeps the death payout below from running again.
                if (!Dead)
                {
                    //死亡属性初始化
                    Dead = true;
                    power_on_1 = true;
                    power_on_2 = true;
                    power_on_3 = true;
                    power_on_4 = true;
                    power_on_5 = true;
                    power_on_6 = true;
                }
                // Formats the countdown as minutes:seconds with the minutes capped at 59. For
                // example, 125 gives "02:05", and 3600 gives 60 minutes clamped to "59:00".
                Time_tip.GetComponent<TextMesh>().text = "系统修复: " + (Mathf.Clamp(Game.Boss_Artillery_Timer / 60, 0, 59).ToString("00") + ":" + (Game.Boss_Artillery_Timer % 60).ToString("00"));
            }

            if (Game.Boss_Artillery_Timer <= 0)
            {
                // Runs once when the countdown reaches zero, because the Dead check flips on its
                // first pass.
                if (Dead)
                {
                    Dead = false;
                    power_on_1 = false;
                    power_on_2 = false;
                    power_on_3 = false;
                    power_on_4 = false;
                    power_on_5 = false;
                    power_on_6 = false;
                    // Revival clears Dead and the power flags, raises the ReLife flags and restores Hp.
                    Hp = Hp_max;
                    Npc_Boss_Artillery_power.ReLife_1 = true;
                    Npc_Boss_Artillery_power.ReLife_2 = true;
                    Npc_Boss_Artillery_power.ReLife_3 = true;
                    Npc_Boss_Artillery_power.ReLife_4 = true;
                    Npc_Boss_Artillery_power.ReLife_5 = true;
                    Npc_Boss_Artillery_power.ReLife_6 = true;
                }

                Time_tip.GetComponent<TextMesh>().text = string.Empty;
            }

            if (!Dead)
            {
                // Planar distance that ignores z. It is reused by FixedUpdate for the 30-unit idle
                // check.
                toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x)
                + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));

                //玩家所指的位置
                if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == this.gameObject.name)
                {
                    // Claims the shared nearest-NPC slot when it is closer than the recorded one,
                    // or already owns it. It then refreshes the recorded distance and position.
                    Game.Near_NpcName = this.gameObject.name;
                    Game.Near_ToNpc = toPlayer_V3;
                    Game.Near_NpcV3 = this.transform.position;
                }

                if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == this.gameObject.name)
                {
                    Game.ReTurnNpcV3(this.gameObject.name);
                }




                //侦查
                if (toPlayer_V3 <= See_Num && Seeing_on == false || BeHit_InOut == true && Seeing_on == false)
                {
                    // Detection turns on from proximity or from a recent hit, but only when the
                    // three-second lock is off.
                    Seeing = true;
                    Seeing_on = true;
                }

                // Detection turns off only when no recent hit holds it and the lock is off.
                if (toPlayer_V3 > See_Num || Game.Dead)
                {
                    if (Seeing_on == false && BeHit_InOut == false)
                    {
                        Seeing = false;
                        Seeing_on = true;
                    }
                }

                // The timer is not reset by later hits, so BeHit_InOut clears five seconds after
                // the timer starts, whatever hits follow.
                if (BeHit_InOut == true)
                {
                    BeHit_InOut_timer += Time.deltaTime;
                    if (BeHit_InOut_timer >= 5)
                    {
                        BeHit_InOut_timer = 0;
                        BeHit_InOut = false;
                    }
                }

                if (Seeing_on == true)
                {
                    // Releases the detection lock after three seconds.
                    Seeing_timer += Time.deltaTime;
                    if (Seeing_timer >= 3)
                    {
                        Seeing_on = false;
                        Seeing_timer = 0;
                    }
                }

                // With all six power flags set, Hp is forced to 0, which triggers the death block
                // below in the same frame.
                if (power_on_1 && power_on_2 && power_on_3 && power_on_4 && power_on_5 && power_on_6)
                {
                    Hp = 0;
                }
                // Keeps Hp within 0..Hp_max after damage drives it negative or a buff pushes it
                // over the maximum.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);

                //计算防御
                Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);

                //boss愤怒系数计算
                if (Hp >= Hp_max / 2)
                {
                    // Hp_max is 30000, so Hp of 15000 or more gives 1, 10000 to 14999 gives 1.8,
                    // and below 10000 gives 2.6. The integer divisions use 15000 and 10000.
                    Boss_power = 1f;
                }

                if (Hp < Hp_max / 2 && Hp >= Hp_max / 3)
                {
                    Boss_power = 1.8f;
                }

                if (Hp < Hp_max / 3)
                {
                    Boss_power = 2.6f;
                }


                // Turret turning speed in degrees per second: 15, 27 or 39 depending on anger.
                Paotai_rotSpeed = 15f * Boss_power;

                //受击状态
                if (BeHitting == true)
                {
                    // Stagger flag clears after 0.2 seconds.
                    BeHitting_timer += Time.deltaTime;
                    if (BeHitting_timer >= 0.2)
                    {
                        BeHitting_timer = 0;
                        BeHitting = false;
                    }
                }

                //防御debuff
                if (Debuff_def_on == true)
                {
                    // Armor break halves base defense before scaling. For example, 1650 / 2 = 825
                    // with integer division, times 1.8 gives 1485. It lasts five seconds from the
                    // last successful proc.
                    Def_all_temp = (int)(Def_all_value / 2 * Boss_power);
                    Debuff_def_timer += Time.deltaTime;
                    if (Debuff_def_timer >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (Debuff_def_on == false)
                {
                    // Without the debuff, defense scales directly. For example, 1650 * 2.6 = 4290.
                    // The Def_all line above uses last frame's Def_all_temp.
                    Def_all_temp = (int)(Def_all_value * Boss_power);
                }

                //瞄准debuff
                if (Debuff_auto_on == true)
                {
                    // Aim-jam debuff lasts three seconds. During it, FixedUpdate stops rotating
                    // the turret.
                    Debuff_auto_timer += Time.deltaTime;
                    if (Debuff_auto_timer >= 3)
                    {
                        Debuff_auto_timer = 0;
                        Debuff_auto_on = false;
                    }
                }
            }

            //死亡清零
            if (Hp <= 0 && !Dead)
            {
                // Death payout. It runs once, because Dead is set at the end of this block and the
                // countdown then holds it true.
                Game.Boss_on = false;
                Game.Boss_Artillery_Timer = 3600;//一小时倒计时
                UI_fire.Say_Defeat_on = true;

                // The defeat dialogue is skipped when the saved main task ID is 25.
                if (PlayerPrefs.GetInt("Task_Main_ID", 0) != 25)
                {
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 6;
                }

                Game.BulletTime_on = true;
                PlayerPrefs.SetInt("Boss_Artillery_Kill", 1);
                Game.Boss_Artillery_Kill = 1;

                // Guaranteed drop, separate from the random roll below.
                Game_Items.Get_Items("Items_zhupaoNeed", 1, true);

                Game.ReTurnNpcV3(this.gameObject.name);

                Instantiate(Effect_dead, this.transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                Game.GetCold(Gold);
                Game.SaveNpcDead("Boss_Artillery", true);
                Game.ExpUp(Exp);

                gameObject.tag = "Scene";
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, this.transform.position, 1);

                // Roll 0..19. Values 0 to 3 each give one listed item (5% each). Otherwise a
                // second roll of 0..4 gives screw, repair kit or scrap for 0 to 2 (16% each
                // overall), and nothing for 3 or 4.
                switch (UnityEngine.Random.Range(0, 20))
                {
                    case 0: Game_Items.Get_Items("Items_PowerfulGenerator", 1, false); break;
                    case 1: Game_Items.Get_Items("Items_zhupaoNeed", 1, false); break;
                    case 2: Game_Items.Get_Items("Items_Scrap", 1, false); break;
                    case 3: Game_Items.Get_Items("Items_Goods", 1, false); break;
                    default:
                        switch (Random.Range(0, 5))
                        {
                            //螺丝
                            case 0: Game_Items.Get_Items("Items_Screw", 1, false); break;
                            //维修工具
                            case 1: Game_Items.Get_Items("Items_repairkit", 1, false); break;
                            //废料
                            case 2: Game_Items.Get_Items("Items_Scrap", 1, false); break;
                            default: break;
                        }
                        break;
                }
                NpcView();

                Dead = true;

                //攻击归零
                Hit_timer = 0;
                // Clears attack timers and charge state so a revived boss starts a fresh cycle.
                Hit_cd_1 = 0;
                Hit_cd_2 = 0;
                Hit_cd_3 = 0;
                Hit_cd_4 = 0;
                Hit_cd_zhupao = 0;

                //关灯
                Light_an_1.Play("Artillery_light_ToOff");
                Light_an_2.Play("Artillery_light_ToOff");
                Light_an_3.Play("Artillery_light_ToOff");
                Light_an_4.Play("Artillery_light_ToOff");
                //复归计算初始化
                Light_an_1_on = false;
                Light_an_2_on = false;
                Light_an_3_on = false;
                Light_an_4_on = false;
                laser_on = false;
                laser_wait_on = false;
                Hitting = false;
            }
        }

    }
    /// <summary>
    /// Skipped while the UI is open, while the boss is dead, or while any NPC dialogue is showing.
    /// This pauses all attacks during speech.
    /// </summary>
    private void FixedUpdate() {
        if (!UI_fire.UI_open)
        {
            if (!Dead && !UI_NpcSay.NpcSay_on)
            {
                //巡视移动
                if (Seeing == false && toPlayer_V3 > 30 && Out_on == false)
                {
                    // Disengage runs once per loss of detection: Out_on blocks repeats until
                    // combat sets it false again. The 30-unit branches together cover every
                    // undetected distance.
                    Game.Boss_on = false;
                    Out_on = true;
                    Game.ReTurnNpcV3(this.gameObject.name);
                }
                if (Seeing == false && toPlayer_V3 <= 30 || Game.Dead)
                {
                    if (Out_on == false)
                    {
                        Game.Boss_on = false;
                        Out_on = true;
                        Game.ReTurnNpcV3(this.gameObject.name);
                    }
                }


                //战斗
                if (Seeing && !Game.Dead)
                {
                    // Runs only while detected and the player is alive. Firing happens every
                    // physics step regardless of the charge state.
                    Out_on = false;

                    //选定目标
                    switch(Tag_Apc_ID)
                    {
                        // Targets 1 to 3 follow the matching Apc position. When that Apc's
                        // position equals Game.Null_V3, the ID moves on (1→2→3→0) and Tag_V3 keeps
                        // its previous value for that step. ID 0 targets the player.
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

                    //更换目标
                    Tag_Apc_ID_ReTurn_Timer += Time.deltaTime;
                    // Every 20 seconds picks a random target ID from 0 to 3 and restarts the timer
                    // at a random 0 to 9 seconds.
                    if (Tag_Apc_ID_ReTurn_Timer >= 20)
                    {
                        Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range(0, 10);
                        Tag_Apc_ID = UnityEngine.Random.Range(0, 4);
                    }

                    //遭遇说话
                    if (NpcSay_on == false)
                    {
                        // The first detection since Start points the camera at the boss and opens
                        // dialogue 5. NpcSay_on is only reset in Start, so this happens once per
                        // scene load.
                        MainCamera.Look_tag_on = true;
                        MainCamera.Look_tag_timer = 0;
                        MainCamera.Tag_v3 = this.transform.position;

                        NpcSay_on = true;
                        UI_NpcSay.NpcSay_on = true;
                        UI_NpcSay.NpcSay_Num = 5;
                    }
                    Game.Boss_on = true;

                    if (!Hitting)//蓄力中
                    {
                        //对准角度
                        Paotai_rot_z = 57.29578f * Mathf.Atan((this.transform.position.y - Tag_V3.y) / (this.transform.position.x - Tag_V3.x));
                        // Converts the target direction to degrees (57.29578 is 180/π). It then
                        // offsets by ±90 depending on which side the target lies, because Atan
                        // alone cannot tell left from right.
                        if (this.transform.position.x - Tag_V3.x < 0)
                        {
                            Paotai_rot_z = Paotai_rot_z - 90;
                        }
                        else
                        {
                            Paotai_rot_z = Paotai_rot_z + 90;
                        }
                        // Rotates no faster than Paotai_rotSpeed per second toward the target
                        // angle, along the shorter way around.
                        if (Debuff_auto_on == false)
                        {
                            Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(
                                Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, Paotai_rotSpeed * Time.deltaTime));
                        }

                        // Aiming and charging happen only while not Hitting, so the turret holds
                        // its angle during the laser.
                        Hit_timer += Time.deltaTime;

                        // The charge lights come on one per second after 6 / Boss_power seconds.
                        // With Boss_power 1 they light at 7, 8, 9 and 10 seconds and the laser
                        // starts at 11. With 2.6 the laser starts at about 7.3 seconds.
                        if (Hit_timer >= 6 / Boss_power + 1 && Light_an_1_on == false)
                        {
                            Light_an_1.Play("Artillery_light_ToOn");
                            Light_an_1_on = true;
                        }
                        if (Hit_timer >= 6 / Boss_power + 2 && Light_an_2_on == false)
                        {
                            Light_an_2.Play("Artillery_light_ToOn");
                            Light_an_2_on = true;
                        }
                        if (Hit_timer >= 6 / Boss_power + 3 && Light_an_3_on == false)
                        {
                            Light_an_3.Play("Artillery_light_ToOn");
                            Light_an_3_on = true;
                        }
                        if (Hit_timer >= 6 / Boss_power + 4 && Light_an_4_on == false)
                        {
                            Light_an_4.Play("Artillery_light_ToOn");
                            Light_an_4_on = true;
                        }

                        // Starts the laser phase and restarts the charge timer for the next cycle.
                        if (Hit_timer >= 6 / Boss_power + 5)
                        {
                            Hitting = true;
                            Hit_timer = 0;
                        }
                    }

                    Hit_cd_1 += Time.deltaTime;
                    // Each side gun fires on its own cooldown: every 0.8 seconds calm, about 0.44
                    // seconds at 1.8, and about 0.31 seconds at 2.6. They stay offset by their
                    // starting values from Start.
                    if (Hit_cd_1 >= 0.8f / Boss_power)
                    {
                        Instantiate(Bullet_fupao, Hitdian_1.transform.position, Hitdian_1.transform.rotation);
                        fire_an_1.Play("fire");
                        Hit_cd_1 = 0;
                    }

                    Hit_cd_2 += Time.deltaTime;
                    if (Hit_cd_2 >= 0.8f / Boss_power)
                    {
                        Instantiate(Bullet_fupao, Hitdian_2.transform.position, Hitdian_2.transform.rotation);
                        fire_an_2.Play("fire");
                        Hit_cd_2 = 0;
                    }

                    Hit_cd_3 += Time.deltaTime;
                    if (Hit_cd_3 >= 0.8f / Boss_power)
                    {
                        Instantiate(Bullet_fupao, Hitdian_3.transform.position, Hitdian_3.transform.rotation);
                        fire_an_3.Play("fire");
                        Hit_cd_3 = 0;
                    }

                    Hit_cd_4 += Time.deltaTime;
                    if (Hit_cd_4 >= 0.8f / Boss_power)
                    {
                        Instantiate(Bullet_fupao, Hitdian_4.transform.position, Hitdian_4.transform.rotation);
                        fire_an_4.Play("fire");
                        Hit_cd_4 = 0;
                    }

                    //激光攻击
                    if (Hitting)
                    {
                        // The laser phase shakes the camera every step and spawns the warning
                        // effect once per phase.
                        Hit_cd_zhupao += Time.deltaTime;
                        ShakeCamera.Zhendong = true;
                        if (!laser_wait_on)
                        {
                            laser_wait_on = true;
                            Instantiate(Bullet_laser_wait, Hitdian_zhupao.transform.position, Hitdian_zhupao.transform.rotation);
                        }
                        // After 1.5 / Boss_power seconds the beam spawns once. Then a
                        // Bullet_zhupao spawns every 0.2 seconds until the phase ends.
                        if (Hit_cd_zhupao >= 1.5f / Boss_power)
                        {
                            if (!laser_on)
                            {
                                laser_on = true;
                                Instantiate(Bullet_laser, Hitdian_zhupao.transform.position, Hitdian_zhupao.transform.rotation);
                            }
                            Hit_cd_zhupao2 += Time.deltaTime;
                            if (Hit_cd_zhupao2 >= 0.2f)
                            {
                                Hit_cd_zhupao2 = 0;
                                Instantiate(Bullet_zhupao, Hitdian_zhupao.transform.position, Hitdian_zhupao.transform.rotation);
                            }
                        }

                        //复原
                        if (Hit_cd_zhupao >= 5)
                        {
                            //关灯
                            Light_an_1.Play("Artillery_light_ToOff");
                            Light_an_2.Play("Artillery_light_ToOff");
                            Light_an_3.Play("Artillery_light_ToOff");
                            Light_an_4.Play("Artillery_light_ToOff");
                            //复归计算初始化
                            Light_an_1_on = false;
                            Light_an_2_on = false;
                            Light_an_3_on = false;
                            Light_an_4_on = false;
                            laser_on = false;
                            laser_wait_on = false;
                            Hitting = false;
                            // The laser phase ends five seconds after it started, whatever the
                            // anger level. Lights and flags reset so the next charge can relight
                            // them.
                            Hit_cd_zhupao = 0;
                        }

                    }

                }
            }
        }
    }
    /// <summary>
    /// Applies damage only while alive. Each matching tag adds its own damage, and one collider can
    /// match more than one block.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other) {
        if (!Dead)
        {
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;
                // The roll runs 0 to 100 inclusive. A roll at or below Game.Crit is a critical
                // hit, so a Crit of 100 makes every hit critical.
                Behit_crit = Random.Range(0, 101);
                //玩家攻击暴击概率 普通100
                if (Behit_crit > Game.Crit)
                {
                    //原伤害
                    Behit_atk = Mathf.Clamp((int)((Game.Player_Atk) * (1 - Def_all) + Game.Player_AtkDef),1, 99999999);
                    // Normal damage is Player_Atk reduced by Def_all, plus Player_AtkDef
                    // unreduced, and never below 1. For example, Atk 1000 with Def_all 0.5 and
                    // AtkDef 50 gives 550.
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)
                {
                    //暴击伤害
                    Behit_atk = Mathf.Clamp((int)((Game.Player_Atk * 1.5) * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    // Critical damage multiplies both parts by 1.5, so the same example gives 825.
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, this.transform.position, 0);
                }

                BeHitting = true;
                NpcView();
            }

            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                // Ally hits use Apc_Atk reduced by defense, with no crit and no flat bonus.
                Behit_atk = Mathf.Clamp((int)((Game.Apc_Atk) * (1 - Def_all)), 1, 99999999);
                Hp -= Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);
                BeHitting = true;

                NpcView();
            }

            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                // Main-gun hits get an extra bonus roll: 1 in 20, or 1 in 10 when target lock is
                // on. The bonus deals half of Player_Atk and ignores defense.
                int i = 100;
                if (Player.Lock_Tag_UI_on == false)
                {
                    i = UnityEngine.Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on == true)
                {
                    i = UnityEngine.Random.Range(0, 10);
                }
                if (i == 0)
                {
                    Behit_atk = Mathf.Clamp((int)((Game.Player_Atk) * 0.5f), 1, 99999999);
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, this.transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }

            //debuff
            if (other.CompareTag("Player_debuff_def"))
            {
                //破甲
                Debuff_temp = UnityEngine.Random.Range(0, 5);
                // Each debuff hit has a 1 in 5 chance. A success restarts the debuff's full
                // duration.
                if (Debuff_temp == 0)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "破甲", this.transform.position, 0);
                    Debuff_def_on = true;
                    Debuff_def_timer = 0;
                }
                NpcView();
            }
            if (other.CompareTag("Player_debuff_auto"))
            {
                //自动失灵
                Debuff_temp = UnityEngine.Random.Range(0, 5);
                if (Debuff_temp == 0)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "零件损坏", this.transform.position, 0);
                    Debuff_auto_on = true;
                    Debuff_auto_timer = 0;
                }
                NpcView();
            }

            //buff
            if (other.CompareTag("Npc_buff_spup"))
            {
                // Heal from a buff hit. LateUpdate clamps any overflow above Hp_max.
                Hp += Game.Npc_buff_spup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, this.transform.position, 0);
                BeHitting = true;
                NpcView();
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other) {
    }
    private void OnTriggerStay2D(Collider2D other) {
    }
    /// <summary>
    /// Clicking the living boss while lock mode is on makes it the locked target, by its unique
    /// name.
    /// </summary>
    private void OnMouseDown() {
        if (!UI_fire.UI_open)
        {
            if (Player.Lock_Tag_UI_on == true)
            {
                if (!Dead)
                {
                    Game.TagLock_NpcName = this.gameObject.name;
                }
            }
        }
    }
}
