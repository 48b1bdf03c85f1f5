/*
 * A fishing spot the player works by standing in its trigger. Once a second Update re-checks
 * whether bait and a rod are held. While fishing is active and no fight is on, it counts Get_timer
 * up by one per second and shows a countdown. At TimerMax it awards a fish of random level, may
 * break the rod, uses one bait and destroys the spot. Leaving the trigger, running out of an item
 * or a fight starting cancels the attempt.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_FogGame_Fishing : MonoBehaviour
{
    private float ReTurnCD;
    private int On_temp;
    private bool Can_on;
    private bool Get_on;
    private float Get_timer;
    /// <summary>
    /// Seconds needed per catch, counted in whole seconds by the once-a-second tick.
    /// </summary>
    private float TimerMax = 30;
    private int Lv;
    private bool Check_on;

    void Start()
    {
        On_temp = Random.Range(0, 5);
        On_temp = 0;
        if (On_temp != 0)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if ((ReTurnCD += Time.deltaTime) >= 1)
        {
            ReTurnCD = 0;

            // Clearing Check_on each second lets OnTriggerEnter2D respond again, so repeated
            // entries start fishing or repeat the missing-item tip at most about once a second.
            Check_on = false;
            if (PlayerPrefs.GetInt("Items_Bait") > 0 && PlayerPrefs.GetInt("Items_FishingRod") > 0)
            {
                Can_on = true;
            }
            else
            {
                Can_on = false;
            }

            if (Get_on && Can_on && !Game.IsFire)
            {
                Get_timer += 1;
            }
        }
        if (Get_on && Can_on && !Game.IsFire)
        {
            UI_fire.Tip_War_on = true;
            // Minutes and seconds remaining; Get_timer 12 with TimerMax 30 gives "00:18".
            UI_fire.Tip_War_text = "进行中 " + Mathf.Floor((TimerMax - Get_timer) / 60f).ToString("00") + ":" + ((TimerMax - Get_timer) % 60f).ToString("00");
            if (Get_timer >= TimerMax)
            {
                Get_timer = 0;
                Get_on = false;

                // Random.Range(0, 100) returns 0 to 99: 95-99 (5%) gives level 3, 80-94 (15%)
                // level 2, and 0-79 (80%) level 1.
                int temp = Random.Range(0, 100);
                if (temp >= 95)
                {
                    Lv = 3;
                }
                if (temp < 95 && temp >= 80)
                {
                    Lv = 2;
                }
                if (temp < 80)
                {
                    Lv = 1;
                }
                Game_Items.Get_Items("Items_Fish_" + Lv, 1);

                // Odds of 0 out of 0-19 give a one-in-twenty chance of losing the rod.
                int odds = Random.Range(0, 20);
                if (odds == 0)
                {
                    Game_Items.Get_Items("Items_FishingRod", -1);
                }
                Game_Items.Get_Items("Items_Bait", -1);
                Destroy(gameObject);
            }


        }
        // Can_on only changes on the one-second tick, so an item running out cancels the attempt
        // on the next tick after it is noticed.
        if (Get_on && !Can_on && !Game.IsFire)
        {
            Get_timer = 0;
            Get_on = false;
            UI_fire.Tip_War_on = true;
            UI_fire.Tip_War_text = "操作中断";
        }
        if (Get_on && Can_on && Game.IsFire)
        {
            Get_timer = 0;
            Get_on = false;
            UI_fire.Tip_War_on = true;
            UI_fire.Tip_War_text = "操作中断";
        }



    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only acts when Game.User_Num is 1 and no fight is on.
        if (Game.User_Num == 1 && other.CompareTag("Player") && !Game.IsFire)
        {
            if (!Check_on)
            {
                Check_on = true;
                // Can_on is false until the first one-second tick, so entering during the first
                // second always gives the missing-item tip.
                if (Can_on)
                {
                    Get_on = true;
                }
                else
                {
                    UI_fire.Tip_War_on = true;
                    // Both checks run, so with neither item both tips show and the rod message is
                    // the one left in Tip_War_text.
                    if (PlayerPrefs.GetInt("Items_Bait") <= 0)
                    {
                        UI_fire.Tip_War_text = "缺少鱼饵";
                        UI_fire.Tip(UI_fire.Color_White, "缺少鱼饵", Game.Player_V3, 2);
                    }
                    if (PlayerPrefs.GetInt("Items_FishingRod") <= 0)
                    {
                        UI_fire.Tip_War_text = "缺少鱼竿";
                        UI_fire.Tip(UI_fire.Color_White, "缺少鱼竿", Game.Player_V3, 2);
                    }
                }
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
}
