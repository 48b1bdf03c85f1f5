/*
 * Moves a towed cart behind a hitch point on the player. Start reads the saved quest value to
 * begin hitched or parked far off-map; Update tracks the hitch distance and keeps the collider a
 * trigger for two seconds after each reset; LateUpdate snaps the cart to the hitch when the static
 * ReTurn flag is raised, then steers it there at a distance-based speed. The static tombstone flag
 * makes Update save the cart's place and unhitch it.
 */
using UnityEngine;

public class Player_Tow : MonoBehaviour
{
    public int Num;
    float Waittimer;
    bool Tow_On;
    public GameObject Player_TowDian;
    Vector3 Player_TowDian_V3;
    float toPlayer_Tow_V3;
    float RotV3_z_temp;
    float Tank_rot_z;
    float Speed;
    float Near_temp;
    public GameObject All_obj;
    /// <summary>
    /// Static, so one flag is shared by every instance; Start raises it so the first eligible
    /// LateUpdate places the cart at the hitch.
    /// </summary>
    public static bool ReTurn = false;
    public Collider2D Box;//触发
    bool Box_on;
    float Box_waittimer;
    public GameObject Tuowei_obj;
    public static bool Tombstone_FeederTask_00006_on = false;
    void Start()
    {
        Tow_On = false;
        ReTurn = true;
        Near_temp = 0.3f;
        if (Tuowei_obj != null) { Tuowei_obj.gameObject.SetActive(false); }
        All_obj.gameObject.SetActive(false);
        Box.isTrigger = true;
        Box_on = false;
        if (Num == 101)
        {
            // A saved value of 2 means the cart starts hitched; any other value, including the
            // default 0 when the key is absent, parks it far outside the play area.
            if (PlayerPrefs.GetInt("FeederTask_00006_Save", 0) == 2)
            {
                Tow_On = true;
                Player.Tow_on = true;
            }
            else
            {
                Tow_On = false;
                transform.position = new Vector3(9999999f, 9999999f, 0f);
            }
        }
        Tombstone_FeederTask_00006_on = false;
    }
    void Update()
    {
        // A tow taken on in play (talk 9032 sets quest 00006 to 2) hitches the cart as a load at that stage does.
        if (Num == 101 && !Tow_On && FeederTask_all.Tow_on && PlayerPrefs.GetInt("FeederTask_00006_Save", 0) == 2)
            Tow_On = Player.Tow_on = ReTurn = true;
        if (UI_fire.UI_open == false)
        {
            if (Tow_On == true)
            {
                Player_TowDian_V3 = Player_TowDian.transform.position;
                // Planar distance to the hitch, kept for LateUpdate's speed choice; it is only
                // refreshed while towing.
                toPlayer_Tow_V3 = Mathf.Sqrt((Player_TowDian_V3.x - transform.position.x) * (Player_TowDian_V3.x - transform.position.x) + (Player_TowDian_V3.y - transform.position.y) * (Player_TowDian_V3.y - transform.position.y));

                // After each snap-back or far-away reset Box_on is cleared, so the collider stays
                // a trigger for 2 seconds and does not block anything it overlaps, then turns
                // solid.
                if (Box_on == false)
                {
                    Box.isTrigger = true;
                    if ((Box_waittimer += Time.deltaTime) >= 2f)
                    {
                        Box_waittimer = 0f;
                        Box_on = true;
                    }
                }
                if (Box_on == true) { Box.isTrigger = false; }
            }

            // Raised from outside; handled once and cleared, and not while UI_fire.UI_open is
            // true, so a request made with the UI open waits until it closes.
            if (Tombstone_FeederTask_00006_on == true)
            {
                Tombstone_FeederTask_00006();
                Tombstone_FeederTask_00006_on = false;
            }
        }
    }
    void LateUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            if (ReTurn == true)
            {
                // After ReTurn has been up for 0.3 s, and only for user number 0, the cart is
                // placed exactly on the last recorded hitch point and the collider grace period
                // restarts.
                if ((Waittimer += Time.deltaTime) >= 0.3f)
                {
                    if (Tow_On == true)
                    {
                        if (Game.User_Num == 0)
                        {
                            All_obj.gameObject.SetActive(true);
                            Box_on = false;
                            Waittimer = 0f;
                            transform.position = Player_TowDian_V3;
                            ReTurn = false;
                        }
                    }
                }
            }
            if (Tow_On == true)
            {
                if (Game.User_Num == 0)
                {
                    Player.Tow_on = true;
                    // Steers only when the cart is outside a square of half-width Near_temp (0.3)
                    // around the hitch point, so it rests once close enough.
                    if (transform.position.x > Player_TowDian_V3.x + Near_temp || transform.position.y > Player_TowDian_V3.y + Near_temp || transform.position.x < Player_TowDian_V3.x - Near_temp || transform.position.y < Player_TowDian_V3.y - Near_temp)
                    {
                        // Converts the slope to degrees and adds or subtracts 90 by side so local
                        // up points at the hitch; a cart 2 units left of it gives atan 0, minus
                        // 90, so up faces +x.
                        Tank_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Player_TowDian_V3.y) / (transform.position.x - Player_TowDian_V3.x));
                        if (transform.position.x - Player_TowDian_V3.x < 0)
                        {
                            Tank_rot_z -= 90f;
                        }
                        else
                        {
                            Tank_rot_z += 90f;
                        }
                        transform.localEulerAngles = new Vector3(0f, 0f, Mathf.MoveTowardsAngle(transform.eulerAngles.z, Tank_rot_z, 10000f * Time.deltaTime));
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        if (Tuowei_obj != null) { Tuowei_obj.gameObject.SetActive(true); }
                    }

                    // Later checks override earlier ones: a distance of 5 first gets +1, then +4,
                    // ending at Player.Move_Speed + 4.
                    if (toPlayer_Tow_V3 <= 1f)
                    {
                        Speed = Player.Move_Speed;
                    }
                    if (toPlayer_Tow_V3 > 1f)
                    {
                        Speed = Player.Move_Speed + 1f;
                    }
                    if (toPlayer_Tow_V3 > 3f)
                    {
                        Speed = Player.Move_Speed + 4f;
                    }
                    // At 30 units or more the cart hides and raises ReTurn, so LateUpdate
                    // teleports it back to the hitch after its 0.3 s wait.
                    if (toPlayer_Tow_V3 >= 30f)
                    {
                        All_obj.gameObject.SetActive(false);
                        Box_on = false;
                        ReTurn = true;
                    }
                }
                else
                {
                    All_obj.gameObject.SetActive(true);
                    if (Tuowei_obj != null) { Tuowei_obj.gameObject.SetActive(false); }
                }
            }
        }
    }
    void OnMouseDown()
    {
        // Clicking opens NPC dialogue 9033 except when Game.UI_Town_Num is 59, where a tip is
        // shown; while either player is auto-fighting only another tip appears.
        if (Player.Autoing == false && Player_1.Autoing == false)
        {
            if (Num == 101)
            {
                if (Game.UI_Town_Num != 59)
                {
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 9033;
                }
                else
                {
                    UI_fire.Tip(UI_fire.Color_White, "先离开这里", Game.Player_V3, 1);
                }
            }
        }
        if (Player.Autoing == true || Player_1.Autoing == true)
        {
            UI_fire.Tip(UI_fire.Color_White, "战斗中，不要分心", Game.Player_V3, 1);
        }
    }


    void Tombstone_FeederTask_00006()
    {
        if (Num == 101)
        {
            // Stores map number, heading and position under the Tombstone_FeederTask_00006 keys,
            // signals SpecificObject_all through its ReTurn flag, then unhitches the cart and
            // parks it far off-map.
            PlayerPrefs.SetInt("Tombstone_FeederTask_00006_MapID", Game.UI_Town_Num);
            PlayerPrefs.SetFloat("Tombstone_FeederTask_00006_Rot", transform.eulerAngles.z);
            PlayerPrefs.SetFloat("Tombstone_FeederTask_00006_X", transform.position.x);
            PlayerPrefs.SetFloat("Tombstone_FeederTask_00006_Y", transform.position.y);
            SpecificObject_all.ReTurn = true;
            Tow_On = false;
            transform.position = new Vector3(9999999f, 9999999f, 0f);
            Player.Tow_on = false;
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
    }
    void OnTriggerExit2D(Collider2D other)
    {
    }
    void OnTriggerStay2D(Collider2D other)
    {
    }


}
