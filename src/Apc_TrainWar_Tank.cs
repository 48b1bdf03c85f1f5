/*
 * Runs a tank that hunts the locked or nearest NPC, circles it and shoots, and takes damage and
 * status effects from tagged trigger colliders. LateUpdate refreshes distances, armour and clamped
 * Hp every 0.2 s. Every frame it also advances the reverse manoeuvre, buff and debuff timers and
 * corrosion damage, and it swaps to the wreck sprites when Hp reaches 0. FixedUpdate reads those
 * cached values to steer the hull, aim the turret and fire. The trigger handlers only set the
 * flags, timers and Hp that the two update methods act on.
 */
using UnityEngine;

public class Apc_TrainWar_Tank : MonoBehaviour
{
    /// <summary>
    /// Current target. Game.Null_V3 means none, and FixedUpdate overwrites it every step.
    /// </summary>
    private Vector3 Tag_v3 = Game.Null_V3;
    private Vector3 Start_v3;

    private float ReTurnCD;

    private float toStart_V3;

    private float toPlayer_V3;

    private float RotV3_z_temp;

    /// <summary>
    /// Sight range. The steering bands use See_Num / 2 and See_Num / 3 with integer division, which
    /// gives 8 and 5 for 16.
    /// </summary>
    private int See_Num;

    /// <summary>
    /// Keeps its last value until a steering band changes it. Reversing clears it.
    /// </summary>
    private bool Firing;

    private float toNpc_V3;

    private float Tank_rot_z;
    private float Tank_rot_z_temp;

    public GameObject Paotai_rot;

    private float Paotai_rot_z;

    /// <summary>
    /// Speed along local up: 0.6 normally, and -0.3 (backwards) while Speed_RD is set.
    /// </summary>
    float Speed;

    bool Speed_RD;




    /// <summary>
    /// Chooses the side, 0 or 1, on which the tank circles. OnTriggerEnter2D flips it once per
    /// contact.
    /// </summary>
    int Rot_temp;

    bool Rot_temp_on;


    /// <summary>
    /// Set while touching an obstacle. After RD_on_timer2 seconds of contact, it starts a 1 s
    /// reverse.
    /// </summary>
    bool RD_on;
    float RD_on_timer;
    float RD_on_timer2;

    float RD_timer;


    public GameObject Effect_track;

    float Track_timer;


    public Animator fire_an;

    public GameObject Hitdian;
    public GameObject Bullet;

    float Hit_cd;



    string Name;

    int Hp;
    int Hp_max;

    int Def_all_value;
    int Def_all_temp;

    /// <summary>
    /// Fraction of incoming NPC damage that armour blocks, below 1.
    /// </summary>
    float Def_all;

    public Animator Behit_di;
    public Animator Behit_top;

    int Behit_crit;
    int Behit_atk;

    bool Buff_spUp_on;
    float Buff_spUp_timer;

    bool InSmoke_on;
    float InSmoke_tiemr;

    /// <summary>
    /// Miss threshold against a roll of 0 to 100. It is 40 in smoke and 0 otherwise, which means no
    /// misses.
    /// </summary>
    int Miss_min;
    int Miss_temp;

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


    public GameObject Effect_dead;

    public GameObject Tank_di;
    public GameObject Tank_top;

    public GameObject Tank_dead_di;
    public GameObject Tank_dead_top;


    bool Dead;
    float Dead_timer;


    bool BeHitSay_on;
    float BeHitSay_timer;

    void Start() //声明方法
    {
        Name = "民兵坦克";
        Hp_max = 7000;
        Hp = Hp_max;
        Def_all_value = 800;
        See_Num = 16;
        Start_v3 = this.transform.position;

        // Integer Random.Range(1, 3) gives 1 or 2 seconds of contact before reversing.
        RD_on_timer2 = Random.Range(1, 3);

        Rot_temp = Random.Range(0, 2);//两种选择

        Firing = false;
        Speed_RD = false;
        Rot_temp_on = false;
        RD_on = false;
        Dead = false;

        BeHitSay_on = false;
        BeHitSay_timer = 0;

    }

    private void LateUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            if ((ReTurnCD += Time.deltaTime) >= 0.2)
            {
                ReTurnCD = 0;//归零继续

                toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
                toNpc_V3 = Mathf.Sqrt((Tag_v3.x - this.transform.position.x) * (Tag_v3.x - this.transform.position.x) + (Tag_v3.y - this.transform.position.y) * (Tag_v3.y - this.transform.position.y));
                toStart_V3 = Mathf.Sqrt((Start_v3.x - this.transform.position.x) * (Start_v3.x - this.transform.position.x) + (Start_v3.y - this.transform.position.y) * (Start_v3.y - this.transform.position.y));


                // Hits and corrosion can push Hp below 0 between ticks. This clamp brings it back
                // to 0..Hp_max every 0.2 s.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);

                // With Def_all_temp 800 and Game.Game_Def 800, this is 800/1600 = 0.5, which
                // halves damage. Under the armour debuff it is 400/1200 ≈ 0.33. It only updates on
                // the tick, so a new debuff can take up to 0.2 s to apply.
                Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);
            }


            if (Dead == false)
            {
                if (RD_on == true)
                {
                    if ((RD_on_timer += Time.deltaTime) >= RD_on_timer2)
                    {
                        RD_on_timer = 0;
                        Speed_RD = true;
                        RD_on = false;
                        RD_on_timer2 = Random.Range(1, 3);
                    }
                }

                if (Speed_RD == false)
                {
                    Speed = 0.6f;
                }

                if (Speed_RD == true)
                {
                    Speed = -0.3f;
                    //随机走位
                    if ((RD_timer += Time.deltaTime) >= 1)
                    {
                        RD_timer = 0;
                        Speed_RD = false;
                    }
                }

                //状态
                Tank_di.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                // Restores the live sprites every frame while alive. Once Dead is set this block
                // stops running, so the wreck colours set below stay visible.
                Tank_top.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

                Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);


                //Buff 装甲修复
                if (Buff_spUp_on == true)
                {
                    // Blocks further repairs for 0.5 s after one is applied.
                    if ((Buff_spUp_timer += Time.deltaTime) >= 0.5f)
                    {
                        Buff_spUp_timer = 0;
                        Buff_spUp_on = false;
                    }
                }


                //进入
                if (InSmoke_on == true)
                {
                    // OnTriggerStay2D renews InSmoke_on every physics step in smoke. The threshold
                    // drops to 0 only briefly when the 1 s timer clears it, and it lapses about 1
                    // s after leaving.
                    Miss_min = 40;
                    if ((InSmoke_tiemr += Time.deltaTime) >= 1)
                    {
                        InSmoke_tiemr = 0;
                        InSmoke_on = false;
                        Miss_min = 0;
                    }
                }


                if (Debuff_def_on==true)
                {
                    // Halves armour, for example 800 to 400, for 5 s. The next branch restores the
                    // full value once the debuff ends.
                    Def_all_temp =(int)( Def_all_value *0.5f);

                    if ((Debuff_def_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }

                if(Debuff_def_on==false)
                {
                    Def_all_temp = Def_all_value;
                }


                if(Debuff_auto_on==true)
                {
                    if ((Debuff_auto_timer += Time.deltaTime) >= 3)
                    {
                        Debuff_auto_timer = 0;
                        Debuff_auto_on = false;
                    }
            }


                if(Debuff_move_on==true)
                {
                    if ((Debuff_move_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_move_timer = 0;
                        Debuff_move_on = false;
                    }
                }


                if (Debuff_corrosion_on == true)
                {
                    if ((Debuff_corrosion_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_corrosion_timer = 0;
                        Debuff_corrosion_on = false;
                    }

                    if ((Debuff_corrosion_HitCd += Time.deltaTime) >= 1)
                    {
                        Debuff_corrosion_HitCd = 0;

                        // Integer division gives 7000 / 60 = 116 per second, so a 5 s corrosion
                        // deals about 580.
                        Debuff_corrosion_temp = (int)(Hp_max / 60);

                        Hp = Hp - Debuff_corrosion_temp;

                        UI_fire.Tip(UI_fire.Color_Purple, "-" + Debuff_corrosion_temp, this.transform.position, 0);
                    }
                }

                if (BeHitSay_on == true)
                {
                    // Limits the shout caused by player fire to once per 2 s.
                    if ((BeHitSay_timer += Time.deltaTime) >= 2)
                    {
                        BeHitSay_timer = 0;
                        BeHitSay_on = false;
                    }
                }




            }

            // Runs once, because Dead is set here. It shows the wreck, spawns the effect and
            // shakes the camera before the object is destroyed 5 s later.
            if (Hp <= 0 && Dead == false)
            {
                Tank_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_top.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);

                Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

                Instantiate(Effect_dead, this.transform.position, Effect_dead.transform.rotation);


                ShakeCamera.Zhendong = true;
                UI_fire.Tip(UI_fire.Color_White, Name + "：撤退！", this.transform.position, 1);
                Dead = true;
                Destroy(this.gameObject, 5);
            }
        }
    }

    void FixedUpdate()
    {

        if (UI_fire.UI_open == false && Dead == false)
        {
            // A locked NPC takes priority only when both its name and its position are set.
            // Otherwise the nearest NPC is used.
            if (Game.TagLock_NpcName != string.Empty && Game.TagLock_NpcV3 != Game.Null_V3)
            {
                Tag_v3 = Game.TagLock_NpcV3;
            }
            else
            {
                Tag_v3 = Game.Near_NpcV3;
            }

            // toNpc_V3 comes from the last 0.2 s tick, so it can lag behind a target switch.
            if (Tag_v3 != Game.Null_V3 && toNpc_V3 <= 50)
            {

                Tank_rot_z_temp = 57.29578f * Mathf.Atan((this.transform.position.y - Tag_v3.y) / (this.transform.position.x - Tag_v3.x));


                if (this.transform.position.x - Tag_v3.x < 0)
                {
                    Tank_rot_z_temp = Tank_rot_z_temp - 90;
                }
                else
                {
                    Tank_rot_z_temp = Tank_rot_z_temp + 90;
                }


                // With See_Num 16 the bands work like this: beyond 8, drive straight at the
                // target; above 5 up to 8, steer 60° off and fire; at 5 or less, steer 90° off to
                // circle and fire. Rot_temp chooses the side.
                if (Speed_RD == false)
                {
                    if (toNpc_V3 > See_Num / 2)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                    }

                    if (toNpc_V3 <= See_Num / 2 && toNpc_V3 > See_Num / 3)
                    {
                        switch (Rot_temp)
                        {
                            case 0: Tank_rot_z = Tank_rot_z_temp + 60; break;
                            case 1: Tank_rot_z = Tank_rot_z_temp - 60; break;
                        }
                        Firing = true;
                    }
                    if (toNpc_V3 <= See_Num / 3)
                    {
                        switch (Rot_temp)
                        {
                            case 0: Tank_rot_z = Tank_rot_z_temp + 90; break;
                            case 1: Tank_rot_z = Tank_rot_z_temp - 90; break;
                        }
                        Firing = true;
                    }
                }

                // While reversing, the hull is angled 30° off and firing is suspended.
                if (Speed_RD == true)
                {
                    switch (Rot_temp)
                    {
                        case 0: Tank_rot_z = Tank_rot_z_temp + 30; break;
                        case 1: Tank_rot_z = Tank_rot_z_temp - 30; break;
                    }
                    Firing = false;
                }



                if (Debuff_move_on == false)
                {
                    // The hull turns at most 60°/s toward Tank_rot_z, and MoveTowardsAngle takes
                    // the shorter way round.
                    this.transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(this.transform.localEulerAngles.z, Tank_rot_z, 60 * Time.deltaTime));


                    this.transform.Translate(Vector3.up * Time.deltaTime * Speed);

                    if ((Track_timer += Time.deltaTime) >= 0.3)
                    {
                        Track_timer = 0;
                        Instantiate(Effect_track, transform.position, transform.rotation);
                    }
                }
                    Paotai_rot_z = 57.29578f * Mathf.Atan((this.transform.position.y - Tag_v3.y) / (this.transform.position.x - Tag_v3.x));


                if (this.transform.position.x - Tag_v3.x < 0)
                {
                    Paotai_rot_z = Paotai_rot_z - 90;
                }
                else
                {
                    Paotai_rot_z = Paotai_rot_z + 90;
                }


                if (Debuff_auto_on == false)
                {
                    // The turret tracks at 300°/s, separately from the hull heading.
                    Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 300 * Time.deltaTime));

                }

                //开火
                if ((Hit_cd += Time.deltaTime) >= 5 && Firing == true)
                {
                    // Hit_cd keeps counting while Firing is false. The first shot after entering a
                    // firing band can therefore be immediate, and later shots are at least 5 s
                    // apart.
                    Instantiate(Bullet, Hitdian.transform.position, Hitdian.transform.rotation);
                    fire_an.Play("fire");
                    Hit_cd = 0;
                }

            }
            else
            {
                if (Debuff_auto_on == false)
                {
                    // With no target within 50 units, the turret swings back to the hull's last
                    // intended heading.
                    Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Tank_rot_z, 60 * Time.deltaTime));
                }
            }
        }



    }



    private void OnTriggerEnter2D(Collider2D other)
    {
        if (Dead == false)
        {

            // Player shells change no Hp here. They only push this tank's name and Hp into the
            // shared health bar.
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                if (BeHitSay_on == false)
                {
                    BeHitSay_on = true;
                    UI_fire.Tip(UI_fire.Color_White, Name + "：！？", this.transform.position, 0);
                }
                UI_fire.Npc_Hp_on_retrun = true;
                UI_fire.Npc_Name = Name;
                UI_fire.Npc_Hp_bar_Hp = Hp;
                UI_fire.Npc_Hp_bar_HpMax = Hp_max;
            }


            // Player debuffs apply without a miss roll and restart their timers.
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                Debuff_def_on = true;
                Debuff_def_timer = 0;
            }

            if (other.CompareTag("Player_debuff_auto"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "零件损坏", transform.position, 0);
                Debuff_auto_on = true;
                Debuff_auto_timer = 0;
            }

            if (other.CompareTag("Player_debuff_move"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position, 0);
                Debuff_move_on = true;
                Debuff_move_timer = 0;
            }



            // Contact with scenery or another unit starts the reverse countdown in LateUpdate.
            if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                RD_on = true;
            }


            if (other.CompareTag("Npc_Zhupao_Hit") || other.CompareTag("Npc_Fupao_Hit") || other.CompareTag("Npc_Se_Hit"))
            {
                // Integer Random.Range(0, 101) gives 0 to 100. With Miss_min 40, rolls 0 to 39
                // miss, about 40%.
                Miss_temp = Random.Range(0, 101);

                if (Miss_temp >= Miss_min)
                {
                    Behit_crit = Random.Range(0, 101);
                    // Rolls 31 to 100 (70 of 101) are normal hits, and rolls 0 to 30 are critical
                    // at 1.5 times. For example, Game.Npc_Atk 1000 at Def_all 0.5 deals 500, or
                    // 750 on a crit, and never less than 1.
                    if (Behit_crit > 30) //70%
                    {
                        Behit_atk = Mathf.Clamp((int)(Game.Npc_Atk * (1 - Def_all)), 1, 99999999);

                        Hp = Hp - Behit_atk;

                        UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);
                    }
                    if (Behit_crit <= 30) //30%
                    {
                        Behit_atk = Mathf.Clamp((int)(Game.Npc_Atk * 1.5 * (1 - Def_all)), 1, 99999999);

                        Hp = Hp - Behit_atk;

                        UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, this.transform.position, 0);
                    }


                    Behit_di.Play("Behit_di");
                    Behit_top.Play("Behit_top");

                    if (other.CompareTag("Npc_Zhupao_Hit") || other.CompareTag("Npc_Se_Hit"))
                    {
                        UI_fire.Tip(UI_fire.Color_White, Name + "：被击中！", this.transform.position, 0);
                    }

                }
                else
                {
                    UI_fire.Tip(UI_fire.Color_White, "Miss", this.transform.position, 0);
                }
            }

            if (other.CompareTag("Npc_debuff_def"))
            {
                Miss_temp = Random.Range(0, 101);

                if(Miss_temp >= Miss_min)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                    Debuff_def_on = true;
                    Debuff_def_timer = 0;
                }
            }

            if (other.CompareTag("Npc_debuff_auto"))
            {
                Miss_temp = Random.Range(0, 101);

                if (Miss_temp >= Miss_min)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "零件损坏", transform.position, 0);
                    Debuff_auto_on = true;
                    Debuff_auto_timer = 0;
                }
            }

            if (other.CompareTag("Npc_debuff_move"))
            {
                Miss_temp = Random.Range(0, 101);

                if (Miss_temp >= Miss_min)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position, 0);
                    Debuff_move_on = true;
                    Debuff_move_timer = 0;
                }
            }

            if (other.CompareTag("Npc_debuff_corrosion"))
            {
                Miss_temp = Random.Range(0, 101);

                if (Miss_temp >= Miss_min)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "腐蚀", transform.position, 0);
                    Debuff_corrosion_on = true;
                    Debuff_corrosion_timer = 0;
                }
            }


            // The first branch sets Rot_temp_on, so the second is skipped and the side flips
            // exactly once. This runs for any tag, shells included, until OnTriggerExit2D from an
            // obstacle re-opens the latch.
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

            if (other.CompareTag("Apc_buff_spup") && Buff_spUp_on == false)
            {
                Buff_spUp_on = true;

                // Heals three times Game.Apc_buff_spup, capped at Hp_max.
                Hp = Mathf.Clamp(Hp + Game.Apc_buff_spup * 3, 0, Hp_max);

                UI_fire.Tip(UI_fire.Color_Green, "装甲恢复：" + Game.Apc_buff_spup * 3, this.transform.position, 0);
            }
        }
    }
    /// <summary>
    /// Leaving an obstacle cancels the pending reverse and allows the next side flip.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))
        {
            RD_on = false;
            RD_on_timer = 0;

            Rot_temp_on = false;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.CompareTag("inSmoke"))
        {
            InSmoke_on = true;
        }
    }


    /// <summary>
    /// Opens dialogue 100030 when not in combat and no dialogue is open. In combat it shows a tip
    /// instead.
    /// </summary>
    private void OnMouseDown()
    {
        if (UI_fire.UI_open == false)
        {
            if (Game.Pet_UseSee_on == false)
            {

                if (Game.IsFire == false && UI_NpcSay.NpcSay_on == false)
                {
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 100030;
                }
                if (Game.IsFire == true)
                {
                    UI_fire.Tip(UI_fire.Color_White, "战斗中，不要分心", Game.Player_V3, 1);
                }
            }
            if (Game.Pet_UseSee_on == true)
            {
                UI_fire.Tip(UI_fire.Color_White, "？", transform.position, 1);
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
