/*
 * Randomly starts an ambush during the train ride. While Game.UI_Town_Num is 83 and no ambush has
 * started, a timer starting at a random 0-14 counts up to 20, so checks come every 6 to 20
 * seconds. Each check has a one-in-four chance. For ride IDs 1 or 2 it opens dialogue 18 and
 * activates the tank object. StartFire_on is only reset in Start, so at most one ambush happens
 * per load. For other IDs the flag still becomes true with no ambush.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_InTrain_StartFire : MonoBehaviour
{
    private float StartFire_timer;
    private bool StartFire_on;
    private int temp;
    private int temp_TagID;
    public GameObject MarauderTank_obj;

    void Start()
    {
        // Hides the tank until an ambush starts.
        StartFire_timer = Random.Range(0, 15);
        StartFire_on = false;
        MarauderTank_obj.SetActive(false);
    }
    void LateUpdate()
    {
        if (!StartFire_on && Game.UI_Town_Num == 83)
        {
            if ((StartFire_timer += Time.deltaTime) >= 20)
            {
                StartFire_timer = Random.Range(0, 15);
                // A result of 0 out of 0-3 gives the 25% chance.
                temp = Random.Range(0, 4);
                if (temp == 0)
                {
                    StartFire_on = true;
                    switch (Map_InTrain.InTrain_ToTag_ID)
                    {
                        case 1:
                            temp_TagID = Random.Range(0, 4);
                            UI_NpcSay.NpcSay_on = true;
                            UI_NpcSay.NpcSay_Num = 18;
                            MarauderTank_obj.SetActive(true);
                            break;
                        case 2:
                            temp_TagID = Random.Range(0, 4);
                            UI_NpcSay.NpcSay_on = true;
                            UI_NpcSay.NpcSay_Num = 18;
                            MarauderTank_obj.SetActive(true);
                            break;
                    }
                }
            }
        }
    }
}
