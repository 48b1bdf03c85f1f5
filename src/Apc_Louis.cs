/*
 * Drives one allied companion unit. Each frame it follows the player, claims one of three shared
 * team slots, fights the current target by strafing, shooting and dashing on timers, and takes
 * damage and debuffs from tagged trigger colliders. LateUpdate keeps the books: a 0.2-second tick
 * recomputes distances, publishes position and health into the claimed slot's Game and Game_Team
 * fields and picks the engage range, while per-frame timers end status effects and skill states.
 * FixedUpdate reads those results (distances, Near_value, Speed, Rot_temp, Move, Firing) to steer
 * and attack, so it may act on distances up to 0.2 seconds old. Hit points live in a static field
 * saved to PlayerPrefs once a second, and reaching zero resets them and deactivates the object.
 */
using UnityEngine;

public class Apc_Louis : MonoBehaviour
{

    /// <summary>
    /// Identity written into the shared Game.ApcN_name slot fields. Slot ownership is checked by
    /// comparing against it, so Start must set it before the first LateUpdate tick.
    /// </summary>
    private string Name;
    /// <summary>
    /// Accumulates time for the 0.2-second tick in LateUpdate.
    /// </summary>
    private float ReTurnCD;

    /// <summary>
    /// Planar distance to the player, refreshed only on the 0.2-second tick. It drives the catch-up
    /// teleport at 50 units and the camera jump on click.
    /// </summary>
    private float toPlayer_V3;



    private float RotV3_z_temp;

    /// <summary>
    /// Engage radius. The combat branch of FixedUpdate runs only when the target is within it, and
    /// the strafe bands divide it by 2, 3 and 4 with integer division.
    /// </summary>
    private int See_Num;


    private float toNpc_V3;

    private float Tank_rot_z;
    private float Tank_rot_z_temp;
    /// <summary>
    /// Turret child, rotated separately from the body through its world rotation.
    /// </summary>
    public GameObject Paotai_rot;
    private float Paotai_rot_z;


    private float Speed;
    private bool RD_on;
    /// <summary>
    /// Strafe side, 0 or 1, flipped every 5 seconds in LateUpdate. It picks the sign of the angle
    /// offset in the combat bands.
    /// </summary>
    private int Rot_temp;
    private float Rot_timer;


    /// <summary>
    /// Static, so every instance and any other class read and write the same value. It is loaded
    /// from and saved to the PlayerPrefs key Apc_Louis_Hp.
    /// </summary>
    public static int Hp;
    public static int Hp_max;

    private bool Behitting;
    private float Behitting_timer;
    private bool Firing;
    private float Firing_timer;
    private bool Hitting;
    private float Hit_timer;
    private bool Move;
    private float Move_timer;
    private float Move_timer2;
    /// <summary>
    /// Regular shots spawn Skill1_obj at Hitdian's position and rotation. The shot spawned every 10
    /// seconds uses Skill3_obj.
    /// </summary>
    public GameObject Skill1_obj;
    public GameObject Skill3_obj;
    public GameObject Hitdian;
    private float Skill1_cd;
    private float Skill2_cd;
    private float Skill3_cd;
    private bool Skill2_on;
    private bool Skill3_on;
    public Animator Skill1_an;
    public GameObject Canying_obj;


    private int Def_all_value;
    private int Def_all_temp;
    /// <summary>
    /// Damage-reduction fraction, derived on the tick as Def_all_temp / (Game.Game_Def +
    /// Def_all_temp). It stays below 1 while both terms are positive.
    /// </summary>
    private float Def_all;


    private float Save_timer;
    public Animator Apc_an;

    private int Behit_crit;
    private int Behit_atk;
    private bool InSmoke_on;
    private float InSmoke_tiemr;
    /// <summary>
    /// Threshold on a 0 to 100 roll: an attack lands only when the roll is at least this value. At
    /// 30, 71 of the 101 possible rolls land; at the smoke value of 80, only 21 do.
    /// </summary>
    private int Miss_min=30;
    private int Miss_temp;


    private int Debuff_temp;
    private bool Debuff_def_on;
    private float Debuff_def_timer;
    private bool Debuff_dizzy_on;
    private float Debuff_dizzy_timer;
    private bool Debuff_poison_on;
    private float Debuff_poison_timer;
    private float Debuff_poison_HitCd;

    private bool Dead;
    private float Dead_timer;


    private bool BeHitSay_on;
    private float BeHitSay_timer;


    /// <summary>
    /// Current target position. Game.Null_V3 marks no target, and the combat branch checks for it
    /// before aiming.
    /// </summary>
    private Vector3 Tag_v3 = Game.Null_V3;

    /// <summary>
    /// Half-width of the square around the player inside which following stops. It grows with the
    /// slot number, so companions in different slots stop at different distances.
    /// </summary>
    private float Near_value;

    /// <summary>
    /// Set once the idle animation has been played after stopping, so it is not replayed every
    /// step. Any following movement clears it.
    /// </summary>
    private bool Wait_on;
    private float Wait_cd;

    /// <summary>
    /// Team slot held, 1 to 3, or 0 while unassigned. Setting it to 0 makes the next tick search
    /// for a slot again.
    /// </summary>
    private int Game_ApcV3_num;
    private bool TeamSkill_on;
    private float TeamSkill_timer;
    private float TeamSkill_cd;
    private bool TeamSkill_Ready;

    private bool GoAway_on;

    /// <summary>
    /// Loads the saved health, using full health when no value is stored. The dash trail stays
    /// hidden until the dash turns it on.
    /// </summary>
    void Start()
    {
        Name = "路易斯";
        Hp_max = 17000;
        Hp = PlayerPrefs.GetInt("Apc_Louis_Hp", Hp_max);
        Def_all_value = 600;

        Firing = false;
        GetComponent<TrailRenderer>().enabled = false;

        Dead = false;
        Game_ApcV3_num = 0;
        Game_Team.ReTurnV3();
    }
    /// <summary>
    /// Does nothing while the fire UI is open, so every timer here pauses with it.
    /// </summary>
    void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            ReTurnCD += Time.deltaTime;
            if (ReTurnCD >= 0.2f)
            {
                ReTurnCD = 0;
                // Uses only the x and y components, so z is ignored. Both distances stay unchanged
                // between ticks.
                toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                toNpc_V3 = Mathf.Sqrt((Tag_v3.x - transform.position.x) * (Tag_v3.x - transform.position.x) + (Tag_v3.y - transform.position.y) * (Tag_v3.y - transform.position.y));
                // While a slot is held, its stored name is checked each tick. If another unit's
                // name is now there, the slot is dropped and the default branch searches again.
                switch (Game_ApcV3_num)
                {
                    case 1:
                        if (Game.Apc1_name == Name)
                        {
                            // Writing a position here marks the slot as taken for other units'
                            // searches. The Game_Team fields feed that slot's panel, and a pending
                            // skill press from the panel is consumed once and turned into
                            // TeamSkill_on.
                            Game.Apc1_V3 = transform.position;
                            Game_Team.UI_apc1_name = Name;
                            Game_Team.UI_apc1_hp = Hp;
                            Game_Team.UI_apc1_hpMax = Hp_max;
                            Game_Team.UI_apc1_TankOff = true;
                            Game_Team.UI_apc1_skill_can = TeamSkill_Ready;
                            if (Game_Team.UI_apc1_skill_on)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc1_skill_on = false;
                            }
                        }
                        else if (Game.Apc1_name != Name)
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
                            Game_Team.UI_apc2_TankOff = true;
                            Game_Team.UI_apc2_skill_can = TeamSkill_Ready;
                            if (Game_Team.UI_apc2_skill_on)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc2_skill_on = false;
                            }
                        }
                        else if (Game.Apc2_name != Name)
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
                            Game_Team.UI_apc3_TankOff = true;
                            Game_Team.UI_apc3_skill_can = TeamSkill_Ready;
                            if (Game_Team.UI_apc3_skill_on)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc3_skill_on = false;
                            }
                        }
                        else if (Game.Apc3_name != Name)
                        {
                            Game_ApcV3_num = 0;
                        }
                        break;
                    default:
                        // A slot counts as free when its position still equals Game.Null_V3 or it
                        // already carries this name. The checks run from 3 down to 1 and each
                        // match overwrites Game_ApcV3_num, so the lowest match wins: with slot 1
                        // taken and slots 2 and 3 free, the result is 2. The slot's position is
                        // first written on the next tick.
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

                // Regeneration and heals can push Hp past Hp_max between ticks; this brings it
                // back into range.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);

                // Example: with Def_all_temp at 600 and a Game.Game_Def of 600, Def_all is 0.5 and
                // hits are halved. Under armor break, Def_all_temp is 300 and Def_all becomes
                // 300/900, about 0.33. The float casts keep this from being integer division.
                Def_all = (float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp);

                // Engage range is 12 or 16 normally and 16 or 18 during a boss fight, taking the
                // smaller value when Game.Tank_Or_Human is 1.
                if (Game.Boss_on == false)
                {
                    if (Game.Tank_Or_Human == 1)
                    {
                        See_Num = 12;
                    }
                    else
                    {
                        See_Num = 16;
                    }
                }
                else
                {
                    if (Game.Tank_Or_Human == 1)
                    {
                        See_Num = 16;
                    }
                    else
                    {
                        See_Num = 18;
                    }
                }


            }

            if (Dead == false)
            {
                // The locked target is used only when both its name and its position are set;
                // otherwise the nearest enemy position is used.
                if (Game.TagLock_NpcName != string.Empty && Game.TagLock_NpcV3 != Game.Zero_V3)
                {
                    Tag_v3 = Game.TagLock_NpcV3;
                }
                else
                {
                    Tag_v3 = Game.Near_NpcV3;
                }

                // Once a second, restores Hp_max/1000 (17 points at 17000) and saves health to
                // PlayerPrefs.
                Save_timer += Time.deltaTime;
                if (Save_timer >= 1)
                {
                    Save_timer = 0;
                    Hp += (int)(Hp_max / 1000f);
                    PlayerPrefs.SetInt("Apc_Louis_Hp", Hp);
                }


                // While the recall flag stays set this runs every frame: it drops the slot, places
                // the unit beside the recall point and increments a shared counter each time.
                if (Game_Team.Apc_ComeBack_on)
                {
                    Game_ApcV3_num = 0;
                    transform.position = new Vector3(Game_Team.Apc_ComeBack_V3.x + 0.1f, Game_Team.Apc_ComeBack_V3.y + 0.1f, 0);
                    Game_Team.Apc_ComeBack_Temp += 1;
                }



                // Out of combat, a team-skill press or trailing the player by 50 or more units
                // teleports the unit beside the player. toPlayer_V3 is zeroed because it is only
                // recomputed on the tick and would otherwise repeat the teleport every frame until
                // then. The slot is dropped so it is claimed again.
                if (Game.IsFire == false)
                {
                    if (TeamSkill_on || toPlayer_V3 >= 50)
                    {
                        if (!Debuff_dizzy_on)
                        {
                            toPlayer_V3 = 0;
                            UI_fire.Tip(UI_fire.Color_White, "跟上", Game.Player_V3, 1);
                            TeamSkill_on = false;
                            Game_ApcV3_num = 0;
                            transform.position = new Vector3(Game.Player_V3.x + 0.1f, Game.Player_V3.y + 0.1f, 0);
                        }
                    }
                }
                if (Game.IsFire == true)
                {
                    // In combat the press is consumed without a teleport. If the cooldown has run
                    // out, a tip is shown and a 60-second cooldown starts; otherwise the remaining
                    // seconds are shown to one decimal place.
                    if (TeamSkill_on && !Debuff_dizzy_on)
                    {
                        TeamSkill_on = false;
                        if (TeamSkill_cd <= 0)
                        {
                            UI_fire.Tip(UI_fire.Color_White, "我还没有技能..", transform.position, 2);
                            TeamSkill_cd = 60;
                        }
                        else
                        {
                            UI_fire.Tip(UI_fire.Color_White, "未准备 [" + TeamSkill_cd.ToString("0.0") + "s]", transform.position, 2);
                        }

                    }
                }



                // Sets follow speed and the stopping square. In slot 2 outside the safe zone,
                // Speed is 1.5 and Near_value is 1.5; inside it, Speed is 0.5 and Near_value is
                // 0.7.
                if (Game.Safe_on == false)
                {
                    Speed = 1.5f;
                    Near_value = 0.5f + ((float)Game_ApcV3_num * 0.5f);
                }
                if (Game.Safe_on == true)
                {
                    Speed = 0.5f;
                    Near_value = 0.1f + ((float)Game_ApcV3_num * 0.3f);
                }
                // Hit-stun lasts 0.1 seconds and stops the body turning and moving while
                // following.
                if (Behitting == true)
                {
                    Behitting_timer += Time.deltaTime;
                    if (Behitting_timer >= 0.1)
                    {
                        Behitting_timer = 0;
                        Behitting = false;
                    }
                }

                // Hitting is raised on every shot and lasts 0.2 seconds. While it is set, the
                // combat branch may turn the body but never translates it.
                if (Hitting == true)
                {
                    Hit_timer += Time.deltaTime;
                    if (Hit_timer >= 0.2)
                    {
                        Hit_timer = 0;
                        Hitting = false;
                    }
                }


                // OnTriggerStay2D raises InSmoke_on again on each physics step inside smoke. This
                // timer keeps running, so the higher evasion threshold lapses every second and
                // lasts up to about a second after the unit leaves.
                if (InSmoke_on == true)
                {
                    Miss_min = 80;
                    InSmoke_tiemr += Time.deltaTime;
                    if (InSmoke_tiemr >= 1)
                    {
                        InSmoke_tiemr = 0;
                        InSmoke_on = false;
                        Miss_min = 30;
                    }
                }

                // Armor break halves defense for 5 seconds. Def_all_temp is rewritten from
                // Def_all_value every frame, so the base value never changes, and the halving
                // reaches Def_all on the next tick.
                if (Debuff_def_on == true)
                {
                    Def_all_temp = Def_all_value / 2;
                    Debuff_def_timer += Time.deltaTime;
                    if (Debuff_def_timer >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (Debuff_def_on == false)
                {
                    Def_all_temp = Def_all_value;
                }


                // Stun plays the Dead animation every frame for 5 seconds. FixedUpdate, the
                // catch-up teleport, the in-combat team skill and clicks all check this flag.
                if (Debuff_dizzy_on == true)
                {
                    Apc_an.Play("Dead");
                    Debuff_dizzy_timer += Time.deltaTime;
                    if (Debuff_dizzy_timer >= 5)
                    {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                        Apc_an.Play("BeHit");
                    }
                }


                // Poison deals Hp_max/60 once a second for 5 seconds, which is 283 points at
                // 17000.
                if (Debuff_poison_on == true)
                {
                    Debuff_poison_timer += Time.deltaTime;
                    if (Debuff_poison_timer >= 5)
                    {
                        Debuff_poison_timer = 0;
                        Debuff_poison_on = false;
                    }
                    Debuff_poison_HitCd += Time.deltaTime;
                    if (Debuff_poison_HitCd >= 1)
                    {
                        Debuff_poison_HitCd = 0;
                        var Hit_num = (int)(Hp_max / 60f);
                        Hp = Hp - Hit_num;
                        UI_fire.Tip(UI_fire.Color_Purple, "-" + Hit_num, transform.position, 0);
                    }
                }


                if (BeHitSay_on == true)
                {
                    BeHitSay_timer += Time.deltaTime;
                    if (BeHitSay_timer >= 2)
                    {
                        BeHitSay_timer = 0;
                        BeHitSay_on = false;
                    }
                }
                // Flips the strafe side every 5 seconds. Both blocks cannot flip in one frame,
                // because the first resets the timer before the second adds to it.
                if (Rot_temp == 0)
                {
                    Rot_timer += Time.deltaTime;
                    if (Rot_timer >= 5)
                    {
                        Rot_timer = 0;
                        Rot_temp = 1;
                    }
                }
                if (Rot_temp == 1)
                {
                    Rot_timer += Time.deltaTime;
                    if (Rot_timer >= 5)
                    {
                        Rot_timer = 0;
                        Rot_temp = 0;
                    }
                }




                // Firing and moving alternate: after 3 seconds of Firing, Move is forced on for 2
                // seconds. During that time the combat branch keeps turning the body and, in the
                // closer bands, backs away.
                if (Firing == true)
                {
                    Move_timer2 += Time.deltaTime;
                    if (Move_timer2 >= 3)
                    {
                        Move_timer2 = 0;
                        Move = true;
                    }
                }
                if (Move == true)
                {
                    Move_timer += Time.deltaTime;
                    if (Move_timer >= 2)
                    {
                        Move_timer = 0;
                        Move = false;
                    }
                }
                // Ends the dash 0.5 seconds after FixedUpdate starts it. Skill2_cd is shared: it
                // counts to 5 in combat while the dash is off and to 0.5 here while it is on.
                if (Skill2_on == true)
                {
                    Skill2_cd += Time.deltaTime;
                    if (Skill2_cd >= 0.5)
                    {
                        Skill2_cd = 0;
                        Skill2_on = false;
                        GetComponent<TrailRenderer>().enabled = false;
                        Apc_an.Play("Wait");
                    }
                }


                // TeamSkill_Ready mirrors the cooldown for the slot panel and becomes true in the
                // same frame the cooldown reaches zero or below.
                if (TeamSkill_cd > 0)
                {
                    TeamSkill_cd -= Time.deltaTime;
                    TeamSkill_Ready = false;
                }
                if (TeamSkill_cd <= 0)
                {
                    TeamSkill_Ready = true;
                }




            }


            // Checked outside the Dead guard. On defeat the unit is healed to full and saved,
            // marked off in Game_Team and PlayerPrefs, has its saved Apc_Louis_feel value lowered
            // by 5, and deactivates itself.
            if (Hp <= 0)
            {
                Hp = Hp_max;
                PlayerPrefs.SetInt("Apc_Louis_Hp", Hp_max);
                Game_Team.ReTurnV3();
                UI_fire.Tip(UI_fire.Color_White, Name + "：撤退！", transform.position, 1);
                Game_Team.Apc_Louis_on = 0;
                PlayerPrefs.SetInt("Apc_Louis_on", 0);
                Game_Team.Apc_Louis_feel -= 5;
                PlayerPrefs.SetInt("Apc_Louis_feel", Game_Team.Apc_Louis_feel);
                gameObject.SetActive(false);
            }


        }
    }

    /// <summary>
    /// Steering and attacks, skipped entirely while the UI is open, while dead or while stunned. In
    /// FixedUpdate, Unity returns the fixed step from Time.deltaTime, so these timers count physics
    /// time.
    /// </summary>
    void FixedUpdate()
    {

        if (!UI_fire.UI_open && !Dead && !Debuff_dizzy_on)
        {
            // Follow mode, used out of combat or when the target is beyond the engage range. Its
            // condition is the exact opposite of the combat branch below, so only one of the two
            // runs in a step.
            if (Game.IsFire == false || toNpc_V3 > See_Num)
            {
                // Moves only while outside the axis-aligned square of half-width Near_value around
                // the player. Inside it, the idle animation is set once after one second of
                // standing, guarded by Wait_on.
                if (transform.position.x > Game.Player_V3.x + Near_value || transform.position.y > Game.Player_V3.y + Near_value || transform.position.x < Game.Player_V3.x - Near_value || transform.position.y < Game.Player_V3.y - Near_value)
                {
                    // Atan of dy/dx gives the line's angle, and subtracting or adding 90 by the
                    // sign of dx turns it into the z rotation at which transform.up faces the
                    // player. Example: unit at (-1,0), player at (0,0): atan(0)=0, dx<0, so the
                    // result is -90, and up rotated by -90 faces +x. When dx is 0, float division
                    // gives an infinity and atan returns ±90.
                    Tank_rot_z = Mathf.Rad2Deg * Mathf.Atan((transform.position.y - Game.Player_V3.y) / (transform.position.x - Game.Player_V3.x));
                    if (transform.position.x - Game.Player_V3.x < 0)
                    {
                        Tank_rot_z = Tank_rot_z - 90;
                    }
                    else
                    {
                        Tank_rot_z = Tank_rot_z + 90;
                    }
                    // Dialogue and hit-stun stop the body turning and moving, but the turret below
                    // still tracks the player.
                    if (!UI_NpcSay.NpcSay_on && !Behitting)
                    {
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 1000 * Time.deltaTime));
                        transform.Translate(Vector2.up * Time.deltaTime * Speed);
                        if (Game.Safe_on == false)
                        {
                            Apc_an.Play("Run");
                        }
                        if (Game.Safe_on == true)
                        {
                            Apc_an.Play("Move");
                        }
                        Wait_on = false;
                    }
                    Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Tank_rot_z, 1000 * Time.deltaTime));

                }
                else if (Wait_on == false)
                {
                    Wait_cd += Time.deltaTime;
                    if (Wait_cd >= 1)
                    {
                        Wait_cd = 0;
                        Wait_on = true;
                        if (Game.Safe_on == false)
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



            if (Game.IsFire == true && toNpc_V3 <= See_Num)
            {

                if (Tag_v3 == Game.Null_V3)
                {
                    Apc_an.Play("Wait");
                }

                if (Tag_v3 != Game.Null_V3)
                {
                    // Same angle construction as in following, aimed at the target. The bands then
                    // add an offset so the unit circles rather than driving straight in.
                    Tank_rot_z_temp = Mathf.Rad2Deg * Mathf.Atan((transform.position.y - Tag_v3.y) / (transform.position.x - Tag_v3.x));
                    if (transform.position.x - Tag_v3.x < 0)
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp - 90;
                    }
                    else
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp + 90;
                    }

                    if (toNpc_V3 > See_Num)
                    {
                        Firing = false;
                        RD_on = false;
                        Move = true;
                    }
                    // Band limits use integer division of See_Num. For 16 the limits are 8, 5 and
                    // 4: above 8 the unit strafes at ±30 degrees, from 5 to 8 at ±60, from 4 to 5
                    // at ±100, and at 4 or less it faces the target directly.
                    if (toNpc_V3 > See_Num / 2 && toNpc_V3 <= See_Num)
                    {
                        switch (Rot_temp)
                        {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 30;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 30;
                                break;
                        }

                        if (Move == false)
                        {
                            RD_on = false;
                            Firing = true;
                        }

                        if (Firing == false)
                        {
                            Move = true;
                        }
                    }
                    if (toNpc_V3 <= See_Num / 2 && toNpc_V3 > See_Num / 3)
                    {
                        switch (Rot_temp)
                        {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 60;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 60;
                                break;
                        }
                        if (Move == false)
                        {
                            Firing = true;
                            RD_on = false;
                        }

                        if (Firing == false)
                        {
                            Move = true;
                        }

                        // RD_on makes the translation below run backwards at 0.5 instead of
                        // forwards at 0.8, so while Move is on the unit retreats in this and the
                        // closer bands.
                        if (Move == true)
                        {
                            RD_on = true;
                        }
                    }
                    if (toNpc_V3 <= See_Num / 3 && toNpc_V3 > See_Num / 4)
                    {
                        switch (Rot_temp)
                        {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 100;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 100;
                                break;
                        }
                        if (Move == false)
                        {
                            Firing = true;
                        }
                        if (Firing == false)
                        {
                            Move = true;
                        }
                        if (Move == true)
                        {
                            RD_on = true;
                        }
                    }
                    // Both strafe sides give the same heading here, so at close range the unit
                    // faces the target directly.
                    if (toNpc_V3 <= See_Num / 4)
                    {
                        switch (Rot_temp)
                        {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp;
                                break;
                        }
                        if (Move == false)
                        {
                            Firing = true;
                        }
                        if (Firing == false)
                        {
                            Move = true;
                        }
                        if (Move == true)
                        {
                            RD_on = true;
                        }
                    }
                    // Move overrides the busy flags so the forced moving phase always turns the
                    // body, but Hitting still blocks translation. Turning here is 100 degrees per
                    // second, a tenth of the follow rate.
                    if ((!UI_NpcSay.NpcSay_on && !Behitting && !Skill2_on && !Skill3_on && !Hitting) || Move == true)
                    {
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
                        if (!Hitting)
                        {
                            if (!RD_on)
                            {
                                transform.Translate(Vector2.up * Time.deltaTime * 0.8f);
                            }
                            else
                            {
                                transform.Translate(Vector2.up * Time.deltaTime * -0.5f);
                            }
                            Apc_an.Play("Move");
                        }
                    }



                    // The turret aims straight at the target, whatever offset the body is using.
                    Paotai_rot_z = Mathf.Rad2Deg * Mathf.Atan((transform.position.y - Tag_v3.y) / (transform.position.x - Tag_v3.x));
                    if (transform.position.x - Tag_v3.x < 0)
                    {
                        Paotai_rot_z = Paotai_rot_z - 90;
                    }
                    else
                    {
                        Paotai_rot_z = Paotai_rot_z + 90;
                    }
                    Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 1000 * Time.deltaTime));





                    // Dash: after every 5 seconds of combat time, it sets Firing, shows the trail
                    // and sets the Rigidbody2D velocity to transform.up times 2. LateUpdate ends
                    // the dash after 0.5 seconds.
                    if (Skill2_on == false)
                    {
                        Skill2_cd += Time.deltaTime;
                        if (Skill2_cd >= 5)
                        {
                            Firing = true;
                            Skill2_cd = 0;
                            Skill2_on = true;
                            GetComponent<TrailRenderer>().enabled = true;
                            GetComponent<Rigidbody2D>().velocity = transform.up * 2;
                            Apc_an.Play("Skill1");
                        }
                    }
                    // After every 10 seconds of combat, one Skill3_obj is spawned. While it is
                    // pending, regular fire below waits.
                    if (Skill3_on == false)
                    {
                        Skill3_cd += Time.deltaTime;
                        if (Skill3_cd >= 10)
                        {
                            Skill3_cd = 0;
                            Skill3_on = true;
                        }
                    }
                    if (toNpc_V3 <= See_Num && Skill3_on == true)
                    {
                        Hitting = true;
                        Instantiate(Skill3_obj, Hitdian.transform.position, Hitdian.transform.rotation);
                        Skill1_an.Play("fire");
                        Apc_an.Play("Hit1");
                        Skill3_on = false;
                    }
                    // Regular fire spawns Skill1_obj every 0.15 seconds, but only when neither the
                    // dash nor the Skill3 shot is active.
                    if (toNpc_V3 <= See_Num && Skill2_on == false && Skill3_on == false)
                    {
                        Skill1_cd += Time.deltaTime;
                        if (Skill1_cd >= 0.15)
                        {
                            Hitting = true;
                            Instantiate(Skill1_obj, Hitdian.transform.position, Hitdian.transform.rotation);
                            Skill1_an.Play("fire");
                            Apc_an.Play("Hit1");
                            Skill1_cd = 0;
                        }
                    }


                }


            }



        }
    }

    /// <summary>
    /// Applies incoming hits, debuffs and heals by collider tag. Each attack first rolls 0 to 100
    /// against Miss_min; the heal has no roll.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (!Dead)
        {
            if (other.CompareTag("Npc_Zhupao_Hit") || other.CompareTag("Npc_Fupao_Hit") || other.CompareTag("Npc_Se_Hit"))
            {
                // Example: with Game.Npc_Atk at 1000 and Def_all at 0.5, a normal hit deals 500. A
                // critical hit (a roll of 0 to 30, 31 of 101 values) deals 750. The clamp keeps
                // every landed hit at 1 or more.
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    Behit_crit = Random.Range(0, 101);
                    if (Behit_crit > 30)
                    {
                        Behit_atk = Mathf.Clamp((int)(Game.Npc_Atk * (1 - Def_all)), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                    }

                    if (Behit_crit <= 30)
                    {
                        Behit_atk = Mathf.Clamp((int)((Game.Npc_Atk * 1.5) * (1 - Def_all)), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                    }
                    // The hit reaction is skipped while stunned, so the Dead animation keeps
                    // playing.
                    if (!Debuff_dizzy_on)
                    {
                        Apc_an.Play("BeHit");
                        Behitting = true;
                    }
                }
                else
                {
                    UI_fire.Tip(UI_fire.Color_White, "Miss", transform.position, 0);
                }
            }
            if (other.CompareTag("Npc_debuff_def"))
            {
                Miss_temp = Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    // Armor break and poison need a second roll of 0 out of 0 to 4, one chance in
                    // five once the attack gets past evasion. Applying one again restarts its
                    // 5-second timer.
                    Debuff_temp = Random.Range(0, 5);
                    if (Debuff_temp == 0)
                    {
                        UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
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
                    UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position, 0);
                    // Stun has no second roll, so every stun attack that gets past evasion applies
                    // it.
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
                        UI_fire.Tip(UI_fire.Color_Red, "中毒", transform.position, 0);
                        Debuff_poison_on = true;
                        Debuff_poison_timer = 0;
                    }
                }
            }
            if (other.CompareTag("Apc_buff_hpup"))
            {
                // The heal can exceed Hp_max until the next tick clamps it.
                Hp = Hp + Game.Apc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "生命恢复：" + Game.Apc_buff_hpup, transform.position, 0);
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {

    }

    /// <summary>
    /// Called on every physics step while overlapping, which keeps the smoke evasion active.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (!Dead)
        {
            if (other.CompareTag("inSmoke"))
            {
                InSmoke_on = true;
            }
        }
    }


    /// <summary>
    /// Out of combat, a click opens dialogue entry 9046 unless a dialogue is already open; in
    /// combat it only shows a tip. In pet mode it instead shows two tips and raises
    /// UI_fire.Say_Dog1_on. The camera moves to the unit when it is 2 or more units from the
    /// player.
    /// </summary>
    void OnMouseDown()
    {
        if (!UI_fire.UI_open && !Debuff_dizzy_on)
        {
            if (!Game.Pet_UseSee_on)
            {
                if (!Game.IsFire && !UI_NpcSay.NpcSay_on)
                {
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 9046;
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
