/*
 * Runs one enemy in a 2D Unity scene. It waits at its spawn point, chases the player or one of
 * three Apc positions once it notices them, spawns an attack object on contact, takes damage from
 * tagged triggers, and hands out rewards when its hit points reach zero. LateUpdate measures
 * distances to the player and to the spawn point, decides the Seeing flag, and runs down the hit,
 * fire and debuff timers; FixedUpdate reads those flags to walk home or toward a target. The
 * trigger callbacks set the flags and timers that LateUpdate later clears, and all of it shares
 * static state on Game, UI_fire and Player.
 */
using UnityEngine;
public class Npc_ant_3 : MonoBehaviour
{
    /// <summary>
    /// Spawn position captured in Start; both update methods measure distance from it, and it is
    /// where the enemy is snapped or walks back to.
    /// </summary>
    Vector3 Start_v3;
    Vector3 Start_Rotv3;
    /// <summary>
    /// Random integer from -100 to 99, divided by 100 in Start to give a z component between -1 and
    /// 0.99 for the starting rotation.
    /// </summary>
    float RotV3_z_temp;
    /// <summary>
    /// Planar (x,y) distance from the spawn point; compared with toStart_V3_max to decide when the
    /// enemy may still chase.
    /// </summary>
    float toStart_V3;
    float toStart_V3_max;
    /// <summary>
    /// True means chase a target. It is decided in LateUpdate and read by FixedUpdate.
    /// </summary>
    bool Seeing;
    float Seeing_timer;
    /// <summary>
    /// Latch that stops Seeing from being decided again until 3 seconds have passed.
    /// </summary>
    bool Seeing_on;
    /// <summary>
    /// Detection radius compared with toPlayer_V3.
    /// </summary>
    int See_Num;
    bool Firing;
    float Firing_timer;
    public GameObject Hit_obj;
    public GameObject Hitdian;
    /// <summary>
    /// Set on every hit and cleared after 0.2 seconds; while set, the enemy neither moves nor
    /// spawns attacks.
    /// </summary>
    bool BeHitting;
    float BeHitting_timer;
    float toPlayer_V3;
    float Npc_rot_z;
    float Speed;
    float Hit_cd;
    public Animator Npc_an;
    //NPC属性
    string Name;
    int Hp;
    int Hp_max;
    int Def_all_value;
    int Def_all_temp;
    float Def_all;
    int Behit_crit;
    int Behit_atk;
    /// <summary>
    /// Set by any damaging trigger and cleared after 5 seconds. It forces the per-frame distance
    /// path and lets Seeing turn on whatever the player distance is.
    /// </summary>
    bool BeHit_InOut;
    float BeHit_InOut_timer;
    //debuff
    bool Debuff_def_on;
    float Debuff_def_timer;
    bool Debuff_dizzy_on;
    float Debuff_dizzy_timer;
    /// <summary>
    /// Makes Game.ReTurnNpcV3 run only once per trip home; it is reset to false whenever the enemy
    /// chases.
    /// </summary>
    bool Out_on;
    //死亡
    bool Dead;
    float Dead_timer;
    int Exp;
    int Gold;
    /// <summary>
    /// Number taken from the shared Game.Tag_npc_ID counter and built into the object name, which
    /// Game compares for nearest and locked target tracking.
    /// </summary>
    int MyTag_npc_ID;
    /// <summary>
    /// Chase target selector: 1 to 3 pick the matching Apc position, and any other value picks the
    /// player.
    /// </summary>
    int Tag_Apc_ID;
    Vector3 Tag_V3;
    /// <summary>
    /// Adds up to 20 and is then reseeded with 0 to 9, so the target is re-rolled every 11 to 20
    /// seconds.
    /// </summary>
    float Tag_Apc_ID_ReTurn_Timer;

    /// <summary>
    /// Starts at 1 so the first far-range pass computes distances at once.
    /// </summary>
    float timer = 1;
    bool SeeOut=true;//默认加载画面时NPC开始视像
    void Start()
    {
       
        Name = "金蚁";
        Hp_max = 200;
        Hp=Hp_max;
        // Base defence; Def_all_temp copies it each frame, or half of it while the defence debuff
        // is active.
        Def_all_value = 20000;
        // Fraction of damage absorbed, temp / (Game_Def + temp). For example, Game_Def 20000 with
        // temp 20000 gives 0.5, and a halved temp of 10000 gives 10000/30000 ≈ 0.33. It is
        // recomputed every frame in LateUpdate.
        Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
        // Integer range 600–1299 divided by 1000, so speed lies between 0.6 and 1.299 units per
        // second.
        Speed = UnityEngine.Random.Range(600, 1300) / 1000f * 1;
        Exp = 200;
        Gold = 125;
        See_Num = 16;
        Start_v3 = transform.position;
        RotV3_z_temp = UnityEngine.Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp/100);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z,transform.rotation.w);
        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Firing= false;
        BeHit_InOut = false;
        Out_on= false;
        Dead= false;
     
        // Increments the shared counter before reading it back, so each instance gets a distinct
        // number and name.
        Game.Tag_npc_ID = Game.Tag_npc_ID + 1;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" +MyTag_npc_ID;
        Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range(0, 10);//随机数
    }
    private void NpcView()
    {
        // Pushes the current name, hit points and debuff flags to the status tip; called after
        // every trigger effect and on death.
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);
    }
    void LateUpdate()//视像范围内开始执行语句
    {
        if(UI_fire.UI_open==false)
        {
            if (Dead == false)
            {
                // Far branch. Distances are refreshed only once per second, and SeeOut = true
                // keeps FixedUpdate from moving the enemy.
                if (toPlayer_V3 > Game.SeeOut - 15 && BeHit_InOut == false) { SeeOut = true; if ((timer += Time.deltaTime) >= 1) { timer = 0; toStart_V3_max = Game.Npc_toStartMax; toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y)); toStart_V3 = Mathf.Sqrt((Start_v3.x - this.transform.position.x) * (Start_v3.x - this.transform.position.x) + (Start_v3.y - this.transform.position.y) * (Start_v3.y - this.transform.position.y)); } }
                // Near branch, or the enemy was recently hit. Distances are recomputed every frame
                // and the chase logic runs.
                if (toPlayer_V3 <= Game.SeeOut - 15 || BeHit_InOut == true)
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - this.transform.position.x) * (Start_v3.x - this.transform.position.x) + (Start_v3.y - this.transform.position.y) * (Start_v3.y - this.transform.position.y));
                    //判断离player最近NPC
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name)
                    {
                        Game.Near_NpcName = gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name)//离player距离改变返回本名字为空名字，也为最近时判断距离重新判断
                    {
                        Game.ReTurnNpcV3(gameObject.name);
                    }
                    // Starts a chase when the player is within See_Num or the enemy was just hit,
                    // provided it is inside its leash and not latched.
                    if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false) || (BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false))
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // Stops the chase when the player is out of range, the enemy is past its leash
                    // or the player is dead, unless it was recently hit. Both this branch and the
                    // one above set the 3-second latch.
                    if ((toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead) && (Seeing_on == false && BeHit_InOut == false))
                    {
                        Seeing = false;
                        Seeing_on = true;
                    }
                    if (BeHit_InOut)
                    {
                        if ((BeHit_InOut_timer += Time.deltaTime) >= 5)
                        {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }
                    if (Game.InTown)//返回城镇时重置
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z,transform.rotation.w);
                    }
                    if (Seeing_on)
                    {
                        if ((Seeing_timer += Time.deltaTime) >= 3)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }
                    }
                }
                // Keeps hit points in 0..Hp_max, so heals from Npc_buff_hpup cannot exceed the
                // maximum.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
                if (BeHitting)
                {
                    if ((BeHitting_timer += Time.deltaTime) >= 0.2f)
                    {
                        BeHitting_timer = 0;
                        BeHitting = false;
                    }
                }
                if (Firing)
                {
                    if ((Firing_timer += Time.deltaTime) >= 0.2f)
                    {
                        Firing_timer = 0;
                        Firing = false;
                    }
                }
                if (Debuff_def_on)//降低防御持续5秒
                {
                    // Halves defence while the debuff lasts; the block below restores the full
                    // value once the flag clears.
                    Def_all_temp = Def_all_value/2;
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
                // Stun: the Dead animation is replayed each frame as the stunned pose, and
                // FixedUpdate and OnTriggerStay2D skip movement and attacks. After 5 seconds BeHit
                // is played.
                if (Debuff_dizzy_on)//昏眩持续5秒
                {
                    Npc_an.Play("Dead");
                    if ((Debuff_dizzy_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                        Npc_an.Play("BeHit");
                    }
                }
            }
            // Guarded by Dead, which is set true inside this block, so rewards are paid only once.
            if (Hp <= 0 && Dead == false)//0时销毁
            {
                Game.ReTurnNpcV3(gameObject.name);
                Game.GetCold(Gold);
                Game.SaveNpcDead("ant_3", false);
                Game.ExpUp(Exp);
                this.gameObject.tag = "Scene_bian";
                UI_fire.Tip(UI_fire.Color_White, "EXP" + Exp + " Gold " + Gold, this.transform.position, 1);
                // 1 in 1000 chance of the wallet item. Otherwise Range(0,30) yields 0–29, giving
                // each of the two listed items a 1 in 30 chance.
                int Item_random = UnityEngine.Random.Range(0, 1000);
                if (Item_random == 0)
                {
                            Game_Items.Get_Items("Items_wallet3", 1, false);                  
                }
                else
                {
                    switch (UnityEngine.Random.Range(0, 30))
                    {
                        case 0:Game_Items.Get_Items("Items_FormicAcid", 1, false);break;
                        case 1:Game_Items.Get_Items("Items_Pebble", 1, false);break;
                    }                           
                }          
                NpcView();
                Dead = true;
                Npc_an.Play("Dead");           
                // The object stays for Game.Npc_DestroyTimer seconds, and Dead blocks all other
                // logic meanwhile.
                Destroy(gameObject, Game.Npc_DestroyTimer);
            }
        }
    }
    void FixedUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            if (Dead == false && UI_NpcSay.NpcSay_on == false)
            {
                // Movement only happens in the near branch and while not stunned.
                if (SeeOut == false && Debuff_dizzy_on == false)
                {
                    // Not chasing and the player is more than 30 away: the enemy snaps straight
                    // back to its spawn.
                    if (Seeing == false && toPlayer_V3 > 30)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                        if (Out_on == false) { Out_on = true; Game.ReTurnNpcV3(gameObject.name); }
                    }
                    // Not chasing with the player within 30, or the player is dead: the enemy
                    // walks back instead.
                    if ((Seeing == false && toPlayer_V3 <= 30) || Game.Dead == true)
                    {
                        if (Out_on == false)
                        {
                            Out_on = true;
                            Game.ReTurnNpcV3(gameObject.name);
                        }
                        // A 0.2 by 0.2 box around the spawn counts as arrived.
                        if (transform.position.x <= Start_v3.x + 0.1 && transform.position.y <= Start_v3.y + 0.1 && transform.position.x >= Start_v3.x - 0.1 && transform.position.y >= Start_v3.y - 0.1)
                        { Npc_an.Play("Wait"); }
                        if (transform.position.x > Start_v3.x + 0.1 || transform.position.y > Start_v3.y + 0.1 || transform.position.x < Start_v3.x - 0.1 || transform.position.y < Start_v3.y - 0.1)
                        {

                            // Angle in degrees of the offset from spawn, shifted by ±90 so local
                            // up faces the spawn. Example: at (2,0) from spawn, atan(0)=0 and dx>0
                            // gives +90; rotating up by 90° points it toward -x, back to spawn.
                            Npc_rot_z = 180 / Mathf.PI * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));
                            if (transform.position.x - Start_v3.x < 0) { Npc_rot_z = Npc_rot_z - 90; } else { Npc_rot_z = Npc_rot_z + 90; }
                            // Turns at most 300 degrees per second toward the wanted angle.
                            transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 300 * Time.deltaTime));
                            if (Firing == false && BeHitting == false)
                            {
                                Npc_an.Play("Run");
                                transform.Translate(Vector3.up * Time.deltaTime * Speed);
                            }
                        }
                    }
                    if (Seeing == true && Game.Dead == false)
                    {
                        Out_on = false;
                        // If the chosen Apc position equals Game.Null_V3, the id moves to the next
                        // one on the following step and finally to 0, the player. Example: id 2
                        // with Apc2 and Apc3 absent goes 2→3→0. Tag_V3 keeps its old value on each
                        // switching step.
                        switch (Tag_Apc_ID)
                        {
                            case 1:
                                {
                                    if (Game.Apc1_V3 != Game.Null_V3) { Tag_V3 = Game.Apc1_V3; }
                                    if (Game.Apc1_V3 == Game.Null_V3) { Tag_Apc_ID = 2; }
                                }
                                break;
                            case 2:
                                {
                                    if (Game.Apc2_V3 != Game.Null_V3) { Tag_V3 = Game.Apc2_V3; }
                                    if (Game.Apc2_V3 == Game.Null_V3) { Tag_Apc_ID = 3; }
                                }
                                break;
                            case 3:
                                {
                                    if (Game.Apc3_V3 != Game.Null_V3) { Tag_V3 = Game.Apc3_V3; }
                                    if (Game.Apc3_V3 == Game.Null_V3) { Tag_Apc_ID = 0; }
                                }
                                break;
                            default:
                                Tag_V3 = Game.Player_V3;
                                break;
                        }
                        if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
                        {
                            Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range(0, 10);
                            // Range(0,4) gives 0–3, so the player and each Apc are equally likely.
                            Tag_Apc_ID = UnityEngine.Random.Range(0, 4);
                        }
                        // Same angle rule as the walk home, aimed at Tag_V3.
                        Npc_rot_z = 180 / Mathf.PI * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                        if (transform.position.x - Tag_V3.x < 0) { Npc_rot_z = Npc_rot_z - 90; } else { Npc_rot_z = Npc_rot_z + 90; }
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 300 * Time.deltaTime));
                        if (Firing == false && BeHitting == false)
                        {
                            Npc_an.Play("Run");
                            transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        }
                    }
                }
            }
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (Dead == false)
        {
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;
                // A roll of 0–100 above Game.Crit is a normal hit; otherwise a 1.5x hit. Example:
                // Player_Atk 100, Def_all 0.5, Player_AtkDef 10 gives 60 normally and 90 on a
                // crit. The clamp keeps each hit at least 1.
                Behit_crit = UnityEngine.Random.Range(0, 101);
                if (Behit_crit > Game.Crit)
                {
                    //用法，数值范围，在注入参数，返回数值参数
                    Behit_atk = Mathf.Clamp((int)((Game.Player_Atk * (1 - Def_all))+Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)
                {
                    //用法，数值范围，在注入参数，返回数值参数
                    Behit_atk = Mathf.Clamp((int)((Game.Player_Atk * 1.5 * (1 - Def_all))+Game.Player_AtkDef*1.5), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, this.transform.position, 0);
                }
                Npc_an.Play("BeHit");
                BeHitting = true;
                NpcView();
            }
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                // Apc hits have no crit roll and no flat bonus.
                Behit_atk = Mathf.Clamp((int)((Game.Apc_Atk* (1 - Def_all))), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);
                Npc_an.Play("BeHit");
                BeHitting = true;
                NpcView();
            }
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                // Extra proc with a 1 in 20 chance, or 1 in 10 when Player.Lock_Tag_UI_on, dealing
                // half of Player_Atk with no defence reduction.
                int Item_Random = 100;
                if (Player.Lock_Tag_UI_on == false)
                {
                    Item_Random = UnityEngine.Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on == true)
                {
                    Item_Random = UnityEngine.Random.Range(0, 10);
                }
                if (Item_Random == 0)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, this.transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", this.transform.position, 0);
                // Reapplying the debuff resets its timer to the full 5 seconds; the same holds for
                // the stun below.
                Debuff_def_on = true;
                Debuff_def_timer = 0;
                NpcView();
            }
            if (other.CompareTag("Player_debuff_dizzy"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "昏眩", this.transform.position, 0);
                Debuff_dizzy_on = true;
                Debuff_dizzy_timer = 0;
                NpcView();
            }
            if (other.CompareTag("Npc_buff_hpup"))
            {
                // Heal amount is not capped here; LateUpdate clamps it on the next frame.
                Hp = Hp + Game.Npc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, this.transform.position, 0);
                Npc_an.Play("BeHit");
                BeHitting = true;
                NpcView();
            }
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
    }
    void OnTriggerStay2D(Collider2D other)//修改碰撞扩充范围立刻执行次数
    {
        if (Dead == false)
        {
            if (other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                // While touching a Player or Apc, Hit_obj is spawned at Hitdian whenever Firing is
                // clear. LateUpdate clears Firing after 0.2 seconds, so spawns come at most about
                // every 0.2 seconds.
                if (Firing == false && BeHitting == false && Game.Dead == false && Debuff_dizzy_on == false)
                {
                    Firing = true;
                    Instantiate(Hit_obj, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }
    void OnMouseDown()
    {
        if (UI_fire.UI_open == false && Player.Lock_Tag_UI_on == true && Dead == false)
        {
            // Clicking sets this enemy as the locked target, but only while lock mode is on.
            Game.TagLock_NpcName = gameObject.name;        
        }
    }
}
