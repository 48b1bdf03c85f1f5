/*
 * Shows the warning light for one lane of the tunnel hazard. When the cycle is on and this lane's
 * Num is not the safe gap red_temp, it plays the turn-on clip once. After red_MaxTimer minus 0.5
 * seconds it plays the turn-off clip and ends the cycle by clearing Map_MonsterTunnel.red_on.
 * Otherwise it resets and plays the off clip every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_MonsterTunnel_RedTip : MonoBehaviour
{
    public int Num;
    public Animator an_RedTip;
    private float red_timer;
    private bool on;
    void Start()
    {
        on = false;
    }
    void Update()
    {

    }

    void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            if (Num != Map_MonsterTunnel.red_temp && Map_MonsterTunnel.red_on)
            {
                if (!on)
                {
                    on = true;
                    an_RedTip.Play("MonsterTunnel_redtip_off_to_on");
                }
                // With red_MaxTimer at 6 this triggers at 5.5 seconds, half a second before
                // Map_MonsterTunnel's own end, and whichever light reaches it first ends the phase
                // for all.
                if ((red_timer += Time.deltaTime) >= Map_MonsterTunnel.red_MaxTimer - .5f)
                {
                    if (on)
                    {
                        red_timer = 0;
                        on = false;
                        Map_MonsterTunnel.red_on = false;
                        an_RedTip.Play("MonsterTunnel_redtip_on_to_off");
                    }
                }
            }
            if (Num == Map_MonsterTunnel.red_temp || !Map_MonsterTunnel.red_on)
            {
                red_timer = 0;
                on = false;
                an_RedTip.Play("MonsterTunnel_redtip_off");
            }
        }
    }
}
