/*
 * Activates the Nina_fight object at most once, while no UI is open. It needs the static Cow_life
 * at zero or below, Game_Team.Apc_Nina_on at 0 and the saved main task not 32. Start resets
 * Cow_life to 3 and hides the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_Nina_cow : MonoBehaviour
{
    public GameObject Nina_fight;
    public static int Cow_life;
    private bool on;
    void Start()
    {
        Cow_life = 3;
        Nina_fight.SetActive(false);
    }
    void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            if (Cow_life <= 0 && Game_Team.Apc_Nina_on == 0 && !on && PlayerPrefs.GetInt("Task_Main_ID",0) != 32)
            {
                on = true;
                Nina_fight.SetActive(true);
            }
        }
    }
}
