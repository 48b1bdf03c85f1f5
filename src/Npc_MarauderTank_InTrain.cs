/*
 * Drives one enemy tank with two turrets. Start sets its stats and gives it a unique name from the
 * shared Game counter. LateUpdate clamps its position, competes for the shared nearest-NPC slot,
 * applies armour and debuff timers, and handles death rewards. FixedUpdate does the physics-step
 * work: wandering movement, picking a target, aiming and firing both turrets, and spawning
 * escorts. OnTriggerEnter2D turns incoming hit, debuff and heal colliders into changes to Hp and
 * the debuff flags, which the two update loops then read. Everything except the trigger is skipped
 * while UI_fire.UI_open is true.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class Npc_MarauderTank_InTrain: MonoBehaviour
{


    //战斗
    private int Bullet_temp1;
    /// <summary>
    /// Counts the 12-second firing ticks turret 1 has spent empty. Once it reaches 5, the next tick
    /// reloads.
    /// </summary>
    private int Bullet_Re1;
    private int Bullet_temp2;
    private int Bullet_Re2;


    //生成敌人3
    private bool Move_on;
    public float Tag_X;
    private float move_X;
    public float min_X;
    public float max_X;
    private float Move_to_X_timer;
    private float move_Y;//玩家y轴位置
    public float min_Y;//最小y坐标
    public float max_Y;//最大y坐标
    private float Move_to_Y_timer;//移动计时器
    private bool SeeInScene_on;
    private Vector3 Npc_Predator1_csys;
    private float Npc_Predator1_obj_timer;
    /// <summary>
    /// Number of escorts spawned so far. Spawning stops once it reaches 20.
    /// </summary>
    private int Npc_Predator1_obj_max;
    public Animator tip_an;

    /// <summary>
    /// Planar (x, y) distance to the player, recomputed every LateUpdate and compared against the
    /// shared Game.Near_ToNpc.
    /// </summary>
    private float toPlayer_V3;
    private float toTag_V3;

    public GameObject Paotai1_rot;
    private float Paotai1_rot_z;
    public GameObject Paotai2_rot;
    private float Paotai2_rot_z;
    private float Speed;
    public GameObject Effect_track;
    public Animator fire1_an;
    public Animator fire2_an;

    public GameObject Hitdian1;
    public GameObject Hitdian2;
    public GameObject Bullet;
    private float Hit_cd1;
    private float Hit_cd2;


    //属性
    private string Name;
    private int Hp;
    private int Hp_max;
    private int Def_all_value;
    private int Def_all_temp;
    /// <summary>
    /// Damage reduction ratio, Def_all_temp / (Game.Game_Def + Def_all_temp). For example, 1250 /
    /// (1250 + 1250) = 0.5 when Game.Game_Def is 1250, and 625 / 1875 ≈ 0.333 while armour is
    /// halved.
    /// </summary>
    private float Def_all;

    //红点
    public Animator Behit_di;
    public Animator Behit_top1;
    public Animator Behit_top2;
    private int Behit_crit;
    private int Behit_atk;//计算value 面板atk+武器atk-容错

    //debuff
    private bool Debuff_move_on;
    private float Debuff_move_timer;
    private bool Debuff_auto_on;
    private float Debuff_auto_timer;
    private bool Debuff_def_on;
    private float Debuff_def_timer;
    public GameObject Effect_dead;

    public GameObject Tank_di;
    public GameObject Tank_top1;
    public GameObject Tank_top2;
    public GameObject Tank_dead_di;
    public GameObject Tank_dead_top1;
    public GameObject Tank_dead_top2;
    private bool Dead;
    private float Dead_timer;
    

    //掉落
    private int Exp;
    private int Gold;

    //专属ID
    private int MyTag_npc_ID;

    /// <summary>
    /// Which target the turrets track: 1 to 3 select APCs, and any other value selects the player.
    /// </summary>
    private int Tag_Apc_ID;
    private Vector3 Tag_V3;
    /// <summary>
    /// Counts up to 20 seconds between random target changes. It restarts at 0 to 9, so each switch
    /// comes 11 to 20 seconds after the last.
    /// </summary>
    private float Tag_Apc_ID_ReTurn_Timer;


    void Start()
    {

        Name = "掠夺者战车";
        Hp_max = 10000;
        Hp = Hp_max;
        Def_all_value = 1250;
        // Def_all_temp is still zero at this point, so the ratio only becomes meaningful once
        // LateUpdate has copied Def_all_value into it.
        Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
        Exp = 4200;
        Gold = 1000;

        //装填子弹
        Bullet_temp1 = UnityEngine.Random.Range(5, 12);
        Bullet_temp2 = UnityEngine.Random.Range(5, 12);

        Dead = false;
        Npc_Predator1_obj_max = 0;

        Effect_dead.SetActive(false);
        SeeInScene_on = false;
        Effect_track.SetActive(true);

        // Increments the global counter before reading it back, so every instance gets a distinct
        // "Npc_N" name. The nearest-NPC fields in Game key on this name.
        Game.Tag_npc_ID = Game.Tag_npc_ID + 1;
        MyTag_npc_ID = Game.Tag_npc_ID;
        this.name = "Npc_" + MyTag_npc_ID;

        // The int overload gives a start of 0 to 9. This staggers target switching between tanks
        // spawned together.
        Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range(0, 10);


    }
    /// <summary>
    /// Pushes name, Hp and the three debuff flags to the shared NPC status panel. It is called
    /// after every hit, debuff, heal and on death, so the panel shows this tank's latest state.
    /// </summary>
    private void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name,
            Hp,
            Hp_max,

            Debuff_def_on,
            Debuff_move_on,
            Debuff_auto_on,

            false);
    }
    void LateUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            toPlayer_V3 = Mathf.Sqrt(
                (Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x)
                + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));

            toTag_V3 = Mathf.Sqrt(
                (Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x)
                + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));


            //限制坐标
            transform.localPosition = new Vector3(
                Mathf.Clamp(transform.localPosition.x, min_X, max_X),
                Mathf.Clamp(transform.localPosition.y, min_Y, max_Y),
                0);
            // The clamp above keeps local x and y inside the configured box. This flag records
            // whether the clamped y lies in the visible band, and it gates both nearest-target
            // registration and all aiming, firing and spawning.
            if (transform.localPosition.y < min_Y || transform.localPosition.y > max_Y)
            {
                SeeInScene_on = false;
            }
            if (transform.localPosition.y >= min_Y && transform.localPosition.y <= max_Y)
            {
                SeeInScene_on = true;
            }

            if (Dead == false)
            {
                // Claims the shared nearest slot when this tank is at least as close as the
                // current record, or already holds it. Writing its own distance into Near_ToNpc
                // keeps the release test below from firing while it stays the holder.
                if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name)//碰撞范围与优先级
                {
                    if (SeeInScene_on == true)
                    {
                        Game.Near_NpcName = gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }

                }
                // Releases the slot through Game.ReTurnNpcV3, but only if this tank is the holder
                // and has either fallen behind a closer record or left the visible band.
                if (toPlayer_V3 > Game.Near_ToNpc || SeeInScene_on == false)
                {
                    if (Game.Near_NpcName == gameObject.name)
                    {
                        Game.ReTurnNpcV3(gameObject.name);
                    }
                }

                // While alive, the live sprites are shown at full alpha and the wreck sprites are
                // fully transparent. The death branch swaps the two sets.
                Tank_di.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                Tank_top1.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                Tank_top2.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_dead_top1.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_dead_top2.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);

                // Keeps Hp between 0 and Hp_max. Heals above the cap are trimmed and overkill
                // becomes 0 before the death check below.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);


                // This reads Def_all_temp as left by the previous frame, so halved armour takes
                // effect one frame after the debuff starts and lingers one frame after it ends.
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
                if (Debuff_def_on == true)
                {
                    // The armour debuff halves defence for 5 seconds. A new debuff hit resets the
                    // timer in OnTriggerEnter2D, which extends the effect rather than stacking it.
                    Def_all_temp = Def_all_value / 2;
                    if ((Debuff_def_timer = Debuff_def_timer + Time.deltaTime) >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (Debuff_def_on == false)
                {
                    Def_all_temp = Def_all_value;
                }
                if (Debuff_auto_on == true)
                {
                    // While this flag is set, the turrets stop turning. It clears after 3 seconds.
                    if ((Debuff_auto_timer = Debuff_auto_timer + Time.deltaTime) >= 3)
                    {
                        Debuff_auto_timer = 0;
                        Debuff_auto_on = false;
                    }
                }
                if (Debuff_move_on == true)
                {
                    // While this flag is set, movement is frozen. It clears after 5 seconds.
                    if ((Debuff_move_timer = Debuff_move_timer + Time.deltaTime) >= 5)
                    {
                        Debuff_move_timer = 0;
                        Debuff_move_on = false;
                    }
                }
            }

            // This runs once, because Dead is set at the end. Rewards, the drop roll and
            // destruction therefore happen a single time.
            if (Hp <= 0 && Dead == false)
            {
                Tank_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_top1.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_top2.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                Tank_dead_top1.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                Tank_dead_top2.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

                // Frees the nearest-NPC slot so the player stops targeting the wreck.
                Game.ReTurnNpcV3(gameObject.name);
                Effect_dead.SetActive(true);
                ShakeCamera.Zhendong = true;
                Game.GetCold(Gold);
                Game.SaveNpcDead("MarauderTank", false);
                Game.ExpUp(Exp);

                // Retags the object so it no longer carries its original tag while the wreck stays
                // in the scene.
                gameObject.tag = "Scene";


                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, gameObject.transform.position, 1);

                // Rolls 0 to 39. Values 0, 1 and 2 each drop one item, so there is a 3-in-40
                // chance of a drop and 1-in-40 for each specific item.
                switch (UnityEngine.Random.Range(0, 40))
                {
                    case 0:
                        Game_Items.Get_Items("Items_Screw", 1, false);
                        break;
                    case 1:
                        Game_Items.Get_Items("Items_Scrap", 1, false);
                        break;
                    case 2:
                        Game_Items.Get_Items("Items_Gasoline", 1, false);
                        break;
                }

                NpcView();
                // Setting Dead stops the live logic above, all trigger handling and the
                // FixedUpdate AI. Destroy removes the wreck after the shared delay.
                Dead = true;
                Destroy(gameObject, Game.Npc_DestroyTimer);

            }




        }
    }
    void FixedUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            if (Dead == true)
            {
                // The wreck drifts along its local up axis at 4 units per second. The direction
                // depends on Scene_Contrary_Obj.Contrary, because Translate defaults to self
                // space.
                if (Scene_Contrary_Obj.Contrary == false)
                {
                    transform.Translate(Vector2.up * Time.deltaTime * -4);
                }
                else
                {
                    transform.Translate(Vector2.up * Time.deltaTime * 4);
                }

                Effect_track.SetActive(false);
            }
            // The AI also pauses while UI_NpcSay.NpcSay_on is true, but the wreck drift above does
            // not.
            if (Dead == false && UI_NpcSay.NpcSay_on == false)
            {

                if (Debuff_move_on == false)
                {
                    if (Move_on == false)
                    {
                        // When the timer fires, it restarts at 0.0 to 2.4 seconds, so the next
                        // pick comes 0.6 to 3 seconds later. For example, a restart at 1.3 leaves
                        // 1.7 seconds.
                        if ((Move_to_X_timer = Move_to_X_timer + Time.deltaTime) >= 3)//随机移动距离 计时器
                        {
                            Move_to_X_timer = UnityEngine.Random.Range(0, 25) / 10f;
                            // The float overload returns any x between min_X and max_X. Scaling by
                            // 100 and dividing back keeps the value in world units.
                            move_X = UnityEngine.Random.Range(min_X * 100, max_X * 100) / 100;
                        }
                        if ((Move_to_Y_timer = Move_to_Y_timer + Time.deltaTime) >= 3)
                        {
                            Move_to_Y_timer = UnityEngine.Random.Range(0, 25) / 10f;
                            // The new y target is within 8 units above or below the player's
                            // current y, so the tank roams around the player's height.
                            move_Y = UnityEngine.Random.Range((Game.Player_V3.y - 8) * 100, (Game.Player_V3.y + 8) * 100) / 100;
                        }
                    }
                    if (Move_on == true)
                    {
                        move_X = Tag_X;
                    }
                    // Moves at most 1 unit per second on each axis. MoveTowards lands exactly on
                    // the target, which lets the exact x comparison in the spawn code succeed.
                    transform.position = new Vector3(
                        Mathf.MoveTowards(transform.position.x, move_X, Time.deltaTime * 1f),
                        Mathf.MoveTowards(transform.position.y, move_Y, Time.deltaTime * 1f),
                        transform.position.z);

                }


                if (SeeInScene_on == true)
                {
                    // An APC is treated as gone when its position equals Game.Null_V3. The cases
                    // then fall through 1 → 2 → 3 → 0 on successive frames until a live target or
                    // the player is found.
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


                    if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
                    {
                        Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range(0, 10);
                        Tag_Apc_ID = UnityEngine.Random.Range(0, 4);
                    }

                    //计算切换目标方位
                    Paotai1_rot_z = 57.29578f * Mathf.Atan((Paotai1_rot.transform.position.y - Tag_V3.y) / (Paotai1_rot.transform.position.x - Tag_V3.x));


                    if (Paotai1_rot.transform.position.x - Tag_V3.x < 0)//调整照射方向
                    {
                        Paotai1_rot_z = Paotai1_rot_z - 90f;
                    }
                    else
                    {
                        Paotai1_rot_z = Paotai1_rot_z + 90f;
                    }

                    // Turns toward the target at no more than 60 degrees per second.
                    // MoveTowardsAngle takes the shorter way around the circle.
                    if (Debuff_auto_on == false)
                    {
                        //切换炮台方位
                        Paotai1_rot.transform.rotation = Quaternion.Euler(0, 0,
                                                        Mathf.MoveTowardsAngle(Paotai1_rot.transform.eulerAngles.z,
                                                        Paotai1_rot_z,
                                                        60f * Time.deltaTime));
                    }
                    //炮弹预支生成计时器
                    if ((Hit_cd1 += Time.deltaTime) >= 12) //炮弹装填 发射 冷却时间
                    {
                        //超载
                        if (Bullet_Re1 >= 5)
                        {
                            Bullet_Re1 = 0;
                            Bullet_temp1 = UnityEngine.Random.Range(5, 12);
                        }
                        //没有弹药时提示
                        if (Bullet_temp1 <= 0)
                        {
                            UI_fire.Tip(UI_fire.Color_White, "缺少弹药", gameObject.transform.position, 1);
                            Bullet_Re1 = Bullet_Re1 + 1;
                        }
                        //有弹药时攻击
                        if (Bullet_temp1 > 0)
                        {
                            Bullet_temp1 = Bullet_temp1 - 1;
                            Instantiate(Bullet, Hitdian1.transform.position, Hitdian1.transform.rotation);
                            fire1_an.Play("fire");
                        }
                        Hit_cd1 = 0;
                    }



                    //计算切换目标方位
                    Paotai2_rot_z = 57.29578f * Mathf.Atan((Paotai2_rot.transform.position.y - Tag_V3.y) / (Paotai2_rot.transform.position.x - Tag_V3.x));


                    if (Paotai2_rot.transform.position.x - Tag_V3.x < 0)//调整照射方向
                    {
                        Paotai2_rot_z = Paotai2_rot_z - 90f;
                    }
                    else
                    {
                        Paotai2_rot_z = Paotai2_rot_z + 90f;
                    }

                    if (Debuff_auto_on == false)
                    {
                        //切换炮台方位
                        Paotai2_rot.transform.rotation = Quaternion.Euler(0, 0,
                                                        Mathf.MoveTowardsAngle(Paotai2_rot.transform.eulerAngles.z,
                                                        Paotai2_rot_z,
                                                        60f * Time.deltaTime));


                    }
                    //炮弹预支生成计时器
                    if ((Hit_cd2 += Time.deltaTime) >= 12) //炮弹装填 发射 冷却时间
                    {
                        //超载
                        if (Bullet_Re2 >= 5)
                        {
                            Bullet_Re2 = 0;
                            Bullet_temp2 = UnityEngine.Random.Range(5, 12);
                        }
                        //没有弹药时提示
                        if (Bullet_temp2 <= 0)
                        {
                            UI_fire.Tip(UI_fire.Color_White, "缺少弹药", gameObject.transform.position, 1);
                            Bullet_Re2 = Bullet_Re2 + 1;
                        }
                        //有弹药时攻击
                        if (Bullet_temp2 > 0)
                        {
                            Bullet_temp2 = Bullet_temp2 - 1;
                            Instantiate(Bullet, Hitdian2.transform.position, Hitdian2.transform.rotation);
                            fire2_an.Play("fire");
                        }
                        Hit_cd2 = 0;
                    }






                    // Every 10 seconds, Move_on steers the tank toward Tag_X. A spawn is attempted
                    // only when the tick lands while x equals Tag_X exactly. Otherwise Move_on
                    // stays set and the next tick tries again.
                    if (Npc_Predator1_obj_max < 20)
                    {
                        if ((Npc_Predator1_obj_timer = Npc_Predator1_obj_timer + Time.deltaTime) >= 10)
                        {
                            Npc_Predator1_obj_timer = 0;
                            Move_on = true;

                            if (transform.position.x == Tag_X)
                            {
                                // Spawning is skipped when the frame rate is below 20. The count
                                // does not rise in that case, but the tip, door flag and animation
                                // still play and Move_on is cleared.
                                if (UI_fire.m_FPS >= 20)
                                {
                                    Npc_Predator1_obj_max = Npc_Predator1_obj_max + 1;
                                    Npc_all.Npc_Predator1.GetComponent<Npc_Predator1>().BeHit_InOut = true;
                                    // The escort appears at x = 0 at the tank's current world y.
                                    Npc_Predator1_csys = new Vector3(0, transform.position.y, 0);
                                    Npc_all.Npc_Instantiate(11, Npc_Predator1_csys);
                                    UI_fire.Tip(UI_fire.Color_White, "出击！", gameObject.transform.position, 1);
                                }
                                else
                                {
                                    UI_fire.Tip(UI_fire.Color_White, "卡住了！！", gameObject.transform.position, 1);
                                }
                                UI_fire.Say_closedoor_on = true;
                                tip_an.Play("on");

                                Move_on = false;

                            }
                        }
                    }



                }




            }






        }
    }

    //攻击 判定
    void OnTriggerEnter2D(Collider2D other)
    {
        // Each collider is checked against every tag test below. A Player_Zhupao_Hit collider
        // therefore takes both the normal hit and the bonus roll.
        if (Dead == false)
        {
            //区分武器类型
            if (other.CompareTag("Player_Zhupao_Hit")//判定双方碰撞器发生碰撞
                || other.CompareTag("Player_Fupao_Hit")
                || other.CompareTag("Player_Se_Hit"))
            {
                // Rolls 0 to 100. The hit is a crit when the roll is at most Game.Crit, so a Crit
                // of 20 matches 21 of the 101 values.
                Behit_crit = UnityEngine.Random.Range(0, 101);
                //判定是否暴击


                if (Behit_crit > Game.Crit)//没有暴击
                {
                    // Armour scales only the attack part, and the flat Player_AtkDef is added on
                    // top. For example, Atk 1000 with Def_all 0.5 and AtkDef 100 gives 600, or 900
                    // on a crit. The minimum is 1.
                    Behit_atk = Mathf.Clamp((int)((Game.Player_Atk) * (1f - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, gameObject.transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)//暴击
                {
                    Behit_atk = Mathf.Clamp((int)((Game.Player_Atk * 1.5) * (1f - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, gameObject.transform.position, 0);
                }




                Behit_di.Play("Behit_di");
                Behit_top1.Play("Behit_top");
                Behit_top2.Play("Behit_top");
                NpcView();

            }
            //Apc
            if (other.CompareTag("Apc_Zhupao_Hit")
            || other.CompareTag("Apc_Fupao_Hit")
            || other.CompareTag("Apc_Se_Hit"))
            {

                // APC hits have no crit and no flat bonus. Only the defence ratio applies, again
                // with a minimum of 1.
                Behit_atk = Mathf.Clamp((int)((Game.Apc_Atk) * (1f - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, gameObject.transform.position, 0);

                Behit_di.Play("Behit_di");
                Behit_top1.Play("Behit_top");
                Behit_top2.Play("Behit_top");
                NpcView();

            }


            if (other.CompareTag("Player_Zhupao_Hit"))
            {

                // Bonus proc roll: a 1-in-20 chance, or 1-in-10 while Player.Lock_Tag_UI_on. The
                // 100 default never matches 0.
                int temp = 100;
                if (Player.Lock_Tag_UI_on == false)
                {
                    temp = UnityEngine.Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on == true)
                {
                    temp = UnityEngine.Random.Range(0, 10);
                }
                if (temp == 0)
                {


                    // The bonus is half of Player_Atk and ignores defence. For example, Atk 1000
                    // deals 500.
                    Behit_atk = Mathf.Clamp((int)((Game.Player_Atk) * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, gameObject.transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);

                }
                NpcView();
            }



            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", gameObject.transform.position, 0);
                Debuff_def_on = true;

                // Re-hitting restarts the 5-second armour timer.
                Debuff_def_timer = 0;
                NpcView();

            }
            //被技能命中
            if (other.CompareTag("Player_debuff_auto"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "零件损坏", gameObject.transform.position, 0);
                Debuff_auto_on = true;

                // Re-hitting restarts the 3-second turret-freeze timer.
                Debuff_auto_timer = 0;
                NpcView();

            }
            if (other.CompareTag("Player_debuff_move"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", gameObject.transform.position, 0);
                Debuff_move_on = true;

                // Re-hitting restarts the 5-second movement-freeze timer.
                Debuff_move_timer = 0;
                NpcView();

            }
            if (other.CompareTag("Npc_buff_spup"))
            {
                // The heal is added without a cap here. LateUpdate trims Hp back to Hp_max on its
                // next pass.
                Hp = Hp + Game.Npc_buff_spup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, gameObject.transform.position, 0);

                Behit_di.Play("Behit_di");
                Behit_top1.Play("Behit_top");
                Behit_top2.Play("Behit_top");
                NpcView();

            }
        }
    }
}
