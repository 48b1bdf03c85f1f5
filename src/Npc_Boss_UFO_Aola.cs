/*
 * Runs a boss enemy that alternates between a raised "sky" phase, where it grows larger, drops its
 * collider and ignores sky hits, and a low phase where it can be hurt and attacks. When it has no
 * target it wanders the map, and when it engages it chases the player or one of three allied units
 * while firing three timed attacks. LateUpdate advances the timers and flags: phase, relocation,
 * sight, power tier from remaining HP, defence and death rewards. FixedUpdate reads those flags to
 * steer, choose a target and fire, and OnTriggerEnter2D applies incoming damage and heals. State
 * is shared through static fields on Game, UI_fire, UI_NpcSay, MainCamera and
 * Npc_Boss_UFO_Aola_Skill3, which this class both reads and writes.
 */
using UnityEngine;

public class Npc_Boss_UFO_Aola : MonoBehaviour {
    //返回消失
    bool Sky_on;
    float Sky_timer;

    /// <summary>
    /// Leave_on requests a relocation, which the next LateUpdate carries out. Leave_timer counts
    /// 180 seconds of idle low phase, and each "Miss" hit adds one second to it.
    /// </summary>
    bool Leave_on;
    float Leave_timer;
    //去死
    public GameObject Scene_haveUFO;
    public GameObject Scene_noUFO;
    //阴影
    public GameObject Shadow_Obj;
    //碟子实体
    public GameObject UFO_di1, UFO_di2;
    public Collider2D UFO_box;
    //状态判断
    //判断出生点
    Vector3 Start_v3;
    /// <summary>
    /// Its z is a random value from -0.99 to 0.99, because the integer Random.Range(-100, 100)
    /// excludes 100 and the result is divided by 100. It is written straight into the quaternion's
    /// z component.
    /// </summary>
    Vector3 Start_Rotv3;
    float RotV3_z_temp;
    //判断与出生点
    float toStart_V3;
    float toStart_V3_max;
    //发现玩家判断
    bool Seeing;
    float Seeing_timer;
    bool Seeing_on;
    int See_Num;
    //判断距离玩家
    float toPlayer_V3;
    float toTag_V3;
    float Speed;
    float Tank_rot_z;
    float Tank_rot_z_temp;
    int Rot_temp;
    //信息
    string Name;//名字
    int Hp, Hp_max;//属性
    /// <summary>
    /// Def_all is the fraction of hit damage blocked: Def_all_temp / (Game.Game_Def +
    /// Def_all_temp). With Def_all_temp 1800 and Game_Def 1800 it blocks 0.5.
    /// </summary>
    int Def_all_value, Def_all_temp;
    float Def_all;
    //move
    float move_timer;
    bool move_on;
    Vector3 tag_v3;
    //飞行
    bool Fly_on;
    /// <summary>
    /// Fly_timer sets Fly_on after 20 seconds, which doubles the wandering speed from 5 to 10.
    /// </summary>
    float Fly_timer;
    public GameObject Effect_dead;//死亡特效
    //状态判断
    bool BeHitting;
    float BeHitting_timer;
    int Behit_crit;
    int Behit_atk;
    bool BeHit_InOut;
    float BeHit_InOut_timer;
    bool Out_on;
    bool Dead;
    float Dead_timer;
    /// <summary>
    /// Exp and Gold are granted once, on death.
    /// </summary>
    int Exp;//死亡获得奖励
    int Gold;
    //状态判断
    float Boss_power;
    bool NpcSay_on;
    bool Skill_1_on;
    float Skill_1_timer;
    /// <summary>
    /// Skill 1 fires one volley of Bullet_1, one from each of the six Hitdian points.
    /// </summary>
    public GameObject Bullet_1;
    bool Skill_2_on;
    float Skill_2_timer;
    /// <summary>
    /// Skill_2_cd paces volleys at 0.15 s, and Skill_2_cd2 ends the skill after 6 s.
    /// </summary>
    float Skill_2_cd;
    float Skill_2_cd2;
    public GameObject Bullet_2;
    bool Skill_3_on;
    /// <summary>
    /// Skill_3_cd ends skill 3 after 8 s of its hitbox and line being shown.
    /// </summary>
    float Skill_3_timer;
    float Skill_3_cd;
    public GameObject
        Skill_3_Hitbox,
        Skill_3_Line,
        Hitdian_obj,
        Hitdian1,
        Hitdian2,
        Hitdian3,
        Hitdian4,
        Hitdian5,
        Hitdian6,
        Baoqi_obj;

    //npc标签
    int MyTag_npc_ID;
    int Tag_Apc_ID;
    Vector3 Tag_V3;
    /// <summary>
    /// Counts up to 20 seconds before a new target is picked at random.
    /// </summary>
    float Tag_Apc_ID_ReTurn_Timer;
    // Use this for initialization
    void Start() {
        Name = "巨大侦查者";
        Hp_max = 62000;
        Hp = Hp_max;
        // Def_all_value is the base value; LateUpdate scales it by Boss_power into Def_all_temp
        // and recomputes Def_all every frame.
        Def_all_value = 1800;
        Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);
        Exp = 30000;
        Gold = 15000;
        Start_v3 = transform.position;
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        // With both flags set, the first LateUpdate moves the boss to a random point, starting in
        // the sky phase.
        Leave_on = true;
        Sky_on = true;

        Skill_3_Hitbox.SetActive(false);
        Skill_3_Line.SetActive(false);

        Seeing = false;
        Seeing_on = false;
        BeHit_InOut = false;
        Out_on = false;
        Dead = false;

        NpcSay_on = false;

        Skill_1_on = false;
        Skill_2_on = false;
        Skill_3_on = false;
        // Takes the next global id so this boss has a name no other NPC holds.
        Game.Tag_npc_ID++;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;
        // The integer range gives 0 to 9 seconds, so the first retarget comes 11 to 20 seconds
        // after engaging.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }
    /// <summary>
    /// Sends name and current HP to the shared NPC state tip.
    /// </summary>
    void NpcView() {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, false, false, false, false);
    }
    // Update is called once per frame
    void LateUpdate() {
        if (!UI_fire.UI_open) {
            toStart_V3_max = 9999999;
            See_Num = 60;
            if (Game.Boss_Ufo_Timer > 0) {
                Destroy(Scene_haveUFO.gameObject);
            }
            if (Game.Boss_Ufo_Timer <= 0) {
                Destroy(Scene_noUFO.gameObject);
            }
            if (!Dead) {
                // Distances are Euclidean over x and y only. toTag_V3 uses the Tag_V3 chosen in
                // FixedUpdate.
                toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                toTag_V3 = Mathf.Sqrt((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x) + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));
                toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                if (Sky_on) {
                    // Each axis moves toward 2.4 at 3 units per second, so a growth from 1.5 to
                    // 2.4 takes 0.3 seconds.
                    transform.localScale = new Vector3(Mathf.MoveTowards(transform.localScale.x, 2.4f, Time.deltaTime * 3), Mathf.MoveTowards(transform.localScale.y, 2.4f, Time.deltaTime * 3), 1);
                    UFO_di1.transform.localScale = new Vector3(Mathf.MoveTowards(UFO_di1.transform.localScale.x, 2.4f, Time.deltaTime * 3), Mathf.MoveTowards(UFO_di1.transform.localScale.y, 2.4f, Time.deltaTime * 3), 1);
                    UFO_di2.transform.localScale = new Vector3(Mathf.MoveTowards(UFO_di2.transform.localScale.x, 2.4f, Time.deltaTime * 3), Mathf.MoveTowards(UFO_di2.transform.localScale.y, 2.4f, Time.deltaTime * 3), 1);
                    Shadow_Obj.transform.localScale = new Vector3(Mathf.MoveTowards(Shadow_Obj.transform.localScale.x, 2.4f, Time.deltaTime * 3), Mathf.MoveTowards(Shadow_Obj.transform.localScale.y, 2.4f, Time.deltaTime * 3), 1);
                    Speed = 5;
                    UFO_box.enabled = false;
                }
                if (!Sky_on) {
                    transform.localScale = new Vector3(Mathf.MoveTowards(transform.localScale.x, 1.5f, Time.deltaTime * 3), Mathf.MoveTowards(transform.localScale.y, 1.5f, Time.deltaTime * 3), 1);
                    UFO_di1.transform.localScale = new Vector3(Mathf.MoveTowards(UFO_di1.transform.localScale.x, 1.5f, Time.deltaTime * 3), Mathf.MoveTowards(UFO_di1.transform.localScale.y, 1.5f, Time.deltaTime * 3), 1);
                    UFO_di2.transform.localScale = new Vector3(Mathf.MoveTowards(UFO_di2.transform.localScale.x, 1.5f, Time.deltaTime * 3), Mathf.MoveTowards(UFO_di2.transform.localScale.y, 1.5f, Time.deltaTime * 3), 1);
                    Shadow_Obj.transform.localScale = new Vector3(Mathf.MoveTowards(Shadow_Obj.transform.localScale.x, 1.5f, Time.deltaTime * 3), Mathf.MoveTowards(Shadow_Obj.transform.localScale.y, 1.5f, Time.deltaTime * 3), 1);
                    // Low phase speed is 0.8 times the active player's move speed, clamped to
                    // 1.5–5. A speed of 4 gives 3.2, and 8 gives 5.
                    switch (Game.User_Num) {
                        case 0: Speed = Mathf.Clamp(Player.Move_Speed * 0.8f, 1.5f, 5); break;
                        case 1: Speed = Mathf.Clamp(Player_1.Human_MoveSpeed * 0.8f, 1.5f, 5); break;
                        default: Speed = 3; break;
                    }

                    UFO_box.enabled = true;
                }
                UFO_di1.transform.position = new Vector3(transform.position.x, transform.position.y, UFO_di1.transform.position.z);
                UFO_di2.transform.position = new Vector3(transform.position.x, transform.position.y, UFO_di2.transform.position.z);
                Shadow_Obj.transform.position = new Vector3(transform.position.x, transform.position.y, Shadow_Obj.transform.position.z);
                // The relocation gives the boss a fresh name, puts it in the sky, teleports it to
                // integer coordinates in -90..89, spawns Baoqi_obj and clears every skill.
                if (Leave_on) {
                    Game.ReTurnNpcV3(gameObject.name);
                    Sky_on = true;
                    Game.Tag_npc_ID++;
                    MyTag_npc_ID = Game.Tag_npc_ID;
                    gameObject.name = "Npc_" + MyTag_npc_ID;
                    Out_on = true;
                    // A huge distance keeps this frame's nearest-NPC check from claiming the new
                    // name.
                    toPlayer_V3 = 999999999;
                    transform.position = new Vector3(Random.Range(-90, 90), Random.Range(-90, 90), 0);
                    Instantiate(Baoqi_obj, transform.position, transform.rotation);
                    Leave_on = false;
                    Skill_1_on = false;
                    Skill_1_timer = 0;
                    Skill_2_on = false;
                    Skill_2_timer = 0;
                    Skill_3_on = false;
                    Skill_3_timer = 0;
                    Skill_3_Hitbox.SetActive(false);
                    Skill_3_Line.SetActive(false);
                }
                Hitdian_obj.transform.Rotate(Vector3.forward * 60 * Time.deltaTime, Space.World);
                // Claims the shared nearest-NPC slot when closer than the recorded distance, or
                // when it already holds the slot, but only in the low phase.
                if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name) {
                    if (!Sky_on) {
                        Game.Near_NpcName = gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }
                }
                // && binds before ||. The slot is released when the boss holds it but is now
                // farther, or at any time during the sky phase.
                if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name || Sky_on) {
                    Game.ReTurnNpcV3(gameObject.name);
                }
                // Starts engaging when the player is within 60 units or a sky hit landed, provided
                // the sight lock is not running.
                if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false) || (BeHit_InOut && toStart_V3 < toStart_V3_max && Seeing_on == false)) {
                    Seeing = true;
                    Seeing_on = true;
                }
                // Stops engaging when out of range or when the player is dead, unless a recent hit
                // keeps BeHit_InOut set.
                if ((toPlayer_V3 > See_Num && toStart_V3 > toStart_V3_max) || Game.Dead) {
                    if (Seeing_on == false && BeHit_InOut == false) {
                        Seeing = false;
                        Seeing_on = true;
                    }
                }
                if (BeHit_InOut) {
                    if ((BeHit_InOut_timer += Time.deltaTime) >= 5) {
                        BeHit_InOut_timer = 0;
                        BeHit_InOut = false;
                    }
                }
                if (Game.InTown) {
                    transform.position = Start_v3;
                    transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                }
                if (Seeing_on) {
                    // After 3 seconds the sight state may change again, and the side to veer to is
                    // rerolled.
                    if ((Seeing_timer += Time.deltaTime) >= 3) {
                        Seeing_on = false;
                        Seeing_timer = 0;
                        Rot_temp = Random.Range(0, 2);
                    }
                }
                // Clamping folds heals above the maximum and overkill into 0..Hp_max before the
                // tier and death checks.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);

                Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);
                // With Hp_max 62000, the power is 1 at 31000 HP or more, 1.8 from 20666 to 30999,
                // and 2.6 below 20666 (integer division).
                if (Hp >= Hp_max / 2) {
                    Boss_power = 1;
                }
                if (Hp < Hp_max / 2 && Hp >= Hp_max / 3) {
                    Boss_power = 1.8f;
                }
                if (Hp < Hp_max / 3) {
                    Boss_power = 2.6f;
                }
                if (BeHitting) {
                    if ((BeHitting_timer += Time.deltaTime) >= 0.2) {
                        BeHitting_timer = 0;
                        BeHitting = false;
                    }
                }

                // Sky_timer is shared by both phases and reset to 0 on each switch.
                if (!Sky_on && !Skill_1_on && !Skill_2_on && !Skill_3_on) {
                    if ((Sky_timer += Time.deltaTime) >= 30) {
                        Sky_timer = 0;
                        Sky_on = true;
                    }
                }
                if (Sky_on) {
                    if ((Sky_timer += Time.deltaTime) >= 10) {
                        Sky_timer = 0;
                        Sky_on = false;

                    }
                }
                // Leave_timer only advances in an idle low phase. After 180 seconds the camera
                // shakes and the boss relocates.
                if (!Leave_on && !Sky_on && !Skill_1_on && !Skill_2_on && !Skill_3_on) {
                    if ((Leave_timer += Time.deltaTime) >= 180) {
                        Leave_timer = 0;
                        ShakeCamera.Zhendong = true;
                        Instantiate(Baoqi_obj, transform.position, transform.rotation);
                        Leave_on = true;
                    }
                }

                // This runs after Def_all is computed, so Def_all uses last frame's Def_all_temp.
                // Def_all_temp is 1800, 3240 or 4680 across the three tiers.
                Def_all_temp = (int)(Def_all_value * Boss_power);

                if (move_on) {
                    if ((move_timer += Time.deltaTime) >= 10) {
                        move_timer = 0;
                        move_on = false;
                    }
                }
                if (!Fly_on) {
                    if ((Fly_timer += Time.deltaTime) >= 20) {
                        Fly_timer = 0;
                        Fly_on = true;
                    }
                }
            }
            // On death the kill is saved to PlayerPrefs. The best time is replaced when the new
            // time is no larger or no best has been stored yet (0).
            if (Hp <= 0 && Dead == false) {
                Game.Boss_on = false;
                Game.Boss_Ufo_Timer = 3600;
                UI_fire.Say_Defeat_on = true;
                Game.BulletTime_on = true;
                PlayerPrefs.SetInt("Boss_Ufo_Kill", 1);
                Game.Boss_Ufo_Kill = 1;
                Player_Cpu.GetWeapon(4, 5);
                PlayerPrefs.SetFloat("Boss_Ufo_KillTimerNow", Game.Boss_KillTimer);
                if (PlayerPrefs.GetFloat("Boss_Ufo_KillTimerBest", 0) >= Game.Boss_KillTimer || PlayerPrefs.GetFloat("Boss_Ufo_KillTimerBest", 0) == 0) {
                    PlayerPrefs.SetFloat("Boss_Ufo_KillTimerBest", Game.Boss_KillTimer);
                }
                Game.Boss_KillTimer = 0;
                Game.ReTurnNpcV3(gameObject.name);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                Game.GetCold(Gold);
                Game.SaveNpcDead("Boss_Ufo", true);
                Game.ExpUp(Exp);
                // Retagging the object to "Scene" takes it out of tag checks that look for NPCs
                // before it is destroyed.
                gameObject.tag = "Scene";
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                // The roll is 0 to 19, so each of the four materials has a 1/20 chance. Otherwise
                // a second roll gives each of the three ammo types 4/25 (16%), and 32% of the time
                // there is no item.
                switch (Random.Range(0, 20)) {
                    case 0: Game_Items.Get_Items("Items_UnknownMetal", 1, false); break;
                    case 1: Game_Items.Get_Items("Items_Iron", 1, false); break;
                    case 2: Game_Items.Get_Items("Items_Scrap", 1, false); break;
                    case 3: Game_Items.Get_Items("Items_Goods", 1, false); break;
                    default:
                        switch (Random.Range(0, 5)) {
                            case 0: Game_Items.Get_Items("Items_BulletFupao", 1, false); break;
                            case 1: Game_Items.Get_Items("Items_BulletZhupao", 1, false); break;
                            case 2: Game_Items.Get_Items("Items_BulletSE", 1, false); break;
                            default: break;
                        }
                        break;
                }
                NpcView();
                // Dead is set before Destroy so nothing runs again in the rest of this frame.
                Dead = true;
                Destroy(gameObject);
            }
        }
    }
    private void FixedUpdate() {
        if (!UI_fire.UI_open) {
            // Movement also stops while NPC dialogue is open.
            if (!Dead && !UI_NpcSay.NpcSay_on) {
                // Wanders when not engaging and more than 100 units from the player.
                if (Seeing == false && toPlayer_V3 > 100) {
                    if (!move_on) {
                        move_on = true;
                        // Integer coordinates in -90..89.
                        tag_v3 = new Vector3(Random.Range(-90, 90), Random.Range(-90, 90), 0);
                    }
                    // Moves only while more than 0.1 from the target on either axis.
                    if (transform.position.x > tag_v3.x + 0.1f || transform.position.y > tag_v3.y + 0.1f || transform.position.x < tag_v3.x - 0.1f || transform.position.y < tag_v3.y - 0.1f) {
                        // 57.29578 converts radians to degrees, and ±90 turns the atan angle into
                        // a rotation of the local up axis. From (0,0) to (10,10), atan(1) gives
                        // 45, and dx < 0 gives -45, which points up-right. When dx is 0 the
                        // division gives ±Infinity and Atan returns ±90°.
                        Tank_rot_z = 57.29578f * Mathf.Atan((transform.position.y - tag_v3.y) / (transform.position.x - tag_v3.x));
                        if (transform.position.x - tag_v3.x < 0) {
                            Tank_rot_z = Tank_rot_z - 90;
                        } else {
                            Tank_rot_z = Tank_rot_z + 90;
                        }
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
                        if (!Fly_on)
                            transform.Translate(Vector3.up * Time.deltaTime * 5, Space.Self);
                        if (Fly_on)
                            transform.Translate(Vector3.up * Time.deltaTime * 10, Space.Self);
                    }
                    // Runs once per wandering stretch: it ends the boss fight flag and queues a
                    // relocation.
                    if (!Out_on) {
                        Game.Boss_on = false;
                        Leave_on = true;
                        Out_on = true;
                        Game.ReTurnNpcV3(gameObject.name);
                    }
                }


                // Parsed as (not seeing and within 60) or player dead. This covers the close-range
                // idle case with the same wandering logic.
                if (Seeing == false && toPlayer_V3 <= See_Num || Game.Dead) {
                    if (!move_on) {
                        move_on = true;
                        tag_v3 = new Vector3(Random.Range(-90, 90), Random.Range(-90, 90), 0);
                    }
                    if (transform.position.x > tag_v3.x + 0.1f || transform.position.y > tag_v3.y + 0.1f || transform.position.x < tag_v3.x - 0.1f || transform.position.y < tag_v3.y - 0.1f) {
                        Tank_rot_z = 57.29578f * Mathf.Atan((transform.position.y - tag_v3.y) / (transform.position.x - tag_v3.x));
                        if (transform.position.x - tag_v3.x < 0) {
                            Tank_rot_z = Tank_rot_z - 90;
                        } else {
                            Tank_rot_z = Tank_rot_z + 90;
                        }
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
                        if (!Fly_on)
                            transform.Translate(Vector3.up * Time.deltaTime * 5, Space.Self);
                        if (Fly_on)
                            transform.Translate(Vector3.up * Time.deltaTime * 10, Space.Self);
                    }
                    if (!Out_on) {
                        Game.Boss_on = false;
                        Leave_on = true;
                        Out_on = true;
                        Game.ReTurnNpcV3(gameObject.name);
                    }
                }
                if (Seeing == true && !Game.Dead) {
                    Out_on = false;

                    // If the chosen ally slot equals Game.Null_V3, the next slot is tried on the
                    // next step (1→2→3→player), and Tag_V3 keeps its old value for this step.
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
                        default: Tag_V3 = Game.Player_V3; break;
                    }
                    // Picks a new target 0–3 and restarts the timer at 0–9 s, so retargets come
                    // every 11 to 20 seconds.
                    if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20) {
                        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                        Tag_Apc_ID = Random.Range(0, 4);
                    }
                    // Runs once per boss: opens dialogue 8, forces the low phase and points the
                    // main camera at the boss.
                    if (!NpcSay_on) {
                        NpcSay_on = true;
                        UI_NpcSay.NpcSay_on = true;
                        UI_NpcSay.NpcSay_Num = 8;
                        Sky_on = false;
                        MainCamera.Look_tag_on = true;
                        MainCamera.Look_tag_timer = 0;
                        MainCamera.Tag_v3 = transform.position;
                    }
                    Game.Boss_on = true;
                    Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                    if (transform.position.x - Tag_V3.x < 0) {
                        Tank_rot_z_temp = Tank_rot_z_temp - 90;
                    } else {
                        Tank_rot_z_temp = Tank_rot_z_temp + 90;
                    }
                    // See_Num / 2 and See_Num / 3 are integer divisions, giving 30 and 20. Beyond
                    // 30 units the boss heads straight at the target, from 20 to 30 it veers ±30°,
                    // and within 20 it veers ±60°, which circles the target.
                    if (toTag_V3 > See_Num) {
                        Tank_rot_z = Tank_rot_z_temp;
                    }
                    if (toTag_V3 > See_Num / 2) {
                        Tank_rot_z = Tank_rot_z_temp;
                    }
                    if (toTag_V3 <= See_Num / 2 && toTag_V3 > See_Num / 3) {
                        switch (Rot_temp) {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 30;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 30;
                                break;
                            default: break;
                        }
                    }
                    if (toTag_V3 <= See_Num / 3) {
                        switch (Rot_temp) {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 60;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 60;
                                break;
                            default: break;
                        }
                    }

                    // Turns at 100° per second while chasing, against 300° per second while
                    // wandering.
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
                    transform.Translate(Vector3.up * Time.deltaTime * Speed, Space.Self);

                    // Attacks only in the low phase, with no relocation pending, and within 20
                    // units of the target.
                    if (!Sky_on && !Leave_on) {
                        if (toTag_V3 <= 20) {
                            if (Skill_1_on) {
                                // The target id is set on the prefab before spawning, so each
                                // spawned copy carries it.
                                Bullet_1.GetComponent<Bullet_Track>().NpcStart_ID = Tag_Apc_ID;
                                Instantiate(Bullet_1, Hitdian1.transform.position, Hitdian1.transform.rotation);
                                Instantiate(Bullet_1, Hitdian2.transform.position, Hitdian2.transform.rotation);
                                Instantiate(Bullet_1, Hitdian3.transform.position, Hitdian3.transform.rotation);
                                Instantiate(Bullet_1, Hitdian4.transform.position, Hitdian4.transform.rotation);
                                Instantiate(Bullet_1, Hitdian5.transform.position, Hitdian5.transform.rotation);
                                Instantiate(Bullet_1, Hitdian6.transform.position, Hitdian6.transform.rotation);
                                Skill_1_on = false;
                            }

                            if (Skill_2_on) {
                                if ((Skill_2_cd += Time.deltaTime) >= 0.15) {
                                    Skill_2_cd = 0;
                                    Instantiate(Bullet_2, Hitdian1.transform.position, Hitdian1.transform.rotation);
                                    Instantiate(Bullet_2, Hitdian2.transform.position, Hitdian2.transform.rotation);
                                    Instantiate(Bullet_2, Hitdian3.transform.position, Hitdian3.transform.rotation);
                                    Instantiate(Bullet_2, Hitdian4.transform.position, Hitdian4.transform.rotation);
                                    Instantiate(Bullet_2, Hitdian5.transform.position, Hitdian5.transform.rotation);
                                    Instantiate(Bullet_2, Hitdian6.transform.position, Hitdian6.transform.rotation);
                                }
                                if ((Skill_2_cd2 += Time.deltaTime) >= 6) {
                                    Skill_2_cd2 = 0;
                                    Skill_2_on = false;
                                }
                            }
                            if (Skill_3_on) {
                                // The hitbox and line stay enabled for the whole 8 seconds. The
                                // helper's box_v3 is cleared when they are turned off.
                                Skill_3_Hitbox.SetActive(true);
                                Skill_3_Line.SetActive(true);
                                if ((Skill_3_cd += Time.deltaTime) >= 8) {
                                    Skill_3_cd = 0;
                                    Skill_3_Hitbox.SetActive(false);
                                    Skill_3_Line.SetActive(false);
                                    Npc_Boss_UFO_Aola_Skill3.box_v3 = Game.Zero_V3;
                                    Skill_3_on = false;
                                }
                            }
                            if (!Skill_1_on) {
                                // Cooldowns are 15, 20 and 10 s at power 1, and about 5.8, 7.7 and
                                // 3.8 s at 2.6. They only advance while the boss is in attack
                                // range.
                                if ((Skill_1_timer += Time.deltaTime) >= 15 / Boss_power) {
                                    Skill_1_timer = 0;
                                    Skill_1_on = true;
                                }
                            }
                            if (!Skill_2_on) {
                                if ((Skill_2_timer += Time.deltaTime) >= 20 / Boss_power) {
                                    Skill_2_timer = 0;
                                    Skill_2_on = true;
                                }
                            }
                            if (!Skill_3_on) {
                                if ((Skill_3_timer += Time.deltaTime) >= 10 / Boss_power) {
                                    Skill_3_timer = 0;
                                    Skill_3_on = true;
                                    // Resets the shared skill-3 helper state before the hitbox is
                                    // shown.
                                    Npc_Boss_UFO_Aola_Skill3.Retrun = true;
                                    Npc_Boss_UFO_Aola_Skill3.line_timer = 0;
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
            // Only sky hits in the low phase do damage. A roll of 0–100 at or below Game.Crit is a
            // critical hit.
            if (other.CompareTag("Player_Sky_Hit") && Sky_on == false) {
                BeHit_InOut = true;
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit) {
                    // Damage is at least 1. With Player_Atk 1000, Def_all 0.5 and Player_AtkDef
                    // 100, a normal hit deals 600 and a critical hit deals 900.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                if (Behit_crit <= Game.Crit) {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5f * (1 - Def_all) + Game.Player_AtkDef * 1.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }

                BeHitting = true;
                NpcView();
            }
            if (other.CompareTag("Apc_Sky_Hit") && Sky_on == false) {
                BeHit_InOut = true;
                // Ally sky hits cannot be critical, and defence reduces all of their damage.
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                BeHitting = true;
                NpcView();
            }
            // Ground weapons always miss, but each miss brings the 180-second relocation one
            // second closer.
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit")) {
                if (Sky_on == false) {
                    UI_fire.Tip(UI_fire.Color_White, "Miss", transform.position, 0);
                    NpcView();
                    Leave_timer += 1;
                }
            }
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit")) {
                if (Sky_on == false) {
                    UI_fire.Tip(UI_fire.Color_White, "Miss", transform.position, 0);
                    NpcView();
                    Leave_timer += 1;
                }
            }
            if (other.CompareTag("Npc_buff_spup")) {
                // The heal can exceed Hp_max until the next LateUpdate clamps it.
                Hp += Game.Npc_buff_spup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, transform.position, 0);
                NpcView();
            }
        }
    }
    void OnTriggerExit2D(Collider2D other) {
    }
    void OnTriggerStay2D(Collider2D other) {
        if (!Dead) {
            if (other.CompareTag("Player")) {

            }
        }
    }

    /// <summary>
    /// Clicking the boss while lock mode is on makes it the locked target, by name.
    /// </summary>
    private void OnMouseDown() {
        if (!UI_fire.UI_open) {
            if (Player.Lock_Tag_UI_on == true) {
                if (!Dead) {
                    Game.TagLock_NpcName = gameObject.name;
                }
            }
        }
    }
}
