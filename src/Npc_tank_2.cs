/*
 * Drives one enemy tank in a top-down 2D scene: it waits at its spawn point, engages the player or
 * a convoy vehicle when they come close or after it is hit, goes back home when they leave, and on
 * death hands out rewards and loot. LateUpdate measures distances every frame, sets the Seeing
 * state, runs the debuff and back-off timers and handles death. FixedUpdate reads those results to
 * steer the hull, aim the turret and fire. Trigger callbacks feed both loops by raising hit,
 * debuff and collision flags. Nearest-enemy, lock-on and position data are shared through static
 * members of Game, and all distances use only X and Y.
 */
using UnityEngine;

public class Npc_tank_2 : MonoBehaviour{
    /// <summary>
    /// Start_v3 is the spawn position the tank returns to. Start_Rotv3 holds raw quaternion x, y
    /// and z components, not Euler angles, and is written back into the rotation together with the
    /// current w.
    /// </summary>
    Vector3 Start_v3, Start_Rotv3;
    /// <summary>
    /// toStart_V3 compared with toStart_V3_max works as a leash: once the tank is that far from
    /// spawn, no new scan can start.
    /// </summary>
    float RotV3_z_temp, toStart_V3, toStart_V3_max;
    /// <summary>
    /// Seeing means engaged (chase and fire). Seeing_on is a 3-second lockout that stops Seeing
    /// from changing again right after a change.
    /// </summary>
    bool Seeing, Seeing_on;
    float Seeing_timer;
    int See_Num;
    bool Firing;
    /// <summary>
    /// timer starts at 1 so the first far-branch frame measures distances at once instead of
    /// waiting a second.
    /// </summary>
    float timer = 1, toPlayer_V3, toTag_V3;
    /// <summary>
    /// True while the player is beyond Game.SeeOut and the tank was not hit recently; FixedUpdate
    /// does nothing while it is set.
    /// </summary>
    bool SeeOut = true;
    float Tank_rot_z, Tank_rot_z_temp, Paotai_rot_z;
    public GameObject Paotai_rot;

    float Speed;
    /// <summary>
    /// Speed_RD marks a one-second back-off: speed becomes -0.5 and steering veers 30 degrees.
    /// </summary>
    bool Speed_RD;
    /// <summary>
    /// Rot_temp picks the side of every angular offset: 0 adds the offset, 1 subtracts it.
    /// </summary>
    int Rot_temp;
    /// <summary>
    /// RD_on stays set while an obstacle is touched; after RD_on_timer2 seconds of contact it
    /// starts the back-off.
    /// </summary>
    bool Rot_temp_on, RD_on;
    float RD_on_timer, RD_on_timer2, RD_timer;

    public GameObject Effect_track;
    float Track_timer;

    public Animator fire1_an;
    public GameObject Hitdian, Bullet;
    float Hit_cd;

    string Name;
    int Hp, Hp_max;
    int Def_all_value, Def_all_temp;
    float Def_all;
    public Animator Behit_di, Behit_top;
    int Behit_crit, Behit_atk;
    bool BeHit_InOut;
    float BeHit_InOut_timer;
    bool Debuff_move_on;
    float Debuff_move_timer;
    bool Debuff_auto_on;
    float Debuff_auto_timer;
    bool Debuff_def_on;
    float Debuff_def_timer;
    public GameObject Effect_dead;
    public GameObject Tank_di, Tank_top, Tank_dead_di, Tank_dead_top;
    /// <summary>
    /// Out_on makes the Game.ReTurnNpcV3 release happen once per disengagement; it is cleared every
    /// step while Seeing.
    /// </summary>
    bool Out_on, Dead;
    float Dead_timer;
    int Exp, Gold;
    /// <summary>
    /// Tag_Apc_ID selects the chase target: 1 to 3 are convoy vehicles, any other value is the
    /// player.
    /// </summary>
    int MyTag_npc_ID, Tag_Apc_ID;
    Vector3 Tag_V3;
    float Tag_Apc_ID_ReTurn_Timer;
    // Use this for initialization
    void Start(){
        Name = "NR坦克";
        Hp_max = 3800;
        Hp = Hp_max;
        Def_all_value = 350;
        // Def_all_temp is still zero here, so Def_all starts at zero unless Game.Game_Def is also
        // zero; LateUpdate recomputes it every frame.
        Def_all = (float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp);
        Exp = 1350;
        Gold = 220;
        See_Num = 15;
        Start_v3 = transform.position;
        // The integer Random.Range excludes its upper bound, so this gives -100 to 99, stored as a
        // quaternion z of -1.00 to 0.99 for a random facing.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100f);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        // Integer ranges: the tank waits 1 or 2 seconds of obstacle contact before backing off,
        // and Rot_temp starts as 0 or 1.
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
        // The shared counter is incremented before it is read, so each tank gets its own id for
        // the object name that Game compares for nearest-enemy and lock-on.
        Game.Tag_npc_ID++;
        MyTag_npc_ID = Game.Tag_npc_ID;
        name = "Npc_" + MyTag_npc_ID;
        // This random offset of 0 to 9 means the first target re-roll comes after 11 to 20 seconds
        // of chasing.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }

    //npc状态
    void NpcView(){
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, Debuff_move_on, Debuff_auto_on, false);
    }

    void LateUpdate() {
        if (!UI_fire.UI_open){
            if (!Dead){
                //检测到玩家离开
                if (toPlayer_V3 > Game.SeeOut && !BeHit_InOut){
                    SeeOut = true;
                    timer += Time.deltaTime;
                    if (timer >= 1){
                        timer = 0;
                        toStart_V3_max = Game.Npc_toStartMax;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x)
                                                + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x)
                                                + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                    }
                }
                //检测到玩家
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut){
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    //计算Npc与玩家之间的位置
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x)
                                                    + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x)
                                                    + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));
                    //计算Npc与原来的位置
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x)
                                            + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                    //与Game里的能获得随机转向位置的变量做比较
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == name){
                        Game.Near_NpcName = name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == name){
                        Game.ReTurnNpcV3(name);
                    }

                    // After 1 or 2 seconds of unbroken obstacle contact, starts a back-off and
                    // rolls a new delay; OnTriggerExit2D clears RD_on and the timer if contact
                    // ends first.
                    if (RD_on){
                        RD_on_timer += Time.deltaTime;
                        if (RD_on_timer >= RD_on_timer2){
                            RD_on_timer = 0;
                            Speed_RD = true;
                            RD_on = false;
                            RD_on_timer2 = Random.Range(1, 3);
                        }
                    }
                    if (!Speed_RD) {
                        Speed = 1f;
                    }
                    // The back-off lasts one second at half speed in reverse, then the normal
                    // speed of 1 resumes.
                    if (Speed_RD) {
                        Speed = -0.5f;
                        RD_timer += Time.deltaTime;
                        if (RD_timer >= 1)
                        {
                            RD_timer = 0;
                            Speed_RD = false;
                        }
                    }
                    //根据与玩家的位置决定是否进行视野扫描
                    if (toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on || BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on){
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // Disengages only when not locked and not recently hit; setting Seeing_on here
                    // starts the same 3-second lockout.
                    if (toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead){
                        if (!Seeing_on && !BeHit_InOut){
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }
                    // The hit window ends 5 seconds after it began, because later hits set the
                    // flag again but never reset this timer.
                    if (BeHit_InOut){
                        BeHit_InOut_timer += Time.deltaTime;
                        if (BeHit_InOut_timer >= 5){
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }
                    // While Game.InTown is set, the tank is pinned to its spawn pose every frame.
                    if (Game.InTown){
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }
                    //开关镭头相关功能的计时器
                    if (Seeing_on){
                        Seeing_timer += Time.deltaTime;
                        if (Seeing_timer >= 3){
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }
                    }
                    // Shows the living sprites and hides the wreck sprites on every near-branch
                    // frame.
                    Tank_di.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    Tank_top.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                    Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                }
                //debuff判定--------------------------
                //控制生命值
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                //当减甲时
                Def_all = (float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp);
                if (Debuff_def_on){
                    // Integer division: 350 / 2 = 175.
                    Def_all_temp = Def_all_value / 2;
                    Debuff_def_timer += Time.deltaTime;
                    if (Debuff_def_timer >= 5){
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (!Debuff_def_on){
                    Def_all_temp = Def_all_value;
                }
                //零件损坏时
                if (Debuff_auto_on){
                    Debuff_auto_timer += Time.deltaTime;
                    if (Debuff_auto_timer >= 3){
                        Debuff_auto_timer = 0;
                        Debuff_auto_on = false;
                    }
                }
                //引擎损坏时
                if (Debuff_move_on){
                    Debuff_move_timer += Time.deltaTime;
                    if (Debuff_move_timer >= 5){
                        Debuff_move_timer = 0;
                        Debuff_move_on = false;
                    }
                }
            }
            //死亡时关闭npc机能-------------------------------------------------------
            if (Hp <= 0 && !Dead){
                Tank_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_top.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                Game.ReTurnNpcV3(name);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                Game.SaveNpcDead("tank_2", false);
                Game.GetCold(Gold);
                Game.ExpUp(Exp);
                // Scene is one of the obstacle tags, so other tanks still back off from the wreck.
                gameObject.tag = "Scene";
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                // A roll of 0 to 39 gives screw, scrap or gasoline at 1 in 40 each. The other 37
                // results make a second roll of 0 to 9, where 0, 1 and 2 each give an item (37/400
                // each). Nothing drops 259 times in 400.
                int rand_items = Random.Range(0, 40);
                switch (rand_items){
                    case 0: Game_Items.Get_Items("Items_Screw", 1, false); break;
                    case 1: Game_Items.Get_Items("Items_Scrap", 1, false); break;
                    case 2: Game_Items.Get_Items("Items_Gasoline", 1, false); break;
                    default:
                        int rand1_items = Random.Range(0, 10);
                        switch (rand1_items){
                            case 0: Game_Items.Get_Items("Items_OldElectron", 1, false); break;
                            case 1: Game_Items.Get_Items("Items_Pebble", 1, false); break;
                            case 2: Game_Items.Get_Items("Items_Armoredbag1", 1, false); break;
                        }
                        break;
                }
                NpcView();
                Dead = true;
                // The wreck stays visible for Game.Npc_DestroyTimer seconds before the object is
                // removed.
                Destroy(gameObject, Game.Npc_DestroyTimer);
            }
        }
    }

    //行动--------------------------
    void FixedUpdate(){
        // Runs only while not SeeOut. Inside FixedUpdate, Unity's Time.deltaTime returns the fixed
        // timestep, so every timer here advances in fixed steps.
        if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on && !SeeOut){
            //回到原位
            if (!Seeing && toPlayer_V3 > 30f) {
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x,Start_Rotv3.y,Start_Rotv3.z,transform.rotation.w);
                if (!Out_on){
                    Out_on = true;
                    Game.ReTurnNpcV3(name);
                }
            }
            // Also entered while the player is dead, even if Seeing, because the chase block below
            // requires !Game.Dead.
            if (!Seeing && toPlayer_V3 <= 30f || Game.Dead){
                if (!Out_on) {
                    Out_on = true;
                    Game.ReTurnNpcV3(name);
                }
                // A square of 0.1 around spawn counts as arrived, so driving stops there.
                if (transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1 || transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1){
                    // 57.29578 converts radians to degrees. The hull drives along local up, so
                    // adding or subtracting 90 turns the atan angle into a heading toward spawn.
                    // Example: tank at (5,0), spawn at (0,0): atan(0) = 0 and dx > 0, giving 90
                    // degrees, which points local up along -x, toward spawn.
                    Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
                    if (transform.position.x - Start_v3.x < 0){
                        Tank_rot_z_temp = Tank_rot_z_temp - 90;
                    }
                    else{
                        Tank_rot_z_temp = Tank_rot_z_temp + 90;
                    }
                    if (!Speed_RD){
                        Tank_rot_z = Tank_rot_z_temp;
                    }
                    // During a back-off the tank veers 30 degrees to the Rot_temp side while
                    // reversing.
                    if (Speed_RD){
                        switch (Rot_temp){
                            case 0: Tank_rot_z = Tank_rot_z_temp + 30;
                                break;
                            case 1: Tank_rot_z = Tank_rot_z_temp - 30;
                                break;
                        }
                    }
                    if (!Debuff_move_on){
                        // Turns at most 100 degrees per second while always driving along its
                        // current facing, so the path curves; a track mark is dropped every 0.25
                        // seconds.
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        Track_timer += Time.deltaTime;
                        if (Track_timer >= 0.25){
                            Track_timer = 0;
                            Instantiate(Effect_track, transform.position, transform.rotation);
                        }
                    }
                }
            }
            //当视野范围内有玩家和玩家车队时的移动
            if (Seeing && !Game.Dead){
                // Clearing Out_on lets the next disengagement release the nearest-enemy slot
                // again.
                Out_on = false;
                // If the chosen vehicle's position equals Game.Null_V3, the id steps 1→2→3→0, one
                // step per FixedUpdate, and ends on the player.
                switch (Tag_Apc_ID){
                    case 1:
                        if (Game.Apc1_V3 != Game.Null_V3){
                            Tag_V3 = Game.Apc1_V3;
                        }
                        if (Game.Apc1_V3 == Game.Null_V3){
                            Tag_Apc_ID = 2;
                        }
                        break;
                    case 2:
                        if (Game.Apc2_V3 != Game.Null_V3){
                            Tag_V3 = Game.Apc2_V3;
                        }
                        if (Game.Apc2_V3 == Game.Null_V3){
                            Tag_Apc_ID = 3;
                        }
                        break;
                    case 3:
                        if (Game.Apc3_V3 != Game.Null_V3){
                            Tag_V3 = Game.Apc3_V3;
                        }
                        if (Game.Apc3_V3 == Game.Null_V3){
                            Tag_Apc_ID = 0;
                        }
                        break;
                    default:
                        Tag_V3 = Game.Player_V3;
                        break;
                }
                Tag_Apc_ID_ReTurn_Timer += Time.deltaTime;
                // Every 20 seconds picks a new target from 0 to 3 and restarts the timer with a
                // random offset of 0 to 9.
                if(Tag_Apc_ID_ReTurn_Timer >= 20){
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0, 4);
                }
                Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                if (transform.position.x - Tag_V3.x < 0){
                    Tank_rot_z_temp = Tank_rot_z_temp - 90;
                }
                else{
                    Tank_rot_z_temp = Tank_rot_z_temp + 90;
                }
                // Integer division makes the bands 7 and 5 units with See_Num at 15. Beyond 7 the
                // tank heads straight at the target; between 5 and 7 it angles 60 degrees off and
                // arms Firing; at 5 or less it turns 90 degrees to circle. toTag_V3 comes from
                // LateUpdate, and Firing stays set until a shot or a back-off clears it.
                if(!Speed_RD){
                    if(toTag_V3 > See_Num/2)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                    }
                    if(toTag_V3 <= See_Num/2 && toTag_V3 > See_Num/3)
                    {
                        switch (Rot_temp){
                            case 0: Tank_rot_z = Tank_rot_z_temp + 60;
                                break;
                            case 1: Tank_rot_z = Tank_rot_z_temp - 60;
                                break;
                        }
                        Firing = true;
                    }
                    if(toTag_V3 <= See_Num/3)
                    {
                        switch (Rot_temp){
                            case 0: Tank_rot_z = Tank_rot_z_temp + 90;
                                break;
                            case 1: Tank_rot_z = Tank_rot_z_temp - 90;
                                break;
                        }
                        Firing = true;
                    }
                }
                // A back-off cancels any pending shot.
                if(Speed_RD){
                    switch (Rot_temp){
                        case 0: Tank_rot_z = Tank_rot_z_temp + 30;
                            break;
                        case 1: Tank_rot_z = Tank_rot_z_temp - 30;
                            break;
                    }
                    Firing = false;
                }
                if (!Debuff_move_on){
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    Track_timer += Time.deltaTime;
                    if (Track_timer >= 0.3){
                        Track_timer = 0;
                        Instantiate(Effect_track, transform.position, transform.rotation);
                    }
                }
                // The turret aims straight at the target whatever the hull heading, at up to 300
                // degrees per second, using the same atan and 90-degree rule. It sets world
                // rotation, while the hull uses local angles.
                Paotai_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                if (transform.position.x - Tag_V3.x < 0){
                    Paotai_rot_z = Paotai_rot_z - 90;
                }
                else{
                    Paotai_rot_z = Paotai_rot_z + 90;
                }
                if(!Debuff_auto_on){
                    Paotai_rot.transform.rotation = Quaternion.Euler(0,0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 300 * Time.deltaTime));
                }
                // Hit_cd is incremented before the && check, so the cooldown keeps counting while
                // not Firing, and a shot goes out at once when Firing turns on after 4 or more
                // seconds.
                if ((Hit_cd += Time.deltaTime) >= 4 && Firing){
                    // Written to the Bullet object before Instantiate, so the spawned copy carries
                    // the target id.
                    Bullet.GetComponent<Bullet_Track>().NpcStart_ID = Tag_Apc_ID;
                    Instantiate(Bullet, Hitdian.transform.position, Hitdian.transform.rotation);
                    fire1_an.Play("fire");
                    Hit_cd = 0;
                    Firing = false;
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other){
        if (!Dead){
            // Touching scenery, another NPC, the player or a convoy vehicle arms the back-off
            // timer in LateUpdate.
            if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc")){
                RD_on = true;
            }
            // Player hits roll 0 to 100: above Game.Crit is a normal hit, otherwise the hit deals
            // 1.5x. Example with Player_Atk 100, Def_all 0.5 and Player_AtkDef 10: normal
            // 100*0.5+10 = 60, critical 150*0.5+15 = 90. The clamp keeps damage at 1 or more.
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit")){
                BeHit_InOut = true;
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit){
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1f - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                if (Behit_crit <= Game.Crit){
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1f - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }
                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();
            }
            // Convoy hits use Apc_Atk reduced by armour, with no critical roll and no flat bonus.
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit")){
                BeHit_InOut = true;
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1f - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();
            }
            //玩家造成的额外伤害判定
            if (other.CompareTag("Player_Zhupao_Hit")){
                int crit_Tank = 100;
                if (!Player.Lock_Tag_UI_on){
                    crit_Tank = Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on){
                    crit_Tank = Random.Range(0, 10);
                }
                if (crit_Tank == 0){
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }
            //buff判定-------------------------------------------
            if (other.CompareTag("Player_debuff_def")){
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                Debuff_def_on = true;
                Debuff_def_timer = 0;
                NpcView();
            }
            if (other.CompareTag("Player_debuff_auto")){
                UI_fire.Tip(UI_fire.Color_Red, "零件损坏", transform.position, 0);
                Debuff_auto_on = true;
                Debuff_auto_timer = 0;
                NpcView();
            }
            if (other.CompareTag("Player_debuff_move")){
                UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position, 0);
                Debuff_move_on = true;
                Debuff_move_timer = 0;
                NpcView();
            }
            // The heal can push Hp past Hp_max until LateUpdate clamps it.
            if (other.CompareTag("Npc_buff_spup")){
                Hp = Hp + Game.Npc_buff_spup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, transform.position, 0);
                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();
            }
            //转向功能
            if (!Rot_temp_on && Rot_temp == 0){
                Rot_temp_on = true;
                Rot_temp = 1;
            }
            if (!Rot_temp_on && Rot_temp == 1){
                Rot_temp_on = true;
                Rot_temp = 0;
            }
        }
    }

    //回归正常状态
    void OnTriggerExit2D(Collider2D other){
        // Not guarded by Dead. Leaving an obstacle cancels a pending back-off and re-arms the side
        // flip.
        if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc")){
            RD_on = false;
            RD_on_timer = 0;
            Rot_temp_on = false;
        }
    }
    void OnTriggerStay2D(Collider2D other){
        if (!Dead){

        }
    }

    /// <summary>
    /// In lock-on mode, clicking a living tank stores its name as Game's locked target.
    /// </summary>
    void OnMouseDown(){
        if (!UI_fire.UI_open && Player.Lock_Tag_UI_on && !Dead){
            Game.TagLock_NpcName = name;
        }
    }
}
