/*
 * Drives one giant-ant enemy on a 2D plane. LateUpdate measures its distance to the player and to
 * its spawn point, decides whether it has spotted the player, runs status timers and handles death
 * and rewards. FixedUpdate reads those flags to turn and walk toward a chosen target or back to
 * spawn. Trigger callbacks apply incoming damage and debuffs and fire an attack object on contact,
 * and LateUpdate timers later clear the flags they set. Static members on Game, UI_fire, UI_NpcSay
 * and Player share the player's position, the nearest-NPC record and UI state, and LateUpdate and
 * FixedUpdate do nothing while UI_fire.UI_open is set.
 */
using UnityEngine;

///<summary>
///巨蚁(元素)
///</summary>
public class Npc_ant_1 : MonoBehaviour
{

    ///<summary>
    ///NPC初始化
    ///</summary>
    Vector3 Start_v3, 
            Start_Rotv3;
    /// <summary>
    /// RotV3_z_temp holds a random integer from -100 to 99, later divided by 100 to give the spawn
    /// rotation's z component.
    /// </summary>
    float RotV3_z_temp,
          toStart_V3,
          toStart_V3_max;
    /// <summary>
    /// Seeing means the NPC is chasing. Seeing_on is a three-second latch: while it is set, the
    /// acquire and lose-sight checks in LateUpdate are skipped, so Seeing cannot flip again until
    /// the latch expires.
    /// </summary>
    bool Seeing    = false, 
         Seeing_on = false;
    float Seeing_timer;
    /// <summary>
    /// Spotting radius in world units, set to 13 in Start and compared against toPlayer_V3.
    /// </summary>
    int See_Num;
    ///<summary>
    ///战斗逻辑
    ///</summary>
    float   timer = 1f;    
    /// <summary>
    /// True while the player is beyond Game.SeeOut - 15 and the NPC was not recently hit.
    /// FixedUpdate does no movement while it is true.
    /// </summary>
    bool SeeOut = true;
    public GameObject Hit_obj, 
                      Hitdian;     
    /// <summary>
    /// Firing and BeHitting each last 0.2 seconds, cleared in LateUpdate. While either is set, the
    /// NPC turns but does not walk, and no new attack is spawned.
    /// </summary>
    bool Firing = false,
         BeHitting = false;
    float Firing_timer,
          BeHitting_timer,
          toPlayer_V3,
          Npc_rot_z;
    float Speed,
          Hit_cd;
    ///<summary>
    ///动画及方向预设
    ///</summary>
    public Animator Npc_an;
    /// <summary>
    /// 属性设定
    /// </summary>
    string Name;
    int    Hp,    Hp_max;
    int Def_all_value,
        Def_all_temp;
    float Def_all;
    ///<summary>
    ///Buff​​
    ///</summary>
    int    Behit_crit,
           Behit_atk;
    /// <summary>
    /// Set by any damaging hit. For five seconds it forces per-frame distance updates and lets the
    /// NPC start chasing even when the player is outside See_Num.
    /// </summary>
    bool BeHit_InOut = false;
    float BeHit_InOut_timer;
    bool  Debuff_def_on = false;
    float Debuff_def_timer;
    bool  Debuff_dizzy_on = false;
    float Debuff_dizzy_timer;
    /// <summary>
    /// Makes sure Game.ReTurnNpcV3 is called once per disengagement. FixedUpdate clears it whenever
    /// the NPC is chasing again.
    /// </summary>
    bool  Out_on = false;
    ///<summary>
    ///死亡奖励设定
    ///</summary>
    bool  Dead = false;
    float Dead_timer;
    int   Exp, 
          Gold;
    ///<summary>
    ///Tag设定
    ///</summary>
    int MyTag_npc_ID,
        Tag_Apc_ID;
    /// <summary>
    /// Current chase target: the player or one of the Apc positions, chosen in FixedUpdate.
    /// </summary>
    Vector3 Tag_V3;
    /// <summary>
    /// Counts up while chasing. At 20 seconds it picks a new random target and restarts from 0 to
    /// 9, so retargeting happens every 11 to 20 seconds.
    /// </summary>
    float Tag_Apc_ID_ReTurn_Timer;

	void Start()
	{
        /// <summary>
        /// 属性设定
        /// </summary>
        Name       = "巨蚁";
        Hp_max     = 1200;            Hp = Hp_max;
        // Def_all_temp is still zero here, so Def_all starts at zero. It takes its real value once
        // LateUpdate has copied Def_all_value into Def_all_temp and recomputed.
        Def_all_value = 200;     Def_all = (float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp);
        // Random.Range with integers excludes the upper bound, so speed ranges from 0.6 to 1.299
        // units per second.
        Speed      = Random.Range(600,1300) / 1000f * 1f;
        Exp        = (int)30;
        Gold       = (int)5; 
        See_Num    = 13;
        Start_v3    = transform.position;
        RotV3_z_temp = Random.Range(-100,100);
        // Stores the current quaternion x and y components with the random z, not Euler angles.
        // The next statement writes them back as raw quaternion components.
        Start_Rotv3 = new Vector3(transform.rotation.x,
                                     transform.rotation.y,
                                     RotV3_z_temp / 100f);
        transform.rotation = new Quaternion(transform.rotation.x,
                                            transform.rotation.y,
                                            Start_Rotv3.z,
                                            transform.rotation.w);
        ///<summary>
        ///NPC初始化
        ///</summary>
        SeeOut = true;
        Seeing = false; Seeing_on = false;
        Firing = false;  BeHit_InOut = false;
        Out_on   = false;
        Dead = false;
        ///<summary>
        ///Tag设定
        ///</summary>
        Game.Tag_npc_ID = Game.Tag_npc_ID + 1;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;
        // Random initial offset of 0 to 9 seconds, so NPCs spawned together do not all retarget on
        // the same frame.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0,10);
	}

    void NpcView()
    {
        // Pushes this NPC's name, health and active debuffs to the shared state tip. Trigger
        // handlers and the death branch call it after every change.
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);
    }

    void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            if (!Dead)
            {
                // Far branch: when the player is out of range and there is no recent hit,
                // distances are refreshed only once per second to save work.
                if (toPlayer_V3 > Game.SeeOut - 15 && !BeHit_InOut)
                {
                    SeeOut = true;
                    if ((timer += Time.deltaTime) >= 1f)
                    {
                        timer = 0f; toStart_V3_max = Game.Npc_toStartMax;
                        toPlayer_V3    = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x)
                                                  + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));     
                        toStart_V3     = Mathf.Sqrt((Start_v3.x       - transform.position.x) * (Start_v3.x       - transform.position.x)
                                                  + (Start_v3.y       - transform.position.y) * (Start_v3.y       - transform.position.y));    
                    }
                }
                // Near branch: distances are refreshed every frame. It can also run in the same
                // frame right after the far branch has updated toPlayer_V3.
                if (toPlayer_V3 <= Game.SeeOut - 15 || BeHit_InOut)
                {
                    SeeOut = false;
                    ///<summary>
                    ///视觉帧,变量计算
                    ///</summary>
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3    = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x)
                                              + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));     
                    toStart_V3     = Mathf.Sqrt((Start_v3.x       - transform.position.x) * (Start_v3.x       - transform.position.x)
                                              + (Start_v3.y       - transform.position.y) * (Start_v3.y       - transform.position.y));     
                    
                    ///<summary>
                    ///Beginning Choose ToPlayer
                    ///</summary>
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name)
                    {
                        Game.Near_NpcName = gameObject.name;
                        Game.Near_ToNpc   = toPlayer_V3;
                        Game.Near_NpcV3   = transform.position;
                    }
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name)
                    {
                        Game.ReTurnNpcV3(gameObject.name);
                    }     

                    // Starts a chase when the player is within See_Num or the NPC was just hit,
                    // but only while it is still inside the leash distance from spawn, and only
                    // when the latch is off.
                    if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on)
                     || (BeHit_InOut    && toStart_V3 < toStart_V3_max  && !Seeing_on))
                    {
                        Seeing = true; Seeing_on = true;
                    }
                    // Drops the chase when the player is out of range, the NPC passed the leash
                    // distance, or the player is dead. Recent hits block this, so a struck NPC
                    // keeps chasing for five seconds. It also sets the latch, so the NPC cannot be
                    // reacquired for three seconds.
                    if ((toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead))
                    {
                        if (!Seeing_on && !BeHit_InOut)
                        {
                            Seeing = false; Seeing_on = true;
                        }
                    }
                    if (BeHit_InOut)
                    {
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5f)
                        {
                            BeHit_InOut_timer = (int)0;
                            BeHit_InOut = false;
                        }
                    }
                    // While the player is in town, the NPC is snapped back to its spawn position
                    // and spawn rotation every frame.
                    if (Game.InTown)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x,
                                                            Start_Rotv3.y,
                                                            Start_Rotv3.z,
                                                            transform.rotation.w);                        
                    }
                    if (Seeing_on)
                    { 
                        if ((Seeing_timer += Time.deltaTime) >= 3f)
                        {
                            Seeing_on    = false;
                            Seeing_timer = (int)0;
                        }
                    } 
                }
            ///<summary>
            ///属性更新
            ///</summary>
            Hp     = Mathf.Clamp(Hp, 0, Hp_max);
            // Effective damage reduction is Def_all_temp / (Game.Game_Def + Def_all_temp). For
            // example, 200 against a Game_Def of 800 gives 0.2, so hits lose 20 percent. It runs
            // before the debuff block below, so a change to Def_all_temp shows up one frame later.
            Def_all = (float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp);

            ///<summary>
            ///动画计时
            ///</summary>
            if (BeHitting)
            {
                if ((BeHitting_timer += Time.deltaTime) >= 0.2)
                {
                    BeHitting_timer = (int)0;
                    BeHitting = false;
                }
            }
            if (Firing)
            {
                if ((Firing_timer += Time.deltaTime) >= 0.2)
                {
                    Firing_timer = (int)0;
                    Firing = false;
                }
            }

            ///<summary>
            ///Buff效果
            ///</summary>
            if (Debuff_def_on)
            {
                // Armour break halves defence from 200 to 100 for five seconds. A new debuff hit
                // resets the timer to zero, which extends it.
                Def_all_temp = (int)(Def_all_value / 2);
                if ((Debuff_def_timer += Time.deltaTime) >= 5f)
                {
                    Debuff_def_timer = (int)0;
                    Debuff_def_on    = false;
                }
            }
            if (!Debuff_def_on)
            {
                Def_all_temp = Def_all_value;
            }
            if (Debuff_dizzy_on)
            {
                // Replays the "Dead" animation every frame as a stun pose. While stunned,
                // FixedUpdate skips movement and OnTriggerStay2D skips attacks.
                Npc_an.Play("Dead");
                if ((Debuff_dizzy_timer += Time.deltaTime) >= 5f)
                {
                    Debuff_dizzy_timer  = (int)0;
                    Debuff_dizzy_on     = false;
                    Npc_an.Play("BeHit");
                }
            }
                /// <summary>
                /// 死亡方法,进度保存
                /// </summary>
                if (Hp <= 0 && !Dead)
                {
                    Game.ReTurnNpcV3(gameObject.name);
                    Game.SaveNpcDead("ant_1",false);
                    Game.GetCold(Gold);
                    Game.ExpUp(Exp);
                    // Retagging the object means later colliders no longer see it under its
                    // original tag.
                    this.gameObject.tag = "Scene_bian";
                    ///UI_fire.Show    
                    UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, (int)1);
                    /// <summary>
                    /// 战利品/
                    /// </summary> 
                    if (0 ==  Random.Range(0,100))
                    {
                        Game_Items.Get_Items("Items_FormicAcid", 1, false);
                    }
                    NpcView();
                    Dead = true;
                    Npc_an.Play("Dead");
                    Destroy(gameObject, Game.Npc_DestroyTimer);
                }
            }
        }
    }        

    ///<summary>
    ///行程帧
    ///</summary>
    void FixedUpdate()
	{
        if (!UI_fire.UI_open)
        {
        if (!Dead)
        {
            ///<summary>
            ///UI_NpcSay Stop
            ///</summary>
            if (!UI_NpcSay.NpcSay_on && !SeeOut && !Debuff_dizzy_on)
            {
            /// <summary>
            /// 静待区分
            /// </summary>
            ///[结束相遇,Npc返回生点,面相正向]
            if (!Seeing && toPlayer_V3 > 30)
            {
                //Run_to_Start
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x,
                                                    Start_Rotv3.y,
                                                    Start_Rotv3.z,
                                                    transform.rotation.w);
                if (!Out_on)
                {
                    Out_on       = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
            }
            ///[Npc返回生点]
            if ((!Seeing && toPlayer_V3 <= 30) || Game.Dead)
            {
                if (!Out_on)
                {
                    Out_on       = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
                // The spawn point counts as reached within a 0.1-unit box on each axis, which
                // avoids jitter from overshooting the exact point.
                if (transform.position.x <= Start_v3.x + 0.1f && transform.position.y <= Start_v3.y + 0.1f
                 && transform.position.x >= Start_v3.x - 0.1f && transform.position.y >= Start_v3.y - 0.1f)
                { 
                    Npc_an.Play("Wait");
                }
                
                if ((transform.position.x >  Start_v3.x + 0.1f || transform.position.y >  Start_v3.y + 0.1f
                  || transform.position.x <  Start_v3.x - 0.1f || transform.position.y <  Start_v3.y - 0.1f))
                {
                    ///面向生点
                    Npc_rot_z = 57.29578f * Mathf.Atan((transform.position.y - 
                                                    Start_v3.y) / (transform.position.x - 
                                                                Start_v3.x));
                    if (transform.position.x - Start_v3.x < 0)
                    {
                        Npc_rot_z = Npc_rot_z - 90f;
                    }
                    else
                    {
                        Npc_rot_z = Npc_rot_z + 90f;
                    }
                    // Turns at most 300 degrees per second toward the goal angle by the shortest
                    // way round, rather than snapping.
                    transform.localEulerAngles = new Vector3(0,
                                                            0,
                                                            Mathf.MoveTowardsAngle(transform.localEulerAngles.z,
                                                                                       Npc_rot_z, 300f * Time.deltaTime));
                    if (!Firing && !BeHitting)
                    { 
                    Npc_an.Play("Run");
                    // Movement is always along the local up axis, which is why the facing angle
                    // needs the 90-degree offset.
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    } 
                }   
            }
            /// <summary>
            /// 自然区分
            /// </summary>
            ///[相遇进范围,Npc和玩家连线行进,判断方向,面向玩家]
            if (Seeing && !Game.Dead)
            {
                Out_on = false;
                
                // Target ids 1 to 3 follow the matching Apc position. When that slot holds
                // Game.Null_V3, the id moves to the next one and finally to 0, the player. On the
                // frame an id advances, Tag_V3 keeps its previous value.
                switch (Tag_Apc_ID)
                {
                    case 1:
                        if (Game.Apc1_V3 != Game.Null_V3)
                        {
                            Tag_V3 = Game.Apc1_V3;
                        }    
                        if (Game.Apc1_V3 == Game.Null_V3)
                        {
                            Tag_Apc_ID      = 2;
                        }       
                        break;
                    case 2:
                        if (Game.Apc2_V3 != Game.Null_V3)
                        {
                            Tag_V3 = Game.Apc2_V3;
                        }    
                        if (Game.Apc2_V3 == Game.Null_V3)
                        {
                            Tag_Apc_ID      = 3;
                        }       
                        break;
                    case 3:
                        if (Game.Apc3_V3 != Game.Null_V3)
                        {
                            Tag_V3 = Game.Apc3_V3;
                        }    
                        if (Game.Apc3_V3 == Game.Null_V3)
                        {
                            Tag_Apc_ID      = 0;
                        }       
                        break;
                    default:
                        Tag_V3 = Game.Player_V3;
                        break;
                }
                if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
                {
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0,10);
                    // Integer range 0 to 3, so each of the player and the three Apc slots is
                    // equally likely.
                    Tag_Apc_ID   = Random.Range(0,4);
                }

                    ///运行中面向目标
                    Npc_rot_z = 57.29578f * Mathf.Atan((transform.position.y - 
                                                        Tag_V3.y) / (transform.position.x - Tag_V3.x));
                    if (transform.position.x - Tag_V3.x < 0)
                    {
                        Npc_rot_z = Npc_rot_z - 90f;
                    }
                    else
                    {
                        Npc_rot_z = Npc_rot_z + 90f;
                    }
                transform.localEulerAngles = new Vector3(0,
                                                        0,
                                                        Mathf.MoveTowardsAngle(transform.localEulerAngles.z,
                                                                                Npc_rot_z, 300f * Time.deltaTime));
                    if (!Firing && !BeHitting)
                    { 
                    Npc_an.Play("Run");
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    } 
                
             }
            }
        }
        }
	} 

    ///<summary>
    ///碰撞帧
    ///</summary>

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!Dead)
        {
                if (other.CompareTag("Player_Zhupao_Hit") ||
                    other.CompareTag("Player_Fupao_Hit")  ||
                    other.CompareTag("Player_Se_Hit"))
                {   
                 BeHit_InOut = true;
                    ///<summary>
                    ///受击​​Player_Atk
                    ///</summary>
                    Behit_crit = Random.Range(0,101);
                    // A roll from 0 to 100 inclusive at or below Game.Crit counts as a critical
                    // hit. For example, with a Crit of 20, there are 21 critical outcomes out of
                    // 101.
                    if (Behit_crit > Game.Crit)
                    {
                        // Normal hit: attack reduced by Def_all plus a flat bonus that ignores
                        // defence, with a minimum of 1. For example, an attack of 100, a Def_all
                        // of 0.2 and a bonus of 10 give 90. A critical hit multiplies both parts
                        // by 1.5 and gives 135.
                        Behit_atk  = Mathf.Clamp((int)(Game.Player_Atk * (1f - Def_all) + Game.Player_AtkDef),1,99999999);
                                     Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_White,"-" + Behit_atk, transform.position,0);
                    }
                    if (Behit_crit <= Game.Crit)
                    {
                        Behit_atk  = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1f - Def_all) + Game.Player_AtkDef * 1.5),1,99999999);
                                     Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_Yellow,"-" + Behit_atk, transform.position,0);
                    }

                    Npc_an.Play("BeHit");
                                 BeHitting      = true;
                    NpcView();
                }
                if (other.CompareTag("Apc_Zhupao_Hit") ||
                    other.CompareTag("Apc_Fupao_Hit")  ||
                    other.CompareTag("Apc_Se_Hit"))
                { 
                 BeHit_InOut = true;
                    ///<summary>
                    ///受击​​Apc_Atk
                    ///</summary>
                    Behit_atk  = Mathf.Clamp((int)(Game.Apc_Atk * (1f - Def_all)),1,99999999);
                                 Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White,"-" + Behit_atk, transform.position,0);

                    Npc_an.Play("BeHit");
                                 BeHitting      = true;
                    NpcView();
                }

                ///<summary>
                ///Player_Zhupao_Hit
                ///</summary>
                if (other.CompareTag("Player_Zhupao_Hit"))
                {
                    int Zhupao_roll = 100;
                    if (!Player.Lock_Tag_UI_on)
                    {
                           Zhupao_roll =  Random.Range(0,20);
                    }
                    if (Player.Lock_Tag_UI_on)
                    {
                           Zhupao_roll =  Random.Range(0,10);
                    }
                    if (Zhupao_roll == 0)
                    {
                        // Bonus damage is half the player's attack and ignores defence entirely.
                        Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f),1,99999999);
                                     Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_Orange,"-" + Behit_atk, transform.position,0);
                        UI_fire.Tip(UI_fire.Color_Orange,UI_fire.Crit_tip, Game.Player_V3,0);
                    }
                    NpcView(); 
                }

                ///<summary>
                ///Item/Skill_Debuff​​效果
                ///</summary>
                if (other.CompareTag("Player_debuff_def"))
                {
                    UI_fire.Tip(UI_fire.Color_Red,"破甲", transform.position,0);
                    Debuff_def_on = true;
                    Debuff_def_timer = 0;
                    NpcView();
                }
                if (other.CompareTag("Player_debuff_dizzy"))
                {
                    UI_fire.Tip(UI_fire.Color_Red,"昏眩", transform.position,0);
                    Debuff_dizzy_on = true;
                    Debuff_dizzy_timer = 0;
                    NpcView(); 
                }
                if (other.CompareTag("Npc_buff_hpup"))
                {
                    // Healing is added without a cap here. The clamp in LateUpdate trims any
                    // excess over Hp_max.
                    Hp = Hp + Game.Npc_buff_hpup;
                    UI_fire.Tip(UI_fire.Color_Green,"+" + Game.Npc_buff_hpup, transform.position,0);

                    Npc_an.Play("BeHit");
                                 BeHitting      = true;
                    NpcView();
                }
            }
	}
    void OnTriggerExit2D(Collider2D other)
    {
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (!Dead)
        {
            ///<summary>
            ///相遇开战
            ///</summary>
            if (other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                // Because Firing lasts 0.2 seconds, sustained contact with the player or an Apc
                // spawns at most about five attack objects per second.
                if (!Firing && !BeHitting && !Game.Dead && !Debuff_dizzy_on)
                {
                    Firing = true;
                    // The attack object spawns at the Hitdian child's position and rotation, so it
                    // follows the NPC's current facing.
                    Instantiate(Hit_obj, 
                                Hitdian.transform.position, 
                                Hitdian.transform.rotation);
                }
            }

        }
    }

    ///<summary>
    ///点选帧
    ///</summary>
    void OnMouseDown()
    {
        // Clicking records this NPC's unique name as the locked target, but only while the lock UI
        // is active and the NPC is alive.
        if (!UI_fire.UI_open && Player.Lock_Tag_UI_on && !Dead)
        {
            Game.TagLock_NpcName = gameObject.name;
        }
    }
}
