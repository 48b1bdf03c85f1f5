/*
 * Drives one enemy NPC that stays idle until a damaging hit or debuff sets on. After that,
 * LateUpdate measures its distance to the player and to its spawn point each frame, decides
 * whether it sees the player, and runs its hit, fire, debuff and burrow timers. LateUpdate also
 * handles death, rewards and drops. FixedUpdate reads those flags to turn the worm toward its
 * target or back home, and OnTriggerStay2D attacks on contact. Shared state lives in static Game
 * fields: the nearest-NPC slot keyed by this object's generated name, the player and Apc
 * positions, and combat stats. FixedUpdate needs SeeOut false, and only LateUpdate's on branch
 * clears it, so nothing moves before the first hit.
 */
using UnityEngine;

public class Npc_SandWorm_1 : MonoBehaviour
{
    /// <summary>
    /// Set true by any damaging hit or debuff in OnTriggerEnter2D and never cleared in this class;
    /// it gates tagging, sight checks, timers and chasing.
    /// </summary>
    bool on;
    float timer_run;
    Vector3 run_on_tag;
    Vector3 Start_v3;
    Vector3 Start_Rotv3;
    float RotV3_z_temp;
    /// <summary>
    /// Distance from spawn, compared against the leash toStart_V3_max, which is copied from
    /// Game.Npc_toStartMax on each check.
    /// </summary>
    float toStart_V3;
    float toStart_V3_max;
    /// <summary>
    /// Seeing means the worm is chasing. Seeing_on is a 3 second lock armed by each sight decision,
    /// so the decision cannot flip every frame.
    /// </summary>
    bool Seeing;
    float Seeing_timer;
    bool Seeing_on;
    /// <summary>
    /// Sight radius, set to 6 in Start.
    /// </summary>
    int See_Num;
    bool Firing;
    float Firing_timer;
    /// <summary>
    /// Hit_obj is spawned at Hitdian's position and rotation for each attack.
    /// </summary>
    public GameObject Hit_obj, Hitdian;
    bool BeHitting;
    float BeHitting_timer;
    float toPlayer_V3;
    float Npc_rot_z;
    float Speed;
    float Hit_cd;
    float timer = 1f;
    public Animator Npc_an;

    string Name;
    int Hp, Hp_max, Def_all_value, Def_all_temp, Behit_crit, Behit_atk;
    bool BeHit_InOut;
    float BeHit_InOut_timer;
    bool Debuff_def_on;
    float Debuff_def_timer;
    bool Debuff_dizzy_on;
    float Debuff_dizzy_timer;
    bool Sneak_on;
    public GameObject Sneak_obj;
    float Sneak_timer;
    public Collider2D box;
    /// <summary>
    /// True while the player is far enough away that LateUpdate refreshes distances only once a
    /// second; FixedUpdate does nothing while it is true.
    /// </summary>
    bool SeeOut = true;
    /// <summary>
    /// Lets Game.ReTurnNpcV3 run only once per disengagement; it is cleared again when Seeing
    /// resumes.
    /// </summary>
    bool Out_on;
    bool Dead;
    float Dead_timer;
    int Exp, Gold;
    float Def_all;
    /// <summary>
    /// Serial number taken from Game.Tag_npc_ID and used in the object name that the nearest-NPC
    /// and lock-on logic compare.
    /// </summary>
    int MyTag_npc_ID;
    /// <summary>
    /// Chase target choice: 1 to 3 pick an Apc position, and any other value picks the player.
    /// </summary>
    int Tag_Apc_ID;
    Vector3 Tag_V3;
    float Tag_Apc_ID_ReTurn_Timer;

    void Start()
    {
        Name = "荒野蠕虫";
        Hp_max = 5200;
        Hp = Hp_max;
        Def_all_value = 200;
        // Def_all_temp is still 0 at this point, so the working reduction comes from the recompute
        // in LateUpdate.
        Def_all = Def_all_temp / ((float)Game.Game_Def + Def_all_temp);
        // Integer Range excludes its max, so speed falls between 1.0 and 1.799.
        Speed = (Random.Range(1000, 1800) / 1000f) * 1.0f;
        Exp = 320;
        Gold = 15;
        See_Num = 6;
        Start_v3 = transform.position;
        // The roll of -100..99 divided by 100 gives a raw quaternion z between -1.0 and 0.99,
        // written directly rather than as an Euler angle. It is kept in Start_Rotv3 so every reset
        // restores the same pose.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100f);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Firing = false;
        BeHit_InOut = false;
        Out_on = false;
        Sneak_on = false;
        Dead = false;
        // Incrementing the shared counter first gives each spawned NPC a distinct number; with the
        // counter at 2, this one is named Npc_3.
        Game.Tag_npc_ID = Game.Tag_npc_ID + 1;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;
        // A start of 0..9 puts the first chase-target reroll 11 to 20 seconds into chasing.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }
    /// <summary>
    /// Pushes the name, current and max Hp, and both debuff flags to the shared state tip. It is
    /// called after every hit, buff and debuff, and on death.
    /// </summary>
    void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);
    }

    /// <summary>
    /// Runs only while UI_fire.UI_open is false, so opening the UI pauses every timer below.
    /// Distance and sight come first, then the Hp clamp and defense, then the timers. The death
    /// check runs last, and it runs even when on is false.
    /// </summary>
    void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            if (on && !Dead)
            {
                gameObject.tag = "Npc";
            }
            if (!on && !Dead)
            {
                gameObject.tag = "Untagged";
            }
            if (!Dead && on)
            {
                // Far branch: while the player stays beyond Game.SeeOut - 15 and nothing has hit
                // recently, distances refresh once a second. timer starts at 1, so the first pass
                // measures at once.
                if (toPlayer_V3 > (Game.SeeOut - 15f) && BeHit_InOut == false)
                {
                    SeeOut = true;
                    if ((timer += Time.deltaTime) >= 1)
                    {
                        timer = 0;
                        toStart_V3_max = Game.Npc_toStartMax;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) +
                           (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) +
                           (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                    }
                }
                // Near branch, entered when the player is close or a hit landed within the last 5
                // seconds. Here distances are measured every frame and the sight, nearest-NPC and
                // leash rules apply.
                if (toPlayer_V3 <= (Game.SeeOut - 15f) || BeHit_InOut == true)
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) +
                           (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) +
                       (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                    if (Sneak_on == false)
                    {
                        // Takes the shared nearest-NPC slot when at least as close as the stored
                        // distance, and refreshes it while already owning it. A burrowed worm does
                        // not claim it.
                        if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name)
                        {
                            Game.Near_NpcName = gameObject.name;
                            Game.Near_ToNpc = toPlayer_V3;
                            Game.Near_NpcV3 = transform.position;
                        }
                    }
                    // && binds before ||, so this releases the slot when the owner is beyond the
                    // recorded distance, or whenever the worm is burrowed.
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name || Sneak_on)
                    {
                        Game.ReTurnNpcV3(gameObject.name);
                    }
                    // Starts chasing when within See_Num and inside the leash, or when hit inside
                    // the leash, but only while the lock is off. Example: 5 units from the player
                    // and 10 from spawn with a leash of 20 turns Seeing true.
                    if (toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false || BeHit_InOut && toStart_V3 < toStart_V3_max && Seeing_on == false)
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // Stops chasing if out of sight range, past the leash or the player is dead.
                    // This is skipped during the lock and while the hit window is open; both paths
                    // arm the lock.
                    if (toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead)
                    {
                        if (Seeing_on == false && BeHit_InOut == false)
                        {
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }
                    // The hit window closes 5 seconds after its timer started. Later hits set the
                    // flag again but do not reset the timer.
                    if (BeHit_InOut)
                    {
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5)
                        {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }
                    // While in town, the worm is snapped back to its spawn pose every frame.
                    if (Game.InTown == true)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }
                    if (Seeing_on == true)
                    {
                        if ((Seeing_timer += Time.deltaTime) >= 3)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }
                    }
                }
                // Keeps Hp in 0..Hp_max after damage or heals from the trigger callbacks, before
                // the death check reads it.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                // Share of damage blocked. With Game.Game_Def at 200 and full defense of 200, this
                // is 200/400 = 0.5. It uses Def_all_temp from the previous frame, because the
                // debuff step comes later.
                Def_all = Def_all_temp / ((float)Game.Game_Def + Def_all_temp);

                if (BeHitting == true)
                {
                    // BeHitting blocks attacks and the Wait or Sneak animations for 0.2 seconds
                    // after a hit.
                    if ((BeHitting_timer += Time.deltaTime) >= 0.2)
                    {
                        BeHitting_timer = 0;
                        BeHitting = false;
                    }
                }
                if (Firing == true)
                {
                    // Firing keeps attacks from OnTriggerStay2D at least 0.5 seconds apart.
                    if ((Firing_timer += Time.deltaTime) >= 0.5)
                    {
                        Firing_timer = 0;
                        Firing = false;
                    }
                }

                if (Debuff_def_on)
                {
                    // Armor break halves defense to 100 for 5 seconds.
                    Def_all_temp = Def_all_value / 2;
                    if ((Debuff_def_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (Debuff_def_on == false)
                {
                    Def_all_temp = Def_all_value;
                }
                // Dizzy forces the Wait animation every frame for 5 seconds, while FixedUpdate and
                // OnTriggerStay2D skip moving and attacking.
                if (Debuff_dizzy_on)
                {
                    Npc_an.Play("Wait");
                    if ((Debuff_dizzy_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                        Npc_an.Play("BeHit");
                    }
                }
                // Surfaced phase: the collider is solid and the tag is Npc while on. Sneak_timer
                // counts to 20 before the worm burrows, and each hit adds 1 to it.
                if (Sneak_on == false)
                {
                    if (on)
                    {
                        gameObject.tag = "Npc";
                    }
                    box.isTrigger = false;
                    if ((Sneak_timer += Time.deltaTime) >= 20)
                    {
                        // Restarting at 0..4 makes the next phase last 16 to 20 seconds.
                        Sneak_timer = Random.Range(0, 5);
                        Sneak_on = true;
                    }
                }
                // Burrowed phase: untagged, with a trigger collider, and the only phase in which
                // FixedUpdate moves the worm. Contact with the player or an Apc adds 10 to the
                // timer so the worm surfaces sooner. Surfacing spawns Sneak_obj where it stands.
                if (Sneak_on)
                {
                    gameObject.tag = "Untagged";
                    Npc_an.Play("Sneak");
                    box.isTrigger = true;
                    if ((Sneak_timer += Time.deltaTime) >= 20)
                    {
                        Sneak_timer = Random.Range(0, 5);
                        Sneak_on = false;
                        Instantiate(Sneak_obj, transform.position, transform.rotation);
                        Npc_an.Play("Wait");
                    }
                }
            }
            // Death runs once, guarded by Dead, even if on is false. It frees the nearest-NPC
            // slot, pays Gold and Exp, records the kill and retags the object away from Npc.
            if (Hp <= 0 && Dead == false)
            {
                Game.ReTurnNpcV3(gameObject.name);
                Game.GetCold(Gold);
                Game.SaveNpcDead("SandWorm_1", false);
                Game.ExpUp(Exp);
                gameObject.tag = "Scene_bian";
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                //掉落
                int a_collect = Random.Range(0, 100);
                // Two rolls decide the drop. A 0 on 0..99 gives a pebble outright. Otherwise a
                // second roll of 0..9 gives a pebble on 0, gasoline on 1 and nothing on 2..9. That
                // makes the pebble odds 0.01 + 0.99 × 0.1 ≈ 10.9% and gasoline 9.9%.
                switch (a_collect)
                {
                    case 0:
                        Game_Items.Get_Items("Items_Pebble", 1);
                        break;
                    default:
                        switch (Random.Range(0, 10))
                        {
                            case 0:
                                Game_Items.Get_Items("Items_Pebble", 1);
                                break;
                            case 1:
                                Game_Items.Get_Items("Items_Gasoline", 1);
                                break;
                        }
                        break;
                }
                NpcView();
                Dead = true;
                Npc_an.Play("Dead");
                // The object lingers for Game.Npc_DestroyTimer seconds, and Dead blocks every
                // other handler meanwhile.
                Destroy(gameObject, Game.Npc_DestroyTimer);
            }
        }
    }

    /// <summary>
    /// Moves the worm only when the UI and NPC dialog are closed, it is alive and not dizzy, and
    /// the player is in near range (SeeOut false). Time.deltaTime here returns the fixed step.
    /// </summary>
    void FixedUpdate()
    {
        if (!UI_fire.UI_open && Dead == false && UI_NpcSay.NpcSay_on == false && SeeOut == false && Debuff_dizzy_on == false)
        {
            if (on == false)
            {
                // Being within 0.1 of the wander target on both axes counts as arrived; the worm
                // idles unless it is attacking, hit or burrowed.
                if (transform.position.x <= run_on_tag.x + 0.1
                  && transform.position.y <= run_on_tag.y + 0.1
                  && transform.position.x >= run_on_tag.x - 0.1
                  && transform.position.y >= run_on_tag.y - 0.1
                  && Firing == false && BeHitting == false && Sneak_on == false)
                {
                    Npc_an.Play("Wait");
                }
                if (transform.position.x > run_on_tag.x + 0.1
                  || transform.position.y > run_on_tag.y + 0.1
                  || transform.position.x < run_on_tag.x - 0.1
                  || transform.position.y < run_on_tag.y - 0.1)
                {
                    // 57.29578 converts radians to degrees. Atan gives -90..90, and adding or
                    // subtracting 90 turns that into a z angle whose local up faces the target.
                    // Example: a target straight to the right gives atan 0 and a negative x
                    // difference, so -90, which turns up toward +x.
                    Npc_rot_z = 57.29578f * Mathf.Atan((transform.position.y - run_on_tag.y) / (transform.position.x - run_on_tag.x));
                    if (transform.position.x - run_on_tag.x < 0)
                    {
                        Npc_rot_z = Npc_rot_z - 90;
                    }
                    else
                    {
                        Npc_rot_z = Npc_rot_z + 90;
                    }
                    // Turns at most 100 degrees per second while wandering, against 300 when
                    // returning or chasing.
                    transform.localEulerAngles = new Vector3(0f, 0f, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 100 * Time.deltaTime));
                    // Forward motion along local up happens only while burrowed; when surfaced,
                    // the worm only turns.
                    if (Firing == false && BeHitting == false && Sneak_on == true)
                    {
                        Npc_an.Play("Sneak");
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    }
                }
                // Every 10 seconds, picks a wander target within -5..4 units of spawn on each
                // axis, since the integer max is excluded.
                if ((timer_run += Time.deltaTime) >= 10)
                {
                    timer_run = 0;
                    run_on_tag = new Vector3(Start_v3.x + Random.Range(-5, 5), Start_v3.y + Random.Range(-5, 5), Start_v3.z);
                }
            }
            if (on)
            {
                // Lost sight with the player beyond 30 units: teleport home and release the
                // nearest-NPC slot once.
                if (Seeing == false && toPlayer_V3 > 30)
                {
                    transform.position = Start_v3;
                    transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    if (Out_on == false)
                    {
                        Out_on = true;
                        Game.ReTurnNpcV3(gameObject.name);
                    }
                }
                // && binds first, so not seeing the player within 30 units, or the player being
                // dead, walks the worm back to spawn.
                if (Seeing == false && toPlayer_V3 <= 30 || Game.Dead)
                {
                    if (Out_on == false)
                    {
                        Out_on = true;
                        Game.ReTurnNpcV3(gameObject.name);
                    }
                    if (transform.position.x <= Start_v3.x + 0.1
                      && transform.position.y <= Start_v3.y + 0.1
                      && transform.position.x >= Start_v3.x - 0.1
                      && transform.position.y >= Start_v3.y - 0.1
                      && Firing == false && BeHitting == false && Sneak_on == false)
                    {
                        Npc_an.Play("Wait");
                    }
                    if (transform.position.x > Start_v3.x + 0.1
                      || transform.position.y > Start_v3.y + 0.1
                      || transform.position.x < Start_v3.x - 0.1
                      || transform.position.y < Start_v3.y - 0.1)
                    {
                        Npc_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
                        if (transform.position.x - Start_v3.x < 0)
                        {
                            Npc_rot_z = Npc_rot_z - 90;
                        }
                        else
                        {
                            Npc_rot_z = Npc_rot_z + 90;
                        }
                        transform.localEulerAngles = new Vector3(0f, 0f, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 300 * Time.deltaTime));
                        if (Firing == false && BeHitting == false && Sneak_on == true)
                        {
                            Npc_an.Play("Sneak");
                            transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        }
                    }
                }
                // Tag_Apc_ID 1 to 3 follows that Apc while its position is not Game.Null_V3;
                // otherwise the next tick steps to the next id, and 3 falls through to 0, which is
                // the player. Tag_V3 keeps its last value on the tick that switches.
                if (Seeing && Game.Dead == false)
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
                    // Every 20 seconds the target is rerolled among 0..3, so the player is picked
                    // directly one time in four, and also whenever the chosen Apc is absent.
                    if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
                    {
                        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                        Tag_Apc_ID = Random.Range(0, 4);
                    }

                    // Same heading math as wandering, aimed at Tag_V3.
                    Npc_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                    if (transform.position.x - Tag_V3.x < 0)
                    {
                        Npc_rot_z = Npc_rot_z - 90;
                    }
                    else
                    {
                        Npc_rot_z = Npc_rot_z + 90;
                    }
                    transform.localEulerAngles = new Vector3(0f, 0f, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 300 * Time.deltaTime));
                    if (Firing == false && BeHitting == false && Sneak_on == true)
                    {
                        Npc_an.Play("Sneak");
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    }
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Dead or burrowed worms ignore every trigger.
        if (Dead == false && Sneak_on == false)
        {
            //==========攻击
            if (other.CompareTag("Player_Zhupao_Hit") 
                || other.CompareTag("Player_Fupao_Hit") 
                || other.CompareTag("Player_Se_Hit"))
            {
                // Opens the hit window and shortens the surfaced phase by one second.
                BeHit_InOut = true;
                Sneak_timer = Sneak_timer + 1;
                // Rolls 0..100 inclusive; a roll at or below Game.Crit is a crit. Example:
                // Player_Atk 100, Player_AtkDef 20 and Def_all 0.2 give 100 × 0.8 + 20 = 100
                // normally, and 100 × 1.5 × 0.8 + 30 = 150 on a crit. The clamp keeps damage at
                // least 1.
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
                on = true;
            }
            if (other.CompareTag("Apc_Zhupao_Hit")
                || other.CompareTag("Apc_Fupao_Hit")
                || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                Sneak_timer = Sneak_timer + 1;
                // Apc hits use Game.Apc_Atk reduced by Def_all, with no crit roll and no flat
                // bonus.
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                Npc_an.Play("BeHit");
                BeHitting = true;
                NpcView();
                on = true;
            }
            //==========玩家攻击特效
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                // Starts at 100, so the bonus fires only if a roll lands on 0. The chance is 1 in
                // 20, or 1 in 10 while Player.Lock_Tag_UI_on is set.
                int a_NpcHitEX = 100;
                if (!Player.Lock_Tag_UI_on)
                {
                    a_NpcHitEX = Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on)
                {
                    a_NpcHitEX = Random.Range(0, 10);
                }
                if (a_NpcHitEX == 0)
                {
                    // The bonus is half of Game.Player_Atk with no defense reduction, added on top
                    // of the main hit already applied.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
                on = true;
            }
            //==========buff
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                Debuff_def_on = true;
                // Restarting the timer makes a repeated armor break last 5 seconds from the latest
                // application.
                Debuff_def_timer = 0;
                NpcView();
                on = true;
            }
            if (other.CompareTag("Player_debuff_dizzy"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position, 0);
                Debuff_dizzy_on = true;
                // A repeated stun likewise restarts its 5 seconds.
                Debuff_dizzy_timer = 0;
                NpcView();
                on = true;
            }
            if (other.CompareTag("Npc_buff_hpup"))
            {
                // A heal can push Hp past Hp_max until LateUpdate clamps it; unlike hits, it does
                // not set on.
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

    /// <summary>
    /// Runs on each physics step while the worm overlaps the player or an Apc.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (Dead == false)
        {
            if (other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                if (Sneak_on && on)
                {
                    // Each step in contact adds 10. A burrowed timer that restarted at 0..4
                    // reaches 20 after two steps, and the worm surfaces on the next LateUpdate.
                    Sneak_timer = Sneak_timer + 10;
                }
                // Attacks only when surfaced, on, not dizzy, and outside the Firing and BeHitting
                // windows; Firing then blocks repeats for 0.5 seconds.
                if (Firing == false && BeHitting == false && Game.Dead == false && Sneak_on == false && on == true && Debuff_dizzy_on == false)
                {
                    Firing = true;
                    Npc_an.Play("Hit");
                    Instantiate(Hit_obj, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }

    void OnMouseDown()
    { //鼠标点击响应的函数
        // Clicking makes this worm the lock-on target, by its generated name, while lock-on UI is
        // on.
        if (!UI_fire.UI_open && Player.Lock_Tag_UI_on && Dead == false)
        {
            Game.TagLock_NpcName = gameObject.name;
        }
    }//鼠标点击响应函数的结束
}
