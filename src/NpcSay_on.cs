/*
 * Trigger that starts an NPC dialogue when the player enters it. It passes its NpcSay_Num to
 * UI_NpcSay, raises UI_NpcSay.NpcSay_on and destroys itself, either on first contact or only once
 * a main task, feeder task or OutDian value matches.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NpcSay_on : MonoBehaviour
{
    public int NpcSay_Num, Task_ID, FeederTask_ID; public string FeederTask_Save;
    public int OutDian;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // With all three conditions left at 0 the dialogue fires on first contact. Destroy
            // takes effect after this call ends, so the later checks still run and may set the
            // same values again.
            if (Task_ID == 0 && FeederTask_ID == 0 && OutDian == 0)
            {
                UI_NpcSay.NpcSay_on = true; UI_NpcSay.NpcSay_Num = NpcSay_Num; Destroy(this.gameObject);
            }

            if (Task_ID != 0 && PlayerPrefs.GetInt("Task_Main_ID", 0) == Task_ID)
            {
                UI_NpcSay.NpcSay_on = true; UI_NpcSay.NpcSay_Num = NpcSay_Num; Destroy(this.gameObject);
            }

            if (FeederTask_ID != 0 && PlayerPrefs.GetInt(FeederTask_Save, 0) == FeederTask_ID)
            {
                UI_NpcSay.NpcSay_on = true; UI_NpcSay.NpcSay_Num = NpcSay_Num; Destroy(this.gameObject);
            }

            if (OutDian != 0 && Game.OutDian_Num == OutDian)
            {
                UI_NpcSay.NpcSay_on = true; UI_NpcSay.NpcSay_Num = NpcSay_Num; Destroy(this.gameObject);
            }

            // Set on every player contact, whether or not a dialogue fired.
            FeederTask_all.ReTurn = true;
        }
    }
}
