/*
 * Sets one of four static buff values on Game to Value, chosen by User_Name, and spawns Effect_obj
 * if one is set. It does this once in Start and again when a matching collider enters the trigger,
 * after which All_obj is destroyed.
 */
using UnityEngine;

public class Buff_obj : MonoBehaviour
{
    public GameObject All_obj;
    public GameObject Effect_obj;
    public string User_Name;
    public int Value;

    void Start()
    {
        ValueUp();
    }

    /// <summary>
    /// Assigns rather than adds, so repeated calls leave the Game field at Value; an unmatched
    /// User_Name changes no field but still spawns the effect.
    /// </summary>
    void ValueUp()
    {
        switch (User_Name)
        {
            case "Apc_Spup":
                {
                    Game.Apc_buff_spup = Value;
                    break;
                }
            case "Apc_Hpup":
                {
                    Game.Apc_buff_hpup = Value;
                    break;
                }
            case "Npc_Spup":
                {
                    Game.Npc_buff_spup = Value;
                    break;
                }
            case "Npc_Hpup":
                {
                    Game.Npc_buff_hpup = Value;
                    break;
                }
        }

        if (Effect_obj != null)
        {
            Instantiate(Effect_obj, transform.position, transform.rotation);
        }
    }

    /// <summary>
    /// Apc buffs react to colliders tagged Player or Apc, Npc buffs only to Npc; any other
    /// User_Name ignores every collider.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        switch (User_Name)
        {
            case "Apc_Spup":
                {
                    if (other.CompareTag("Player") || other.CompareTag("Apc"))
                    {
                        ValueUp();
                        // Removes All_obj, which can be a different object than the one holding
                        // this script, right after the buff is applied.
                        Destroy(All_obj);
                    }
                    break;
                }
            case "Apc_Hpup":
                {
                    if (other.CompareTag("Player") || other.CompareTag("Apc"))
                    {
                        ValueUp();
                        Destroy(All_obj);
                    }
                    break;
                }
            case "Npc_Spup":
                {
                    if (other.CompareTag("Npc"))
                    {
                        ValueUp();
                        Destroy(All_obj);
                    }
                    break;
                }
            case "Npc_Hpup":
                {
                    if (other.CompareTag("Npc"))
                    {
                        ValueUp();
                        Destroy(All_obj);
                    }
                    break;
                }

        }

    }
}
