/*
 * Drives one enemy NPC in a 2D Unity scene: it records its spawn point, chases and attacks the
 * player or a companion that comes near, and walks or snaps back home when it loses them. It also
 * takes damage and debuffs from tagged trigger colliders. LateUpdate measures distances, decides
 * whether the NPC sees a target, ticks every timer and handles death. FixedUpdate reads those
 * flags to steer and move, and the trigger callbacks set hit, debuff and firing flags that
 * LateUpdate later clears. Shared state lives in static Game, UI_fire and Player fields, including
 * nearest-NPC and lock-on slots keyed by this object's name.
 */
using UnityEngine;

public class Npc_ant_2 : MonoBehaviour
{
    private Vector3 Start_v3;
    private Vector3 Start_Rotv3;
    private float RotV3_z_temp;
    /// <summary>
    /// Distance from the spawn point and the leash limit copied from Game.Npc_toStartMax; past the
    /// limit the NPC stops starting a new chase.
    /// </summary>
    private float toStart_V3;
    private float toStart_V3_max;
    private bool Seeing;
    private float Seeing_timer;
    /// <summary>
    /// Lockout flag: set whenever Seeing changes, and cleared after 3 seconds so Seeing cannot flip
    /// again sooner.
    /// </summary>
    private bool Seeing_on;
    private int See_Num;
    private bool Firing;
    private float Firing_timer;
    public GameObject Hit_obj;
    public GameObject Hitdian;
    private bool BeHitting;
    private float BeHitting_timer;
    private float toPlayer_V3;
    private float Npc_rot_z;
    private float Speed;
    private float Hit_cd;
    public Animator Npc_an;
    private string Name;
    private int Hp;
    private int Hp_max;
    private int Def_all_value;
    private int Def_all_temp;
    private float Def_all;
    private int Behit_crit;
    private int Behit_atk;
    private bool BeHit_InOut;
    /// <summary>
    /// True for 5 seconds after any damaging hit; it forces near-range processing and lets the NPC
    /// start chasing even when the player is outside See_Num.
    /// </summary>
    private float BeHit_InOut_timer;
    private bool Debuff_def_on;
    private float Debuff_def_timer;
    private bool Debuff_dizzy_on;
    private float Debuff_dizzy_timer;
    /// <summary>
    /// Ensures Game.ReTurnNpcV3 is called once per return home; cleared again while Seeing.
    /// </summary>
    private bool Out_on;
    private bool Dead;
    private float Dead_timer;
    private int Exp;
    private int Gold;
    private int MyTag_npc_ID;
    /// <summary>
    /// Target selector: 1 to 3 pick a companion position, any other value picks the player.
    /// </summary>
    private int Tag_Apc_ID;
    private Vector3 Tag_V3;
    private float Tag_Apc_ID_ReTurn_Timer;
    /// <summary>
    /// Starts at 1 so the first far-range pass computes distances immediately instead of waiting a
    /// second.
    /// </summary>
    private float timer = 1f;
    private bool SeeOut = true;

    // Use this for initialization
	void Start ()
    {
        //状态
		Name = "食铁蚁";
        Hp_max = 800;
        Hp = Hp_max;
        Def_all_value = 1000;
        Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
        // Random.Range with ints excludes the upper bound, so 600..1299 divided by 1000 gives a
        // speed of 0.6 to 1.299 units per second.
        Speed = Random.Range(600, 1300) / 1000f * 1f;
        Exp = 150;
        Gold = 30;
        See_Num = 16;

        //入场
        Start_v3 = transform.position;
        // Integer range -100..99, scaled to -1.0..0.99 and written straight into the quaternion z
        // component on the next lines.
        RotV3_z_temp = Random.Range(-100, 100);
        Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, (RotV3_z_temp / 100));
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        
        //初始变量
        SeeOut = true;
        Seeing = false;
        Seeing_on = false;
        Firing = false;
        BeHit_InOut = false;
        Out_on = false;
        Dead = false;

        //Npc类型
        Game.Tag_npc_ID = Game.Tag_npc_ID + 1;
        // The incremented shared counter becomes this NPC's number, and the resulting object name
        // is the key used by Game.Near_NpcName and Game.TagLock_NpcName.
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID;

        //当前主要攻击的目标（角色或螳螂）
        Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
	}

    //角色状态与指定NPC状态保持更新
    void NpcView()
    {
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, Debuff_dizzy_on);
    }

    /// <summary>
    /// Runs every frame unless a UI panel is open: state and timers first, then the death check, so
    /// a fatal hit is handled in the same frame the Hp is clamped.
    /// </summary>
    private void LateUpdate()
    {
        //如果开启一些任务框就暂停使用该脚本
        if (!UI_fire.UI_open)
        {
            if (!Dead)
            {
                //状态是否在范围内
                if (toPlayer_V3 > (Game.SeeOut - 15) && !BeHit_InOut)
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

                //状态是否在指定范围之外
                if (toPlayer_V3 <= (Game.SeeOut - 15) || BeHit_InOut)
                {
                    SeeOut = false;
                    toStart_V3_max = Game.Npc_toStartMax;
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                    toStart_V3 = Mathf.Sqrt((Start_v3.x - transform.position.x) * (Start_v3.x - transform.position.x) + (Start_v3.y - transform.position.y) * (Start_v3.y - transform.position.y));

                    //寻找范围内最近敌人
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

                    // Example with See_Num 16: the player steps to 15 units while the NPC is
                    // inside its leash and no lockout runs, so Seeing turns true and the 3-second
                    // lockout begins; stepping back to 17 units one second later leaves Seeing
                    // true until the lockout ends.
                    if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on) || (BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on))
                    {
                        Seeing = true;
                        Seeing_on = true;
                    }

                    if (toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead)
                    {
                        // Losing sight is blocked for the whole 5-second hit window, so a struck
                        // NPC keeps chasing even out of range.
                        if (!Seeing_on && !BeHit_InOut)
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

                    // In town the NPC is pinned to its spawn pose every frame.
                    if (Game.InTown)
                    {
                        transform.position = Start_v3;
                        transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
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

                //角色当前状态保持更新
                Hp = Mathf.Clamp(Hp, 0, Hp_max);
                // Uses the Def_all_temp left from the previous frame, since the debuff branches
                // below assign it afterwards; Def_all is a 0..1 damage reduction.
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

                if (BeHitting)
                {
                    BeHitting_timer += Time.deltaTime;
                    // Hit stun lasts 0.2 s; while set, FixedUpdate skips movement and
                    // OnTriggerStay2D skips attacking.
                    if (BeHitting_timer >= 0.2f)
                    {
                        BeHitting_timer = 0;
                        BeHitting = false;
                    }
                }

                if (Firing)
                {
                    Firing_timer += Time.deltaTime;
                    // Attack cooldown: OnTriggerStay2D can spawn at most one Hit_obj per 0.2 s of
                    // contact.
                    if (Firing_timer >= 0.2f)
                    {
                        Firing_timer = 0;
                        Firing = false;
                    }
                }

                if (Debuff_def_on)
                {
                    // Armour break halves defence for 5 s, e.g. 1000 becomes 500, giving Def_all =
                    // 500 / (Game.Game_Def + 500).
                    Def_all_temp = (int)Def_all_value / 2;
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

                if (Debuff_dizzy_on)
                {
                    // Dizzy reuses the Dead animation for 5 s; FixedUpdate and attacks are
                    // suppressed meanwhile, and BeHit is played on recovery.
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
            if (Hp <= 0 && !Dead)
            {
                Game.ReTurnNpcV3(gameObject.name);
                Game.SaveNpcDead("ant_2", false);
                Game.GetCold(Gold);
                Game.ExpUp(Exp);
                gameObject.tag = "Scene_bian";
                UI_fire.Tip(UI_fire.Color_White, "EXP " + Exp + " Gold " + Gold, transform.position, 1);

                // Values 0..99, so the item drops with a 1 in 100 chance.
                int ac = Random.Range(0, 100);
                if (ac == 0)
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

    // Update is called once per frame
    void FixedUpdate()
    {
        //如果开启一些任务框就暂停使用该脚本
        if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on && !SeeOut && !Debuff_dizzy_on)
        {
            // Not seeing and more than 30 units from the player: the NPC teleports home instead of
            // walking.
            if (!Seeing && toPlayer_V3 > 30)
            {
                transform.position = Start_v3;
                transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w);
                if (!Out_on)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }
            }
            // Parsed as (!Seeing && toPlayer_V3 <= 30) || Game.Dead, so a dead player sends every
            // NPC walking home even while Seeing.
            if (!Seeing && toPlayer_V3 <= 30 || Game.Dead)
            {
                if (!Out_on)
                {
                    Out_on = true;
                    Game.ReTurnNpcV3(gameObject.name);
                }

                // Within a 0.1-unit box around the spawn point the NPC idles; outside it, it turns
                // and runs home.
                if (transform.position.x <= Start_v3.x + 0.1f && transform.position.y <= Start_v3.y + 0.1f && transform.position.x >= Start_v3.x - 0.1f && transform.position.y >= Start_v3.y - 0.1f)
                {
                    Npc_an.Play("Wait");
                }

                if (transform.position.x > Start_v3.x + 0.1f || transform.position.y > Start_v3.y + 0.1f || transform.position.x < Start_v3.x - 0.1f || transform.position.y < Start_v3.y - 0.1f)
                {
                    // Atan gives -90..90 degrees (57.2958 per radian); adding or subtracting 90 by
                    // the sign of dx turns it into a z angle whose local up faces the spawn point.
                    // Example: spawn directly to the right, dx < 0 and dy = 0, gives 0 - 90 = -90,
                    // facing +x. With dx = 0 the division gives an infinity, Atan returns ±90 and
                    // the else branch yields 0 or 180.
                    Npc_rot_z = 360 / (2 * 3.14159f) * Mathf.Atan((transform.position.y - Start_v3.y) / (transform.position.x - Start_v3.x));

                    if ((transform.position.x - Start_v3.x) < 0)
                    { 
                        Npc_rot_z = Npc_rot_z - 90;
                    }
                    else
                    {
                        Npc_rot_z = Npc_rot_z + 90;
                    }
                    // Turns at most 300 degrees per second toward the goal, so movement curves
                    // rather than snapping.
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 300 * Time.deltaTime));
                    if (!Firing && !BeHitting)
                    {
                        Npc_an.Play("Run");
                        // Translate uses local space, so the NPC moves along its current facing,
                        // which may still be turning.
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    }

                }
            }
            if (Seeing && !Game.Dead)
            {
                Out_on = false;
                //找到NPC主要攻击的目标 角色或螳螂
                switch (Tag_Apc_ID)
                {
                    // If the chosen companion's position equals Game.Null_V3, the ID steps 1 to 2
                    // to 3 to 0, one step per physics tick, and Tag_V3 keeps its previous value
                    // until a valid target is found.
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
                    default:    //main
                        Tag_V3 = Game.Player_V3;
                        break;
                }

                Tag_Apc_ID_ReTurn_Timer += Time.deltaTime;
                // Random.Range(0, 4) picks 0..3, so the player and each companion are equally
                // likely; the timer restarts at 0..9, giving the next re-pick after 11 to 20
                // seconds.
                if (Tag_Apc_ID_ReTurn_Timer >= 20)
                {
                    Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
                    Tag_Apc_ID = Random.Range(0, 4);
                }

                //按照目标返回的坐标 向过去移动攻击
                Npc_rot_z = 360 / (2 * 3.14159f) * Mathf.Atan((transform.position.y - Tag_V3.y) / (transform.position.x - Tag_V3.x));
                if ((transform.position.x - Tag_V3.x) < 0)
                {
                    Npc_rot_z = Npc_rot_z - 90;
                }
                else
                {
                    Npc_rot_z = Npc_rot_z + 90;
                }
                transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Npc_rot_z, 300 * Time.deltaTime));
                if (!Firing && !BeHitting)
                {
                    Npc_an.Play("Run");
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);
                }
            }
        }
    }

    //战斗碰撞状态
    void OnTriggerEnter2D(Collider2D other)
    {
        if (!Dead)
        {
            //被主攻击
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                BeHit_InOut = true;
                // Rolls 0..100 inclusive; a roll at or below Game.Crit is a crit, e.g. Crit 20
                // hits on 21 of 101 values.
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit)
                {
                    // Example: Atk 200, Def_all 0.5, AtkDef 10 gives 110; the crit branch gives
                    // 300 * 0.5 + 15 = 165. Both are clamped to at least 1.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5f * (1 - Def_all) + Game.Player_AtkDef * 1.5f), 1, 99999999);
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                }

                Npc_an.Play("BeHit");
                BeHitting = true;
                NpcView();
            }

            //被螳螂攻击         
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                BeHit_InOut = true;
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp -= Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);

                Npc_an.Play("BeHit");
                BeHitting = true;
                NpcView();
            }

            //如果包含暴击效果
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                // Extra proc on main-cannon hits only: 1 in 20, or 1 in 10 with lock-on UI active,
                // dealing half of Player_Atk with no defence reduction.
                int ac = 100;
                if (!Player.Lock_Tag_UI_on)
                {
                    ac = Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on)
                {
                    ac = Random.Range(0, 10);
                }
                if (ac == 0)
                {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Hp -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }

            //Debuff_防御力下降
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red,"破甲", transform.position, 0);
                Debuff_def_on = true;
                // Resetting the timer means a repeat debuff restarts the full 5 seconds instead of
                // stacking.
                Debuff_def_timer = 0;
                NpcView();
            }

            //Debuff_昏眩
            if (other.CompareTag("Player_debuff_dizzy"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "昏眩", transform.position, 0);
                Debuff_dizzy_on = true;
                Debuff_dizzy_timer = 0;
                NpcView();
            }

            if (other.CompareTag("Npc_buff_hpup"))
            {
                // Can push Hp above Hp_max until the clamp in the next LateUpdate.
                Hp += Game.Npc_buff_hpup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_hpup, transform.position, 0);
                Npc_an.Play("BeHit");
                BeHitting = true;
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
            // Contact attack: while overlapping the player or a companion, it spawns Hit_obj at
            // Hitdian whenever the Firing and BeHitting cooldowns and dizzy allow.
            if (other.CompareTag("Player") || other.CompareTag("Apc"))
            {
                if (!Firing && !BeHitting && !Game.Dead && !Debuff_dizzy_on)
                {
                    Firing = true;
                    Instantiate(Hit_obj, Hitdian.transform.position, Hitdian.transform.rotation);                 
                }
            }
        }
    }

    //左键靶向
    void OnMouseDown()
    {
        // A left click while lock-on UI is active stores this NPC's name as the locked target.
        if (!UI_fire.UI_open && Player.Lock_Tag_UI_on && !Dead)
        {
            Game.TagLock_NpcName = gameObject.name;
        }
    }
}
