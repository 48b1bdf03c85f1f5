/*
 * Keeps the stats of the selected chassis in static fields, read and written through PlayerPrefs.
 * Start writes each chassis's base values under keys like "Chassis3_HpMax_Value". It then sets
 * ReTurn so the next Update checks the selection, clamps it and derives HP, defence and weight
 * from the base values and the two levels. GetWeapon grants ownership or converts a duplicate into
 * items. While Game.User_Num is 0 and UI_fire.UI_open is false, Update adds one second of use time
 * and one experience point each second. Save_Exp banks that experience per chassis and sets ReTurn
 * again on a level-up so the stats are rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_Chassis : MonoBehaviour {

    //数据存储传递
    public static string Use_Name;
    /// <summary>
    /// Use_HpMax, Use_Def and Use_Weight are only recomputed inside Update's ReTurn block, so
    /// changing a stored level has no effect on them until ReTurn is set.
    /// </summary>
    public static int Use_HpMax;
    public static int Use_Def;
    public static string Use_TX;
    public static int Use_Naijiu;
    public static int Use_Weight;
    public static int Use_Lv;
    public static int Use_Slv;
    public static int UseExp_exp;
    public static int UseExp_expNext;
    /// <summary>
    /// Starts at 1 so the experience threshold is defined before the first reload, which replaces
    /// it with "USEexp&lt;n&gt;_Lv" (default 1).
    /// </summary>
    public static int UseExp_Lv = 1;
    public static float UseExp_timer;
    /// <summary>
    /// Static flag shared by all instances. When true, the next Update reloads every Use_* value
    /// and the Player bonuses, then clears it; Start and Save_Exp set it.
    /// </summary>
    public static bool ReTurn = true;

    /// <summary>
    /// Per-instance accumulator of frame time; one second of it awards one experience point.
    /// </summary>
    float timer = 0f;

    /// <summary>
    /// Index of the equipped chassis, saved as "Chassis_Num". A value of 0 or an unowned index is
    /// turned into 1 by Update, so chassis 1 is the fallback.
    /// </summary>
    public static int Chassis_Num;
    int Chassis1_Lv;

    int Chassis2_Lv;
    int Chassis2_Have;

    int Chassis3_Lv;
    int Chassis3_Have;

    int Chassis4_Lv;
    int Chassis4_Have;

    int Chassis5_Lv;
    int Chassis5_Have;

    int Chassis6_Lv;
    int Chassis6_Have;

    int Chassis7_Lv;
    int Chassis7_Have;
    //Chassis1
    int Chassis1_Slv = 1;
    string Chassis1_Name = "RLA";
    int Chassis1_HpMax_Value = 1500;
    int Chassis1_Def_Value = 150;
    int Chassis1_Weight_Value = 1300;
    /// <summary>
    /// Display text only; the numeric bonuses are applied separately in Update's second switch, so
    /// editing this string does not change them.
    /// </summary>
    string Chassis1_TX = "+20%暴击率";
    int Chassis1_Weight = 1300;
    //Chassis2
    int Chassis2_Slv = 3;
    string Chassis2_Name = "M-次元机械";
    int Chassis2_HpMax_Value = 2200;
    int Chassis2_Def_Value = 240;
    int Chassis2_Weight_Value = 1800;
    string Chassis2_TX = "+20%暴击率,50攻击";
    //Chassis3
    int Chassis3_Slv = 1;
    string Chassis3_Name = "守护者";
    int Chassis3_HpMax_Value = 1800;
    int Chassis3_Def_Value = 320;
    int Chassis3_Weight_Value = 2600;
    string Chassis3_TX = "+5%暴击率";
    //Chassis4
    int Chassis4_Slv = 2;
    string Chassis4_Name = "生物融合体";
    int Chassis4_HpMax_Value = 6500;
    int Chassis4_Def_Value = 80;
    int Chassis4_Weight_Value = 1900;
    string Chassis4_TX = "+50%暴击率";
    //Chassis5
    int Chassis5_Slv = 3;
    string Chassis5_Name = "领域重甲";
    int Chassis5_HpMax_Value = 2000;
    int Chassis5_Def_Value = 480;
    int Chassis5_Weight_Value = 3600;
    string Chassis5_TX = "无";
    //Chassis6
    int Chassis6_Slv = 4;
    string Chassis6_Name = "远古战神";
    int Chassis6_HpMax_Value = 2700;
    int Chassis6_Def_Value = 260;
    int Chassis6_Weight_Value = 2400;
    string Chassis6_TX = "+30%暴击率,80攻击";
    //Chassis7
    int Chassis7_Slv = 3;
    string Chassis7_Name = "G-次元机械";
    int Chassis7_HpMax_Value = 2350;
    int Chassis7_Def_Value = 260;
    int Chassis7_Weight_Value = 2130;
    string Chassis7_TX = "免疫破甲攻击";

    void Start()
    {
        // Forces the first Update to build the stats from the selection loaded on the next line.
        ReTurn = true;
        // A fresh save returns 0 here, which Update later clamps to chassis 1.
        Chassis_Num = PlayerPrefs.GetInt("Chassis_Num",0);

        //保存武器参数
        PlayerPrefs.SetString("Chassis1_Name",Chassis1_Name);
        // These base values are rewritten on every Start, so edits to the fields above reach
        // existing saves; the per-chassis "_Lv", "_Have" and "USEexp" keys are not touched here.
        PlayerPrefs.SetInt("Chassis1_Slv",Chassis1_Slv);
        PlayerPrefs.SetInt("Chassis1_HpMax_Value",Chassis1_HpMax_Value);
        PlayerPrefs.SetString("Chassis1_TX",Chassis1_TX);
        PlayerPrefs.SetInt("Chassis1_Def_Value",Chassis1_Def_Value);
        PlayerPrefs.SetInt("Chassis1_Weight_Value",Chassis1_Weight_Value);
        //=====
        PlayerPrefs.SetString("Chassis2_Name",Chassis2_Name);
        PlayerPrefs.SetInt("Chassis2_Slv",Chassis2_Slv);
        PlayerPrefs.SetInt("Chassis2_HpMax_Value",Chassis2_HpMax_Value);
        PlayerPrefs.SetString("Chassis2_TX",Chassis2_TX);
        PlayerPrefs.SetInt("Chassis2_Def_Value",Chassis2_Def_Value);
        PlayerPrefs.SetInt("Chassis2_Weight_Value",Chassis2_Weight_Value);
        //=====
        PlayerPrefs.SetString("Chassis3_Name",Chassis3_Name);
        PlayerPrefs.SetInt("Chassis3_Slv",Chassis3_Slv);
        PlayerPrefs.SetInt("Chassis3_HpMax_Value",Chassis3_HpMax_Value);
        PlayerPrefs.SetString("Chassis3_TX",Chassis3_TX);
        PlayerPrefs.SetInt("Chassis3_Def_Value",Chassis3_Def_Value);
        PlayerPrefs.SetInt("Chassis3_Weight_Value",Chassis3_Weight_Value);
        //=====
        PlayerPrefs.SetString("Chassis4_Name",Chassis4_Name);
        PlayerPrefs.SetInt("Chassis4_Slv",Chassis4_Slv);
        PlayerPrefs.SetInt("Chassis4_HpMax_Value",Chassis4_HpMax_Value);
        PlayerPrefs.SetString("Chassis4_TX",Chassis4_TX);
        PlayerPrefs.SetInt("Chassis4_Def_Value",Chassis4_Def_Value);
        PlayerPrefs.SetInt("Chassis4_Weight_Value",Chassis4_Weight_Value);
        //=====
        PlayerPrefs.SetString("Chassis5_Name",Chassis5_Name);
        PlayerPrefs.SetInt("Chassis5_Slv",Chassis5_Slv);
        PlayerPrefs.SetInt("Chassis5_HpMax_Value",Chassis5_HpMax_Value);
        PlayerPrefs.SetString("Chassis5_TX",Chassis5_TX);
        PlayerPrefs.SetInt("Chassis5_Def_Value",Chassis5_Def_Value);
        PlayerPrefs.SetInt("Chassis5_Weight_Value",Chassis5_Weight_Value);
        //=====
        PlayerPrefs.SetString("Chassis6_Name",Chassis6_Name);
        PlayerPrefs.SetInt("Chassis6_Slv",Chassis6_Slv);
        PlayerPrefs.SetInt("Chassis6_HpMax_Value",Chassis6_HpMax_Value);
        PlayerPrefs.SetString("Chassis6_TX",Chassis6_TX);
        PlayerPrefs.SetInt("Chassis6_Def_Value",Chassis6_Def_Value);
        PlayerPrefs.SetInt("Chassis6_Weight_Value",Chassis6_Weight_Value);
        //=====
        PlayerPrefs.SetString("Chassis7_Name",Chassis7_Name);
        PlayerPrefs.SetInt("Chassis7_Slv",Chassis7_Slv);
        PlayerPrefs.SetInt("Chassis7_HpMax_Value",Chassis7_HpMax_Value);
        PlayerPrefs.SetString("Chassis7_TX",Chassis7_TX);
        PlayerPrefs.SetInt("Chassis7_Def_Value",Chassis7_Def_Value);
        PlayerPrefs.SetInt("Chassis7_Weight_Value",Chassis7_Weight_Value);
       
    }

    /// <summary>
    /// First pickup of ID marks it owned and sets its "_Naijiu" to 100. Any later pickup instead
    /// adds GetItems of "Items_chassisNeed" through Game_Items.Get_Items.
    /// </summary>
    public static void GetWeapon(int ID,int GetItems) 
    {
        if (PlayerPrefs.GetInt("Chassis"+ID+"_Have",0)==0) 
        {
              UI_fire.Say_right_on = true;
              // Reads the name written by Start, so it shows an empty name if Start has not run
              // yet.
              UI_All.Tip("获得 "+PlayerPrefs.GetString("Chassis"+ID+"_Name", ""));
              PlayerPrefs.SetInt("Chassis"+ID+"_Have",1);
              PlayerPrefs.SetInt("Chassis"+ID+"_Naijiu", 100);
        }
        else
        {
            Game_Items.Get_Items("Items_chassisNeed",GetItems,true);
        }
    }

    /// <summary>
    /// Adds Value to the stored experience of the current chassis. It grants at most one level per
    /// call, using the UseExp_Lv loaded by the last reload.
    /// </summary>
    public static void Save_Exp(int Value) 
    {
        // Experience is keyed by Chassis_Num, so each chassis keeps its own total.
        PlayerPrefs.SetInt("USEexp"+(Chassis_Num)+"_exp", PlayerPrefs.GetInt("USEexp"+(Chassis_Num)+"_exp", 0) + Value);
        UseExp_exp = PlayerPrefs.GetInt("USEexp"+(Chassis_Num)+"_exp", 0);
        {
		    // Threshold for the next level: at level 1 it is 30*(1+1)+350 = 410, and at level 2 it
		    // is 30*(8+1)+350 = 620.
		    UseExp_expNext = 30 * ((UseExp_Lv) * (UseExp_Lv) * (UseExp_Lv) + 1) + 350;
	    }
        if (UseExp_exp >= UseExp_expNext) 
        {
            // At level 100 no level is added and the experience keeps growing in storage.
            if (UseExp_Lv < 100)
            {
                // The surplus carries over: 430 experience at level 1 leaves 20 toward level 2.
                UseExp_exp -= UseExp_expNext;
                         
                // Only the stored level is raised. UseExp_Lv itself updates when the reload
                // triggered below runs.
                PlayerPrefs.SetInt("USEexp"+(Chassis_Num)+"_Lv", UseExp_Lv + 1);
                PlayerPrefs.SetInt("USEexp"+(Chassis_Num)+"_exp", UseExp_exp);
                // Makes the next Update reload the level and rebuild HP and defence with it.
                ReTurn = true;
            }
        }
    }

    void Update () 
    {
        if (ReTurn) {
            ReTurn = false;
            // Chassis 2 to 7 fall back to 0 (then 1) when their "_Have" flag is 0. Indexes above 7
            // pass this check unchanged.
            switch (Player_Chassis.Chassis_Num)
            {
                case 2:
                  if (PlayerPrefs.GetInt("Chassis2_Have",0)==0) {
                     Player_Chassis.Chassis_Num = 0;
                  }
                  break;
                case 3:
                  if (PlayerPrefs.GetInt("Chassis3_Have",0)==0) {
                     Player_Chassis.Chassis_Num = 0;
                  }
                  break;
                 case 4:
                   if (PlayerPrefs.GetInt("Chassis4_Have",0)==0) {
                     Player_Chassis.Chassis_Num = 0;
                  }
                  break;
                 case 5:
                   if (PlayerPrefs.GetInt("Chassis5_Have",0)==0) {
                     Player_Chassis.Chassis_Num = 0;
                  }
                  break; 
                case 6:
                   if (PlayerPrefs.GetInt("Chassis6_Have",0)==0) {
                     Player_Chassis.Chassis_Num = 0;
                  }
                  break;
                case 7:
                   if (PlayerPrefs.GetInt("Chassis7_Have",0)==0) {
                     Player_Chassis.Chassis_Num = 0;
                  }
                  break;  
            } 
            
            // Turns 0 into 1 so chassis 1 is used, and the result is saved as the new selection.
            Player_Chassis.Chassis_Num = Mathf.Clamp(Player_Chassis.Chassis_Num,1,999);
            PlayerPrefs.SetInt("Chassis_Num",Player_Chassis.Chassis_Num);
            Use_Name = PlayerPrefs.GetString("Chassis"+(Player_Chassis.Chassis_Num)+"_Name", "");
            Use_Lv = PlayerPrefs.GetInt("Chassis" + (Chassis_Num) + "_Lv", 0);
            Use_Slv = PlayerPrefs.GetInt("Chassis" + (Chassis_Num) + "_Slv", 1);
            // A level-up from Save_Exp is only picked up here.
            UseExp_Lv = PlayerPrefs.GetInt("USEexp" + (Chassis_Num) + "_Lv", 1);
            UseExp_exp = PlayerPrefs.GetInt("USEexp" + (Chassis_Num) + "_exp", 0);
            UseExp_expNext = 30 * ((UseExp_Lv) * (UseExp_Lv) * (UseExp_Lv) + 1) + 350;
            
            // Seconds of use stored for this chassis; defaults to 0 when the key is absent.
            UseExp_timer = PlayerPrefs.GetFloat("USEtimer" + (Chassis_Num) + "_Num"); 
           
            Use_TX = PlayerPrefs.GetString("Chassis"+(Player_Chassis.Chassis_Num)+"_TX", "");
            // Integer division is applied to the base before scaling. Base 1500 with Use_Lv 0 and
            // UseExp_Lv 1 gives 1500 + 0 + 1*1*150 + 1*300 = 1950.
            Use_HpMax = PlayerPrefs.GetInt("Chassis"+(Player_Chassis.Chassis_Num)+"_HpMax_Value", 0) + Use_Lv * (PlayerPrefs.GetInt("Chassis"+(Player_Chassis.Chassis_Num)+"_HpMax_Value", 0) / 5) + UseExp_Lv * (Use_Lv + 1) * (PlayerPrefs.GetInt("Chassis"+(Player_Chassis.Chassis_Num)+"_HpMax_Value", 0) / 10) + UseExp_Lv * (PlayerPrefs.GetInt("Chassis"+(Player_Chassis.Chassis_Num)+"_HpMax_Value", 0) / 5);
            // Use_Lv adds 10% of the base per level, truncated to int; each experience level adds
            // a flat 2. Base 150 at Use_Lv 0 and UseExp_Lv 1 gives 152.
            Use_Def =(int)((float)(PlayerPrefs.GetInt("Chassis"+(Player_Chassis.Chassis_Num)+"_Def_Value", 0))*(1 + Use_Lv / 10f)) + UseExp_Lv * 2;
            Use_Weight =(int)((float)(PlayerPrefs.GetInt("Chassis"+(Player_Chassis.Chassis_Num)+"_Weight_Value", 0))*(1 + Use_Lv / 10f));
            // Cleared first so the bonuses of the previous chassis do not linger after switching;
            // chassis 5 and unlisted indexes keep these zero values.
            Player.Crit_temp_chassis = 0;
            Player.Atk_temp_chassis = 0;
            Player.Immune_def_on = false;
            switch (Chassis_Num)
            {
                case 1:
                    Player.Crit_temp_chassis = 20;
                    break;
                case 2:
                    Player.Crit_temp_chassis = 20;
                    Player.Atk_temp_chassis = 50;
                    break; 
                case 3:
                    Player.Crit_temp_chassis = 5;
                    break;
                case 4:
                    Player.Crit_temp_chassis = 50;
                    break;   
                case 6:
                    Player.Crit_temp_chassis = 30;
                    Player.Atk_temp_chassis = 80;
                    break;
               case 7:
                    Player.Immune_def_on = true;
                    break;
            }
        } 
        // Use time and experience only accrue while Game.User_Num is 0 and UI_fire.UI_open is
        // false; the accumulator pauses otherwise.
        if (Game.User_Num == 0 && UI_fire.UI_open == false)
        {
            // Reset to 0 rather than reduced by 1, so any fraction over one second is dropped.
            if ((timer += Time.deltaTime) >= 1f)
            {
                timer = 0f;
                // Time is credited to the chassis selected at this moment.
                PlayerPrefs.SetFloat("USEtimer"+Chassis_Num+"_Num", PlayerPrefs.GetFloat("USEtimer"+Chassis_Num+"_Num", 0) + 1);
                // One experience point per elapsed second of use.
                Save_Exp(1);
            }
        }
    } 
}
