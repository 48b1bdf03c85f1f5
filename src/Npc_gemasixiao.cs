/*
 * Drives one enemy vehicle NPC: LateUpdate measures distances, picks whether it is engaging, runs
 * the timers for being hit, reversing and debuffs, and handles death and loot once; FixedUpdate
 * then steers and fires from that state. The methods share state only through fields: LateUpdate
 * writes Speed, Seeing, SeeOut and the distances, and FixedUpdate reads them on the next physics
 * step. Trigger callbacks apply damage, debuffs and collision flags that both update loops
 * consume. Much of the coordination with the player, APCs and the UI goes through static members
 * of Game, UI_fire and Player.
 */
using UnityEngine;

public class Npc_gemasixiao : MonoBehaviour {

    /// <summary>
    /// Spawn point, captured in Start; used as the leash origin and as the place the NPC snaps back
    /// to.
    /// </summary>
    private Vector3 Start_v3;
    private Vector3 Start_Rotv3;
    private float RotV3_z_temp;
    private float toStart_V3;
    /// <summary>
    /// Leash radius, refreshed from Game.Npc_toStartMax each time distances are measured;
    /// engagement only starts while toStart_V3 is below it.
    /// </summary>
    private float toStart_V3_max;
    /// <summary>
    /// Seeing is the engage flag read by FixedUpdate; Seeing_on is a 3 second lockout that keeps
    /// Seeing from being set again until Seeing_timer expires.
    /// </summary>
    private bool Seeing;
    private float Seeing_timer;
    private bool Seeing_on;
    /// <summary>
    /// Engage radius; also split by integer division into 7 and 4 for the strafing bands in
    /// FixedUpdate.
    /// </summary>
    private int See_Num;

    private bool Firing;

    private float toPlayer_V3;
    private float toTag_V3;
    private float Tank_rot_z;
    private float Tank_rot_z_temp;
    public GameObject Paotai_rot;
    private float Paotai_rot_z;
    private float Speed;
    /// <summary>
    /// True for one second while reversing after a collision; flips Speed to -1 and angles the
    /// heading by 30 degrees.
    /// </summary>
    private bool Speed_RD;
    /// <summary>
    /// Side selector, 0 or 1, for the sign of the strafe and reverse offsets; toggled on trigger
    /// contact.
    /// </summary>
    private int Rot_temp;
    private bool Rot_temp_on;
    /// <summary>
    /// Set while touching an obstacle; after RD_on_timer2 seconds of contact the reverse starts.
    /// </summary>
    private bool RD_on;
    private float RD_on_timer;
    private float RD_on_timer2;
    private float RD_timer;

    public GameObject Effect_track;
    private float Track_timer;

    public Animator fire1_an;
    public Animator fire2_an;

    public GameObject Hitdian_1;
    public GameObject Hitdian_2;
    public GameObject Bullet;
    /// <summary>
    /// Starts at 1 so the first out-of-view frame refreshes the distances at once instead of
    /// waiting a second.
    /// </summary>
    private float timer = 1f; 
    /// <summary>
    /// Per-barrel fire cooldowns; Hit_cd2 starts at 0.1 to offset the second barrel from the first.
    /// </summary>
    private float Hit_cd1;
    private float Hit_cd2;

    private string Name; 

    private int Hp;
    private int Hp_max;

    /// <summary>
    /// Def_all_value is the base armour, Def_all_temp the armour in effect (halved by the defence
    /// debuff), Def_all the resulting damage reduction fraction.
    /// </summary>
    private int Def_all_value;
    private int Def_all_temp;
    private float Def_all;

    public Animator Behit_di;
    public Animator Behit_top;

    private int Behit_crit;
    private int Behit_atk;

    /// <summary>
    /// Set by any hit; for 5 seconds it forces the in-view branch and keeps the NPC engaged even if
    /// the player is out of range.
    /// </summary>
    private bool BeHit_InOut;
    private float BeHit_InOut_timer;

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
    /// True while the player is beyond Game.SeeOut; FixedUpdate does no movement then.
    /// </summary>
    private bool SeeOut = true;
    /// <summary>
    /// Guards Game.ReTurnNpcV3 so it runs once per disengage; cleared when engagement starts again.
    /// </summary>
    private bool Out_on;
    private bool Dead;
    private float Dead_timer;

    private int Exp;
    private int Gold;

    /// <summary>
    /// Tag_Apc_ID picks the target: 0 the player, 1 to 3 an APC slot; Tag_V3 is the chosen position
    /// and the timer drives periodic re-picking.
    /// </summary>
    private int MyTag_npc_ID;
    private int Tag_Apc_ID;
    private Vector3 Tag_V3;
    private float Tag_Apc_ID_ReTurn_Timer;
    //Unity --------------
    void Start () {
        //基本
        Name = "NR侦查车";
        Hp_max = 3000;
        Hp = Hp_max;
        Def_all_value = 250;
        // Def_all_temp is still 0 here, so Def_all starts at 0 and only reflects armour after
        // LateUpdate sets Def_all_temp.
        Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);
        Exp = 500;
        Gold = 150;
        Hit_cd2 = 0.1f;
        See_Num = 14;
        Start_v3 = transform.position;
        // Random.Range on ints excludes the upper bound, so this is -100..99 and the z component
        // below lands in -1.00..0.99.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100f);
        // Writes that value straight into the quaternion's z component, giving each spawn its own
        // facing; InTown and the out-of-view reset restore this same value.
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        // Integer range again, so the contact delay before reversing is 1 or 2 seconds.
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
        //npc排序
        Game.Tag_npc_ID += 1;
        // Takes the next value of a shared counter; the resulting "Npc_N" name is the key Game
        // uses for the nearest-NPC slot, ReTurnNpcV3 and the lock-on target.
        MyTag_npc_ID = Game.Tag_npc_ID;
        this.gameObject.name = "Npc_" + MyTag_npc_ID;
        // Random start for the 20 second re-pick timer, so the first target re-pick comes after 11
        // to 20 seconds and NPCs do not all switch together.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);


    }

    private void NpcView()
    {
        // Pushes name, HP and the three debuff flags to the shared NPC status tip; called after
        // every change to these values.
        UI_fire.ViewNpcStateTip(Name,Hp,Hp_max,Debuff_def_on ,Debuff_move_on,Debuff_auto_on,false);
        

    }

    void LateUpdate()
    {
        // While the UI is open nothing here runs, so timers, debuffs and death handling pause.
        if (!UI_fire.UI_open)
        {
            if (!Dead)
            {
                // toPlayer_V3 is 0 before the first measurement, so the first frame takes the
                // in-view branch below; once out of view, distances refresh only once per second,
                // so coming back into view can be noticed up to a second late.
                if (toPlayer_V3 > Game.SeeOut && !BeHit_InOut)//Player出视野
                {
                    SeeOut = true;
                    if ((timer += Time.deltaTime) >= 1f)
                    {
                        timer = 0f;
                        toStart_V3_max = Game.Npc_toStartMax;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));//玩家距离
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));      //距离出生点
                    }

                }

                // Exact complement of the test above, so each frame takes exactly one of the two
                // branches.
                if (!(toPlayer_V3 > Game.SeeOut && !BeHit_InOut))//Player进视野
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));//玩家距离
                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x) + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));                 //目标距离
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y)); //距离出生点
                    // Claims the shared nearest-NPC slot when closer than the recorded distance,
                    // and keeps updating it while it already owns the slot.
                    if (toPlayer_V3 <= Game.Near_ToNpc || (Game.Near_NpcName == this.gameObject.name))  //最近玩家的Npc
                    {
                        Game.Near_NpcName = this.gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }
                    if (toPlayer_V3 > Game.Near_ToNpc && (Game.Near_NpcName == this.gameObject.name))
                    {
                        Game.ReTurnNpcV3(this.gameObject.name);

                    }

                    if (RD_on)//卡退  开始
                    {
                        // Counts contact time; if contact lasts RD_on_timer2 seconds the NPC
                        // reverses for one second and a new 1 or 2 second delay is drawn.
                        if ((RD_on_timer += Time.deltaTime) >= RD_on_timer2)
                        {
                            RD_on_timer = 0f;
                            Speed_RD = true;
                            RD_on = false;
                            RD_on_timer2 = Random.Range(1, 3);
                        }

                    }//卡退  结束

                    if (!Speed_RD)
                    {
                        Speed = 1.5f;
                    }
                    if (Speed_RD)
                    {
                        Speed = -1;
                        if ((RD_timer += Time.deltaTime) >= 1f)
                        {
                            RD_timer = 0f;
                            Speed_RD = false;
                        }
                    }

                    // Engages when the player is within 14 units or the NPC was just hit, but only
                    // inside the leash and outside the 3 second lockout.
                    if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false) || (BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false))
                    {
                        Seeing = true;
                        Seeing_on = true;

                    }
                    // Disengages when the player leaves the 14-unit range, the leash is exceeded
                    // or the player is dead, unless hit in the last 5 seconds; this also restarts
                    // the lockout.
                    if ((toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead == true))
                    {
                        if (Seeing_on == false && BeHit_InOut == false)
                        {
                            Seeing = false;
                            Seeing_on = true;

                        }
                    }
                    if (BeHit_InOut)
                    {
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5f)
                        {
                            BeHit_InOut_timer = 0f;
                            BeHit_InOut = false;

                        }

                    }

                    // Snaps the NPC back to its spawn pose every frame while the player is in
                    // town.
                    if (Game.InTown)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);


                    }
                    if (Seeing_on)
                    {
                        if ((Seeing_timer += Time.deltaTime) >= 3f)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0f;

                        }

                    }
                    //显示继续
                    Tank_di.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    // Restores the alive sprites and hides the wreck sprites each frame the NPC is
                    // alive and in view.
                    Tank_top.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                    Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                }
                //-------------------
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                //防御%计算
                Def_all = (float)Def_all_temp / (Game.Game_Def + Def_all_temp);

                //debuff 状态结束-------------------
                if (Debuff_def_on == true)
                {
                    // Halves armour for 5 seconds; a new debuff hit resets the timer in
                    // OnTriggerEnter2D, extending it.
                    Def_all_temp = Def_all_value / 2;
                    if ((Debuff_def_timer += Time.deltaTime) >= 5f)
                    {
                        Debuff_def_timer = 0f;
                        Debuff_def_on = false;


                    }
                }

                if (Debuff_def_on == false)
                {
                    Def_all_temp = Def_all_value;
                }

                if (Debuff_auto_on == true)
                {
                    // Debuff_auto stops the turret from turning in FixedUpdate; it lasts 3
                    // seconds.
                    if ((Debuff_auto_timer += Time.deltaTime) >= 3f)
                    {
                        Debuff_auto_timer = 0f;
                        Debuff_auto_on = false;


                    }
                }

                if (Debuff_move_on == true)
                {
                    // Debuff_move stops both hull turning and driving in FixedUpdate for 5
                    // seconds.
                    if ((Debuff_move_timer += Time.deltaTime) >= 5f)
                    {
                        Debuff_move_timer = 0f;
                        Debuff_move_on = false;


                    }
                }



            }//Dead


            //死亡----------------------------
            if (Hp <= 0 && Dead == false)
            {

                //隐藏显示
                Tank_di.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_top.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);



                Game.ReTurnNpcV3(this.gameObject.name);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                Game.GetCold(Gold);
                Game.SaveNpcDead("gemasixiao", false);

                Game.ExpUp(Exp);

                // Retagging as "Scene" makes other colliders that check tags treat the wreck as
                // scenery; this class's own trigger code treats "Scene" as an obstacle.
                this.gameObject.tag = "Scene";//状态变0

                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                //掉落
                int a = Random.Range(0, 20);

                switch (a)
                {
                    case 0: Game_Items.Get_Items("Items_WornTyre", 1, false); break;
                    case 1: Game_Items.Get_Items("Items_OldElectron", 1, false); break;
                    default:
                        int b = Random.Range(0, 5);
                        switch (b)
                        {
                            case 0: Game_Items.Get_Items("Items_Scrap", 1, false); break;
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


    //行走--------R
    void FixedUpdate()
    {
        if (!UI_fire.UI_open)
        {
            // No movement or firing while dead, during NPC dialogue, or while the player is
            // outside Game.SeeOut.
            if (!Dead && !UI_NpcSay.NpcSay_on && !SeeOut)
            {

                //出去未见---------------------------------------------------------
                if (!Seeing && toPlayer_V3 > 30f)
                {
                    transform.position = Start_v3;
                    transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    if (!Out_on)
                    {
                        Out_on = true;
                        Game.ReTurnNpcV3(this.gameObject.name);

                    }


                }
                //出去发现---------------------------
                if ((!Seeing && toPlayer_V3 <= 30f) || Game.Dead)
                {
                    if (!Out_on)
                    {
                        Out_on = true;
                        Game.ReTurnNpcV3(this.gameObject.name);

                    }
                    // 移动动作
                    if (transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1 || transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1)
                    {

                        // Atan of dy/dx in degrees (57.29578 per radian) for the vector from spawn
                        // to the NPC; adding or subtracting 90 turns it into a z rotation whose
                        // local up points at spawn. At spawn+(5,0): atan 0 is 0, dx is positive,
                        // so z is 90 and up points toward -x, back to spawn.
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
                        if (Speed_RD)
                        {
                            // While reversing the heading is offset by 30 degrees to one side, so
                            // the NPC backs away at an angle instead of straight into the
                            // obstacle.
                            switch (Rot_temp)
                            {
                                case 0:
                                    Tank_rot_z = Tank_rot_z_temp + 30;
                                    break;
                                case 1:
                                    Tank_rot_z = Tank_rot_z_temp - 30;
                                    break;


                            }

                        }
                        if (!Debuff_move_on)
                        {
                            // Hull turns at up to 100 degrees per second and then moves along its
                            // local up at Speed, so reversing (Speed -1) moves backward along the
                            // current heading.
                            transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
                            transform.Translate(Vector3.up * Time.deltaTime * Speed);

                            // Drops a track mark every 0.17 seconds of driving.
                            if ((Track_timer += Time.deltaTime) >= 0.17)                                        //履带动作
                            {
                                Track_timer = 0;
                                Instantiate(Effect_track, transform.position, transform.rotation);
                            }

                        }
                    }
                }



                //进去见到---------------------------------------------------
                if (Seeing && !Game.Dead)
                {
                    Out_on = false;
                    //指标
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
                        default :
                            Tag_V3 = Game.Player_V3;
                            break;
                    }
                    // Every 20 seconds re-picks a random target 0..3 and re-seeds the timer to
                    // 0..9, so later re-picks come every 11 to 20 seconds.
                    if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)                                         //判断
                    {
                        Tag_Apc_ID_ReTurn_Timer = Random.Range(0,10);
                        Tag_Apc_ID = Random.Range(0, 4);
                        
                    }


                    //动作
                    Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                    if (transform.position.x - Tag_V3.x < 0)
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp - 90;
                    }
                    else
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp + 90;
                    }


                    // toTag_V3 comes from LateUpdate and See_Num/2 and See_Num/3 are integer
                    // division, 7 and 4. Beyond 14 it drives straight and stops firing; between 7
                    // and 14 it drives straight and keeps the last Firing value; from 4 to 7 it
                    // angles 60 degrees off and fires; within 4 it turns 90 degrees to circle and
                    // fires.
                    if (!Speed_RD)
                    {
                        if (toTag_V3 > See_Num)
                        {
                            Firing = false;
                        }
                        if (toTag_V3 > See_Num / 2)
                        {
                            Tank_rot_z = Tank_rot_z_temp;

                        }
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
                            Firing = true;

                        }
                        if (toTag_V3 <= See_Num / 3)
                        {
                            switch (Rot_temp)
                            {
                                case 0:
                                    Tank_rot_z = Tank_rot_z_temp + 90;
                                    break;
                                case 1:
                                    Tank_rot_z = Tank_rot_z_temp - 90;
                                    break;
                            }
                            Firing = true;

                        }



                    }
                    // Reversing overrides the band choice: a 30 degree offset and no firing.
                    if (Speed_RD)                                                       //卡退判断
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
                        Firing = false;
                    }


                    if (!Debuff_move_on)
                    {
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100 * Time.deltaTime));
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);

                        if ((Track_timer += Time.deltaTime) >= 0.17)                                        //履带动作
                        {
                            Track_timer = 0;
                            Instantiate(Effect_track, transform.position, transform.rotation);
                        }

                    }

                    // Turret uses the same heading formula toward the target but turns at up to 60
                    // degrees per second, independent of the hull.
                    Paotai_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));                //炮塔动作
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
                        Paotai_rot.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 60f * Time.deltaTime));
                    }


                    // The cooldown grows while Firing is false, so both barrels fire on the first
                    // step once firing begins; after that each fires every 0.2 seconds.
                    if ((Hit_cd1 += Time.deltaTime) >= 0.2 && Firing == true)                                                                          //攻击动作
                    {
                        Instantiate(Bullet, Hitdian_1.transform.position, Hitdian_1.transform.rotation);
                        fire1_an.Play("fire");
                        Hit_cd1 = 0;
                    }
                    if ((Hit_cd2 += Time.deltaTime) >= 0.2 && Firing == true)
                    {
                        Instantiate(Bullet, Hitdian_2.transform.position, Hitdian_2.transform.rotation);
                        fire2_an.Play("fire");
                        Hit_cd2 = 0;
                    }

                }

            }


        }


    }

    //碰撞
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Dead NPCs ignore all trigger contacts, so hits on the wreck deal no damage and grant
        // nothing.
        if (!Dead)
        {
            //卡退碰撞
            if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                // Touching scenery, another NPC, the player or an APC starts the contact timer
                // that leads to reversing.
                RD_on = true;

            }
            //敌人碰撞检查
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;
                // Range 0..100; a roll at or below Game.Crit is a critical. With Game.Crit at 10,
                // 11 of 101 rolls crit.
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit)
                {
                    // Normal hit: Player_Atk * (1 - Def_all) + Player_AtkDef, at least 1. With
                    // attack 400, reduction 0.25 and 20 flat it deals 320; the critical below
                    // gives 400*1.5*0.75 + 30 = 480.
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

                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();
            }

            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                // APC hits use Apc_Atk reduced by armour, with no flat part and no crit.
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);

                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();
            }



            //玩家暴击
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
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
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();

            }
            //玩家debuff碰撞
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                // Resetting the timer on re-application restarts the full 5 second duration.
                Debuff_def_on = true;
                Debuff_def_timer = 0f;
                NpcView();


            }
            if (other.CompareTag("Player_debuff_auto"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "零件损坏", transform.position, 0);
                Debuff_auto_on = true;
                Debuff_auto_timer = 0f;
                NpcView();

            }
            if (other.CompareTag("Player_debuff_move"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position, 0);
                Debuff_move_on = true;
                Debuff_move_timer = 0f;
                NpcView();

            }
            //npc   buff 碰撞
            if (other.CompareTag("Npc_buff_spup"))
            {
                // Heal can exceed Hp_max for one frame until LateUpdate clamps it.
                Hp = Hp + Game.Npc_buff_spup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, transform.position, 0);
                Behit_di.Play("Behit_di");
                Behit_top.Play("Behit_top");
                NpcView();

            }
            //卡退Rot[]
            if (!Rot_temp_on && Rot_temp == 0)
            {

                Rot_temp_on = true;
                Rot_temp = 1;
            }
            if (!Rot_temp_on && Rot_temp == 1)
            {

                Rot_temp_on = true;
                Rot_temp = 0;
            }


        }


    }
    private void OnTriggerExit2D(Collider2D other)
    {
        //解除碰撞
        if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc"))
        {
            // Leaving an obstacle cancels a pending reverse and re-arms the side flip; this runs
            // even after death.
            RD_on = false;
            RD_on_timer = 0f;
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
        // Clicking sets this NPC as the lock-on target, only while the lock-on UI is active, no
        // other UI is open and the NPC is alive.
        if(!UI_fire.UI_open && Player.Lock_Tag_UI_on && !Dead)
        {
            Game.TagLock_NpcName =this.gameObject.name;
           
        }


    }
}
