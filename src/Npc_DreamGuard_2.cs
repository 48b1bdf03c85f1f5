/*
 * Runs one computer-controlled fighting unit in a 2D scene. LateUpdate measures planar distances
 * to the player, the chase target and the spawn point, decides whether to chase, advances every
 * cooldown and debuff timer, and handles death. FixedUpdate reads those fields to idle at spawn,
 * walk home, or chase a target chosen from the player and three Apc positions. In a chase,
 * distance bands built from the integer See_Num set the heading offset and whether the unit
 * advances or backs off; they also set when it fires twin guns, a spread burst or a three-dash
 * charge. OnTriggerEnter2D turns tagged hits into damage, debuffs and heals, and the unit shares
 * state through static fields on Game, UI_fire, UI_NpcSay and Player, keyed by the unique name it
 * takes in Start.
 */
using UnityEngine;

public class Npc_DreamGuard_2 : MonoBehaviour {
    //转换器核心车
    Vector3 Start_v3;
    /// <summary>
    /// Spawn rotation. Only its z is chosen in Start, and it is written back as a raw quaternion
    /// component whenever the unit is snapped home.
    /// </summary>
    Vector3 Start_Rotv3;
    float RotV3_z_temp;
    //距离初始位置
    float toStart_V3;
    /// <summary>
    /// Leash radius, refreshed from Game.Npc_toStartMax on each distance update. A chase cannot
    /// start once toStart_V3 reaches it, and the unit gives up once toStart_V3 exceeds it.
    /// </summary>
    float toStart_V3_max;
    //范围视角
    bool Seeing;
    float Seeing_timer;
    /// <summary>
    /// Lock on the Seeing decision. While it is true, neither the start-chase test nor the
    /// stop-chase test in LateUpdate may change Seeing, so each switch holds for at least the 3
    /// seconds counted by Seeing_timer.
    /// </summary>
    bool Seeing_on;
    /// <summary>
    /// Integer range unit for the chase bands. The divisions in FixedUpdate are integer, so with 6
    /// the bands split at 6, 3, 2 and 1.
    /// </summary>
    int See_Num;

    bool Firing;//射击状态
    /// <summary>
    /// True while the unit repositions. It blocks shooting, and LateUpdate clears it after 2
    /// seconds through Move_timer.
    /// </summary>
    bool Move;
    float Move_timer;
    //移动控制
    float Move_timer2;
    /// <summary>
    /// Planar x/y distance to Game.Player_V3. It starts at 0, so the first LateUpdate always takes
    /// the near branch.
    /// </summary>
    float toPlayer_V3;
    float toTag_V3;
    //朝向
    float Tank_rot_z;
    float Tank_rot_z_temp;
    public GameObject Paotai_rot;
    float Paotai_rot_z;
    /// <summary>
    /// Forward speed for transform.Translate along local up: 1 normally, and -0.5 when RD_on makes
    /// the unit back away at half speed.
    /// </summary>
    float Speed;
    bool RD_on;
    /// <summary>
    /// Picks the side to which the chase bands offset the heading. Because it alternates between 0
    /// and 1, the unit swings from one flank to the other.
    /// </summary>
    int Rot_temp;
    float Rot_timer;
    //射击参数
    public Animator fire_an1_1;
    public GameObject Hitdian1_1;
    public Animator fire_an1_2;
    public GameObject Hitdian1_2;
    public GameObject Bullet_1;
    float Hit_cd_1;
    public Animator fire_an2;
    public GameObject Hitdian2;
    public GameObject Bullet_2;
    float Hit_cd_2;
    /// <summary>
    /// Shots left in the spread burst. While it is above 0 the twin guns pause, and Hit_cd_2 is
    /// reused as the 0.3-second shot interval.
    /// </summary>
    int Hit_2_value;
    //命名
    string Name;
    int Hp;
    int Hp_max;
    int Def_all_value;
    int Def_all_temp;
    /// <summary>
    /// Damage reduction fraction, Def_all_temp / (Game.Game_Def + Def_all_temp). For example, with
    /// Game.Game_Def at 800 and full armour of 800 it is 0.5; with the armour debuff halving armour
    /// to 400 it is 400 / 1200, about 0.33.
    /// </summary>
    float Def_all;
    public Animator Npc_an;
    //接受攻击
    int Behit_crit;
    int Behit_atk;
    /// <summary>
    /// Set by any player or Apc hit and cleared 5 seconds later. While it is set the unit keeps
    /// full updates, may start chasing at any range, and cannot give up the chase.
    /// </summary>
    bool BeHit_InOut;
    float BeHit_InOut_timer;
    //debuffs
    bool Debuff_move_on;
    float Debuff_move_timer;
    bool Debuff_auto_on;
    float Debuff_auto_timer;
    bool Debuff_def_on;
    float Debuff_def_timer;
    public GameObject Effect_dead;
    float timer = 1;
    /// <summary>
    /// True while the player is beyond Game.SeeOut and the unit was not hit recently. FixedUpdate
    /// then does nothing, and LateUpdate refreshes distances only once a second.
    /// </summary>
    bool SeeOut = true;
    /// <summary>
    /// Makes Game.ReTurnNpcV3 run once per disengagement; it is cleared when a chase starts.
    /// </summary>
    bool Out_on;
    //死亡，存库延迟
    bool Dead;
    float Dead_timer;
    int MyTag_npc_ID;
    int Tag_Apc_ID;//点名每台转换器车
    Vector3 Tag_V3;
    float Tag_Apc_ID_ReTurn_Timer;
    /// <summary>
    /// Overheat flag for the twin guns. It is raised after 6 seconds of their fire and cleared by
    /// LateUpdate 5 seconds later.
    /// </summary>
    bool Hot_on;
    float Hot_timer;

    /// <summary>
    /// Dash-attack mode. It is entered after 10 seconds of standing fire and left after three
    /// dashes.
    /// </summary>
    bool Skill_on;
    float Skill_timer;
    float Skill_cd;
    int Skill_temp;
    public GameObject Skill_obj;
    bool Skill_obj_on;
    float Skill_obj_timer;
    /// <summary>
    /// Sets stats, records the spawn pose and draws random timer offsets, so several guards placed
    /// together do not act in lockstep.
    /// </summary>
    void Start () {
        Name = "机械守卫者T-400型";
        Hp_max = 6000;
        Hp = Hp_max;
        Def_all_value = 800;
        Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
        See_Num = 6;
        Start_v3 = transform.position;
        RotV3_z_temp = Random.Range(-100, 100);
        // Range(-100, 100) on ints gives -100..99, so the stored z lies between -1.00 and 0.99;
        // for example, 50 gives 0.5. It is placed directly in the quaternion's z component and is
        // not treated as degrees.
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, (float)RotV3_z_temp / 100);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        // Range(0, 200) gives 0..199, so each timer starts between 0 and 1.99 seconds and shifts
        // the first move and fire cycle.
        Move_timer = (float)Random.Range(0, 200) / 100;
        Move_timer2 = (float)Random.Range(0, 200) / 100;
        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Firing = false;
        RD_on = false;
        Out_on = false;
        Skill_obj.SetActive(false);
        //死亡，存库延迟
        Dead = false;
        // The shared counter gives each guard a unique number. The resulting name is the key used
        // in Game.Near_NpcName, Game.ReTurnNpcV3 and Game.TagLock_NpcName.
        Game.Tag_npc_ID++;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;
        // Offsets the 20-second target re-pick by 0..9 seconds, so the first re-pick comes after
        // 11 to 20 seconds of chasing.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }
    /// <summary>
    /// Pushes the name, health and the three debuff flags to the shared state display after each
    /// hit, buff and death.
    /// </summary>
    void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, Debuff_move_on, Debuff_auto_on, false);
    }
    /// <summary>
    /// Writes the distances and flags that FixedUpdate reads, advances every timer, and runs the
    /// death step. Nothing happens while UI_fire.UI_open is set.
    /// </summary>
    void LateUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            if(Dead == false)
            {
                // In the far branch, distances refresh once per second. timer starts at 1, so the
                // first far frame refreshes at once; if the new distance is within Game.SeeOut,
                // the near branch below runs in the same frame.
                if (toPlayer_V3 > Game.SeeOut && !BeHit_InOut)
                {
                    SeeOut = true;
                    timer += Time.deltaTime;
                    if (timer >= 1)
                    {
                        timer = 0;
                        toStart_V3_max = Game.Npc_toStartMax;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                    }
                }
                // In the near branch, taken when the player is within Game.SeeOut or the unit was
                // hit in the last 5 seconds, every distance is refreshed each frame.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut)
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - transform.position.x) * (Tag_V3.x - transform.position.x) + (Tag_V3.y - transform.position.y) * (Tag_V3.y - transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));
                    // Claims the shared Game.Near_* record when the unit is at least as close as
                    // the recorded distance. Once it owns the record, it rewrites the distance
                    // every frame so the record follows its movement.
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name)
                    {
                        Game.Near_NpcName = gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }
                    //回归战斗时单位
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name)
                    {
                        Game.ReTurnNpcV3(gameObject.name);
                    }
                    //巡逻参数   
                    if (RD_on == false)
                    {
                        // Speed follows the RD_on that FixedUpdate set earlier, so a change of
                        // direction takes effect on the next near-branch frame.
                        Speed = 1;
                    }
                    if (RD_on == true)
                    {
                        Speed = -0.5f;
                    }
                    //视野巡逻
                    if(toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on  ||  BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on)
                    {
                        // Starts chasing when the player is within See_Num (6) or the unit was
                        // just hit. && binds before ||, so both alternatives also need the unit
                        // inside its leash and Seeing_on cleared.
                        Seeing = true;
                        Seeing_on = true;
                    }
                    //出视野巡逻
                    if (toPlayer_V3 > 20 || toStart_V3 > toStart_V3_max  || Game.Dead)
                    {
                        // Gives up when the player is beyond 20, the unit is outside its leash or
                        // the player is dead. It never gives up while Seeing_on is set or within 5
                        // seconds of a hit.
                        if(!Seeing_on && !BeHit_InOut)
                        {
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }
                    if (BeHit_InOut)
                    {
                        BeHit_InOut_timer += Time.deltaTime;
                        if (BeHit_InOut_timer >= 5)
                        {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }
                    if (Game.InTown)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z , transform.rotation.w);
                    }
                    if (Seeing_on)
                    {
                        Seeing_timer += Time.deltaTime;
                        if (Seeing_timer >= 3)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }
                    }
                }               
                //生命设置
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                // Uses the Def_all_temp left by the previous frame; the debuff blocks below set
                // the value for the next one.
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
                //debuff
                if (Debuff_def_on)
                {
                    // The armour debuff halves defence for 5 seconds. Raising the flag again does
                    // not reset the timer, so a repeat hit does not extend it.
                    Def_all_temp = Def_all_value / 2;
                    Debuff_def_timer += Time.deltaTime;
                    if (Debuff_def_timer >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (!Debuff_def_on)
                {
                    Def_all_temp = Def_all_value;
                }
                if (Debuff_auto_on)
                {
                    Debuff_auto_timer += Time.deltaTime;
                    if (Debuff_auto_timer >= 3)
                    {
                        Debuff_auto_timer = 0;
                        Debuff_auto_on = false;
                    }
                }
                if (Debuff_move_on)
                {
                    Debuff_move_timer += Time.deltaTime;
                    if (Debuff_move_timer >= 5)
                    {
                        Debuff_move_timer = 0;
                        Debuff_move_on = false;
                    }
                }
                // Two 5-second timers flip Rot_temp between 0 and 1, so one full cycle of flank
                // changes takes 10 seconds.
                if (Rot_temp == 0)
                {
                    Rot_timer += Time.deltaTime;
                    if (Rot_timer >= 5)
                    {
                        Rot_timer = 0;
                        Rot_temp = 1;
                    }
                }
                if (Rot_temp == 1)
                {
                    Rot_timer += Time.deltaTime;
                    if (Rot_timer >= 5)
                    {
                        Rot_timer = 0;
                        Rot_temp = 0;
                    }
                }
                // While Firing is held, a move phase starts every 3 seconds and lasts 2.
                // Move_timer2 keeps counting during the move, so the unit settles into about 2
                // seconds of moving and 1 second of standing to shoot.
                if (Firing)
                {
                    Move_timer2 += Time.deltaTime;
                    if (Move_timer2 >= 3)
                    {
                        Move_timer2 = 0;
                        Move = true;
                    }
                }
                if (Move)
                {
                    Move_timer += Time.deltaTime;
                    if (Move_timer >= 2)
                    {
                        Move_timer = 0;
                        Move = false;
                    }
                }
                // Shows the dash effect for 1 second after each dash, then returns the body to the
                // wait animation.
                if(Skill_obj_on)
                {
                    Skill_obj.SetActive(true);
                    Skill_obj_timer += Time.deltaTime;
                    if(Skill_obj_timer >= 1)
                    {
                        Skill_obj_timer = 0;
                        Skill_obj_on = false;
                        Skill_obj.SetActive(false);
                        Npc_an.Play("Wait");
                    }
                }
                if (Hot_on)
                {
                    Hot_timer += Time.deltaTime;
                    if (Hot_timer >= 5)
                    {
                        Hot_timer = 0;
                        Hot_on = false;
                    }
                }
            }
            //死亡销毁，助战阵亡，或者自己死亡状态
            if (Hp <= 0 && !Dead)
            {
                // Dead is set in this block, so the death step runs once. The unit reports its
                // name to Game.ReTurnNpcV3 and drops 5 to 9 fragments (Range(5, 10) on ints). It
                // then stays in the scene for Game.Npc_DestroyTimer seconds with all logic
                // stopped.
                Game.ReTurnNpcV3(gameObject.name);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                gameObject.tag = "Scene";
                int bi;
                bi = Random.Range(5, 10);
                Game_Items.Get_Items("Items_MemoryFragments", bi, true);
                //UI生效
                NpcView();
                Dead = true;
                Npc_an.Play("Dead");
                Destroy(gameObject, Game.Npc_DestroyTimer);
                //NPC对话
                if (Game.User_Num == 2 && UI_NpcSay.NpcSay_on == false)
                {
                    // A dialogue opens only if none is already showing and both shared game
                    // counters match the listed values.
                    if (Game.UI_Town_Num == 84)
                    {
                        UI_NpcSay.NpcSay_on = true;
                        UI_NpcSay.NpcSay_Num = 100047;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Handles movement and combat each physics step; inside FixedUpdate, Time.deltaTime returns
    /// the fixed step length. It acts only when the UI is closed, the guard is alive, no dialogue
    /// is shown and SeeOut is false, and it picks a mode from Seeing, toPlayer_V3 and Game.Dead.
    /// </summary>
    void FixedUpdate ()
    {
        if (UI_fire.UI_open == false)
        {
            if(Dead == false)
            {
                if(UI_NpcSay.NpcSay_on == false)
                {
                    if(SeeOut == false)
                    {
                        //观察巡逻
                        if (Seeing == false)
                        {
                            // In idle mode, with the player more than 30 away, the guard is
                            // snapped straight back to its spawn pose instead of walking.
                            if(toPlayer_V3 > 30)
                            {
                                transform.position = Start_v3;
                                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                                RD_on = false;
                                if (Firing == false && Move == false)
                                {
                                    Npc_an.Play("Wait");
                                }
                                if (Out_on == false)
                                {
                                    Out_on = true;
                                    Game.ReTurnNpcV3(gameObject.name);
                                }
                            }                          
                        }
                        // Return mode is also taken whenever the player is dead, because && binds
                        // before || and Game.Dead alone is enough.
                        if (Seeing == false  &&  toPlayer_V3 <= 30   ||  Game.Dead)
                        {
                            if(Out_on == false)
                            {
                                Out_on = true;
                                Game.ReTurnNpcV3(gameObject.name);
                            }
                            //判断
                            if (transform.position.x > Start_v3.x + 0.1    ||     transform.position.y > Start_v3.y + 0.1    ||     transform.position.x < Start_v3.x - 0.1    ||    transform.position.y < Start_v3.y - 0.1)
                            {
                                // Takes Atan of dy/dx in degrees, then adds or subtracts 90 to get
                                // the z angle at which transform.up points at the start point. For
                                // example, a start point directly to the right gives Atan(0) = 0,
                                // and dx is negative, so the result is -90, which turns up toward
                                // +x. The walk stops once both axes are within 0.1 of the start.
                                Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
                                if ((transform.position.x - Start_v3.x) < 0)
                                {
                                    Tank_rot_z_temp = Tank_rot_z_temp - 90;
                                }
                                else
                                {
                                    Tank_rot_z_temp = Tank_rot_z_temp + 90;
                                }
                                Tank_rot_z = Tank_rot_z_temp; 
                                RD_on = false;
                                if (Debuff_move_on == false)
                                {
                                    if(Firing == false || Move == true)
                                    {
                                        Npc_an.Play("Run");
                                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
                                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                                    }
                                }                               
                            }
                            //机甲朝向
                            if (Debuff_auto_on == false)
                            {
                                // Turns the turret toward the walking heading at 600 degrees per
                                // second, twice the body's rate.
                                Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Tank_rot_z, 600 * Time.deltaTime));
                            }
                        }
                        if (Seeing == true && Game.Dead == false)  //追击视野&&任务成功允许追击
                        {
                            Out_on = false;
                            // Tag_Apc_ID values 1 to 3 follow the matching Apc position, and any
                            // other value follows the player. When the chosen Apc's position
                            // equals Game.Null_V3, the ID steps 1 to 2 to 3 to 0, one step per
                            // physics step.
                            switch (Tag_Apc_ID)  //随机跟踪阵营玩家
                            {
                                case 1:
                                    if(Game.Apc1_V3 != Game.Null_V3)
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
                                    if(Game.Apc3_V3 != Game.Null_V3)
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
                            Tag_Apc_ID_ReTurn_Timer += Time.deltaTime;
                            // Every 20 seconds a new ID is drawn from 0..3, and the timer restarts
                            // between 0 and 9, so the next draw comes 11 to 20 seconds later.
                            if(Tag_Apc_ID_ReTurn_Timer >= 20)
                            {
                                Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                                Tag_Apc_ID = Random.Range(0, 4);
                            }
                            
                            //判断
                            Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                            // Uses the same bearing math as the return walk, aimed at Tag_V3. If
                            // dx is exactly 0, the division gives an infinity and Atan returns
                            // ±90, so a target straight above gets 0 and one straight below gets
                            // 180.
                            if ((transform.position.x - Tag_V3.x) < 0)
                            {
                                Tank_rot_z_temp = Tank_rot_z_temp - 90;
                            }
                            else
                            {
                                Tank_rot_z_temp = Tank_rot_z_temp + 90;
                            }
                            //进攻模式
                            if (toTag_V3 > See_Num)
                            {
                                // Beyond See_Num (6), the guard runs straight at the target
                                // without shooting.
                                Tank_rot_z = Tank_rot_z_temp;
                                Firing = false;
                                RD_on = false;
                                Move = true;
                            }
                            //醉拳平A
                            if (toTag_V3 > See_Num / 2 && toTag_V3 <= See_Num)
                            {
                                // Between 3 and 6, the heading is 30 degrees off the bearing on
                                // the side chosen by Rot_temp, and the unit fires whenever it is
                                // not in a move phase.
                                switch (Rot_temp)
                                {
                                    case 0:
                                        Tank_rot_z = Tank_rot_z_temp + 30;
                                        break;
                                    case 1:
                                        Tank_rot_z = Tank_rot_z_temp - 30;
                                        break;
                                }
                                if (Move == false)
                                {
                                    RD_on = false;
                                    Firing = true;

                                }
                                if (Firing == false)
                                {
                                    Move = true;
                                }                                
                            }
                            //不利于近战贴近
                            if (toTag_V3 <= See_Num / 2 && toTag_V3 > See_Num / 3)
                            {
                                // Between 2 and 3, the offset is 60 degrees, and move phases
                                // reverse along it. That path runs 120 degrees from the target
                                // bearing, so the unit drifts partly away.
                                switch (Rot_temp)
                                {
                                    case 0:
                                        Tank_rot_z = Tank_rot_z_temp + 60;
                                        break;
                                    case 1:
                                        Tank_rot_z = Tank_rot_z_temp - 60;
                                        break;
                                }
                                if (Move == false)
                                {
                                    Firing = true;
                                    RD_on = false;
                                }
                                if (Firing == false)
                                {
                                    Move = true;
                                }
                                if (Move == true)
                                {
                                    RD_on = true;
                                }
                            }
                            //侧面贴近
                            if(toTag_V3 <= See_Num / 3 && toTag_V3 > See_Num / 4)
                            {
                                // Between 1 and 2, the offset is 100 degrees. Reversing along it
                                // moves the unit 80 degrees off the bearing, mostly sideways and
                                // slightly toward the target.
                                switch (Rot_temp)
                                {
                                    case 0:
                                        Tank_rot_z = Tank_rot_z_temp + 100;
                                        break;
                                    case 1:
                                        Tank_rot_z = Tank_rot_z_temp - 100;
                                        break;
                                }
                                if (Move == false)
                                {
                                    Firing = true;
                                }
                                if (Firing == false)
                                {
                                    Move = true;
                                }
                                if (Move == true)
                                {
                                    RD_on = true;
                                }
                            }

                            //正面被动战
                            if (toTag_V3 <= See_Num / 4)
                            {
                                // Within 1, both cases use the plain bearing, so the guard faces
                                // the target and a move phase backs straight away from it.
                                switch (Rot_temp)
                                {
                                    case 0:
                                        Tank_rot_z = Tank_rot_z_temp;
                                        break;
                                    case 1:
                                        Tank_rot_z = Tank_rot_z_temp;
                                        break;
                                }
                                if (Move == false)
                                {
                                    Firing = true;
                                }
                                if (Firing == false)
                                {
                                    Move = true;
                                }
                                if (Move == true)
                                {
                                    RD_on = true;
                                }
                            }
                            
                            //行走参数
                            if (Debuff_move_on == false  &&  Skill_obj_on == false)
                            {
                                // Walking happens outside fire phases or during move phases; the
                                // dash effect and the movement debuff both stop it.
                                if (Firing == false || Move == true)
                                {
                                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
                                    transform.Translate(Vector3.up * Time.deltaTime * Speed);
                                    Npc_an.Play("Run");
                                }
                            }

                            //炮台朝向
                            Paotai_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                            // The turret aims at the raw bearing without the flank offset, so it
                            // keeps tracking Tag_V3 while the body circles.
                            if ((transform.position.x - Tag_V3.x) < 0)
                            {
                                Paotai_rot_z = Paotai_rot_z - 90;
                            }
                            else
                            {
                                Paotai_rot_z = Paotai_rot_z + 90;
                            }
                            if (Debuff_auto_on == false)
                            {
                                Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 300 * Time.deltaTime));
                            }
                            
                            //火炮发射
                            if (Firing == true && Move == false)
                            {
                                // Ten seconds of standing fire arms the dash attack. Until then,
                                // the twin guns fire a pair every 0.2 seconds, and after 8 seconds
                                // a 12-shot spread burst replaces them.
                                if (Skill_on == false)
                                {
                                    Skill_timer += Time.deltaTime;
                                    if (Skill_timer >= 10)
                                    {
                                        Skill_timer = 0;
                                        Skill_on = true;
                                    }
                                    if (Hit_2_value == 0)
                                    {
                                        Hit_cd_2 += Time.deltaTime;
                                        if (Hit_cd_2 >= 8)
                                        {
                                            Hit_cd_2 = 0;
                                            Hit_2_value = 12;
                                        }
                                        Hit_cd_1 += Time.deltaTime;
                                        // Overheating stops only the twin guns; Hit_cd_2 keeps
                                        // counting toward the burst.
                                        if (Hit_cd_1 >= 0.2 && Hot_on == false)
                                        {
                                            Instantiate(Bullet_1, Hitdian1_1.transform.position, Hitdian1_1.transform.rotation);
                                            Instantiate(Bullet_1, Hitdian1_2.transform.position, Hitdian1_2.transform.rotation);
                                            fire_an1_1.Play("fire");
                                            fire_an1_2.Play("fire");
                                            Npc_an.Play("Hit1");
                                            Hit_cd_1 = 0;
                                        }
                                        if (Hot_on == false)
                                        {
                                            Hot_timer += Time.deltaTime;
                                        }
                                        // After 6 seconds of twin-gun fire, the guns overheat and
                                        // a tip appears at the guard. LateUpdate clears Hot_on 5
                                        // seconds later.
                                        if (Hot_timer >= 6)
                                        {
                                            Hot_timer = 0;
                                            Hot_on = true;
                                            UI_fire.Tip(UI_fire.Color_White, "武器过载", transform.position , 1);
                                        }
                                    }
                                    if (Hit_2_value > 0)
                                    {
                                        Hit_cd_2 += Time.deltaTime;
                                        // Twelve shots at 0.3-second spacing take 3.6 seconds of
                                        // firing time. After the last shot, Hit_2_value is 0 and
                                        // the 8-second count restarts.
                                        if (Hit_cd_2 >= 0.3f)
                                        {
                                            Npc_an.Play("Hit1");
                                            Hit_cd_2 = 0;
                                            Hit_2_value--;
                                            int dc;
                                            // The int range gives -3..2, so the spread added to
                                            // the barrel's facing is between -66 and +44 degrees in
                                            // steps of 22.
                                            dc = Random.Range(-3, 3);
                                            Instantiate(Bullet_2, Hitdian2.transform.position, Quaternion.Euler(Hitdian2.transform.eulerAngles.x, Hitdian2.transform.eulerAngles.y, Hitdian2.transform.eulerAngles.z + dc * 22));
                                        }
                                    }
                                }
                                else
                                {                                   
                                    //炮台朝向
                                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z_temp, 1000 * Time.deltaTime));
                                    // In dash mode, the body turns to the unoffset bearing at 1000
                                    // degrees per second and the turret lines up with it, so each
                                    // dash heads at the target.
                                    Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, transform.localEulerAngles.z, 1000 * Time.deltaTime));
                                    Skill_cd += Time.deltaTime;
                                    if(Skill_cd >= 1.2f)
                                    {
                                        Skill_cd = 0;
                                        Skill_temp += 1;
                                        Npc_an.Play("Hit2");
                                        // Every 1.2 seconds a dash sets the rigidbody velocity to
                                        // 6 along transform.up and shows Skill_obj. After the
                                        // third dash, the check below ends dash mode in the same
                                        // step.
                                        GetComponent<Rigidbody2D>().velocity = transform.up * 6;
                                        Skill_obj_on = true;
                                    }
                                    if(Skill_temp >= 3)
                                    {
                                        Skill_temp = 0;
                                        Skill_on = false;
                                    }
                                }
                            }                      
                        }
                    }                    
                }
            }
        }
    }
    /// <summary>
    /// Turns tagged trigger contacts into damage, debuffs and heals. One contact can match several
    /// blocks: a Player_Zhupao_Hit counts as a normal hit and also rolls for the bonus below.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (Dead == false)
        {
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;
                // Range(0, 101) gives 0..100, and a roll at or below Game.Crit is a crit; with
                // Game.Crit at 10 that is 11 of 101 values. For example, Player_Atk 1000, Def_all
                // 0.5 and Player_AtkDef 100 give 600 damage, or 900 on a crit. Every hit deals at
                // least 1.
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }
                if(Firing == false)
                {
                    Npc_an.Play("Behit");
                }
                NpcView();
            }
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                // Apc hits cannot crit and add no flat bonus, but armour still reduces them.
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp -= Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                if (Firing == false)
                {
                    Npc_an.Play("Behit");
                }
                NpcView();
            }
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                // Bonus roll: a is 0 with a 1 in 20 chance, or 1 in 10 while the player's lock-on
                // UI is on. The bonus is half of Player_Atk, ignores Def_all, and its tip is also
                // shown at the player.
                int a = 100;
                if (Player.Lock_Tag_UI_on == false)
                {
                    a = UnityEngine.Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on == true)
                {
                    a = UnityEngine.Random.Range(0, 10);
                }
                if (a == 0)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }
            //Buff
            if(other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                Debuff_def_on = true;
                NpcView();
            }
            if(other.CompareTag("Npc_buff_hpup"))
            {
                // Healing may push Hp above Hp_max until LateUpdate clamps it.
                Hp += Game.Npc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);
                if (Firing == false)
                {
                    Npc_an.Play("Behit");
                }
                NpcView();
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (!other.CompareTag("Scene"))
        {
            if (!other.CompareTag("Npc"))
            {
                if (!other.CompareTag("Player"))
                {
                    if (other.CompareTag("Apc"))
                    {

                    }
                }
            }
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (Dead == false)
        {
        }
    }
    /// <summary>
    /// Clicking a living guard while the lock-on UI is active makes it the locked target, stored by
    /// its unique name.
    /// </summary>
    void OnMouseDown()
    {
        if (UI_fire.UI_open == false)
        {
            if (Player.Lock_Tag_UI_on)
            {
                if (Dead == false)
                {
                    Game.TagLock_NpcName = gameObject.name;
                }
            }
        }
    }
}
