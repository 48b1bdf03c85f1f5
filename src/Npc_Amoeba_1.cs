/*
 * Runs one splitting enemy in a 2D scene whose health, defence, rewards and speed bonus scale with
 * Amoeba_Num. LateUpdate measures distances to the player and to the spawn point, decides between
 * chasing and going home, ticks the hit, firing and debuff timers, and handles death with rewards,
 * loot and a split into two new copies. FixedUpdate turns and moves the body toward either a chase
 * target or the spawn point. The trigger callbacks apply damage, debuffs and heals, and they fire
 * contact attacks. All of these methods share the private flags and timers, and they share the
 * static Game fields such as the nearest-NPC name.
 */
using UnityEngine;

public class Npc_Amoeba_1 : MonoBehaviour
{
    /// <summary>
    /// Example with the value 4: Hp_max is 8000, Def_all_value is 800, and Exp and Gold are 120
    /// each. Any value other than 1 spawns two Amoeaba_obj copies on death.
    /// </summary>
    public int Amoeba_Num;
    public GameObject Amoeaba_obj,Dead_obj,Hit_obj,Hitdian;//分裂，尸体，攻击火花，攻击点。
    private Vector3 Start_v3,Start_Rotv3;
    /// <summary>
    /// timer starts at 1 so the first throttled distance check in the far branch runs at once
    /// instead of after one second.
    /// </summary>
    private float timer=1f,RotV3_z_temp,toStart_V3,toStart_V3_max,Firing_timer,BeHit_InOut_timer,BeHitting_timer,toPlayer_V3,Npc_rot_z,Speed,Def_all,Debuff_def_timer,Debuff_dizzy_timer,Dead_timer,Hit_cd,Seeing_timer;//间隔功能，转头，硬直，到史莱姆
    /// <summary>
    /// SeeOut is true while the player is beyond Game.SeeOut, and FixedUpdate moves the body only
    /// while it is false.
    /// </summary>
    private bool SeeOut=true,Seeing,Seeing_on,Firing,BeHit_InOut,BeHitting,Debuff_def_on,Debuff_dizzy_on,Out_on,Dead;
    public Animator Npc_an;
    private string Name;
    private int Hp,Hp_max,See_Num,Def_all_value,Def_all_temp,Behit_crit,Behit_atk,Exp,Gold,MyTag_npc_ID,Tag_Apc_ID;
    private Vector3 Tag_V3;
    private float Tag_Apc_ID_ReTurn_Timer;
    void Start()
    {
        //属性
        Name = "变形虫";
        Hp_max = 2000 * Amoeba_Num;
        Hp = Hp_max;
        /////防御/////
        Def_all_value = 200 * Amoeba_Num;
        Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

        // Random.Range with ints gives 600..1299, so the base is 0.6 to 1.299, plus
        // 0.5/Amoeba_Num. Amoeba_Num 1 adds 0.5 and Amoeba_Num 4 adds 0.125, so smaller pieces
        // move faster.
        Speed = (Random.Range(600, 1300) / (float)1000) * 1 + 0.5f * (1 / (float)Amoeba_Num);
        //经验 钱
        Exp = 30 * Amoeba_Num;
        Gold = 30 * Amoeba_Num;
        //经验 钱
        //属性
        
        //视野长度
        See_Num = 13;

        //位置坐标
        Start_v3 = this.transform.position;
        //设置刚开始的方向
        RotV3_z_temp = Random.Range(-100, 100);
        // The random value from -1.00 to 0.99 is written straight into the quaternion's z
        // component, not used as an angle in degrees.
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / (float)100);
        this.transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        //设置返回状态进入
        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Firing = false;
        BeHit_InOut = false;
        Out_on = false;
        Dead = false;
        //为NPC分配标签名
        Game.Tag_npc_ID++;
        MyTag_npc_ID= Game.Tag_npc_ID;
        this.name =  "Npc_" + MyTag_npc_ID;
        // A random start between 0 and 9 spreads the 20-second target reshuffle across NPCs so
        // they do not all switch at once.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
    }
    void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name,Hp, Hp_max,Debuff_def_on,false,false,Debuff_dizzy_on);
    }
    void LateUpdate()
    {
        // All behaviour, including the death check, pauses while UI_fire.UI_open is set.
        if (UI_fire.UI_open == false)
        {
            
                if (Dead == false)
            {
                // In the far branch, distances are recomputed only once per second while the
                // player stays beyond Game.SeeOut and the NPC has not been hit.
                if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false)//进入追踪判定
                {
                    SeeOut = true;
                    timer = timer + Time.deltaTime;
                    if (timer >= 1)
                    {
                        timer = 0;
                        toStart_V3_max = Game.Npc_toStartMax;
                        // The distance uses x and y only, since the game is planar.
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
                        toStart_V3 = Mathf.Sqrt((Start_v3.x - this.transform.position.x) * (Start_v3.x - this.transform.position.x) + (Start_v3.y - this.transform.position.y) * (Start_v3.y - this.transform.position.y));
                    }
                }
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true)//玩家进入视野或者被打
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - this.transform.position.x) * (Start_v3.x - this.transform.position.x) + (Start_v3.y - this.transform.position.y) * (Start_v3.y - this.transform.position.y));
                    // The NPC takes the shared nearest-NPC slot if it is at least as close as the
                    // recorded one. Once it holds the slot, it refreshes the distance and position
                    // every frame.
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == this.gameObject.name)
                    {
                        Game.Near_NpcName = this.gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = this.transform.position;
                    }
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == this.gameObject.name) { Game.ReTurnNpcV3(this.gameObject.name); }
                        
                    if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && Seeing_on == false) || (BeHit_InOut == true && toStart_V3 < toStart_V3_max && Seeing_on == false))
                    {
                        //玩家进入视野 或 被打
                        Seeing = true;
                        Seeing_on = true;
                    }
                    // The NPC gives up when the player is beyond 13 units, beyond the leash, or
                    // dead. This cannot happen during the 5-second hit window.
                    if ((toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead == true) && Seeing_on == false && BeHit_InOut == false) 
                    {
                        //玩家离开视野 或 离起始点过远 或 玩家死亡
                        Seeing = false;
                        Seeing_on = true;
                    }

                    //被打
                    if (BeHit_InOut == true)
                    {
                        // The window counts from when BeHit_InOut was first set. Further hits
                        // inside the window do not restart the count, because OnTriggerEnter2D
                        // never resets BeHit_InOut_timer.
                        BeHit_InOut_timer = BeHit_InOut_timer + Time.deltaTime;
                        if (BeHit_InOut_timer >= 5)
                        {
                            BeHit_InOut_timer = 0;
                            BeHit_InOut = false;
                        }
                    }
                    //被打
                    //进城回到出生点
                    if (Game.InTown == true)
                    {
                        // While the player is in town, the NPC is pinned to its spawn position and
                        // rotation every frame.
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                    }
                    //进城回到出生点

                    if (Seeing_on == true)
                    {
                        Seeing_timer = Seeing_timer + Time.deltaTime;
                        if (Seeing_timer >= 3)
                        {
                            Seeing_on = false;
                            Seeing_timer = 0;
                        }
                    }
                    //进入追踪状态判定
                }
                    
                // The clamp caps Npc_buff_hpup overheal at Hp_max. Damage below zero ends at 0,
                // which still satisfies the death check further down.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                // Damage reduction is temp/(Game_Def+temp). Example: temp 200 and Game_Def 200
                // give 0.5, so non-critical player damage is halved.
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

                if (BeHitting == true)
                {
                    BeHitting_timer = BeHitting_timer + Time.deltaTime;
                    if (BeHitting_timer >= 0.2f)
                    {
                        BeHitting_timer = 0;
                        BeHitting = false;
                    }
                }
                if (Firing == true)
                {
                    Firing_timer = Firing_timer + Time.deltaTime;
                    if (Firing_timer >= 0.2f)
                    {
                        Firing_timer = 0;
                        Firing = false;
                    }
                }
                if (Debuff_def_on == true)
                {
                    // The armour break halves defence. Example: with value 200 and Game_Def 200,
                    // Def_all drops from 0.5 to about 0.333.
                    Def_all_temp = Def_all_value/2;
                    Debuff_def_timer = Debuff_def_timer + Time.deltaTime;
                    if (Debuff_def_timer >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                // Defence is restored every frame while no armour break is active.
                if (Debuff_def_on == false) { Def_all_temp = Def_all_value; }

                if (Debuff_dizzy_on == true)
                {
                    // Stun forces the Wait animation each frame for 5 seconds. Meanwhile
                    // FixedUpdate skips movement and OnTriggerStay2D skips attacks.
                    Npc_an.Play("Wait");
                    Debuff_dizzy_timer = Debuff_dizzy_timer + Time.deltaTime;
                    if (Debuff_dizzy_timer >= 5)
                    {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                        Npc_an.Play("Behit");
                    }
                }
            }
            
            
            
            // This check sits outside the Dead == false block, but setting Dead below makes sure
            // the rewards and the split run only once.
            if (Hp <= 0 && Dead == false)
            {
                Game.ReTurnNpcV3(this.gameObject.name);
                // Only the size-4 piece reports to SaveNpcDead.
                if (Amoeba_Num == 4) { Game.SaveNpcDead("Amoeba_1",false); }
                Game.GetCold(Gold);
                Game.ExpUp(Exp);
                gameObject.tag = "Scene_bian";
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                // The roll i runs from 0 to 29, so each of the first two items drops 1 time in 30.
                // On any other roll, j from 0 to 9 gives each of the other two items a 1 in 10
                // chance, or 29/300 overall.
                int i = Random.Range(0, 30);
                switch (i)
                {
                    case 0:
                        Game_Items.Get_Items("Items_PeristalticCell", 1,false);//蠕动细胞
                        break;

                    case 1:
                        Game_Items.Get_Items("Items_TigerFood", 1, false);//低级伤药
                        break;
                    default://两个都没掉,判定是否是都没掉
                        int j = Random.Range(0, 10);
                        switch (j)
                        {
                            case 0:
                                Game_Items.Get_Items("Items_Rag", 1, false);//抹布
                                break;
                            case 1:
                                Game_Items.Get_Items("Items_StrongHair", 1, false);//毛发
                                break;
                                
                        }
                        break;
                }
                // The split spawns exactly two copies at this position. Their Amoeba_Num comes
                // from the Amoeaba_obj prefab, not from this script.
                if (Amoeba_Num != 1)
                {
                    UI_fire.Tip(UI_fire.Color_White, "细胞分裂", transform.position, 1);
                    Instantiate(Amoeaba_obj, transform.position, transform.rotation);
                    Instantiate(Amoeaba_obj, transform.position, transform.rotation);
                }
                
                // The status tip is shown one last time with Hp at or below 0 before the object is
                // destroyed.
                NpcView();
                Dead = true;
                Instantiate(Dead_obj, transform.position, transform.rotation);
                Destroy(this.gameObject);
            }
        }
        
    }
    void FixedUpdate()
    {
        // Movement happens only with no UI open, no NPC dialogue, no stun, while alive, and while
        // the player is within Game.SeeOut.
        if (UI_fire.UI_open == false && Dead == false && UI_NpcSay.NpcSay_on == false && SeeOut==false && Debuff_dizzy_on==false)
        {
            //重置位置
            if (Seeing == false && toPlayer_V3 > 30)
            {
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                // Out_on makes ReTurnNpcV3 run once per disengagement. It is cleared again when a
                // chase starts.
                if (Out_on == false) { Out_on = true; Game.ReTurnNpcV3(this.gameObject.name); }

            }
            //回去
            if ((Seeing == false && toPlayer_V3 <= 30) || Game.Dead == true)
            {
                if (Out_on == false) { Out_on = true; Game.ReTurnNpcV3(this.gameObject.name); }
                // The NPC counts as arrived inside a 0.2 by 0.2 box around its spawn, which keeps
                // it from jittering around the exact point.
                if (transform.position.x <= (Start_v3.x + 0.1) && transform.position.y <= (Start_v3.y + 0.1) && transform.position.x >= (Start_v3.x - 0.1) && transform.position.y >= (Start_v3.y - 0.1))
                {
                    Npc_an.Play("Wait");
                }
                if (transform.position.x > (Start_v3.x + 0.1) || transform.position.y > (Start_v3.y + 0.1) || transform.position.x < (Start_v3.x - 0.1) || transform.position.y < (Start_v3.y - 0.1))
                {
                    // 57.29578 converts radians to degrees. Atan only returns -90 to 90, so the
                    // sign of the x offset picks ±90 to turn the local up axis toward the spawn
                    // point. Example: spawn directly to the right gives 0 - 90 = -90, which points
                    // up along +x. When dx is 0, Atan of ±infinity gives ±90.
                    Npc_rot_z = (float)57.29578 * Mathf.Atan(((float)(transform.position.y - Start_v3.y) / (float)(transform.position.x - Start_v3.x)));
                    if ((transform.position.x - Start_v3.x) < 0)
                    {
                        Npc_rot_z = Npc_rot_z - 90;
                    }
                    else { Npc_rot_z = Npc_rot_z + 90; }
                    // MoveTowardsAngle turns at most 300 degrees per second and handles the wrap
                    // at 360.
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, (float)300 * Time.deltaTime));
                    // Forward motion stops during the 0.2-second firing lock, but turning
                    // continues.
                    if (Firing == false) { Npc_an.Play("Run");transform.Translate(Vector3.up * Time.deltaTime * Speed); }
                
                }
            }
            //回去

            //当玩家进入视野后Seeing为true，则开始追踪
            if (Seeing == true && Game.Dead == false)
            {
                Out_on = false;
                // Tag_Apc_ID 1 to 3 follow a companion position. If that companion's position
                // equals Game.Null_V3, the ID steps to the next one, and 3 falls back to 0, the
                // player. For that one tick Tag_V3 keeps its previous value.
                switch (Tag_Apc_ID)
                {
                    case 1:
                        if(Game.Apc1_V3!=Game.Null_V3)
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
                Tag_Apc_ID_ReTurn_Timer = Tag_Apc_ID_ReTurn_Timer + Time.deltaTime;
                // The target is re-rolled from 0 to 3, and the timer restarts between 0 and 9, so
                // the next re-roll comes after 11 to 20 seconds.
                if (Tag_Apc_ID_ReTurn_Timer >= 20)
                {
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0,4);
                }
                // This is the same heading calculation as the return path, aimed at Tag_V3 instead
                // of the spawn point.
                Npc_rot_z = (float)57.29578 * Mathf.Atan(((float)(transform.position.y - Tag_V3.y) / (float)(transform.position.x - Tag_V3.x)));
                if ((transform.position.x - Tag_V3.x) < 0)
                {
                    Npc_rot_z = Npc_rot_z - 90;
                }
                else { Npc_rot_z = Npc_rot_z + 90; }
                transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, (float)300 * Time.deltaTime));
                if (Firing == false) { Npc_an.Play("Run"); transform.Translate(Vector3.up * Time.deltaTime * Speed); }

                
            }
            //当玩家进入视野后Seeing为true，则开始追踪

        }
         
    }
    
    void OnTriggerEnter2D(Collider2D other)
    {
        if (Dead == false)
        {
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit")|| other.CompareTag("Player_Se_Hit"))
            {
                // Any hit forces engagement for the 5-second window in LateUpdate, even if the
                // player is far away.
                BeHit_InOut= true;
                // The roll runs from 0 to 100, and a crit happens when it is at or below
                // Game.Crit. Example: Atk 1000, Def_all 0.5 and AtkDef 50 give 550 normally and
                // 825 on a crit. The minimum is always 1.
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit) {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk*(1f-Def_all)+Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1f - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }
                Npc_an.Play("Behit");
                BeHitting = true;
                NpcView();
            }
            //受到伙伴攻击
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                // Companion hits never crit and add no flat bonus.
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1f - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                Npc_an.Play("Behit");
                BeHitting = true;
                NpcView();
            }
            //受到伙伴攻击
            //触发暴击
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                // The main-gun tag also triggers this extra proc on the same contact, on top of
                // the hit above. The chance is 1 in 20, or 1 in 10 while lock-on is active, and it
                // deals half of Player_Atk with defence ignored.
                int i=100;
                if (Player.Lock_Tag_UI_on == false) { i = Random.Range(0, 20); }
                if (Player.Lock_Tag_UI_on == true) { i = Random.Range(0, 10); }
                if (i == 0)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }
            //触发暴击
            //Debuff
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                Debuff_def_on = true;
                // Resetting the timer means reapplying the debuff restarts the full 5 seconds.
                Debuff_def_timer = 0;
                NpcView();
            }
            if (other.CompareTag("Player_debuff_dizzy"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position, 0);
                Debuff_dizzy_on = true;
                // Reapplying the stun likewise restarts its 5-second timer.
                Debuff_dizzy_timer = 0;
                NpcView();
            }
            //Debuff
            //受到玩家回怪
            if (other.CompareTag("Npc_buff_hpup"))
            {
                // The heal is not clamped here; LateUpdate clamps it to Hp_max on the next frame.
                Hp = Hp + Game.Npc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);
                Npc_an.Play("Behit");
                BeHitting = true;
                NpcView();
            }
            //受到玩家回怪
        }
        
    }
    void OnTriggerExit2D(Collider2D other)
    {
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (Dead == false)
        {
            if (other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                if (Firing == false && BeHitting == false && Game.Dead == false&& Debuff_dizzy_on==false)
                {
                    // Firing is a 0.2-second lock, so while a Player or Apc collider stays in
                    // contact the NPC attacks at most about five times per second.
                    Firing = true;
                    Instantiate(Hit_obj, Hitdian.transform.position, Hitdian.transform.rotation);
                    // Each attack also heals 1% of Hp_max using integer division, for example
                    // 2000/100 = 20, capped at Hp_max.
                    Hp = Mathf.Clamp(Hp + Hp_max/100, 0, Hp_max);
                    UI_fire.Tip(UI_fire.Color_Green, "+"+Hp_max/100, transform.position, 0);
                }
            }
        }
        
    }
    void OnMouseDown()
    {
        if (UI_fire.UI_open == false && Player.Lock_Tag_UI_on == true && Dead == false)
        {
            // Clicking an NPC records its generated name as the locked target, but only in lock-on
            // mode.
            Game.TagLock_NpcName = this.gameObject.name;
        }
    }
}
