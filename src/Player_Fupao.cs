/*
 * Keeps a catalogue of seven Fupao slots in PlayerPrefs and publishes the stats of the selected
 * slot through static Use_ fields. Start rewrites each slot's fixed stats under keys like
 * Fupao3_Range and, when Town_Save_Lado is 0, seeds slot 1. Setting ReTurn makes the next Update
 * check Fupao_Num against the _Have keys, derive level-scaled stats and call Check. Save_Bullet
 * and Save_Naijiu change the stored per-slot counters, and Check turns them into Use_Bullet,
 * Use_Naijiu and Use_OK. Use_BulletMax must be derived by Update before those counters mean
 * anything.
 */
using UnityEngine;

public class Player_Fupao : MonoBehaviour {

	/// <summary>
	/// Base stats for slot 1. Start copies every one of them except Naijiu and Lv into PlayerPrefs,
	/// and all other code reads the PlayerPrefs copies rather than these fields.
	/// </summary>
	private int Fupao1_Slv=1;
	private string Fupao1_Name="15机关炮";
	private int Fupao1_Range=8;
	private int Fupao1_Atk_Value=80;
	private int Fupao1_Def_Value=28;
	private int Fupao1_BulletMax_Value=6000;
	private int Fupao1_Weight_Value=110;
	private float Fupao1_HitCD=0.2f;
	private int Fupao1_Naijiu=100;
	private int Fupao1_Lv;

	/// <summary>
	/// Slots 2 to 7 follow the same layout. Update keeps one of them selected only if its _Have
	/// key, which GetWeapon writes, is nonzero.
	/// </summary>
	private int Fupao2_Slv=3;
	private string Fupao2_Name="M-次元机枪";
	private int Fupao2_Range=12;
	private int Fupao2_Atk_Value=110;
	private int Fupao2_Def_Value=45;
	private int Fupao2_BulletMax_Value=9200;
	private int Fupao2_Weight_Value=200;
	private float Fupao2_HitCD=0.16f;
	private int Fupao2_Naijiu=100;
	private int Fupao2_Lv;
	private int Fupao2_Have;

	private int Fupao3_Slv=1;
	private string Fupao3_Name="爆射机关枪";
	private int Fupao3_Range=9;
	private int Fupao3_Atk_Value=120;
	private int Fupao3_Def_Value=40;
	private int Fupao3_BulletMax_Value=7800;
	private int Fupao3_Weight_Value=350;
	private float Fupao3_HitCD=0.2f;
	private int Fupao3_Naijiu=100;
	private int Fupao3_Lv;
	private int Fupao3_Have;

	private int Fupao4_Slv=2;
	private string Fupao4_Name="火焰发射器";
	private int Fupao4_Range=6;
	private int Fupao4_Atk_Value=70;
	private int Fupao4_Def_Value=60;
	private int Fupao4_BulletMax_Value=20000;
	private int Fupao4_Weight_Value=300;
	private float Fupao4_HitCD=0.1f;
	private int Fupao4_Naijiu=100;
	private int Fupao4_Lv;
	private int Fupao4_Have;

	private int Fupao5_Slv=3;
	private string Fupao5_Name="电光之翼";
	private int Fupao5_Range=12;
	private int Fupao5_Atk_Value=100;
	private int Fupao5_Def_Value=90;
	private int Fupao5_BulletMax_Value=9800;
	private int Fupao5_Weight_Value=460;
	private float Fupao5_HitCD=0.18f;
	private int Fupao5_Naijiu=100;
	private int Fupao5_Lv;
	private int Fupao5_Have;

	private int Fupao6_Slv=4;
	private string Fupao6_Name="T暴龙导弹";
	private int Fupao6_Range=20;
	private int Fupao6_Atk_Value=450;
	private int Fupao6_Def_Value=30;
	private int Fupao6_BulletMax_Value=480;
	private int Fupao6_Weight_Value=650;
	private float Fupao6_HitCD=1f;
	private int Fupao6_Naijiu=100;
	private int Fupao6_Lv;
	private int Fupao6_Have;

	private int Fupao7_Slv=3;
	private string Fupao7_Name="G-次元浮游炮";
	private int Fupao7_Range=20;
	private int Fupao7_Atk_Value=80;
	private int Fupao7_Def_Value=25;
	private int Fupao7_BulletMax_Value=3200;
	private int Fupao7_Weight_Value=40;
	private float Fupao7_HitCD=0.2f;
	private int Fupao7_Naijiu=100;
	private int Fupao7_Lv;
	private int Fupao7_Have;

	/// <summary>
	/// While true, the next Update re-derives every Use_ value and then clears the flag. Start sets
	/// it, so the first frame always refreshes.
	/// </summary>
	public static bool ReTurn=true;
	/// <summary>
	/// Stats of the selected slot, shared statically. Use_Atk, Use_Def, Use_BulletMax and
	/// Use_Weight are already scaled by Use_Lv.
	/// </summary>
	public static string Use_Name;
	public static int Use_Range;
	public static int Use_Atk;
	public static float Use_HitCD;
	public static int Use_Def;
	public static int Use_Bullet;
	public static int Use_BulletMax;
	public static int Use_Naijiu;
	public static int Use_Weight;
	public static int Use_Lv;
	public static int Use_Slv;
	/// <summary>
	/// True only when the selected slot has both Use_Bullet and Use_Naijiu above zero, as decided
	/// by Check.
	/// </summary>
	public static bool Use_OK;
	/// <summary>
	/// Selected slot number, restored from the Fupao_Num key and corrected and written back by
	/// Update.
	/// </summary>
	public static int Fupao_Num;

	void Start () {
		ReTurn=true;
		// A missing key gives 0, which Update later turns into slot 1.
		Fupao_Num=PlayerPrefs.GetInt("Fupao_Num",0);

		// The base stats are rewritten on every Start, so editing a field above also changes
		// existing saves. GetWeapon and Update rely on these keys already being present.
		PlayerPrefs.SetString("Fupao1_Name",Fupao1_Name);
		PlayerPrefs.SetInt("Fupao1_Slv",Fupao1_Slv);
		PlayerPrefs.SetFloat("Fupao1_HitCD",Fupao1_HitCD);
		PlayerPrefs.SetInt("Fupao1_Range",Fupao1_Range);
		PlayerPrefs.SetInt("Fupao1_Atk_Value",Fupao1_Atk_Value);
		PlayerPrefs.SetInt("Fupao1_Def_Value",Fupao1_Def_Value);
		PlayerPrefs.SetInt("Fupao1_BulletMax_Value",Fupao1_BulletMax_Value);
		PlayerPrefs.SetInt("Fupao1_Weight_Value",Fupao1_Weight_Value);
		
		PlayerPrefs.SetString("Fupao2_Name",Fupao2_Name);
		PlayerPrefs.SetInt("Fupao2_Slv",Fupao2_Slv);
		PlayerPrefs.SetFloat("Fupao2_HitCD",Fupao2_HitCD);
		PlayerPrefs.SetInt("Fupao2_Range",Fupao2_Range);
		PlayerPrefs.SetInt("Fupao2_Atk_Value",Fupao2_Atk_Value);
		PlayerPrefs.SetInt("Fupao2_Def_Value",Fupao2_Def_Value);
		PlayerPrefs.SetInt("Fupao2_BulletMax_Value",Fupao2_BulletMax_Value);
		PlayerPrefs.SetInt("Fupao2_Weight_Value",Fupao2_Weight_Value);
		
		PlayerPrefs.SetString("Fupao3_Name",Fupao3_Name);
		PlayerPrefs.SetInt("Fupao3_Slv",Fupao3_Slv);
		PlayerPrefs.SetFloat("Fupao3_HitCD",Fupao3_HitCD);
		PlayerPrefs.SetInt("Fupao3_Range",Fupao3_Range);
		PlayerPrefs.SetInt("Fupao3_Atk_Value",Fupao3_Atk_Value);
		PlayerPrefs.SetInt("Fupao3_Def_Value",Fupao3_Def_Value);
		PlayerPrefs.SetInt("Fupao3_BulletMax_Value",Fupao3_BulletMax_Value);
		PlayerPrefs.SetInt("Fupao3_Weight_Value",Fupao3_Weight_Value);
		
		PlayerPrefs.SetString("Fupao4_Name",Fupao4_Name);
		PlayerPrefs.SetInt("Fupao4_Slv",Fupao4_Slv);
		PlayerPrefs.SetFloat("Fupao4_HitCD",Fupao4_HitCD);
		PlayerPrefs.SetInt("Fupao4_Range",Fupao4_Range);
		PlayerPrefs.SetInt("Fupao4_Atk_Value",Fupao4_Atk_Value);
		PlayerPrefs.SetInt("Fupao4_Def_Value",Fupao4_Def_Value);
		PlayerPrefs.SetInt("Fupao4_BulletMax_Value",Fupao4_BulletMax_Value);
		PlayerPrefs.SetInt("Fupao4_Weight_Value",Fupao4_Weight_Value);
		
		PlayerPrefs.SetString("Fupao5_Name",Fupao5_Name);
		PlayerPrefs.SetInt("Fupao5_Slv",Fupao5_Slv);
		PlayerPrefs.SetFloat("Fupao5_HitCD",Fupao5_HitCD);
		PlayerPrefs.SetInt("Fupao5_Range",Fupao5_Range);
		PlayerPrefs.SetInt("Fupao5_Atk_Value",Fupao5_Atk_Value);
		PlayerPrefs.SetInt("Fupao5_Def_Value",Fupao5_Def_Value);
		PlayerPrefs.SetInt("Fupao5_BulletMax_Value",Fupao5_BulletMax_Value);
		PlayerPrefs.SetInt("Fupao5_Weight_Value",Fupao5_Weight_Value);
		
		PlayerPrefs.SetString("Fupao6_Name",Fupao6_Name);
		PlayerPrefs.SetInt("Fupao6_Slv",Fupao6_Slv);
		PlayerPrefs.SetFloat("Fupao6_HitCD",Fupao6_HitCD);
		PlayerPrefs.SetInt("Fupao6_Range",Fupao6_Range);
		PlayerPrefs.SetInt("Fupao6_Atk_Value",Fupao6_Atk_Value);
		PlayerPrefs.SetInt("Fupao6_Def_Value",Fupao6_Def_Value);
		PlayerPrefs.SetInt("Fupao6_BulletMax_Value",Fupao6_BulletMax_Value);
		PlayerPrefs.SetInt("Fupao6_Weight_Value",Fupao6_Weight_Value);
		
		PlayerPrefs.SetString("Fupao7_Name",Fupao7_Name);
		PlayerPrefs.SetInt("Fupao7_Slv",Fupao7_Slv);
		PlayerPrefs.SetFloat("Fupao7_HitCD",Fupao7_HitCD);
		PlayerPrefs.SetInt("Fupao7_Range",Fupao7_Range);
		PlayerPrefs.SetInt("Fupao7_Atk_Value",Fupao7_Atk_Value);
		PlayerPrefs.SetInt("Fupao7_Def_Value",Fupao7_Def_Value);
		PlayerPrefs.SetInt("Fupao7_BulletMax_Value",Fupao7_BulletMax_Value);
		PlayerPrefs.SetInt("Fupao7_Weight_Value",Fupao7_Weight_Value);

		// With Town_Save_Lado unset or 0, slot 1 gets 560 bullets and Naijiu 100. Slot 1 needs no
		// _Have key because Update never checks it.
		if(PlayerPrefs.GetInt("Town_Save_Lado",0)==0)
		{
			PlayerPrefs.SetInt("Fupao1_Bullet",560);
			PlayerPrefs.SetInt("Fupao1_Naijiu",100);
		}
	}
	/// <summary>
	/// The first grant of slot ID marks it owned, shows a tip with its stored name, fills its
	/// bullets to the unscaled BulletMax_Value and sets Naijiu to 100. A repeat grant instead
	/// passes GetItems to Game_Items.Get_Items under Items_fupaoNeed. The name and cap come from
	/// PlayerPrefs, so Start must have stored them first.
	/// </summary>
	public static void GetWeapon(int ID,int GetItems)
	{
		if(PlayerPrefs.GetInt("Fupao"+ID+"_Have",0)==0)
		{
			UI_fire.Say_right_on=true;
			UI_All.Tip("获得 "+PlayerPrefs.GetString("Fupao"+ID+"_Name",""));
			PlayerPrefs.SetInt("Fupao"+ID+"_Have",1);
			PlayerPrefs.SetInt("Fupao"+ID+"_Bullet",PlayerPrefs.GetInt("Fupao"+ID+"_BulletMax_Value"));
			PlayerPrefs.SetInt("Fupao"+ID+"_Naijiu",100);
		}
		else
		Game_Items.Get_Items("Items_fupaoNeed",GetItems,true);
	}
	/// <summary>
	/// Adds Value to the selected slot's stored bullets, clamped to 0..Use_BulletMax, then
	/// refreshes the Use_ fields. Example: 100 stored with Value -150 gives 0, and Use_OK becomes
	/// false. A missing key starts from 999999999, which the clamp cuts down to Use_BulletMax, so
	/// the slot reads as full.
	/// </summary>
	public static void Save_Bullet(int Value)
	{
		PlayerPrefs.SetInt("Fupao"+Fupao_Num+"_Bullet",Mathf.Clamp( PlayerPrefs.GetInt("Fupao"+Fupao_Num+"_Bullet",999999999)+Value,0,Use_BulletMax ));
		Check();
	}
	/// <summary>
	/// Same pattern for Naijiu, kept in 0..100. A missing key counts as 100.
	/// </summary>
	public static void Save_Naijiu(int Value)
	{
		PlayerPrefs.SetInt("Fupao"+Fupao_Num+"_Naijiu",Mathf.Clamp( PlayerPrefs.GetInt("Fupao"+Fupao_Num+"_Naijiu",100)+Value,0,100 ));
		Check();
	}
	/// <summary>
	/// Reads the selected slot's stored counters with the same defaults and clamps as the Save
	/// methods. Use_BulletMax must already be set: while it is still 0, the bullet count clamps to
	/// 0 and Use_OK stays false.
	/// </summary>
	public static void Check()
	{
		Use_Bullet=Mathf.Clamp(PlayerPrefs.GetInt("Fupao"+Fupao_Num+"_Bullet",999999999),0,Use_BulletMax);
		Use_Naijiu=Mathf.Clamp(PlayerPrefs.GetInt("Fupao"+Fupao_Num+"_Naijiu",100),0,100);
		// The two tests are complementary, so Use_OK is set on every call.
		if(Use_Bullet>0&&Use_Naijiu>0)
		Use_OK=true;
		if(Use_Bullet<=0||Use_Naijiu<=0)
		Use_OK=false;
	}
	void Update () {
		if(ReTurn)
		{
			ReTurn=false;
			// Ownership is checked only for slots 2 to 7. An unowned slot falls back to 0.
			switch(Fupao_Num)
			{
			case 2 :if(PlayerPrefs.GetInt("Fupao2_Have",0)==0)
				Fupao_Num=0;
				break;
			case 3 :if(PlayerPrefs.GetInt("Fupao3_Have",0)==0)
				Fupao_Num=0;
				break;
			case 4 :if(PlayerPrefs.GetInt("Fupao4_Have",0)==0)
				Fupao_Num=0;
				break;
			case 5 :if(PlayerPrefs.GetInt("Fupao5_Have",0)==0)
				Fupao_Num=0;
				break;
			case 6 :if(PlayerPrefs.GetInt("Fupao6_Have",0)==0)
				Fupao_Num=0;
				break;
			case 7 :if(PlayerPrefs.GetInt("Fupao7_Have",0)==0)
				Fupao_Num=0;
				break;
			}
			// Turns 0, from a fresh save or an unowned slot, into slot 1 before the choice is
			// saved.
			Fupao_Num=Mathf.Clamp(Fupao_Num,1,999);
			PlayerPrefs.SetInt("Fupao_Num",Fupao_Num);
			Use_Name=PlayerPrefs.GetString("Fupao"+Fupao_Num+"_Name","");
			Use_Lv=PlayerPrefs.GetInt("Fupao"+Fupao_Num+"_Lv",0);
			Use_Slv=PlayerPrefs.GetInt("Fupao"+Fupao_Num+"_Slv",1);
			Use_Range=PlayerPrefs.GetInt("Fupao"+Fupao_Num+"_Range",999);
			// Each level adds 10% to the base stat. Player.AtkUp_all is then added unscaled, and
			// the sum is truncated to int. Example: slot 1 at Lv 5 gives 80 × 1.5 = 120, plus
			// AtkUp_all.
			Use_Atk=(int)((PlayerPrefs.GetInt("Fupao"+Fupao_Num+"_Atk_Value",0))*(1+(int)Use_Lv/10f)+Player.AtkUp_all);
			Use_HitCD=PlayerPrefs.GetFloat("Fupao"+Fupao_Num+"_HitCD");
			Use_Def=(int)((PlayerPrefs.GetInt("Fupao"+Fupao_Num+"_Def_Value",0))*(1+(int)Use_Lv/10f));
			// The bullet cap scales the same way, so 6000 at Lv 5 becomes 9000. Save_Bullet and
			// Check clamp against this value.
			Use_BulletMax=(int)((PlayerPrefs.GetInt("Fupao"+Fupao_Num+"_BulletMax_Value",0))*(1+(int)Use_Lv/10f));
			Use_Weight=(int)((PlayerPrefs.GetInt("Fupao"+Fupao_Num+"_Weight_Value",0))*(1+(int)Use_Lv/10f));
			// Runs last so the counters are clamped against the newly derived Use_BulletMax.
			Check();
		}
	}
}
