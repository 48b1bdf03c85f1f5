/*
 * Drives one enemy tank NPC with a hull that moves and a turret that aims and fires twin bullets.
 * LateUpdate measures distances to the player, the start point and the current target, then runs
 * the timers for engagement, debuffs, flank side, fire-and-move cycles, overheat and death.
 * FixedUpdate reads the flags LateUpdate leaves: Seeing picks between returning home and fighting,
 * and Firing, Move and RD_on pick between strafing, backing off and shooting. OnTriggerEnter2D
 * applies damage, debuffs and heals from tagged colliders and sets BeHit_InOut, which forces the
 * NPC to engage. Positions and combat values are shared through static fields on Game, Player and
 * UI_fire.
 */
using UnityEngine;

public class Npc_DreamGuard_1 : MonoBehaviour
{
    //身体所得的Npc名字
    private string Name;

    //身体属性
    private int Hp, Hp_max, Def_all_value, Def_all_temp;
    /// <summary>
    /// Fraction of incoming damage removed, Def_all_temp / (Game.Game_Def + Def_all_temp); with 400
    /// and a Game_Def of 400 it is 0.5.
    /// </summary>
    private float Def_all;

    //身体动画
    public Animator Npc_an;

    //身体的行为
    private float timer = 1;
    /// <summary>
    /// Spawn position and spawn rotation; the NPC is snapped back to these when it is idle and far
    /// away, or when the player is in town.
    /// </summary>
    private Vector3 Start_v3, Start_Rotv3;
    private float RotV3_z_temp;
    /// <summary>
    /// Distance from spawn and the leash limit; the NPC only starts engaging while toStart_V3 is
    /// below toStart_V3_max.
    /// </summary>
    private float toStart_V3, toStart_V3_max;
    /// <summary>
    /// Seeing is the engage flag FixedUpdate reads; Seeing_on locks Seeing for 3 seconds after any
    /// change so it cannot flip every frame.
    /// </summary>
    private bool Seeing, Seeing_on;
    private float Seeing_timer;
    private int See_Num;
    /// <summary>
    /// Firing means the NPC stands and shoots; Move interrupts firing, and bullets only spawn while
    /// Move is false.
    /// </summary>
    private bool Firing, Move;
    private float Move_timer, Move_timer2;
    private float toPlayer_V3, toTag_V3;
    private float Tank_rot_z;
    private float Tank_rot_z_temp;
    /// <summary>
    /// Turret child that rotates on its own toward Paotai_rot_z, separately from the hull.
    /// </summary>
    public GameObject Paotai_rot;
    private float Paotai_rot_z;
    /// <summary>
    /// Forward speed for transform.Translate: 1 normally, -0.5 while RD_on makes the hull back
    /// away.
    /// </summary>
    private float Speed;
    private bool RD_on;
    /// <summary>
    /// Flank side, toggled between 0 and 1 every 5 seconds; it picks the sign of the strafing angle
    /// offset.
    /// </summary>
    private int Rot_temp;
    private float Rot_timer;

    //开火命令（控制两发炮弹同时出）
    public Animator fire_an1;
    /// <summary>
    /// Muzzle points; each shot spawns one Bullet at each of them with their rotation.
    /// </summary>
    public GameObject Hitdian1;
    public Animator fire_an2;
    public GameObject Hitdian2;

    //结仇行为
    private bool BeHit_InOut;
    /// <summary>
    /// Set by any damaging hit; it forces close-range processing and engagement, and clears after 5
    /// seconds.
    /// </summary>
    private float BeHit_InOut_timer;

    //子弹预制体
    public GameObject Bullet;
    //子弹发射间隔
    private float Hit_cd;

    //被攻击的表现
    private int Behit_crit, Behit_atk;

    //DEBUFF时间
    private bool Debuff_move_on;
    private float Debuff_move_timer;
    private bool Debuff_auto_on;
    private float Debuff_auto_timer;
    private bool Debuff_def_on;
    private float Debuff_def_timer;
    /// <summary>
    /// True while the player is beyond Game.SeeOut; FixedUpdate does nothing then, and distances
    /// refresh only once per second.
    /// </summary>
    private bool SeeOut = true;

    //死亡特效
    public GameObject Effect_dead;
    //超远处消失
    private bool Out_on;
    //死亡时
    private bool Dead;
    private float Dead_timer;

    //被锁定识别
    private int MyTag_npc_ID;
    /// <summary>
    /// Which target the NPC aims at: 1 to 3 select Game.Apc1_V3 to Apc3_V3, and any other value
    /// selects the player.
    /// </summary>
    private int Tag_Apc_ID;
    private Vector3 Tag_V3;
    /// <summary>
    /// Counts up to 20 seconds before a new random target is picked; it starts at a random 0 to 9,
    /// so the first pick comes after 11 to 20 seconds.
    /// </summary>
    private float Tag_Apc_ID_ReTurn_Timer;

    //武器过载
    private bool Hot_on;
    /// <summary>
    /// Hot_timer counts 10 seconds of firing to set Hot_on, then the same field counts the 5-second
    /// cooldown in LateUpdate.
    /// </summary>
    private float Hot_timer;

    // Start is called before the first frame update
    void Start()
    {
        //名字声明
        Name = "机械守卫者T-300A型";

        //属性初始化
        Hp_max = 3000;
        Hp = Hp_max;
        Def_all_value = 400;
        // Def_all_temp is still 0 here; LateUpdate recomputes Def_all each frame after the debuff
        // check copies Def_all_value into Def_all_temp.
        Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
        //开火模式（算敌我距离）
        See_Num = 6;
        //记录初始位置
        Start_v3 = transform.position;
        // Random.Range with ints excludes the top value, so this gives -100 to 99, which becomes a
        // z component from -1.00 to 0.99.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100);
        // Writes the random value straight into the quaternion's z component, not as an angle in
        // degrees.
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        //开火间隔
        Move_timer = Random.Range(0, 200) / 100f;
        // Random starting offsets make several NPCs fall out of step in their fire and move
        // cycles.
        Move_timer2 = Random.Range(0, 200) / 100f;
        //不在远处，可以工作
        SeeOut = true;
        //开火
        Seeing = false;
        Seeing_on = false;
        //开火
        Firing = false;
        RD_on = false;
        Out_on = false;
        Dead = false;
        //编号
        Game.Tag_npc_ID += 1;
        // Unique per-NPC number from a shared counter; the GameObject name built from it is the
        // key used by Game.Near_NpcName, Game.ReTurnNpcV3 and Game.TagLock_NpcName.
        MyTag_npc_ID = Game.Tag_npc_ID;
        this.gameObject.name = "Npc_" + MyTag_npc_ID;
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }

    void NpcView()
    {
        // Pushes this NPC's name, HP and debuff flags to the state tip panel.
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, Debuff_move_on, Debuff_auto_on, false);
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            if (!Dead)
            {
                //接受玩家距离，判断是否工作
                if (toPlayer_V3 > Game.SeeOut && !BeHit_InOut)
                {
                    SeeOut = true;
                    // Far-away NPCs recompute distances only once per second; toPlayer_V3 starts
                    // at 0, so the first frame always takes the close-range branch below.
                    if ((timer += Time.deltaTime) >= 1f)
                    {
                        timer = 0;
                        toStart_V3_max = Game.Npc_toStartMax;
                        // Distances use only x and y, since movement is on the 2D plane.
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - this.transform.position.x) * (Start_v3.x - this.transform.position.x) + (Start_v3.y - this.transform.position.y) * (Start_v3.y - this.transform.position.y));
                    }
                }
                // Runs every frame while the player is near or the NPC was recently hit.
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut)
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
                    toTag_V3 = Mathf.Sqrt((Tag_V3.x - this.transform.position.x) * (Tag_V3.x - this.transform.position.x) + (Tag_V3.y - this.transform.position.y) * (Tag_V3.y - this.transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - this.transform.position.x) * (Start_v3.x - this.transform.position.x) + (Start_v3.y - this.transform.position.y) * (Start_v3.y - this.transform.position.y));
                    //离我最近的NPC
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


                    //逆行中不能正常前进
                    if (!RD_on)
                    {
                        Speed = 1;
                    }
                    if (RD_on)
                    {
                        Speed = -0.5f;
                    }

                    //开火
                    if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on) || (BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on))
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // Disengage past 20 units, beyond the leash or when the player is dead, unless
                    // a recent hit keeps the fight going.
                    if (toPlayer_V3 > 20 || toStart_V3 > toStart_V3_max || Game.Dead)
                    {
                        if (!Seeing_on && !BeHit_InOut)
                        {
                            Seeing = false;
                            Seeing_on = true;
                        }
                    }

                    //战斗结束
                    if (BeHit_InOut)
                    {
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5f)
                        {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }

                    //在小镇
                    if (Game.InTown)
                    {
                        // In town the NPC is pinned to its spawn pose every frame.
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }

                    //开火间隔
                    if (Seeing_on)
                    {
                        if ((Seeing_timer += Time.deltaTime) >= 3)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }
                    }
                }


                //防止数据错误
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                // Def_all is computed before Def_all_temp is updated below, so a defense debuff
                // takes effect on the next frame.
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
                if (Debuff_def_on)
                {
                    // Armour-break halves defense for 5 seconds; with 400 and a Game_Def of 400,
                    // Def_all falls from 0.5 to 200/600, about 0.33.
                    Def_all_temp = Def_all_value / 2;
                    if ((Debuff_def_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (!Debuff_def_on)
                {
                    Def_all_temp = Def_all_value;
                }

                //debuf
                if (Debuff_auto_on)
                {
                    if ((Debuff_auto_timer += Time.deltaTime) >= 3)
                    {
                        Debuff_auto_timer = 0;
                        Debuff_auto_on = false;
                    }
                }
                if (Debuff_move_on)
                {
                    if ((Debuff_move_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_move_timer = 0;
                        Debuff_move_on = false;
                    }
                }
                //换位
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
                //开火移动
                if (Firing)
                {
                    if ((Move_timer2 += Time.deltaTime) >= 3)
                    {
                        Move_timer2 = 0;
                        Move = true;
                    }
                }
                //开火移动
                if (Move == true)
                {
                    if ((Move_timer += Time.deltaTime) >= 2)
                    {
                        Move_timer = 0;
                        Move = false;
                    }
                }
                //过热
                if (Hot_on)
                {
                    if ((Hot_timer += Time.deltaTime) >= 5)
                    {
                        Hot_timer = 0;
                        Hot_on = false;
                    }
                }
            }
            //死亡
            if (Hp <= 0 && !Dead)
            {
                Game.ReTurnNpcV3(this.gameObject.name);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                this.gameObject.tag = "Scene";
                NpcView();
                Dead = true;
                Npc_an.Play("Dead");
                Destroy(gameObject, Game.Npc_DestroyTimer);
            }
        }
    }

    private void FixedUpdate()
    {
        // Movement and combat run only with no UI or NPC dialogue open, while alive and while the
        // player is close enough.
        if ((!UI_fire.UI_open && !Dead) && !UI_NpcSay.NpcSay_on && !SeeOut)
        {
            //不战斗回原点
            if (!Seeing && toPlayer_V3 > 30)
            {
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                RD_on = false;

                //战斗动画
                if (!Firing && !Move)
                {
                    Npc_an.Play("Wait");
                }
                //回归坐标
                if (Out_on == false)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(this.gameObject.name);
                }
            }

            //战斗结束回归,或玩家死亡
            if (!Seeing && toPlayer_V3 <= 30 || Game.Dead)
            {
                //回归坐标
                if (Out_on == false)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(this.gameObject.name);
                }

                //方向
                if ((transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1 || transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1))
                {
                    // 57.29578 converts radians to degrees; atan gives only -90 to 90, so ±90 by
                    // the sign of dx turns the local up axis toward the point. Example: at (1,1)
                    // with spawn at (0,0), atan(1) is 45, dx > 0 gives 135, and up rotated 135°
                    // points at (-0.71,-0.71), toward spawn.
                    Tank_rot_z_temp = 57.29578f * (Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x)));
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

                    if (Debuff_move_on == false)
                    {
                        // While firing, the hull stays still unless a Move phase is active.
                        if (!Firing || Move)
                        {
                            Npc_an.Play("Run");
                            transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
                            transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        }
                    }
                }
                //炮塔
                if (Debuff_auto_on == false)
                {
                    // Turret turns at up to 300 degrees per second toward the hull's heading.
                    Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
                }
            }


            if (Seeing && !Game.Dead)
            {
                Out_on = false;

                //选择要打击的对象
                switch (Tag_Apc_ID)
                {
                    case 1:
                        if (Game.Apc1_V3 != Game.Null_V3) { Tag_V3 = Game.Apc1_V3; }
                        if (Game.Apc1_V3 == Game.Null_V3) { Tag_Apc_ID = 2; }
                        break;
                    case 2:
                        if (Game.Apc2_V3 != Game.Null_V3) { Tag_V3 = Game.Apc2_V3; }
                        if (Game.Apc2_V3 == Game.Null_V3) { Tag_Apc_ID = 3; }
                        break;
                    case 3:
                        if (Game.Apc3_V3 != Game.Null_V3) { Tag_V3 = Game.Apc3_V3; }
                        if (Game.Apc3_V3 == Game.Null_V3) { Tag_Apc_ID = 0; }
                        break;
                    default:
                        Tag_V3 = Game.Player_V3;
                        break;
                }
                if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
                {
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    // Int Random.Range(0, 4) gives 0 to 3, so the player and each APC slot can
                    // each be chosen.
                    Tag_Apc_ID = Random.Range(0, 4);
                }
                // Same heading formula as the return path, aimed at the target. Example: NPC at
                // (0,0), target at (1,1): 45 - 90 = -45, and up rotated -45° points at
                // (0.71,0.71).
                Tank_rot_z_temp = 57.29578f * (Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x)));
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Tank_rot_z_temp = Tank_rot_z_temp - 90;
                }
                else
                {
                    Tank_rot_z_temp = Tank_rot_z_temp + 90;
                }

                // Beyond See_Num the NPC charges straight at the target without firing.
                if (toTag_V3 > See_Num)
                {
                    Tank_rot_z = Tank_rot_z_temp;
                    Firing = false;
                    RD_on = false;
                    Move = true;
                }
                // See_Num / 2 is integer division, so the bands at See_Num 6 are: 3 to 6 strafe at
                // ±30°, 2 to 3 at ±60°, 1 to 2 at ±100°, and 1 or less head-on; Rot_temp picks the
                // side.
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
                    if (Move == false)
                    {
                        Firing = true;
                        RD_on = false;
                    }
                    if (Firing == false)
                    {
                        Move = true;
                    }
                    // In the closer bands a Move phase reverses the hull (RD_on, Speed -0.5), so
                    // the NPC backs away along the offset heading and keeps its distance.
                    if (Move == true)
                    {
                        RD_on = true;
                    }
                }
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
                // Both cases give the same heading, so in the closest band the hull points
                // straight at the target, and while moving it backs straight away.
                if (toTag_V3 <= See_Num / 4)
                {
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

                // Speed is set in LateUpdate from RD_on, so a change in RD_on here moves the hull
                // on the next frame.
                if (Debuff_move_on == false)
                {
                    if (!Firing || Move)
                    {
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime));
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        Npc_an.Play("Run");
                    }
                }


                //炮塔锁定玩家
                Paotai_rot_z = 57.29578f * (Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x)));
                if (transform.position.x - Tag_V3.x < 0)
                {
                    Paotai_rot_z = Paotai_rot_z - 90;
                }
                else
                {
                    Paotai_rot_z = Paotai_rot_z + 90;
                }

                //炮塔旋转
                if (Debuff_auto_on == false)
                {
                    Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 300 * Time.deltaTime));
                }
                //开火
                if (Firing == true && Move == false && !Hot_on)
                {
                    // Every 0.2 seconds of uninterrupted firing both barrels shoot at once.
                    if ((Hit_cd += Time.deltaTime) >= 0.2)
                    {
                        Instantiate(Bullet, Hitdian1.transform.position, Hitdian1.transform.rotation);
                        Instantiate(Bullet, Hitdian2.transform.position, Hitdian2.transform.rotation);
                        fire_an1.Play("fire");
                        fire_an2.Play("fire");
                        Npc_an.Play("Hit");
                        Hit_cd = 0;
                    }
                }
                //武器过载
                if (Firing == true && Move == false && !Hot_on)
                {
                    // Accumulates only while actually shooting; 10 seconds of it set Hot_on and
                    // block fire for the cooldown in LateUpdate.
                    if ((Hot_timer += Time.deltaTime) >= 10)
                    {
                        Hot_timer = 0;
                        Hot_on = true;
                        UI_fire.Tip(UI_fire.Color_White, "武器过载", transform.position, 1);
                    }
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!Dead)
        {
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;
                //暴击
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit)
                {
                    // Damage is at least 1. Example: Player_Atk 100, Def_all 0.5, Player_AtkDef 10
                    // gives 60 normally, and 150*0.5+15 = 90 on a crit.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)((Game.Player_Atk * 1.5) * (1 - Def_all) + ((Game.Player_AtkDef * 1.5))), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }
                if (!Firing)
                {
                    Npc_an.Play("Behit");
                }
                NpcView();
            }
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                // APC hits are reduced by defense but get no crit and no flat bonus.
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                if (!Firing)
                {
                    Npc_an.Play("Behit");
                }
                NpcView();
            }
            //玩家锁定CD
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                int Tag_npc_CD = 100;
                if (Player.Lock_Tag_UI_on == false) { Tag_npc_CD = Random.Range(0, 20); }
                if (Player.Lock_Tag_UI_on == true) { Tag_npc_CD = Random.Range(0, 10); }
                if (Tag_npc_CD == 0)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }

            //DEBUFF
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                // Debuffs restart their timers when hit again, so repeated hits extend them.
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
            //FreeBUFF
            if (other.CompareTag("Npc_buff_hpup"))
            {
                // Heals can exceed Hp_max until the clamp in the next LateUpdate.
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
    private void OnTriggerStay2D(Collider2D other)
    {
        if (!Dead)
        {

        }
    }
    private void OnMouseDown()
    {
        // Clicking a living NPC while the lock UI is open makes it the player's lock target by
        // name.
        if ((!UI_fire.UI_open && Player.Lock_Tag_UI_on) && !Dead)
        {
            Game.TagLock_NpcName = this.gameObject.name;
        }
    }
}
