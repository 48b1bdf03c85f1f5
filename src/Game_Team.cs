/*
 * Tracks up to four companions, each with an on flag, an affection value, a vehicle object and an
 * on-foot object, plus three HUD slots for the companions Game reports in positions Apc1..Apc3.
 * Start loads the flags and affection from PlayerPrefs. Setting ReTurn makes LateUpdate run
 * ReTurnApc, which hides every companion and shows those with on set to 1 in the form chosen by
 * Game.Tank_Or_Human and Now_TankOrHuman. It then runs ReTurnV3, which clears Game's slot names
 * and positions. LateUpdate does nothing while UI_fire.UI_open is set; otherwise it refreshes the
 * HUD every 0.2 s and, outside combat, rolls random leave and gift events about once a minute.
 * Feel lets callers change affection by display name.
 */
using UnityEngine;

public class Game_Team : MonoBehaviour
{
    public static bool ReTurn = false;
    /// <summary>
    /// Adds up frame time; the HUD refresh runs when it reaches 0.2 s and then restarts at 0.
    /// </summary>
    private float ReTurnCD;
    //位置
    public static Vector3 Apc_ComeBack_V3;
    //返回
    public static int Apc_ComeBack_Temp;
    /// <summary>
    /// Number of companions shown by the last ReTurnApc, 0..4; the fly-back state ends once
    /// Apc_ComeBack_Temp reaches it.
    /// </summary>
    public static int Apc_ComeBack_Max;
    public static bool Apc_ComeBack_on;

    /// <summary>
    /// Becomes 1 once companions are shown on foot and stays 1 until LateUpdate sees the player
    /// back in the tank. It is saved, so the form survives a restart.
    /// </summary>
    public static int Now_TankOrHuman;

    //ui
    public GameObject UI_apc1_obj;
    public UISprite UI_apc1_icon;
    /// <summary>
    /// Slot names are only read in this class; the HUD refresh matches them against the four
    /// display names to pick an icon.
    /// </summary>
    public static string UI_apc1_name;
    public UIScrollBar UI_apc1_bar_hp;
    public static int UI_apc1_hp;
    public static int UI_apc1_hpMax;
    //技能
    public static bool UI_apc1_skill_on;
    public static bool UI_apc1_TankOff;
    public GameObject UI_apc1_skill_on_tip;
    public static bool UI_apc1_skill_can;

    public GameObject UI_apc2_obj;
    public UISprite UI_apc2_icon;
    public static string UI_apc2_name;
    public UIScrollBar UI_apc2_bar_hp;
    public static int UI_apc2_hp;
    public static int UI_apc2_hpMax;
    //技能
    public static bool UI_apc2_skill_on;
    public static bool UI_apc2_TankOff;
    public GameObject UI_apc2_skill_on_tip;
    public static bool UI_apc2_skill_can;

    public GameObject UI_apc3_obj;
    public UISprite UI_apc3_icon;
    public static string UI_apc3_name;
    public UIScrollBar UI_apc3_bar_hp;
    public static int UI_apc3_hp;
    public static int UI_apc3_hpMax;
    //技能
    public static bool UI_apc3_skill_on;
    public static bool UI_apc3_TankOff;
    public GameObject UI_apc3_skill_on_tip;
    public static bool UI_apc3_skill_can;

    /// <summary>
    /// Per companion: an on flag (1 means in the team), an affection value that Feel keeps in
    /// 0..100, a person object, a vehicle object, and a flag that, when true, shows the person
    /// instead of the vehicle in tank mode.
    /// </summary>
    public static int Apc_Nina_on;
    public static int Apc_Nina_feel;
    public GameObject Apc_Nina_obj;
    public GameObject Apc_NinaMoto_obj;
    public static bool Apc_NinaMoto_off;

    public static int Apc_Louis_on;
    public static int Apc_Louis_feel;
    public GameObject Apc_Louis_obj;
    public GameObject Apc_LouisTank_obj;
    public static bool Apc_LouisTank_off;

    public static int Apc_Kaluo_on;
    public static int Apc_Kaluo_feel;
    public GameObject Apc_Kaluo_obj;
    public GameObject Apc_KaluoTank_obj;
    public static bool Apc_KaluoTank_off;

    public static int Apc_Luka_on;
    public static int Apc_Luka_feel;
    public GameObject Apc_Luka_obj;
    public GameObject Apc_LukaTank_obj;
    public static bool Apc_LukaTank_off;

    /// <summary>
    /// Counts seconds toward the random event check; it only advances while the UI is closed and no
    /// fight is running.
    /// </summary>
    float FeelCheck_Timer;
    void Start()
    {
        // Missing keys give the defaults: every companion out of the team, each with its own
        // starting affection.
        Apc_Nina_on = PlayerPrefs.GetInt("Apc_Nina_on", 0);
        Apc_Nina_feel = PlayerPrefs.GetInt("Apc_Nina_feel", 80);
        Apc_Louis_on = PlayerPrefs.GetInt("Apc_Louis_on", 0);
        Apc_Louis_feel = PlayerPrefs.GetInt("Apc_Louis_feel", 20);
        Apc_Kaluo_on = PlayerPrefs.GetInt("Apc_Kaluo_on", 0);
        Apc_Kaluo_feel = PlayerPrefs.GetInt("Apc_Kaluo_feel", 30);
        Apc_Luka_on = PlayerPrefs.GetInt("Apc_Luka_on", 0);
        Apc_Luka_feel = PlayerPrefs.GetInt("Apc_Luka_feel", 100);
        UI_apc1_skill_on = false;
        UI_apc2_skill_on = false;
        UI_apc3_skill_on = false;
        Now_TankOrHuman = PlayerPrefs.GetInt("Now_TankOrHuman", 0);
    }

    /// <summary>
    /// Clears Game's three companion slot names and positions; the HUD refresh hides a slot within
    /// 0.2 s once its position is Game.Null_V3.
    /// </summary>
    public static void ReTurnV3()
    {
        Game.Apc1_name = string.Empty;
        Game.Apc2_name = string.Empty;
        Game.Apc3_name = string.Empty;
        Game.Apc1_V3 = Game.Null_V3;
        Game.Apc2_V3 = Game.Null_V3;
        Game.Apc3_V3 = Game.Null_V3;
    }
    /// <summary>
    /// Restarts the count and hides and parks every companion object first, so only the ones
    /// enabled below remain visible.
    /// </summary>
    void ReTurnApc()
    {
        Apc_ComeBack_Max = 0;

        Apc_Nina_obj.SetActive(false);
        Apc_Nina_obj.transform.position = Game.Null_V3;
        Apc_NinaMoto_obj.SetActive(false);
        Apc_NinaMoto_obj.transform.position = Game.Null_V3;

        Apc_Louis_obj.SetActive(false);
        Apc_Louis_obj.transform.position = Game.Null_V3;
        Apc_LouisTank_obj.SetActive(false);
        Apc_LouisTank_obj.transform.position = Game.Null_V3;

        Apc_Kaluo_obj.SetActive(false);
        Apc_Kaluo_obj.transform.position = Game.Null_V3;
        Apc_KaluoTank_obj.SetActive(false);
        Apc_KaluoTank_obj.transform.position = Game.Null_V3;

        Apc_Luka_obj.SetActive(false);
        Apc_Luka_obj.transform.position = Game.Null_V3;
        Apc_LukaTank_obj.SetActive(false);
        Apc_LukaTank_obj.transform.position = Game.Null_V3;
        // With Game.User_Num 2, every companion stays hidden, the count stays 0 and
        // Now_TankOrHuman is not saved.
        if (Game.User_Num != 2)
        {
            // Tank branch: runs only when both the game and the saved form say tank. Each
            // companion in the team shows its vehicle unless its _off flag is set, in which case
            // the person shows; either way it adds one to the count.
            if (Game.Tank_Or_Human == 0 && Now_TankOrHuman == 0)
            {
                if (Apc_Nina_on == 1)
                {
                    if (!Apc_NinaMoto_off)
                        Apc_NinaMoto_obj.SetActive(true);
                    else
                        Apc_Nina_obj.SetActive(true);
                    Apc_ComeBack_Max += 1;
                }
                if (Apc_Louis_on == 1)
                {
                    if (!Apc_LouisTank_off)
                        Apc_LouisTank_obj.SetActive(true);
                    else
                        Apc_Louis_obj.SetActive(true);
                    Apc_ComeBack_Max += 1;
                }
                if (Apc_Kaluo_on == 1)
                {
                    if (!Apc_KaluoTank_off)
                        Apc_KaluoTank_obj.SetActive(true);
                    else
                        Apc_Kaluo_obj.SetActive(true);
                    Apc_ComeBack_Max += 1;
                }
                if (Apc_Luka_on == 1)
                {
                    if (!Apc_LukaTank_off)
                        Apc_LukaTank_obj.SetActive(true);
                    else
                        Apc_Luka_obj.SetActive(true);
                    Apc_ComeBack_Max += 1;
                }

            }
            // On-foot branch: it cannot run in the same call as the tank branch, which needs both
            // values to be 0. It marks the form as on foot and shows only person objects.
            if (Game.Tank_Or_Human == 1 || Now_TankOrHuman == 1)
            {
                Now_TankOrHuman = 1;
                if (Apc_Nina_on == 1)
                {
                    Apc_Nina_obj.SetActive(true);
                    Apc_ComeBack_Max += 1;
                }
                if (Apc_Louis_on == 1)
                {
                    Apc_Louis_obj.SetActive(true);
                    Apc_ComeBack_Max += 1;
                }
                if (Apc_Kaluo_on == 1)
                {
                    Apc_Kaluo_obj.SetActive(true);
                    Apc_ComeBack_Max += 1;
                }
                if (Apc_Luka_on == 1)
                {
                    Apc_Luka_obj.SetActive(true);
                    Apc_ComeBack_Max += 1;
                }
            }
            PlayerPrefs.SetInt("Now_TankOrHuman", Now_TankOrHuman);
        }
    }
    void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            // Switching from foot to tank sets the form back, makes the player's position the
            // fly-back point and requests a reset, which runs later in this same frame.
            if (Game.Tank_Or_Human == 0 && Game.User_Num == 0 && Now_TankOrHuman == 1)
            {
                Now_TankOrHuman = 0;
                Apc_ComeBack_V3 = Game.Player_V3;
                ReTurn = true;
            }
            #region 位置飞回
            // Apc_ComeBack_on stays true while a valid point is pending and companions are shown.
            // Once Apc_ComeBack_Temp reaches the count, the point and the counter are cleared.
            if (Apc_ComeBack_V3 != Game.Null_V3 && Apc_ComeBack_V3 != Game.Zero_V3 && Apc_ComeBack_Max != 0)
            {
                Apc_ComeBack_on = true;
                if (Apc_ComeBack_Temp >= Apc_ComeBack_Max)
                {
                    Apc_ComeBack_on = false;
                    Apc_ComeBack_V3 = Game.Null_V3;
                    Apc_ComeBack_Temp = 0;
                }
            }
            #endregion
            #region 复位
            // ReTurnApc shows the team again, then ReTurnV3 empties Game's slot data; the HUD
            // hides the emptied slots on its next refresh.
            if (ReTurn)
            {
                ReTurn = false;
                ReTurnApc();
                ReTurnV3();
            }
            #endregion
            #region 信息
            #region 隐藏

            if ((ReTurnCD += Time.deltaTime) >= 0.2)
            {
                ReTurnCD = 0;
                // A slot is hidden whenever its Game position equals Game.Null_V3; otherwise it is
                // shown with fresh data.
                if (Game.Apc1_V3 == Game.Null_V3)
                {
                    UI_apc1_obj.SetActive(false);
                }
                if (Game.Apc2_V3 == Game.Null_V3)
                {
                    UI_apc2_obj.SetActive(false);
                }
                if (Game.Apc3_V3 == Game.Null_V3)
                {
                    UI_apc3_obj.SetActive(false);
                }

                #endregion
                #region
                if (Game.Apc1_V3 != Game.Null_V3)
                {
                    UI_apc1_obj.SetActive(true);
                    // Unknown or empty names fall back to the generic icon Npc_0.
                    switch (UI_apc1_name)
                    {
                        case "尼娜":
                            UI_apc1_icon.spriteName = "Npc_110";
                            break;
                        case "卡洛":
                            UI_apc1_icon.spriteName = "Npc_124";
                            break;
                        case "路易斯":
                            UI_apc1_icon.spriteName = "Npc_126";
                            break;
                        case "卢卡":
                            UI_apc1_icon.spriteName = "Npc_101";
                            break;
                        default:
                            UI_apc1_icon.spriteName = "Npc_0";
                            break;
                    }

                    // Bar length is hp over max, clamped to 0..1, so 30 of 120 gives 0.25; the
                    // scroll value is then set to 1.
                    UI_apc1_bar_hp.barSize = Mathf.Clamp(((float)UI_apc1_hp / (float)UI_apc1_hpMax),0,1);
                    UI_apc1_bar_hp.value = 1;

                    UI_apc1_skill_on_tip.SetActive(UI_apc1_skill_can);
                }
                if (Game.Apc2_V3 != Game.Null_V3)
                {
                    UI_apc2_obj.SetActive(true);
                    switch (UI_apc2_name)
                    {
                        case "尼娜":
                            UI_apc2_icon.spriteName = "Npc_110";
                            break;
                        case "卡洛":
                            UI_apc2_icon.spriteName = "Npc_124";
                            break;
                        case "路易斯":
                            UI_apc2_icon.spriteName = "Npc_126";
                            break;
                        case "卢卡":
                            UI_apc2_icon.spriteName = "Npc_101";
                            break;
                        default:
                            UI_apc2_icon.spriteName = "Npc_0";
                            break;
                    }
                    UI_apc2_bar_hp.barSize = Mathf.Clamp(((float)UI_apc2_hp / (float)UI_apc2_hpMax), 0, 1);
                    UI_apc2_bar_hp.value = 1;

                    UI_apc2_skill_on_tip.SetActive(UI_apc2_skill_can);
                }
                if (Game.Apc3_V3 != Game.Null_V3)
                {
                    UI_apc3_obj.SetActive(true);
                    switch (UI_apc3_name)
                    {
                        case "尼娜":
                            UI_apc3_icon.spriteName = "Npc_110";
                            break;
                        case "卡洛":
                            UI_apc3_icon.spriteName = "Npc_124";
                            break;
                        case "路易斯":
                            UI_apc3_icon.spriteName = "Npc_126";
                            break;
                        case "卢卡":
                            UI_apc3_icon.spriteName = "Npc_101";
                            break;
                        default:
                            UI_apc3_icon.spriteName = "Npc_0";
                            break;
                    }
                    UI_apc3_bar_hp.barSize = Mathf.Clamp(((float)UI_apc3_hp / (float)UI_apc3_hpMax), 0, 1);
                    UI_apc3_bar_hp.value = 1;

                    UI_apc3_skill_on_tip.SetActive(UI_apc3_skill_can);
                }
            }
            #endregion
            #endregion
            #region 随机事件
            // Random events are skipped during combat, and the timer does not advance then.
            if (!Game.IsFire)
            {
                if ((FeelCheck_Timer += Time.deltaTime) >= 60)
                {
                    // Restarting at a random 0..9 brings the next check after 51 to 60 seconds.
                    FeelCheck_Timer = UnityEngine.Random.Range(0, 10);
                    //尼娜随机离开
                    if (Apc_Nina_on == 1)
                    {
                        // The roll is 80..94, so a companion can leave only with affection 20 or
                        // less: at 20, only a roll of 80 works (1 in 15), and at 6 or less every
                        // roll does. Leaving sets Hp and the saved Hp keys of both forms to
                        // 99999999, clears Game's slots, shows a tip, clears and saves the on
                        // flag, and hides both objects.
                        if (Apc_Nina_feel + UnityEngine.Random.Range(80, 95) <= 100)
                        {
                            Apc_Nina.Hp = 99999999;
                            PlayerPrefs.SetInt("Apc_Nina_Hp", 99999999);
                            Apc_NinaMoto.Hp = 99999999;
                            PlayerPrefs.SetInt("Apc_NinaMoto_Hp", 99999999);
                            ReTurnV3();
                            UI_fire.Tip(UI_fire.Color_White, "尼娜不高兴地离开了", Game.Player_V3, 2);
                            UI_fire.Say_error_on = true;
                            Apc_Nina_on = 0;
                            PlayerPrefs.SetInt("Apc_Nina_on", 0);
                            Apc_NinaMoto_obj.SetActive(false);
                            Apc_Nina_obj.SetActive(false);
                        }
                        //好感度高
                        if (Apc_Nina_feel + UnityEngine.Random.Range(0, 20) >= 100)
                        {
                            // The gift roll is 0..19, so a gift needs affection of 81 or more: 1
                            // in 20 at 81, certain at 100. Leaving needs 20 or less, so both
                            // cannot happen in one check. The item's display name for the tip is
                            // read from PlayerPrefs.
                            Game_Items.Get_Items("Items_Rose", 1, true);
                            UI_fire.Tip(UI_fire.Color_White, "尼娜 送给了你一个" + PlayerPrefs.GetString("Items_Rose_name", string.Empty), Game.Player_V3, 2);
                        }
                    }
                    //卡洛
                    if(Apc_Kaluo_on==1)
                    {
                        // Same leave and gift rules as above, using this companion's objects, Hp
                        // keys and gift item.
                        if (Apc_Kaluo_feel + UnityEngine.Random.Range(80, 95) <= 100)
                        {
                            Apc_Kaluo.Hp = 99999999;
                            PlayerPrefs.SetInt("Apc_Kaluo_Hp", 99999999);
                            Apc_KaluoTank.Hp = 99999999;
                            PlayerPrefs.SetInt("Apc_KaluoTank_Hp", 99999999);
                            ReTurnV3();
                            UI_fire.Tip(UI_fire.Color_White, "卡洛不高兴地离开了", Game.Player_V3, 2);
                            UI_fire.Say_error_on = true;
                            Apc_Kaluo_on = 0;
                            PlayerPrefs.SetInt("Apc_Kaluo_on", 0);
                            Apc_KaluoTank_obj.SetActive(false);
                            Apc_Kaluo_obj.SetActive(false);
                        }
                        //好感度高
                        if (Apc_Kaluo_feel + UnityEngine.Random.Range(0, 20) >= 100)
                        {
                            Game_Items.Get_Items("Items_hp1", 1, true);
                            UI_fire.Tip(UI_fire.Color_White, "卡洛 送给了你一个" + PlayerPrefs.GetString("Items_hp1_name", string.Empty), Game.Player_V3, 2);
                        }
                    }
                    //路易斯
                    if (Apc_Louis_on == 1)
                    {
                        if (Apc_Louis_feel + UnityEngine.Random.Range(80, 95) <= 100)
                        {
                            Apc_Louis.Hp = 99999999;
                            PlayerPrefs.SetInt("Apc_Louis_Hp", 99999999);
                            Apc_LouisTank.Hp = 99999999;
                            PlayerPrefs.SetInt("Apc_LouisTank_Hp", 99999999);
                            ReTurnV3();
                            UI_fire.Tip(UI_fire.Color_White, "路易斯不高兴地离开了", Game.Player_V3, 2);
                            UI_fire.Say_error_on = true;
                            Apc_Louis_on = 0;
                            PlayerPrefs.SetInt("Apc_Louis_on", 0);
                            Apc_LouisTank_obj.SetActive(false);
                            Apc_Louis_obj.SetActive(false);
                        }
                        //好感度高
                        if (Apc_Louis_feel + UnityEngine.Random.Range(0, 20) >= 100)
                        {
                            Game_Items.Get_Items("Items_Armoredbag1", 1, true);
                            UI_fire.Tip(UI_fire.Color_White, "路易斯 送给了你一个" + PlayerPrefs.GetString("Items_Armoredbag1_name", string.Empty), Game.Player_V3, 2);
                        }
                    }
                    //卢卡
                    if (Apc_Luka_on == 1)
                    {
                        if (Apc_Luka_feel + UnityEngine.Random.Range(80, 95) <= 10)
                        {
                            Apc_Luka.Hp = 99999999;
                            PlayerPrefs.SetInt("Apc_Luka_Hp", 99999999);
                            Apc_LukaTank.Hp = 99999999;
                            PlayerPrefs.SetInt("Apc_LukaTank_Hp", 99999999);
                            ReTurnV3();
                            UI_fire.Tip(UI_fire.Color_White, "卢卡不高兴地离开了", Game.Player_V3, 2);
                            UI_fire.Say_error_on = true;
                            Apc_Luka_on = 0;
                            PlayerPrefs.SetInt("Apc_Luka_on", 0);
                            Apc_LukaTank_obj.SetActive(false);
                            Apc_Luka_obj.SetActive(false);
                        }
                        //好感度高
                        if (Apc_Luka_feel + UnityEngine.Random.Range(0, 20) >= 100)
                        {
                            // This companion's gift item, under the same 81-or-more affection
                            // rule.
                            Game_Items.Get_Items("Items_repairkit", 1, true);
                            UI_fire.Tip(UI_fire.Color_White, "卢卡 送给了你一个" + PlayerPrefs.GetString("Items_repairkit_name", string.Empty), Game.Player_V3, 2);
                        }
                    }
                }
            }
            #endregion
        }


    }


    /// <summary>
    /// Adds Value to the affection of the companion whose display name matches; an unknown name
    /// changes nothing, but the tip still appears. Any nonzero Value shows a tip. All four values
    /// are then clamped to 0..100 and saved, so 98 + 5 is stored as 100.
    /// </summary>
    public static void Feel(string Name, int Value)
    {
        switch (Name)
        {
            case "尼娜":
                Apc_Nina_feel += Value;
                break;
            case "卡洛":
                Apc_Kaluo_feel += Value;
                break;
            case "路易斯":
                Apc_Louis_feel += Value;
                break;
            case "卢卡":
                Apc_Luka_feel += Value;
                break;
        }
        if (Value < 0)
            UI_fire.Tip(UI_fire.Color_Red, Name + " 好感度 -" + (-Value), Game.Player_V3, 1);
        if (Value > 0)
            UI_fire.Tip(UI_fire.Color_Green, Name + " 好感度 +" + Value, Game.Player_V3, 1);
        Apc_Nina_feel = Mathf.Clamp(Apc_Nina_feel, 0, 100);
        Apc_Kaluo_feel = Mathf.Clamp(Apc_Kaluo_feel, 0, 100);
        Apc_Louis_feel = Mathf.Clamp(Apc_Louis_feel, 0, 100);
        Apc_Luka_feel = Mathf.Clamp(Apc_Luka_feel, 0, 100);
        PlayerPrefs.SetInt("Apc_Nina_feel", Apc_Nina_feel);
        PlayerPrefs.SetInt("Apc_Kaluo_feel", Apc_Kaluo_feel);
        PlayerPrefs.SetInt("Apc_Louis_feel", Apc_Louis_feel);
        PlayerPrefs.SetInt("Apc_Luka_feel", Apc_Luka_feel);
    }
}
