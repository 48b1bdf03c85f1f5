/*
 * Drives one part of a boss whose hit points are static fields on Npc_Boss_GarbageLord, so this
 * script only reads and writes Hp_right and Hp_max_right there. Each LateUpdate measures the 2D
 * distance to the player, competes for Game's shared nearest-NPC slot, refreshes a sight flag on a
 * three-second cooldown and recomputes the defence ratio, then destroys the object once the shared
 * HP reaches zero. OnTriggerEnter2D turns hit colliders into HP changes and damage tips using the
 * Def_all that LateUpdate keeps current.
 */
using UnityEngine;

public class Npc_Boss_GarbageLord_right : MonoBehaviour {



    /// <summary>
    /// Seeing holds the latest sight result; Seeing_on keeps it fixed for three seconds after each
    /// change instead of re-checking every frame.
    /// </summary>
    private bool Seeing;
    private float Seeing_timer;
    private bool Seeing_on;
    private int See_Num;
    private float toPlayer_V3;

    private string Name;


    /// <summary>
    /// Def_all_value is base armour, Def_all_temp the armour currently applied (half while
    /// debuffed), and Def_all the share of damage blocked.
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
        // Def_all_temp is still 0 at this point, so the first ratio uses zero armour until
        // LateUpdate recomputes it.
        Def_all = Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

        Seeing = false;
        Seeing_on = false;
        BeHit_InOut = false;
        Out_on = false;

        Dead = false;

        // The shared Game.Tag_npc_ID counter gives each NPC a distinct name like Npc_8, used by
        // Near_NpcName and TagLock_NpcName to identify it.
        Game.Tag_npc_ID++;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + MyTag_npc_ID.ToString();
        
    }
	
    void NpcView() {
        UI_fire.ViewNpcStateTip(Name, Npc_Boss_GarbageLord.Hp_right, Npc_Boss_GarbageLord.Hp_max_right, Debuff_def_on, false, false, false);
    }


	
	void LateUpdate () {
        if (!UI_fire.UI_open) {
            if (!Dead) {
                //我的位置
                toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - gameObject.transform.position.x) *
                    (Game.Player_V3.x - gameObject.transform.position.x) +
                    (Game.Player_V3.y - gameObject.transform.position.y) *
                    (Game.Player_V3.y - gameObject.transform.position.y));

                // Takes the nearest-NPC slot when at least as close as the stored distance, and
                // keeps the stored distance and position current while holding it.
                if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name) {
                    Game.Near_NpcName = gameObject.name;
                    Game.Near_ToNpc = toPlayer_V3;
                    Game.Near_NpcV3 = gameObject.transform.position;
                }
                if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name) {
                    Game.ReTurnNpcV3(gameObject.name);
                }



                // With See_Num at 99999 the range test practically always passes, so Seeing
                // becomes true each time the lock expires.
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


                // Armour over armour plus Game.Game_Def: if Game_Def were 2000, armour 2000 gives
                // 0.5 and debuffed 1000 gives about 0.33. Computed before Def_all_temp changes
                // below, so debuff changes apply one frame late.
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

            // Checked outside !Dead against the shared HP, so damage from elsewhere also triggers
            // removal; Right_dead tells Npc_Boss_GarbageLord this part is gone.
            if (Npc_Boss_GarbageLord.Hp_right <= 0) {
                Game.ReTurnNpcV3(gameObject.name);
                gameObject.tag = "Scene";
                Instantiate(Effect_dead, gameObject.transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                NpcView();
                Dead = true;
                Npc_Boss_GarbageLord.Right_dead = true;
                Destroy(gameObject);
            }
        }
	}



    void FixedUpdate() {
        if (!UI_fire.UI_open) {
            if (!Dead && !UI_NpcSay.NpcSay_on) {
                // Parsed as (not seeing and within 30) or player dead; because Out_on stays set,
                // the slot is released from here only once.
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
                // Behit_crit runs 0 to 100 inclusive and counts as critical at or below Game.Crit,
                // so only one branch runs. Player_Atk 100, Def_all 0.5, Player_AtkDef 10 gives 60
                // normally and 90 on a critical; Clamp keeps damage at least 1.
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit) {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Npc_Boss_GarbageLord.Hp_right -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, gameObject.transform.position);
                } if (Behit_crit <= Game.Crit) {
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Npc_Boss_GarbageLord.Hp_right -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, gameObject.transform.position);
                }
                NpcView();
            }
            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit")) {
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Npc_Boss_GarbageLord.Hp_right -= Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, gameObject.transform.position);
                NpcView();
            }



            // Adds to the hit above: 1 in 20, or 1 in 10 while Player.Lock_Tag_UI_on, for a
            // defence-ignoring half of Player_Atk, such as 50 from 100.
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
                    Npc_Boss_GarbageLord.Hp_right -= Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, gameObject.transform.position);
                    UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3);
                }
                NpcView();
            }




            if (other.CompareTag("Player_debuff_def")) {
                // One in five chance; each proc restarts the five-second debuff timer.
                Debuff_temp = Random.Range(0, 5);
                if (Debuff_temp == 0) {
                    UI_fire.Tip(UI_fire.Color_Red, "破甲", gameObject.transform.position);
                    Debuff_def_on = true;
                    Debuff_def_timer = 0;
                }
                NpcView();
            }




            if (other.CompareTag("Npc_buff_spup")) {
                Npc_Boss_GarbageLord.Hp_right += Game.Npc_buff_spup;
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
    /// Only in target-lock mode does clicking this live object set it as the locked target.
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
