/*
 * Drives one enemy tank NPC. It idles at its spawn point, chases and shoots a target once the
 * player comes near or hits it, backs off after bumping into things, and on death pays out rewards
 * and turns into a wreck. LateUpdate does the per-frame bookkeeping: it measures distances,
 * decides the SeeOut and Seeing states, ticks the hit, reverse and debuff timers, and detects
 * death. FixedUpdate acts on the values LateUpdate last computed to steer the hull, aim the turret
 * and fire. The trigger callbacks apply damage, debuffs and heals, arm the reverse manoeuvre and
 * flip Rot_temp, which picks the side the tank veers to.
 */
using UnityEngine;
using UnityEngine.UI;

public class Npc_MarauderAtcTank : MonoBehaviour {

    /// <summary>
    /// Spawn position and the rotation chosen in Start; the tank is put back on them when
    /// Game.InTown is set or when it gives up a chase more than 30 units from the player.
    /// </summary>
    private Vector3 Start_v3;
    private Vector3 Start_Rotv3;
    private float RotV3_z_temp;
    /// <summary>
    /// Distance from the spawn point, and the leash limit read from Game.Npc_toStartMax; past the
    /// limit the tank stops noticing the player.
    /// </summary>
    private float toStart_V3;
    private float toStart_V3_max;

    /// <summary>
    /// True while the player is farther than Game.SeeOut and the tank has not been hit; FixedUpdate
    /// does nothing in that state, so distant tanks stand still.
    /// </summary>
    private bool SeeOut = true;

    /// <summary>
    /// Seeing chooses between chasing and returning home. Seeing_on is a 3-second latch set on
    /// every change, so Seeing cannot flip again until Seeing_timer reaches 3.
    /// </summary>
    private bool Seeing;
    private float Seeing_timer;
    private bool Seeing_on;

    /// <summary>
    /// Detection radius in world units; FixedUpdate also derives its firing bands from it by
    /// integer division (20 / 2 = 10, 20 / 3 = 6).
    /// </summary>
    private int See_Num;
    private bool Firing;

    /// <summary>
    /// Starts at 1 so that the first far-away frame measures distances at once instead of waiting a
    /// second.
    /// </summary>
    private float timer = 1;
    private float toPlayer_V3;
    private float toTag_V3;

    private float Tank_rot_z;
    private float Tank_rot_z_temp;

    /// <summary>
    /// Turret child object; it turns toward Tag_V3 on its own, separately from the hull.
    /// </summary>
    public GameObject Paotai_rot;
    private float Paotai_rot_z;
    /// <summary>
    /// Speed is 0.6 forward, or -0.3 while Speed_RD (reversing) is set. RD_on means a blocking
    /// contact is active, and RD_on_timer counts how long it has lasted against a random threshold
    /// of 1 or 2 seconds in RD_on_timer2.
    /// </summary>
    private float Speed;
    private bool Speed_RD;
    /// <summary>
    /// Rot_temp (0 or 1) picks which side the tank veers to when reversing or orbiting; Rot_temp_on
    /// makes it flip only once per contact.
    /// </summary>
    private int Rot_temp;
    private bool Rot_temp_on;
    private bool RD_on;
    private float RD_on_timer;
    private float RD_on_timer2;
    private float RD_timer;
    public GameObject Effect_track;
    private float Track_timer;

    public GameObject Bullet;
    public Animator fire1_an;
    public GameObject Hitdian1;
    /// <summary>
    /// Cannon cooldowns; each cannon fires when its value reaches 1, and the value is then reset to
    /// a random head start.
    /// </summary>
    private float Hit_cd1;
    public Animator fire2_an;
    public GameObject Hitdian2;
    private float Hit_cd2;

    public GameObject Bullet_track;
    public Animator fire1_an_track;
    public GameObject Hitdian1_track;
    private float Hit_cd1_track;
    public Animator fire2_an_track;
    public GameObject Hitdian2_track;
    private float Hit_cd2_track;

    private string Name;

    private int Hp;
    private int Hp_max;

    /// <summary>
    /// Def_all_value is the base armour, Def_all_temp is the armour in effect (halved by the
    /// defence debuff), and Def_all is the resulting damage reduction fraction.
    /// </summary>
    private int Def_all_value;
    private int Def_all_temp;
    private float Def_all;

    public Animator Behit_di;
    public Animator Behit_top;
    private int Behit_crit;
    private int Behit_atk;

    /// <summary>
    /// Set by any hit and cleared after 5 seconds; while it is true the tank stays awake and chases
    /// even when the player is outside See_Num. If it is already ticked in the inspector, Start
    /// sets the timer to -999, so it lasts about 1004 seconds of unpaused play.
    /// </summary>
    public bool BeHit_InOut;
    private float BeHit_InOut_timer;

    /// <summary>
    /// Debuff flags, each with its own timer. The move debuff lasts 5 s and freezes hull motion,
    /// the auto debuff lasts 3 s and freezes the turret, and the def debuff lasts 5 s and halves
    /// armour.
    /// </summary>
    private bool Debuff_move_on;
    private float Debuff_move_timer;
    private bool Debuff_auto_on;
    private float Debuff_auto_timer;
    private bool Debuff_def_on;
    private float Debuff_def_timer;

    public GameObject Effect_dead;
    public GameObject Tank_di;
    public GameObject Tank_top;
    public GameObject Tank_dead_di;
    public GameObject Tank_dead_top;
    /// <summary>
    /// Makes the return-home branches call Game.ReTurnNpcV3 only once per retreat; the chase branch
    /// clears it.
    /// </summary>
    private bool Out_on;
    private bool Dead;
    private float Dead_timer;

    private int Exp;
    private int Gold;

    /// <summary>
    /// Unique number taken from the shared Game.Tag_npc_ID counter. It is used to name the object
    /// "Npc_&lt;n&gt;", so Game's nearest-target and lock-on fields can refer to this tank by name.
    /// </summary>
    private int MyTag_npc_ID;

    /// <summary>
    /// Tag_Apc_ID selects the chase target: 0 is the player, 1 to 3 is an Apc slot, and any other
    /// value defers to Tag_NpcToTag_ID. Tag_V3 holds the chosen position, and the timer drives
    /// re-rolling.
    /// </summary>
    private int Tag_Apc_ID;
    private int Tag_NpcToTag_ID;
    private Vector3 Tag_V3;
    private float Tag_Apc_ID_ReTurn_Timer;

    void Start() {

        Name = "掠夺者攻城坦克";
        Hp_max = 10000;
        Hp = Hp_max;

        Def_all_value = 1600;
        // LateUpdate recomputes this every frame from the armour then in effect.
        Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

        Exp = 5000;
        Gold = 600;

        See_Num = 20;
        Start_v3 = transform.position;
        // Integer Random.Range excludes its maximum, so this gives -100..99. It is scaled to
        // -1.0..0.99 and written straight into the quaternion's z component, so tanks spawn with
        // varied facings.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        // The tank reverses after 1 or 2 seconds of contact, and Rot_temp starts as 0 or 1.
        RD_on_timer2 = Random.Range(1,3);
        Rot_temp = Random.Range(0, 2);

        SeeOut = true;

        Seeing = false;
        Seeing_on = false;
        Firing = false;
        Speed_RD = false;
        Rot_temp_on = false;
        RD_on = false;
        Out_on = false;
        if (BeHit_InOut) { BeHit_InOut_timer = -999; }
        Dead = false;

        // Increment-then-read gives each tank the next number and therefore a distinct object
        // name.
        Game.Tag_npc_ID++;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;
        // A chase re-rolls its target once this timer reaches 20, so starting it at 0..9 puts the
        // first re-roll 11 to 20 seconds into a chase.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);


    }
    /// <summary>
    /// Pushes the name, health and the three debuff flags to the stat panel; it is called after
    /// each change the player can see.
    /// </summary>
    void NpcView() //属性面板
    {
        UI_fire.ViewNpcStateTip(Name,Hp,Hp_max,Debuff_def_on,Debuff_move_on,Debuff_auto_on,false);
    }

    void LateUpdate() {
        // Everything is skipped while UI_fire.UI_open is set, so all timers pause while the menu
        // is open.
        if (!UI_fire.UI_open)
        {
            if (!Dead)
            {
                // While the player is far and the tank is unprovoked, distances are refreshed only
                // once per second, so noticing an approaching player can lag by up to a second.
                // When a refresh lands inside Game.SeeOut, the next block runs in the same frame.
                if (toPlayer_V3 > Game.SeeOut && !BeHit_InOut) {
                    SeeOut = true;
                    if ((timer += Time.deltaTime) >= 1)   //每秒刷新一次
                    {
                        timer = 0;
                        toStart_V3_max = Game.Npc_toStartMax;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));


                    }
                }

                // Awake branch. All distances are measured every frame in the x-y plane only.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut) { SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x) + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));

                    // Game.Near_* holds the tank closest to the player. A tank claims it when it
                    // is at least as close, and the current holder refreshes the stored distance
                    // and position every frame, even while moving away.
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

                    // A blocking contact that lasts RD_on_timer2 seconds (1 or 2) starts a
                    // 1-second reverse at -0.3 and rolls a new threshold; after that Speed goes
                    // back to 0.6.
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
                    if (!Speed_RD)
                    {
                        Speed = 0.6f;
                    }
                    if (Speed_RD)
                    {
                        Speed = -0.3f;
                        if ((RD_timer += Time.deltaTime) >= 1)
                        {
                            RD_timer = 0;
                            Speed_RD = false;
                        }
                    }

                    // The tank notices the player within See_Num (20) or after being hit, but only
                    // inside the leash and only while the 3-second latch is open.
                    if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on) || (BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on)) {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // The tank loses interest when the player is beyond 20, when it is past the
                    // leash, or when Game.Dead is set. This is ignored while the latch is closed
                    // or during the hit window. Both this test and the previous one set the latch,
                    // so after a change the state holds for at least 3 seconds.
                    if (toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead) {
                        if (!Seeing_on && !BeHit_InOut) {
                        Seeing = false;
                        Seeing_on = true;
                        }  
                    }
                    // A new hit does not reset this timer. The window therefore ends 5 s after it
                    // opened, even under fire, and the next hit opens a fresh one.
                    if (BeHit_InOut) {
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5) {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }
                    // Game.InTown snaps the tank to its spawn pose on every frame it is set.
                    if (Game.InTown) {//回城回归
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }
                    if (Seeing_on)
                    {
                        if ((Seeing_timer += Time.deltaTime) >= 3)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }
                    }
                    // Keeps the live sprites opaque and the wreck sprites transparent; the death
                    // block swaps them.
                    Tank_di.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    Tank_top.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                    Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                }
                    // This clamp also caps heals from Npc_buff_spup at Hp_max and keeps health
                    // from going negative before the death test below.
                    Hp = Mathf.Clamp(Hp, 0, Hp_max);

                    // Def_all uses the Def_all_temp left from the previous frame, because
                    // Def_all_temp is updated just after this line. For example, if Game.Game_Def
                    // were 1600, full armour gives 1600 / 3200 = 0.5 reduction, and the halved 800
                    // gives 800 / 2400 ≈ 0.33.
                    Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
                    if (Debuff_def_on)
                    {
                        Def_all_temp = Def_all_value / 2;
                        if ((Debuff_def_timer += Time.deltaTime) >= 5) { Debuff_def_timer = 0; Debuff_def_on = false; }
                    }
                    if (!Debuff_def_on) { Def_all_temp = Def_all_value; }
                    if (Debuff_auto_on) { if ((Debuff_auto_timer += Time.deltaTime) >= 3) { Debuff_auto_timer = 0; Debuff_auto_on = false; } }
                    if (Debuff_move_on) { if ((Debuff_move_timer += Time.deltaTime) >= 5) { Debuff_move_timer = 0; Debuff_move_on = false; } }
            }

            // Death runs once, because Dead is set at the end. It hides the hull, shows the wreck,
            // releases the nearest-target slot, grants Gold and Exp, records the kill, retags the
            // object "Scene" and destroys it after Game.Npc_DestroyTimer seconds.
            if (Hp <= 0 && !Dead)
            {
                    Tank_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                    Tank_top.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                    Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    Game.ReTurnNpcV3(gameObject.name);
                    Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                    ShakeCamera.Zhendong = true;
                    Game.GetCold(Gold);
                    Game.SaveNpcDead("MarauderAtcTank", false);
                    Game.ExpUp(Exp);
                    gameObject.tag = "Scene";
                    UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                    // Drop table: rolls of 0, 1 or 2 (1/40 each) give one item. Otherwise a second
                    // roll of 0..4 gives a tyre or an Armoredbag1 at 1/5 each, which is 37/200 =
                    // 18.5% each overall, and nothing drops 55.5% of the time.
                    switch (Random.Range(0, 40))
                {
                        case 0: { Game_Items.Get_Items("Items_Screw", 1, false); } break;
                        case 1: { Game_Items.Get_Items("Items_Scrap", 1, false); } break;
                        case 2: { Game_Items.Get_Items("Items_Gasoline", 1, false); } break;
                        default: { switch (Random.Range(0, 5))
                                {
                                    case 0: { Game_Items.Get_Items("Items_WornTyre", 1, false); } break;
                                    case 1: { Game_Items.Get_Items("Items_Armoredbag1", 1, false); } break;
                                }
                            } break;
                }
                NpcView();
                Dead = true;
                Destroy(gameObject , Game.Npc_DestroyTimer);

            }
        }
    }

    void FixedUpdate() {
        // Movement runs only while the tank is awake (not SeeOut) and alive, with neither the UI
        // nor an NPC dialogue open. Time.deltaTime here returns the fixed step.
        if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on && !SeeOut) {
            // When the tank has lost interest and is more than 30 units from the player, it
            // teleports home instead of driving and gives up the nearest-target slot once.
            if (!Seeing && toPlayer_V3 > 30)//回位
            {
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                if (!Out_on)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
            }
            // Reads as (!Seeing && toPlayer_V3 <= 30) || Game.Dead, so Game.Dead sends the tank
            // home even while Seeing is set.
            if (!Seeing && toPlayer_V3 <= 30 || Game.Dead)
            {
                if (!Out_on)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
                // The tank drives home only while it is more than 0.1 units off on either axis,
                // which stops it jittering on the spawn point.
                if (transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1 || transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1)
                {
                    // 57.29578 converts radians to degrees, and the ±90 turns the atan angle into
                    // a z rotation whose local up points at the spawn. Example: 5 units east of
                    // spawn, atan(0) = 0 and dx > 0 gives 90, and local up rotated 90° points
                    // west, back to the spawn.
                    Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
                    if (transform.position.x - Start_v3.x < 0)
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp - 90;
                    }
                    else
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp + 90;
                    }
                    if (!Speed_RD)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                    }
                    // While reversing, the heading is offset 30° to the Rot_temp side so the tank
                    // backs out at an angle.
                    if (Speed_RD)
                    {
                        switch (Rot_temp)
                        {
                            case (0): { Tank_rot_z = Tank_rot_z_temp + 30; } break;
                            case (1): { Tank_rot_z = Tank_rot_z_temp - 30; } break;
                        }
                    }
                    // The move debuff freezes turning and driving. Otherwise the hull turns at
                    // most 100° per second toward the heading and moves along its local up.
                    if (!Debuff_move_on)
                    {
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        if ((Track_timer += Time.deltaTime) >= 0.25f)
                        {
                            Track_timer = 0;
                            Instantiate(Effect_track, transform.position, transform.rotation);
                        }
                    }
                }
            }
            // Chase. It also clears Out_on, so the next retreat releases the nearest-target slot
            // again.
            if (Seeing && !Game.Dead)//追逐
            {
                Out_on = false;
                // An empty Apc or NpcToTag slot (equal to Game.Null_V3) advances the index one
                // step per physics step, 1→2→3→0, keeping the previous Tag_V3 meanwhile. Index 0
                // always resolves to the player, and Tag_NpcToTag_ID 0 sends Tag_Apc_ID back to 0.
                switch (Tag_Apc_ID)
                {
                    case 0: { Tag_V3 = Game.Player_V3; } break;
                    case 1: { if (Game.Apc1_V3 != Game.Null_V3) { Tag_V3 = Game.Apc1_V3; } if (Game.Apc1_V3 == Game.Null_V3) { Tag_Apc_ID = 2; } } break;
                    case 2: { if (Game.Apc2_V3 != Game.Null_V3) { Tag_V3 = Game.Apc2_V3; } if (Game.Apc2_V3 == Game.Null_V3) { Tag_Apc_ID = 3; } } break;
                    case 3: { if (Game.Apc3_V3 != Game.Null_V3) { Tag_V3 = Game.Apc3_V3; } if (Game.Apc3_V3 == Game.Null_V3) { Tag_Apc_ID = 0; } } break;
                    default:
                        {
                            switch (Tag_NpcToTag_ID)
                            {
                                case 1: { if (Game.NpcToTag1_V3 != Game.Null_V3) { Tag_V3 = Game.NpcToTag1_V3; } if (Game.NpcToTag1_V3 == Game.Null_V3) { Tag_NpcToTag_ID = 2; } } break;
                                case 2: { if (Game.NpcToTag2_V3 != Game.Null_V3) { Tag_V3 = Game.NpcToTag2_V3; } if (Game.NpcToTag2_V3 == Game.Null_V3) { Tag_NpcToTag_ID = 3; } } break;
                                case 3: { if (Game.NpcToTag3_V3 != Game.Null_V3) { Tag_V3 = Game.NpcToTag3_V3; } if (Game.NpcToTag3_V3 == Game.Null_V3) { Tag_NpcToTag_ID = 0; } } break;
                                default: { Tag_Apc_ID = 0; }break;
                            }
                        }break;
                }


                    // The target is re-rolled after 20 accumulated seconds, and restarting the
                    // timer at 0..9 puts the next re-roll 11 to 20 s later. Tag_Apc_ID 0..9 picks
                    // the player 1 time in 10, an Apc 3 in 10, and defers to Tag_NpcToTag_ID 6 in
                    // 10, where a roll of 0 also means the player.
                    if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
                    {
                        Tag_Apc_ID_ReTurn_Timer = Random.Range(0,10);
                        Tag_Apc_ID = Random.Range(0, 10);
                        Tag_NpcToTag_ID = Random.Range(0, 4);
                        
                    }


                // Same heading formula as the return path, aimed at Tag_V3.
                Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Tank_rot_z_temp = Tank_rot_z_temp - 90;
                }
                else
                {
                    Tank_rot_z_temp = Tank_rot_z_temp + 90;
                }

                // Bands by target distance with See_Num 20. Beyond 20: head straight in, force a
                // re-roll on the next step, hold fire. Over 10: head straight in without firing.
                // Over 6 up to 10: steer 60° off to the Rot_temp side and fire. 6 or less: steer
                // 90° off to circle the target and fire.
                if (!Speed_RD)
                {
                    if (toTag_V3 > See_Num)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                        Tag_Apc_ID_ReTurn_Timer = 20;
                        Firing = false;
                    }
                    if (toTag_V3 > See_Num / 2)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                        Firing = false;
                    }
                    if (toTag_V3 <= See_Num / 2 && toTag_V3 > See_Num / 3)
                    {
                        switch (Rot_temp)
                        {
                            case (0): { Tank_rot_z = Tank_rot_z_temp + 60; } break;
                            case (1): { Tank_rot_z = Tank_rot_z_temp - 60; } break;
                        }

                        Firing = true;

                    }
                    if (toTag_V3 <= See_Num / 3)
                    {
                        switch (Rot_temp)
                        {
                            case (0): { Tank_rot_z = Tank_rot_z_temp + 90; } break;
                            case (1): { Tank_rot_z = Tank_rot_z_temp - 90; } break;
                        }
                        Firing = true;

                    }
                }
                // Reversing overrides the bands with a 30° offset and no firing.
                if (Speed_RD)
                {
                    switch (Rot_temp)
                    {
                        case (0): { Tank_rot_z = Tank_rot_z_temp + 30; } break;
                        case (1): { Tank_rot_z = Tank_rot_z_temp - 30; } break;
                    }

                    Firing = false;

                }

                if (!Debuff_move_on)
                {
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    if ((Track_timer += Time.deltaTime) >= 0.3f)
                    {
                        Track_timer = 0;
                        Instantiate(Effect_track, transform.position, transform.rotation);
                    }
                }
                // The turret aims at Tag_V3 with the same formula and turns up to 300° per second
                // in world space; the auto debuff freezes it.
                Paotai_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Paotai_rot_z = Paotai_rot_z - 90;
                }
                else
                {
                    Paotai_rot_z = Paotai_rot_z + 90;
                }
                if (!Debuff_auto_on) { Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 300 * Time.deltaTime)); }
                
                // Cooldowns only accumulate while Firing is set. Each cannon fires at 1 and
                // restarts at 0.0–0.9, so its shots come 0.1 to 1 s apart; the tracking launchers
                // restart at 0.0–0.4, giving 0.6 to 1 s.
                if (Firing)//攻击
                {
                     if ((Hit_cd1 += Time.deltaTime) >= 1)
                    {
                        Instantiate(Bullet, Hitdian1.transform.position, Hitdian1.transform.rotation);
                        fire1_an.Play("fire");
                        Hit_cd1 = Random.Range(0, 10) / 10f;
                    }
                    if ((Hit_cd2 += Time.deltaTime) >= 1)
                    {
                        Instantiate(Bullet, Hitdian2.transform.position, Hitdian2.transform.rotation);
                        fire2_an.Play("fire");
                        Hit_cd2 = Random.Range(0, 10) / 10f;
                    }

                    if ((Hit_cd1_track += Time.deltaTime) >= 1)
                    {
                        // The target and launcher side are written onto the Bullet_track prefab's
                        // Bullet_Track component just before it is cloned; launcher 1 writes 0 and
                        // launcher 2 writes 1.
                        Bullet_track.GetComponent<Bullet_Track>().LockTag_V3 = Tag_V3;
                        Bullet_track.GetComponent<Bullet_Track>().Rot_temp = 0;
                        Instantiate(Bullet_track, Hitdian1_track.transform.position, Hitdian1_track.transform.rotation);
                        fire1_an_track.Play("fire");


                        Hit_cd1_track = Random.Range(0, 5) / 10f;
                    }
                    if ((Hit_cd2_track += Time.deltaTime) >= 1)
                    {
                        Bullet_track.GetComponent<Bullet_Track>().LockTag_V3 = Tag_V3;
                        Bullet_track.GetComponent<Bullet_Track>().Rot_temp = 1;
                        Instantiate(Bullet_track, Hitdian2_track.transform.position, Hitdian2_track.transform.rotation);
                        fire2_an_track.Play("fire");

                        Hit_cd2_track = Random.Range(0, 5) / 10f;
                    }
                }

            }
        }
    }
    /// <summary>
    /// Every entered trigger goes through all of the tag tests below, so one collider can match
    /// several blocks.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {//被打
        if (!Dead) {//活着
            // Touching scenery, another NPC, the player or an Apc arms the reverse timer;
            // OnTriggerExit2D disarms it.
            if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                RD_on = true;
            }
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;
                // Roll 0..100; a roll at or below Game.Crit is a 1.5× hit. Example: Player_Atk
                // 1000, Def_all 0.5 and Player_AtkDef 100 give 1000 × 0.5 + 100 = 600, or 1500 ×
                // 0.5 + 150 = 900 on a crit. Damage is never below 1.
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit) {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position,0);
                }
                if (Behit_crit <= Game.Crit) {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position,0);
                }
                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();
            }
            // Apc hits use no crit roll and no Player_AtkDef: the damage is Apc_Atk × (1 −
            // Def_all), at least 1.
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();
            }
            // A Zhupao hit has already been counted above. On top of that, it has a 1 in 20 chance
            // (1 in 10 while Player.Lock_Tag_UI_on) to deal half of Player_Atk, ignoring armour.
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                int Crit_temp_Apc = 100;
                if (!Player.Lock_Tag_UI_on) { Crit_temp_Apc = Random.Range(0, 20); }
                if (Player.Lock_Tag_UI_on) { Crit_temp_Apc = Random.Range(0, 10); }
                if (Crit_temp_Apc == 0)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position,0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3,0);
                }
                NpcView();
            }

            // Each debuff hit restarts its timer at 0, giving the full duration again.
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position,0);
                Debuff_def_on = true;
                Debuff_def_timer = 0;
                NpcView();
            }
            if (other.CompareTag("Player_debuff_auto"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "零件损坏", transform.position,0);
                Debuff_auto_on = true;
                Debuff_auto_timer = 0;
                NpcView();
            }
            if (other.CompareTag("Player_debuff_move"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position,0);
                Debuff_move_on = true;
                Debuff_move_timer = 0;
                NpcView();
            }
            if (other.CompareTag("Npc_buff_spup"))
            {
                // The heal may overshoot Hp_max until LateUpdate clamps it.
                Hp = Hp + Game.Npc_buff_spup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, transform.position,0);
                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();
            }
            // Rot_temp flips once, and the second test is skipped because the first sets the
            // latch. Any trigger entry flips it, bullets included, and only an exit from Scene,
            // Npc, Player or Apc re-arms the latch.
            if (!Rot_temp_on) {
                if (Rot_temp == 0) {
                    Rot_temp_on = true;
                    Rot_temp = 1;
                }
            }
            if (!Rot_temp_on) {
                if (Rot_temp == 1) {
                    Rot_temp_on = true;
                    Rot_temp = 0;
                }
            }
        }


    }
    void OnTriggerExit2D(Collider2D other)
    {
        // Leaving a blocking contact cancels a pending reverse, but a reverse already running
        // still finishes its second. This runs even after death.
        if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))
        {
            RD_on = false;
            RD_on_timer = 0;
            Rot_temp_on = false;
        }
    }
    void OnTriggerStay2D(Collider2D other)/*停留*/ {
        if (!Dead) {

        }
    }


    /// <summary>
    /// Clicking the tank while the player's lock-on UI is active makes it the locked target,
    /// identified by its unique object name.
    /// </summary>
    void OnMouseDown() {
        if (!UI_fire.UI_open) {
            if (Player.Lock_Tag_UI_on && !Dead) {
                Game.TagLock_NpcName = gameObject.name;
            }
        }
    }
}
