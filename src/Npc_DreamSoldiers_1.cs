/*
 * Drives one enemy soldier in a 2D top-down scene. It idles at its spawn point and engages the
 * player or one of three APCs when they come near or when it is shot. While engaged it strafes
 * around the target and fires, walks back home when it loses interest, and takes damage, debuffs
 * and heals from trigger colliders. LateUpdate measures distances, runs the engage and disengage
 * rules and every timer, and handles death; FixedUpdate reads those flags and distances to pick a
 * target, steer the body and turret, and spawn bullets; OnTriggerEnter2D changes Hp and the flags
 * both loops read. State is shared through the static Game, UI_fire and Player classes, and since
 * fixed steps run before LateUpdate, movement uses the previous frame's distances and Speed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

public class Npc_DreamSoldiers_1 : MonoBehaviour 
{

    /// <summary>
    /// Home position recorded in Start; the soldier snaps back here and measures its leash distance
    /// from it.
    /// </summary>
    Vector3 Start_v3;
    /// <summary>
    /// Holds the starting rotation's quaternion x and y components plus the random z component
    /// written in Start, not Euler angles; reused whenever the soldier is reset home.
    /// </summary>
    Vector3 Start_Rotv3;
    float RotV3_z_temp;
    float timer = 1f;



    /// <summary>
    /// 2D distance from home; once it passes toStart_V3_max the soldier can no longer engage and is
    /// made to disengage.
    /// </summary>
    float toStart_V3;
    float toStart_V3_max;
    /// <summary>
    /// Seeing means engaged with a target; Seeing_on is a 3-second lock set whenever Seeing
    /// changes, so Seeing can't change again until Seeing_timer runs out.
    /// </summary>
    bool Seeing;
    float Seeing_timer;
    bool Seeing_on;
    /// <summary>
    /// Engage radius, and also the base of the combat distance bands in FixedUpdate, which use
    /// integer division of it.
    /// </summary>
    int See_Num;
    /// <summary>
    /// Firing holds the soldier in place and shooting; Move lets it walk even while Firing.
    /// LateUpdate alternates them: after 6 s of Firing (Move_timer2) Move turns on for about 2 s
    /// (Move_timer).
    /// </summary>
    bool Firing;
    bool Move;
    float Move_timer;
    float Move_timer2;
    /// <summary>
    /// Computed in LateUpdate from x and y only, then read by FixedUpdate on its next step.
    /// </summary>
    float toPlayer_V3;
    float toTag_V3;
    /// <summary>
    /// Body heading in degrees that the body turns toward; Tank_rot_z_temp is the raw bearing to
    /// the goal before any strafe offset.
    /// </summary>
    float Tank_rot_z;
    float Tank_rot_z_temp;
    public GameObject Paotai_rot;
    float Paotai_rot_z;
    /// <summary>
    /// Set from RD_on in the near-range LateUpdate: 0.5 walks forward, -0.8 makes Translate along
    /// local up back away.
    /// </summary>
    float Speed;


    bool RD_on;
    /// <summary>
    /// Strafe side, toggled between 0 and 1 every 5 s; 0 adds the band offset to the bearing and 1
    /// subtracts it.
    /// </summary>
    int Rot_temp;
    float Rot_timer;


    /// <summary>
    /// True while the player is beyond Game.SeeOut and the soldier hasn't been hit; FixedUpdate
    /// does nothing then and LateUpdate refreshes distances only once a second.
    /// </summary>
    bool SeeOut = true;



    //---------------------------------

    public Animator fire_an;
    public GameObject Hitdian;

    public GameObject Bullet;
    /// <summary>
    /// Seconds since the last shot; a bullet goes out when it reaches 0.2, about five shots a
    /// second.
    /// </summary>
    float Hit_cd;

    //---------------------------------
    string Name;
    int Hp;
    int Hp_max;
    /// <summary>
    /// Def_all_value is the base defence, Def_all_temp the current one (halved while
    /// Debuff_def_on), and Def_all the damage-reduction fraction derived from it.
    /// </summary>
    int Def_all_value;
    int Def_all_temp;
    float Def_all;

    public Animator Npc_an;

    int Behit_crit;
    int Behit_atk;

    /// <summary>
    /// Set by any damaging hit; forces the near-range logic and lets the soldier engage even when
    /// the player is far. Its timer isn't reset by later hits, so it clears 5 s after it started
    /// counting, not after the last hit.
    /// </summary>
    bool BeHit_InOut;
    float BeHit_InOut_timer;

    bool Debuff_def_on;
    float Debuff_def_timer;

    bool Debuff_dizzy_on;
    float Debuff_dizzy_timer;

    public GameObject Effect_dead;


    /// <summary>
    /// Only ever set true in this class, so the nearest-slot release it guards in FixedUpdate runs
    /// at most once for this soldier.
    /// </summary>
    bool Out_on;
    bool Dead;
    float Dead_timer;


    /// <summary>
    /// Taken from the shared Game.Tag_npc_ID counter; it forms gameObject.name, which the shared
    /// nearest and lock slots use as this soldier's key.
    /// </summary>
    int MyTag_npc_ID;
    /// <summary>
    /// Which target to chase: 1 to 3 pick the matching Game.Apc position, any other value the
    /// player.
    /// </summary>
    int Tag_Apc_ID;
    Vector3 Tag_V3;
    /// <summary>
    /// Starting this at 0 to 9 means the first target re-roll comes after 11 to 20 s.
    /// </summary>
    float Tag_Apc_ID_ReTurn_Timer;

	// Use this for initialization
	void Start () 
	{
        Name = "士兵";
        Hp_max = 1500;
        Hp = Hp_max;
        Def_all_value = 100;
        // Def_all_temp is still 0 here, so this yields 0 for a nonzero Game.Game_Def; LateUpdate
        // recomputes it every frame.
        Def_all = ((float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp));
        See_Num = 5;
        Start_v3 = transform.position;
        // Integer Range excludes the upper bound, so this is -100 to 99 and the z component below
        // is -1.00 to 0.99.
        RotV3_z_temp = UnityEngine.Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, (RotV3_z_temp / 100));
        // Writes that value straight into the quaternion's z component, keeping the current x, y
        // and w.
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        // Random head starts of 0 to 1.99 s, so soldiers placed together don't switch between
        // firing and moving in step.
        Move_timer = UnityEngine.Random.Range(0, 200) / 100f;
        Move_timer2 = UnityEngine.Random.Range(0, 200) / 100f;

        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Firing = false;

        RD_on = false;

        Dead = false;


        Game.Tag_npc_ID++;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;

        Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range(0, 10);


    }

    /// <summary>
    /// Pushes name, Hp and the debuff flags to the shared state tip.
    /// </summary>
    void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);
    }

	void LateUpdate () 
    {
        if (!UI_fire.UI_open)
        {
            if(!Dead)
            {
                // toPlayer_V3 starts at 0, so the first frame always takes the near branch;
                // afterwards, while far, distances refresh once a second via timer.
                if (toPlayer_V3 > Game.SeeOut && !BeHit_InOut)
                {
                    SeeOut = true;
                    if ((timer += Time.deltaTime) >= 1.0f)
                    {
                        timer = 0.0f;
                        toStart_V3_max = Game.Npc_toStartMax;
                        
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));

                       
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));

                    }

                }

                // Runs each frame while the player is within Game.SeeOut or the soldier was
                // recently hit, recomputing distances to the player, the current target and home.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut)
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));


                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x) + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));

                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));


                    // Claims the shared nearest-NPC slot when closer than the recorded nearest,
                    // and keeps the recorded distance current while it owns the slot.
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




                    if (!RD_on)
                    {
                        Speed = 0.5f;
                    }

                    if (RD_on)
                    {
                        Speed = -0.8f;
                    }

                    
                    




                    // Engage when the player is within See_Num (5), or right after a hit, provided
                    // the soldier is inside its leash and not locked by Seeing_on. Example: player
                    // at 4, home 3 away, leash 10 → Seeing turns true and the 3 s lock starts.
                    if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on) || (BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on))
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }

                    // Disengage when over 20 from the player, past the leash, or once Game.Dead is
                    // set; a recent hit blocks this, so a shot soldier keeps fighting.
                    if (toPlayer_V3 > 20 || toStart_V3 > toStart_V3_max || Game.Dead)
                    {
                        if (!Seeing_on && !BeHit_InOut)
                        {
                            Seeing = false;
                            Seeing_on = true;
                        }

                    }

                    if (BeHit_InOut)
                    {
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5.0f)
                        {
                            BeHit_InOut_timer = 0f;
                            BeHit_InOut = false;
                        }
                    }

                    // While Game.InTown the soldier is pinned to its home pose every frame.
                    if (Game.InTown)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }

                    if (Seeing_on)
                    {
                        if ((Seeing_timer += Time.deltaTime) >= 3.0f)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0.0f;
                        }
                    }



                }


                // Trigger damage or healing can leave Hp below 0 or above Hp_max until this line
                // clamps it.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);

                // Reduction = defence / (Game_Def + defence). With Game_Def 100, defence 100 gives
                // 0.5 and the debuffed 50 gives about 0.33. It uses Def_all_temp from the previous
                // frame, so a debuff starting or ending changes Def_all one frame later.
                Def_all = ((float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp));

                if (Debuff_def_on)
                {
                    Def_all_temp = Def_all_value / 2;

                    if ((Debuff_def_timer += Time.deltaTime) >= 5.0f)
                    {
                        Debuff_def_timer = 0.0f;
                        Debuff_def_on = false;
                    }
                }

                if (!Debuff_def_on)
                {
                    Def_all_temp = Def_all_value;
                }

                // While dizzy the "Dead" animation loops and FixedUpdate skips all movement and
                // firing; after 5 s it switches to "Behit".
                if (Debuff_dizzy_on)
                {
                    Npc_an.Play("Dead");

                    if ((Debuff_dizzy_timer += Time.deltaTime) >= 5.0f)
                    {
                        Debuff_dizzy_timer = 0.0f;
                        Debuff_dizzy_on = false;

                        Npc_an.Play("Behit");
                    }

                }
                    
                    
                

                if (Rot_temp == 0)
                {
                    if ((Rot_timer += Time.deltaTime) >= 5)
                    {
                        Rot_timer = 0;
                        Rot_temp = 1;
                    }
                }

                if (Rot_temp == 1)
                {
                    if ((Rot_timer += Time.deltaTime) >= 5)
                    {
                        Rot_timer = 0;
                        Rot_temp = 0;
                    }
                }



                // Move_timer2 only advances while Firing, so every 6 s of firing triggers a move;
                // Move_timer also clears a Move set by FixedUpdate, though FixedUpdate may set it
                // again next step.
                if (Firing)
                {
                    if ((Move_timer2 += Time.deltaTime) >= 6)
                    {
                        Move_timer2 = 0;
                        Move = true;
                    }
                }

                if (Move)
                {

                    if ((Move_timer += Time.deltaTime) >= 2)
                    {
                        Move_timer = 0;
                        Move = false;
                    }

                }



               
            }


            // Sits outside the !Dead block yet runs once, since Dead is set here. Releases the
            // nearest slot, spawns the effect, retags the object, refreshes the tip and destroys
            // it after Game.Npc_DestroyTimer seconds.
            if (Hp <= 0 && !Dead)
            {
                Game.ReTurnNpcV3(gameObject.name);

                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                gameObject.tag = "Scene_bian";
                NpcView();
                Dead = true;




                Npc_an.Play("Dead");
                Destroy(gameObject, Game.Npc_DestroyTimer);
            }

        }
	
	}

    void FixedUpdate()
    {


        // Skips everything while the UI is open, the soldier is dead, NPC dialogue is showing, the
        // player is far (SeeOut) or the soldier is dizzy.
        if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on && !SeeOut && !Debuff_dizzy_on)
        {
            // Disengaged and over 30 away: teleport home rather than walk.
            if (!Seeing && toPlayer_V3 > 30)
            {
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                RD_on = false;
                if (!Firing && !Move)
                {
                    Npc_an.Play("Wait");
                }
                if (!Out_on)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
            }


            // Parsed as (!Seeing && toPlayer_V3 <= 30) || Game.Dead, so after the player dies this
            // walk-home branch runs even if Seeing is still true.
            if (!Seeing && toPlayer_V3 <= 30 || Game.Dead)
            {
                if (!Out_on)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }


                // Walks only while more than 0.1 from home on either axis, which also keeps the
                // atan below clear of 0/0.
                if (transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1 || transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1)
                {





                    // 57.29578 equals Mathf.Rad2Deg. The ±90 turns the bearing into a z rotation
                    // for a body moving along local up. Example: home to the right, dy 0 and dx
                    // negative, atan 0, minus 90 gives -90, which points up toward the right. When
                    // dx is 0 the float division gives ±Infinity and atan ±90, so straight up or
                    // down still works.
                    Tank_rot_z_temp = (57.29578f * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x)));
                    if (transform.position.x - Start_v3.x < 0)
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp - 90;
                    }


                    else
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp + 90;
                    }


                    Tank_rot_z = Tank_rot_z_temp;

                    RD_on = false;

                    // Walks unless firing in place; Move overrides Firing.
                    if (!Firing || Move)
                    {
                        Npc_an.Play("Run");

                        // Turns at most 100 degrees per second; Time.deltaTime inside FixedUpdate
                        // is the fixed step length.
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);  //方向+ 速度
                    }

                }

                // The turret turns toward the walking direction.
                Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));







            }

            if (Seeing && !Game.Dead)
            {
                // An APC case whose position equals Game.Null_V3 passes to the next ID and keeps
                // the old Tag_V3 for that step; case 3 passes to 0, and 0 or any other value
                // targets the player, so with no APCs the player is chosen within three steps.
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


                // Every 11 to 20 s, pick a random target ID of 0 to 3 (upper bound excluded) and a
                // new random timer start.
                if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20.0f)
                {
                    Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range(0, 10);
                    Tag_Apc_ID = UnityEngine.Random.Range(0, 4);
                }


                // Same bearing conversion as the walk-home path, now toward Tag_V3.
                Tank_rot_z_temp = (57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x)));
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Tank_rot_z_temp = Tank_rot_z_temp - 90;
                }

                else
                {
                    Tank_rot_z_temp = Tank_rot_z_temp + 90;
                }




                // Bands use integer division of See_Num: with 5 the cut points are 5, 2, 1 and 1.
                // Beyond 5 the soldier runs straight at the target and stops firing.
                if (toTag_V3 > See_Num)
                {
                    Tank_rot_z = Tank_rot_z_temp;
                    Firing = false;
                    RD_on = false;
                    Move = true;
                }

                // Between 2 and 5 the heading is 30 degrees off the bearing on the Rot_temp side;
                // the soldier fires when not moving and walks otherwise.
                if (toTag_V3 > See_Num / 2 && toTag_V3 <= See_Num)
                {
                    switch (Rot_temp)
                    {
                        case 0:
                            Tank_rot_z = Tank_rot_z_temp + 30;
                            break;

                        case 1:
                            Tank_rot_z = Tank_rot_z_temp - 30;
                            break;


                    }

                    if (!Move)
                    {
                        RD_on = false;
                        Firing = true;
                    }
                    if (!Firing)
                    {
                        Move = true;
                    }

                }

                // Between 1 and 2 the offset is 60 degrees, and moving sets RD_on so the soldier
                // backs away at that angle.
                if (toTag_V3 <= See_Num / 2 && toTag_V3 > See_Num / 3)
                {
                    switch (Rot_temp)
                    {
                        case 0:
                            Tank_rot_z = Tank_rot_z_temp + 60;
                            break;

                        case 1:
                            Tank_rot_z = Tank_rot_z_temp - 60;
                            break;

                    }



                    if (!Move)
                    {
                        Firing = true;
                        RD_on = false;
                    }
                    if (!Firing)
                    {
                        Move = true;
                    }
                    if (Move)
                    {
                        RD_on = true;
                    }

                }



                // See_Num / 3 and See_Num / 4 are both 1 when See_Num is 5, so no distance falls
                // in this band at that value.
                if (toTag_V3 <= See_Num / 3 && toTag_V3 > See_Num / 4)
                {
                    switch (Rot_temp)
                    {
                        case 0:
                            Tank_rot_z = Tank_rot_z_temp + 100;
                            break;

                        case 1:
                            Tank_rot_z = Tank_rot_z_temp - 100;
                            break;


                    }



                    if (!Move)
                    {
                        Firing = true;


                    }
                    if (!Firing)
                    {
                        Move = true;
                    }

                    if (Move)
                    {
                        RD_on = true;
                    }
                }

                // Within 1 the heading is the plain bearing, and moving sets RD_on so the soldier
                // backs straight away.
                if (toTag_V3 <= See_Num / 4)
                {
                    switch (Rot_temp)
                    {
                        case 0:
                            Tank_rot_z = Tank_rot_z_temp ;
                            break;

                        case 1:
                            Tank_rot_z = Tank_rot_z_temp;
                            break;


                    }



                    if (!Move)
                    {
                        Firing = true;


                    }
                    if (!Firing)
                    {
                        Move = true;
                    }

                    if (Move)
                    {
                        RD_on = true;
                    }
                }

                // Firing without Move holds position; otherwise turn and move along the heading at
                // the Speed set in the last LateUpdate.
                if (!Firing || Move)
                {
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);  //方向+ 速度

                    Npc_an.Play("Run");

                }




                // The turret aims straight at the target, without the strafe offset the body uses.
                Paotai_rot_z = (57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x)));

                if (transform.position.x - Tag_V3.x < 0)
                {
                    Paotai_rot_z = Paotai_rot_z - 90;
                }


                else
                {
                    Paotai_rot_z = Paotai_rot_z + 90;
                }


                Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 300 * Time.deltaTime));




                // Shoots only while standing in Firing mode; Hit_cd keeps its value across pauses,
                // so the first shot after a move can come sooner than 0.2 s.
                if (Firing && !Move)
                {

                    if ((Hit_cd += Time.deltaTime) >= 0.2)
                    {
                        Instantiate(Bullet, Hitdian.transform.position, Hitdian.transform.rotation);

                        fire_an.Play("fire");


                        Npc_an.Play("Hit");

                        Hit_cd = 0;
                    }


                }


            }





        }














    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if(!Dead)
        {
            // Player weapon hits roll 0 to 100 inclusive and crit when at or below Game.Crit, so
            // Crit 10 gives 11 in 101. Normal damage is Player_Atk*(1-Def_all)+Player_AtkDef and a
            // crit multiplies both parts by 1.5. Example: Atk 200, Def_all 0.5, AtkDef 10 gives
            // 110, or 160 on a crit; the minimum is 1.
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;

                Behit_crit = UnityEngine.Random.Range(0, 101);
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



                // The hit animation is skipped while firing, so the shooting animation isn't cut
                // off.
                if (!Firing)
                {
                    Npc_an.Play("Behit");
                }


                NpcView();
            }


            // APC hits have no crit roll and no flat bonus: Apc_Atk*(1-Def_all), at least 1.
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;

                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);

                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);

                if (!Firing)
                {
                    Npc_an.Play("Behit");
                }


                NpcView();
            }




            //锁定了敌人暴击
            if (other.CompareTag("Player_Zhupao_Hit"))
            {

                //锁定了，在10%概率暴击
                int Crit_p = 100;
                // Runs in addition to the damage block above, so a Player_Zhupao_Hit can deal a
                // second amount. Crit_p is 0 with chance 1 in 20 unlocked, and that bonus is half
                // Player_Atk with no defence applied, e.g. 100 for Atk 200.
                if (!Player.Lock_Tag_UI_on)
                {
                    Crit_p = UnityEngine.Random.Range(0, 20);
                }

                if (Player.Lock_Tag_UI_on)
                {
                    Crit_p = UnityEngine.Random.Range(0, 10);
                }




                if (Crit_p == 0)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }


                NpcView();
            }


            // Each armour-debuff trigger restarts the full 5 s; LateUpdate halves defence while it
            // lasts.
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);

                Debuff_def_on = true;
                Debuff_def_timer = 0;

                NpcView();
            }

            // Each dizzy trigger restarts the full 5 s; NpcView passes the flag to the tip.
            if (other.CompareTag("Player_debuff_dizzy"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position, 0);

                Debuff_dizzy_on = true;
                Debuff_dizzy_timer = 0;

                NpcView();
            }

            // A heal can push Hp above Hp_max until LateUpdate clamps it, and it doesn't set
            // BeHit_InOut.
            if (other.CompareTag("Npc_buff_hpup"))
            {
                Hp = Hp + Game.Npc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);

                if (!Firing)
                {
                    Npc_an.Play("Behit");
                }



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
    /// While the player's lock UI is on, clicking a living soldier stores its name as the shared
    /// lock target.
    /// </summary>
    void OnMouseDown()
    {
        if (!UI_fire.UI_open)
        {
            if (Player.Lock_Tag_UI_on)
            {
                if (!Dead)
                {
                    Game.TagLock_NpcName = gameObject.name;
                }
            }


        }
    }



}
