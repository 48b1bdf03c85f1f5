/*
 * A destructible power source for the artillery boss, numbered by Power_Num (1 to 6). Player and
 * APC projectiles hit it through trigger events, and its defense and a timed defense-down debuff
 * reduce that damage. When its Hp reaches zero it takes a sixth off the boss Hp and raises the
 * matching power_on flag on Npc_Boss_Artillery. Other code can revive a numbered instance through
 * the static ReLife flags, or kill it without the Hp penalty by making Game.Boss_Artillery_Timer
 * positive. LateUpdate runs the per-frame state, and FixedUpdate gives up the shared
 * nearest-target claim when the player is out of sight.
 */
using UnityEngine;

using UnityEngine.UI;

public class Npc_Boss_Artillery_power : MonoBehaviour
{

    public int Power_Num = 0;
    /// <summary>
    /// These flags are shared by every instance, but each instance only reads and clears the one
    /// that matches its own Power_Num.
    /// </summary>
    public static bool ReLife_1 = false;//重生判断,后同
    public static bool ReLife_2 = false;
    public static bool ReLife_3 = false;
    public static bool ReLife_4 = false;
    public static bool ReLife_5 = false;
    public static bool ReLife_6 = false;

    //是否可见
    bool Seeing;
    float Seeing_timer;
    bool Seeing_on;
    int See_Num = 0;
    float toPlayer_V3 = 0;

    string Name;
    int Hp;
    int Hp_max;
    int Def_all_value;
    int Def_all_temp;
    /// <summary>
    /// Damage reduction fraction, Def_all_temp / (Game.Game_Def + Def_all_temp); for example, with
    /// Game.Game_Def at 400, 600 gives 0.6 and a halved 300 gives about 0.43.
    /// </summary>
    float Def_all;
    public Animator Behit_top;

    int Behit_crit;
    int Behit_atk;

    int Debuff_temp;
    bool Debuff_def_on;
    float Debuff_def_timer;

    public GameObject Effect_dead;

    bool Out_on;
    bool Dead;
    float Dead_timer;

    public GameObject map_Npc;

    int MyTag_npc_ID;

    void Start()
    {
        Name = "巨型炮电源-" + Power_Num + "号";

        Hp_max = 5000;
        Hp = Hp_max;
        Def_all_value = 600;
        // Def_all_temp is still 0 here, so this gives 0. The first LateUpdate also computes
        // Def_all before it sets Def_all_temp, so real defense only applies from the second frame.
        Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);
        See_Num = 24;
        GetComponent<Rigidbody2D>().isKinematic = true;

        // Each instance's Start clears all six flags, so a revive requested before any instance
        // starts is lost.
        ReLife_1 = false;
        ReLife_2 = false;
        ReLife_3 = false;
        ReLife_4 = false;
        ReLife_5 = false;
        ReLife_6 = false;

        // The shared counter gives each instance a unique name, and Game tracks the nearest and
        // locked targets by that name.
        Game.Tag_npc_ID += 1;
        MyTag_npc_ID = Game.Tag_npc_ID;
        gameObject.name = "Npc_" + (MyTag_npc_ID);
    }

    //目标主角ui显示
    void NpcView()
    {
        // Sends the current Hp and the defense-down state to the shared target panel.
        UI_fire.ViewNpcStateTip(Name, Hp, Hp_max, Debuff_def_on, false, false, false);

    }



    void LateUpdate()
    {

        if (UI_fire.UI_open == false)
        {
            //小地图标记
            if (Dead == true)
            {
                map_Npc.SetActive(false);
            }
            if (Dead == false)
            {
                map_Npc.SetActive(true);
            }

            //外部控制死亡
            if (Game.Boss_Artillery_Timer > 0 && Dead == false) { Dead = true; Behit_top.Play("Dead");
                switch (Power_Num)
                {
                    case 1: Npc_Boss_Artillery.power_on_1 = true; break;
                    case 2: Npc_Boss_Artillery.power_on_2 = true; break;
                    case 3: Npc_Boss_Artillery.power_on_3 = true; break;
                    case 4: Npc_Boss_Artillery.power_on_4 = true; break;
                    case 5: Npc_Boss_Artillery.power_on_5 = true; break;
                    case 6: Npc_Boss_Artillery.power_on_6 = true; break;
                }
            }

            //外部控制重生
            if (ReLife_1 == true && Power_Num == 1) { Behit_top.Play("Wait"); Hp = Hp_max; Dead = false;ReLife_1 = false; }
            if (ReLife_2 == true && Power_Num == 2) { Behit_top.Play("Wait"); Hp = Hp_max; Dead = false; ReLife_2 = false; }
            if (ReLife_3 == true && Power_Num == 3) { Behit_top.Play("Wait"); Hp = Hp_max; Dead = false; ReLife_3 = false; }
            if (ReLife_4 == true && Power_Num == 4) { Behit_top.Play("Wait"); Hp = Hp_max; Dead = false; ReLife_4 = false; }
            if (ReLife_5 == true && Power_Num == 5) { Behit_top.Play("Wait"); Hp = Hp_max; Dead = false; ReLife_5 = false; }
            if (ReLife_6 == true && Power_Num == 6) { Behit_top.Play("Wait"); Hp = Hp_max; Dead = false; ReLife_6 = false; }


            if (Dead == false)
            {
                //防止主角目标切换
                toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) +
                   (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
                // Claims the nearest-target slot if this instance is at least as close as the
                // recorded distance. If it already holds the slot, it refreshes the distance every
                // frame.
                if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == gameObject.name)
                {
                    Game.Near_NpcName = gameObject.name;
                    Game.Near_ToNpc = toPlayer_V3;
                    Game.Near_NpcV3 = transform.position;
                }

                if (toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == gameObject.name) { Game.ReTurnNpcV3(gameObject.name); }


                //侦查主角
                if (toPlayer_V3 <= See_Num && Seeing_on == false)
                {
                    Seeing = true;
                    Seeing_on = true;
                }

                if (toPlayer_V3 > See_Num || Game.Dead == true)
                {
                    if (Seeing_on == false)
                    {
                        Seeing = false;
                        Seeing_on = true;
                    }
                }

                if (Seeing_on == true)
                {
                    Seeing_timer = Seeing_timer + Time.deltaTime;
                    if (Seeing_timer >= 3)
                    {
                        Seeing_on = false;
                        Seeing_timer = 0;
                    }
                }


                //血量控制
                Hp = Mathf.Clamp(Hp, 0, Hp_max);

                //防御控制
                Def_all = (float)Def_all_temp / (float)(Game.Game_Def + Def_all_temp);

                //减防控制
                if (Debuff_def_on == true)
                {

                    // While the debuff is active, defense drops from 600 to 300 for 5 seconds. A
                    // new debuff hit resets the timer and starts a full 5 seconds again.
                    Def_all_temp = Def_all_value / 2;
                    Debuff_def_timer = Debuff_def_timer + Time.deltaTime;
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
            }

            //死亡
            if (Hp <= 0 && Dead == false)
            {
                Game.ReTurnNpcV3(gameObject.name);
                Instantiate(Effect_dead, this.transform.position, Effect_dead.transform.rotation);
                ShakeCamera.Zhendong = true;
                UI_fire.Tip(UI_fire.Color_White, "破坏", this.transform.position, 0);
                NpcView();
                Dead = true;
                Behit_top.Play("Dead");
                gameObject.tag = "Scene";

                Npc_Boss_Artillery.Hp -= (Npc_Boss_Artillery.Hp_max / 6);
                switch (Power_Num)
                {
                    case 1: Npc_Boss_Artillery.power_on_1 = true; break;
                    case 2: Npc_Boss_Artillery.power_on_2 = true; break;
                    case 3: Npc_Boss_Artillery.power_on_3 = true; break;
                    case 4: Npc_Boss_Artillery.power_on_4 = true; break;
                    case 5: Npc_Boss_Artillery.power_on_5 = true; break;
                    case 6: Npc_Boss_Artillery.power_on_6 = true; break;
                }


            }
        }

    }

    void FixedUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            if (Dead == false)
            {
                //丢失主角目标
                if (Seeing == false || Game.Dead == true) { if (Out_on == false) { Out_on = true; Game.ReTurnNpcV3(gameObject.name); } }
                if (Seeing == true && Game.Dead == false) { Out_on = false; }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (Dead == false)
        {
            if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
            {
                Npc_Boss_Artillery.BeHit_InOut = true;

                // Gives an integer from 0 to 100. A crit happens when the roll is at or below
                // Game.Crit, so a Game.Crit of 20 gives 21 chances in 101.
                Behit_crit = Random.Range(0, 101);
                if (Behit_crit > Game.Crit)
                {
                    // With Player_Atk 1000 and Def_all 0.6, this gives 400 + Player_AtkDef. The
                    // clamp keeps every hit at 1 or more.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * (1 - Def_all) + Game.Player_AtkDef), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);
                }
                if (Behit_crit <= Game.Crit)
                {
                    // Both the defense-reduced attack and Player_AtkDef are multiplied by 1.5
                    // before the same clamp.
                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 1.5 * (1 - Def_all) + Game.Player_AtkDef * 1.5), 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, this.transform.position, 0);
                }

                NpcView();
            }

            if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
            {
                Npc_Boss_Artillery.BeHit_InOut = true;

                // APC hits never crit and get no Player_AtkDef bonus, only the defense-reduced
                // Apc_Atk.
                Behit_atk = Mathf.Clamp((int)(Game.Apc_Atk * (1 - Def_all)), 1, 99999999);
                Hp = Hp - Behit_atk;
                UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, this.transform.position, 0);

                NpcView();
            }

            //锁定暴击
            if (other.CompareTag("Player_Zhupao_Hit"))
            {
                // The starting 100 can never match 0, but one of the two lines below always
                // replaces it.
                int a = 100;
                // Main-gun hits have a 1 in 20 chance of this extra hit, or 1 in 10 while lock
                // mode is on. It ignores defense, deals half of Player_Atk and comes on top of the
                // normal hit from the same collider.
                if (Player.Lock_Tag_UI_on == false) { a = Random.Range(0, 20); }
                if (Player.Lock_Tag_UI_on == true) { a = Random.Range(0, 10); }
                if (a == 0)
                {

                    Behit_atk = Mathf.Clamp((int)(Game.Player_Atk * 0.5f), 1, 99999999); Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, this.transform.position, 0); UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0);
                }
                NpcView();
            }


            //削甲
            if (other.CompareTag("Player_debuff_def"))
            {
                // Each debuff hit has a 1 in 5 chance to apply defense-down.
                Debuff_temp = Random.Range(0, 5);
                if (Debuff_temp == 0)
                {
                    UI_fire.Tip(UI_fire.Color_Red, "破甲", this.transform.position, 0);
                    Debuff_def_on = true;
                    Debuff_def_timer = 0;
                }
                NpcView();
            }


            //友方
            if (other.CompareTag("Npc_buff_spup"))
            {
                // This can push Hp above Hp_max until the next LateUpdate clamps it.
                Hp = Hp + (Game.Npc_buff_spup);
                UI_fire.Tip(UI_fire.Color_Green, "+" + (Game.Npc_buff_spup), this.transform.position, 0);
                NpcView();
            }

        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
    }

    void OnTriggerStay2D(Collider2D other)
    {
    }
    void OnMouseDown()
    {
        //锁定
        if (UI_fire.UI_open == false && Player.Lock_Tag_UI_on == true && Dead == false)
        {
            Game.TagLock_NpcName = gameObject.name;
        }
    }

}
