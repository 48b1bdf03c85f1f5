/*
 * Drives one part of a boss whose hit points are static fields on Npc_Boss_GarbageLord, so this
 * script only reads and writes Hp_left and Hp_max_left there. Each LateUpdate measures the 2D
 * distance to the player, competes for Game's shared nearest-NPC slot, refreshes a sight flag on a
 * three-second cooldown and recomputes the defence ratio, then destroys the object once the shared
 * HP reaches zero. OnTriggerEnter2D turns hit colliders into HP changes and damage tips using the
 * Def_all that LateUpdate keeps current.
 */
using UnityEngine;

public class Npc_Boss_GarbageLord_left : MonoBehaviour {



    /// <summary>
    /// Seeing is the latest sight result; Seeing_on locks it for three seconds after each change so
    /// it is not re-evaluated every frame.
    /// </summary>
    private bool Seeing;
    private float Seeing_timer;
    private bool Seeing_on;
    private int See_Num;
    private float toPlayer_V3;

    private string Name;


    /// <summary>
    /// Def_all_value is the base armour, Def_all_temp the armour in effect (halved while the debuff
    /// runs), and Def_all the fraction of damage blocked.
    /// </summary>
    private int Def_all_value;
    private int Def_all_temp;
    private float Def_all;

    private int Behit_crit;
    private int Behit_atk;

    private bool BeHit_InOut;
    private float BeHit_InOut_timer;

    private int Debuff_temp;
    private bool Debuff_def_on;
    private float Debuff_def_timer;


    public GameObject Effect_dead;


    private bool Dead;
    private float Dead_timer;


    private bool Out_on;

    private int MyTag_npc_ID;






    void Start () {
        Name = "机械手臂";

        See_Num = 99999;

        BeHit_InOut = true;
        Def_all_value = 2000;
        // Def_all_temp is still 0 here, so this first ratio uses zero armour; LateUpdate
        // recomputes it every frame.
        Def_all = Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

        Seeing = false;
        Seeing_on = false;
        BeHit_InOut = false;
        Out_on = false;

        Dead = false;

        // Game.Tag_npc_ID is a shared counter, so each NPC gets a distinct name such as Npc_7,
        // which Near_NpcName and TagLock_NpcName compare against.
        Game.Tag_npc_ID++;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID.ToString();
        
    }
	
    void NpcView() {
        UI_fire.ViewNpcStateTip(Name, Npc_Boss_GarbageLord.Hp_left, Npc_Boss_GarbageLord.Hp_max_left, Debuff_def_on, false, false, false);
    }


	
	void LateUpdate () {
        if (!UI_fire.UI_open) {
            if (!Dead) {
                //我的位置
                toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - gameObject.transform.position.x) *
                    (Game.Player_V3.x - gameObject.transform.position.x) +
                    (Game.Player_V3.y - gameObject.transform.position.y) *
                    (Game.Player_V3.y - gameObject.transform.position.y));

                // Claims the nearest-NPC slot when at least as close as the recorded distance, and
                // refreshes distance and position every frame while it already holds the slot.
                if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name) {
                    Game.Near_NpcName = gameObject.name;
                    Game.Near_ToNpc = toPlayer_V3;
                    Game.Near_NpcV3 = gameObject.transform.position;
                }
                if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name) {
                    Game.ReTurnNpcV3(gameObject.name);
                }



                // See_Num is 99999, so in practice Seeing turns true whenever the three-second
                // lock has expired.
                if ((toPlayer_V3 <= See_Num && Seeing_on == false) || (BeHit_InOut && Seeing_on == false)) {
                    Seeing = true;
                    Seeing_on = true;
                }
                if (toPlayer_V3 > See_Num || Game.Dead) {
                    if (Seeing_on == false && BeHit_InOut == false) {
                        Seeing = false;
                        Seeing_on = true;
                    }
                }
                if (BeHit_InOut) {
                    BeHit_InOut_timer += Time.deltaTime;
                    if (BeHit_InOut_timer >= 5) {
                        BeHit_InOut_timer = 0;
                        BeHit_InOut = false;
                    }
                }
                if (Seeing_on) {
                    Seeing_timer += Time.deltaTime;
                    if (Seeing_timer >= 3) {
                        Seeing_on = false;
                        Seeing_timer = 0;
                    }
                }


                // Ratio of armour to armour plus Game.Game_Def: with Game_Def at 2000, armour 2000
                // blocks 0.5 and debuffed armour 1000 blocks 1000 / 3000, about 0.33. It runs
                // before Def_all_temp is updated below, so a debuff change reaches Def_all one
                // frame later.
                Def_all = Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

                if (Debuff_def_on) {
                    Def_all_temp = Def_all_value / 2;
                    Debuff_def_timer += Time.deltaTime;
                    if (Debuff_def_timer >= 5) {
                        Debuff_def_timer = 0;
                        Debuff_def_on = false;
                    }
                }
                if (!Debuff_def_on) {
                    Def_all_temp = Def_all_value;
                }
            }

            // Outside the !Dead check and based on shared HP, so damage from any script can
            // trigger removal; Left_dead reports it to Npc_Boss_GarbageLord.
            if (Npc_Boss_GarbageLord.Hp_left <= 0) {
                Game.ReTurnNpcV3(gameObject.name);
                gameObject.tag = "Scene";
                Instantiate(Effect_dead, gameObject.transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                NpcView();
                Dead = true;
                Npc_Boss_GarbageLord.Left_dead = true;
                Destroy(gameObject);
            }
        }
	}



    void FixedUpdate() {
        if (!UI_fire.UI_open) {
            if (!Dead && !UI_NpcSay.NpcSay_on) {
                // && binds tighter than ||, so this reads (not seeing and within 30) or player
                // dead; Out_on limits the slot release to once per object.
                if (!Seeing && toPlayer_V3 <= 30 || Game.Dead) {
                    if (!Out_on) {
                        Out_on = true;
                        Game.ReTurnNpcV3(gameObject.name);
                    }
                }
            }
        }
    }










    void OnTriggerEnter2D(Collider2D other) {
        if (!Dead) {
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit")) {
                // Behit_crit spans 0 to 100 inclusive and a value at or below Game.Crit is
                // critical, so exactly one branch runs. With Player_Atk 100, Def_all 0.5 and
                // Player_AtkDef 10: normal 100 * 0.5 + 10 = 60, critical 150 * 0.5 + 15 = 90;
                // Clamp keeps each hit at least 1.
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit) {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Npc_Boss_GarbageLord.Hp_left -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, gameObject.transform.position);
                } if (Behit_crit <= Game.Crit) {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Npc_Boss_GarbageLord.Hp_left -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, gameObject.transform.position);
                }
                NpcView();
            }
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit")) {
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Npc_Boss_GarbageLord.Hp_left -= Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, gameObject.transform.position);
                NpcView();
            }



            // Stacks on the hit above: a 1 in 20 chance, or 1 in 10 while Player.Lock_Tag_UI_on,
            // of an extra half of Player_Atk ignoring defence, such as 50 from 100.
            if (other.CompareTag("Player_Zhupao_Hit")) {
                int crit_temp = 100;
                if (Player.Lock_Tag_UI_on == false) {
                    crit_temp = Random.Range(0, 20);
                }
                if (Player.Lock_Tag_UI_on) {
                    crit_temp = Random.Range(0, 10);
                }
                if (crit_temp == 0) {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999);
                    Npc_Boss_GarbageLord.Hp_left -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, gameObject.transform.position);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3);
                }
                NpcView();
            }




            if (other.CompareTag("Player_debuff_def")) {
                // One chance in five; a new proc resets the timer, so the debuff lasts five
                // seconds from the latest proc.
                Debuff_temp = Random.Range(0, 5);
                if (Debuff_temp == 0) {
                    UI_fire.Tip(UI_fire.Color_Red, "破甲", gameObject.transform.position);
                    Debuff_def_on = true;
                    Debuff_def_timer = 0;
                }
                NpcView();
            }




            if (other.CompareTag("Npc_buff_spup")) {
                Npc_Boss_GarbageLord.Hp_left += Game.Npc_buff_spup;
                UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, gameObject.transform.position);
                NpcView();
            }

        }
    }
    void OnTriggerExit2D(Collider2D other) {
    }
    void OnTriggerStay2D(Collider2D other) {
        if (!Dead) {
        }
    }
    /// <summary>
    /// While target-lock mode is on, clicking this live object makes its name the locked target.
    /// </summary>
    void OnMouseDown() {
        if (!UI_fire.UI_open) {
            if (Player.Lock_Tag_UI_on) {
                if (!Dead) {
                    Game.TagLock_NpcName = gameObject.name;
                }
            }
        }
    }

}
