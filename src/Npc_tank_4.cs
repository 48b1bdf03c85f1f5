/*
 * Runs one enemy tank in a top-down 2D Unity scene. LateUpdate measures how far the tank is from
 * the player, its current target and its home point, decides whether it is aware of the player,
 * and ticks the reverse and debuff timers. It also handles death and loot, once. FixedUpdate reads
 * those flags and distances to teleport the tank home, drive it home, or chase, circle and shoot
 * at a target. The trigger callbacks feed both loops by setting the hit, debuff and reverse flags
 * and by subtracting damage from Hp, and the static Game and UI_fire state links the tank to the
 * player, the Apcs and the interface.
 */
using UnityEngine;

public class Npc_tank_4 : MonoBehaviour
{
    /// <summary>
    /// Home point captured in Start. The tank teleports or drives back here, and its leash distance
    /// toStart_V3 is measured from it.
    /// </summary>
    private Vector3 Start_v3;
    private Vector3 Start_Rotv3;
    private float RotV3_z_temp;
    private float toStart_V3;
    private float toStart_V3_max;
    private bool Seeing;
    private float Seeing_timer;
    /// <summary>
    /// Latch set whenever Seeing is decided. While it is true, LateUpdate will not decide Seeing
    /// again, and it clears itself after 3 seconds.
    /// </summary>
    private bool Seeing_on;
    /// <summary>
    /// Awareness radius of 20. In FixedUpdate, integer division turns it into the chase bands 10
    /// (See_Num / 2) and 6 (See_Num / 3).
    /// </summary>
    private int See_Num;
    private bool Firing;
    private float toPlayer_V3;
    private float toTag_V3;
    //MOVE
    private float Tank_rot_z;
    private float Tank_rot_z_temp;
    //AUTO
    public GameObject Paotai_rot;
    private float Paotai_rot_z;
    private float Speed;
    /// <summary>
    /// True during the one-second reverse that follows lasting contact with an obstacle; Speed is
    /// then -1 instead of 1.5.
    /// </summary>
    private bool Speed_RD;
    /// <summary>
    /// Either 0 or 1, and picks which side the ±30/60/90 degree heading offsets go. It is flipped
    /// in OnTriggerEnter2D.
    /// </summary>
    private int Rot_temp;
    private bool Rot_temp_on;
    /// <summary>
    /// Set while the tank touches an obstacle. RD_on_timer counts the contact time and RD_on_timer2
    /// (1 or 2 seconds) is the threshold for reversing.
    /// </summary>
    private bool RD_on;
    private float RD_on_timer;
    private float RD_on_timer2;
    private float RD_timer;
    public GameObject Effect_track;
    private float Track_timer;
    public Animator fire1_an;
    public GameObject Hitdian;
    public GameObject Bullet;
    private float Hit_cd;
    //STATE
    private string Name;
    private int Hp;
    private int Hp_max;
    private int Def_all_value;
    private int Def_all_temp;
    /// <summary>
    /// Fraction of incoming damage absorbed, Def_all_temp / (Game.Game_Def + Def_all_temp).
    /// </summary>
    private float Def_all;
    public Animator Behit_di, Behit_top;
    private int Behit_crit, Behit_atk;
    private bool BeHit_InOut;
    /// <summary>
    /// Set by any damaging hit. It keeps the tank in the near branch and lets it become aware
    /// regardless of range, for 5 seconds.
    /// </summary>
    private float BeHit_InOut_timer;
    private bool Debuff_move_on, Debuff_auto_on, Debuff_def_on;
    private float Debuff_move_timer, Debuff_auto_timer, Debuff_def_timer;
    public GameObject Effect_dead;
    public GameObject Tank_di, Tank_top;
    public GameObject Tank_dead_di, Tank_dead_top;
    /// <summary>
    /// Makes sure Game.ReTurnNpcV3 is called just once per return home; it is cleared again when
    /// the tank becomes aware.
    /// </summary>
    private bool Out_on;
    //DEAD
    private bool Dead;
    private float Dead_timer;
    private int Exp;
    private int Gold;
    //TAG
    private int MyTag_npc_ID;
    /// <summary>
    /// 0 means chase the player, 1 to 3 mean chase Apc1 to Apc3.
    /// </summary>
    private int Tag_Apc_ID;
    private Vector3 Tag_V3;
    private float Tag_Apc_ID_ReTurn_Timer;
    /// <summary>
    /// Starts at 1, so the first far-branch pass refreshes the distances at once.
    /// </summary>
    private float timer = 1.0f;
    /// <summary>
    /// True while the player is beyond Game.SeeOut; FixedUpdate skips all movement then.
    /// </summary>
    private bool SeeOut = true;

    void Start()
    {
        Name = "M3轻型坦克";
        Hp_max = 5000;
        Def_all_value = 380;
        // Def_all_temp is still 0 at this point, so Def_all begins at 0 and LateUpdate recomputes
        // it each frame.
        Def_all = (float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp);
        Hp = Hp_max;
        Exp = 1050;
        Gold = 220;
        See_Num = 20;

        Start_v3 = transform.position;
        // The integer Random.Range gives -100..99, so the quaternion's z component is set directly
        // to a value from -1.00 to 0.99.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        // An integer range that excludes the upper bound, so 1 or 2 seconds; Rot_temp below is 0
        // or 1.
        RD_on_timer2 = Random.Range(1, 3);
        Rot_temp = Random.Range(0, 2);

        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Firing = false;
        Speed_RD = false;
        Rot_temp_on = false;
        RD_on = false;
        BeHit_InOut = false;
        Out_on = false;
        Dead = false;

        // Bumps the shared counter so each tank gets its own ID and the name "Npc_<id>". Game
        // matches this name for the nearest and locked targets.
        Game.Tag_npc_ID = Game.Tag_npc_ID + 1;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;
        // Integer 0..9. Because retargeting fires at 20, the first target change comes after 11 to
        // 20 seconds of chasing.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);

    }
    private void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, Debuff_move_on, Debuff_auto_on, false);

    }
    void LateUpdate()
    {
        // Nothing at all runs while UI_fire.UI_open is set, including the death check.
        if (!UI_fire.UI_open)
        {
            if (!Dead)
            {
                // Far branch. While the player is beyond Game.SeeOut and the tank was not hit
                // recently, the distances are refreshed only once a second. toPlayer_V3 starts at
                // 0, so the first frame takes the near branch.
                if (toPlayer_V3 > Game.SeeOut && !BeHit_InOut)
                {
                    SeeOut = true;
                    if (((timer += Time.deltaTime)) >= 1)
                    {
                        timer = 0;
                        toStart_V3_max = Game.Npc_toStartMax;
                        // Plain 2D distance on x and y; z is ignored. The same formula is used for
                        // every distance below.
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - this.transform.position.x) * (Start_v3.x - this.transform.position.x) + (Start_v3.y - this.transform.position.y) * (Start_v3.y - this.transform.position.y));
                    }
                }
                // Near branch, recomputed every frame. toTag_V3 uses the Tag_V3 set by
                // FixedUpdate, so it trails the chosen target by a step.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut)
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - this.transform.position.x) * (Tag_V3.x - this.transform.position.x) + (Tag_V3.y - this.transform.position.y) * (Tag_V3.y - this.transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - this.transform.position.x) * (Start_v3.x - this.transform.position.x) + (Start_v3.y - this.transform.position.y) * (Start_v3.y - this.transform.position.y));
                    
                    // Claims the shared nearest-NPC record when at least as close as the stored
                    // one, and keeps it current while this tank already owns it.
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
                    // After 1 or 2 seconds of continuous contact, the tank switches to reverse and
                    // draws a new threshold for the next contact.
                    if (RD_on)
                    {
                        if ((RD_on_timer += Time.deltaTime) >= RD_on_timer2)
                        {
                            RD_on_timer = 0;
                            Speed_RD = true;
                            RD_on = false;
                            RD_on_timer2 = Random.Range(1, 3);
                        }
                    }
                    // Forward speed is 1.5. In reverse the speed is -1 for 1 second, then it
                    // returns to forward.
                    if (!Speed_RD)
                    {
                        Speed = 1.5f;
                    }
                    if (Speed_RD)
                    {
                        Speed = -1f;
                        if ((RD_timer += Time.deltaTime) >= 1)
                        {
                            RD_timer = 0;
                            Speed_RD = false;
                        }
                    }


                    // Becomes aware when the player is within See_Num, or the tank was just hit,
                    // provided it is still inside its leash and the latch is free.
                    if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on) || (BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on))
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // Loses awareness when out of range, off the leash or the player is dead,
                    // unless the latch is set or a hit is recent. Since the block above sets the
                    // latch, awareness gained this frame cannot be dropped in the same frame.
                    if ((toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead))
                    {
                        if (!Seeing_on && !BeHit_InOut)
                        {
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }
                    if (BeHit_InOut)
                    {
                        // The hit window closes 5 seconds after it opened. Further hits while it
                        // is open do not restart it, because the timer resets only on expiry.
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5)
                        {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }
                    // While the player is in town, the tank is pinned to its home position and
                    // stored rotation.
                    if (Game.InTown)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }
                    // Releases the awareness latch 3 seconds after it was set, so Seeing can be
                    // decided again.
                    if (Seeing_on)
                    {
                        if ((Seeing_timer += Time.deltaTime) >= 3)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }
                    }

                    // Live sprites are shown and wreck sprites hidden, on each near-branch frame.
                    Tank_di.GetComponent<SpriteRenderer>().color = new Color(1F, 1F, 1F, 1F);
                    Tank_top.GetComponent<SpriteRenderer>().color = new Color(1F, 1F, 1F, 1F);
                    Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                    Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                }

                // Trims any healing from Npc_buff_spup that went past Hp_max, and keeps damage
                // from going below 0.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                // Uses the Def_all_temp from the previous frame, so a defence debuff counts one
                // frame late. For example, if Game_Def were 620: 380/1000 = 0.38 normally, and
                // with the debuff 190/810 ≈ 0.23.
                Def_all = (float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp);
                if (Debuff_def_on == true)
                {
                    // The armour debuff halves defence (380 → 190) for 5 seconds from its last
                    // application.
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
                // The turret debuff lasts 3 seconds and the engine debuff lasts 5; each timer
                // resets on expiry.
                if (Debuff_auto_on == true)
                {
                    if ((Debuff_auto_timer += Time.deltaTime) >= 3)
                    {
                        Debuff_auto_timer = 0;
                        Debuff_auto_on = false;
                    }
                }
                if (Debuff_move_on == true)
                {
                    if ((Debuff_move_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_move_timer = 0;
                        Debuff_move_on = false;
                    }
                }
            }
            //SAVE
            if (Hp <= 0 && !Dead)
            {
                // Death block. Setting Dead at its end keeps it from running again, and it also
                // stops the logic above and FixedUpdate.
                Tank_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_top.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(1F, 1F, 1F, 1F);
                Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(1F, 1F, 1F, 1F);
                // Frees the nearest-NPC record, then spawns the death effect, shakes the camera
                // and records the kill and its rewards.
                Game.ReTurnNpcV3(gameObject.name);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                Game.SaveNpcDead("tank_4", false);
                Game.GetCold(Gold);
                Game.ExpUp(Exp);
                // Retagged as "Scene", so tanks using this same trigger logic treat the wreck as
                // an obstacle and reverse off it.
                gameObject.tag = "Scene";
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, this.transform.position, 1);
                // Drop roll. Values 0 to 2 (1 in 40 each) give Screw, Scrap or Gasoline. The other
                // 37 cases roll 0 to 9, giving each of three more items a 37/400 chance or
                // nothing.
                switch (Random.Range(0, 40))
                {
                    case 0: Game_Items.Get_Items("Items_Screw", 1, false); break;
                    case 1: Game_Items.Get_Items("Items_Scrap", 1, false); break;
                    case 2: Game_Items.Get_Items("Items_Gasoline", 1, false); break;
                    default:
                        {
                            switch (Random.Range(0, 10))
                            {
                                case 0: Game_Items.Get_Items("Items_OldElectron", 1, false); break;
                                case 1: Game_Items.Get_Items("Items_Pebble", 1, false); break;
                                case 2: Game_Items.Get_Items("Items_Armoredbag1", 1, false); break;
                            }
                            break;
                        }
                }
                NpcView();
                Dead = true;
                // The wreck stays for Game.Npc_DestroyTimer seconds before removal.
                Destroy(gameObject, Game.Npc_DestroyTimer);
            }
        }
    }
    void FixedUpdate()
    {
        // Movement also stops during NPC dialogue and while SeeOut is set. Time.deltaTime here
        // returns the fixed step.
        if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on && !SeeOut)
        {
            //MOVE
            if (Seeing == false && toPlayer_V3 > 30)
            {
                // Not aware and the player is farther than 30: the tank is snapped home every step
                // instead of driving.
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                if (Out_on == false)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
            }
            // Not aware with the player within 30, or the player dead: the tank drives itself back
            // home.
            if ((Seeing == false && toPlayer_V3 <= 30) || Game.Dead)
            {
                if (Out_on == false)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
                // Only drives while more than 0.1 away from home on either axis, so it stops
                // inside a small box instead of circling the point.
                if (transform.position.x > Start_v3.x + 0.1f || transform.position.y > Start_v3.y + 0.1f || transform.position.x < Start_v3.x - 0.1f || transform.position.y < Start_v3.y - 0.1f)
                {
                    // Radians to degrees, then ±90 so the sprite's up axis faces the point.
                    // Example: tank directly above home gives dy/0 = +∞, atan = 90, dx not < 0, so
                    // 90 + 90 = 180, facing down toward home.
                    Tank_rot_z_temp = 57.29578F * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
                    if (transform.position.x - Start_v3.x < 0)
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp - 90;
                    }
                    else
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp + 90;
                    }
                    // While reversing, the heading is offset by 30 degrees to one side so the
                    // backing tank swings away from the obstacle.
                    if (!Speed_RD)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                    }
                    if (Speed_RD)
                    {
                        switch (Rot_temp)
                        {
                            case 0: Tank_rot_z = Tank_rot_z_temp + 30; break;
                            case 1: Tank_rot_z = Tank_rot_z_temp - 30; break;
                        }
                    }
                    if (!Debuff_move_on)
                    {
                        // Turns at most 40 degrees per second toward the heading and moves along
                        // its local up axis, backwards when Speed is -1. The engine debuff freezes
                        // both.
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 40 * Time.deltaTime));
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        // Spawns a track mark every 0.3 seconds of movement.
                        if ((Track_timer += Time.deltaTime) >= 0.3)
                        {
                            Track_timer = 0;
                            Instantiate(Effect_track, transform.position, transform.rotation);
                        }
                    }
                }
            }
            //MOVE
            if (Seeing == true && !Game.Dead)
            {
                // Aware: clears Out_on so the next return home notifies Game again.
                Out_on = false;
                // Each Apc slot whose position equals Game.Null_V3 passes to the next slot (1 → 2
                // → 3 → player). A valid slot keeps its Tag_V3 updated each step.
                switch (Tag_Apc_ID)
                {
                    case 1:
                        {
                            if (Game.Apc1_V3 != Game.Null_V3) { Tag_V3 = Game.Apc1_V3; }
                            if (Game.Apc1_V3 == Game.Null_V3) { Tag_Apc_ID = 2; }
                            break;
                        }
                    case 2:
                        {
                            if (Game.Apc2_V3 != Game.Null_V3) { Tag_V3 = Game.Apc2_V3; }
                            if (Game.Apc2_V3 == Game.Null_V3) { Tag_Apc_ID = 3; }
                            break;
                        }
                    case 3:
                        {
                            if (Game.Apc3_V3 != Game.Null_V3) { Tag_V3 = Game.Apc3_V3; }
                            if (Game.Apc3_V3 == Game.Null_V3) { Tag_Apc_ID = 0; }
                            break;
                        }
                    default:
                        {
                            Tag_V3 = Game.Player_V3;
                            break;
                        }
                }
                // Every 11 to 20 seconds a new target from 0 to 3 is drawn at random; an absent
                // Apc then falls through the chain above.
                if (((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime)) >= 20)
                {
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0, 4);
                }
                // Same heading formula as the return home, aimed at Tag_V3.
                Tank_rot_z_temp = 57.29578F * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Tank_rot_z_temp = Tank_rot_z_temp - 90;
                }
                else
                {
                    Tank_rot_z_temp = Tank_rot_z_temp + 90;
                }
                if (!Speed_RD)
                {
                    // Beyond 10 it drives straight at the target. Between 6 and 10 it angles 60
                    // degrees off and may fire, and at 6 or less it turns 90 degrees to circle
                    // broadside and may fire.
                    if (toTag_V3 > See_Num / 2)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                    }
                    if (toTag_V3 <= See_Num / 2 && toTag_V3 > See_Num / 3)
                    {
                        switch (Rot_temp)
                        {
                            case 0: Tank_rot_z = Tank_rot_z_temp + 60; break;
                            case 1: Tank_rot_z = Tank_rot_z_temp - 60; break;
                        }
                        Firing = true;
                    }
                    if (toTag_V3 <= See_Num / 3)
                    {
                        switch (Rot_temp)
                        {
                            case 0: Tank_rot_z = Tank_rot_z_temp + 90; break;
                            case 1: Tank_rot_z = Tank_rot_z_temp - 90; break;
                        }
                        Firing = true;
                    }
                }
                // Reversing overrides the bands with a 30 degree offset and cancels any pending
                // shot.
                if (Speed_RD)
                {

                    switch (Rot_temp)
                    {
                        case 0: Tank_rot_z = Tank_rot_z_temp + 30; break;
                        case 1: Tank_rot_z = Tank_rot_z_temp - 30; break;
                    }
                    Firing = false;
                }
                //MOVE
                if (!Debuff_move_on)
                {
                    // Chasing turns faster than returning home: 100 degrees per second.
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    if ((Track_timer += Time.deltaTime) >= 0.3)
                    {
                        Track_timer = 0;
                        Instantiate(Effect_track, transform.position, transform.rotation);
                    }
                }
                //AUTO
                Paotai_rot_z = 57.29578F * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                // The turret heading is computed from the tank centre to the target with the same
                // ±90 correction.
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Paotai_rot_z = Paotai_rot_z - 90;
                }
                else
                {
                    Paotai_rot_z = Paotai_rot_z + 90;
                }
                if (!Debuff_auto_on)
                {
                    // The turret rotates in world space at up to 300 degrees per second,
                    // independently of the hull. The turret debuff holds it still.
                    Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 300 * Time.deltaTime));
                }
                // Hit_cd grows every aware step because the += runs first. After 3 seconds, a shot
                // needs Firing and a turret aim within 10 degrees of the target; a shot resets
                // both.
                if ((Hit_cd += Time.deltaTime) >= 3 && Firing && Vector3.Angle(Tag_V3 - transform.position, Paotai_rot.transform.up) <= 10)
                {
                    Instantiate(Bullet, Hitdian.transform.position, Hitdian.transform.rotation);
                    fire1_an.Play("fire");
                    Hit_cd = 0;
                    Firing = false;
                }
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!Dead)
        {
            //RD
            if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                // Touching an obstacle, another tank, the player or an Apc starts the reverse
                // countdown in LateUpdate.
                RD_on = true;
            }
            //BeHit      
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;
                // The integer roll is 0..100 inclusive, and a crit is a roll ≤ Game.Crit, so a
                // Crit of 10 gives 11 chances in 101.
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit)
                {
                    // Normal hit: Player_Atk reduced by defence, plus an unreduced flat bonus,
                    // never below 1. Example: 1000 × (1 - 0.38) + 50 = 670.
                    Behit_atk = Mathf.Clamp((int)((float)Game.Player_Atk * (1 - Def_all) + (float)Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)
                {
                    // Crit: both parts ×1.5. The same example gives 930 + 75 = 1005.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }
                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();
            }
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                // Apc shots have no crit and no flat bonus, only Apc_Atk reduced by defence.
                Behit_atk = Mathf.Clamp((int)((float)Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();
            }
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                // Extra chance on main-gun hits, added to the damage above. a starts at 100, so
                // the bonus happens only on a roll of 0: 1 in 20, or 1 in 10 with lock targeting
                // on. The bonus is half of Player_Atk and ignores defence.
                int a = 100;
                if (!Player.Lock_Tag_UI_on)
                {
                    a = Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on)
                {
                    a = Random.Range(0, 10);
                }
                if (a == 0)
                {
                    Behit_atk = Mathf.Clamp((int)((float)Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                // Each debuff hit resets its timer, so repeated hits extend the debuff, not stack
                // it.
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
            if (other.CompareTag("Player_debuff_move"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position, 0);
                Debuff_move_on = true;
                Debuff_move_timer = 0;
                NpcView();
            }
            if (other.CompareTag("Npc_buff_spup"))
            {
                // Healing can push Hp above Hp_max until LateUpdate clamps it.
                Hp = Hp + Game.Npc_buff_spup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, transform.position, 0);
                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();
            }
            //AI
            if (Rot_temp_on == false && Rot_temp == 0)
            {
                // Flips the side once per contact. Setting Rot_temp_on stops the second if from
                // flipping it back, and further flips wait until OnTriggerExit2D clears it. Any
                // trigger entry, such as a shot, can cause the flip.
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
    private void OnTriggerExit2D(Collider2D other)
    {
        // Leaving an obstacle cancels the reverse countdown and allows the next side flip; a
        // reverse already under way still runs its second. This runs even after death.
        if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))
        {
            RD_on = false;
            RD_on_timer = 0;
            Rot_temp_on = false;
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (!Dead)
        {

        }
    }
    private void OnMouseDown()
    {
        // Clicking the tank while lock targeting is on marks it as the locked target by name.
        if (!UI_fire.UI_open && Player.Lock_Tag_UI_on && !Dead)
        {
            Game.TagLock_NpcName = gameObject.name;
        }
    }
}
