/*
 * Runs one boss enemy from spawn to death. Start records the spawn point and facing, sets stats,
 * and registers a unique name from a shared counter. LateUpdate measures distances, decides
 * through Seeing whether the boss is engaged, scales power by remaining HP, runs debuff timers and
 * handles the death rewards. FixedUpdate reads those results to walk home, teleport home, or chase
 * a target, switching between strafing and a charged lunge (Skill1). OnTriggerEnter2D applies
 * damage, debuffs and heals by the other collider's tag, and most of the boss's shared state lives
 * in static fields on Game, UI_fire and related classes.
 */
using UnityEngine;

public class Npc_Boss_StarAnt : MonoBehaviour
{
    Vector3 Start_v3;
    Vector3 Start_Rotv3;
    float RotV3_z_temp;
    /// <summary>
    /// Starts at 1 so the first far-range pass in LateUpdate refreshes the distances at once
    /// instead of waiting a second.
    /// </summary>
    float timer = 1f;
    /// <summary>
    /// True while the player is beyond Game.SeeOut and the boss has not been hit recently;
    /// FixedUpdate and OnTriggerEnter2D both do nothing while it is set.
    /// </summary>
    bool SeeOut = true;
    float toStart_V3;
    float toStart_V3_max;
    bool Seeing;
    float Seeing_timer;
    /// <summary>
    /// Lockout flag: once Seeing is set, whether to engage or to give up, it cannot change again
    /// until Seeing_timer reaches 3 seconds.
    /// </summary>
    bool Seeing_on;
    /// <summary>
    /// Aggro radius against the player, also used through integer division for the strafing bands
    /// in FixedUpdate (16/2 = 8, 16/3 = 5).
    /// </summary>
    int See_Num;
    float toPlayer_V3;
    float toTag_V3;
    float Tank_rot_z;
    float Tank_rot_z_temp;
    /// <summary>
    /// 0 or 1, picking the sign of the sideways offset while strafing.
    /// </summary>
    int Rot_temp;
    bool Rot_temp_on;
    float Speed;
    bool Firing;
    float Firing_timer;
    string Name;
    int Hp;
    int Hp_max;
    int Def_all_value;
    int Def_all_temp;
    /// <summary>
    /// Damage reduction fraction Def_all_temp / (Game.Game_Def + Def_all_temp), applied as (1 -
    /// Def_all) to incoming hits.
    /// </summary>
    float Def_all;
    public GameObject Effect_dead;
    bool BeHitting;
    float BeHitting_timer;
    public Animator Npc_an;
    int Behit_crit;
    int Behit_atk;
    /// <summary>
    /// Set by any damaging hit; it keeps the boss in the near state and lets it engage from any
    /// distance inside the leash until 5 seconds of accumulated time clear it.
    /// </summary>
    bool BeHit_InOut;
    float BeHit_InOut_timer;
    int Debuff_temp;
    bool Debuff_def_on;
    float Debuff_def_timer;
    bool Debuff_dizzy_on;
    float Debuff_dizzy_timer;
    /// <summary>
    /// Guards the one-time clearing of Game.Boss_on when the boss disengages, and is reset once it
    /// engages again.
    /// </summary>
    bool Out_on;
    bool Dead;
    float Dead_timer;
    int Exp;
    int Gold;
    /// <summary>
    /// Phase multiplier chosen from remaining HP; it scales defence and shortens the Skill1
    /// cooldown and wind-up.
    /// </summary>
    float Boss_power;
    bool NpcSay_on;
    float Skill1_CD;
    bool Skill1_on;
    float Skill1_waittimer;
    float Skill1_outtimer;
    public GameObject Hit_box;
    public GameObject tuowei1;
    public GameObject tuowei2;
    public GameObject tuowei3;
    public GameObject tuowei4;
    int MyTag_npc_ID;
    int Tag_Apc_ID;
    Vector3 Tag_V3;
    /// <summary>
    /// Seconds since the last random target re-pick; it starts at a random 0..9 so several bosses
    /// do not re-pick in step.
    /// </summary>
    float Tag_Apc_ID_ReTurn_Timer;
    /// <summary>
    /// Sets stats and runtime flags and turns the attack hitbox and trails off so the boss is
    /// harmless until Skill1 starts.
    /// </summary>
    void Start()
    {
        Name = "流星蚁";
        Hp_max = 6000;
        Hp = Hp_max;
        Def_all_value = 1250;
        Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);
        Exp = 3000;
        Gold = 1500;
        GetComponent<Rigidbody2D>().isKinematic = false;
        See_Num = 16;
        //巡逻
        Start_v3 = transform.position;
        // Random.Range with ints gives -100..99, so the value divided by 100 is written straight
        // into the quaternion's z component and saved in Start_Rotv3 so every reset to the spawn
        // point restores the same facing.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Firing = false;
        Rot_temp_on = false;
        BeHit_InOut = false;
        Out_on = false;
        Dead = false;
        NpcSay_on = false;
        Skill1_on = false;
        Hit_box.GetComponent<CircleCollider2D>().enabled = false;

        tuowei1.GetComponent<TrailRenderer>().enabled = false;
        tuowei2.GetComponent<TrailRenderer>().enabled = false;
        tuowei3.GetComponent<TrailRenderer>().enabled = false;
        tuowei4.GetComponent<TrailRenderer>().enabled = false;

        // The counter is shared by every NPC, so the name Npc_<id> is unique; it is the key
        // compared against Game.Near_NpcName and Game.TagLock_NpcName and passed to
        // Game.ReTurnNpcV3.
        Game.Tag_npc_ID++;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;

        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);

    }
    /// <summary>
    /// Pushes name, HP and the defence-break and dizzy flags to the on-screen state tip; it is
    /// called after each hit and on death.
    /// </summary>
    void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);
    }
    /// <summary>
    /// Per-frame logic that is paused while UI_fire.UI_open is set; it computes the distances and
    /// flags that FixedUpdate reads and handles death exactly once.
    /// </summary>
    void LateUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            // A positive respawn cooldown removes a living boss at once; death sets this cooldown
            // to 3600 but also sets Dead, so the dying boss is left to its delayed Destroy.
            if (Game.Boss_StarAnt_Timer > 0 && Dead == false)
            {
                Destroy(gameObject);
            }
            if (Dead == false)
            {
                //巡逻
                if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false)
                {
                    SeeOut = true;
                    if ((timer += Time.deltaTime) >= 1f)
                    {
                        timer = 0f;
                        toStart_V3_max = Game.Boss_toStartMax;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.
                            Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));

                    }

                }
                // Near state: distances to the player, current target and spawn point are
                // recomputed every frame with the plain 2D Euclidean formula.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true)
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Boss_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.
                        Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x) + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));

                    // Claims the shared nearest-NPC slot when closer than the recorded distance,
                    // or keeps updating it while it already holds the slot.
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

                    // Chase and walk-home speed in units per second, used by transform.Translate
                    // in FixedUpdate.
                    Speed = 2.3f;
                    // Engage when the player is within See_Num or the boss was just hit, but only
                    // while still inside the leash distance from the spawn point and outside the
                    // 3-second lockout.
                    if (toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false || BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false)
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }

                    // Give up only when the player is beyond See_Num and the boss is past the
                    // leash, or the player is dead; a recent hit blocks giving up.
                    if ((toPlayer_V3 > See_Num && toStart_V3 > toStart_V3_max) || Game.Dead)
                    {
                        if (Seeing_on == false && BeHit_InOut == false)
                        {
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }

                    if (BeHit_InOut == true)
                    {
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5f)
                        {
                            BeHit_InOut_timer = 0f;
                            BeHit_InOut = false;


                        }
                    }

                    // In town the boss is snapped back to its spawn position and facing every
                    // frame.
                    if (Game.InTown == true)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }

                    if (Seeing_on == true)
                    {
                        if ((Seeing_timer += Time.deltaTime) >= 3f)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0f;
                        }
                    }
                }



                // Damage and heals can push Hp outside 0..Hp_max; clamping here keeps the phase
                // thresholds and the UI in range.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);


                // With Hp_max 6000 the integer thresholds are 3000 and 2000: Hp 3000 and above
                // gives power 1, 2000..2999 gives 1.8, and below 2000 gives 2.6.
                if (Hp >= Hp_max / 2)
                {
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
                if (BeHitting == true)
                {
                    if ((BeHitting_timer += Time.deltaTime) >= 0.2)
                    {
                        BeHitting_timer = 0;
                        BeHitting = false;
                    }
                }
                if (Firing == true)
                {
                    if ((Firing_timer += Time.deltaTime) >= 0.2)
                    {
                        Firing_timer = 0;
                        Firing = false;
                    }
                }

                // Defence break halves base defence before the phase multiplier: 1250/2 = 625,
                // times 1.8 gives 1125 in the middle phase, against 2250 without the debuff.
                if (Debuff_def_on == true)
                {
                    Def_all_temp = (int)(Def_all_value / 2 * Boss_power);
                    if ((Debuff_def_timer += Time.deltaTime) >= 5f)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;

                    }
                }
                if (Debuff_def_on == false)
                {
                    Def_all_temp = (int)(Def_all_value * Boss_power);
                }
                // While dizzy the "Dead" clip is replayed each frame as the stunned pose, and
                // FixedUpdate skips all movement; after 5 seconds the boss returns to "BeHit".
                if (Debuff_dizzy_on == true)
                {
                    Npc_an.Play("Dead");
                    if ((Debuff_dizzy_timer += Time.deltaTime) >= 5f)
                    {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                        Npc_an.Play("BeHit");
                    }
                }
            }
            // Runs once, because Dead is set at the end of this block; it also runs while the
            // UI-closed state is met even if the Dead==false block above was skipped.
            if (Hp <= 0 && Dead == false)
            {
                // A kinematic body stops physics from moving the corpse during the delayed
                // destroy.
                GetComponent<Rigidbody2D>().isKinematic = true;
                Game.Boss_on = false;
                Game.Boss_StarAnt_Timer = 3600f;

                UI_fire.Say_Defeat_on = true;
                Game.BulletTime_on = true;
                PlayerPrefs.SetInt("Boss_StarAnt_Kill", 1);
                Game.Boss_StarAnt_Kill = 1;
                Player_Fupao.GetWeapon(3, 1);
                PlayerPrefs.SetFloat("Boss_StarAnt_KillTimerNow", Game.Boss_KillTimer);
                // A stored best of 0 means none is recorded yet, so the first kill always saves,
                // and later kills save when they are equal or faster.
                if (PlayerPrefs.GetFloat("Boss_StarAnt_KillTimerBest", 0) >= Game.Boss_KillTimer || PlayerPrefs.GetFloat("Boss_StarAnt_KillTimerBest", 0) == 0)
                {
                    PlayerPrefs.SetFloat("Boss_StarAnt_KillTimerBest", Game.Boss_KillTimer);
                }
                Game.Boss_KillTimer = 0f;
                Game.ReTurnNpcV3(gameObject.name);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;

                Game.GetCold(Gold);
                Game.SaveNpcDead("Boss_StarAnt", true);
                Game.ExpUp(Exp);
                // Retagging to "Scene" takes the corpse out of tag-based checks while it waits to
                // be destroyed.
                gameObject.tag = "Scene";
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);

                // Drop roll 0..19: values 0-4 each give a rare item (1 in 20 each); the other 15
                // go to a second roll 0..4 where three values give a common item (3 in 20 each
                // overall) and two give nothing (6 in 20 overall).
                switch (Random.Range(0, 20))
                {
                    case 0:
                        Game_Items.Get_Items("Items_FormicAcid", 1, false);
                        break;
                    case 1:
                        Game_Items.Get_Items("Items_wallet3", 1, false);
                        break;
                    case 2:
                        Game_Items.Get_Items("Items_StrongAntLegs", 1, false);
                        break;
                    case 3:
                        Game_Items.Get_Items("Items_Goods", 1, false);
                        break;
                    case 4:
                        Game_Items.Get_Items("Items_SpecialSkill_5", 1, false);
                        break;
                    default:
                        switch (Random.Range(0, 5))
                        {
                            case 0:
                                Game_Items.Get_Items("Items_Pebble", 1, false);
                                break;
                            case 1:
                                Game_Items.Get_Items("Items_Human_Hp1", 1, false);
                                break;
                            case 2:
                                Game_Items.Get_Items("Items_Human_Hp2", 1, false);
                                break;
                        }
                        break;
                }


                NpcView();

                Dead = true;

                Npc_an.Play("Dead");

                // Delayed destroy so the death animation and effect can play; Dead already blocks
                // all further logic meanwhile.
                Destroy(this.gameObject, Game.Npc_DestroyTimer);

            }

        }
    }
    /// <summary>
    /// Physics-step movement, run only when LateUpdate has put the boss in the near state, no
    /// dialogue is open, and the boss is alive and not dizzy.
    /// </summary>
    void FixedUpdate()
    {
        if (UI_fire.UI_open == false && Dead == false && UI_NpcSay.NpcSay_on == false && SeeOut == false && Debuff_dizzy_on == false)
        {
            //巡逻
            if (Seeing == false && toPlayer_V3 > 30)
            {
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);

                if (Out_on == false)
                {
                    Game.Boss_on = false;
                    Out_on = true;
                }

            }
            // && binds tighter than ||, so a dead player forces this walk-home branch even while
            // Seeing is true.
            if (Seeing == false && toPlayer_V3 <= 30 || Game.Dead)
            {
                Hit_box.GetComponent<CircleCollider2D>().enabled = false;

                tuowei1.GetComponent<TrailRenderer>().enabled = false;
                tuowei2.GetComponent<TrailRenderer>().enabled = false;
                tuowei3.GetComponent<TrailRenderer>().enabled = false;
                tuowei4.GetComponent<TrailRenderer>().enabled = false;
                if (Out_on == false)
                {
                    Game.Boss_on = false;
                    Out_on = true;
                }
                // Within a 0.1-unit box around the spawn point counts as home; outside it the boss
                // turns toward home and walks.
                if (transform.position.x <= Start_v3.x + 0.1f && transform.position.y <= Start_v3.y + 0.1f && transform.position.x >= Start_v3.x - 0.1f && transform.position.y >= Start_v3.y - 0.1f)
                {

                    Npc_an.Play("Wait");
                }

                if (transform.position.x > Start_v3.x + 0.1f || transform.position.y > Start_v3.y + 0.1f || transform.position.x < Start_v3.x - 0.1f || transform.position.y < Start_v3.y - 0.1f)
                {
                    // Atan of dy/dx times 180/pi gives -90..90 degrees; adding or subtracting 90
                    // by the sign of dx makes local up point at the destination. For a destination
                    // directly to the right, dy = 0 and dx < 0 give 0 - 90 = -90, which turns up
                    // toward +x.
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
                    // Turns at most 300 degrees per second, so the boss arcs toward the heading
                    // instead of snapping.
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    if (BeHitting == false)
                    {

                        Npc_an.Play("Run");

                    }
                }

            }



            if (Seeing == true && Game.Dead == false)
            {
                Out_on = false;
                // Target pick: ids 1-3 follow Game.ApcN_V3 unless it equals Game.Null_V3, in which
                // case the id moves on to the next one; 3 falls to 0, and 0 or any other value
                // targets the player.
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
                // Every 20 seconds a new target id 0..3 is drawn, and the timer restarts at 0..9,
                // so the next re-pick comes after 11 to 20 seconds.
                if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20f)
                {
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0, 4);
                }
                // First engagement only: opens dialogue 2 and points the camera at the boss;
                // setting UI_NpcSay.NpcSay_on makes the FixedUpdate gate false until something
                // else clears it.
                if (NpcSay_on == false)
                {
                    NpcSay_on = true;
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 2;
                    MainCamera.Look_tag_on = true;
                    MainCamera.Look_tag_timer = 0f;
                    MainCamera.Tag_v3 = transform.position;
                    // Advances the main task from step 4 to 5 when this boss is first engaged at
                    // that step.
                    if (PlayerPrefs.GetInt("Task_Main_ID", 0) == 4)
                    {
                        PlayerPrefs.SetInt("Task_Main_ID", 5);
                        UI_All.Tip("完成任务");
                    }
                }
                Game.Boss_on = true;
                // Same heading formula as the walk home, aimed at Tag_V3, and kept in
                // Tank_rot_z_temp as the direct heading to the target.
                Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Tank_rot_z_temp = Tank_rot_z_temp - 90;
                }
                else
                {
                    Tank_rot_z_temp = Tank_rot_z_temp + 90;
                }
                if (Skill1_on == false)
                {
                    // Skill1_outtimer keeps normal movement off for 1 second after a lunge, so the
                    // velocity set at the lunge carries the boss with its hitbox still active.
                    if ((Skill1_outtimer += Time.deltaTime) >= 1f)
                    {
                        Hit_box.GetComponent<CircleCollider2D>().enabled = false;

                        tuowei1.GetComponent<TrailRenderer>().enabled = false;
                        tuowei2.GetComponent<TrailRenderer>().enabled = false;
                        tuowei3.GetComponent<TrailRenderer>().enabled = false;
                        tuowei4.GetComponent<TrailRenderer>().enabled = false;

                        // Distance bands with See_Num 16: beyond 8 it heads straight in, from 5 up
                        // to 8 it veers 60 degrees, and at 5 or less it moves sideways at 90
                        // degrees, the side chosen by Rot_temp.
                        if (toTag_V3 > See_Num / 2)
                        {
                            Tank_rot_z = Tank_rot_z_temp;
                        }
                        if (toTag_V3 <= (See_Num / 2) && toTag_V3 > (See_Num / 3))
                        {
                            Tank_rot_z = Tank_rot_z_temp + 60;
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
                        if (toTag_V3 <= (See_Num / 3))
                        {
                            Tank_rot_z = Tank_rot_z_temp + 90;
                            switch (Rot_temp)
                            {
                                case 0:
                                    Tank_rot_z = Tank_rot_z_temp + 90;
                                    break;
                                case 1:
                                    Tank_rot_z = Tank_rot_z_temp - 90;
                                    break;
                            }
                        }
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
                        if (BeHitting == false)
                        {
                            Npc_an.Play("Run");
                        }
                    }
                }
                // Skill1 wind-up: hitbox and trails on, face the target at 200 degrees per second
                // and creep backwards at 0.3 units per second.
                if (Skill1_on == true)
                {
                    Hit_box.GetComponent<CircleCollider2D>().enabled = true;

                    tuowei1.GetComponent<TrailRenderer>().enabled = true;
                    tuowei2.GetComponent<TrailRenderer>().enabled = true;
                    tuowei3.GetComponent<TrailRenderer>().enabled = true;
                    tuowei4.GetComponent<TrailRenderer>().enabled = true;

                    Npc_an.Play("Fly");
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z_temp, 200 * Time.deltaTime));
                    transform.Translate(Vector3.up * Time.deltaTime * -0.3f);

                    // Wind-up lasts 3/Boss_power seconds (3, about 1.67, then about 1.15) and ends
                    // with a lunge at velocity 15 along the facing.
                    if ((Skill1_waittimer += Time.deltaTime) >= 3f / Boss_power)
                    {
                        Skill1_waittimer = 0;
                        GetComponent<Rigidbody2D>().velocity = transform.up * 15;
                        Skill1_on = false;
                        Skill1_outtimer = 0;
                        // Rot_temp_on set by the first check stops the second check from flipping
                        // Rot_temp straight back in the same step.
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
                if (Skill1_on == false)
                {
                    // The cooldown only counts while no wind-up is active and lasts 5/Boss_power
                    // seconds: 5, then about 2.78, then about 1.92.
                    if ((Skill1_CD += Time.deltaTime) >= 5f / Boss_power)
                    {
                        Skill1_CD = 0f;
                        Skill1_on = true;
                    }
                }
            }

        }

    }

    /// <summary>
    /// Hits only register when the boss is alive and in the near state; several tag checks can
    /// match the same collider, so their effects add up.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (Dead == false && SeeOut == false)
        {
            if (other.CompareTag("Player_Zhupao_Hit"))
            {

                BeHit_InOut = true;

                // Random.Range(0, 101) gives 0..100, and a roll at or below Game.Crit is a crit.
                // For example, Player_Atk 100, Def_all 0.5 and AtkDef 10 give 100*0.5+10 = 60 on a
                // normal hit and 150*0.5+15 = 90 on a crit, with a floor of 1.
                Behit_crit = Random.Range(0, 101);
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
                BeHitting = true;


                NpcView();
            }

            if (other.CompareTag("Player_Fupao_Hit"))
            {

                BeHit_InOut = true;

                Behit_crit = Random.Range(0, 101);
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
                BeHitting = true;

                NpcView();
            }

            if (other.CompareTag("Player_Se_Hit"))
            {

                BeHit_InOut = true;

                Behit_crit = Random.Range(0, 101);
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
                BeHitting = true;

                NpcView();
            }

            if (other.CompareTag("Apc_Zhupao_Hit"))
            {

                BeHit_InOut = true;

                // APC hits have no crit roll and no flat bonus, only Game.Apc_Atk reduced by
                // defence, with a floor of 1.
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;

                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                Npc_an.Play("BeHit");
                BeHitting = true;

                NpcView();

            }

            if (other.CompareTag("Apc_Fupao_Hit"))
            {

                BeHit_InOut = true;

                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;

                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                Npc_an.Play("BeHit");
                BeHitting = true;

                NpcView();

            }

            if (other.CompareTag("Apc_Se_Hit"))
            {

                BeHit_InOut = true;

                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;

                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                Npc_an.Play("BeHit");
                BeHitting = true;

                NpcView();

            }

            // Second pass on the same tag as above: an extra hit of half Player_Atk that ignores
            // defence, with a 1 in 20 chance, or 1 in 10 while target lock is on.
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                int temp = 100;
                if (Player.Lock_Tag_UI_on == false)
                {
                    temp = Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on == true)
                {
                    temp = Random.Range(0, 10);
                }
                if (temp == 0)
                {


                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;

                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();


            }
            if (other.CompareTag("Player_debuff_def"))
            {
                // Random.Range(0, 5) gives 0..4, so the debuff lands 1 time in 5 and restarts its
                // 5-second timer in LateUpdate.
                Debuff_temp = Random.Range(0, 5);
                if (Debuff_temp == 0)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                    Debuff_def_on = true;
                    Debuff_def_timer = 0f;
                }
                NpcView();
            }
            if (other.CompareTag("Player_debuff_dizzy"))
            {
                Debuff_temp = Random.Range(0, 5);
                if (Debuff_temp == 0)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position, 0);
                    Debuff_dizzy_on = true;
                    Debuff_dizzy_timer = 0f;
                }
                NpcView();
            }
            if (other.CompareTag("Npc_buff_hpup"))
            {
                // Heals can exceed Hp_max until the clamp in the next LateUpdate.
                Hp = Hp + Game.Npc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);
                Npc_an.Play("BeHit");
                BeHitting = true;
                NpcView();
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
    /// While target-lock mode is on, clicking a living boss makes it the locked target by its
    /// unique name.
    /// </summary>
    void OnMouseDown()
    {
        if (UI_fire.UI_open == false && Player.Lock_Tag_UI_on == true)
        {
            if (Dead == false)

            {
                Game.TagLock_NpcName = gameObject.name;


            }
        }


    }
}
