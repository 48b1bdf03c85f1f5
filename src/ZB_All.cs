/*
 * Refreshes which level-7 equipment objects are shown whenever the static ReTurn flag is raised;
 * Start raises it for an initial pass.
 */
using UnityEngine;


public class ZB_All : MonoBehaviour
{
    public GameObject Player_fupao7_1;
    public GameObject Player_fupao7_2;
    public GameObject Player_Cpu7;

    void Start()
    {
        ReTurn = true;
    }
    void LateUpdate()
    {
        if (ReTurn == true)
        {
            ReTurn = false;

            // Hides all three first, so a refresh for a user number other than 0, or for an
            // unequipped part, leaves them off.
            Player_fupao7_1.gameObject.SetActive(false);
            Player_fupao7_2.gameObject.SetActive(false);
            Player_Cpu7.gameObject.SetActive(false);
            if (Game.User_Num == 0)
            {
                if (Player_Fupao.Fupao_Num == 7)
                {
                    Player_fupao7_1.gameObject.SetActive(true);
                    Player_fupao7_2.gameObject.SetActive(true);
                }
                if (Player_Cpu.Cpu_Num == 7 && Player_Cpu.Use_OK == true) { Player_Cpu7.gameObject.SetActive(true); }
            }
        }
    }
    public static bool ReTurn = false;
}
