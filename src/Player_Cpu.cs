/*
 * Tracks the equipped CPU module in static fields backed by PlayerPrefs, following the same
 * pattern as the chassis. Start writes each module's base values, and it also sets module 1's
 * durability to 100 when "Town_Save_Lado" is 0. Update, when ReTurn is set, validates ownership,
 * derives rotation speed, defence and weight, and sets the Player bonuses. Durability changes go
 * through Save_Naijiu, which calls Check to update Use_Naijiu and Use_OK right away.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_Cpu : MonoBehaviour {

    //数据存储传递
    public static int Use_RotSpeed;
    public static int Use_Def;
    public static string Use_Name;
    public static int Use_Naijiu;
    public static int Use_Weight;
    public static int Use_Lv;
    public static int Use_Slv;
    
    /// <summary>
    /// True while the current module's durability is above 0; refreshed by Check after every
    /// durability change and every reload.
    /// </summary>
    public static bool Use_OK;

    /// <summary>
    /// When set, the next Update reloads the module's stats and clears the flag; Start sets it.
    /// </summary>
    public static bool ReTurn = true;

    /// <summary>
    /// Saved as "Cpu_Num"; 0 or an unowned module becomes 1 in Update.
    /// </summary>
    public static int Cpu_Num; 
    int Cpu1_Lv;

    int Cpu2_Lv;
    int Cpu2_Have;

    int Cpu3_Lv;
    int Cpu3_Have;

    int Cpu4_Lv;
    int Cpu4_Have;

    int Cpu5_Lv;
    int Cpu5_Have;

    int Cpu6_Lv;
    int Cpu6_Have;

    int Cpu7_Lv;
    int Cpu7_Have;
    //Cpu1
    int Cpu1_Slv = 1;
    string Cpu1_Name = "SOLOMON 2";
    int Cpu1_RotSpeed_Value = 90;
    int Cpu1_Def_Value = 190;
    int Cpu1_Weight_Value = 200;
    int Cpu1_Naijiu = 100;
    //Cpu2
    int Cpu2_Slv = 3;
    string Cpu2_Name = "M-次元系统";
    int Cpu2_RotSpeed_Value = 120;
    int Cpu2_Def_Value = 260;
    int Cpu2_Weight_Value = 350;
    int Cpu2_Naijiu = 100;
        //Cpu3
    int Cpu3_Slv = 1;
    string Cpu3_Name = "装甲核心";
    int Cpu3_RotSpeed_Value = 90;
    int Cpu3_Def_Value = 350;
    int Cpu3_Weight_Value = 420;
    int Cpu3_Naijiu = 100;
    //Cpu4
    int Cpu4_Slv = 2;
    string Cpu4_Name = "狙击系统";
    int Cpu4_RotSpeed_Value = 250;
    int Cpu4_Def_Value = 120;
    int Cpu4_Weight_Value = 380;
    int Cpu4_Naijiu = 100;
    //Cpu5
    int Cpu5_Slv = 3;
    string Cpu5_Name = "攻击核心";
    int Cpu5_RotSpeed_Value = 100;
    int Cpu5_Def_Value = 230;
    int Cpu5_Weight_Value = 450;
    int Cpu5_Naijiu = 100;
    //Cpu6
    int Cpu6_Slv = 4;
    string Cpu6_Name = "诺亚改";
    int Cpu6_RotSpeed_Value = 150;
    int Cpu6_Def_Value = 250;
    int Cpu6_Weight_Value = 580;
    int Cpu6_Naijiu = 100;
    //Cpu7
    int Cpu7_Slv = 3;
    string Cpu7_Name = "G-次元系统";
    int Cpu7_RotSpeed_Value = 100;
    int Cpu7_Def_Value = 280;
    int Cpu7_Weight_Value = 460;
    int Cpu7_Naijiu = 100;
    

    void Start()
    {
        ReTurn = true;
        // A fresh save reads 0 here, which Update clamps to module 1.
        Cpu_Num = PlayerPrefs.GetInt("Cpu_Num",0);
        
        //保存武器参数
        PlayerPrefs.SetString("Cpu1_Name",Cpu1_Name);
        // Base values are rewritten on each Start; per-module "_Lv", "_Have" and "_Naijiu" keys
        // are left alone, apart from the case below.
        PlayerPrefs.SetInt("Cpu1_Slv",Cpu1_Slv);
        PlayerPrefs.SetInt("Cpu1_RotSpeed_Value",Cpu1_RotSpeed_Value);
        PlayerPrefs.SetInt("Cpu1_Def_Value",Cpu1_Def_Value);
        PlayerPrefs.SetInt("Cpu1_Weight_Value",Cpu1_Weight_Value);
        //=====
        PlayerPrefs.SetString("Cpu2_Name",Cpu2_Name);
        PlayerPrefs.SetInt("Cpu2_Slv",Cpu2_Slv);
        PlayerPrefs.SetInt("Cpu2_RotSpeed_Value",Cpu2_RotSpeed_Value);
        PlayerPrefs.SetInt("Cpu2_Def_Value",Cpu2_Def_Value);
        PlayerPrefs.SetInt("Cpu2_Weight_Value",Cpu2_Weight_Value);
        //=====
        PlayerPrefs.SetString("Cpu3_Name",Cpu3_Name);
        PlayerPrefs.SetInt("Cpu3_Slv",Cpu3_Slv);
        PlayerPrefs.SetInt("Cpu3_RotSpeed_Value",Cpu3_RotSpeed_Value);
        PlayerPrefs.SetInt("Cpu3_Def_Value",Cpu3_Def_Value);
        PlayerPrefs.SetInt("Cpu3_Weight_Value",Cpu3_Weight_Value);
        //=====
        PlayerPrefs.SetString("Cpu4_Name",Cpu4_Name);
        PlayerPrefs.SetInt("Cpu4_Slv",Cpu4_Slv);
        PlayerPrefs.SetInt("Cpu4_RotSpeed_Value",Cpu4_RotSpeed_Value);
        PlayerPrefs.SetInt("Cpu4_Def_Value",Cpu4_Def_Value);
        PlayerPrefs.SetInt("Cpu4_Weight_Value",Cpu4_Weight_Value);
        //=====
        PlayerPrefs.SetString("Cpu5_Name",Cpu5_Name);
        PlayerPrefs.SetInt("Cpu5_Slv",Cpu5_Slv);
        PlayerPrefs.SetInt("Cpu5_RotSpeed_Value",Cpu5_RotSpeed_Value);
        PlayerPrefs.SetInt("Cpu5_Def_Value",Cpu5_Def_Value);
        PlayerPrefs.SetInt("Cpu5_Weight_Value",Cpu5_Weight_Value);
        //=====
        PlayerPrefs.SetString("Cpu6_Name",Cpu6_Name);
        PlayerPrefs.SetInt("Cpu6_Slv",Cpu6_Slv);
        PlayerPrefs.SetInt("Cpu6_RotSpeed_Value",Cpu6_RotSpeed_Value);
        PlayerPrefs.SetInt("Cpu6_Def_Value",Cpu6_Def_Value);
        PlayerPrefs.SetInt("Cpu6_Weight_Value",Cpu6_Weight_Value);
        //=====
        PlayerPrefs.SetString("Cpu7_Name",Cpu7_Name);
        PlayerPrefs.SetInt("Cpu7_Slv",Cpu7_Slv);
        PlayerPrefs.SetInt("Cpu7_RotSpeed_Value",Cpu7_RotSpeed_Value);
        PlayerPrefs.SetInt("Cpu7_Def_Value",Cpu7_Def_Value);
        PlayerPrefs.SetInt("Cpu7_Weight_Value",Cpu7_Weight_Value);
        // Only applies while "Town_Save_Lado" is 0. In that case module 1's durability is set back
        // to 100 on every Start.
        if (PlayerPrefs.GetInt("Town_Save_Lado",0)==0) {
          PlayerPrefs.SetInt("Cpu1_Naijiu",100);
          }
    }

    /// <summary>
    /// A first pickup marks ownership and sets durability to 100. A repeat pickup adds GetItems of
    /// "Items_cpuNeed" instead.
    /// </summary>
    public static void GetWeapon(int ID,int GetItems) 
    {
        if (PlayerPrefs.GetInt("Cpu"+ID+"_Have",0)==0) 
        {
             UI_fire.Say_right_on = true;
             UI_All.Tip("获得 "+PlayerPrefs.GetString("Cpu"+ID+"_Name", ""));
             PlayerPrefs.SetInt("Cpu"+ID+"_Have",1);
             PlayerPrefs.SetInt("Cpu"+ID+"_Naijiu", 100);
         }
         else
         {
             Game_Items.Get_Items("Items_cpuNeed",GetItems,true);
         }
    }

    /// <summary>
    /// Value may be negative. A stored 95 with -10 becomes 85, and 5 with -10 is clamped to 0,
    /// after which Check sets Use_OK to false.
    /// </summary>
    public static void Save_Naijiu(int Value) 
    {
        // The default of 100 means a module with no stored durability is treated as full.
        PlayerPrefs.SetInt("Cpu"+Cpu_Num+"_Naijiu",Mathf.Clamp(PlayerPrefs.GetInt("Cpu"+Cpu_Num+"_Naijiu",100)+Value, 0, 100));
        Check();
    }

    /// <summary>
    /// Clamps again on read, so out-of-range stored values still yield 0 to 100.
    /// </summary>
    public static void Check()
    {
        Use_Naijiu = Mathf.Clamp(PlayerPrefs.GetInt("Cpu"+Cpu_Num+"_Naijiu",100), 0, 100);
        if (Use_Naijiu>0)
        {
            Use_OK = true;
        }
        if (Use_Naijiu<=0)
        {
            Use_OK = false;
        }
    }

    /// <summary>
    /// Only the ReTurn block does work here; unlike the chassis, there is no per-second timer.
    /// </summary>
    void Update () 
    {
        if (ReTurn) {
            ReTurn = false;
            // Modules 2 to 7 fall back to 0 (then 1) when their "_Have" flag is 0.
            switch (Player_Cpu.Cpu_Num)
            {
                case 2:
                  if (PlayerPrefs.GetInt("Cpu2_Have",0)==0) {
                     Player_Cpu.Cpu_Num = 0;
                  }
                  break;
                case 3:
                  if (PlayerPrefs.GetInt("Cpu3_Have",0)==0) {
                     Player_Cpu.Cpu_Num = 0;
                  }
                  break;
                 case 4:
                  if (PlayerPrefs.GetInt("Cpu4_Have",0)==0) {
                     Player_Cpu.Cpu_Num = 0;
                  }
                  break;
                 case 5:
                  if (PlayerPrefs.GetInt("Cpu5_Have",0)==0) {
                     Player_Cpu.Cpu_Num = 0;
                  }
                  break; 
                case 6:
                  if (PlayerPrefs.GetInt("Cpu6_Have",0)==0) {
                     Player_Cpu.Cpu_Num = 0;
                  }
                  break;
                case 7:
                  if (PlayerPrefs.GetInt("Cpu7_Have",0)==0) {
                     Player_Cpu.Cpu_Num = 0;
                  }
                  break;   
            } 
            
            // 0 becomes 1, making module 1 the fallback, and the result is saved as the selection.
            Player_Cpu.Cpu_Num = Mathf.Clamp(Player_Cpu.Cpu_Num,1,999);
            PlayerPrefs.SetInt("Cpu_Num",Player_Cpu.Cpu_Num);
            Use_Name = PlayerPrefs.GetString("Cpu"+(Player_Cpu.Cpu_Num)+"_Name", "");
            Use_Lv = PlayerPrefs.GetInt("Cpu" + (Cpu_Num) + "_Lv", 0);
            Use_Slv = PlayerPrefs.GetInt("Cpu" + (Cpu_Num) + "_Slv", 1);

            // Each Use_Lv adds 10% of the base, truncated to int: module 4's base 250 at Use_Lv 0
            // stays 250.
            Use_RotSpeed =(int)((float)(PlayerPrefs.GetInt("Cpu"+(Player_Cpu.Cpu_Num)+"_RotSpeed_Value", 0))*(1 + Use_Lv / 10f));
            Use_Def =(int)((float)(PlayerPrefs.GetInt("Cpu"+(Player_Cpu.Cpu_Num)+"_Def_Value", 0))*(1 + Use_Lv / 10f));
            Use_Weight =(int)((float)(PlayerPrefs.GetInt("Cpu"+(Player_Cpu.Cpu_Num)+"_Weight_Value", 0))*(1 + Use_Lv / 10f));
            // Reset before the switch so modules 1, 3 and 4 end with no bonus and the bonuses of a
            // previous module are dropped.
            Player.Atk_temp_cpu = 0;
            Player.Crit_temp_cpu = 0;
            Player.Immune_auto_on = false;
            switch (Cpu_Num)
            {
                case 2:
                    Player.Crit_temp_cpu = 10;
                    break;
                case 5:
                    Player.Atk_temp_cpu = 100;
                    break;
                case 6:
                    Player.Crit_temp_cpu = 30;
                    break;
                 case 7:
                    Player.Immune_auto_on = true;
                    break;
                    
            }
            // Refreshes durability and Use_OK for the newly selected module, since durability is
            // stored per module.
            Check();
        } 
        
    }
}
