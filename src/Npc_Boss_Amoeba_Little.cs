/*
 * Drives a small split-off enemy that waits at its spawn point, chases the player or one of three
 * Apc allies once they come near, and destroys itself on contact or after ten seconds of active
 * time. LateUpdate measures distances, decides whether the unit is engaged, runs the hit, debuff
 * and lock timers and handles death. FixedUpdate reads those flags to steer and move, while the
 * trigger callbacks apply damage, debuffs and healing. Shared static state in Game records which
 * NPC is nearest the player or lock-targeted, keyed by the "Npc_" name built in Start.
 */
using UnityEngine;

public class Npc_Boss_Amoeba_Little : MonoBehaviour
{
    /// <summary>
    /// Starts at 1 so the first pass through the far-mode branch recomputes distances at once
    /// instead of waiting a second.
    /// </summary>
    float timer = 1;
    bool SeeOut = true;
    Vector3 Start_v3;
    Vector3 Start_Rotv3;
    float RotV3_z_temp;
    float toStart_V3;
    float toStart_V3_max;

    /// <summary>
    /// True while the unit chases a target, false while it heads home; it can only change when
    /// Seeing_on is false.
    /// </summary>
    bool Seeing;
    float Seeing_timer;
    /// <summary>
    /// Acts as a three-second lock after Seeing changes, so the unit cannot flip between chasing
    /// and returning every frame.
    /// </summary>
    bool Seeing_on;

    /// <summary>
    /// Engage radius: the player must be within this distance before the unit starts chasing.
    /// </summary>
    int See_Num;

    public GameObject Hit_obj;
    bool BeHitting;
    float BeHitting_timer;

    float toPlayer_V3;
    float Npc_rot_z;
    float Rot_temp;

    float Speed;

    float Hit_cd;

    public Animator Npc_an;

    string Name;

    int Hp;
    int Hp_max;

    int Def_all_value;
    int Def_all_temp;
    /// <summary>
    /// Fraction of incoming damage removed, derived in LateUpdate from Def_all_temp and the global
    /// Game.Game_Def.
    /// </summary>
    float Def_all;

    int Behit_crit, Behit_atk;
    /// <summary>
    /// Set by any hit and cleared after 5 seconds; while set, the unit keeps updating every frame
    /// and engages even if the player is beyond See_Num.
    /// </summary>
    bool BeHit_InOut;
    float BeHit_InOut_timer;

    bool Debuff_def_on;
    float Debuff_def_timer;

    bool Debuff_dizzy_on;
    float Debuff_dizzy_timer;

    public GameObject Dead_obj;
    public GameObject DeBuff_obj;
    int    Debuff_temp;
    /// <summary>
    /// Makes sure Game.ReTurnNpcV3 runs once per trip home rather than every physics step; cleared
    /// whenever the unit chases again.
    /// </summary>
    bool Out_on;
    bool Dead;
    /// <summary>
    /// Accumulates only while FixedUpdate's guard lets the unit act; at 10 seconds Hp is forced to
    /// 0, which LateUpdate turns into death.
    /// </summary>
    float Dead_timer;

    int MyTag_npc_ID;

    /// <summary>
    /// 0 means chase the player, 1 to 3 mean chase the matching Apc ally.
    /// </summary>
    int Tag_Apc_ID;
    Vector3 Tag_V3;

    float Tag_Apc_ID_ReTurn_Timer;

    void Start()
    {
        Name = "嗜血变形虫-分裂体";

        Hp_max = 5500;

        Hp = Hp_max;

        Def_all_value = 100;

        // Def_all_temp is still 0 here, so Def_all starts at 0 until LateUpdate assigns
        // Def_all_temp from Def_all_value and recomputes it.
        Def_all = (float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp);

        // Random.Range with ints gives 600 to 1299, so Speed lies between 1.5 and about 3.25 units
        // per second.
        Speed = (float)Random.Range(600, 1300) / 1000 * 2.5f;

        // Only values 0, 1 and 2 retag DeBuff_obj, a 3 in 10 chance; otherwise it keeps whatever
        // tag it already had.
        Debuff_temp = Random.Range(0, 10);
        switch (Debuff_temp)
        {
            case 0:
                DeBuff_obj.tag = "Npc_debuff_move";
                break;

            case 1:
                DeBuff_obj.tag = "Npc_debuff_auto";
                break;

            case 2:
                DeBuff_obj.tag = "Npc_debuff_def";
                break;
        }

        See_Num = 50;

        Start_v3 = transform.position;

        // Random.Range(-100, 100) gives -100 to 99, so the stored z component falls between -1 and
        // 0.99 and is written straight into the quaternion.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100);

        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);

        SeeOut = true;

        Seeing = false;
        Seeing_on = false;

        BeHit_InOut = false;

        Out_on = false;

        Dead = false;

        // Bumps the global counter so each unit gets its own name, which is the key used by
        // Near_NpcName, ReTurnNpcV3 and TagLock_NpcName.
        Game.Tag_npc_ID = Game.Tag_npc_ID + 1;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;

        // Random offset so the first target reshuffle in FixedUpdate happens after 11 to 20
        // seconds rather than at the same time for every unit.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }

    void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);
    }

    private void LateUpdate()
    {

        if (!UI_fire.UI_open)
        {
            if (!Dead)
            {

                // Far mode: while the player is beyond Game.SeeOut and the unit has not been hit,
                // distances are recomputed only once a second.
                if (toPlayer_V3 > (float)Game.SeeOut && BeHit_InOut == false)
                {
                    SeeOut = true;
                    timer = timer + Time.deltaTime;
                    if (timer >= 1)
                    {
                        timer = 0;
                        toStart_V3_max = Game.Boss_toStartMax;
                        toPlayer_V3 = Mathf.Sqrt(((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x)) + ((Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y)));
                        toStart_V3 = Mathf.Sqrt(((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x)) + ((Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y)));
                    }
                }

                // Near mode: distances are recomputed every frame and the engage, leash and
                // nearest-NPC logic runs.
                if (toPlayer_V3 <= (float)Game.SeeOut || BeHit_InOut == true)
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Boss_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt(((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x)) + ((Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y)));
                    toStart_V3 = Mathf.Sqrt(((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x)) + ((Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y)));

                    // Claims the global nearest-NPC slot when this unit is at least as close as
                    // the recorded one, or refreshes it when it already owns the slot.
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == this.gameObject.name)
                    {
                        Game.Near_NpcName = this.gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }

                    // Releases the nearest-NPC slot if this unit owned it and is now farther than
                    // the recorded distance.
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == this.gameObject.name)
                    {
                        Game.ReTurnNpcV3(this.gameObject.name);
                    }

                    // Engages when the player is within See_Num, or when the unit was recently
                    // hit, provided it is still inside the leash distance from its spawn point and
                    // not locked.
                    if (((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max) && Seeing_on == false) || (BeHit_InOut == true && toStart_V3 < toStart_V3_max && (Seeing_on == false)))
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // Drops the chase when the target is out of range, past the leash, or the
                    // player is dead, but never while locked or within five seconds of a hit.
                    if (((toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max) || Game.Dead) || (BeHit_InOut == true && toStart_V3 > toStart_V3_max))
                    {
                        if (Seeing_on == false && BeHit_InOut == false)
                        {
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }

                    if (BeHit_InOut == true)
                    {
                        BeHit_InOut_timer = BeHit_InOut_timer + Time.deltaTime;
                        if (BeHit_InOut_timer >= 5f)
                        {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }


                    // In town the unit is pinned to its spawn position and rotation every frame.
                    if (Game.InTown == true)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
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

                // Keeps Hp within 0 to Hp_max after damage or the heal buff, so a heal cannot
                // exceed the maximum.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);

                // Example: with Def_all_temp 100 and Game.Game_Def at 100, Def_all is 100 / 200 =
                // 0.5, halving normal damage.
                Def_all = (float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp);

                // The 0.2-second hit flag stops movement and blocks the contact explosion in
                // OnTriggerStay2D.
                if (BeHitting == true)
                {
                    BeHitting_timer = BeHitting_timer + Time.deltaTime;

                    if (BeHitting_timer >= 0.2)
                    {
                        BeHitting_timer = 0;
                        BeHitting = false;
                    }
                }


                //debuff
                if (Debuff_def_on == true)
                {
                    // Armor break halves defense for 5 seconds; integer division turns 100 into
                    // 50, so Def_all drops accordingly.
                    Def_all_temp = Def_all_value / 2;
                    Debuff_def_timer = Debuff_def_timer + Time.deltaTime;
                    if (Debuff_def_timer >= 5f)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (Debuff_def_on == false)
                {
                    Def_all_temp = Def_all_value;
                }

                // While dizzy the unit plays Wait, and FixedUpdate and the contact check both skip
                // it until 5 seconds pass.
                if (Debuff_dizzy_on == true)
                {
                    Npc_an.Play("Wait");
                    Debuff_dizzy_timer = Debuff_dizzy_timer + Time.deltaTime;
                    if (Debuff_dizzy_timer >= 5)
                    {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                    }
                }

            }
            //死亡
            if (Hp <= 0 && Dead == false)
            {
                Game.ReTurnNpcV3(this.gameObject.name);

                this.gameObject.tag = "Scene_bian";
                NpcView();
                Dead = true;
                Instantiate(Dead_obj, transform.position, transform.rotation);
                Destroy(this.gameObject);
            }

        }

    }


    void FixedUpdate()
    {
        if (!UI_fire.UI_open && !Dead && UI_NpcSay.NpcSay_on == false && SeeOut == false && Debuff_dizzy_on == false)
        {

            //boss蠕动
            Rot_temp = Rot_temp + Time.deltaTime * 4;

            // Beyond 30 units without a chase, the unit snaps back to its spawn pose instead of
            // walking.
            if (Seeing == false && toPlayer_V3 > 30)
            {
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                if (Out_on == false)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(this.gameObject.name);
                }

            }

            // Within 30 units, or once the player has died, the unit walks home and plays Wait
            // once inside a 0.1-unit box around the spawn point.
            if (Seeing == false && toPlayer_V3 <= 30 || Game.Dead)
            {
                if (Out_on == false)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(this.gameObject.name);
                }

                if (transform.position.x <= Start_v3.x + 0.1f && transform.position.y <= Start_v3.y + 0.1f && transform.position.x >= Start_v3.x - 0.1f && transform.position.y >= Start_v3.y - 0.1f)
                {
                    Npc_an.Play("Wait");
                }

                if (transform.position.x > Start_v3.x + 0.1f || transform.position.y > Start_v3.y + 0.1f || transform.position.x < Start_v3.x - 0.1f || transform.position.y < Start_v3.y - 0.1f)
                {

                    // 57.29578 converts radians to degrees. The ±90 turns the line angle into a z
                    // rotation whose local up faces the target. Example: at (0,0) with home at
                    // (1,0), dx is -1, Atan gives 0, and -90 points up along +x.
                    Npc_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
                    if (transform.position.x - Start_v3.x < 0)
                    {
                        Npc_rot_z = Npc_rot_z - 90;

                    }
                    if (transform.position.x - Start_v3.x >= 0)
                    {
                        Npc_rot_z = Npc_rot_z + 90;
                    }
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, (30 + Rot_temp) * Time.deltaTime));

                    if (BeHitting == false)
                    {
                        Npc_an.Play("Run");
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    }
                }
            }



            // The chosen ally falls through 1 to 2 to 3 to 0 whenever its slot equals
            // Game.Null_V3, so an absent ally ends in chasing the player.
            if (Seeing == true && Game.Dead == false)
            {
                Out_on = false;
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

                Tag_Apc_ID_ReTurn_Timer = Tag_Apc_ID_ReTurn_Timer + Time.deltaTime;
                // Every 20 seconds a new target index from 0 to 3 is drawn, and the timer restarts
                // at a random 0 to 9 so reshuffles stay staggered.
                if (Tag_Apc_ID_ReTurn_Timer >= 20)
                {
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0, 4);
                }

                Npc_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Npc_rot_z = Npc_rot_z - 90;

                }
                if (transform.position.x - Tag_V3.x >= 0)
                {
                    Npc_rot_z = Npc_rot_z + 90;
                }
                transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, (30 + Rot_temp) * Time.deltaTime));

                if (BeHitting == false)
                {
                    Npc_an.Play("Run");
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);
                }
            }

            // Dead_timer counts even while the unit idles at home, since it only depends on the
            // outer guard.
            Dead_timer = Dead_timer + Time.deltaTime;
            if (Dead_timer >= 10)
            {
                Dead_timer = 0;
                Hp = 0;
            }
        }

    }



    private void OnTriggerEnter2D(Collider2D other)
    {
        if (Dead == false)
        {
            //被攻击
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;

                // Roll from 0 to 100 inclusive; values at or below Game.Crit take the 1.5 times
                // branch. Both branches clamp damage to at least 1.
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)((float)Game.Player_Atk * (1 - Def_all) + (float)Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)((float)Game.Player_Atk * 1.5 * (1 - Def_all) + (float)Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }

                BeHitting = true;

                NpcView();
            }

            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;

                // Ally hits ignore Game.Crit and Player_AtkDef and only scale Game.Apc_Atk by the
                // defense factor.
                Behit_atk = Mathf.Clamp((int)((float)Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);

                BeHitting = true;

                NpcView();
            }
            //暴击
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                // Bonus strike on main-gun hits: 1 in 20, or 1 in 10 while lock UI is on, dealing
                // half of Player_Atk with no defense reduction, on top of the normal hit.
                int randint = 100;
                if (Player.Lock_Tag_UI_on == false)
                {
                    randint = Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on == true)
                {
                    randint = Random.Range(0, 10);
                }

                if (randint == 0)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }

                NpcView();
            }

            //debuff
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                Debuff_def_on = true;
                Debuff_def_timer = 0;
                NpcView();
            }

            if (other.CompareTag("Player_debuff_dizzy"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position, 0);
                Debuff_dizzy_on = true;
                Debuff_dizzy_timer = 0;
                NpcView();
            }

            if (other.CompareTag("Npc_buff_hpup"))
            {
                Hp = Hp + Game.Npc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);
                // Setting BeHitting here also pauses movement for 0.2 seconds after a heal.
                BeHitting = true;
                NpcView();
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (Dead == false)
        {

            // Touching the player or an ally spawns Hit_obj and zeroes Hp, so the unit dies on
            // contact unless it was just hit, is dizzy or the player is dead.
            if (other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                if (BeHitting == false && Game.Dead == false && Debuff_dizzy_on == false)
                {
                    Instantiate(Hit_obj, transform.position, transform.rotation);
                    BeHitting = true;
                    Hp = 0;
                }
            }
        }
    }

    private void OnMouseDown()
    {
        // With lock targeting active, clicking this unit records its generated name as the locked
        // target.
        if (UI_fire.UI_open == false && Player.Lock_Tag_UI_on == true && Dead == false)
        {
            Game.TagLock_NpcName = this.gameObject.name;
        }
    }
}
