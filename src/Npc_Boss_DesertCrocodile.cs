/*
 * Runs one boss enemy. LateUpdate measures distances to the player, to the spawn point and to the
 * current target, then updates the awareness flags, the health-phase multiplier and the
 * status-effect timers, and pays out rewards on death. FixedUpdate reads those flags to either
 * send the boss home or chase a target, fire the main gun, and now and then burrow while dropping
 * mines. OnTriggerEnter2D applies damage, healing and debuffs from tagged colliders. State is
 * shared through static fields on Game, UI_fire, UI_NpcSay and MainCamera. A helper class sets the
 * static Skill_on_return flag while its trigger overlaps "Scene" colliders, and that flag blocks
 * mine drops.
 */
using UnityEngine;

public class Npc_Boss_DesertCrocodile : MonoBehaviour
{
    //要素
    Vector3 Start_v3;
    Vector3 Start_Rotv3;
    /// <summary>
    /// A random integer from -100 to 99, divided by 100 in Start, so Start_Rotv3.z ends up between
    /// -1.00 and 0.99. It is used as a raw quaternion component, not as an angle in degrees.
    /// </summary>
    float RotV3_z_temp;
    /// <summary>
    /// toStart_V3_max is copied from Game.Boss_toStartMax each time distances are refreshed. Beyond
    /// it the boss will not start chasing.
    /// </summary>
    float toStart_V3;
    float toStart_V3_max;
    /// <summary>
    /// Static, so every instance shares it. The helper class writes it and Start resets it to
    /// false. While it is true, no mine is spawned during the burrow skill.
    /// </summary>
    public static bool Skill_on_return = false;
    /// <summary>
    /// Seeing true means the boss is chasing. Seeing_on is a 3-second lock set on every change, so
    /// awareness cannot flip back and forth every frame.
    /// </summary>
    bool Seeing;
    float Seeing_timer;
    bool Seeing_on;
    /// <summary>
    /// Detection radius. Integer division also gives the strafing bands: See_Num / 2 = 10 and
    /// See_Num / 3 = 6.
    /// </summary>
    int See_Num;
    float toPlayer_V3;
    /// <summary>
    /// Distance to Tag_V3, the currently chosen target, which may be the player or an ally.
    /// </summary>
    float toTag_V3;
    //方向
    float Tank_rot_z;
    float Tank_rot_z_temp;
    /// <summary>
    /// Strafe side: 0 adds the offset and 1 subtracts it. Rot_temp_on lets the side flip only once,
    /// after the first burrow.
    /// </summary>
    int Rot_temp;
    bool Rot_temp_on;
    //炮塔转向
    public GameObject Paotai_rot;
    /// <summary>
    /// Desired z angle for the turret, found the same way as the hull bearing.
    /// </summary>
    float Paotai_rot_z;
    //动作
    //移动速度
    float Speed;
    //射击
    bool Firing;
    float Firing_timer;
    //朱炮射击
    public Animator fire_an_zhupao;
    public GameObject Bullet_zhupao;
    public GameObject Hitdian_zhupao;
    /// <summary>
    /// Main-gun cooldown that builds up over time. It fires at 5 / Boss_power seconds: 5, about
    /// 2.78 or about 1.92.
    /// </summary>
    float Hit_cd_zhupao;

    string Name;
    int Hp;
    int Hp_max;
    int Def_all_value;
    int Def_all_temp;
    /// <summary>
    /// Fraction of damage removed, Def_all_temp / (Game.Game_Def + Def_all_temp). For example, with
    /// Def_all_temp 1250 and a Game_Def of 1250 it is 0.5, so half of Player_Atk gets through.
    /// </summary>
    float Def_all;

    //死亡
    public GameObject Effect_dead;

    //受伤
    bool BeHitting;
    float BeHitting_timer;

    public Animator Npc_an;
    public Animator Behit_top;
    int Behit_crit;
    int Behit_atk;

    //失效
    bool BeHit_InOut;
    float BeHit_InOut_timer;

    //状态
    int Debuff_temp;
    /// <summary>
    /// Debuff durations: auto 3 s (freezes the turret), def 5 s (halves base defense), dizzy 5 s
    /// (FixedUpdate skips all movement).
    /// </summary>
    bool Debuff_auto_on;
    float Debuff_auto_timer;
    bool Debuff_def_on;
    float Debuff_def_timer;
    bool Debuff_dizzy_on;
    float Debuff_dizzy_timer;
    //出圈
    float timer = 1;
    /// <summary>
    /// True while the player is beyond Game.SeeOut. It stops FixedUpdate and all trigger handling.
    /// </summary>
    bool SeeOut = true;

    /// <summary>
    /// Makes the disengage side effects (Boss_on false, ReTurnNpcV3) run once per disengage. It is
    /// cleared again whenever the boss is chasing.
    /// </summary>
    bool Out_on;
    bool Dead;
    float Dead_timer;
    //击杀
    int Exp;
    int Gold;
    /// <summary>
    /// Phase multiplier from health. It scales defense, gun and skill cooldowns, mine interval and
    /// burrow speed.
    /// </summary>
    float Boss_power;
    //交谈
    bool NpcSay_on;

    bool Skill_on;
    /// <summary>
    /// Skill_timer is shared. Outside the skill it counts the 12 / Boss_power cooldown, and inside
    /// it counts the 8 s burrow duration, being reset at each switch.
    /// </summary>
    float Skill_timer;
    public GameObject dilei;
    float dilei_CD;

    /// <summary>
    /// The boss's own colliders. They are turned off while burrowed and turned back on when the
    /// burrow ends or the boss disengages.
    /// </summary>
    public CircleCollider2D CC1;
    public CircleCollider2D CC2;
    public CircleCollider2D CC3;
    public CircleCollider2D CC4;

    /// <summary>
    /// Unique number from the global Game.Tag_npc_ID counter. It forms the object name "Npc_N",
    /// which Game uses as the key for nearest-NPC tracking and lock-on.
    /// </summary>
    int MyTag_npc_ID;
    /// <summary>
    /// Target slot: 1 to 3 pick an ally position, anything else picks the player. An empty ally
    /// slot (Game.Null_V3) moves on 1→2→3→0.
    /// </summary>
    int Tag_Apc_ID;
    Vector3 Tag_V3;
    /// <summary>
    /// Starts at a random 0 to 9 and retargets at 20, so the first retarget comes after 11 to 20 s
    /// of chasing.
    /// </summary>
    float Tag_Apc_ID_ReTurn_Timer;

    void Start()
    {
        Name = "沙漠巨鳄";
        Hp_max = 19000;
        Hp = Hp_max;
        Def_all_value = 1250;
        // Def_all is recomputed every LateUpdate, after Def_all_temp has been derived from the
        // health phase.
        Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);
        Exp = 15000;
        Gold = 1500;
        See_Num = 20;
        Start_v3 = transform.position;
        RotV3_z_temp = Random.Range(-100, 100);
        // The same stored pose is restored every time the boss is reset to its spawn point.
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        CC1.enabled = true;
        CC2.enabled = true;
        CC3.enabled = true;
        CC4.enabled = true;
        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Firing = false;
        Rot_temp_on = false;
        BeHit_InOut = false;
        Out_on = false;
        Dead = false;
        NpcSay_on = false;
        Skill_on = false;
        Skill_on_return = false;
        // The shared counter is incremented before it is read, so each spawned NPC gets the next
        // number.
        Game.Tag_npc_ID++;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }

    void NpcView()
    {
        // Pushes name, HP and debuff flags to the shared status tip. The second flag is always
        // false here.
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, Debuff_auto_on, Debuff_dizzy_on);
    }

    void LateUpdate()
    {
        // All logic, death included, is paused while UI_fire.UI_open is set.
        if (UI_fire.UI_open == false)
        {
            // While the global respawn cooldown is positive, a live copy removes itself. The Dead
            // check lets the instance that just set the cooldown stay until its delayed Destroy.
            if (Game.Boss_DesertCrocodile_Timer > 0 && Dead == false)
            {
                Destroy(gameObject);
            }
            if (Dead == false)
            {
                //出圈
                if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false)
                {
                    SeeOut = true;
                    if ((timer += Time.deltaTime) >= 1)
                    {
                        timer = 0;
                        toStart_V3_max = Game.Boss_toStartMax;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x)
                            + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x)
                            + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                    }
                }
                // Near branch: every frame it recomputes distances, claims or releases nearest-NPC
                // status, and updates awareness.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true)
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Boss_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x)
                        + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x)
                        + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x)
                        + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                    // The boss claims Game's nearest-NPC slot if it is closer than the recorded
                    // nearest or already owns the slot. The owner refreshes its distance and
                    // position each frame, except while burrowed.
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name)
                    {
                        if (Skill_on == false)
                        {
                            Game.Near_NpcName = gameObject.name;
                            Game.Near_ToNpc = toPlayer_V3;
                            Game.Near_NpcV3 = transform.position;
                        }
                    }
                    // The slot is released once the boss is farther than the recorded distance,
                    // and every frame while burrowed, so a burrowed boss is never the tracked
                    // nearest NPC.
                    if ((toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name) || Skill_on == true)
                    {
                        Game.ReTurnNpcV3(gameObject.name);
                    }

                    Speed = 1;
                    // Acquire: the player is within See_Num, or the boss was recently hit, and in
                    // both cases the boss is inside the leash and the 3 s lock has expired.
                    if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false)
                        || (BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false))
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // Lose: the player is beyond See_Num and the boss is beyond the leash, or the
                    // player is dead. It is skipped while the lock is active or after a recent
                    // hit.
                    if ((toPlayer_V3 > See_Num && toStart_V3 > toStart_V3_max) || Game.Dead == true)
                    {
                        if (Seeing_on == false && BeHit_InOut == false)
                        {
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }

                    if (BeHit_InOut == true)
                    {
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5)
                        {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }
                    if (Game.InTown == true)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }

                    // The lock set by either change above runs for 3 s. Example: acquired at t =
                    // 0, the boss cannot drop the target before t = 3.
                    if (Seeing_on == true)
                    {
                        if ((Seeing_timer += Time.deltaTime) >= 3)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }
                    }
                    if (Skill_on_return == true)
                    {

                    }
                }

                // Clamping here caps heals at Hp_max and damage at 0 before the phase and death
                // checks.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);
                // With Hp_max 19000 the thresholds are 9500 and 6333 (integer division): power 1
                // at or above 9500, 1.8 from 6333 up to 9499, and 2.6 below 6333.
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

                //受伤
                if (BeHitting == true)
                {
                    if ((BeHitting_timer += Time.deltaTime) >= 0.2)
                    {
                        BeHitting_timer = 0;
                        BeHitting = false;
                    }
                }
                //射击
                if (Firing == true)
                {
                    if ((Firing_timer += Time.deltaTime) >= 0.2)
                    {
                        Firing_timer = 0;
                        Firing = false;
                    }
                }
                //状态
                if (Debuff_def_on == true)
                {
                    // Armor break halves the base before scaling. 1250 / 2 = 625 (integer), which
                    // gives 625, 1125 or 1625 by phase, against 1250, 2250 or 3250 normally.
                    Def_all_temp = (int)(Def_all_value / 2 * Boss_power);
                    if ((Debuff_def_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (Debuff_def_on == false)
                {
                    Def_all_temp = (int)(Def_all_value * Boss_power);
                }
                if (Debuff_auto_on == true)
                {
                    if ((Debuff_auto_timer += Time.deltaTime) >= 3)
                    {
                        Debuff_auto_timer = 0;
                        Debuff_auto_on = false;
                    }
                }
                if (Debuff_dizzy_on == true)
                {
                    // Dizzy loops the Dead animation as a stun pose every frame. When it ends,
                    // BeHit plays so the boss leaves that pose.
                    Npc_an.Play("Dead");
                    Behit_top.Play("Wait_top");
                    if ((Debuff_dizzy_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                        Npc_an.Play("BeHit");
                        Behit_top.Play("BeHit_top");
                    }
                }
            }
            //死亡
            if (Hp <= 0 && Dead == false)
            {
                //沙漠巨鳄
                Game.Boss_on = false;
                // Starts the respawn cooldown that the check at the top of LateUpdate uses to
                // remove new copies.
                Game.Boss_DesertCrocodile_Timer = 3600;
                UI_fire.Say_Defeat_on = true;
                Game.BulletTime_on = true;
                PlayerPrefs.SetInt("Boss_DesertCrocodile_Kill", 1);
                Game.Boss_DesertCrocodile_Kill = 1;
                Player_Power.GetWeapon(3, 1);
                PlayerPrefs.SetFloat("Boss_DesertCrocodile_KillTimerNow", Game.Boss_KillTimer);
                // A best time is saved when none is stored yet (0) or when this kill time is not
                // longer than the stored one.
                if (PlayerPrefs.GetFloat("Boss_DesertCrocodile_KillTimerBest", 0) >= Game.Boss_KillTimer
                    || PlayerPrefs.GetFloat("Boss_DesertCrocodile_KillTimerBest", 0) == 0)
                {
                    PlayerPrefs.SetFloat("Boss_DesertCrocodile_KillTimerBest", Game.Boss_KillTimer);
                }
                Game.Boss_KillTimer = 0;

                Game.ReTurnNpcV3(gameObject.name);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                //金币
                Game.GetCold(Gold);
                Game.SaveNpcDead("Boss_DesertCrocodile", true);
                Game.ExpUp(Exp);
                gameObject.tag = "Scene";
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                // Outer roll 0 to 19: each of the four rare items drops 5% of the time. Otherwise
                // an inner roll 0 to 9 gives each common item 16/20 × 1/10 = 4%, and nothing drops
                // 56% of the time.
                switch (Random.Range(0, 20))
                {
                    case 0:
                        Game_Items.Get_Items("Items_ShinyAlligatorSkin", 1, false);
                        break;
                    case 1:
                        Game_Items.Get_Items("Items_Camouflage", 1, false);
                        break;
                    case 2:
                        Game_Items.Get_Items("Items_SpecialSkill_7", 1, false);
                        break;
                    case 3:
                        Game_Items.Get_Items("Items_Goods", 1, false);
                        break;
                    default:
                        switch (Random.Range(0, 10))
                        {
                            case 0:
                                Game_Items.Get_Items("Items_hp1", 1, false);
                                break;
                            case 1:
                                Game_Items.Get_Items("Items_Scrap", 1, false);
                                break;
                            case 2:
                                Game_Items.Get_Items("Items_Armoredbag1", 1, false);
                                break;
                            default:
                                break;
                        }
                        break;
                }
                // The tip is refreshed with HP 0 before Dead stops further updates.
                NpcView();
                Dead = true;
                Npc_an.Play("Dead");
                Behit_top.Play("Dead_top");
                // The delayed Destroy leaves time for the death animations and effect to play.
                Destroy(gameObject, Game.Npc_DestroyTimer);
            }
        }
    }

    void FixedUpdate()
    {
        // Movement runs only while unpaused, alive, with no dialogue, with the player inside
        // Game.SeeOut and the boss not stunned.
        if (UI_fire.UI_open == false && Dead == false && UI_NpcSay.NpcSay_on == false && SeeOut == false && Debuff_dizzy_on == false)
        {
            //未发现
            if (Seeing == false && toPlayer_V3 > 30)
            {
                Behit_top.Play("Wait_top");
                CC1.enabled = true;
                CC2.enabled = true;
                CC3.enabled = true;
                CC4.enabled = true;
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                if (Out_on == false)
                {
                    Game.Boss_on = false;
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
            }
            //向起点移动
            if ((Seeing == false && toPlayer_V3 <= 30) || Game.Dead == true)
            {
                Behit_top.Play("Wait_top");
                CC1.enabled = true;
                CC2.enabled = true;
                CC3.enabled = true;
                CC4.enabled = true;
                if (Out_on == false)
                {
                    Game.Boss_on = false;
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
                if (transform.position.x <= Start_v3.x + 0.1 && transform.position.y <= Start_v3.y + 0.1
                    && transform.position.x >= Start_v3.x - 0.1 && transform.position.y >= Start_v3.y - 0.1)
                {
                    Npc_an.Play("Wait");
                }
                if (transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1
                    || transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1)
                {
                    // Bearing is atan(dy/dx) in degrees (57.29578 = 180/π). Adding ±90 maps it
                    // onto the local up axis that Translate moves along. Example: home directly to
                    // the right gives dx < 0, atan 0, so the angle is -90 and up points right.
                    Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
                    if (transform.position.x - Start_v3.x < 0)
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp - 90;
                    }
                    else
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp + 90;
                    }
                    Tank_rot_z = Tank_rot_z_temp;
                    // MoveTowardsAngle turns at most 60°/s and handles wrap-around at 360.
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 60 * Time.deltaTime));
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    if (BeHitting == false)
                    {
                        Npc_an.Play("Run");
                    }
                }
            }

            //发现玩家
            if (Seeing == true && Game.Dead == false)
            {
                Out_on = false;
                // Chooses the chase target. An empty ally slot advances the index, and Tag_V3
                // takes the next valid position on a later step.
                switch (Tag_Apc_ID)
                {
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
                // Every 20 s the target slot is re-rolled to 0 to 3, and the timer restarts at a
                // random 0 to 9.
                if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
                {
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0, 4);
                }
                //镜头移动
                if (NpcSay_on == false)
                {
                    NpcSay_on = true;
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 1;
                    MainCamera.Look_tag_on = true;
                    MainCamera.Look_tag_timer = 0;
                    MainCamera.Tag_v3 = transform.position;
                }

                Game.Boss_on = true;
                if (Skill_on == false)
                {
                    Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                    if (transform.position.x - Tag_V3.x < 0)
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp - 90;
                    }
                    else
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp + 90;
                    }

                    // Beyond 10 units the boss heads straight for the target. From over 6 up to 10
                    // it veers ±60°, and at 6 or closer it turns ±90°, so it circles instead of
                    // ramming.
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
                            default:
                                break;
                        }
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
                            default:
                                break;
                        }
                    }

                    // Chasing turns at 180°/s, three times faster than walking home.
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 180 * Time.deltaTime));
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);

                    if (BeHitting == false)
                    {
                        Npc_an.Play("Run");
                    }

                    Paotai_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                    if (transform.position.x - Tag_V3.x < 0)
                    {
                        Paotai_rot_z = Paotai_rot_z - 90;
                    }
                    else
                    {
                        Paotai_rot_z = Paotai_rot_z + 90;
                    }
                    // While the part-damage debuff is on, the turret stays frozen at its current
                    // angle.
                    if (Debuff_auto_on == false)
                    {
                        Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 60 * Time.deltaTime));
                    }

                    //朱炮
                    if ((Hit_cd_zhupao += Time.deltaTime) >= 5 / Boss_power)
                    {
                        Instantiate(Bullet_zhupao, Hitdian_zhupao.transform.position, Hitdian_zhupao.transform.rotation);
                        fire_an_zhupao.Play("fire");
                        Hit_cd_zhupao = 0;
                    }
                    //挖坑
                    if ((Skill_timer += Time.deltaTime) >= 12 / Boss_power)
                    {
                        Skill_timer = 0;
                        Skill_on = true;
                    }

                }
                //挖坑
                if (Skill_on == true)
                {
                    Npc_an.Play("Sneak");
                    Behit_top.Play("Dead_top");
                    CC1.enabled = false;
                    CC2.enabled = false;
                    CC3.enabled = false;
                    CC4.enabled = false;
                    Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                    if (transform.position.x - Tag_V3.x < 0)
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp - 90;
                    }
                    else
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp + 90;
                    }

                    if (toPlayer_V3 > See_Num / 2)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                    }
                    if (toPlayer_V3 <= See_Num / 2 && toPlayer_V3 > See_Num / 3)
                    {
                        switch (Rot_temp)
                        {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 30;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 30;
                                break;
                            default:
                                break;
                        }
                    }
                    if (toPlayer_V3 <= See_Num / 3)
                    {
                        switch (Rot_temp)
                        {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 60;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 60;
                                break;
                            default:
                                break;
                        }
                    }

                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 80 * Time.deltaTime));
                    // Burrow speed is Speed × Boss_power + 1: 2, 2.8 or 3.6 units/s with Speed 1.
                    transform.Translate(Vector3.up * Time.deltaTime * (Speed * Boss_power + 1));

                    // A mine is left every 3 / Boss_power seconds unless the helper trigger
                    // currently overlaps a "Scene" collider.
                    if ((dilei_CD += Time.deltaTime) >= 3 / Boss_power && Skill_on_return == false)
                    {
                        Instantiate(dilei, transform.position, transform.rotation);
                        dilei_CD = 0;
                    }
                    // After 8 s the boss surfaces and the timer restarts for the next cooldown.
                    // The first if sets Rot_temp_on, so the second cannot undo the flip. After the
                    // first burrow the side stays fixed.
                    if ((Skill_timer += Time.deltaTime) >= 8)
                    {
                        Skill_timer = 0;
                        Skill_on = false;
                        Npc_an.Play("Wait");
                        Behit_top.Play("Wait_top");
                        CC1.enabled = true;
                        CC2.enabled = true;
                        CC3.enabled = true;
                        CC4.enabled = true;
                        if (Rot_temp_on == false && Rot_temp == 0)
                        {
                            Rot_temp_on = true;
                            Rot_temp = 1;
                        }
                        if (Rot_temp_on == false && Rot_temp == 1)
                        {
                            Rot_temp_on = true;
                            Rot_temp = 0;
                        }
                    }
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Hits, heals and debuffs are all ignored while the boss is dead, out of range or
        // burrowed.
        if (Dead == false && SeeOut == false && Skill_on == false)
        {
            if (other.CompareTag("Scene"))
            {
            }

            if (other.CompareTag("Scene") == false && other.CompareTag("Npc") == false && other.CompareTag("Player") == false && other.CompareTag("Apc") == true)
            {
            }

            // Any player hit counts as provoking. The crit roll takes 101 values from 0 to 100, so
            // Game.Crit 10 crits on 11 of them. Example: Atk 100, Def_all 0.5, AtkDef 20 gives 70
            // normally and 105 on a crit, never below 1.
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;
                Behit_crit = Random.Range(0, 101); //0至100
                if (Behit_crit > Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);

                }
                if (Behit_crit <= Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }
                Npc_an.Play("BeHit");
                Behit_top.Play("BeHit_top");
                BeHitting = true;
                NpcView();
            }
            //被哨兵射击
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                Npc_an.Play("BeHit");
                Behit_top.Play("BeHit_top");
                BeHitting = true;
                NpcView();
            }
            //被朱炮狙击
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                int snipe_roll = 100;
                if (Player.Lock_Tag_UI_on == false)
                {
                    snipe_roll = Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on == true)
                {
                    snipe_roll = Random.Range(0, 10);
                }
                if (snipe_roll == 0)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }

            //被降防 20%
            if (other.CompareTag("Player_debuff_def"))
            {
                Debuff_temp = Random.Range(0, 5);
                if (Debuff_temp == 0)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                    Debuff_def_on = true;
                    Debuff_def_timer = 0;
                }
                NpcView();
            }
            //零件损坏 20%
            if (other.CompareTag("Player_debuff_auto"))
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
            //昏眩 20%
            if (other.CompareTag("Player_debuff_dizzy"))
            {
                Debuff_temp = Random.Range(0, 5);
                if (Debuff_temp == 0)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position, 0);
                    Debuff_dizzy_on = true;
                    Debuff_dizzy_timer = 0;
                }
                NpcView();
            }
            //被加血
            if (other.CompareTag("Npc_buff_hpup"))
            {
                // A heal may go past Hp_max here. The clamp in the next LateUpdate caps it.
                Hp = Hp + Game.Npc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);
                Npc_an.Play("BeHit");
                Behit_top.Play("BeHit_top");
                BeHitting = true;
                NpcView();
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Scene") == false && other.CompareTag("Npc") == false && other.CompareTag("Player") == false && other.CompareTag("Apc") == true)
        {

        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (Dead == false)
        {
            if (other.CompareTag("Player"))
            {
            }
            if (other.CompareTag("Scene"))
            {
            }
        }
    }
    void OnMouseDown()
    {
        // While lock-on mode is active, a click makes this boss the lock target by its unique
        // name, unless it is burrowed or dead.
        if (UI_fire.UI_open == false && Player.Lock_Tag_UI_on == true && Skill_on == false && Dead == false)
        {
            Game.TagLock_NpcName = gameObject.name;
        }
    }
}
/// <summary>
/// Trigger helper: it keeps the shared mine-block flag true while overlapping "Scene" colliders.
/// Exit clears it even if another Scene collider still overlaps, but Stay sets it again on the next
/// physics step.
/// </summary>
public class Npc_Boss_DesertCrocodile_Skill_tip : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Scene"))
        {
            Npc_Boss_DesertCrocodile.Skill_on_return = true;

        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Scene"))
        {
            Npc_Boss_DesertCrocodile.Skill_on_return = false;
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Scene"))
        {
            Npc_Boss_DesertCrocodile.Skill_on_return = true;
        }
    }
}
