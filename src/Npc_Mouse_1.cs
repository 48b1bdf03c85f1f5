/*
 * A 2D enemy behaviour that wanders near its spawn point until it is attacked, then chases a
 * target or returns home. LateUpdate refreshes the distances to the player and to the spawn point,
 * runs the aggro, debuff and hit timers, and pays out rewards on death. FixedUpdate uses those
 * distances and flags to choose between wandering, returning and chasing. The trigger callbacks
 * apply damage and debuffs and set the aggro flag. State is shared through static fields on Game,
 * UI_fire and Player, and all of it pauses while UI_fire.UI_open is set.
 */
using UnityEngine;

public class Npc_Mouse_1 : MonoBehaviour {

    /// <summary>
    /// Aggro flag: set by any damaging or debuff trigger and never cleared in this class; it
    /// switches movement from wandering to aggro mode and the tag to "Npc".
    /// </summary>
    bool       on;
    /// <summary>
    /// Starts at 10 in Start, so the first physics step picks a wander target immediately.
    /// </summary>
    float      timer_run;
    /// <summary>
    /// Wander destination, offset from Start_v3 by -5 to 4 units on x and y (the int Random.Range
    /// excludes its max).
    /// </summary>
    Vector3    run_on_tag;

    /// <summary>
    /// Throttles the far-branch distance refresh to once per second; it starts at 1 so the first
    /// frame computes.
    /// </summary>
    float      timer = 1;

    Vector3    Start_v3;
    
    Vector3    Start_Rotv3;
    float      RotV3_z_temp;

    float      toStart_V3;
    float      toStart_V3_max;

    /// <summary>
    /// True while the player is far; FixedUpdate skips all movement while it is set.
    /// </summary>
    bool       SeeOut = true;

    /// <summary>
    /// Seeing means chasing; Seeing_on is a 3-second lock that freezes the chase decision; See_Num
    /// is the aggro radius.
    /// </summary>
    bool       Seeing;
    float      Seeing_timer;
    bool       Seeing_on;
    int        See_Num;

    /// <summary>
    /// Set when an attack object is spawned and cleared after 0.2 s; it blocks a new attack and
    /// stops movement meanwhile.
    /// </summary>
    bool       Firing;
    float      Firing_timer;
    public GameObject Hit_obj;

    public GameObject Hitdian;

    bool       BeHitting;
    float      BeHitting_timer;

    /// <summary>
    /// Starts at 0, so the first LateUpdate takes the near branch and computes real distances.
    /// </summary>
    float      toPlayer_V3;
    float      Npc_rot_z;
    float      Speed;
    float      Hit_cd;

    public Animator Npc_an;
    
    string     Name;
    int        Hp;
    int        Hp_max;
    int        Def_all_value;
    /// <summary>
    /// Def_all_temp is the current defence (halved under the defence debuff); Def_all is the
    /// reduction ratio derived from it.
    /// </summary>
    int        Def_all_temp;
    float      Def_all;

    int        Behit_crit;
    int        Behit_atk;

    /// <summary>
    /// True for 5 s after any damage; it forces the near branch and lets the chase start from
    /// outside See_Num.
    /// </summary>
    bool       BeHit_InOut;
    float      BeHit_InOut_timer;

    bool       Debuff_def_on;
    float      Debuff_def_timer;

    bool       Debuff_dizzy_on;
    float      Debuff_dizzy_timer;

    public GameObject Effect_dead;

    /// <summary>
    /// Makes the ReTurnNpcV3 call happen only once per disengagement; it resets when chasing
    /// resumes.
    /// </summary>
    bool       Out_on;

    bool       Dead;
    float      Dead_timer;
    
    int        Exp;
    int        Gold;

    int        MyTag_npc_ID;

    /// <summary>
    /// Chase target: 1 to 3 select ally position slots, any other value the player.
    /// </summary>
    int        Tag_Apc_ID;
    Vector3    Tag_V3;
    float      Tag_Apc_ID_ReTurn_Timer;

    void Start () {

        Name          = "老鼠"; 
        
        Hp_max        = 300;
        Hp            = Hp_max;

        Def_all_value = 100;

        // Def_all_temp is still 0 here, so this gives 0 until the near branch of LateUpdate
        // recomputes it.
        Def_all       = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);

        // 800 to 1999 divided by 1000 gives a speed of 0.8 to 1.999 units per second.
        Speed         = Random.Range(800, 2000) / 1000f * 1f;



        Exp           =   6;
        Gold          =   1;


        See_Num       =  13;


        Start_v3      = transform.position;


        // -100 to 99, divided by 100 below and written directly as the quaternion's z component,
        // not as an angle.
        RotV3_z_temp  = Random.Range(-100, 100);
        
        Start_Rotv3   = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100f);

        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        
        
        SeeOut        = true;

        Seeing        = false;
        Seeing_on     = false;

        Firing        = false;
        
        BeHit_InOut   = false;

        Out_on        = false;

        timer_run     = 10f;

        Dead          = false;



        // The static counter is incremented before it is read, and the resulting name "Npc_<id>"
        // is the key used by Game's nearest-enemy and lock-target fields.
        Game.Tag_npc_ID++;
        MyTag_npc_ID  = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;

        // Offsets the first target re-roll by 0 to 9 seconds, so enemies spawned together switch
        // targets at different times.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);

    }


    void NpcView () {
        // Pushes the name, HP and debuff flags to the shared status tip.
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);
    }



    void LateUpdate () {

        if (!UI_fire.UI_open) {

            // Only a live, aggroed enemy carries the "Npc" tag; a dead one is retagged in the
            // death block.
            if (on && !Dead)        { gameObject.tag = "Npc"; }

            if (!on && !Dead)       { gameObject.tag = "Untagged"; }


            if (!Dead) {

                // Far branch: at or beyond Game.SeeOut - 15 and not recently hit, distances are
                // refreshed once a second and movement is disabled. For example, with SeeOut 50
                // this applies from 35 units out.
                if (toPlayer_V3 > Game.SeeOut - 15 && !BeHit_InOut) {
                    
                    SeeOut         = true;
                    
                    if ((timer += Time.deltaTime) >= 1) {
                        timer = 0;
                        toStart_V3_max = Game.Npc_toStartMax;
                        // Planar Euclidean distance using only x and y.
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                        toStart_V3  = Mathf.Sqrt((Start_v3.x - transform.position.x)       * (Start_v3.x - transform.position.x)       + (Start_v3.y - transform.position.y)       * (Start_v3.y - transform.position.y));
                    }

                }
                

                // Near branch: distances are recomputed every frame and the aggro logic runs.
                if (toPlayer_V3 <= Game.SeeOut - 15 || BeHit_InOut) {
                    
                    SeeOut              = false;
                    
                    toStart_V3_max      = Game.Npc_toStartMax;
                    toPlayer_V3         = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    toStart_V3          = Mathf.Sqrt((Start_v3.x - transform.position.x)       * (Start_v3.x - transform.position.x)       + (Start_v3.y - transform.position.y)       * (Start_v3.y - transform.position.y));
                    
                    if (on) {
                        
                        // Claims the shared nearest-enemy slot when at least as close as the
                        // recorded nearest, or when already holding it, and refreshes the stored
                        // distance and position.
                        if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name) { Game.Near_NpcName = gameObject.name;    Game.Near_ToNpc = toPlayer_V3;    Game.Near_NpcV3 = transform.position;}
                        if (toPlayer_V3 >  Game.Near_ToNpc && Game.Near_NpcName == gameObject.name) { Game.ReTurnNpcV3(gameObject.name); }

                        
                        // Start chasing when within See_Num (13) or recently hit, provided the
                        // enemy is inside the leash and no lock is active; this also starts the
                        // 3-second lock.
                        if (toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on || BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on) 
                        { Seeing = true; Seeing_on = true; }
                        
                        // Stop chasing when out of range, past the leash or the player is dead,
                        // but only when unlocked and not recently hit; this too starts a lock.
                        if (toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead)
                        { if (!Seeing_on && !BeHit_InOut) { Seeing = false; Seeing_on = true; } }
                        
                        if (BeHit_InOut) { if ((BeHit_InOut_timer += Time.deltaTime) >= 5) { BeHit_InOut_timer = 0;  BeHit_InOut = false; } }

                        // In town the enemy is pinned to its spawn pose every frame.
                        if (Game.InTown) { transform.position = Start_v3;   transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w); }

                        if (Seeing_on) {
                            if ((Seeing_timer += Time.deltaTime) >= 3) { Seeing_on = false;  Seeing_timer = 0; }
                        }

                    }

                    // Clamping and the defence refresh run only in the near branch. Under the
                    // debuff, 100 becomes 50 and Def_all becomes 50/(Game.Game_Def+50).
                    Hp              = Mathf.Clamp(Hp, 0, Hp_max);
                    Def_all         = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);

                }

                // The hit-stun and attack timers below run in either branch as long as the enemy
                // is alive.
                if (BeHitting) { if ((BeHitting_timer += Time.deltaTime) >= 0.2) { BeHitting_timer = 0;  BeHitting = false; } }

                if (Firing)    { if ((Firing_timer += Time.deltaTime) >= 0.2) { Firing_timer = 0;  Firing = false; } }

                // Halves defence for 5 s; OnTriggerEnter2D zeroes the timer, so repeated debuff
                // hits extend it.
                if (Debuff_def_on)    { Def_all_temp = Def_all_value / 2;    if ((Debuff_def_timer += Time.deltaTime) >= 5) { Debuff_def_timer = 0;  Debuff_def_on = false; } }
                if (!Debuff_def_on)     { Def_all_temp = Def_all_value; }

                // The stun replays the "Dead" animation every frame for 5 s, then "BeHit";
                // movement and contact attacks are blocked meanwhile.
                if (Debuff_dizzy_on)  { Npc_an.Play("Dead");    if ((Debuff_dizzy_timer += Time.deltaTime) >= 5) { Debuff_dizzy_timer = 0;  Debuff_dizzy_on = false;   Npc_an.Play("BeHit"); } }

            }
            
            
            // Runs once because Dead is set at its end: it frees the nearest-enemy slot, spawns
            // the effect, grants gold and exp, and records the kill.
            if (Hp <= 0 && !Dead) {


                Game.ReTurnNpcV3(gameObject.name);


                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);

                Game.GetCold(Gold);


                Game.SaveNpcDead("Mouse_1", false);



                Game.ExpUp(Exp);


                gameObject.tag = "Scene_bian";

                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                // rand 0 out of 0..99 gives a 1 in 100 drop chance.
                int rand = Random.Range(0, 100);
                if (rand == 0)
                { Game_Items.Get_Items("Items_Rag", 1, false); }
                




                // Shows the final 0 HP; destruction is delayed by Game.Npc_DestroyTimer so the
                // death animation can play.
                NpcView();
                Dead = true;
                Npc_an.Play("Dead");
                Destroy(gameObject, Game.Npc_DestroyTimer);

            }
            

            

        }
    }



    void FixedUpdate () {


        // Movement runs only when near, alive, unpaused, with no dialogue open and not stunned.
        if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on && !SeeOut && !Debuff_dizzy_on) {

            
            if (!on) {

                

                // Within a 0.1 box of the target the enemy idles; otherwise it turns and walks at
                // a fixed 0.3.
                if (transform.position.x   <= run_on_tag.x + 0.1 && transform.position.y <= run_on_tag.y + 0.1
                    &&transform.position.x >= run_on_tag.x - 0.1 && transform.position.y >= run_on_tag.y - 0.1) {
                    Npc_an.Play("Wait");
                }





                else {
                    // atan(dy/dx) in degrees lies in -90..90, and the ±90 offset points the local
                    // up axis that Translate moves along at the target. For a target to the right,
                    // atan(0) - 90 = -90, which turns up toward +x.
                    Npc_rot_z = 180 / Mathf.PI * Mathf.Atan((transform.position.y - run_on_tag.y) / (transform.position.x - run_on_tag.x));
                    if (transform.position.x   - run_on_tag.x < 0) { Npc_rot_z -= 90; } else { Npc_rot_z += 90; }
                    // Turns at most 100 degrees per second while wandering; returning and chasing
                    // use 300.
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 100 * Time.deltaTime));
                    if (!Firing && !BeHitting) {
                        Npc_an.Play("Run");
                        transform.Translate(Vector3.up * Time.deltaTime * 0.3f);
                    }
                }

                // Picks a new wander point every 10 s.
                if ((timer_run += Time.deltaTime) >= 10) {
                    timer_run = 0;
                    run_on_tag = new Vector3(Start_v3.x + Random.Range(-5, 5), Start_v3.y + Random.Range(-5, 5), Start_v3.z);
                }

            }



            if (on) {

                // Not chasing and the player beyond 30 units: teleport home at once and free the
                // nearest-enemy slot once.
                if (!Seeing && toPlayer_V3 > 30) { transform.position = Start_v3;   transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);    if (!Out_on) { Out_on = true; Game.ReTurnNpcV3(gameObject.name); } }

                // Parsed as (!Seeing && within 30) || Game.Dead: in that case the enemy walks home
                // at Speed.
                if (!Seeing && toPlayer_V3 <= 30 || Game.Dead) {

                    if (!Out_on) { Out_on = true; Game.ReTurnNpcV3(gameObject.name); }

                    if (transform.position.x   <= Start_v3.x +    0.1 && transform.position.y <= Start_v3.y + 0.1
                    && transform.position.x    >= Start_v3.x -    0.1 && transform.position.y >= Start_v3.y - 0.1) {
                        Npc_an.Play("Wait");
                    }
                    
                    else {
                        Npc_rot_z = 180 / Mathf.PI * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
                        if (transform.position.x   - Start_v3.x < 0) { Npc_rot_z -= 90; } else { Npc_rot_z += 90; }
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 300 * Time.deltaTime));
                        if (!Firing && !BeHitting) {
                            Npc_an.Play("Run");
                            transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        }
                    }
                }



                if (Seeing && !Game.Dead) {

                    Out_on = false;

                    // Opens dialogue entry 100023 when Game_Team.Apc_Nina_on is 1; NpcSay_on then
                    // halts FixedUpdate movement while it shows.
                    if (!UI_NpcSay.NpcSay_on) { if (Game_Team.Apc_Nina_on == 1) { UI_NpcSay.NpcSay_on = true;    UI_NpcSay.NpcSay_Num = 100023; } }

                    // An ally slot equal to Game.Null_V3 falls through to the next slot (1→2→3→0)
                    // at one step per physics update, ending on the player.
                    switch (Tag_Apc_ID) {

                        case 1:
                            
                            if (Game.Apc1_V3 != Game.Null_V3) { Tag_V3   = Game.Apc1_V3; }
                            if (Game.Apc1_V3 == Game.Null_V3) { Tag_Apc_ID = 2; }

                            break;



                        case 2:

                            if (Game.Apc2_V3 != Game.Null_V3) { Tag_V3   = Game.Apc2_V3; }
                            if (Game.Apc2_V3 == Game.Null_V3) { Tag_Apc_ID = 3; }

                            break;



                        case 3:

                            if (Game.Apc3_V3 != Game.Null_V3) { Tag_V3   = Game.Apc3_V3; }
                            if (Game.Apc3_V3 == Game.Null_V3) { Tag_Apc_ID = 0; }
                            break;



                        default:

                            Tag_V3   = Game.Player_V3;
                            break;

                    }
                    


                    // After 20 s the target is re-rolled to 0..3 and the timer restarts at 0 to 9,
                    // so the interval varies from 11 to 20 s.
                    if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20) {
                        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                        Tag_Apc_ID = Random.Range(0, 4);
                    }



                    Npc_rot_z = 180 / Mathf.PI * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                    
                    if (transform.position.x   - Tag_V3.x < 0) { Npc_rot_z -= 90; } else {  Npc_rot_z += 90; }
                    
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 300 * Time.deltaTime));
                    
                    if (!Firing && !BeHitting) {
                        Npc_an.Play("Run");
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    }

                }
            }
        }
    }



    void OnTriggerEnter2D (Collider2D other) {
        if (!Dead) {
            
            // Player hits roll 0..100 and crit when the roll is at most Game.Crit. Damage is
            // Atk*(1-Def_all)+AtkDef, ×1.5 on a crit, truncated, with a minimum of 1. For Atk 40,
            // Def_all 0.5 and AtkDef 5 this gives 25, or 37 on a crit.
            if (other.CompareTag("Player_Zhupao_Hit") ||
                other.CompareTag("Player_Fupao_Hit")  ||
                other.CompareTag("Player_Se_Hit")) {
                
                BeHit_InOut = true;
                
                Behit_crit  = Random.Range(0, 101);
                
                if (Behit_crit > Game.Crit) { Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);            Hp -= Behit_atk;    UI_fire.Tip(UI_fire.Color_White,  "-" + Behit_atk, transform.position, 0); }
                if (Behit_crit <= Game.Crit) { Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);  Hp -= Behit_atk;    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0); }
                
                Npc_an.Play("BeHit");
                BeHitting = true;

                NpcView();
                on = true;

            }


            // Ally hits have no crit and no flat bonus.
            if (other.CompareTag("Apc_Zhupao_Hit") ||
                other.CompareTag("Apc_Fupao_Hit")  ||
                other.CompareTag("Apc_Se_Hit")) {
                
                BeHit_InOut = true;
                
                Behit_atk   = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);                    Hp -= Behit_atk;    UI_fire.Tip(UI_fire.Color_White,  "-" + Behit_atk, transform.position, 0);
                
                Npc_an.Play("BeHit");
                BeHitting = true;

                NpcView();
                on = true;

            }

            
            // Main-gun hits also have a 1 in 20 chance (1 in 10 while the lock UI is on) of an
            // extra half-Atk hit that ignores defence, stacked on the damage above.
            if (other.CompareTag("Player_Zhupao_Hit")) {

                int  Crit_rand = 100;
                if (!Player.Lock_Tag_UI_on) { Crit_rand = Random.Range(0, 20); }
                if ( Player.Lock_Tag_UI_on) { Crit_rand = Random.Range(0, 10); }
                if (Crit_rand == 0)         {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);     Hp -= Behit_atk;    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }

                NpcView();
                on = true;

            }
            
            
            
            // Debuff triggers restart their 5-second timers and also set aggro.
            if (other.CompareTag("Player_debuff_def"))    { UI_fire.Tip(UI_fire.Color_Red,  "破甲", transform.position, 0);   Debuff_def_on = true;     Debuff_def_timer = 0;     NpcView();   on = true; }
            
            if (other.CompareTag("Player_debuff_dizzy"))  { UI_fire.Tip(UI_fire.Color_Red,  "昏眩", transform.position, 0);   Debuff_dizzy_on = true;   Debuff_dizzy_timer = 0; NpcView();   on = true; }
        }
    }



    void OnTriggerExit2D(Collider2D other) {
        
        // Leaving the player's collider while Game.User_Num is 0 sets HP to 0, and the death block
        // runs on the next LateUpdate.
        if (other.CompareTag("Player")) { if (Game.User_Num == 0) { Hp = 0; } }

    }



    void OnTriggerStay2D(Collider2D other) {
        
        if (!Dead) {
            
            if (other.CompareTag("Player") || other.CompareTag("Apc")) {

                // Contact attack: requires aggro, and Firing limits spawns to one per 0.2 s.
                if (!Firing && !BeHitting && !Game.Dead && on && !Debuff_dizzy_on) {
                    Firing = true;
                    Instantiate(Hit_obj, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }



    void OnMouseDown () {
        if (!UI_fire.UI_open) {
            // Clicking while the lock UI is on makes this enemy the lock target by name.
            if (Player.Lock_Tag_UI_on) {
                if (!Dead) {
                    Game.TagLock_NpcName = gameObject.name;
                }
            }
        }
    }
}
