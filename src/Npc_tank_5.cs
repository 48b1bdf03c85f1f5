/*
 * Enemy tank AI with three stages. LateUpdate measures distances to the player, the current target
 * and the start point. It also decides whether the tank is chasing, runs the hit, debuff and
 * back-off timers, and on death hands out rewards and loot once. FixedUpdate reads those flags to
 * either drive the tank home or chase and shoot a target, which is the player or one of three Apc
 * positions. The trigger callbacks apply damage, debuffs and heals, and start the back-off after a
 * collision. Distances and flags are shared fields, so FixedUpdate always acts on values from the
 * latest LateUpdate.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Npc_tank_5 : MonoBehaviour
{
    float timer = 1f;
    Vector3 Start_v3, Start_Rotv3;
    float RotV3_z_temp;
    float toStart_V3, toStart_V3_max;
    bool Seeing;
    /// <summary>
    /// True while the player is beyond Game.SeeOut and the tank has not been hit; FixedUpdate does
    /// nothing while it is set.
    /// </summary>
    bool SeeOut = true;
    float Seeing_timer;
    /// <summary>
    /// Lock that holds Seeing unchanged for 3 seconds after each change, so chasing does not
    /// flicker at the range edges.
    /// </summary>
    bool Seeing_on;   
    int See_Num;
    float toPlayer_V3, toTag_V3;
    float Tank_rot_z, Tank_rot_z_temp;
    float Speed;
    /// <summary>
    /// Speed_RD makes the tank reverse at -0.6 for one second with a steering offset. Rot_temp is 0
    /// or 1 and picks the side of that offset.
    /// </summary>
    bool Speed_RD; int Rot_temp;
    bool Rot_temp_on;
    bool RD_on;
    float RD_on_timer, RD_on_timer2, RD_timer;
    public GameObject Effect_track;
    float Track_timer;
    public Animator fire1_an;
    public GameObject Hitdian;
    public GameObject Bullet;
    float Hit_cd;

    string Name;
    int Hp, Hp_max;
    int Def_all_value, Def_all_temp;
    float Def_all;
    public Animator Behit_di;
    int Behit_crit;
    int Behit_atk;
    bool BeHit_InOut;
    float BeHit_InOut_timer;
    bool Debuff_move_on;
    float Debuff_move_timer;
    bool Debuff_def_on;
    float Debuff_def_timer;
    public GameObject Effect_dead;
    public GameObject Tank_di;
    public GameObject Tank_dead_di;
    bool Out_on;
    bool Dead;
    float Dead_timer;

    int Exp;
    int Gold;

    int MyTag_npc_ID;
    int Tag_Apc_ID;
    Vector3 Tag_V3;
    float Tag_Apc_ID_ReTurn_Timer;

    void Start()
    {
        Name = "追猎者";
        Hp_max = 8000;
        Hp = Hp_max;
        Def_all_value = 250;
        // Def_all is the share of incoming player or Apc attack that is removed. For example, with
        // defense 250 and Game.Game_Def 750 it is 250/1000 = 0.25.
        Def_all = (float)(Def_all_temp) / (float)(Game.Game_Def + Def_all_temp);

        Exp = 1000;
        Gold = 200;

        See_Num = 30;
        // Random.Range(-100, 100) on ints gives -100..99, so the z value below lies in -1..0.99.
        // It is written straight into the quaternion's z component, not into an Euler angle.
        Start_v3 = this.transform.position;  RotV3_z_temp = Random.Range(-100, 100);        
        Start_Rotv3 = new Vector3(this.transform.rotation.x, this.transform.rotation.y, RotV3_z_temp / 100f);
        this.transform.rotation = new Quaternion(this.transform.rotation.x, this.transform.rotation.y, Start_Rotv3.z, this.transform.rotation.w);     
        // Integer Random.Range excludes the maximum, so this is 1 or 2 seconds, and Rot_temp below
        // is 0 or 1.
        RD_on_timer2 = Random.Range(1, 3);
        Rot_temp = Random.Range(0, 2);

        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Speed_RD = false;
        Rot_temp_on = false;
        RD_on = false;
        BeHit_InOut = false;
        Out_on = false;
        Dead = false;

        // The shared counter gives each tank a distinct name "Npc_N". Game.Near_NpcName and
        // Game.TagLock_NpcName compare against that name.
        Game.Tag_npc_ID += 1;
        MyTag_npc_ID = Game.Tag_npc_ID;
        this.gameObject.name = "Npc_" + MyTag_npc_ID;

        // A random start of 0..9 seconds makes tanks change targets at different times.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }

    void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, Debuff_move_on, false, false);
    }

    void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            if (!Dead)
            {
                // While far away and not recently hit, distances are refreshed only once per
                // second. Near the player or after a hit they are refreshed every frame in the
                // block below.
                if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false)
                {
                    SeeOut = true;
                    if ((timer += Time.deltaTime) >= 1f)
                    {
                        timer = 0f;                        
                        toStart_V3_max = Game.Npc_toStartMax + 20;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - this.transform.position.x) * (Start_v3.x - this.transform.position.x) + (Start_v3.y - this.transform.position.y) * (Start_v3.y - this.transform.position.y));
                    }
                }

                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true)
                {
                    SeeOut = false;                   
                    toStart_V3_max = Game.Npc_toStartMax + 20;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - this.transform.position.x) * (Tag_V3.x - this.transform.position.x) + (Tag_V3.y - this.transform.position.y) * (Tag_V3.y - this.transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - this.transform.position.x) * (Start_v3.x - this.transform.position.x) + (Start_v3.y - this.transform.position.y) * (Start_v3.y - this.transform.position.y)); ;

                    // The tank claims the Game.Near_* slot when it is at least as close as the
                    // current nearest NPC, and it keeps updating the slot while it holds it.
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == this.gameObject.name)
                    {
                        Game.Near_NpcName = this.gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = this.transform.position;
                    }

                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == this.gameObject.name)
                    {
                        Game.ReTurnNpcV3(this.gameObject.name);
                    }

                    // RD_on is set by touching scenery, an NPC, the player or an Apc. Only staying
                    // in contact for the full 1 or 2 seconds starts the back-off.
                    if (RD_on == true)
                    {
                        if ((RD_on_timer += Time.deltaTime) >= RD_on_timer2)
                        {
                            RD_on_timer = 0; Speed_RD = true; RD_on = false;
                            RD_on_timer2 = Random.Range(1, 3);
                        }
                    }

                    if (Speed_RD == false) { Speed = 0.8f; }
                    if (Speed_RD == true)
                    {
                        Speed = -0.6f;

                        if ((RD_timer += Time.deltaTime) >= 1f)
                        {
                            RD_timer = 0; Speed_RD = false;
                        }
                    }

                    // Chasing begins when the player is within See_Num (30) or the tank was just
                    // hit, but only while the tank is inside its leash distance from the start
                    // point, Game.Npc_toStartMax + 20.
                    if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false) ||
                        (BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false)) { Seeing = true; Seeing_on = true; }

                    // Chasing stops when the player leaves range, the leash is exceeded or the
                    // player is dead. A recent hit or an active lock postpones this.
                    if ((toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead == true))
                    { if (Seeing_on == false && BeHit_InOut == false) { Seeing = false; Seeing_on = true; } }

                    if (BeHit_InOut == true)
                    {
                        // The 5 seconds count from when the hit state began. A further hit while
                        // it is active does not restart the count.
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5f)
                        {
                            BeHit_InOut_timer = 0; BeHit_InOut = false;
                        }
                    }

                    if (Game.InTown == true)
                    {
                        this.transform.position = Start_v3;
                        this.transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, this.transform.rotation.w);
                    }

                    if (Seeing_on == true)
                    {
                        if ((Seeing_timer += Time.deltaTime) >= 3f) { Seeing_on = false; Seeing_timer = 0; }
                    }

                    Tank_di.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                    Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
                }

                // Heals can push Hp past the maximum, and damage can push it below 0, so it is
                // brought back into range here.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);

                Def_all = (float)(Def_all_temp) / (float)(Game.Game_Def + Def_all_temp);

                if (Debuff_def_on == true)
                {
                    // Armor break halves defense, for example 250 to 125. Def_all above picks up
                    // the new value on the next frame.
                    Def_all_temp = Def_all_value / 2;

                    if ((Debuff_def_timer += Time.deltaTime) >= 5f)
                    {
                        Debuff_def_timer = 0; Debuff_def_on = false;
                    }
                }

                if (Debuff_def_on == false)
                {
                    Def_all_temp = Def_all_value;
                }

                if (Debuff_move_on == true)
                {
                    if ((Debuff_move_timer += Time.deltaTime) >= 5f)
                    {
                        Debuff_move_timer = 0; Debuff_move_on = false;
                    }
                }
            }

            // Dead is set at the end of this block, so rewards, loot and the death effect happen
            // only once.
            if (Hp <= 0 && Dead == false)
            {
                Tank_di.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
                Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);

                Game.ReTurnNpcV3(this.gameObject.name);
                Instantiate(Effect_dead, this.transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;

                Game.SaveNpcDead("tank_5",false);
                Game.GetCold(Gold);
                Game.ExpUp(Exp);
                // After the retag, other code sees the wreck as scenery rather than an enemy.
                this.gameObject.tag = "Scene";
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, this.transform.position, 1);

                // Cases 0 to 2 each have a 1 in 40 chance. The other 37 in 40 go to a second roll
                // where each of three items has a 1 in 10 chance. Overall 259 of 400 deaths drop
                // nothing.
                switch (Random.Range(0, 40))
                {
                    default:switch (Random.Range(0, 10))
                        {
                            case 0: Game_Items.Get_Items("Items_OldElectron", 1, false); break;
                            case 1: Game_Items.Get_Items("Items_Pebble", 1, false); break;
                            case 2: Game_Items.Get_Items("Items_Armoredbag1", 1, false); break;
                        } break;
                    case 0:Game_Items.Get_Items("Items_Screw", 1, false);break;
                    case 1: Game_Items.Get_Items("Items_Scrap", 1, false); break;
                    case 2: Game_Items.Get_Items("Items_Gasoline", 1, false); break;
                }

                NpcView();

                Dead = true;
                Destroy(this.gameObject, Game.Npc_DestroyTimer);
            }
        }
    }

    void FixedUpdate()
    {
        // Movement pauses while any UI or NPC dialogue is open.
        if (!UI_fire.UI_open && Dead == false && UI_NpcSay.NpcSay_on == false)
        {
            if (SeeOut == false)
            {
                // When the tank lost the player beyond 30 units, it snaps back to its start pose
                // instead of driving there.
                if (Seeing == false && toPlayer_V3 > 30f)
                {
                    this.transform.position = Start_v3;
                    this.transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, this.transform.rotation.w);

                    if (Out_on == false)
                    {
                        Out_on = true;
                        // Out_on makes the nearest-NPC release happen once per disengagement.
                        // Chasing clears it again.
                        Game.ReTurnNpcV3(this.gameObject.name);
                    }
                }

                // The && binds tighter than ||, so a dead player alone is enough to send the tank
                // home.
                if (Seeing == false && toPlayer_V3 <= 30f || Game.Dead == true)
                {
                    if (Out_on == false)
                    {
                        Out_on = true;
                        Game.ReTurnNpcV3(this.gameObject.name);
                    }

                    // The tank keeps driving until it is within 0.1 of the start point on both
                    // axes.
                    if (this.transform.position.x > Start_v3.x + 0.1 || this.transform.position.y > Start_v3.y + 0.1 || this.transform.position.x < Start_v3.x - 0.1 || this.transform.position.y < Start_v3.y - 0.1)
                    {
                        // 57.29578 converts radians to degrees. Adding or subtracting 90 turns the
                        // direction into a heading for the sprite's up axis. For example, at
                        // (10,0) with start (0,0), atan(0) = 0 and dx >= 0 gives 90, so up points
                        // along -x, toward the start.
                        Tank_rot_z_temp = 57.29578f * Mathf.Atan((this.transform.position.y - Start_v3.y) / (this.transform.position.x - Start_v3.x));
                        if (this.transform.position.x - Start_v3.x < 0f) { Tank_rot_z_temp = Tank_rot_z_temp - 90f; } else { Tank_rot_z_temp = Tank_rot_z_temp + 90f; }

                        if (Speed_RD == false) { Tank_rot_z = Tank_rot_z_temp; }
                        if (Speed_RD == true)
                        {
                            switch (Rot_temp)
                            {
                                case 0: Tank_rot_z = Tank_rot_z_temp + 30f; break;
                                case 1: Tank_rot_z = Tank_rot_z_temp - 30f; break;
                            }
                        }

                        if (Debuff_move_on == false)
                        {
                            // The tank turns at most 60 degrees per second toward the heading
                            // while returning, against 150 while chasing. An engine-damage debuff
                            // stops both turning and moving.
                            this.transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(this.transform.localEulerAngles.z, Tank_rot_z, 60f * Time.deltaTime));
                            this.transform.Translate(Vector3.up * Time.deltaTime * Speed);
                            if ((Track_timer += Time.deltaTime) >= 0.3) { Track_timer = 0; Instantiate(Effect_track, this.transform.position, this.transform.rotation); }
                        }
                    }
                }

                if (Seeing == true && Game.Dead == false)
                {                 
                    Out_on = false;

                    // Target ids 1 to 3 follow Apc positions. If that position equals
                    // Game.Null_V3, the id moves on by one per physics step until it reaches 0,
                    // which follows the player.
                    switch(Tag_Apc_ID)
                    {
                        case 1: if (Game.Apc1_V3 != Game.Null_V3) { Tag_V3 = Game.Apc1_V3; } if (Game.Apc1_V3 == Game.Null_V3) { Tag_Apc_ID = 2; } break;
                        case 2: if (Game.Apc2_V3 != Game.Null_V3) { Tag_V3 = Game.Apc2_V3; } if (Game.Apc2_V3 == Game.Null_V3) { Tag_Apc_ID = 3; } break;
                        case 3: if (Game.Apc3_V3 != Game.Null_V3) { Tag_V3 = Game.Apc3_V3; } if (Game.Apc3_V3 == Game.Null_V3) { Tag_Apc_ID = 0; } break;
                               default: Tag_V3 = Game.Player_V3; break;
                    }

                    if((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20f)
                    {
                        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                        // Integer Random.Range(0, 4) picks 0..3, which is the player or one of the
                        // three Apcs.
                        Tag_Apc_ID = Random.Range(0, 4);
                    }

                    Tank_rot_z_temp = 57.29578f * Mathf.Atan((this.transform.position.y - Tag_V3.y) / (this.transform.position.x - Tag_V3.x));
                    if (this.transform.position.x - Tag_V3.x < 0f) { Tank_rot_z_temp = Tank_rot_z_temp - 90f; } else { Tank_rot_z_temp = Tank_rot_z_temp + 90f; }

                    if (Speed_RD == false)
                    {
                        if (toTag_V3 > (See_Num / 2)) { Tank_rot_z = Tank_rot_z_temp; }
                        // Within See_Num / 2 (integer 15) of the target the tank starts a
                        // one-second reverse, so it backs away instead of ramming. toTag_V3 comes
                        // from the last LateUpdate.
                        if (toTag_V3 <= (See_Num / 2)) { Tank_rot_z = Tank_rot_z_temp; Speed_RD = true; }
                    }

                    if (Speed_RD == true)
                    {
                        switch (Rot_temp)
                        {
                            case 0: Tank_rot_z = Tank_rot_z_temp + 10f; break;
                            case 1: Tank_rot_z = Tank_rot_z_temp - 10f; break;
                        }
                    }

                    if (Debuff_move_on == false)
                    {
                        this.transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(this.transform.localEulerAngles.z, Tank_rot_z, 150f * Time.deltaTime));
                        this.transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        if ((Track_timer += Time.deltaTime) >= 0.3) { Track_timer = 0; Instantiate(Effect_track, this.transform.position, this.transform.rotation); }
                    }

                    // Hit_cd is always increased first and keeps growing past 7. The tank then
                    // fires on the first step its facing is within 10 degrees of the target.
                    if ((Hit_cd += Time.deltaTime) >= 7f && Vector3.Angle(Tag_V3 - this.transform.position, this.transform.up) <= 10f) 
                    { Instantiate(Bullet, Hitdian.transform.position, Hitdian.transform.rotation); fire1_an.Play("fire"); Hit_cd = 0f; }
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(Dead == false)
        {
            if (other.CompareTag("Scene")
             || other.CompareTag("Npc")
             || other.CompareTag("Player")
             || other.CompareTag("Apc"))
            {
                RD_on = true;
            }

            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;

                // Random.Range(0, 101) gives 0..100, so a crit happens on Game.Crit + 1 of 101
                // values; for example 11 values when Crit is 10.
                Behit_crit = Random.Range(0, 101);

                if (Behit_crit > Game.Crit)
                {
                    // Damage is at least 1. For example, with attack 1000, Def_all 0.25 and
                    // Player_AtkDef 50 this is 750 + 50 = 800. The crit branch below scales both
                    // parts by 1.5, which gives 1200.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);
                }

                if (Behit_crit <= Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, this.transform.position, 0);
                }

                Behit_di.Play("Behit_di"); NpcView();
            }         

            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;

                // Apc shots ignore crits and the flat bonus, and are only reduced by defense.
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp -= Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);              

                Behit_di.Play("Behit_di"); NpcView();
            }

            // This tag also went through the damage block above. Here it gets an extra hit of half
            // Player_Atk that ignores defense, with a 1 in 20 chance, or 1 in 10 while
            // Player.Lock_Tag_UI_on is set.
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                int crit = 100; if (Player.Lock_Tag_UI_on == false) { crit = Random.Range(0, 20); }
                if (Player.Lock_Tag_UI_on == true) { crit = Random.Range(0, 10); }

                if (crit == 0)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, this.transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }

                NpcView();
            }       

            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", this.transform.position, 0);
                // Resetting the timer means reapplying the debuff restarts the full 5 seconds.
                Debuff_def_on = true; Debuff_def_timer = 0;
                NpcView();
            }

            if (other.CompareTag("Player_debuff_move"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", this.transform.position, 0);
                Debuff_move_on = true; Debuff_move_timer = 0;
                NpcView();
            }

            if (other.CompareTag("Npc_buff_spup"))
            {
                // The heal is not capped here. LateUpdate clamps Hp to Hp_max.
                Hp += Game.Npc_buff_spup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, this.transform.position, 0);
                Behit_di.Play("Behit_di"); NpcView();
            }

            // Rot_temp_on is set before the second check, so only one of these lines runs and the
            // back-off side flips once per contact until OnTriggerExit2D clears it.
            if(Rot_temp_on == false && Rot_temp == 0) { Rot_temp_on = true; Rot_temp = 1; }
            if (Rot_temp_on == false && Rot_temp == 1) { Rot_temp_on = true; Rot_temp = 0; }
        }    
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Scene")
            || other.CompareTag("Npc")
            || other.CompareTag("Player")
            || other.CompareTag("Apc"))
        {
            // Leaving the contact cancels a pending back-off and its countdown, and allows the
            // next contact to flip the side again.
            RD_on = false; RD_on_timer = 0;
            Rot_temp_on = false;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (Dead == false)
        {
            
        }
    }

    void OnMouseDown()
    {
        if (!UI_fire.UI_open && Player.Lock_Tag_UI_on == true && Dead == false)
        {
            // Marks this tank as the locked target by its unique name.
            Game.TagLock_NpcName = this.gameObject.name;          
        }
    }
}
