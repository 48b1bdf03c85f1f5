/*
 * Manages a grid of harvestable plants whose levels live in one shared static string, one
 * character per slot, saved in PlayerPrefs. The instance with Num 0 acts as manager: it loads the
 * string, the pending count and the three level sprites. Then, while that count is above zero, it
 * walks the string and turns empty "0" slots into level 1-3 plants. Every other instance reads its
 * own character once a second to show or hide itself and its collider. A player standing in it can
 * harvest after TimerMax seconds, which awards an item and writes "0" back. The other instances
 * draw their sprites from the statics the manager's Start fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_FogGame_Plant : MonoBehaviour
{
    /// <summary>
    /// Default layout: a "1" at index 0 followed by zeros. Index 0 belongs to the manager and is
    /// never scanned or overwritten.
    /// </summary>
    public static string Save_FogGame_PlantNum = "100000000000000000000000000000000000000000000000000000000000000000000000000000000";
    public int Num;
    private int Save_FogGame_PlantTemp;
    private int Check_Temp;
    /// <summary>
    /// Only elements 1 to 3 are read, so the manager's array needs at least four entries.
    /// </summary>
    public Sprite[] Plant_obj;
    public static Sprite Plant_obj_1;
    public static Sprite Plant_obj_2;
    public static Sprite Plant_obj_3;
    private string Lv_temp;
    private int temp;

    private float ReTurnCD;
    


    private bool Get_on;
    private float Get_timer;
    private float TimerMax = 10;
    private string Lv;//本植物等级

    void Start()
    {
        if (Num == 0)
        {
            Save_FogGame_PlantNum = PlayerPrefs.GetString("Save_FogGame_PlantNum", Save_FogGame_PlantNum);
            Save_FogGame_PlantTemp = PlayerPrefs.GetInt("Save_FogGame_PlantTemp", 0);
            Plant_obj_1 = Plant_obj[1];
            Plant_obj_2 = Plant_obj[2];
            Plant_obj_3 = Plant_obj[3];
        }
    }

    void LateUpdate()
    {
        if (Num == 0)
        {
            // Save_FogGame_PlantTemp counts plants still to be placed, and it is spent only when a
            // plant actually grows.
            if (Save_FogGame_PlantTemp > 0)
            {
                // Check_Temp advances one slot per frame and wraps back to 1, never 0, so at most
                // one slot is checked each frame.
                Check_Temp += 1;
                if (Check_Temp >= Save_FogGame_PlantNum.Length)
                {
                    Check_Temp = 1;
                }
                // Occupied slots are skipped without spending the pending count.
                if (Save_FogGame_PlantNum.Substring(Check_Temp, 1) == "0")
                {
                    // Remove followed by Insert replaces one character in place, keeping the
                    // string length and every other slot's index.
                    Save_FogGame_PlantNum = Save_FogGame_PlantNum.Remove(Check_Temp, 1);//移除本地图的一个数字
                    // temp is 0 to 9: 1 gives level 3 (10%), 2 gives level 2 (10%), and the rest
                    // level 1 (80%).
                    temp = Random.Range(0, 10);
                    if (temp == 1)
                    {
                        Lv_temp = "3";
                    }
                    else if (temp == 2)
                    {
                        Lv_temp = "2";
                    }
                    else
                    {
                        Lv_temp = "1";
                    }
                    Save_FogGame_PlantNum = Save_FogGame_PlantNum.Insert(Check_Temp, Lv_temp);//替代插入新的数字
                    PlayerPrefs.SetString("Save_FogGame_PlantNum", Save_FogGame_PlantNum);

                    Save_FogGame_PlantTemp -= 1;
                    PlayerPrefs.SetInt("Save_FogGame_PlantTemp", Save_FogGame_PlantTemp);
                }
            }
            if ((ReTurnCD += Time.deltaTime) >= 1)
            {
                ReTurnCD = 0;
                // The pending count is reloaded once a second, picking up any value written to the
                // save since the last read.
                Save_FogGame_PlantTemp = PlayerPrefs.GetInt("Save_FogGame_PlantTemp", 0);
                // Searching backwards from index 81, a result of 0 or -1 means no empty slot after
                // index 0. In that case the pending count and the saved "Save_FogGame_Plant_timer"
                // are reset to zero.
                if (Save_FogGame_PlantNum.LastIndexOf("0", 81) <= 0)
                {
                    Save_FogGame_PlantTemp = 0;
                    PlayerPrefs.SetInt("Save_FogGame_PlantTemp", 0);
                    PlayerPrefs.SetFloat("Save_FogGame_Plant_timer", 0);
                }
            }
            // The manager stops here and never runs the per-plant logic below.
            return;
        }
        if ((ReTurnCD += Time.deltaTime) >= 1)
        {
            ReTurnCD = 0;
            // The character at index Num is this plant's level, and it also names the item awarded
            // on harvest.
            Lv = Save_FogGame_PlantNum.Substring(Num, 1);
            if (Lv != "0")
            {
                GetComponent<SpriteRenderer>().enabled = true;
                GetComponent<CircleCollider2D>().enabled = true;
                switch (Lv)
                {
                    case "1":
                        GetComponent<SpriteRenderer>().sprite = Plant_obj_1;
                        break;
                    case "2":
                        GetComponent<SpriteRenderer>().sprite = Plant_obj_2;
                        break;
                    case "3":
                        GetComponent<SpriteRenderer>().sprite = Plant_obj_3;
                        break;
                }



                // Progress only advances on this one-second tick, so TimerMax 10 means about ten
                // seconds of standing.
                if (Get_on && !Game.IsFire)
                {
                    Get_timer += 1;
                }
            }
            else
            {
                // An empty slot hides itself and disables its collider, so it cannot be entered
                // until the manager grows a plant there.
                GetComponent<SpriteRenderer>().enabled = false;
                GetComponent<CircleCollider2D>().enabled = false;
                Get_timer = 0;
                Get_on = false;
            }
        }
        if (Get_on && !Game.IsFire)
        {
            UI_fire.Tip_War_on = true;
            UI_fire.Tip_War_text = "进行中 " + Mathf.Floor((TimerMax - Get_timer) / 60f).ToString("00") + ":" + ((TimerMax - Get_timer) % 60f).ToString("00");
            if (Get_timer >= TimerMax)
            {
                Get_timer = 0;
                Get_on = false;
                // Setting ReTurnCD to 1 forces the next frame to re-read the slot, now "0", which
                // hides the sprite and collider at once.
                ReTurnCD = 1;
                // Lv holds the last character read for this slot, giving "Items_Plant_1" to
                // "Items_Plant_3".
                Game_Items.Get_Items("Items_Plant_" + Lv, 1);

                // Odds of 0 out of 0-5 give a one-in-six chance of a bait as well.
                int odds = Random.Range(0, 6);
                if (odds <= 0)
                {
                    Game_Items.Get_Items("Items_Bait", 1);
                }

                Save_FogGame_PlantNum = Save_FogGame_PlantNum.Remove(Num, 1);//移除本地图的一个数字
                Save_FogGame_PlantNum = Save_FogGame_PlantNum.Insert(Num, "0");//替代插入新的数字

                PlayerPrefs.SetString("Save_FogGame_PlantNum", Save_FogGame_PlantNum);
            }
        }
        if (Get_on && Game.IsFire)
        {
            Get_on = false;
            Get_timer = 0;
            UI_fire.Tip_War_on = true;
            UI_fire.Tip_War_text = "操作中断";
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (Num != 0)
        {
            if (Game.User_Num == 1 && other.CompareTag("Player") && !Game.IsFire)
            {
                Get_on = true;
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            if (Get_on)
            {
                Get_timer = 0;
                Get_on = false;
                UI_fire.Tip_War_on = true;
                UI_fire.Tip_War_text = "操作中断";
            }
        }
    }

    /// <summary>
    /// OnTriggerStay2D keeps setting Get_on while the player stays, so an attempt cancelled by a
    /// fight restarts once the fight ends, without leaving the trigger.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (Num != 0)
        {
            if (Game.User_Num == 1 && other.CompareTag("Player") && !Game.IsFire)
            {
                Get_on = true;
            }
        }
    }


}
