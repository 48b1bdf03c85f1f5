/*
 * Runs a door that opens when the player or an Apc walks into its trigger and closes 2 seconds
 * after nobody remains inside. Open turns door_obj's collider into a trigger so it can be passed
 * and hides this sprite. Close restores both. Need_Num picks the rule: 0 always opens, 1 opens
 * only if a saved task value is non-zero, and 2 stays shut with a tip for the player.
 */
using UnityEngine;
public class Scene_door : MonoBehaviour {
    public int Need_Num;
    public Collider2D door_obj;
    bool on;
    bool Stay;
    float on_timer;
    // Use this for initialization
    void Start () {
        Stay = false;

        door_obj.GetComponent<Collider2D>().isTrigger = false;
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }  
	 
	void LateUpdate () {
        if (UI_fire.UI_open == false)
        {
            // The countdown runs only while on is set and nobody is inside. OnTriggerStay2D resets
            // it every physics step, so one of two occupants leaving does not let it finish.
            if (on == true)
            {
                if (Stay == false)
                {
                    if ((on_timer += Time.deltaTime) >= 2f)
                    {
                        on_timer = 0;
                        on = false;
                        // This also runs after a refused entry, so a locked door raises
                        // Say_closedoor_on again two seconds later.
                        Close();
                    }
                }
            }
        }
    }

    void Open()
    {
        door_obj.GetComponent<Collider2D>().isTrigger = true;
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        UI_fire.Say_opendoor_on = true;

    }
    void Close()
    {
        door_obj.GetComponent<Collider2D>().isTrigger = false;
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        UI_fire.Say_closedoor_on = true;
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Player") || other.CompareTag("Apc"))
        {
            Stay = true;
            on_timer = 0;
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") || other.CompareTag("Apc"))
        {
            // on makes a second arrival ignored until the close timer resets it. For a Need_Num
            // outside 0–2 on is still set but nothing opens.
            if (on == false)
            {
                on = true;
                Stay = true;
                switch (Need_Num)
                {
                    case 0:
                        Open(); 
                        break;
                    case 1:
                        if (PlayerPrefs.GetInt("FeederTask_00011_Save", 0) != 0)
                        {
                            Open(); 
                        }
                        else
                        {
                            Close();
                            if (other.CompareTag("Player"))
                            {
                                UI_All.Tip("门锁住了");
                            }
                        }
                        break;
                    case 2:
                        Close();
                        if (other.CompareTag("Player"))
                        {
                            UI_All.Tip("门锁住了");
                        }
                        break;
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player") || other.CompareTag("Apc"))
        {
            Stay = false;
        }
    }
}
