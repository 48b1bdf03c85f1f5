/*
 * Runs a level-7 CPU unit that follows the player, with health kept in the static Hp field that
 * ZB_Player_Cpu7_obj lowers on hits; Update handles breaking and a 30-second rebuild, and
 * LateUpdate slowly regenerates.
 */
using UnityEngine;
using UnityEngine.UI;
public class ZB_Player_Cpu7 : MonoBehaviour
{
    int HpMax;
    public static int Hp;
    public GameObject AT_all;
    bool ReTurn_on;
    float ReTurn_timer;
    float HpUptimer;
    void Start()
    {
        // Starts far above any maximum so the first clamp in Update fills it to HpMax.
        Hp = 999999;
        AT_all.gameObject.SetActive(true);
        ReTurn_on = false;
        ReTurn_timer = 0f;
    }
    void Update()
    {
        if (Game.User_Num == 0 && Player_Cpu.Cpu_Num == 7 && Player_Cpu.Use_OK == true)
        {
            // Maximum grows 50 per level, e.g. level 3 gives 250.
            HpMax = Player_Cpu.Use_Lv * 50 + 100;
            transform.position = Game.Player_V3;
            Hp = Mathf.Clamp(Hp, 0, HpMax);
            if (Hp <= 0)
            {
                AT_all.gameObject.SetActive(false);
                ReTurn_on = true;
            }
            else if (ReTurn_on == false && AT_all.gameObject.activeSelf == false)
            {
                AT_all.gameObject.SetActive(true);
            }
            // Regeneration is paused during these 30 s, so Hp stays at 0 until it is reset to
            // full.
            if (ReTurn_on == true)
            {
                if ((ReTurn_timer += Time.deltaTime) >= 30f)
                {
                    ReTurn_on = false;
                    ReTurn_timer = 0f;
                    Hp = HpMax;
                    AT_all.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            AT_all.gameObject.SetActive(false);
        }
    }
    void LateUpdate()
    {
        if (Game.User_Num == 0 && Player_Cpu.Cpu_Num == 7 && Player_Cpu.Use_OK == true && ReTurn_on == false)
        {
            if ((HpUptimer += Time.deltaTime) >= 1.5f)
            {
                HpUptimer = 0f;
                Hp++;
            }
        }
    }
}
