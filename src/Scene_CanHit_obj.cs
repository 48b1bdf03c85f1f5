/*
 * Gives a scene object hit points that drop when trigger colliders with projectile tags enter it.
 * The object spawns Effect_obj and destroys itself once Hp reaches zero. Which tag families can
 * hurt it depends on Name: "Npc" takes player and Apc hits, "Apc" takes only Npc hits, and any
 * other name takes all three. Each entering collider counts as one hit.
 */
using UnityEngine;
public class Scene_CanHit_obj : MonoBehaviour {
    public string  Name;
    public int Hp;
    int Hp_max;
    public GameObject Effect_obj;
    int Behit_atk;
    // Use this for initialization
    void Start()
    {
        // An Hp of 0 in the inspector means "not set" and becomes 1000. Hp_max is captured
        // afterwards, so it is always the starting value.
        if (Hp == 0)
        {
            Hp = 1000;
        }
        Hp_max = Hp;
    } 

    void NpcView()
    {
        // The health tip is always labelled "-" rather than with Name.
        UI_fire.ViewNpcStateTip("-", Hp, Hp_max);
    }
    // Update is called once per frame
    void LateUpdate()
    {
        // Death is checked here rather than in the trigger, so an object brought to zero while a
        // UI is open survives until the UI closes.
        if (UI_fire.UI_open == false)
        {
            if (Hp <= 0)
            {
                Instantiate(Effect_obj, transform.position, Quaternion.identity);
                Destroy(this.gameObject);
            }
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        switch (Name)
        {
            case "Npc":
                if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
                {
                    // The clamp guarantees at least 1 damage per hit. Example: Player_Atk 30 and
                    // Player_AtkDef -40 give -10, which becomes 1. Hp may go below zero.
                    Behit_atk = Mathf.Clamp(Game.Player_Atk + Game.Player_AtkDef, 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                    NpcView();
                }

                if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
                {
                    Behit_atk = Mathf.Clamp(Game.Apc_Atk,1,99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                    NpcView();
                }
                break;
            case "Apc":
                // Npc hits only show a damage number; the health tip is not refreshed for them,
                // here or in the default case.
                if (other.CompareTag("Npc_Zhupao_Hit") || other.CompareTag("Npc_Fupao_Hit") || other.CompareTag("Npc_Se_Hit"))
                {
                    Behit_atk = Mathf.Clamp(Game.Npc_Atk, 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                break;
            default:
                if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit"))
                {
                    Behit_atk = Mathf.Clamp(Game.Player_Atk + Game.Player_AtkDef, 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                    NpcView();
                }

                if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))
                {
                    Behit_atk = Mathf.Clamp(Game.Apc_Atk, 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                    NpcView();
                }
                if (other.CompareTag("Npc_Zhupao_Hit") || other.CompareTag("Npc_Fupao_Hit") || other.CompareTag("Npc_Se_Hit"))
                {
                    Behit_atk = Mathf.Clamp(Game.Npc_Atk, 1, 99999999);
                    Hp = Hp - Behit_atk;
                    UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
                }
                break;
        }
    }
}
