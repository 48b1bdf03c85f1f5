/*
 * Runs one enemy that never changes position and only turns to aim. Start sets its stats, a random
 * tilt and a unique object name. LateUpdate tracks distance to the player, visibility, combat and
 * debuff timers, and handles death once Hp reaches 0. FixedUpdate turns it toward a target and
 * fires three-shot volleys. Trigger hits lower Hp and set flags that LateUpdate later times out,
 * and shared static fields on Game carry the player position and the name-keyed nearest-enemy
 * slot.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;   

public class Npc_Chomper : MonoBehaviour
{
    private float timer = 1;
    /// <summary>
    /// True while the player is beyond Game.SeeOut and there is no combat; FixedUpdate does nothing
    /// while it is set.
    /// </summary>
    private bool SeeOut = true;
    private Vector3 Start_Rotv3;
    private float RotV3_z_temp;
    private bool Seeing; //看到角色
    private float Seeing_timer;
    /// <summary>
    /// Latch that freezes Seeing for 3 seconds after each visibility decision, so the enemy cannot
    /// flicker between seeing and not seeing.
    /// </summary>
    private bool Seeing_on; //看到角色后的时间计算
    private int See_Num; //距离检测
    private float toPlayer_V3; //与角色的距离
    private float Npc_rot_z; //Npc的角度
    public GameObject Hitdian; //攻击点
    float Rot_temp;
    private Quaternion Rot_z; //子弹朝向
    public GameObject Bullet_1;
    public GameObject Bullet_2;
    private int Hit_temp;
    private float Hit_cd; //攻击冷却
    private float Hit_timer; //攻击时间
    /// <summary>
    /// Shots fired in the current volley; the volley ends when it reaches 3.
    /// </summary>
    private int Hit_Max;


    //属性
    private string Name; //名字
    private int Hp;
    private int Hp_max;
    private int Def_all_value;
    private int Def_all_temp;
    /// <summary>
    /// Fraction of incoming damage removed, computed as Def_all_temp / (Game.Game_Def +
    /// Def_all_temp).
    /// </summary>
    private float Def_all;


    public Animator Npc_an;
    private int Behit_crit;
    private int Behit_atk;
    private bool BeHit_InOut; //处于战斗
    private float BeHit_InOut_timer;
    //debuff
    private bool Debuff_def_on;
    private float Debuff_def_timer;
    private bool Debuff_dizzy_on;
    private float Debuff_dizzy_timer;
    //死亡
    public GameObject Effect_dead;//死亡特效
    private bool Out_on; //战斗外恢复
    private bool Dead;
    private float Dead_timer;
    private int Exp; //经验
    private int Gold;
    //npcID
    private int MyTag_npc_ID;


    //搜索弓箭手
    private int Tag_Apc_ID;
    private Vector3 Tag_V3;
    /// <summary>
    /// Counts up to 20 seconds, then picks a new random target slot.
    /// </summary>
    private float Tag_Apc_ID_ReTurn_Timer;

    // Use this for initialization
    void Start()
    {
       //属性
        this.Name = "食人花";
        Hp_max = 4000;
        Hp = Hp_max;
        Def_all_value = 650;
        Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
        Exp = 1200;
        Gold = 150;
        //视野
        See_Num = 16;
        //Rot随机
        RotV3_z_temp = Random.Range(-100, 100);
        // Random.Range with ints returns -100..99, so the z value ends up between -1.00 and 0.99
        // and is written directly into the rotation quaternion.
        Start_Rotv3 = new Vector3(this.transform.rotation.x, this.transform.rotation.y, RotV3_z_temp / 100);
        this.transform.rotation = new Quaternion(this.transform.rotation.x, this.transform.rotation.y, Start_Rotv3.z, this.transform.rotation.w);
        //重力
        GetComponent<Rigidbody2D>().isKinematic = true;
        //其他
        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        BeHit_InOut = false;
        Out_on = false;
        // A whole number from 0 to 6; volleys start at 10, so the first one comes 4 to 10 seconds
        // after the enemy first sees a target.
        Hit_timer = Random.Range(0, 7);
        Dead = false;
        //npcID
        Game.Tag_npc_ID++;
        MyTag_npc_ID = Game.Tag_npc_ID;
        this.name = "Npc_" + MyTag_npc_ID;
        // A random start staggers target switching between enemies spawned at the same moment.
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);

    }


    void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);

    }

    void LateUpdate()

    {
        if (UI_fire.UI_open == false)
        {
            if (Dead == false)
            {
                //当离角色大于视野时数据载入
                if (toPlayer_V3 > Game.SeeOut && BeHit_InOut == false)
                {
                    SeeOut = true;
                    // Out of range, distance is recomputed only once per second to save work; the
                    // first frame runs it immediately because timer starts at 1.
                    timer += Time.deltaTime;
                    if (timer >= 1)
                    { timer = 0;
                        toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    }
                }
                if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut == true)
                {
                    // Inside range or in combat, distance is recomputed every frame.
                    SeeOut = false;
                    //与角色的距离
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    //出现距离角色js ，等于空
                    if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == this.gameObject.name)
                    {
                        Game.Near_NpcName = this.gameObject.name;
                        Game.Near_ToNpc = toPlayer_V3;
                        Game.Near_NpcV3 = transform.position;
                    }
                    //离开距离角色js ，变数据到远
                    if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == this.gameObject.name)
                    {
                        Game.ReTurnNpcV3(this.gameObject.name);
                    }
                    //看到距离检测
                    if (toPlayer_V3 <= See_Num && Seeing_on == false)
                    { Seeing = true; Seeing_on = true; }
                    //看不到距离检测
                    if (toPlayer_V3 > See_Num || Game.Dead == true)
                    {
                        if (Seeing_on == false)
                        { Seeing = false; Seeing_on = true; }
                    }
                    //在战斗
                    if (BeHit_InOut == true)
                    {
                        // Hits set the combat flag but do not reset this timer, so the flag clears
                        // once 5 seconds have accumulated.
                        BeHit_InOut_timer += Time.deltaTime;
                        if (BeHit_InOut_timer >= 5)
                        { BeHit_InOut_timer = 0; BeHit_InOut = false; }
                    }
                    //看到角色后的时间计算
                    if (Seeing_on == true)
                    {
                        Seeing_timer += Time.deltaTime;
                        if (Seeing_timer >= 3)
                        { Seeing_on = false; Seeing_timer = 0; }
                    }
                }
                // A heal buff can push Hp above Hp_max; the clamp pulls it back here.
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                // Example: if Game.Game_Def is 650, full defense gives 650/1300 = 0.5. Under armor
                // break, 325/(650+325) ≈ 0.33.
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

                if (Debuff_def_on == true)
                {
                    // Armor break halves defense for 5 seconds; when it ends, the next branch
                    // restores the full value.
                    Def_all_temp = Def_all_value / 2;
                    Debuff_def_timer += Time.deltaTime;
                    if (Debuff_def_timer >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (Debuff_def_on == false)
                {
                        Def_all_temp = Def_all_value; 
                }
                if (Debuff_dizzy_on == true)
                {
                    // While dizzy, the "Dead" clip is replayed every frame and FixedUpdate skips
                    // all turning and attacking. After 5 seconds "BeHit" plays.
                    Npc_an.Play("Dead");
                    Debuff_dizzy_timer += Time.deltaTime;
                    if (Debuff_dizzy_timer >= 5)
                    {
                        Debuff_dizzy_timer = 0;
                        Debuff_dizzy_on = false;
                        Npc_an.Play("BeHit");
                    }
                }
            }
            //死亡
            if (Hp <= 0 && Dead == false)
            {
                Game.ReTurnNpcV3(this.gameObject.name);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation); //死亡特效     
                Game.GetCold(Gold);
                Game.SaveNpcDead("Chomper", false);
                Game.ExpUp(Exp); //添加经验
                this.gameObject.tag = "Scene_bian";
                //经验金币提示
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);
                //掉落物品
                switch (Random.Range(0, 100))
                {
                    case 0:
                        Game_Items.Get_Items("Items_Rose", 1, false);
                        break;
                    case 1:
                        Game_Items.Get_Items("Items_Human_Hp1", 1, false);
                        break;
                    default:
                        switch(Random.Range(0, 20))
                        {
                            case 0:
                                Game_Items.Get_Items("Items_ChomperSeed", 1, false);
                                break;
                        }
                        break;
                }
                //debuff状态
                NpcView();
                Dead = true;
                Npc_an.Play("Dead");
                Destroy(this.gameObject, Game.Npc_DestroyTimer);
            }
        }
    }
    //不脱机Update0.01秒
    void FixedUpdate()
    {
        //状态不是UI
        if (UI_fire.UI_open == false && Dead == false && UI_NpcSay.NpcSay_on == false && SeeOut == false && Debuff_dizzy_on == false)
        {
            //处于非战斗状态或者角色死亡
            if (Seeing == false || Game.Dead == true)
            {
                // Runs once per loss of sight. It frees the nearest-enemy slot and resets the
                // volley timer, so the next engagement starts a fresh volley.
                if (Out_on == false)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(this.gameObject.name);                              //坐标归位
                    Hit_timer = Random.Range(0, 7);  //攻击时间
                    Hit_Max = 0;                                                         //数据重载为0
                }
            }
            //角色存活时转向攻击目标
            if (Seeing == true && Game.Dead == false)
            {
                Out_on = false;
                //弓箭手状态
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
                            Tag_Apc_ID =0;
                        }
                        break;
                    default:
                        Tag_V3 = Game.Player_V3;
                        break;
                }
                //位置返回弓箭手
                Tag_Apc_ID_ReTurn_Timer += Time.deltaTime;
                // The timer restarts at 0 to 9, so a switch happens every 11 to 20 seconds of
                // sight. Random.Range(0, 4) picks slot 0, 1, 2 or 3.
                if (Tag_Apc_ID_ReTurn_Timer >= 20)
                {
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0, 4);
                }
                    //根据坐标转向
                Npc_rot_z = (180 / Mathf.PI) * (Mathf.Atan((this.transform.position.y - Tag_V3.y)
                                                         / (this.transform.position.x - Tag_V3.x)));
                if (this.transform.position.x - Tag_V3.x < 0)
                {
                    Npc_rot_z = Npc_rot_z - 90;
                }
                else
                {
                    Npc_rot_z = Npc_rot_z + 90;
                }
                // Turns at most 10 degrees per second toward the target angle, taking the shorter
                // way around.
                this.transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(this.transform.localEulerAngles.z, Npc_rot_z, (10) * Time.deltaTime));
                //获得角色的位置，发射子弹
                Hit_timer += Time.deltaTime;
                // After 10 seconds of charge, a shot fires every 0.4 seconds. After the third
                // shot, Hit_timer restarts at 0 to 6, giving a 4 to 10 second pause before the
                // next volley.
                if (Hit_timer >= 10)
                {
                    Hit_cd += Time.deltaTime;
                    if (Hit_cd >= 0.4f)
                    {
                        Hit_Max += 1;
                        Npc_an.Play("Hit"); //攻击
                        //偏移量
                        Rot_temp = Random.Range(-50, 50) / 100f;
                        // Adds a random -0.5..0.49 directly to the z component of the fire point's
                        // quaternion to scatter shots.
                        Rot_z = new Quaternion(Hitdian.transform.rotation.x, Hitdian.transform.rotation.y, Hitdian.transform.rotation.z + Rot_temp, Hitdian.transform.rotation.w);
                        //随机攻击
                        Hit_temp = Random.Range(0, 3);
                        if (Hit_temp == 0)
                        { Bullet_1.GetComponent<Bullet_Throw>().speed = Random.Range(3, 6);
                          Bullet_1.GetComponent<Bullet_Throw>().Dead_timer = Random.Range(5, 30)/10f;
                          Instantiate(Bullet_1, Hitdian.transform.position, Rot_z);
                        }//子弹
                        else
                        {
                            // The tracking bullet receives the current target slot, so it can
                            // follow the same archer or the player.
                            Bullet_2.GetComponent<Bullet_Track>().NpcStart_ID = Tag_Apc_ID;
                            Bullet_2.GetComponent<Bullet_Throw>().speed = Random.Range(2,4);
                            Bullet_2.GetComponent<Bullet_Throw>().Dead_timer = Random.Range(20,50)/10f;
                            Instantiate(Bullet_2, Hitdian.transform.position, Rot_z);
                        }//跟踪子弹
                        Hit_cd = 0;
                    } //攻速
                    if (Hit_Max >= 3)
                    {
                        Hit_Max = 0;
                        Hit_timer = Random.Range(0, 7);
                    }//攻击时间
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (Dead == false)
        {
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") 
                || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;
                Behit_crit = Random.Range(0, 101);
                // Behit_crit is 0..100, so a crit happens when the roll is at or below Game.Crit.
                // Example: Player_Atk 1000, Def_all 0.5 and AtkDef 100 give 600 normally, or
                // 1000*1.5*0.5 + 150 = 900 on a crit. Damage is never below 1.
                if (Behit_crit > Game.Crit) { Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999); Hp = Hp - Behit_atk; UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0); }
                if (Behit_crit <= Game.Crit) { Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999); Hp = Hp - Behit_atk; UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0); }
                Npc_an.Play("BeHit");
                NpcView();
            }
            // Archer hits use Game.Apc_Atk reduced by defense, with no crit roll.
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit")) { BeHit_InOut = true; Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999); Hp = Hp - Behit_atk; UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0); Npc_an.Play("BeHit"); NpcView(); }
            //主炮额外伤害
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                // The default of 100 never matches 0, so the bonus needs a roll. It has a 1 in 20
                // chance, or 1 in 10 while lock-on UI is active, and deals half of Player_Atk with
                // defense ignored, on top of the normal hit above.
                int temp = 100;
                if (Player.Lock_Tag_UI_on == false)
                {
                    temp = Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on == true)
                {
                    temp = Random.Range(0, 10);
                }
                if (temp == 0)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999); Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }
            if (other.CompareTag("Player_debuff_def")) { UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0); Debuff_def_on = true; Debuff_def_timer = 0; NpcView(); }
            if (other.CompareTag("Player_debuff_dizzy")) { UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position, 0); Debuff_dizzy_on = true; Debuff_dizzy_timer = 0; NpcView(); }
            // The heal is added without a cap here; LateUpdate clamps it to Hp_max.
            if (other.CompareTag("Npc_buff_hpup")) { Hp = Hp + Game.Npc_buff_hpup; UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0); Npc_an.Play("BeHit"); NpcView(); }
        }

    }

    private void OnTriggerExit2D(Collider2D other)
    {
    }

    private void OnTriggerStay2D(Collider2D other)
    {
    }

    void OnMouseDown()
    {
        //当UI未生效时
        if (UI_fire.UI_open == false && Player.Lock_Tag_UI_on == true && Dead == false)
        {
            Game.TagLock_NpcName = this.gameObject.name;//点击选中
        }
    }


}
