/*
 * Runs one boss enemy on a Unity 2D map, split across two update loops that share fields.
 * LateUpdate measures the distance to the player, decides whether the boss is aware, sets an
 * HP-based power phase, a defence value and timed debuffs, and on death pays out rewards and
 * spawns explosion effects. FixedUpdate runs only while the boss is engaged and no dialogue is
 * open. There it picks a target among the player, Apc slots and NpcToTag slots, drives the hull
 * through a waypoint list, turns and fires six turrets, and runs two timed skills and an escort
 * spawner. OnTriggerEnter2D turns tagged hits into damage, debuffs or healing, and OnMouseDown
 * offers the boss as a lock target. Dead is static, so every instance of this class shares it, and
 * Start resets it.
 */
using UnityEngine;

public class Npc_Boss_MarauderLandShip : MonoBehaviour
{

    /// <summary>
    /// Waypoints visited in order. Move_temp advances up to index 8, so the array needs at least
    /// nine entries.
    /// </summary>
    public GameObject[] Move_csys_obj;
    private int Move_temp;
    private Vector3 Move_csys;
    /// <summary>
    /// True while the player is beyond Game.SeeOut and the boss has not been hit. FixedUpdate and
    /// OnTriggerEnter2D do nothing while it is true.
    /// </summary>
    private bool SeeOut = true;
    /// <summary>
    /// Seeing is the current engage decision. Seeing_on locks that decision for 3 seconds (see
    /// Seeing_timer) so it cannot flip every frame.
    /// </summary>
    private bool Seeing;
    private float Seeing_timer;
    private bool Seeing_on;
    private int See_Num;
    /// <summary>
    /// Starts at 1 so that the first frame in the far branch refreshes the player distance at once
    /// instead of a second later.
    /// </summary>
    private float timer = 1;
    private bool Firing;
    public GameObject Npc_Predator1_csys;
    private float Npc_Predator1_obj_timer;
    /// <summary>
    /// Counts successful escort spawns. Spawning stops once it reaches 24.
    /// </summary>
    private int Npc_Predator1_obj_max;
    private float toPlayer_V3;
    private float toTag_V3;
    private float Tank_rot_z;
    private float Tank_rot_z_temp;
    private float Speed;
    /// <summary>
    /// Static, so it is shared by every instance of this class. Start sets it back to false, and
    /// the death block sets it true.
    /// </summary>
    public static bool Dead = false;
    private string Name;
    private int Hp;
    private int Hp_max;
    /// <summary>
    /// Base defence. Def_all_temp is the effective defence derived from it each frame, and Def_all
    /// is the damage reduction fraction Def_all_temp / (Game.Game_Def + Def_all_temp), used in
    /// OnTriggerEnter2D.
    /// </summary>
    private int Def_all_value;
    private int Def_all_temp;
    private float Def_all;
    private int Behit_crit;
    private int Behit_atk;
    /// <summary>
    /// Set true by any player or Apc hit. From then on the boss counts as engaged at any distance,
    /// and the far-range rules no longer clear Seeing. This class only ever sets it true.
    /// </summary>
    public bool BeHit_InOut;
    private float BeHit_InOut_timer;
    private int Debuff_temp;
    private bool Debuff_move_on;
    private float Debuff_move_timer;
    private bool Debuff_auto_on;
    private float Debuff_auto_timer;
    private bool Debuff_def_on;
    private float Debuff_def_timer;
    public GameObject Effect_dead;
    private bool Dead_on;
    private float Dead_on_timer;
    private float Dead_on_cd;
    private Vector3 Dead_on_tag;
    public GameObject Npc_an_di;
    public GameObject Npc_an_dead_di;
    private float Dead_timer;
    private int Exp;
    private int Gold;
    public GameObject Top_Temula_an;
    public GameObject Top_Command_an;
    /// <summary>
    /// 1 before Game.Event_TrainWar_Finish is set, 0 after. The value 1 raises defence and shortens
    /// both skill cooldowns.
    /// </summary>
    private int Boss_tab;
    /// <summary>
    /// fire_an, Hitdian and Paotai_rot are indexed 0 to 5, so each needs six entries in matching
    /// order.
    /// </summary>
    public Animator[] fire_an;
    public GameObject[] Hitdian;
    public GameObject Bullet;
    private float Hit_cd0;
    private float Hit_cd1;
    private float Hit_cd2;
    private float Hit_cd3;
    private float Hit_cd4;
    private float Hit_cd5;
    public GameObject[] Paotai_rot;
    private float Paotai_rot_z0;
    private float Paotai_rot_z1;
    private float Paotai_rot_z2;
    private float Paotai_rot_z3;
    private float Paotai_rot_z4;
    private float Paotai_rot_z5;
    private bool Skill1_on;
    private float Skill1_on_timer;
    private float Skill1_cd;
    private int Skill1_temp;
    public GameObject Skill1_Bullet;
    public GameObject Skill1_hitdian;
    public Animator Skill1_fire_an;
    private bool Skill2_on;
    private float Skill2_on_timer;
    private float Skill2_on_back_timer;
    private float Skill2_on_back_cd1;
    private float Skill2_on_back_cd2;
    private bool Skill2_can;
    public GameObject Skill2_ball_obj;
    public GameObject Skill2_ball_firedian;
    private float Skill2_ball_firedian_rot_z;
    public GameObject Skill2_ball_hitdian;
    public GameObject ToBall_line;
    private Vector3 Skill2_tagV3;
    private float Skill2_ball_obj_rot;
    private float toBall_v3;
    public GameObject Ball_icon1;
    public GameObject Ball_icon2;
    /// <summary>
    /// Phase 1, 2 or 3 by remaining HP. It multiplies defence and divides the skill cooldowns.
    /// </summary>
    private float Boss_power;
    private bool NpcSay_on;
    private int MyTag_npc_ID;

    /// <summary>
    /// 0 targets the player, 1 to 3 target Apc slots, and any other value falls through to the
    /// NpcToTag slots chosen by Tag_NpcToTag_ID.
    /// </summary>
    private int Tag_Apc_ID;
    private int Tag_NpcToTag_ID;
    private Vector3 Tag_V3;
    /// <summary>
    /// Counts up to 20 seconds, then the target indices are re-rolled. It starts at 0 to 9 so
    /// several bosses or NPCs do not re-roll in step.
    /// </summary>
    private float Tag_Apc_ID_ReTurn_Timer;


    void Start()
    {
        // Shown by NpcView in the state tip along with HP and the three debuff flags.
        Name = "掠夺者陆地战舰";
        Hp_max = 86000;
        Hp = Hp_max;
        Def_all_value = 1600;
        // Def_all_temp is still 0 here, so this gives 0 until LateUpdate fills Def_all_temp.
        Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);
        Exp = 20000;
        // 1500 gold, paid once in the death block.
        Gold = 150 * 10;
        See_Num = 40;
        Speed = 0.4f;
        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        BeHit_InOut = true;
        Dead_on = false;
        Dead = false;
        NpcSay_on = false;

        Skill1_on = false;

        Skill2_on = false;
        // The ball starts parked: a trigger with an empty Bullet_Box name and the "Scene_bian"
        // tag. The reel-in branch of FixedUpdate restores the same state each time the ball docks.
        Skill2_ball_obj.GetComponent<Collider2D>().isTrigger = true;
        Skill2_ball_obj.GetComponent<Bullet_Box>().Name = "";
        Skill2_ball_obj.tag = "Scene_bian";

        Npc_an_di.SetActive(true);
        Npc_an_dead_di.SetActive(false);

        // Each instance takes the next value of a shared counter, giving it a unique object name.
        // Game.Near_NpcName and Game.TagLock_NpcName compare against that name.
        Game.Tag_npc_ID = Game.Tag_npc_ID + 1;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;

        // Random.Range with ints returns 0 to 9, so the first target re-roll comes after 11 to 20
        // seconds of engagement.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }

    void NpcView()
    {
        // The final false is passed as a constant and is shared with every call from this class.
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, Debuff_move_on, Debuff_auto_on, false);
    }

    void LateUpdate()
    {
        // Nothing here runs while the UI is open, including the death check and the death
        // explosions.
        if (!UI_fire.UI_open)
        {
            if (Dead == false)
            {
                // Re-evaluated every frame, so the boss switches variant (top animator, ball icon,
                // ball damage 3000 or 2000) as soon as Game.Event_TrainWar_Finish changes.
                if (Game.Event_TrainWar_Finish == 0)
                {
                    Top_Temula_an.SetActive(true);
                    Top_Command_an.SetActive(false);

                    Ball_icon1.SetActive(true);
                    Ball_icon2.SetActive(false);

                    Skill2_ball_obj.GetComponent<Bullet_Box>().Atk_Num = 3000;

                    Boss_tab = 1;
                }
                else
                {
                    Top_Temula_an.SetActive(false);
                    Top_Command_an.SetActive(true);

                    Ball_icon1.SetActive(false);
                    Ball_icon2.SetActive(true);

                    Skill2_ball_obj.GetComponent<Bullet_Box>().Atk_Num = 2000;

                    Boss_tab = 0;
                }

                // Far branch: the distance is refreshed only once per second, so the boss can take
                // up to a second to notice the player coming into Game.SeeOut range.
                if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false)
                {
                    SeeOut = true;

                    timer = timer + Time.deltaTime;
                    if (timer >= 1)
                    {
                        timer = 0;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
                    }
                }

                // Near branch. It can also run in the same frame as the far branch when that
                // branch's refresh brings the distance within range.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true)
                {

                    SeeOut = false;

                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
                    // Tag_V3 is written by FixedUpdate. FixedUpdate then reads this distance to
                    // decide Firing.
                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - this.transform.position.x) * (Tag_V3.x - this.transform.position.x) + (Tag_V3.y - this.transform.position.y) * (Tag_V3.y - this.transform.position.y));

                    if (Dead == false)
                    {
                        // Shared nearest-NPC slot: the boss claims it when it is at least as close
                        // as the current holder, or refreshes it when it already holds it.
                        if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name)
                        {
                            Game.Near_NpcName = gameObject.name;
                            Game.Near_ToNpc = toPlayer_V3;
                            Game.Near_NpcV3 = this.transform.position;

                        }

                        if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name)
                        {
                            Game.ReTurnNpcV3(gameObject.name);

                        }

                        // A new decision is made only when no lock is running. Example with
                        // See_Num 40: the player at 30 units gives Seeing true for at least 3
                        // seconds, even if the player then moves to 50.
                        if ((toPlayer_V3 <= See_Num && Seeing_on == false) || (BeHit_InOut == true && Seeing_on == false))
                        {
                            Seeing = true;
                            Seeing_on = true;
                        }

                        // Out of range, or the player dead, turns Seeing off only while the boss
                        // has never been hit.
                        if (toPlayer_V3 > See_Num || Game.Dead == true)
                        {
                            if (Seeing_on == false && BeHit_InOut == false)
                            {
                                Seeing = false;
                                Seeing_on = true;
                            }
                        }

                        if (Seeing_on == true)
                        {
                            Seeing_timer = Seeing_timer + Time.deltaTime;
                            if (Seeing_timer >= 3)
                            {
                                Seeing_on = false;
                                Seeing_timer = 0;
                            }
                        }
                    }

                    // The clamp absorbs overkill below 0 and heals above Hp_max, but it runs only
                    // in the near branch.
                    Hp = Mathf.Clamp(Hp, 0, Hp_max);
                    // Computed before Def_all_temp is updated below, so damage uses the previous
                    // frame's defence.
                    Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);

                    // Integer halves and thirds: with 86000 max, HP 50000 gives phase 1, 30000
                    // gives phase 2 (at least 28666), and 20000 gives phase 3.
                    if (Hp >= Hp_max / 2)
                    {
                        Boss_power = 1;
                    }
                    if (Hp < Hp_max / 2 && Hp >= Hp_max / 3)
                    {
                        Boss_power = 2;
                    }
                    if (Hp < Hp_max / 3)
                    {
                        Boss_power = 3;
                    }

                    if (Debuff_def_on == true)
                    {
                        // Armour break halves both terms. Phase 3 with Boss_tab 1 gives 800 * 3 +
                        // 400 = 2800 instead of 1600 * 3 + 800 = 5600. The debuff lasts 5 seconds.
                        Def_all_temp = Def_all_value / 2 * (int)Boss_power + (int)Boss_tab * Def_all_value / 4;
                        Debuff_def_timer = Debuff_def_timer + Time.deltaTime;
                        if (Debuff_def_timer >= 5)
                        {
                            Debuff_def_timer = 0;
                            Debuff_def_on = false;
                        }
                    }
                    // Also runs in the frame the armour-break timer expires, so normal defence
                    // returns at once.
                    if (Debuff_def_on == false)
                    {
                        Def_all_temp = Def_all_value * (int)Boss_power + (int)Boss_tab * Def_all_value / 2;
                    }

                    // Lasts 3 seconds. While on, FixedUpdate freezes turret rotation, but the guns
                    // still fire.
                    if (Debuff_auto_on == true)
                    {
                        Debuff_auto_timer = Debuff_auto_timer + Time.deltaTime;
                        if (Debuff_auto_timer >= 3)
                        {
                            Debuff_auto_timer = 0;
                            Debuff_auto_on = false;
                        }
                    }

                    // Lasts 5 seconds. While on, FixedUpdate neither turns nor moves the hull.
                    if (Debuff_move_on == true)
                    {
                        Debuff_move_timer = Debuff_move_timer + Time.deltaTime;
                        if (Debuff_move_timer >= 5)
                        {
                            Debuff_move_timer = 0;
                            Debuff_move_on = false;
                        }
                    }

                }

            }

            // Checked even while the boss is out of range. Setting Dead at the end makes this
            // block run once.
            if (Hp <= 0 && Dead == false)
            {
                Game.Boss_on = false;
                Map_TrainWar.Finish = true;

                UI_fire.Say_Defeat_on = true;
                Game.BulletTime_on = true;

                Game_Items.Get_Items("Items_chassisNeed", 3, true);
                if (Game.Event_TrainWar_Finish == 0)
                {
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 100035;
                }
                else
                {
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 100036;
                }

                Game.ReTurnNpcV3(gameObject.name);
                Dead_on = true;
                Npc_an_di.SetActive(false);
                Npc_an_dead_di.SetActive(true);

                Top_Temula_an.SetActive(false);
                Top_Command_an.SetActive(false);
                ToBall_line.SetActive(false);

                Skill2_ball_obj.GetComponent<Bullet_Box>().Name = "";
                Skill2_ball_obj.tag = "Scene";
                // The ball is left as a dynamic solid body tagged "Scene". FixedUpdate stops once
                // Dead is set, so nothing moves it back.
                Skill2_ball_obj.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                Skill2_ball_obj.GetComponent<Collider2D>().isTrigger = false;

                ShakeCamera.Zhendong = true;

                Game.GetCold(Gold);
                Game.SaveNpcDead("Boss_MarauderLandShip", true);

                Game.ExpUp(Exp);
                gameObject.tag = "Scene";
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, this.transform.position, 1);

                // Ints 0 to 19: cases 0, 1 and 2 each have a 1 in 20 chance. The other 17 in 20
                // roll 0 to 4, where 0 to 2 give one bag each (17% each overall) and 3 or 4 give
                // nothing (34%).
                switch (Random.Range(0, 20))
                {
                    case 0:
                        Game_Items.Get_Items("Items_Gasoline", 1, false);
                        break;
                    case 1:
                        Game_Items.Get_Items("Items_Scrap", 1, false);
                        break;
                    case 2:
                        Game_Items.Get_Items("Items_Goods", 1, false);
                        break;
                    default:
                        switch (Random.Range(0, 5))
                        {
                            case 0:
                                Game_Items.Get_Items("Items_Armoredbag3", 1, false);
                                break;
                            case 1:
                                Game_Items.Get_Items("Items_Armoredbag2", 1, false);
                                break;
                            case 2:
                                Game_Items.Get_Items("Items_Armoredbag1", 1, false);
                                break;
                        }
                        break;
                }

                NpcView();
                Dead = true;
                // The explosion sequence below keeps running until the delayed destroy removes the
                // object.
                Destroy(this.gameObject, Game.Npc_DestroyTimer);
            }
            // The first explosion comes after 0.5 seconds. Each reset to 0.0 to 0.3 makes the next
            // gap 0.2 to 0.5 seconds, and each one is offset by -2.0 to 1.9 units on x and y. The
            // sequence stops after 3 seconds.
            if (Dead_on == true)
            {
                Dead_on_cd = Dead_on_cd + Time.deltaTime;
                if (Dead_on_cd >= 0.5)
                {
                    Dead_on_cd = Random.Range(0, 4) / 10f;
                    Dead_on_tag = new Vector3(this.transform.position.x + Random.Range(-20, 20) / 10f,
                                                      this.transform.position.y + Random.Range(-20, 20) / 10f,
                                                      this.transform.position.z);
                    Instantiate(Effect_dead, Dead_on_tag, Quaternion.identity);
                }

                Dead_on_timer = Dead_on_timer + Time.deltaTime;
                if (Dead_on_timer >= 3)
                {
                    Dead_on_timer = 0;
                    Dead_on = false;
                }
            }

        }
    }

    void FixedUpdate()
    {
        // Pauses the boss while any dialogue is shown, including its own intro line. The skill and
        // ball-reel code further down is inside this check but outside the Seeing check.
        if (UI_fire.UI_open == false && Dead == false && UI_NpcSay.NpcSay_on == false && SeeOut == false)
        {
            if (Seeing == true)
            {
                // An empty Apc slot (equal to Game.Null_V3) moves the index on to the next slot,
                // and slot 3 wraps to the player. Tag_V3 keeps its old value during the step in
                // which the index moves.
                switch (Tag_Apc_ID)
                {
                    case 0: Tag_V3 = Game.Player_V3; break;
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
                        // Tag_NpcToTag_ID 0 sends the boss back to the player. An empty slot 3
                        // also leads there through 0.
                        switch (Tag_NpcToTag_ID)
                        {
                            case 1:
                                if (Game.NpcToTag1_V3 != Game.Null_V3)
                                {
                                    Tag_V3 = Game.NpcToTag1_V3;
                                }
                                if (Game.NpcToTag1_V3 == Game.Null_V3)
                                {
                                    Tag_NpcToTag_ID = 2;
                                }
                                break;
                            case 2:
                                if (Game.NpcToTag2_V3 != Game.Null_V3)
                                {
                                    Tag_V3 = Game.NpcToTag2_V3;
                                }
                                if (Game.NpcToTag2_V3 == Game.Null_V3)
                                {
                                    Tag_NpcToTag_ID = 3;
                                }
                                break;
                            case 3:
                                if (Game.NpcToTag3_V3 != Game.Null_V3)
                                {
                                    Tag_V3 = Game.NpcToTag3_V3;
                                }
                                if (Game.NpcToTag3_V3 == Game.Null_V3)
                                {
                                    Tag_NpcToTag_ID = 0;
                                }
                                break;
                            default:
                                Tag_Apc_ID = 0;
                                break;
                        }
                        break;
                }

                Tag_Apc_ID_ReTurn_Timer = Tag_Apc_ID_ReTurn_Timer + Time.deltaTime;
                if (Tag_Apc_ID_ReTurn_Timer >= 20)
                {
                    // The re-roll sends the boss back to the player with a 1 in 10 chance and to
                    // an Apc slot with 3 in 10. In the other 6 in 10 the NpcToTag slot 0 to 3
                    // decides, and slot 0 again means the player.
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0, 10);
                    Tag_NpcToTag_ID = Random.Range(0, 4);
                }

                // Runs on the first engaged step only. It plays the variant's intro line and pans
                // the main camera to the boss. This is separate from the static
                // UI_NpcSay.NpcSay_on, which pauses this loop.
                if (NpcSay_on == false)
                {
                    NpcSay_on = true;
                    if (Game.Event_TrainWar_Finish == 0)
                    {
                        UI_NpcSay.NpcSay_on = true;
                        UI_NpcSay.NpcSay_Num = 100034;
                    }
                    else
                    {
                        UI_NpcSay.NpcSay_on = true;
                        UI_NpcSay.NpcSay_Num = 100033;
                    }

                    MainCamera.Look_tag_on = true;
                    MainCamera.Look_tag_timer = 0;
                    MainCamera.Tag_v3 = this.transform.position;
                }

                Game.Boss_on = true;
                Move_csys = Move_csys_obj[Move_temp].transform.position;
                // A waypoint counts as reached inside a 1 by 1 box around it.
                if (this.transform.position.x > Move_csys.x + 0.5 || this.transform.position.y > Move_csys.y + 0.5 || this.transform.position.x < Move_csys.x - 0.5 || this.transform.position.y < Move_csys.y - 0.5)
                {
                    // 57.29578 converts radians to degrees. Atan gives the angle of the
                    // waypoint-to-ship vector, and adding or subtracting 90 turns it into the z
                    // rotation whose up axis points at the waypoint. Example: waypoint due east,
                    // dx -10 and dy 0, gives 0 - 90 = -90, and up then points along +x.
                    Tank_rot_z_temp = 57.29578f * Mathf.Atan((this.transform.position.y - Move_csys.y) / (this.transform.position.x - Move_csys.x));
                    if (this.transform.position.x - Move_csys.x < 0)
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp - 90;
                    }
                    else
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp + 90;
                    }

                    Tank_rot_z = Tank_rot_z_temp;
                    if (Debuff_move_on == false)
                    {
                        // The hull turns at most 10 degrees per second while moving forward 0.4
                        // units per second along its current heading, so it drives in arcs while
                        // turning.
                        this.transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(this.transform.localEulerAngles.z, Tank_rot_z, 10 * Time.deltaTime));
                        this.transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    }
                }
                else
                {
                    // Once index 8 is reached it stays there, and the boss parks on the last
                    // waypoint.
                    if (Move_temp < 8)
                    {
                        Move_temp = Move_temp + 1;
                        Move_temp = Mathf.Clamp(Move_temp, 0, 8);
                    }
                }

                if (toTag_V3 > See_Num)
                {
                    Firing = false;
                    // A target out of range forces a re-roll on the next step.
                    Tag_Apc_ID_ReTurn_Timer = 20;
                }
                if (toTag_V3 <= See_Num)
                {
                    Firing = true;
                }

                // Each turret uses the same angle formula as the hull so that its up axis faces
                // Tag_V3, turning at 10 degrees per second.
                Paotai_rot_z0 = 57.29578f * Mathf.Atan((Paotai_rot[0].transform.position.y - Tag_V3.y) / (Paotai_rot[0].transform.position.x - Tag_V3.x));
                if (Paotai_rot[0].transform.position.x - Tag_V3.x < 0)
                {
                    Paotai_rot_z0 = Paotai_rot_z0 - 90;
                }
                else
                {
                    Paotai_rot_z0 = Paotai_rot_z0 + 90;
                }

                Paotai_rot_z1 = 57.29578f * Mathf.Atan((Paotai_rot[1].transform.position.y - Tag_V3.y) / (Paotai_rot[1].transform.position.x - Tag_V3.x));
                if (Paotai_rot[1].transform.position.x - Tag_V3.x < 0)
                {
                    Paotai_rot_z1 = Paotai_rot_z1 - 90;
                }
                else
                {
                    Paotai_rot_z1 = Paotai_rot_z1 + 90;
                }

                Paotai_rot_z2 = 57.29578f * Mathf.Atan((Paotai_rot[2].transform.position.y - Tag_V3.y) / (Paotai_rot[2].transform.position.x - Tag_V3.x));
                if (Paotai_rot[2].transform.position.x - Tag_V3.x < 0)
                {
                    Paotai_rot_z2 = Paotai_rot_z2 - 90;
                }
                else
                {
                    Paotai_rot_z2 = Paotai_rot_z2 + 90;
                }

                Paotai_rot_z3 = 57.29578f * Mathf.Atan((Paotai_rot[3].transform.position.y - Tag_V3.y) / (Paotai_rot[3].transform.position.x - Tag_V3.x));
                if (Paotai_rot[3].transform.position.x - Tag_V3.x < 0)
                {
                    Paotai_rot_z3 = Paotai_rot_z3 - 90;
                }
                else
                {
                    Paotai_rot_z3 = Paotai_rot_z3 + 90;
                }

                Paotai_rot_z4 = 57.29578f * Mathf.Atan((Paotai_rot[4].transform.position.y - Tag_V3.y) / (Paotai_rot[4].transform.position.x - Tag_V3.x));
                if (Paotai_rot[4].transform.position.x - Tag_V3.x < 0)
                {
                    Paotai_rot_z4 = Paotai_rot_z4 - 90;
                }
                else
                {
                    Paotai_rot_z4 = Paotai_rot_z4 + 90;
                }

                Paotai_rot_z5 = 57.29578f * Mathf.Atan((Paotai_rot[5].transform.position.y - Tag_V3.y) / (Paotai_rot[5].transform.position.x - Tag_V3.x));
                if (Paotai_rot[5].transform.position.x - Tag_V3.x < 0)
                {
                    Paotai_rot_z5 = Paotai_rot_z5 - 90;
                }
                else
                {
                    Paotai_rot_z5 = Paotai_rot_z5 + 90;
                }

                if (Debuff_auto_on == false)
                {
                    Paotai_rot[0].transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot[0].transform.eulerAngles.z, Paotai_rot_z0, 10 * Time.deltaTime));
                    Paotai_rot[1].transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot[1].transform.eulerAngles.z, Paotai_rot_z1, 10 * Time.deltaTime));
                    Paotai_rot[2].transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot[2].transform.eulerAngles.z, Paotai_rot_z2, 10 * Time.deltaTime));

                    Paotai_rot[3].transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot[3].transform.eulerAngles.z, Paotai_rot_z3, 10 * Time.deltaTime));
                    Paotai_rot[4].transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot[4].transform.eulerAngles.z, Paotai_rot_z4, 10 * Time.deltaTime));
                    Paotai_rot[5].transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot[5].transform.eulerAngles.z, Paotai_rot_z5, 10 * Time.deltaTime));
                }

                // Each gun has its own cooldown of 0.8 seconds. Resetting to 0.0 to 0.4 instead of
                // 0 gives intervals of 0.4 to 0.8 seconds and staggers the six guns. Shots leave
                // along each muzzle's current rotation, aimed or not.
                if (Firing == true)
                {
                    Hit_cd0 = Hit_cd0 + Time.deltaTime;
                    if (Hit_cd0 >= 0.8)
                    {
                        Instantiate(Bullet, Hitdian[0].transform.position, Hitdian[0].transform.rotation);
                        fire_an[0].Play("fire");
                        Hit_cd0 = Random.Range(0, 5) / 10f;
                    }

                    Hit_cd1 = Hit_cd1 + Time.deltaTime;
                    if (Hit_cd1 >= 0.8)
                    {
                        Instantiate(Bullet, Hitdian[1].transform.position, Hitdian[1].transform.rotation);
                        fire_an[1].Play("fire");
                        Hit_cd1 = Random.Range(0, 5) / 10f;
                    }

                    Hit_cd2 = Hit_cd2 + Time.deltaTime;
                    if (Hit_cd2 >= 0.8)
                    {
                        Instantiate(Bullet, Hitdian[2].transform.position, Hitdian[2].transform.rotation);
                        fire_an[2].Play("fire");
                        Hit_cd2 = Random.Range(0, 5) / 10f;
                    }

                    Hit_cd3 = Hit_cd3 + Time.deltaTime;
                    if (Hit_cd3 >= 0.8)
                    {
                        Instantiate(Bullet, Hitdian[3].transform.position, Hitdian[3].transform.rotation);
                        fire_an[3].Play("fire");
                        Hit_cd3 = Random.Range(0, 5) / 10f;
                    }

                    Hit_cd4 = Hit_cd4 + Time.deltaTime;
                    if (Hit_cd4 >= 0.8)
                    {
                        Instantiate(Bullet, Hitdian[4].transform.position, Hitdian[4].transform.rotation);
                        fire_an[4].Play("fire");
                        Hit_cd4 = Random.Range(0, 5) / 10f;
                    }

                    Hit_cd5 = Hit_cd5 + Time.deltaTime;
                    if (Hit_cd5 >= 0.8)
                    {
                        Instantiate(Bullet, Hitdian[5].transform.position, Hitdian[5].transform.rotation);
                        fire_an[5].Play("fire");
                        Hit_cd5 = Random.Range(0, 5) / 10f;
                    }
                }

                if (Firing == true)
                {
                    if (Skill1_on == false)
                    {
                        Skill1_on_timer = Skill1_on_timer + Time.deltaTime;
                        // Phase 1 with Boss_tab 0 waits 10 + 20 - 0 = 30 seconds. Phase 3 with
                        // Boss_tab 1 waits 10 + 6.67 - 5 = 11.67 seconds. Time counts only while
                        // firing and no volley is running.
                        if (Skill1_on_timer >= 10 + 20 / Boss_power - 5 * Boss_tab)
                        {
                            Skill1_on_timer = 0;
                            Skill1_on = true;
                        }
                    }
                }

                if (Firing == true)
                {
                    if (Skill2_on == false)
                    {
                        Skill2_on_timer = Skill2_on_timer + Time.deltaTime;
                        // Phase 1 with Boss_tab 0 waits 18 seconds, and phase 3 with Boss_tab 1
                        // waits 3 + 5 - 3 = 5 seconds. The throw also needs Skill2_can, which
                        // becomes true only when the ball is docked. Resetting the timer to 0 to 7
                        // shortens the next wait by that amount.
                        if (Skill2_on_timer >= 3 + 15 / Boss_power - 3 * Boss_tab)
                        {
                            if (Skill2_can == true)
                            {
                                Skill2_on_timer = Random.Range(0, 8);
                                Skill2_on = true;
                                Skill2_can = false;
                                Skill2_tagV3 = Tag_V3;
                                UI_fire.Say_Gay1_on = true;
                                UI_fire.Tip(UI_fire.Color_White, "接我一球！", this.transform.position, 1);
                                Top_Temula_an.GetComponent<Animator>().Play("Hit");
                                Top_Command_an.GetComponent<Animator>().Play("Hit");
                                // The target position is captured once, so the ball flies straight
                                // at where the target was.
                                Skill2_ball_obj_rot = 57.29578f * Mathf.Atan((Skill2_ball_obj.transform.position.y - Skill2_tagV3.y) / (Skill2_ball_obj.transform.position.x - Skill2_tagV3.x));
                                if (Skill2_ball_obj.transform.position.x - Skill2_tagV3.x < 0)
                                {
                                    Skill2_ball_obj_rot = Skill2_ball_obj_rot - 90;
                                }
                                else
                                {
                                    Skill2_ball_obj_rot = Skill2_ball_obj_rot + 90;
                                }
                                Skill2_ball_obj.transform.localEulerAngles = new Vector3(0, 0, Skill2_ball_obj_rot);
                                // The name, tag and dynamic body make the ball a damaging
                                // projectile launched at 30 units per second. The back-timer below
                                // turns the damage off after 3 seconds.
                                Skill2_ball_obj.GetComponent<Bullet_Box>().Name = "Npc";
                                Skill2_ball_obj.tag = "Npc_Zhupao_Hit";
                                Skill2_ball_obj.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                                Skill2_ball_obj.GetComponent<Rigidbody2D>().velocity = Skill2_ball_obj.transform.up * 30;
                            }
                        }
                    }
                }

                if (Skill2_on == true)
                {

                    // toBall_v3 is distance from the anchor. The thrown ball is a trigger within 6
                    // units and solid beyond.
                    if (toBall_v3 <= 6)
                    {
                        Skill2_ball_obj.GetComponent<Collider2D>().isTrigger = true;
                    }

                    if (toBall_v3 > 6)
                    {
                        Skill2_ball_obj.GetComponent<Collider2D>().isTrigger = false;
                    }

                }


                // Every 5 seconds of firing the boss tries a spawn. The spawn happens only at 20
                // FPS or more, and only successful spawns count toward 24. Below 20 FPS the boss
                // shows a tip instead.
                if (Npc_Predator1_obj_max < 24)
                {
                    if (Firing == true)
                    {
                        Npc_Predator1_obj_timer = Npc_Predator1_obj_timer + Time.deltaTime;
                        if (Npc_Predator1_obj_timer >= 5)
                        {
                            Npc_Predator1_obj_timer = 0;

                            if (UI_fire.m_FPS >= 20)
                            {
                                Npc_Predator1_obj_max = Npc_Predator1_obj_max + 1;
                                // Sets BeHit_InOut on the object held by Npc_all.Npc_Predator1
                                // before Npc_Instantiate is called.
                                Npc_all.Npc_Predator1.GetComponent<Npc_Predator1>().BeHit_InOut = true;
                                Npc_all.Npc_Instantiate(11, Npc_Predator1_csys.transform.position);
                                UI_fire.Tip(UI_fire.Color_White, "出击！", this.transform.position, 1);
                            }
                            else
                            {
                                UI_fire.Tip(UI_fire.Color_White, "卡住了！！", this.transform.position, 1);
                            }

                            UI_fire.Say_closedoor_on = true;
                        }
                    }
                }

            }
            // A volley is 48 homing shots, one every 0.15 seconds, or about 7.2 seconds. Once
            // started it finishes even if Firing turns false.
            if (Skill1_on == true)
            {
                if (Skill1_temp < 48)
                {
                    Skill1_cd = Skill1_cd + Time.deltaTime;
                    if (Skill1_cd >= 0.15)
                    {
                        Skill1_cd = 0;
                        Skill1_temp = Skill1_temp + 1;
                        // Written on the Skill1_Bullet object just before each Instantiate: the
                        // current Tag_V3, a start speed of 10 to 19 and Rot_temp 0 or 1.
                        Skill1_Bullet.GetComponent<Bullet_Track>().LockTag_V3 = Tag_V3;
                        Skill1_Bullet.GetComponent<Bullet_Track>().speed_Start = Random.Range(10, 20);
                        Skill1_Bullet.GetComponent<Bullet_Track>().Rot_temp = Random.Range(0, 2);
                        Instantiate(Skill1_Bullet, Skill1_hitdian.transform.position, Skill1_hitdian.transform.rotation);
                        Skill1_fire_an.Play("fire");
                    }
                }
                if (Skill1_temp >= 48)
                {
                    Skill1_temp = 0;
                    Skill1_on = false;
                }
            }

            // While the ball is out, the fire point faces it and the tether line is shown.
            if (Skill2_can == false)
            {
                Skill2_ball_firedian.transform.LookAt(Skill2_ball_obj.transform.position);
                ToBall_line.SetActive(true);
            }
            if (Skill2_can == true)
            {
                ToBall_line.SetActive(false);
            }
            // Uses the distance from the previous step, since it is recomputed on the next line. A
            // ball 11 units out gives a line length scale of 10.
            ToBall_line.transform.localScale = new Vector3(1, toBall_v3 - 1, 1);
            toBall_v3 = Mathf.Sqrt((Skill2_ball_obj.transform.position.x - Skill2_ball_hitdian.transform.position.x) * (Skill2_ball_obj.transform.position.x - Skill2_ball_hitdian.transform.position.x) + (Skill2_ball_obj.transform.position.y - Skill2_ball_hitdian.transform.position.y) * (Skill2_ball_obj.transform.position.y - Skill2_ball_hitdian.transform.position.y));

            // A throw lasts 7 seconds. After 3 it stops being a damaging hit object, and at 7
            // reeling begins.
            if (Skill2_on == true)
            {
                Skill2_on_back_timer = Skill2_on_back_timer + Time.deltaTime;
                if (Skill2_on_back_timer >= 3)
                {
                    Skill2_ball_obj.GetComponent<Bullet_Box>().Name = "";
                    Skill2_ball_obj.tag = "Scene";
                }

                if (Skill2_on_back_timer >= 7)
                {
                    Skill2_on_back_timer = 0;
                    Skill2_on = false;
                }
            }
            if (Skill2_on == false)
            {
                Skill2_ball_obj.GetComponent<Bullet_Box>().Name = "";

                // Reel-in runs in a 1.8-second cycle. The ball waits 0.8 seconds, then moves
                // toward the anchor at 5 units per second for about 1 second. The position check
                // is true whenever the ball is not exactly on the anchor.
                if (toBall_v3 > 1)
                {
                    Skill2_ball_obj.tag = "Scene";
                    Skill2_tagV3 = Skill2_ball_hitdian.transform.position;
                    if (Skill2_ball_obj.transform.position.x > Skill2_tagV3.x || Skill2_ball_obj.transform.position.y > Skill2_tagV3.y || Skill2_ball_obj.transform.position.x < Skill2_tagV3.x || Skill2_ball_obj.transform.position.y < Skill2_tagV3.y)
                    {
                        Skill2_on_back_cd1 = Skill2_on_back_cd1 + Time.deltaTime;
                        if (Skill2_on_back_cd1 > 0.8)
                        {
                            Skill2_ball_obj_rot = 57.29578f * Mathf.Atan((Skill2_ball_obj.transform.position.y - Skill2_tagV3.y) / (Skill2_ball_obj.transform.position.x - Skill2_tagV3.x));
                            if (Skill2_ball_obj.transform.position.x - Skill2_tagV3.x < 0)
                            {
                                Skill2_ball_obj_rot = Skill2_ball_obj_rot - 90;
                            }
                            else
                            {
                                Skill2_ball_obj_rot = Skill2_ball_obj_rot + 90;
                            }
                            Skill2_ball_obj.transform.localEulerAngles = new Vector3(0, 0, Skill2_ball_obj_rot);

                            Skill2_ball_obj.transform.Translate(Vector3.up * Time.deltaTime * 5);
                        }
                        if (Skill2_on_back_cd1 > 1.8)
                        {
                            Skill2_on_back_cd1 = 0;
                        }

                        Skill2_on_back_cd2 = Skill2_on_back_cd2 + Time.deltaTime;
                        if (Skill2_on_back_cd2 >= 0.8)
                        {
                            Skill2_on_back_cd2 = 0;
                            UI_fire.Say_Gay2_on = true;
                        }
                        Top_Temula_an.GetComponent<Animator>().Play("Back");
                        Top_Command_an.GetComponent<Animator>().Play("Back");
                    }
                }
                else
                {
                    // Within 1 unit the ball snaps to the anchor, gets back its parked tag and
                    // re-arms the throw.
                    Skill2_ball_obj.tag = "Scene_bian";
                    Skill2_ball_obj.transform.position = Skill2_ball_hitdian.transform.position;
                    Skill2_can = true;
                    Top_Temula_an.GetComponent<Animator>().Play("Wait");
                    Top_Command_an.GetComponent<Animator>().Play("Wait");

                    Skill2_ball_firedian.transform.localEulerAngles = new Vector3(-90, 90, 180);
                    ToBall_line.SetActive(false);
                }

                // Within 7 units the ball becomes kinematic and a trigger, so only the Translate
                // calls move it the rest of the way. Further out it keeps its dynamic body and
                // velocity.
                if (toBall_v3 <= 7)
                {
                    Skill2_ball_obj.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                    Skill2_ball_obj.GetComponent<Collider2D>().isTrigger = true;
                }

            }

        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Hits taken while dead or out of range change nothing.
        if (Dead == false)
        {
            if (SeeOut == false)
            {
                if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
                {
                    BeHit_InOut = true;
                    // Ints 0 to 100 are rolled, and a roll at or below Game.Crit is a crit. With
                    // Crit 20 that is a 21 in 101 chance.
                    Behit_crit = Random.Range(0, 101);
                    if (Behit_crit > Game.Crit)
                    {
                        // Example: Player_Atk 1000, Def_all 0.5, Player_AtkDef 50 gives 550. A
                        // crit gives 1500 * 0.5 + 75 = 825. Damage is at least 1.
                        Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);
                    }
                    if (Behit_crit <= Game.Crit)
                    {
                        Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, this.transform.position, 0);
                    }
                    NpcView();
                }

                if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
                {
                    BeHit_InOut = true;
                    // Apc hits never crit and get no flat bonus, only the defence reduction.
                    Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);
                    NpcView();
                }

                // A main-gun hit also gets this extra roll on top of the damage above. The roll
                // succeeds 1 in 20, or 1 in 10 while Player.Lock_Tag_UI_on. Success adds half of
                // Player_Atk, ignoring defence.
                if (other.CompareTag("Player_Zhupao_Hit"))
                {
                    int CS_tab;
                    if (Player.Lock_Tag_UI_on == false)
                    {
                        CS_tab = Random.Range(0, 20);
                    }
                    else
                    {
                        CS_tab = Random.Range(0, 10);
                    }

                    if (CS_tab == 0)
                    {
                        Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, this.transform.position, 0);
                        UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                    }
                    NpcView();
                }
                // Each debuff hit has a 1 in 5 chance. A new proc resets the timer, restarting the
                // full duration.
                if (other.CompareTag("Player_debuff_def"))
                {
                    Debuff_temp = Random.Range(0, 5);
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
                    Debuff_temp = Random.Range(0, 5);
                    if (Debuff_temp == 0)
                    {
                        UI_fire.Tip(UI_fire.Color_Red, "零件损坏", this.transform.position, 0);
                        Debuff_auto_on = true;
                        Debuff_auto_timer = 0;
                    }
                    NpcView();
                }
                if (other.CompareTag("Player_debuff_move"))
                {
                    Debuff_temp = Random.Range(0, 5);
                    if (Debuff_temp == 0)
                    {
                        UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", this.transform.position, 0);
                        Debuff_move_on = true;
                        Debuff_move_timer = 0;
                    }
                    NpcView();
                }

                if (other.CompareTag("Npc_buff_spup"))
                {
                    // Hp may pass Hp_max here until LateUpdate's clamp runs.
                    Hp = Hp + Game.Npc_buff_spup;
                    UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, this.transform.position, 0);
                    NpcView();
                }
            }
        }

    }

    void OnTriggerExit2D(Collider2D other)
    {
    }

    void OnTriggerStay2D(Collider2D other)
    {
    }

    /// <summary>
    /// Unity calls OnMouseDown only for clicks on this object's collider. The boss becomes the lock
    /// target only while the lock UI is active.
    /// </summary>
    void OnMouseDown()
    {
        if (UI_fire.UI_open == false && Player.Lock_Tag_UI_on == true && Dead == false)
        {
            Game.TagLock_NpcName = gameObject.name;
        }
    }

}
