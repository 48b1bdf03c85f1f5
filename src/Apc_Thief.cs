/*
 * Drives a wandering NPC that can pick the player's pocket. LateUpdate refreshes the cached planar
 * distance to Game.Player_V3 and the Near_on flag every 0.2 s. FixedUpdate reads those values to
 * pick a target point every 10 s and to walk or pause, while OnTriggerEnter2D handles obstacles
 * and the theft roll. After GetItems has run, Get_on makes the NPC run at ten times its normal
 * speed and destroy itself when it reaches its next target.
 */
using UnityEngine;

public class Apc_Thief : MonoBehaviour
{
    private float ReTurnCD;

    private float timer_run;

    /// <summary>
    /// Point the NPC walks to, refreshed whenever timer_run reaches 10, including the early picks
    /// that the trigger handler forces.
    /// </summary>
    private Vector3 run_on_tag;

    private float Npc_rot_z;

    public Animator Npc_an;

    private Vector3 Start_v3;


    private bool Waitting;

    private float Wait_cd;

    private bool Near_on;

    private int Near_Num = 1;

    private float toPlayer_V3;

    /// <summary>
    /// Set after a successful theft. It switches target choice to random points, raises speed to 1
    /// unit/s and makes arrival destroy the object.
    /// </summary>
    private bool Get_on;

    private void Start() //声明方法
    {
        Start_v3 = this.transform.position;


        Waitting = false;

        Near_on = false;

        Near_Num = 1;
    }


    private void LateUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            if ((ReTurnCD += Time.deltaTime) >= 0.2)
            {
                ReTurnCD = 0;//归零继续

                // Distance is planar and ignores z. For example, a player 0.3 right and 0.4 up is
                // 0.5 away, just outside the 0.4 range.
                toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));

                if (Near_Num != 0)
                {
                    if (toPlayer_V3 <= 0.4f)
                    {
                        Near_on = true;
                    }
                    if (toPlayer_V3 > 0.4f)
                    {
                        Near_on = false;
                    }
                }


            }
        }
    }

    private void FixedUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            // Open dialogue or the obstacle pause freezes the NPC in place.
            if (UI_NpcSay.NpcSay_on==true || Waitting == true)
            {
                Npc_an.Play("Wait");

            }
            if (UI_NpcSay.NpcSay_on == false && Waitting == false)
            {
                if ((timer_run += Time.deltaTime) >= 10)
                {
                    timer_run = 0;
                    // Targets a point near the player only within 10 units and before any theft.
                    // Integer Random.Range(-3, 3) yields -3 to 2, so the offset is -0.3 to 0.2 per
                    // axis.
                    if (toPlayer_V3 < 10 && Get_on == false && Game.User_Num == 1 && Game.Pet_UseSee_on == false)
                    {
                        run_on_tag = new Vector3(Game.Player_V3.x + Random.Range(-3, 3) / 10f, Game.Player_V3.y + Random.Range(-3, 3) / 10f, this.transform.position.z);
                    }
                    else
                    {
                        // The wander point is a whole-unit offset of -3 to 2 per axis. An offset
                        // of 0,0 counts as arrival on the next check.
                        run_on_tag = new Vector3(this.transform.position.x + Random.Range(-3, 3), this.transform.position.y + Random.Range(-3, 3), this.transform.position.z);
                       
                    }
                }

                // Arrival means being inside a 0.2 by 0.2 box around the target.
                if (this.transform.position.x <= run_on_tag.x + 0.1 && this.transform.position.y <= run_on_tag.y + 0.1 && this.transform.position.x >= run_on_tag.x - 0.1 && this.transform.position.y >= run_on_tag.y - 0.1)
                {
                    Npc_an.Play("Wait");
                    if (Get_on == true)
                    {
                        UI_fire.Tip(UI_fire.Color_White, "不见了", transform.position, 2);
                        Destroy(this.gameObject);
                    }
                }
                if (this.transform.position.x > run_on_tag.x + 0.1 || this.transform.position.y > run_on_tag.y + 0.1 || this.transform.position.x < run_on_tag.x - 0.1 || this.transform.position.y < run_on_tag.y - 0.1)
                {
                    // Converts the slope to degrees (57.29578 = 180/π) and shifts it by ±90 so the
                    // sprite's local up faces the target. For a target directly right, Atan(0) = 0
                    // and 0 - 90 = -90, which turns up to point right.
                    Npc_rot_z = 57.29578f * Mathf.Atan((this.transform.position.y - run_on_tag.y) / (this.transform.position.x - run_on_tag.x));

                    if (this.transform.position.x - run_on_tag.x < 0)
                    {
                        Npc_rot_z = Npc_rot_z - 90;
                    }
                    else
                    {
                        Npc_rot_z = Npc_rot_z + 90;
                    }
                    this.transform.localEulerAngles = new Vector3(0, 0, Npc_rot_z);
                    Npc_an.Play("Move");
                    if (Get_on == false)
                    {
                        this.transform.Translate(Vector3.up * Time.deltaTime * 0.1f);
                    }
                    else
                    {
                        this.transform.Translate(Vector3.up * Time.deltaTime * 1);
                    }
                    
                }

            }

            if (Waitting == true)
            {
                if ((Wait_cd += Time.deltaTime) >= 3)
                {
                    Wait_cd = 0;
                    Waitting = false;
                }
            }
        }
    }



    /// <summary>
    /// Opens dialogue 9064 if none is open. When the player is 2 or more units away, it first
    /// points the camera at this NPC through MainCamera's static fields.
    /// </summary>
    void NpcSay()
    {
        if (UI_NpcSay.NpcSay_on == false)
        {
            if (toPlayer_V3 >= 2)
            {
                MainCamera.Look_tag_on = true;
                MainCamera.Look_tag_timer = 0;
                MainCamera.Tag_v3 = this.transform.position;
            }


            if (UI_NpcSay.NpcSay_on == false)
            {
                UI_NpcSay.NpcSay_on = true;
                UI_NpcSay.NpcSay_Num = 9064;
            }
        }
    }


    /// <summary>
    /// Reads the saved "Gold" value. Below 10000 the player is given 2000. From 10000 up, one
    /// hundredth is taken and capped at 10000, so 250000 loses 2500 and anything from 1000000 loses
    /// 10000.
    /// </summary>
    void GetItems()
    {
        bool haveit = false;


        int Gold_temp = PlayerPrefs.GetInt("Gold", 0);

        if (Gold_temp < 10000 && haveit == false)
        {
            haveit = true;
            Game.GetCold(2000);
            UI_fire.Tip(UI_fire.Color_White, "塞了 2000 金币给你，并拍你肩膀表示同情", transform.position, 2);
            UI_fire.Say_right_on = true;
        }
        if (Gold_temp >= 10000 && haveit == false)
        {
            haveit = true;
           int Gold_temp_temp =  Mathf.Clamp((int)(PlayerPrefs.GetInt("Gold", 0) / 100), 0,10000);
            Game.GetCold(-Gold_temp_temp);
            UI_fire.Tip(UI_fire.Color_White, "感觉掉了什么，丢失 "+Gold_temp_temp+"金币", transform.position, 2);
            UI_fire.Say_error_on = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Scene"))
        {
            // Pushing timer_run past 10 makes the walk code pick a fresh target on its first step
            // after the 3 s pause.
            timer_run = 20;
            Npc_an.Play("Wait");
            Waitting = true;
        }

        if (other.CompareTag("Player"))
        {
            if (Game.User_Num == 1 && Game.Pet_UseSee_on == false)
            {
                if (Get_on == false)
                {
                    // Integer Random.Range(0, 3) returns 0, 1 or 2, so a theft happens on one
                    // touch in three, and only while Get_on is false.
                    int Pro_temp = Random.Range(0, 3);
                    if (Pro_temp == 0)///33%
                    {
                        GetItems();
                        Get_on = true;
                        // Forces an immediate target pick. Because Get_on is now set, the pick is
                        // a random nearby point, and the NPC runs there and vanishes.
                        timer_run = 10;
                    }
                }
            }


        }
    }

    private void OnMouseDown()
    {
        if (UI_fire.UI_open == false)
        {
            // Only case 1 is handled. Near_Num is set to 1 in Start and is not changed in this
            // class.
            switch (Near_Num)
            {

                case 1:

                    if (Game.Pet_UseSee_on == false)
                    {

                        // Near_on comes from the last 0.2 s refresh, so the click can use a
                        // distance up to 0.2 s old.
                        if (Game.IsFire == false && Near_on == true && UI_NpcSay.NpcSay_on == false)
                        {
                            NpcSay();
                        }
                        if (Game.IsFire == false && Near_on == false)
                        {
                            UI_fire.Tip(UI_fire.Color_White, "距离太远", Game.Player_V3, 1);
                        }
                        if (Game.IsFire == true)
                        {
                            UI_fire.Tip(UI_fire.Color_White, "战斗中，不要分心", Game.Player_V3, 1);
                        }
                    }
                    if (Game.Pet_UseSee_on == true)
                    {
                        UI_fire.Tip(UI_fire.Color_White, "？", transform.position, 1);
                        UI_fire.Tip(UI_fire.Color_White, "汪！", Game_Pet.Pet_v3, 1);
                        UI_fire.Say_Dog1_on = true;
                    }

                    if (toPlayer_V3 >= 2)
                    {
                        MainCamera.LookAtTag(this.transform.position);
                    }
                    break;
                default: break;

            }
        }
    }


}
