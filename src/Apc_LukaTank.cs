using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Teammate tank driven by per-frame Unity callbacks. LateUpdate runs timers, publishes status to
/// the team slots, applies healing and debuffs, and handles retreat at zero Hp. FixedUpdate picks a
/// repair target and steers the hull and turret. The trigger callbacks feed hits, debuffs and
/// obstacle contact into the flags that those two methods consume.
/// </summary>
public class Apc_LukaTank : MonoBehaviour {
    /// <summary>
    /// Position the tank drives to while repairing; Game.Null_V3 means no target. FixedUpdate sets
    /// it, and LateUpdate measures toTag_V3 against it.
    /// </summary>
    Vector3 Tag_v3 = Game.Null_V3;
    private float ReTurnCD;
    /// <summary>
    /// Planar (x, y) distance to the player, refreshed only in the 0.2 s block of LateUpdate, so it
    /// can be up to 0.2 s stale when FixedUpdate or OnMouseDown reads it.
    /// </summary>
    private float toPlayer_V3;
    /// <summary>
    /// Which team slot (1 to 3) to try to repair; any other value (0 in practice) targets the
    /// player instead. FixedUpdate steps it 1→2→3→0 as slots fail and re-rolls it every 20 s.
    /// </summary>
    private int Tag_Apc_ID;
    private float Tag_Apc_ID_ReTurn_Timer;
    private bool Repair_on;
    private float RotV3_z_temp;
    /// <summary>
    /// Distance threshold that picks the repair approach speed: 0 while Game.IsSceneHit_on,
    /// otherwise 12, or 16 when a boss is active.
    /// </summary>
    private int See_Num;
    private float toTag_V3;
    private float Tank_rot_z;
    private float Tank_rot_z_temp;
    public GameObject Paotai_rot;
    private float Paotai_rot_z;
    public Animator top_an;
    private float Speed;
    /// <summary>
    /// True for one second of reversing after prolonged contact with an obstacle; it overrides the
    /// normal heading and speed in both movement branches.
    /// </summary>
    private bool Speed_RD;
    /// <summary>
    /// Chooses whether the reverse turn offsets the heading by +30 (0) or −30 (1) degrees; flipped
    /// once per contact in OnTriggerEnter2D.
    /// </summary>
    private int Rot_temp;
    private bool Rot_temp_on;
    /// <summary>
    /// Set while touching Scene/Npc/Player/Apc colliders; after RD_on_timer2 seconds of contact it
    /// triggers Speed_RD.
    /// </summary>
    private bool RD_on;
    private float RD_on_timer;
    private float RD_on_timer2;
    private float RD_timer;
    public GameObject Effect_track;
    private float Track_timer;
    private bool Firing;
    private float Fire_timer;
    public GameObject Hitdian;
    private float Hit_cd;
    public GameObject Hit_obj;
    private string Name;
    /// <summary>
    /// Static, so every instance of this class shares one Hp value; it is persisted under
    /// "Apc_LukaTank_Hp".
    /// </summary>
    public static int Hp;
    public static int Hp_max;
    private int Def_all_temp;
    /// <summary>
    /// Damage reduction fraction, Def_all_temp / (Game.Game_Def + Def_all_temp). For example, if
    /// Game.Game_Def were 1800, armour 1800 gives 0.5 and the broken-armour value 900 gives
    /// 900/2700 ≈ 0.333.
    /// </summary>
    private float Def_all;
    private float Save_timer;
    public Animator Apc_an;
    private int Behit_crit;
    private int Behit_atk;
    private bool Buff_spUp_on;
    private float Buff_spUp_timer;
    private bool InSmoke_on;
    private float InSmoke_tiemr;
    /// <summary>
    /// Lowest Miss_temp roll (0 to 100) that still lands a hit. At 0 nothing misses; at 40, rolls 0
    /// to 39 miss, which is 40 of 101 outcomes.
    /// </summary>
    private int Miss_min;
    private int Miss_temp;
    private bool Debuff_move_on;
    private float Debuff_move_timer;
    private bool Debuff_auto_on;
    private float Debuff_auto_timer;
    private bool Debuff_def_on;
    private float Debuff_def_timer;
    private bool Debuff_corrosion_on;
    private float Debuff_corrosion_timer;
    private float Debuff_corrosion_HitCd;
    private int Debuff_corrosion_temp;
    private bool Hitting;
    private float Hitting_timer;
    public GameObject Effect_dead;
    private bool Dead;
    private float Dead_timer;
    private bool BeHitSay_on;
    private float BeHitSay_timer;
    /// <summary>
    /// Copy of the team slot number, used as the half-size of the square around the player inside
    /// which the tank stops following. Slot 1 stays within 1 unit per axis, slot 3 within 3.
    /// </summary>
    private float Near_value;
    /// <summary>
    /// Team slot (1 to 3) this tank has claimed in the Game/Game_Team tables; 0 means unclaimed,
    /// and the next 0.2 s tick searches for a free slot.
    /// </summary>
    private int Game_ApcV3_num;
    private bool TeamSkill_on;
    private float TeamSkill_timer;
    /// <summary>
    /// Seconds until the team skill can fire again; counts down in LateUpdate, and TeamSkill_Ready
    /// mirrors whether it has reached 0.
    /// </summary>
    private float TeamSkill_cd;
    private bool TeamSkill_Ready;
    public GameObject TeamSkill_obj_1;
    public GameObject TeamSkill_obj_2;
    /// <summary>
    /// Static copy of this tank's position, updated every 0.2 s, for other code to read.
    /// </summary>
    public static Vector3 My_v3;

	void Start () {
        Name = "卢卡";
        Hp_max = 12000;
        // Restores saved armour, defaulting to full when no save exists; LateUpdate later clamps
        // it into 0..Hp_max.
        Hp = PlayerPrefs.GetInt("Apc_LukaTank_Hp",Hp_max);
        // The int overload of Random.Range excludes the upper bound, so the contact delay before
        // reversing is 1 or 2 seconds.
        RD_on_timer2 = UnityEngine.Random.Range(1, 3);
        // Random starting side (0 or 1) for the reverse-turn offset.
        Rot_temp = UnityEngine.Random.Range(0, 2);
        //修理机
        Repair_on = false;
        Firing = false;
        Hit_obj.SetActive(false);
        Speed_RD = false;
        Rot_temp_on = false;
        RD_on = false;
        Dead = false;
        Hitting = false;
        BeHitSay_on = false;
        BeHitSay_timer = 0;
        TeamSkill_obj_1.SetActive(false);
        TeamSkill_obj_2.SetActive(false);
        Game_ApcV3_num = 0;
        Game_Team.ReTurnV3();
    }

    void LateUpdate()
    {
        // While the UI is open, the effect object is forced off and no timers, movement or slot
        // publishing run for this frame.
        if (UI_fire.UI_open)
        {
            Hit_obj.SetActive(false);
        }
        if (!UI_fire.UI_open)
        {
            // Throttles slot publishing, distance measuring and the derived stats to every 0.2 s;
            // this work does not need per-frame precision.
            if ((ReTurnCD += Time.deltaTime) >= 0.2)
            {
                ReTurnCD = 0;
                // Only x and y are used because the game is 2D; this is the Euclidean distance in
                // the plane.
                toPlayer_V3 = Mathf.Sqrt(((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x)) + ((Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y)));
                toTag_V3 = Mathf.Sqrt(((Tag_v3.x - transform.position.x) * (Tag_v3.x - transform.position.x)) + ((Tag_v3.y - transform.position.y) * (Tag_v3.y - transform.position.y)));
                My_v3 = transform.position;
                // Once a slot is claimed, each tick pushes position, armour and skill readiness
                // into that slot's UI fields. If another unit's name has replaced ours, the slot
                // is dropped and reclaimed on the next tick.
                switch (Game_ApcV3_num)
                {
                    case 1:
                        if (Game.Apc1_name==Name)
                        {
                            Game.Apc1_V3 = transform.position;
                            Game_Team.UI_apc1_name = Name;
                            Game_Team.UI_apc1_hp = Hp;
                            Game_Team.UI_apc1_hpMax = Hp_max;
                            Game_Team.UI_apc1_TankOff = false;
                            Game_Team.UI_apc1_skill_can = TeamSkill_Ready;
                            // The UI requests the skill through this flag; it is consumed here and
                            // handed to TeamSkill_on, which LateUpdate turns into either a
                            // teleport or the skill cast depending on Game.IsFire.
                            if (Game_Team.UI_apc1_skill_on)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc1_skill_on = false;
                            }
                        }
                        if (Game.Apc1_name!=Name)
                        {
                            Game_ApcV3_num = 0;
                        }
                        break;
                    case 2:
                        if (Game.Apc2_name == Name)
                        {
                            Game.Apc2_V3 = transform.position;
                            Game_Team.UI_apc2_name = Name;
                            Game_Team.UI_apc2_hp = Hp;
                            Game_Team.UI_apc2_hpMax = Hp_max;
                            Game_Team.UI_apc2_TankOff = false;
                            Game_Team.UI_apc2_skill_can = TeamSkill_Ready;
                            if (Game_Team.UI_apc2_skill_on)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc2_skill_on = false;
                            }
                        }
                        if (Game.Apc2_name != Name)
                        {
                            Game_ApcV3_num = 0;
                        }
                        break;
                    case 3:
                        if (Game.Apc3_name == Name)
                        {
                            Game.Apc3_V3 = transform.position;
                            Game_Team.UI_apc3_name = Name;
                            Game_Team.UI_apc3_hp = Hp;
                            Game_Team.UI_apc3_hpMax = Hp_max;
                            Game_Team.UI_apc3_TankOff = false;
                            Game_Team.UI_apc3_skill_can = TeamSkill_Ready;
                            if (Game_Team.UI_apc3_skill_on)
                            {
                                TeamSkill_on = true;
                                Game_Team.UI_apc3_skill_on = false;
                            }
                        }
                        if (Game.Apc3_name != Name)
                        {
                            Game_ApcV3_num = 0;
                        }
                        break;
                    // Slots are tested from 3 down to 1 and each match overwrites the previous
                    // one, so the tank ends up in the lowest slot that is free or already carries
                    // its name. Every free slot it passes also gets this name written into it.
                    default:
                        if (Game.Apc3_V3 == Game.Null_V3 || Game.Apc3_name==Name)
                        {
                            Game_ApcV3_num = 3;
                            Game.Apc3_name = Name;
                        }
                        if (Game.Apc2_V3 == Game.Null_V3 || Game.Apc2_name == Name)
                        {
                            Game_ApcV3_num = 2;
                            Game.Apc2_name = Name;
                        }
                        if (Game.Apc1_V3 == Game.Null_V3 || Game.Apc1_name == Name)
                        {
                            Game_ApcV3_num = 1;
                            Game.Apc1_name = Name;
                        }
                        break;
                }
                Hp = Mathf.Clamp(Hp, 0, Hp_max);//血量上下限
                // Def_all_temp is rewritten every frame below (900 or 1800), so this picks up
                // armour-break changes within 0.2 s.
                Def_all = (((float)Def_all_temp)) / (((float)Game.Game_Def + ((float)Def_all_temp)));
                if (Game.IsSceneHit_on)
                {
                    See_Num = 0;
                }
                else
                {
                    if (!Game.Boss_on)
                    {
                        See_Num = 12;
                    }
                    else
                    {
                        See_Num = 16;
                    }

                }
            }
            if (!Dead)
            {
                //近距离间歇
                if (RD_on)
                {
                    if ((RD_on_timer += Time.deltaTime) >= RD_on_timer2)
                    {
                        RD_on_timer = 0;
                        Speed_RD = true;
                        RD_on = false;
                        RD_on_timer2 = UnityEngine.Random.Range(1, 3);
                    }
                }
                // Reversing lasts exactly one second, then normal steering resumes.
                if (Speed_RD)
                {
                    if ((RD_timer += Time.deltaTime) >= 1)
                    {
                        RD_timer = 0;
                        Speed_RD = false;
                    }
                }
                //存盘血
                if ((Save_timer += Time.deltaTime) >= 1)
                {
                    Hp = Mathf.Clamp(Hp + ((int)((Hp_max / 300f))), 0, Hp_max);
                    Save_timer = 0;
                    PlayerPrefs.SetInt("Apc_LukaTank_Hp", Hp);
                }
                //复位
                if (Game_Team.Apc_ComeBack_on)
                {
                    Game_ApcV3_num = 0;
                    transform.position = new Vector3(Game_Team.Apc_ComeBack_V3.x + UnityEngine.Random.Range(-5, 5) / 10f, Game_Team.Apc_ComeBack_V3.y + UnityEngine.Random.Range(-5, 5) / 10f, 0f);
                    transform.localEulerAngles = new Vector3(0, 0, Tank_rot_z);
                    Game_Team.Apc_ComeBack_Temp++;
                }
                // Out of combat, a team-skill request or drifting 50+ units from the player
                // teleports the tank next to the player.
                if (!Game.IsFire)
                {
                    if (TeamSkill_on || toPlayer_V3 >= 50)
                    {
                        // Zeroing the stale distance stops the teleport from repeating every frame
                        // until the next 0.2 s refresh measures the new position.
                        toPlayer_V3 = 0;
                        UI_fire.Tip(UI_fire.Color_White, "跟上", Game.Player_V3, 1);
                        TeamSkill_on = false;
                        Game_ApcV3_num = 0;
                        transform.position = new Vector3(Game.Player_V3.x + UnityEngine.Random.Range(-5, 5) / 10f, Game.Player_V3.y + UnityEngine.Random.Range(-5, 5) / 10f, 0f);
                    }
                }
                //专属技能
                if (Game.IsFire)
                {
                    // In combat the request is consumed whether or not the skill is ready; when it
                    // is on cooldown, only a tip showing the remaining seconds appears.
                    if (TeamSkill_on)
                    {
                        TeamSkill_on = false;
                        if (TeamSkill_cd <= 0)
                        {
                            // Both skill objects are reset, placed on the tank, and sent out
                            // perpendicular to the hull (+90 and −90 degrees) before being
                            // activated, then the 60 s cooldown starts.
                            TeamSkill_obj_1.GetComponent<Apc_LukaTank_Skill_obj>().Value = 20;
                            TeamSkill_obj_2.GetComponent<Apc_LukaTank_Skill_obj>().Value = 20;
                            TeamSkill_obj_1.GetComponent<Apc_LukaTank_Skill_obj>().Hit_obj.SetActive(false);
                            TeamSkill_obj_2.GetComponent<Apc_LukaTank_Skill_obj>().Hit_obj.SetActive(false);
                            TeamSkill_obj_1.transform.position = transform.position;
                            TeamSkill_obj_2.transform.position = transform.position;
                            TeamSkill_obj_1.transform.rotation = Quaternion.Euler(0, 0, transform.eulerAngles.z + 90);
                            TeamSkill_obj_2.transform.rotation = Quaternion.Euler(0, 0, transform.eulerAngles.z - 90);
                            TeamSkill_obj_1.SetActive(true);
                            TeamSkill_obj_2.SetActive(true);
                            UI_fire.Tip(UI_fire.Color_White, "启动辅助修理机", transform.position, 2);
                            TeamSkill_cd = 60;
                        }
                        else
                        {
                            UI_fire.Tip(UI_fire.Color_White, "修理机未准备 [" + TeamSkill_cd.ToString("0.0") + "s]", transform.position, 2);
                        }
                    }
                }
                // Slot number doubles as the follow distance, so teammates in different slots
                // settle at different spacings around the player.
                Near_value = Game_ApcV3_num;
                //开火动画
                if (Firing)
                {
                    // The repair effect object set active in FixedUpdate stays visible for 0.3 s
                    // and is then hidden here.
                    if ((Fire_timer += Time.deltaTime) >= 0.3f)
                    {
                        Fire_timer = 0;
                        Firing = false;
                        Hit_obj.SetActive(false);
                    }
                }
                if (Hitting)
                {
                    // While Hitting is true FixedUpdate does not move the hull; this clears it
                    // after 0.5 s.
                    if ((Hitting_timer += Time.deltaTime) >= 0.5f)
                    {
                        Hitting_timer = 0;
                        Hitting = false;
                    }
                }

                // Limits armour-restore pickups to one per 0.5 s; OnTriggerEnter2D checks this
                // flag before healing.
                if (Buff_spUp_on)
                {
                    if ((Buff_spUp_timer += Time.deltaTime) >= 0.5f)
                    {
                        Buff_spUp_timer = 0f;
                        Buff_spUp_on = false;
                    }
                }
                //烟雾debuff
                if (InSmoke_on)
                {
                    Miss_min = 40;
                    if ((InSmoke_tiemr += Time.deltaTime) >= 1f)
                    {
                        InSmoke_tiemr = 0;
                        InSmoke_on = false;
                        Miss_min = 0;
                    }
                }

                //breakOff
                if (Debuff_def_on)
                {
                    // Armour is halved from 1800 to 900 for 5 s; a new hit resets the timer in
                    // OnTriggerEnter2D, extending the debuff.
                    Def_all_temp = 900;
                    if ((Debuff_def_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (!Debuff_def_on)
                {
                    Def_all_temp = 1800;
                }
                // While set, the turret is not rotated in FixedUpdate; lasts 3 s from the latest
                // hit.
                if (Debuff_auto_on)
                {
                    if ((Debuff_auto_timer += Time.deltaTime) >= 3)
                    {
                        Debuff_auto_timer = 0;
                        Debuff_auto_on = false;
                    }
                }
                // While set, FixedUpdate does not rotate or translate the hull; lasts 5 s from the
                // latest hit.
                if (Debuff_move_on)
                {
                    if ((Debuff_move_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_move_timer = 0;
                        Debuff_move_on = false;
                    }
                }
                if (Debuff_corrosion_on)
                {
                    if ((Debuff_corrosion_timer += Time.deltaTime) >= 5)
                    {
                        Debuff_corrosion_timer = 0f;
                        Debuff_corrosion_on = false;
                    }
                    // Corrosion deals Hp_max/60 per second, which is 200 at 12000 max, for 5 s.
                    // The Hp reduction is not clamped here, and the Hp <= 0 check below catches
                    // it.
                    if ((Debuff_corrosion_HitCd += Time.deltaTime) >= 1)
                    {
                        Debuff_corrosion_HitCd = 0f;
                        Debuff_corrosion_temp = ((int)(Hp_max / 60f));
                        Hp = Hp - Debuff_corrosion_temp;
                        UI_fire.Tip(UI_fire.Color_Purple, "-" + Debuff_corrosion_temp, transform.position, 0);
                    }
                }
                // Limits the hit speech tips to one every 2 seconds.
                if (BeHitSay_on)
                {
                    if ((BeHitSay_timer += Time.deltaTime) >= 2)
                    {
                        BeHitSay_timer = 0;
                        BeHitSay_on = false;
                    }
                }
                // Counting down and setting the ready flag in two checks means TeamSkill_Ready
                // becomes true on the frame the cooldown drops to 0 or below.
                if (TeamSkill_cd > 0)
                {
                    TeamSkill_cd -= Time.deltaTime;
                    TeamSkill_Ready = false;
                }
                if (TeamSkill_cd <= 0)
                {
                    TeamSkill_Ready = true;
                }
            }
            // Retreat: Hp is reset and saved at full so the next deployment starts healthy, the
            // team roster is refreshed, the unit is marked off duty, its affinity drops by 5 and
            // is saved, and the object deactivates.
            if (Hp <= 0)
            {
                Hp = Hp_max;
                PlayerPrefs.SetInt("Apc_LukaTank_Hp", Hp_max);
                Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                Game_Team.ReTurnV3();
                UI_fire.Tip(UI_fire.Color_White, Name + "：撤退！", transform.position, 1);
                Game_Team.Apc_Luka_on = 0;
                PlayerPrefs.SetInt("Apc_Luka_on", 0);
                Game_Team.Apc_Luka_feel -= 5;
                PlayerPrefs.SetInt("Apc_Luka_feel", Game_Team.Apc_Luka_feel);
                gameObject.SetActive(false);
            }
        }
    }

    void FixedUpdate()
    {
      // Skipped while the UI is open so the tank freezes along with the rest of the scene.
      if(!UI_fire.UI_open&&!Dead)
        {
            // Each team slot is a repair target only when it is occupied, below max armour, not
            // this tank, and not flagged as TankOff. Otherwise the ID steps to the next slot, 3
            // wraps to 0, and 0 stays put until the random re-roll below.
            switch (Tag_Apc_ID)
            {
                 //修理机
                case 1:
                    if (Game.Apc1_V3!=Game.Null_V3 && Game_Team.UI_apc1_hp < Game_Team.UI_apc1_hpMax 
                        && Game.Apc1_name!=Name 
                        && !Game_Team.UI_apc1_TankOff)
                    {
                        Tag_v3 = Game.Apc1_V3;
                        Repair_on = true;
                    }
                    else
                    {
                        Tag_Apc_ID = 2;
                        Repair_on = false;
                    }
                    break;
                case 2:
                    if (Game.Apc2_V3 != Game.Null_V3 && Game_Team.UI_apc2_hp < Game_Team.UI_apc2_hpMax 
                        && Game.Apc2_name != Name 
                        && !Game_Team.UI_apc2_TankOff)
                    {
                        Tag_v3 = Game.Apc2_V3;
                        Repair_on = true;
                    }
                    else
                    {
                        Tag_Apc_ID = 3;
                        Repair_on = false;
                    }
                    break;
                case 3:
                    if (Game.Apc3_V3 != Game.Null_V3 && Game_Team.UI_apc3_hp < Game_Team.UI_apc3_hpMax 
                        && Game.Apc3_name != Name 
                        && !Game_Team.UI_apc3_TankOff)
                    {
                        Tag_v3 = Game.Apc3_V3;
                        Repair_on = true;
                    }
                    else
                    {
                        Tag_Apc_ID = 0;
                        Repair_on = false;
                    }
                    break;
                default:
                    // Slot 0 targets the player only when Game.User_Num is 0 and Player.Sp is
                    // below its maximum.
                    if (Game.User_Num==0&&Player.Sp<Player.Sp_max)
                    {
                        Tag_v3 = Game.Player_V3;
                        Repair_on = true;
                    }
                    else
                    {
                        Tag_v3 = Game.Null_V3;
                        Repair_on = false;
                    }
                    break;
            }
            // The timer is reset to a random 0..9 rather than 0, so the next re-roll comes after
            // 11 to 20 seconds; the new ID is drawn from 0..3.
            if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
            {
                Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range(0, 10);
                Tag_Apc_ID = UnityEngine.Random.Range(0, 4);
            }
            if (Game.User_Num==0 || Game.User_Num == 1)
            {
                if (!Repair_on)
                {
                    top_an.Play("off_loop");
                    // Follow mode: the tank only moves when the player is outside the square of
                    // half-size Near_value around it, so it parks near the player instead of
                    // pushing into them.
                    if (transform.position.x > Game.Player_V3.x + Near_value || transform.position.y > Game.Player_V3.y + Near_value
                   || transform.position.x < Game.Player_V3.x - Near_value || transform.position.y < Game.Player_V3.y - Near_value)
                    {
                        // 57.29578 converts radians to degrees. The ±90 turns the line-to-target
                        // angle into a z rotation whose local up points at the target. Example:
                        // target directly right gives atan(0)=0, dx<0, so −90, and local up then
                        // faces +x.
                        Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Game.Player_V3.y) / (transform.position.x - Game.Player_V3.x));
                        if (transform.position.x - Game.Player_V3.x < 0f)
                        {
                            Tank_rot_z_temp = Tank_rot_z_temp - 90f;
                        }
                        else
                        {
                            Tank_rot_z_temp = Tank_rot_z_temp + 90f;
                        }
                        if (!Speed_RD)
                        {
                            // Normally the tank matches the current character's speed minus 0.3.
                            // When Game.IsSceneHit_on is set and the player is 2 or more units
                            // away, it uses a fixed 3.
                            if (!Game.IsSceneHit_on || toPlayer_V3 < 2)
                            {
                                switch (Game.User_Num)
                                {
                                    case 0:
                                        Speed = Player.Move_Speed - 0.3f;
                                        break;
                                    case 1:
                                        Speed = Player_1.Human_MoveSpeed - 0.3f;
                                        break;
                                }

                            }
                            else
                            {
                                Speed = 3f;
                            }
                            Tank_rot_z = Tank_rot_z_temp;
                        }
                        // Reversing at −1.5 with a 30° offset backs the tank away from whatever it
                        // is stuck on, to the side chosen by Rot_temp.
                        if (Speed_RD)
                        {
                            Speed = -1.5f;
                            switch (Rot_temp)
                            {
                                case 0:
                                    Tank_rot_z = Tank_rot_z_temp + 30f;
                                    break;
                                case 1:
                                    Tank_rot_z = Tank_rot_z_temp - 30f;
                                    break;
                            }

                        }
                        if (!Debuff_move_on && !Hitting)
                        {
                            // Turns at most 60°/s toward the heading, then moves along local up,
                            // the hull's forward direction.
                            transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 60f * Time.deltaTime));
                            transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        }
                    }
                    if (!Debuff_auto_on)
                    {
                        // With no repair target, the turret turns at up to 300°/s to line up with
                        // the hull.
                        Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, transform.localEulerAngles.z, 300 * Time.deltaTime));
                    }
                }
                if (Repair_on)
                {
                    top_an.Play("on_loop");
                    // Same angle-to-rotation conversion as in follow mode, aimed at the repair
                    // target.
                    Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_v3.y) / (transform.position.x - Tag_v3.x));
                    if (transform.position.x - Tag_v3.x < 0f)
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp - 90f;
                    }
                    else
                    {
                        Tank_rot_z_temp = Tank_rot_z_temp + 90f;
                    }
                    if (!Speed_RD)
                    {
                        Tank_rot_z = Tank_rot_z_temp;
                        // Beyond See_Num the tank closes in at 2, and inside it at 1.2. At exactly
                        // See_Num the previous speed is kept.
                        if (toTag_V3 > See_Num)
                        {
                            Speed = 2f;
                        }
                        if (toTag_V3<See_Num)
                        {
                            Speed = 1.2f;
                        }
                    }
                    if (Speed_RD)
                    {
                        Speed = -1.5f;
                        switch (Rot_temp)
                        {
                            case 0:
                                Tank_rot_z = Tank_rot_z_temp + 30f;
                                break;
                            case 1:
                                Tank_rot_z = Tank_rot_z_temp - 30f;
                                break;
                        }
                    }
                    // Stops moving within 0.5 units so it does not push into the target it is
                    // repairing.
                    if (!Debuff_move_on && !Hitting && toTag_V3>=0.5f)
                    {
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 120f * Time.deltaTime));
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    }
                    // Within 1 unit, a repair pulse fires once per second. It sets the shared
                    // restore amount: 5 normally, or 5 to 29 while either character is
                    // auto-playing. It then shows the effect object for LateUpdate to hide after
                    // 0.3 s.
                    if (toTag_V3 <=  1)
                    {
                        if ((Hit_cd += Time.deltaTime) >= 1)
                        {   
                            Hit_cd = 0;
                            if (!Player.Autoing && !Player_1.Autoing)
                            {
                                Game.Apc_buff_spup = 5;
                            }
                            if (Player.Autoing || Player_1.Autoing)
                            {
                                Game.Apc_buff_spup = UnityEngine.Random.Range(5, 30);
                            }
                            Hit_obj.SetActive(true);
                            Firing = true;
                        }
                    }
                        // The turret aims directly at the repair target using the same conversion,
                        // independent of the hull's reversing offset.
                        Paotai_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_v3.y) / (transform.position.x - Tag_v3.x));
                        if (transform.position.x - Tag_v3.x < 0f)
                        {
                            Paotai_rot_z = Paotai_rot_z - 90f;
                        }
                        else
                        {
                            Paotai_rot_z = Paotai_rot_z + 90f;
                        }
                    if (!Debuff_auto_on)
                    {
                        Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 300 * Time.deltaTime));
                    }
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!Dead)
        {
            // Friendly fire deals no damage here; it only says a line (throttled by BeHitSay_on)
            // and shows this tank's armour bar.
            if (other.CompareTag("Player_Zhupao_Hit") ||
           other.CompareTag("Player_Fupao_Hit") ||
           other.CompareTag("Player_Se_Hit"))
            {
                if (!BeHitSay_on)
                {
                    BeHitSay_on = true;
                    UI_fire.Tip(UI_fire.Color_White, "专心战斗！", transform.position, 0);
                }
                UI_fire.Npc_Hp_on_retrun = true;
                UI_fire.Npc_Name = Name;
                UI_fire.Npc_Hp_bar_Hp = Hp;
                UI_fire.Npc_Hp_bar_HpMax = Hp_max;
            }
            // Player debuff triggers always apply; only the NPC ones below roll against Miss_min.
            if (other.CompareTag("Player_debuff_def"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                Debuff_def_on = true;
                Debuff_def_timer = 0;
            }
            if (other.CompareTag("Player_debuff_auto"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "零件损坏", transform.position, 0);
                Debuff_auto_on = true;
                Debuff_auto_timer = 0;
            }
            if (other.CompareTag("Player_debuff_move"))
            {
                UI_fire.Tip(UI_fire.Color_Red, "引擎", transform.position, 0);
                Debuff_move_on = true;
                Debuff_move_timer = 0;
            }
            // Obstacle contact starts the reverse countdown in LateUpdate.
            if (other.CompareTag("Scene") ||
                other.CompareTag("Npc") ||
                other.CompareTag("Player") ||
                other.CompareTag("Apc"))
            {
                RD_on = true;
            }
            if (other.CompareTag("Npc_Zhupao_Hit") ||
            other.CompareTag("Npc_Fupao_Hit") ||
            other.CompareTag("Npc_Se_Hit"))
            {
                // Roll 0 to 100 against Miss_min. With no smoke, Miss_min is 0, so every roll
                // lands.
                Miss_temp = UnityEngine.Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    Behit_crit = UnityEngine.Random.Range(0, 101);
                    // Rolls 0 to 30, 31 of 101 outcomes, take 1.5× damage. Example with Npc_Atk
                    // 1000 and Def_all 0.5: a normal hit deals 500, a crit 750. The minimum is 1.
                    if (Behit_crit > 30)
                    {
                        Behit_atk = Mathf.Clamp((int)(Game.Npc_Atk * (1f - Def_all)), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                    }
                    if (Behit_crit <= 30)
                    {
                        Behit_atk = Mathf.Clamp((int)(Game.Npc_Atk * 1.5 * (1f - Def_all)), 1, 99999999);
                        Hp = Hp - Behit_atk;
                        UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
                    }
                    if (other.CompareTag("Npc_Zhupao_Hit") ||
                        other.CompareTag("Npc_Se_Hit"))
                    {
                        if (!BeHitSay_on)
                        {
                            BeHitSay_on = true;
                            UI_fire.Tip(UI_fire.Color_Red, "被击中！", transform.position, 0);
                        }
                    }
                }
                else
                {
                    UI_fire.Tip(UI_fire.Color_White, "Miss", transform.position, 0);
                }
            }
            //npc功法debuff
            if (other.CompareTag("Npc_debuff_def"))
            {
                Miss_temp = UnityEngine.Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0);
                    Debuff_def_on = true;
                    Debuff_def_timer = 0;
                }
            }
            if (other.CompareTag("Npc_debuff_auto"))
            {
                Miss_temp = UnityEngine.Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "零件损坏", transform.position, 0);
                    Debuff_auto_on = true;
                    Debuff_auto_timer = 0;
                }
            }
            if (other.CompareTag("Npc_debuff_move"))
            {
                Miss_temp = UnityEngine.Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position, 0);
                    Debuff_move_on = true;
                    Debuff_move_timer = 0;
                }
            }
            if (other.CompareTag("Npc_debuff_corrosion"))
            {
                Miss_temp = UnityEngine.Random.Range(0, 101);
                if (Miss_temp >= Miss_min)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "腐蚀", transform.position, 0);
                    Debuff_corrosion_on = true;
                    Debuff_corrosion_timer = 0;
                }
            }
            // On the first trigger contact after the last exit from an obstacle, the reverse side
            // flips once. Rot_temp_on blocks further flips until OnTriggerExit2D clears it.
            if (!Rot_temp_on)
            {
                if (Rot_temp == 0)
                {
                    Rot_temp_on = true;
                    Rot_temp = 1;
                }
            }
            if (!Rot_temp_on)
            {
                if (Rot_temp == 1)
                {
                    Rot_temp_on = true;
                    Rot_temp = 0;
                }
            }
            //装甲恢复
            if (other.CompareTag("Apc_buff_spup") && !Buff_spUp_on)
            {
                Buff_spUp_on = true;
                Hp = Mathf.Clamp(Hp + (Game.Apc_buff_spup * 3), 0, Hp_max);
                UI_fire.Tip(UI_fire.Color_Green, "装甲恢复：" + Game.Apc_buff_spup * 3, transform.position, 0);
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Scene") ||
            other.CompareTag("Npc") ||
            other.CompareTag("Player") ||
            other.CompareTag("Apc"))
        {
            // Leaving an obstacle cancels the pending reverse and resets its timer, so the contact
            // delay starts over next time.
            RD_on = false;
            RD_on_timer = 0;
            Rot_temp_on = false;
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Scene") ||
            other.CompareTag("Npc") ||
            other.CompareTag("Player") ||
            other.CompareTag("Apc"))
        {
            // Keeps RD_on set during continuous contact, since LateUpdate clears it after each
            // reverse is triggered.
            RD_on = true;
        }
        //烟雾
        if (other.CompareTag("inSmoke"))
        {
            // Refreshed every physics step inside smoke, so the one-second smoke timer in
            // LateUpdate only lapses after the tank leaves.
            InSmoke_on = true;
        }
    }

    private void OnMouseDown()
    {
        if (!UI_fire.UI_open)
        {
            if (!Game.Pet_UseSee_on)
            {
                // Out of combat, clicking opens dialogue 9051 unless a dialogue is already
                // showing; in combat only a tip appears.
                if (!Game.IsFire && !UI_NpcSay.NpcSay_on)
                {
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 9051;
                }
                if (Game.IsFire)
                {
                        UI_fire.Tip(UI_fire.Color_White, "战斗中，不要分心", Game.Player_V3, 1);
                }
            }
            // In pet-look mode, clicking shows tips at the tank and at the pet instead of opening
            // dialogue.
            if (Game.Pet_UseSee_on)
            {
                UI_fire.Tip(UI_fire.Color_White, "？", transform.position, 1);
                UI_fire.Tip(UI_fire.Color_White, "汪！", Game_Pet.Pet_v3, 1);
                UI_fire.Say_Dog1_on = true;
            }
            // The camera recentres on the tank only when it is at least 2 units from the player by
            // the last 0.2 s measurement.
            if (toPlayer_V3 >= 2)
            {
                MainCamera.LookAtTag(transform.position);
            }
        }
    }
}
