/*
 * Keeps a catalogue of seven Power slots in PlayerPrefs and publishes the selected slot's stats
 * through static Use_ fields; it has no bullet counter. Start rewrites each slot's fixed stats
 * under keys like Power4_Def_Value. Setting ReTurn makes the next Update check Power_Num against
 * the _Have keys, derive level-scaled stats, set Player.Immune_move_on and call Check. Save_Naijiu
 * changes the stored per-slot Naijiu, and Check turns it into Use_Naijiu and Use_OK.
 */
using UnityEngine;

public class Player_Power : MonoBehaviour {

	/// <summary>
	/// Base stats for slot 1. Start stores all of them except Naijiu and Lv in PlayerPrefs, and the
	/// rest of the code reads only those keys.
	/// </summary>
	private int Power1_Slv=1;
	private string Power1_Name="OHC";
	private float Power1_MoveSpeed_Value=1.2f;
	private int Power1_Def_Value=100;
	private int Power1_Max_Value=4500;
	private int Power1_Weight_Value=70;
	private int Power1_Naijiu=100;
	private int Power1_Lv;

	private int Power2_Slv=3;
	private string Power2_Name="M-次元引擎";
	private float Power2_MoveSpeed_Value=1.6f;
	private int Power2_Def_Value=150;
	private int Power2_Max_Value=8200;
	private int Power2_Weight_Value=120;
	private int Power2_Naijiu=100;
	private int Power2_Lv;
	private int Power2_Have;

	private int Power3_Slv=1;
	private string Power3_Name="V100";
	private float Power3_MoveSpeed_Value=1.3f;
	private int Power3_Def_Value=120;
	private int Power3_Max_Value=6500;
	private int Power3_Weight_Value=80;
	private int Power3_Naijiu=100;
	private int Power3_Lv;
	private int Power3_Have;

	private int Power4_Slv=2;
	private string Power4_Name="雷龙引擎";
	private float Power4_MoveSpeed_Value=1f;
	private int Power4_Def_Value=560;
	private int Power4_Max_Value=7500;
	private int Power4_Weight_Value=200;
	private int Power4_Naijiu=100;
	private int Power4_Lv;
	private int Power4_Have;

	private int Power5_Slv=3;
	private string Power5_Name="核能推动机";
	private float Power5_MoveSpeed_Value=1.7f;
	private int Power5_Def_Value=120;
	private int Power5_Max_Value=6800;
	private int Power5_Weight_Value=60;
	private int Power5_Naijiu=100;
	private int Power5_Lv;
	private int Power5_Weight;
	private int Power5_Have;

	private int Power6_Slv=4;
	private string Power6_Name="远古机械";
	private float Power6_MoveSpeed_Value=1.5f;
	private int Power6_Def_Value=200;
	private int Power6_Max_Value=9800;
	private int Power6_Weight_Value=160;
	private int Power6_Naijiu=100;
	private int Power6_Lv;
	private int Power6_Have;

	private int Power7_Slv=3;
	private string Power7_Name="G-次元引擎";
	private float Power7_MoveSpeed_Value=1.5f;
	private int Power7_Def_Value=150;
	private int Power7_Max_Value=7400;
	private int Power7_Weight_Value=180;
	private int Power7_Naijiu=100;
	private int Power7_Lv;
	private int Power7_Have;

	/// <summary>
	/// While true, the next Update re-derives every Use_ value and then clears the flag. Start sets
	/// it so the first frame refreshes.
	/// </summary>
	public static bool ReTurn=true;
	public static string Use_Name;
	/// <summary>
	/// Stats of the selected slot. Use_MoveSpeed, Use_Max, Use_Def and Use_Weight are scaled by
	/// Use_Lv.
	/// </summary>
	public static float Use_MoveSpeed;
	public static int Use_Max;
	public static int Use_Def;
	public static int Use_Naijiu;
	public static int Use_Weight;
	public static int Use_Lv;
	public static int Use_Slv;
	/// <summary>
	/// True only while the selected slot's Naijiu is above zero.
	/// </summary>
	public static bool Use_OK;
	public static int Power_Num;
	
	void Start () {
		ReTurn=true;
		// A missing key gives 0, which Update turns into slot 1.
		Power_Num=PlayerPrefs.GetInt("Power_Num",0);

		// Rewritten on every Start, so editing a field above also changes existing saves.
		// GetWeapon reads the stored names.
		PlayerPrefs.SetString("Power1_Name",Power1_Name);
		PlayerPrefs.SetInt("Power1_Slv",Power1_Slv);
		PlayerPrefs.SetFloat("Power1_MoveSpeed_Value",Power1_MoveSpeed_Value);
		PlayerPrefs.SetInt("Power1_Max_Value",Power1_Max_Value);
		PlayerPrefs.SetInt("Power1_Def_Value",Power1_Def_Value);
		PlayerPrefs.SetInt("Power1_Weight_Value",Power1_Weight_Value);

		PlayerPrefs.SetString("Power2_Name",Power2_Name);
		PlayerPrefs.SetInt("Power2_Slv",Power2_Slv);
		PlayerPrefs.SetFloat("Power2_MoveSpeed_Value",Power2_MoveSpeed_Value);
		PlayerPrefs.SetInt("Power2_Max_Value",Power2_Max_Value);
		PlayerPrefs.SetInt("Power2_Def_Value",Power2_Def_Value);
		PlayerPrefs.SetInt("Power2_Weight_Value",Power2_Weight_Value);

		PlayerPrefs.SetString("Power3_Name",Power3_Name);
		PlayerPrefs.SetInt("Power3_Slv",Power3_Slv);
		PlayerPrefs.SetFloat("Power3_MoveSpeed_Value",Power3_MoveSpeed_Value);
		PlayerPrefs.SetInt("Power3_Max_Value",Power3_Max_Value);
		PlayerPrefs.SetInt("Power3_Def_Value",Power3_Def_Value);
		PlayerPrefs.SetInt("Power3_Weight_Value",Power3_Weight_Value);

		PlayerPrefs.SetString("Power4_Name",Power4_Name);
		PlayerPrefs.SetInt("Power4_Slv",Power4_Slv);
		PlayerPrefs.SetFloat("Power4_MoveSpeed_Value",Power4_MoveSpeed_Value);
		PlayerPrefs.SetInt("Power4_Max_Value",Power4_Max_Value);
		PlayerPrefs.SetInt("Power4_Def_Value",Power4_Def_Value);
		PlayerPrefs.SetInt("Power4_Weight_Value",Power4_Weight_Value);

		PlayerPrefs.SetString("Power5_Name",Power5_Name);
		PlayerPrefs.SetInt("Power5_Slv",Power5_Slv);
		PlayerPrefs.SetFloat("Power5_MoveSpeed_Value",Power5_MoveSpeed_Value);
		PlayerPrefs.SetInt("Power5_Max_Value",Power5_Max_Value);
		PlayerPrefs.SetInt("Power5_Def_Value",Power5_Def_Value);
		PlayerPrefs.SetInt("Power5_Weight_Value",Power5_Weight_Value);

		PlayerPrefs.SetString("Power6_Name",Power6_Name);
		PlayerPrefs.SetInt("Power6_Slv",Power6_Slv);
		PlayerPrefs.SetFloat("Power6_MoveSpeed_Value",Power6_MoveSpeed_Value);
		PlayerPrefs.SetInt("Power6_Max_Value",Power6_Max_Value);
		PlayerPrefs.SetInt("Power6_Def_Value",Power6_Def_Value);
		PlayerPrefs.SetInt("Power6_Weight_Value",Power6_Weight_Value);

		PlayerPrefs.SetString("Power7_Name",Power7_Name);
		PlayerPrefs.SetInt("Power7_Slv",Power7_Slv);
		PlayerPrefs.SetFloat("Power7_MoveSpeed_Value",Power7_MoveSpeed_Value);
		PlayerPrefs.SetInt("Power7_Max_Value",Power7_Max_Value);
		PlayerPrefs.SetInt("Power7_Def_Value",Power7_Def_Value);
		PlayerPrefs.SetInt("Power7_Weight_Value",Power7_Weight_Value);

		// With Town_Save_Lado unset or 0, slot 1 starts at Naijiu 100. Slot 1 needs no _Have key
		// because Update never checks it.
		if(PlayerPrefs.GetInt("Town_Save_Lado",0)==0)
		{
			PlayerPrefs.SetInt("Power1_Naijiu",100);
		}
	}
	/// <summary>
	/// The first grant of slot ID marks it owned, shows a tip with its stored name and sets Naijiu
	/// to 100. A repeat grant passes GetItems to Game_Items.Get_Items under Items_powerNeed
	/// instead.
	/// </summary>
	public static void GetWeapon(int ID,int GetItems)
	{
		if(PlayerPrefs.GetInt("Power"+ID+"_Have",0)==0)
		{
			UI_fire.Say_right_on=true;
			UI_All.Tip("获得 "+PlayerPrefs.GetString("Power"+ID+"_Name",""));
			PlayerPrefs.SetInt("Power"+ID+"_Have",1);
			PlayerPrefs.SetInt("Power"+ID+"_Naijiu",100);
		}
		else
		Game_Items.Get_Items("Items_powerNeed",GetItems,true);
	}
	/// <summary>
	/// Adds Value to the selected slot's stored Naijiu, clamped to 0..100, then refreshes. Example:
	/// 30 stored with Value -50 gives 0, and Use_OK becomes false. A missing key counts as 100.
	/// </summary>
	public static void Save_Naijiu(int Value)
	{
		PlayerPrefs.SetInt("Power"+Power_Num+"_Naijiu",Mathf.Clamp( PlayerPrefs.GetInt("Power"+Power_Num+"_Naijiu",100)+Value,0,100 ));
		Check();
	}
	/// <summary>
	/// Depends only on Power_Num and the stored Naijiu, so unlike the bullet check it gives a
	/// correct result even before Update has derived any stats.
	/// </summary>
	public static void Check()
	{
		Use_Naijiu=Mathf.Clamp(PlayerPrefs.GetInt("Power"+Power_Num+"_Naijiu",100),0,100);
		if(Use_Naijiu>0)
			Use_OK=true;
		if(Use_Naijiu<=0)
			Use_OK=false;
	}
	void Update () {
		if(ReTurn)
		{
			ReTurn=false;
			// Ownership is checked only for slots 2 to 7. An unowned slot falls back to 0.
			switch(Power_Num)
			{
			case 2 :if(PlayerPrefs.GetInt("Power2_Have",0)==0)
				Power_Num=0;
				break;
			case 3 :if(PlayerPrefs.GetInt("Power3_Have",0)==0)
				Power_Num=0;
				break;
			case 4 :if(PlayerPrefs.GetInt("Power4_Have",0)==0)
				Power_Num=0;
				break;
			case 5 :if(PlayerPrefs.GetInt("Power5_Have",0)==0)
				Power_Num=0;
				break;
			case 6 :if(PlayerPrefs.GetInt("Power6_Have",0)==0)
				Power_Num=0;
				break;
			case 7 :if(PlayerPrefs.GetInt("Power7_Have",0)==0)
				Power_Num=0;
				break;
			}
			// Turns 0 into slot 1 before the choice is saved.
			Power_Num=Mathf.Clamp(Power_Num,1,999);
			PlayerPrefs.SetInt("Power_Num",Power_Num);
			Use_Name=PlayerPrefs.GetString("Power"+Power_Num+"_Name","");
			Use_Lv=PlayerPrefs.GetInt("Power"+Power_Num+"_Lv",0);
			Use_Slv=PlayerPrefs.GetInt("Power"+Power_Num+"_Slv",1);
			// Stays a float. Each level adds 10%, so slot 1 at Lv 5 gives 1.2 × 1.5, about 1.8.
			Use_MoveSpeed=PlayerPrefs.GetFloat("Power"+Power_Num+"_MoveSpeed_Value",0)*(1+(int)Use_Lv/10f);
			// Truncated after scaling. Example: 4500 at Lv 5 becomes 6750.
			Use_Max=(int)((PlayerPrefs.GetInt("Power"+Power_Num+"_Max_Value",0))*(1+(int)Use_Lv/10f));
			Use_Def=(int)((PlayerPrefs.GetInt("Power"+Power_Num+"_Def_Value",0))*(1+(int)Use_Lv/10f));
			Use_Weight=(int)((PlayerPrefs.GetInt("Power"+Power_Num+"_Weight_Value",0))*(1+(int)Use_Lv/10f));

			// Cleared first so that switching away from slot 7 turns the flag off. Only slot 7
			// sets it.
			Player.Immune_move_on=false;
			switch(Power_Num)
			{
			case 7:Player.Immune_move_on=true;break;
			}
			// Runs last so Use_OK matches the newly selected slot.
			Check();
		}
	}
}
