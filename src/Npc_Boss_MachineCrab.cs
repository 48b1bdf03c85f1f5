/*
 * Runs a boss enemy in Unity: LateUpdate tracks distance to the player, decides when the boss
 * engages, cycles its attack states and applies debuffs and death, while FixedUpdate acts on those
 * flags by aiming, shooting and summoning. OnTriggerEnter2D turns incoming hit colliders into
 * damage and debuffs, and OnMouseDown lets the player lock onto it. The three callbacks share
 * state only through fields: LateUpdate writes toPlayer_V3, SeeOut, Seeing, Boss_power and the
 * state flags, and FixedUpdate reads them. Much of the state is global, held in the static Game,
 * UI_fire, UI_NpcSay and MainCamera fields, which other NPCs also read and write.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Npc_Boss_MachineCrab : MonoBehaviour {

    Vector3 Start_v3;
    Vector3 Start_Rotv3;
    bool Seeing;
    /// <summary>
    /// Seeing_on is a latch: while it is set, the engage or disengage decision in LateUpdate is
    /// frozen until Seeing_timer reaches 3 seconds.
    /// </summary>
    float Seeing_timer;
    bool Seeing_on;
    int See_Num;

    /// <summary>
    /// Starts at 0, so the first LateUpdate takes the near branch and measures the real distance,
    /// as long as Game.SeeOut is not negative.
    /// </summary>
    float toPlayer_V3;

    /// <summary>
    /// Throttle for the far-range distance check, so a distant boss measures the player only once
    /// per second.
    /// </summary>
    float timer = 1.0f;
    /// <summary>
    /// While true, FixedUpdate does nothing and trigger hits are ignored.
    /// </summary>
    bool SeeOut = true;

    public GameObject Paotai_rot;
    float Paotai_rot_z;
    //发射枪准备攻击的动画
    public Animator fire_an_zhupao;
    float Hit_cd_zhupao;

    public GameObject Bullet_zhupao;
    public GameObject Hitdian_1;
    public GameObject Hitdian_2;
    public GameObject Hitdian_3;
    public GameObject Hitdian_4;

    int Hitdian_temp;

    string Name;
    int Hp;
    int Hp_max;//最大生命
    int Def_all_value;
    int Def_all_temp; //当前减伤
    float Def_all;
    public GameObject Effect_dead; //death effect
    bool BeHitting; //is Hit Monster?
    float BeHitting_timer;
    //两个动画控制器
    public Animator Behit_di;
    public Animator Behit_top;
    int Behit_crit;
    int Behit_atk;
    bool BeHit_InOut;//攻击出视野
    float BeHit_InOut_timer;

    int Debuff_temp;

    bool Debuff_def_on;
    float Debuff_def_timer;
    bool Debuff_dizzy_on;
    float Debuff_dizzy_timer;

    /// <summary>
    /// Makes the disengage code in FixedUpdate run once per disengagement; it is cleared again each
    /// step the boss is seeing.
    /// </summary>
    bool Out_on;
    //Is Monster dead?
    bool Dead;
    float Dead_timer;

    int Exp;
    int Gold;
    /// <summary>
    /// Phase multiplier set from Hp each frame; it scales armor and the main gun fire rate.
    /// </summary>
    float Boss_power;


    bool NpcSay_on;

    //开火No.1
    bool Firing_state;
    float Firing_timer;
    //开火No.1值入
    public GameObject FY_box_fire; //供开火盒体用

    //火焰喷射No.2
    bool FYing_state;
    float FYing_timer;
    //火焰喷射No.2值入
    public GameObject FY_box; //火焰喷射盒体用

    //等待No.3
    bool Waitting_state;
    float Waitting_timer;

    //技能No.4
    bool Skill_state;

    //抽搐特效
    public GameObject Baoqi_obj;

    //两个变换攻击方式时间
    float state_timer;

    //上飘的抽气口
    public GameObject[] Csys_obj;
    int Csys_obj_temp;

    //召唤出的小螃蟹
    public GameObject LittleCrab_obj;
    float LittleCrab_cd;
    /// <summary>
    /// Static, so the cap of 3 counts little crabs from every instance together; this class only
    /// ever increases it.
    /// </summary>
    public static int LittleCrab_max;

    int MyTag_npc_ID;
    /// <summary>
    /// 0 targets the player, 1 to 3 target the matching Apc position.
    /// </summary>
    int Tag_Apc_ID;
    Vector3 Tag_V3;
    float Tag_Apc_ID_ReTurn_Timer;
   
    void Start () {

        Name = "生化巨蟹";
        Hp_max = 15000;
        Hp = Hp_max;

        Def_all_value = 1600;
        // Def_all_temp is still 0 here; LateUpdate recomputes Def_all each frame.
        Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

        Exp = 18000;
        Gold = 1800;

        

        See_Num = 16;

        Start_v3 = transform.position;
        Firing_state = true;
        // Random.Range with ints excludes the maximum, so the first firing phase lasts 2 to 6
        // whole seconds.
        state_timer = Random.Range(2, 7);
        SeeOut = true;

        Seeing = false;
        Seeing_on = false;

        BeHit_InOut = false; //攻击出视野
        Out_on = false; //is Out?
        //is Monster dead?
        Dead = false;
        NpcSay_on = false;

        FYing_state = false;
        Waitting_state = false;
        Skill_state = false;

        // Takes the next global id so each instance gets a unique object name, which the
        // nearest-NPC and lock-target bookkeeping compare against.
        Game.Tag_npc_ID++;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;

        // A random start of 0 to 9 seconds on the 20 second retarget timer keeps instances from
        // re-rolling targets at the same moment.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }
    /// <summary>
    /// Sends the current Hp and the active armor and dizzy debuffs to the shared state tip.
    /// </summary>
    void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);
    }
    void LateUpdate () {

        if (!UI_fire.UI_open)
        {
            // A positive boss cooldown removes any living copy. The dying instance sets the
            // cooldown only after its Dead check has already run, and sets Dead in the same frame,
            // so its own delayed Destroy is left in charge.
            if(Game.Boss_MachineCrab_Timer > 0 && Dead == false)
            {
                Destroy(gameObject);
            }


            if (!Dead) //如果不为死亡状态
            {
                // When the boss is out of range and not provoked by an Apc hit, the distance is
                // only re-measured once per second.
                if (toPlayer_V3 > Game.SeeOut && !BeHit_InOut)
                {
                    SeeOut = true;
                    if ((timer += Time.deltaTime) >= 1.0f)
                    {
                        timer = 0;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    }
                }
                //Monster Seeing player?
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut)
                {
                    SeeOut = false;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));

                    // Claims the global nearest-NPC slot when closer than the recorded one or
                    // already holding it, and keeps its distance and position current.
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name)
                    {
                        Game.Near_NpcName = gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name)
                    {
                        Game.ReTurnNpcV3(gameObject.name);
                    }

                    // Engages when within 16 units or hit by an Apc, but only while the 3 second
                    // latch is open; setting Seeing_on starts that latch.
                    if (toPlayer_V3 <= See_Num && !Seeing_on || BeHit_InOut && !Seeing_on)
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // Disengages when out of range or the player is dead, unless an Apc hit is
                    // still forcing engagement.
                    if (toPlayer_V3 > See_Num || Game.Dead)
                    {
                        if (!Seeing_on && !BeHit_InOut)
                        {
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }
                    if (BeHit_InOut)
                    {
                        // An Apc hit keeps the boss engaged for 5 seconds regardless of distance.
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5)
                        {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }
                    if (Game.InTown)
                    {
                        transform.position = Start_v3;
                    }

                    //用于观望计时停止观望
                    if (Seeing_on)
                    {
                        if ((Seeing_timer += Time.deltaTime) >= 3)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }
                    }
                }

                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                // Uses the Def_all_temp written in the previous frame, since the debuff block
                // below updates it afterwards.
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

                // With Hp_max 15000, the integer thresholds are 7500 and 5000: Hp 7500 and up
                // gives 1.0, 5000 to 7499 gives 1.8, below 5000 gives 2.6.
                if(Hp >= Hp_max/2)
                {
                    Boss_power = 1.0f;
                }
                if(Hp < Hp_max/2 && Hp >= Hp_max / 3)
                {
                    Boss_power = 1.8f;
                }
                if (Hp < Hp_max / 3)
                {
                    Boss_power = 2.6f;
                }

                //Player hit Monster?
                if (BeHitting)
                {
                    if ((BeHitting_timer += Time.deltaTime) >= 0.2)
                    {
                        BeHitting_timer = 0;
                        BeHitting = false;
                    }
                }


                // Attack cycle: firing, then waiting, then the FY attack, then back to firing.
                // Each state has its own timer and draws a fresh 3 to 7 second duration when it
                // ends.
                if (Firing_state)
                {
                    if ((Firing_timer += Time.deltaTime) >= state_timer)
                    {
                        Firing_timer = 0;
                        Firing_state = false;
                        Waitting_state = true;
                        FYing_state = false;
                        state_timer = Random.Range(3, 8);
                    }
                }

             
                if (Waitting_state)
                {
                    if ((Waitting_timer += Time.deltaTime) >= state_timer)
                    {
                        Waitting_timer = 0;
                        Firing_state = false;
                        Waitting_state = false;
                        FYing_state = true;
                        state_timer = Random.Range(3, 8);
                    }
                }

                if (FYing_state)
                {
                    if ((FYing_timer += Time.deltaTime) >= state_timer)
                    {
                        FYing_timer = 0;
                        Firing_state = true;
                        Waitting_state = false;
                        FYing_state = false;
                        // Skill_state is set once per cycle and consumed by FixedUpdate, which
                        // emits one burst the next time the boss is engaged.
                        Skill_state = true;
                        state_timer = Random.Range(3, 8);
                    }
                }


                //Debuff - 破甲计时
                if (Debuff_def_on)
                {
                    // Armor break halves base armor before scaling. At power 1.0 that is 800
                    // instead of 1600; if Game.Game_Def were 1600, Def_all would fall from 0.5 to
                    // 800/2400 ≈ 0.33.
                    Def_all_temp = (int)(Def_all_value/2 * Boss_power);
                    if ((Debuff_def_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                //Debuff - 关闭破甲
                if (!Debuff_def_on)
                {
                    Def_all_temp = (int)(Def_all_value * Boss_power);
                }

                //Debuff - 昏眩计时
                if (Debuff_dizzy_on)
                {
                    // Replayed every frame while dizzy, holding the death pose and keeping both
                    // attack boxes off. FixedUpdate is skipped for the whole 5 seconds.
                    Behit_di.Play("Dead_di");
                    Behit_top.Play("Dead_top");
                    FY_box_fire.gameObject.SetActive(false);
                    FY_box.gameObject.SetActive(false);
                    if ((Debuff_dizzy_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                        Behit_di.Play("Wait_di");
                        Behit_top.Play("Wait_top");
                    }
                }
            }
            //Monster dead
            if (Hp <= 0 && !Dead)
            {
                Game.Boss_on = false;
                Game.Boss_MachineCrab_Timer = 3600;
                UI_fire.Say_Defeat_on = true;
                Game.BulletTime_on = true;
                PlayerPrefs.SetInt("Boss_MachineCrab_Kill", 1);
                Game.Boss_MachineCrab_Kill = 1;
                Player_Cpu.GetWeapon(3, 1);

                PlayerPrefs.SetFloat("Boss_MachineCrab_KillTimerNow", Game.Boss_KillTimer);
                // Stores the kill time as best when no best exists yet (0) or when it ties or
                // beats the stored best.
                if(PlayerPrefs.GetFloat("Boss_MachineCrab_KillTimerBest", 0) >= Game.Boss_KillTimer|| PlayerPrefs.GetFloat("Boss_MachineCrab_KillTimerBest", 0) == 0)
                {
                    PlayerPrefs.SetFloat("Boss_MachineCrab_KillTimerBest", Game.Boss_KillTimer);
                }
                Game.Boss_KillTimer = 0;

                Game.ReTurnNpcV3(gameObject.name);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation); //death effect!! Wa...
                ShakeCamera.Zhendong = true;

                Game.GetCold(Gold);
                Game.SaveNpcDead("Boss_MachineCrab", true);
                Game.ExpUp(Exp);
                //Player get Exp port
                gameObject.tag = ("Scene");

                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1); //Get Exp effect!! Wa...

                //道具掉落区Npc_金属大螃蟹
                switch (Random.Range(0, 20))
                {
                    case 0:
                        Game_Items.Get_Items("Items_GiantCrabPincers", 1, false);
                        break;
                    case 1:
                        Game_Items.Get_Items("Items_CrabMeat", 1, false);
                        break;
                    case 2:
                        Game_Items.Get_Items("Items_PureWater", 1, false);
                        break;
                    case 3:
                        Game_Items.Get_Items("Items_Goods", 1, false);
                        break;
                    default:
                        switch (Random.Range(0, 5))
                        {
                            case 0:
                                Game_Items.Get_Items("Items_MuddyWater", 1, false);
                                break;
                            case 1:
                                Game_Items.Get_Items("Items_Pebble", 1, false);
                                break;
                            case 2:
                                Game_Items.Get_Items("Items_VariationFish", 1, false);
                                break;
                        }
                        break;
                }

                // Called before Dead is set, so the tip shows the final Hp of 0.
                NpcView();
                Dead = true;
                FY_box_fire.gameObject.SetActive(false);
                FY_box.gameObject.SetActive(false);

                Behit_di.Play("Dead_di");
                Behit_top.Play("Dead_top");

                // Delayed so the death animation and effect can play before the object is removed.
                Destroy(gameObject, Game.Npc_DestroyTimer);
            }

        }
	}

    void FixedUpdate()
    {
        // Movement and attacks run only while no UI or NPC dialog is open, the boss is alive, near
        // the player and not dizzy.
        if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on && !SeeOut && !Debuff_dizzy_on)
        {
            // Beyond 30 units while not seeing, the boss snaps back to its spawn point and
            // releases the boss-fight flag and the nearest-NPC slot once.
            if (!Seeing && toPlayer_V3 > 30)
            {
                transform.position = Start_v3;
                if (!Out_on)
                {
                    Game.Boss_on = false;
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }

                Behit_di.Play("Wait_di");
                Behit_top.Play("Wait_top");
            }
            // Parsed as (!Seeing && toPlayer_V3 <= 30) || Game.Dead, so a dead player always
            // triggers the release, without the snap back.
            if (!Seeing && toPlayer_V3 <= 30 || Game.Dead)
            {
                if (!Out_on)
                {
                    Game.Boss_on = false;
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }

                Behit_di.Play("Wait_di");
                Behit_top.Play("Wait_top");
            }

            //Seeing
            if (Seeing && !Game.Dead)
            {
                Out_on = false;


                //AI
                switch (Tag_Apc_ID)
                {
                    case 1:
                        if(Game.Apc1_V3 != Game.Null_V3)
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

                //Reset
                if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
                {
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0, 4);
                }



                //Monster NpcSay Set
                if (!NpcSay_on)
                {
                    NpcSay_on = true;
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 7;
                    MainCamera.Look_tag_on = true;
                    MainCamera.Look_tag_timer = 0;
                    MainCamera.Tag_v3 = transform.position;

                }



                //Boss战役状态
                Game.Boss_on = true;


                // 57.29578 converts radians to degrees. Atan of the slope gives −90 to 90, and the
                // ±90 shift by side covers the full circle: a target straight to the right gives 0
                // − 90 = −90, straight to the left gives 0 + 90 = 90.
                Paotai_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Paotai_rot_z = Paotai_rot_z - 90;
                }
                else
                {
                    Paotai_rot_z = Paotai_rot_z + 90;
                }
                // The turret turns toward the target by at most 20 degrees per second.
                Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 20.0f * Time.deltaTime));





                Behit_di.Play("Move_di");

                //攻击动画，开火
                if (Firing_state)
                {
                    FY_box_fire.gameObject.SetActive(true);
                    FY_box.gameObject.SetActive(false);

                    Behit_top.Play("Hit_top");

                    // The shot interval shrinks with phase: 0.2 s at power 1.0, about 0.111 s at
                    // 1.8 and about 0.077 s at 2.6.
                    if ((Hit_cd_zhupao += Time.deltaTime) >= 0.2 / (Boss_power))
                    {
                        // Each shot leaves from one of the four Hitdian points, chosen at random.
                        Hitdian_temp = Random.Range(0, 4);
                        switch (Hitdian_temp)
                        {
                            case 0:
                                Instantiate(Bullet_zhupao, Hitdian_1.transform.position, Hitdian_1.transform.rotation); //shot bullet!!
                                break;
                            case 1:
                                Instantiate(Bullet_zhupao, Hitdian_2.transform.position, Hitdian_2.transform.rotation); //shot bullet!!
                                break;
                            case 2:
                                Instantiate(Bullet_zhupao, Hitdian_3.transform.position, Hitdian_3.transform.rotation); //shot bullet!!
                                break;
                            case 3:
                                Instantiate(Bullet_zhupao, Hitdian_4.transform.position, Hitdian_4.transform.rotation); //shot bullet!!
                                break;
                        }
                        fire_an_zhupao.Play("fire");
                        Hit_cd_zhupao = 0;
                    }
                }

                //等待攻击动画
                if (Waitting_state)
                {
                    FY_box_fire.gameObject.SetActive(false);
                    FY_box.gameObject.SetActive(false);
                    Behit_top.Play("Wait_top");

                }
                //火焰喷射攻击
                if (FYing_state)
                {
                    FY_box_fire.gameObject.SetActive(false);
                    FY_box.gameObject.SetActive(true);
                    Behit_top.Play("FY_top");
                }
                //技能
                if (Skill_state)
                {
                    // One-shot burst; clearing Skill_state keeps it to one per attack cycle.
                    ShakeCamera.Zhendong = true;
                    Instantiate(Baoqi_obj, transform.position, transform.rotation);
                    Skill_state = false;
                }
                //召唤小螃蟹
                if(LittleCrab_max < 3)
                {
                    // Random.Range(0, 5) gives 0 to 4, so Csys_obj needs at least five entries.
                    Csys_obj_temp = Random.Range(0, 5);
                    // While fewer than 3 little crabs are counted, one is spawned every 10 seconds
                    // of engaged fixed steps.
                    if ((LittleCrab_cd += Time.deltaTime) >= 10)
                    {
                        LittleCrab_cd = 0;
                        LittleCrab_max += 1;
                        Instantiate(LittleCrab_obj, Csys_obj[Csys_obj_temp].transform.position, Csys_obj[Csys_obj_temp].transform.rotation);
                    }
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Hits are ignored while the boss is dead or out of range.
        if (!Dead && !SeeOut)
        {

            //Hit by player
            if (other.CompareTag("Player_Zhupao_Hit")|| other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                // Range(0, 101) gives 0 to 100, and a roll at or below Game.Crit is a crit. For
                // example, Crit 10 crits on 11 of the 101 values.
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit)
                {
                    // Armor scales only Player_Atk. For example, Atk 1000, Def_all 0.5 and AtkDef
                    // 50 give 550, and a crit gives 1.5 × 550 = 825. The clamp makes every hit
                    // deal at least 1.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef),1,99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }

                BeHitting = true;
                NpcView();
            }
            //找回最近的玩家进行攻击
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                // Apc hits cannot crit, and they force engagement for 5 seconds even when the boss
                // is beyond See_Num.
                BeHit_InOut = true;
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);

                BeHitting = true;
                NpcView();
            }
            //主炮暴击
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                int CritZhupao = 100;

                if (!Player.Lock_Tag_UI_on)
                {
                    CritZhupao = Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on)
                {
                    CritZhupao = Random.Range(0, 10);
                }

                switch (CritZhupao)
                {
                    case 0:
                        Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                        UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                        break;
                }

                NpcView();
            }
           
            //Debuff - 破甲
            if (other.CompareTag("Player_debuff_def"))
            {
                // Each debuff hit applies with a 1 in 5 chance, and a new application restarts its
                // 5 second timer.
                Debuff_temp = Random.Range(0, 5);
                if (Debuff_temp == 0)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                    Debuff_def_on = true;
                    Debuff_def_timer = 0;
                }
                NpcView();
            }

            //Debuff - 昏眩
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
            
            
            //Buff - 药物
            if (other.CompareTag("Npc_buff_hpup"))
            {
                // Healing can push Hp above Hp_max until the next LateUpdate clamps it.
                Hp = Hp + Game.Npc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);

                NpcView();
            }

           
            
        }
    }

    void OnMouseDown()
    {
        if (!UI_fire.UI_open)
        {
            // Clicking a living boss while the lock UI is on makes it the locked target, by object
            // name.
            if (Player.Lock_Tag_UI_on && !Dead)
            {
                Game.TagLock_NpcName = gameObject.name;
            }
        }
    }
}
