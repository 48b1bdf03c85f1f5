/*
 * Keeps the player's pet as static state shared with other scripts. Start loads level, experience,
 * mood, stamina, affection, skin and equipment slots from PlayerPrefs. LateUpdate recomputes the
 * derived stats every 3 seconds, or at once when ReTurn is set, and writes them back. Setting
 * ReTurn_on makes the next LateUpdate run ReTurn_Pet, which hides the pet object and shows it
 * beside the player only when Game.User_Num and User_Pet_Num are both 1. Apc_ComeBack_V3 is a
 * one-shot drop-off point: when a valid point is set and the pet is neither in the tank nor
 * waiting for a reset, the pet is placed there and the point is cleared.
 */
using UnityEngine;
using System;

public class Game_Pet : MonoBehaviour
{
    /// <summary>
    /// When set, the next LateUpdate calls ReTurn_Pet, which clears it again.
    /// </summary>
    public static bool ReTurn_on;

    public static int User_Pet_Num;
    public static int User_Pet_State_Num;
    //位置
    public static Vector3 Pet_v3;
    //位置返回
    public static Vector3 Apc_ComeBack_V3;
    /// <summary>
    /// True means the pet rides with the tank, which blocks drop-off placement in LateUpdate; Start
    /// sets it from the saved User_Num, and ReTurn_Pet clears it when the pet is shown on foot.
    /// </summary>
    public static bool InTank_on;
    //按钮
    public GameObject UI_button;

    public static int Pet_Lv = 0;
    public static int Pet_Exp = 0;
    public static int Pet_ExpNext = 0;

    public GameObject Pet_obj;
    public static string Pet_Name;
    public static string Pet_iconName;
    public static int Pet_State;
    public static string Pet_StateString;
    //特征值
    public static int Pet_Value_ActionPower;
    public static int Pet_Value_LikePower;
    //数值
    public static int Pet_Atk;
    public static int Pet_ArmsAtk;
    public static float Pet_Speed;
    public static int Pet_Value_ActionPowerMax;
    //外观
    public static int Pet_Skin;
    //视野值
    public static float Pet_See_Value;
    public static int Pet_Dead;
    public static string Pet_Say;
    int Pet_Say_temp;

    //数值
    public static int Pet_ZB_Head_Num;
    int Atk_temp;
    public static int Pet_ZB_Arms_Num;
    int AtkArms_temp;
    public static int Pet_ZB_Body_Num;
    float Ap_temp;
    public static int Pet_ZB_Claw_Num;
    float Speed_temp;
    /// <summary>
    /// Forces the stat block of LateUpdate to run on the next frame whatever the timer says; the
    /// block resets it to false.
    /// </summary>
    public static bool ReTurn = false;
    //基本数值
    private Vector3 Zero_v3 = new Vector3(0, 0, 0);

    /// <summary>
    /// Starts at 3, so the first LateUpdate would run the stat block even without ReTurn.
    /// </summary>
    private float timer = 3;
    void Start()
    {
        User_Pet_Num = PlayerPrefs.GetInt("User_Pet_Num", 0);
        Pet_Name = PlayerPrefs.GetString("Pet_Name", string.Empty);
        Pet_iconName = "Npc_1001";
        Pet_Lv = PlayerPrefs.GetInt("Pet_Lv", 1);
        Pet_Exp = PlayerPrefs.GetInt("Pet_Exp", 0);
        Pet_State = PlayerPrefs.GetInt("Pet_State", 3);
        Pet_Value_ActionPower = PlayerPrefs.GetInt("Pet_Value_ActionPower", 100);
        Pet_Value_LikePower = PlayerPrefs.GetInt("Pet_Value_LikePower", 50);
        Pet_Skin = PlayerPrefs.GetInt("Pet_Skin", 0);
        Pet_ZB_Head_Num = PlayerPrefs.GetInt("Pet_ZB_Head_Num", 0);
        Pet_ZB_Arms_Num = PlayerPrefs.GetInt("Pet_ZB_Arms_Num", 0);
        Pet_ZB_Body_Num = PlayerPrefs.GetInt("Pet_ZB_Body_Num", 0);
        Pet_ZB_Claw_Num = PlayerPrefs.GetInt("Pet_ZB_Claw_Num", 0);
        Pet_Dead = PlayerPrefs.GetInt("Pet_Dead", 1);

        //视野

        Pet_See_Value = 40;

        // Only saved values 0 and 1 set InTank_on; any other value leaves it as it was. GetInt
        // returns 0 for a missing key, so a fresh save starts in the tank.
        switch (PlayerPrefs.GetInt("User_Num"))
        {
            case 0:
                InTank_on = true;
                break;
            case 1:
                InTank_on = false;
                break;
        }
        // Setting both flags makes the first LateUpdate recompute the stats and place or hide the
        // pet before the player acts.
        ReTurn = true;
        ReTurn_on = true;
    }


    void LateUpdate()
    {
        #region 数值
        if ((timer += Time.deltaTime) >= 3 || ReTurn)
        {
            ReTurn = false;
            timer = 0;
            // Experience needed grows with the fourth power of the level: level 1 needs
            // 150*(1+1)+1200 = 1500, and level 2 needs 150*(16+1)+1200 = 3750.
            Pet_ExpNext = 150 * (Pet_Lv * Pet_Lv * Pet_Lv * Pet_Lv + 1) + 1200;

            // At most one level is gained per tick, so surplus experience waits for the next tick;
            // the clamp below keeps the level in 1..10.
            if (Pet_Exp >= Pet_ExpNext && Pet_Lv <= 10)
            {
                Pet_Exp -= Pet_ExpNext;
                Pet_Lv += 1;
            }
            Pet_Lv = Mathf.Clamp(Pet_Lv, 1, 10);
            Atk_temp = 0;
            // Mood scales every stat by 1 + Pet_State/5, using the state from before this tick's
            // clamp: at level 1 and state 3, attack is (30+16)*1.6 = 73.6, truncated to 73.
            Pet_Atk = (int)((30 + Pet_Lv * 16 + Atk_temp) * (1 + Pet_State / 5f));
            AtkArms_temp = 0;
            Pet_ArmsAtk = (int)((10 + Pet_Lv * 5 + AtkArms_temp) * (1 + Pet_State / 5f));
            Ap_temp = 0;
            Pet_Value_ActionPowerMax = (int)((70 + Pet_Lv * 10 + Ap_temp) * (1 + Pet_State / 5f));
            Speed_temp = 0;
            Pet_Speed = (1 + Speed_temp) * (1 + Pet_State / 5f);
            //状态
            if (User_Pet_Num == 1 && User_Pet_State_Num != 0)
            {
                // Stamina drains by 1 per tick only while a pet is owned, User_Pet_State_Num is
                // nonzero and Player or Player_1 is auto-moving.
                if (Player.Autoing || Player_1.Autoing)
                    Pet_Value_ActionPower -= 1;
            }
            // Stamina regains 1 per tick unless a pet is owned and Game.User_Num is 1, so an
            // active pet on foot can only drain or hold. The clamp then caps stamina at the
            // level-derived maximum.
            if (User_Pet_Num != 1 || Game.User_Num != 1)
                Pet_Value_ActionPower += 1;
            Pet_Value_ActionPower = Mathf.Clamp(Pet_Value_ActionPower, 0, Pet_Value_ActionPowerMax);

            Pet_State = Mathf.Clamp(Pet_State, 1, 5);
            switch (Pet_State)
            {
                case 1:
                    Pet_StateString = "虚弱";
                    break;
                case 2:
                    Pet_StateString = "低落";
                    break;
                case 3:
                    Pet_StateString = "一般";
                    break;
                case 4:
                    Pet_StateString = "不错";
                    break;
                case 5:
                    Pet_StateString = "兴奋";
                    break;
            }
            Pet_Value_LikePower = Mathf.Clamp(Pet_Value_LikePower, 0, 100);
            Pet_Say_temp = (UnityEngine.Random.Range(0, 10));
            switch (Pet_Say_temp)
            {
                case 0:
                    Pet_Say = "呼呼……";
                    break;
                case 1:
                    Pet_Say = "望着你……";
                    break;
                case 2:
                    Pet_Say = "警惕着什么";
                    break;
                default:
                    Pet_Say = "摇着尾巴";
                    break;
            }
            // Saved on every tick; User_Pet_Num is saved separately in ReTurn_Pet.
            PlayerPrefs.SetInt("Pet_Lv", Pet_Lv);
            PlayerPrefs.SetInt("Pet_Exp", Pet_Exp);
            PlayerPrefs.SetInt("Pet_State", Pet_State);
            PlayerPrefs.SetInt("Pet_Value_ActionPower", Pet_Value_ActionPower);
            PlayerPrefs.SetInt("Pet_Value_LikePower", Pet_Value_LikePower);
            PlayerPrefs.SetInt("Pet_Skin", Pet_Skin);
            PlayerPrefs.SetInt("Pet_ZB_Head_Num", Pet_ZB_Head_Num);
            PlayerPrefs.SetInt("Pet_ZB_Arms_Num", Pet_ZB_Arms_Num);
            PlayerPrefs.SetInt("Pet_ZB_Body_Num", Pet_ZB_Body_Num);
            PlayerPrefs.SetInt("Pet_ZB_Claw_Num", Pet_ZB_Claw_Num);

        }

        #endregion
        if (User_Pet_Num == 1)
        {
            // Raises the rename dialog flags on every frame while a pet is owned but has no name.
            if (Pet_Name == string.Empty || Pet_Name == null)
            {

                UI_3Jdk_ReName.on = true;
                UI_3Jdk_ReName.Num = 1;
            }
        }
        #region 宠物出击判定


        if (ReTurn_on)
            ReTurn_Pet();

        #endregion

        #region 移动
        if (User_Pet_Num == 1)
        {
            // Back in the tank (Game.User_Num 0), a pending drop-off point is discarded and the
            // pet is marked as riding along.
            if(Game.User_Num==0&&Apc_ComeBack_V3!=Game.Null_V3)
            {
                Apc_ComeBack_V3 = Game.Null_V3;
                InTank_on = true;
            }
          
                // The zero vector also counts as unset. The point is cleared after use, so the
                // placement, its tip and the sound flag fire once.
                if (Apc_ComeBack_V3 != Game.Null_V3 && Apc_ComeBack_V3 != Zero_v3 && !InTank_on&&!ReTurn_on)
                {
                    Pet_obj.transform.position = new Vector3(Apc_ComeBack_V3.x + 0.1f, Apc_ComeBack_V3.y + 0.1f, 0);
                    UI_fire.Tip(UI_fire.Color_White, "汪！", Pet_obj.transform.position, 1);
                    UI_fire.Say_Dog1_on = true;
                    Apc_ComeBack_V3 = Game.Null_V3;
                }

            
        }
        #endregion
    }
    void ReTurn_Pet()
    {
        // Clears the request first, then hides the pet at Game.Null_V3, so it stays hidden in
        // every case except an owner on foot.
        ReTurn_on = false;
        Pet_obj.transform.position = Game.Null_V3;
        Pet_obj.SetActive(false);
        //修正
        if (Game.User_Num == 1)
        {
            if (User_Pet_Num == 1)
            {
                Pet_obj.SetActive(true);
                InTank_on = false;
                // Offset by 0.1 on x and y so the pet does not sit exactly on the player.
                Pet_obj.transform.position = new Vector3(Game.Player_V3.x + 0.1f, Game.Player_V3.y + 0.1f, 0);
            }
        }
        // In tank mode, the state number and any pending drop-off point are reset.
        if (Game.User_Num == 0)
        {
            User_Pet_State_Num = 0;
            Apc_ComeBack_V3 = Game.Null_V3;
        }
        PlayerPrefs.SetInt("User_Pet_Num", User_Pet_Num);
        // UI_button follows User_Pet_Num: hidden for 0, shown for 1, and left unchanged for any
        // other value.
        if (User_Pet_Num == 0)
        {
            UI_button.SetActive(false);
        }
        if (User_Pet_Num == 1)
            UI_button.SetActive(true);
    }
}
