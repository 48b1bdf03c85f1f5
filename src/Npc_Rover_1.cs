/*
 * Controls one enemy vehicle in Unity. Start records its spawn pose, sets its stats and names the
 * object from a shared counter. LateUpdate measures the flat distance to the player and to the
 * spawn point, chooses between pursuing and returning, runs the flinch, melee and debuff timers,
 * and pays out the rewards once on death. FixedUpdate acts on the flags that LateUpdate sets: it
 * snaps home, walks back to the start, or chases a target with its body and turret while firing
 * bullets. The trigger callbacks apply damage, heals and debuffs, and a stay trigger spawns melee
 * hits. All shared state goes through the static Game, UI_fire and Player fields.
 */
using UnityEngine;

public class Npc_Rover_1 : MonoBehaviour {

    /// <summary>
    /// Spawn position; it serves as the walk-home target, the origin of the leash distance and the
    /// reset point while in town.
    /// </summary>
    private Vector3 Start_v3;
    private Vector3 Start_Rotv3;
    private float RotV3_z_temp;
    private float toStart_V3;
    /// <summary>
    /// Leash radius, refreshed from Game.Npc_toStartMax whenever distances are recomputed; pursuit
    /// can only start while toStart_V3 is below it.
    /// </summary>
    private float toStart_V3_max;
    /// <summary>
    /// True while chasing; FixedUpdate branches on it.
    /// </summary>
    private bool Seeing;
    private float Seeing_timer;
    /// <summary>
    /// Latch set whenever a pursue or stop decision is made, so the decision holds for 3 seconds
    /// before LateUpdate may change Seeing again.
    /// </summary>
    private bool Seeing_on;
    private int See_Num;
    /// <summary>
    /// True while the player is beyond Game.SeeOut and the rover has not been hit recently;
    /// FixedUpdate does nothing at all in that state.
    /// </summary>
    private bool SeeOut=true;
    /// <summary>
    /// Starts at 0, so unless Game.SeeOut is negative the first LateUpdate takes the near branch
    /// and computes real distances.
    /// </summary>
    private float toPlayer_V3;
    private float Tank_rot_z;
    /// <summary>
    /// Starts at 1, so the first far-range frame recomputes distances at once instead of waiting a
    /// second.
    /// </summary>
    private float timer = 1;
    public GameObject Paotai_rot;
    private float Paotai_rot_z;
    private float Speed;

    public Animator fire_an;
    private bool Firing;
    private float Firing_timer;
    public GameObject Hit_obj;
    public GameObject Hitdian_hit;
    public GameObject Hitdian;
    public GameObject Bullet;
    /// <summary>
    /// Seconds accumulated while chasing; a bullet is spawned each time it reaches 0.3.
    /// </summary>
    private float Hit_cd;

    private string Name;
    
    private int Hp;
    private int Hp_max;

    private int Def_all_value;
    private int Def_all_temp;
    /// <summary>
    /// Fraction of incoming damage removed, temp / (Game.Game_Def + temp); for example 480 / (520 +
    /// 480) = 0.48.
    /// </summary>
    private float Def_all;

    /// <summary>
    /// Short flinch window of 0.2 seconds that stops movement and melee hits.
    /// </summary>
    private bool BeHitting;
    private float BeHitting_timer;

    public Animator Npc_an;
    public Animator Behit_top;
    private int Behit_crit;
    private int Behit_atk;

    /// <summary>
    /// Set by any hit; it forces near-range processing and allows pursuit even outside sight range,
    /// until 5 seconds have passed.
    /// </summary>
    private bool BeHit_InOut;
    private float BeHit_InOut_timer;

    private bool Debuff_auto_on;
    private float Debuff_auto_timer;

    private bool Debuff_def_on;
    private float Debuff_def_timer;

    private bool Debuff_dizzy_on;
    private float Debuff_dizzy_timer;

    /// <summary>
    /// Ensures Game.ReTurnNpcV3 is called only once per exit from pursuit; clearing it on chase
    /// re-arms the call.
    /// </summary>
    private bool Out_on;

    private bool Dead;
    private float Dead_timer;

    private int Exp;
    private int Gold;

    private int MyTag_npc_ID;
    /// <summary>
    /// Any value outside 1..3 falls into the default branch, which targets the player.
    /// </summary>
    private int Tag_Apc_ID;//0玩家 1 曜日 2 嘉舟 3 陌野
    private Vector3 Tag_V3;
    /// <summary>
    /// Starts at a random whole number from 0 to 9 and triggers a retarget at 20, so the first
    /// retarget comes after 11 to 20 seconds of chasing, which staggers rovers.
    /// </summary>
    private float Tag_Apc_ID_ReTurn_Timer;


    // Use this for initialization
    void Start () {
        Name = "白银漫游者";

        Hp_max = 3000;
        Hp = Hp_max;

        Def_all_value = 480;
        Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

        Exp = 660;
        Gold = 50;

        // Sight radius in world units, compared with toPlayer_V3.
        See_Num = 16;
        Start_v3 = transform.position;

        // The integer overload gives -100..99, so after dividing by 100 the z value lies between
        // -1.00 and 0.99; it is written straight into the quaternion's z component and kept in
        // Start_Rotv3 for later resets.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);

        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Firing = false;
        BeHit_InOut = false;
        Out_on = false;
        Dead = false;

        // The shared counter is incremented before it is read, so each rover takes the next
        // number; the resulting "Npc_<id>" name is the key that Game uses for the nearest-NPC and
        // lock-target lookups.
        Game.Tag_npc_ID++;

        MyTag_npc_ID = Game.Tag_npc_ID;

        gameObject.name = "Npc_" + MyTag_npc_ID;

        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }
    private void NpcView()
    {
        // Pushes the name, HP and debuff flags to the shared state tip; the second flag is always
        // false for this enemy.
        UI_fire.ViewNpcStateTip(
            Name,
            Hp,
            Hp_max,
            Debuff_def_on,
            false,
            Debuff_auto_on,
            Debuff_dizzy_on
            );
    }
    /// <summary>
    /// Runs only while UI_fire.UI_open is false; the AI and timer part is skipped once Dead is set,
    /// but the death block below still checks HP.
    /// </summary>
    private void LateUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            if (Dead == false)
            {
                // Far-range branch: distances are refreshed only once a second; a recent hit skips
                // this throttle. Both branches can run in the same frame when the refresh brings
                // the player inside range.
                if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false)
                {
                    SeeOut = true;
                    if ((timer += Time.deltaTime) >= 1)
                    {
                        timer = 0;
                        toStart_V3_max = Game.Npc_toStartMax;
                        // Planar distance on x and y only; z is ignored.
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                    }
                }
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true)
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));

                    // Claims the shared nearest-NPC slot when this rover is at least as close as
                    // the current nearest, and keeps it updated while it holds the slot. For
                    // example, with Near_ToNpc at 5 and this rover at 4, it takes over.
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name)
                    {
                        Game.Near_NpcName = gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;//距离
                        Game.Near_NpcV3 = transform.position;//wz
                    }
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name)
                    {
                        Game.ReTurnNpcV3(gameObject.name);
                    }
                    // Set here before any movement can happen, because FixedUpdate needs SeeOut to
                    // be false, and only this branch clears it.
                    Speed = 0.4f;
                    // Starts pursuit when the player is within See_Num and the rover is inside its
                    // leash, or when it was recently hit and is inside the leash. For example,
                    // with the player at 12 of 16 and the rover 8 from its start with a maximum of
                    // 20, it chases.
                    if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false) || (BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false))
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // Stops pursuit when the player is out of sight, the rover is past its leash,
                    // or the player is dead. A recent hit blocks this, so a hit rover keeps
                    // chasing until the 5 second window ends.
                    if ((toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead == true))
                    {
                        if (Seeing_on == false && BeHit_InOut == false)
                        {
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }
                    if (BeHit_InOut == true)
                    {
                        // The timer is not reset by later hits and counts only on near-branch
                        // frames, so the window ends 5 seconds of such frames after counting
                        // began.
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5)
                        {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }
                    // While the player is in town, the rover is pinned to its spawn pose on every
                    // near-range frame.
                    if (Game.InTown == true)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }
                    if (Seeing_on == true)
                    {
                        // Releases the decision latch after 3 seconds so that the checks above can
                        // run again.
                        if ((Seeing_timer += Time.deltaTime) >= 3)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }
                    }
                }


                // Clamping here also caps heals above Hp_max and negative HP from overkill.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                // Recomputed every frame because the armor-break debuff changes Def_all_temp.
                // Def_all_temp is updated further down, so the new defense takes effect one frame
                // later.
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);//免伤 百分比


                if (BeHitting == true)
                {
                    if ((BeHitting_timer += Time.deltaTime) >= 0.2f)
                    {
                        BeHitting_timer = 0;
                        BeHitting = false;
                    }

                }
                if (Firing == true)
                {

                    if ((Firing_timer += Time.deltaTime) >= 0.2f)
                    {
                        Firing_timer = 0;
                        Firing = false;
                    }
                }

                // Armor break halves defense: 480 becomes 240, so with a Game_Def of 520, Def_all
                // drops from 0.48 to about 0.316. A new debuff hit resets the timer, which extends
                // it.
                if (Debuff_def_on == true)
                {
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
                if (Debuff_auto_on == true)
                {
                    if ((Debuff_auto_timer += Time.deltaTime) >= 3)
                    {
                        Debuff_auto_timer = 0;
                        Debuff_auto_on = false;

                    }
                }
                // The stun reuses the death animations as its visual for 5 seconds, then plays the
                // hit animations to bring the rover back.
                if (Debuff_dizzy_on == true)
                {
                    Npc_an.Play("Dead");
                    Behit_top.Play("Dead_top");
                    if ((Debuff_dizzy_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                        Npc_an.Play("BeHit");
                        Behit_top.Play("BeHit_top");
                    }
                }
            }
            // This check sits outside the alive guard, but the inner check on Dead makes the
            // rewards and the destroy happen only once.
            if (Hp <= 0)
            {
                //Dead
                if (Dead == false)
                {
                    // Releases the nearest-NPC slot, pays gold and experience, records the kill,
                    // and retags the object so that it stops being treated as an enemy tag.
                    Game.ReTurnNpcV3(gameObject.name);
                    Game.GetCold(Gold);
                    Game.SaveNpcDead(
                                         "Rover_1"
                                         , false
                                         );
                    Game.ExpUp(Exp);
                    gameObject.tag = "Scene";
                    UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                    // The integer roll gives 0..99: each of the first three cases has a 1% chance.
                    // The other 97% roll again from 0 to 9, with 10% pebble, 10% scrap and 80%
                    // nothing. The overall pebble chance is 1% + 97% × 10% = 10.7%.
                    switch (Random.Range(0, 100))
                    {
                        case 0:
                            Game_Items.Get_Items("Items_TurtleMeat", 1, false);
                            break;
                        case 1:
                            Game_Items.Get_Items("Items_TurtleShell", 1, false);
                            break;
                        case 2:
                            Game_Items.Get_Items("Items_Pebble", 1, false);
                            break;
                        default:
                            switch (Random.Range(0, 10))
                            {
                                case 0:
                                    Game_Items.Get_Items("Items_Pebble", 1, false);
                                    break;
                                case 1:
                                    Game_Items.Get_Items("Items_Scrap", 1, false);
                                    break;
                            }
                            break;
                    }
                    // Refreshes the state tip so that it shows the final zero HP.
                    NpcView();
                    Dead = true;
                    Npc_an.Play("Dead");
                    Behit_top.Play("Dead_top");
                    // The object stays in place playing the death animation until
                    // Game.Npc_DestroyTimer seconds have passed.
                    Destroy(gameObject, Game.Npc_DestroyTimer);
                }

            }
        }

    }
    /// <summary>
    /// Acts only when the UI is closed, the rover is alive, no NPC dialogue is open, the player is
    /// in range and the rover is not stunned.
    /// </summary>
    private void FixedUpdate()
    {
        if (UI_fire.UI_open == false && Dead == false && UI_NpcSay.NpcSay_on == false && SeeOut == false && Debuff_dizzy_on == false)
        {
            //回起始位置
            if (Seeing == false && toPlayer_V3 > 30)
            {
                // When not pursuing and the player is more than 30 away, the rover snaps home
                // instead of walking.
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                if (Out_on == false)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);

                }
            }

            //自由漫步
            if (Seeing == false && toPlayer_V3 <= 30 || Game.Dead == true)
            {
                if (Out_on == false)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);

                }
                // Inside a 0.1 box around the start point the rover idles.
                if (transform.position.x <= Start_v3.x + 0.1f)
                {
                    if (transform.position.y <= Start_v3.y + 0.1f)
                    {
                        if (transform.position.x >= Start_v3.x - 0.1f)
                        {
                            if (transform.position.y >= Start_v3.y - 0.1f)
                            {
                                Npc_an.Play("Wait");
                            }
                        }
                    }
                }

                if (transform.position.x > Start_v3.x + 0.1f || transform.position.y > Start_v3.y + 0.1f || transform.position.x < Start_v3.x - 0.1f || transform.position.y < Start_v3.y - 0.1f)
                {
                    // 57.29578 converts radians to degrees. Atan gives -90..90 for the line
                    // between the rover and its start, and the ±90 offset turns the local up axis,
                    // which Translate moves along, toward the start. For example, with the start 5
                    // to the right and dy = 0: atan 0 = 0, minus 90 gives z = -90, so up points
                    // along +x.
                    Tank_rot_z = (float)57.29578 * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
                    if (transform.position.x - Start_v3.x < 0)
                    {
                        Tank_rot_z -= 90;
                    }
                    else
                    {
                        Tank_rot_z += 90;
                    }

                    // Turns at most 30 degrees per second, so the rover arcs rather than snapping.
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 30.0f * Time.deltaTime));
                    if (BeHitting == false)
                    {
                        Npc_an.Play("Run");
                        // Translate defaults to local space, so the rover moves forward along its
                        // facing at Speed units per second.
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    }

                }

            }
            //追踪
            if (Seeing == true && Game.Dead == false)
            {
                // Re-arms the one-time ReTurnNpcV3 call for the next exit from pursuit.
                Out_on = false;

                // When a companion's position equals Game.Null_V3, the target moves on to the next
                // index, and after 3 it goes to the player (0). On that frame Tag_V3 keeps its
                // previous value.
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

                // Picks a new target from 0 to 3 (player or companions) at random and restarts the
                // timer at 0..9, so later retargets come every 11 to 20 seconds.
                if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
                {
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0, 4);
                }

                Tank_rot_z = (float)57.29578 * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Tank_rot_z -= 90;
                }
                else
                {
                    Tank_rot_z += 90;
                }
                transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 30.0f * Time.deltaTime));

                if (BeHitting == false)
                {
                    Npc_an.Play("Run");
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);
                }

                // Uses the same angle formula as the body, but turns the turret in world space at
                // up to 150 degrees per second. The parts-damage debuff freezes the turret.
                Paotai_rot_z = (float)57.29578 * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Paotai_rot_z -= 90;
                }
                else
                {
                    Paotai_rot_z += 90;
                }
                if (Debuff_auto_on == false)
                {
                    Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 150.0f * Time.deltaTime));
                }

                //射击
                if ((Hit_cd += Time.deltaTime) >= 0.3f)
                {
                    // Fires from Hitdian's pose, so shots follow the turret's aim; this happens
                    // every 0.3 seconds for as long as pursuit lasts.
                    Instantiate(Bullet, Hitdian.transform.position, Hitdian.transform.rotation);
                    fire_an.Play("fire");
                    Hit_cd = 0;
                }

            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (Dead == false)
        {
            // Player shots: a roll of 0..100 is a crit when it is at most Game.Crit, so a Crit of
            // 20 gives 21 of 101. Damage is Atk × (1 − Def_all) + AtkDef, truncated to an int,
            // with a minimum of 1. For example, 200 × 0.52 + 10 = 114, and a crit multiplies both
            // parts by 1.5, giving 156 + 15 = 171.
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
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
                Behit_top.Play("BeHit_top");
                NpcView();
            }
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                // Companion shots have no crit roll and no flat bonus; for example, with Apc_Atk
                // 100 and Def_all 0.48, each hit deals 52.
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                Npc_an.Play("BeHit");
                Behit_top.Play("BeHit_top");
                BeHitting = true;
                NpcView();
            }
            // Comes on top of the damage above for the same shot: a 1 in 20 chance, or 1 in 10
            // while the lock UI is on, of an extra 50% of Player_Atk that ignores defense. For
            // example, an Atk of 200 adds 100.
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                int roll = 100;
                if (Player.Lock_Tag_UI_on == false)
                {
                    roll = Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on == true)
                {
                    roll = Random.Range(0, 10);
                }
                if (roll == 0)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }
            // Each debuff trigger resets its own timer, so repeated hits extend the debuff rather
            // than stack it.
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                Debuff_def_on = true;
                Debuff_def_timer = 0;
                NpcView();
            }

            if (other.CompareTag("Player_debuff_auto"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "零件损坏", transform.position, 0);
                Debuff_auto_on = true;
                Debuff_auto_timer = 0;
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
                // HP can briefly go above Hp_max; the clamp in LateUpdate caps it on the next
                // frame.
                Hp = Hp + Game.Npc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);
                Npc_an.Play("BeHit");
                Behit_top.Play("BeHit_top");
                BeHitting = true;
                NpcView();
            }
        }

    }
    private void OnTriggerExit2D(Collider2D other)
    {
    }
    /// <summary>
    /// Melee: while touching the player or a companion, the rover spawns Hit_obj at most once per
    /// 0.2 second Firing window. It does not attack while flinching or stunned, or when the player
    /// is dead.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (Dead == false)
        {
            if (other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                if (Firing == false && BeHitting == false && Game.Dead == false && Debuff_dizzy_on == false)
                {
                    Firing = true;
                    Instantiate(Hit_obj, Hitdian_hit.transform.position, Hitdian_hit.transform.rotation);
                }
            }
        }

    }

    /// <summary>
    /// Clicking a living rover while the lock UI is on makes it the lock target, stored by object
    /// name.
    /// </summary>
    private void OnMouseDown()
    {
        if (UI_fire.UI_open == false)
        {
            if (Player.Lock_Tag_UI_on == true)
            {
                if (Dead == false)
                {
                    Game.TagLock_NpcName = gameObject.name;
                }
            }
        }
    }
}
