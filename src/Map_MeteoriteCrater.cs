/*
 * Keeps a crater animation in step with night. Once a second, while no UI is open, it plays the on
 * clip when night begins and the off clip when it ends; the on flag stops either clip from
 * replaying.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_MeteoriteCrater : MonoBehaviour
{
    public Animator MeteoriteCrater_red;
    private bool on;
    /// <summary>
    /// Starting at 1 makes the first check happen on the first frame.
    /// </summary>
    private float timer = 1;
    void Start()
    {
        on = false;
    }
    void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            if ((timer += Time.deltaTime) >= 1)
            {
                timer = 0;
                if (Game.InNight_on && !on)
                {
                    MeteoriteCrater_red.Play("MeteoriteCrater_on");
                    on = true;
                }
                if (!Game.InNight_on && on)
                {
                    MeteoriteCrater_red.Play("MeteoriteCrater_off");
                    on = false;
                }
            }
        }
    }
}
