/*
 * Drives a hazard cycle in a tunnel, shared through statics with the lane warning lights. The
 * cycle waits 3 seconds off, or 8 the first time because red_timer1 starts at -5. It then stays on
 * for red_MaxTimer seconds, with lane 1, 2 or 3 drawn at random into red_temp as the safe gap.
 * While on, and only from 1 second after the start to 1 second before the end, it fires bullets
 * from the other two lanes. Game.OutDian_Num selects the setup: 39 uses the up-to-down points
 * every 0.1 seconds, 41 the down-to-up points every 0.3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_MonsterTunnel : MonoBehaviour
{
    public static bool red_on;
    public static int red_temp;
    /// <summary>
    /// Update forces this to 6 every frame, so the initial 4 only holds until the first Update.
    /// </summary>
    public static float red_MaxTimer = 4;
    private float Hit_cd;
    private float red_timer1;
    private float red_timer2;
    public GameObject Bullet_obj;
    public GameObject Hitdian_UpToDown_1;
    public GameObject Hitdian_UpToDown_2;
    public GameObject Hitdian_UpToDown_3;
    public GameObject Hitdian_DownToUp_1;
    public GameObject Hitdian_DownToUp_2;
    public GameObject Hitdian_DownToUp_3;
    void Start()
    {
        red_on = false;
        red_timer1 = -5;
        red_timer2 = 0;
        // Random.Range(1, 4) with ints gives 1, 2 or 3, one per lane.
        red_temp = Random.Range(1, 4);
    }
    void Update()
    {
        red_MaxTimer = 6;
    }

    void LateUpdate()
    {
        if (!red_on)
        {
            if ((red_timer1 += Time.deltaTime) >= 3)
            {
                red_timer1 = 0;
                red_timer2 = 0;
                red_on = true;
                red_temp = Random.Range(1, 4);
            }
        }
        if (red_on)
        {
            // Map_MonsterTunnel_RedTip can also end the phase early by clearing red_on.
            if ((red_timer2 += Time.deltaTime) >= red_MaxTimer)
            {
                red_timer1 = 0;
                red_timer2 = 0;
                red_on = false;
            }
            if (Game.OutDian_Num == 39)
            {
                // With red_MaxTimer 6, shots only come between 1 and 5 seconds into the phase,
                // leaving a clear second at each end.
                if (red_timer2 >= 1 && red_timer2 <= red_MaxTimer - 1)
                {
                    // Hit_cd only accumulates inside the firing window and is not reset between
                    // phases.
                    if ((Hit_cd += Time.deltaTime) >= .1f)
                    {
                        // The lane equal to red_temp is skipped, leaving it as the safe gap.
                        if (red_temp != 1)
                        {
                            Instantiate(Bullet_obj, Hitdian_UpToDown_1.transform.position, Hitdian_UpToDown_1.transform.rotation);
                        }
                        if (red_temp != 2)
                        {
                            Instantiate(Bullet_obj, Hitdian_UpToDown_2.transform.position, Hitdian_UpToDown_2.transform.rotation);
                        }
                        if (red_temp != 3)
                        {
                            Instantiate(Bullet_obj, Hitdian_UpToDown_3.transform.position, Hitdian_UpToDown_3.transform.rotation);
                        }
                        Hit_cd = 0;
                    }
                }
            }
            if (Game.OutDian_Num == 41)
            {
                if (red_timer2 >= 1 && red_timer2 <= red_MaxTimer - 1)
                {
                    if ((Hit_cd += Time.deltaTime) >= .3f)
                    {
                        if (red_temp != 1)
                        {
                            Instantiate(Bullet_obj, Hitdian_DownToUp_1.transform.position, Hitdian_DownToUp_1.transform.rotation);
                        }
                        if (red_temp != 2)
                        {
                            Instantiate(Bullet_obj, Hitdian_DownToUp_2.transform.position, Hitdian_DownToUp_2.transform.rotation);
                        }
                        if (red_temp != 3)
                        {
                            Instantiate(Bullet_obj, Hitdian_DownToUp_3.transform.position, Hitdian_DownToUp_3.transform.rotation);
                        }
                        Hit_cd = 0;
                    }
                }
            }
        }
    }
}
