/*
 * Every CallTimer seconds it calls a pet to this object's position. This only runs while a target
 * name is set and neither a UI nor NPC dialogue is open. Each call shows a tip, and for "Apc_Dog"
 * it hands this position to that class.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_Apc_CallPet : MonoBehaviour
{
    private float timer;
    public float CallTimer;
    public string TagScripts_name;
    
    void Start()
    {
        // A CallTimer left at zero in the Inspector falls back to 10 seconds.
        if (CallTimer == 0)
        {
            CallTimer = 10;
        }
    }
    void FixedUpdate()
    {
        if (TagScripts_name != string.Empty && !UI_fire.UI_open && !UI_NpcSay.NpcSay_on)
        {
            // The timer only advances while the conditions above hold, so open UI or dialogue
            // pauses the countdown rather than resetting it.
            if ((timer += Time.deltaTime) >= CallTimer)
            {
                UI_fire.Say_CallPet_on = true;
                UI_fire.Tip(UI_fire.Color_White, "过来", transform.position, 1);
                timer = 0;
                switch (TagScripts_name)
                {
                    case "Apc_Dog":
                        Apc_Dog.ApcCallCome_v3 = transform.position;
                        break;

                }
                
            }
        }
    }
}
