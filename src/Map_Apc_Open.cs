/*
 * Hides a character object and reveals it once a saved prerequisite value equals Tag_TaskNum.
 * Start hides Apc_obj. LateUpdate re-reads the saved value from PlayerPrefs about once a second,
 * or at once when another script raises the static ReTurn flag, and then applies a rule chosen by
 * Num. Case 1 also needs main task 33 or later and Game_Team.Apc_Nina_on at 0. Case 2 also needs
 * "FeederTask_00010_Save" at 2 and opens NPC dialogue. Any other Num simply shows the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_Apc_Open : MonoBehaviour
{
    public GameObject Apc_obj;
    public string FeederTask_Save;//检查此前置任务是否完成的数据
    private int FeederTask_Num;//检查数据临时持有者
    public int Tag_TaskNum;//完成前置任务的数据
    /// <summary>
    /// Starting at 1 makes the first LateUpdate read the save immediately instead of waiting a
    /// second.
    /// </summary>
    private float timer = 1;
    public int Num;
    public static bool ReTurn = false;
    private float toPlayer_V3;
    void Start()
    {
        if (Apc_obj != null)
        {
            Apc_obj.gameObject.SetActive(false);
        }
    }
    void LateUpdate()
    {
        if (Apc_obj != null)
        {
            // Planar distance to the player on x and y only, with z ignored; offsets of 3 and 4
            // give 5.
            toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));

            if ((timer += Time.deltaTime) >= 1 || ReTurn)
            {
                ReTurn = false;
                timer = 0;
                FeederTask_Num = PlayerPrefs.GetInt(FeederTask_Save, 0);
            }

            // FeederTask_Num keeps its last read value between reloads, so this check runs every
            // frame.
            if (FeederTask_Num == Tag_TaskNum)
            {
                switch (Num)
                {
                    case 1://妮娜
                        if (
                            PlayerPrefs.GetInt("Task_Main_ID", 0) >= 33
                            && Game_Team.Apc_Nina_on == 0
                            )
                        {
                            Apc_obj.gameObject.SetActive(true);
                        }
                        break;
                    case 2://被冰冻的幸存者
                        if (PlayerPrefs.GetInt("FeederTask_00010_Save",0)==2)
                        {
                            // The camera is only sent to look at the object when the player is 2
                            // or more units away.
                            if (toPlayer_V3 >= 2)
                            {
                                MainCamera.Look_tag_on = true;
                                MainCamera.Look_tag_timer = 0;
                                MainCamera.Tag_v3 = Apc_obj.transform.position;
                            }
                            // While the saved value stays 2, these lines run every frame, so the
                            // dialogue flags and number are set again each frame.
                            Apc_obj.gameObject.SetActive(true);
                            UI_NpcSay.NpcSay_on = true;
                            UI_NpcSay.NpcSay_Num = 100015;
                        }

                        break;
                    default:
                        Apc_obj.gameObject.SetActive(true);
                        break;
                }
            }
        }
    }
}
