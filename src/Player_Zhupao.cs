/*
 * Seeds PlayerPrefs with the fixed stats of weapons 1 to 7, then keeps static fields that describe
 * the weapon in use. Start sets ReTurn. The next Update then checks the saved selection against
 * the "_Have" flags, saves it, and loads the Use_ stats from the stored values scaled by level.
 * GetWeapon, Save_Bullet and Save_Naijiu change the stored ammo and durability. Check then
 * recomputes Use_Bullet, Use_Naijiu and Use_OK against the Use_BulletMax loaded by the last
 * refresh.
 */
using UnityEngine;

//玩家的武器数据
public class Player_Zhupao : MonoBehaviour
{
    /// <summary>
    /// When true, the next Update reloads the selected weapon's stats once and then clears it, so
    /// any code can set it to ask for a refresh.
    /// </summary>
    public static bool ReTurn = true;
    void Start()
    {
        Player_Zhupao.ReTurn = true;
        // Restores the last selection that Update saved, with weapon 1 as the default.
        Player_Zhupao.Zhupao_Num = PlayerPrefs.GetInt("Zhupao_Num", 1);

        //加载武器数据
        PlayerPrefs.SetString("Zhupao1_Name", Zhupao1_Name);
        // Start runs this block and the ones below each time, so the stored stats of weapons 1 to
        // 7 always match these fields after startup.
        PlayerPrefs.SetInt("Zhupao1_Slv", Zhupao1_Slv);
        PlayerPrefs.SetFloat("Zhupao1_HitCD", Zhupao1_HitCD);
        PlayerPrefs.SetInt("Zhupao1_Atk_Value", Zhupao1_Atk_Value);
        PlayerPrefs.SetInt("Zhupao1_Def_Value", Zhupao1_Def_Value);
        PlayerPrefs.SetInt("Zhupao1_BulletMax_Value", Zhupao1_BulletMax_Value);
        PlayerPrefs.SetInt("Zhupao1_Weight_Value", Zhupao1_Weight_Value);

        PlayerPrefs.SetString("Zhupao2_Name", Zhupao2_Name);
        PlayerPrefs.SetInt("Zhupao2_Slv", Zhupao2_Slv);
        PlayerPrefs.SetFloat("Zhupao2_HitCD", Zhupao2_HitCD);
        PlayerPrefs.SetInt("Zhupao2_Atk_Value", Zhupao2_Atk_Value);
        PlayerPrefs.SetInt("Zhupao2_Def_Value", Zhupao2_Def_Value);
        PlayerPrefs.SetInt("Zhupao2_BulletMax_Value", Zhupao2_BulletMax_Value);
        PlayerPrefs.SetInt("Zhupao2_Weight_Value", Zhupao2_Weight_Value);

        PlayerPrefs.SetString("Zhupao3_Name", Zhupao3_Name);
        PlayerPrefs.SetInt("Zhupao3_Slv", Zhupao3_Slv);
        PlayerPrefs.SetFloat("Zhupao3_HitCD", Zhupao3_HitCD);
        PlayerPrefs.SetInt("Zhupao3_Atk_Value", Zhupao3_Atk_Value);
        PlayerPrefs.SetInt("Zhupao3_Def_Value", Zhupao3_Def_Value);
        PlayerPrefs.SetInt("Zhupao3_BulletMax_Value", Zhupao3_BulletMax_Value);
        PlayerPrefs.SetInt("Zhupao3_Weight_Value", Zhupao3_Weight_Value);

        PlayerPrefs.SetString("Zhupao4_Name", Zhupao4_Name);
        PlayerPrefs.SetInt("Zhupao4_Slv", Zhupao4_Slv);
        PlayerPrefs.SetFloat("Zhupao4_HitCD", Zhupao4_HitCD);
        PlayerPrefs.SetInt("Zhupao4_Atk_Value", Zhupao4_Atk_Value);
        PlayerPrefs.SetInt("Zhupao4_Def_Value", Zhupao4_Def_Value);
        PlayerPrefs.SetInt("Zhupao4_BulletMax_Value", Zhupao4_BulletMax_Value);
        PlayerPrefs.SetInt("Zhupao4_Weight_Value", Zhupao4_Weight_Value);

        PlayerPrefs.SetString("Zhupao5_Name", Zhupao5_Name);
        PlayerPrefs.SetInt("Zhupao5_Slv", Zhupao5_Slv);
        PlayerPrefs.SetFloat("Zhupao5_HitCD", Zhupao5_HitCD);
        PlayerPrefs.SetInt("Zhupao5_Atk_Value", Zhupao5_Atk_Value);
        PlayerPrefs.SetInt("Zhupao5_Def_Value", Zhupao5_Def_Value);
        PlayerPrefs.SetInt("Zhupao5_BulletMax_Value", Zhupao5_BulletMax_Value);
        PlayerPrefs.SetInt("Zhupao5_Weight_Value", Zhupao5_Weight_Value);

        PlayerPrefs.SetString("Zhupao6_Name", Zhupao6_Name);
        PlayerPrefs.SetInt("Zhupao6_Slv", Zhupao6_Slv);
        PlayerPrefs.SetFloat("Zhupao6_HitCD", Zhupao6_HitCD);
        PlayerPrefs.SetInt("Zhupao6_Atk_Value", Zhupao6_Atk_Value);
        PlayerPrefs.SetInt("Zhupao6_Def_Value", Zhupao6_Def_Value);
        PlayerPrefs.SetInt("Zhupao6_BulletMax_Value", Zhupao6_BulletMax_Value);
        PlayerPrefs.SetInt("Zhupao6_Weight_Value", Zhupao6_Weight_Value);

        PlayerPrefs.SetString("Zhupao7_Name", Zhupao7_Name);
        PlayerPrefs.SetInt("Zhupao7_Slv", Zhupao7_Slv);
        PlayerPrefs.SetFloat("Zhupao7_HitCD", Zhupao7_HitCD);
        PlayerPrefs.SetInt("Zhupao7_Atk_Value", Zhupao7_Atk_Value);
        PlayerPrefs.SetInt("Zhupao7_Def_Value", Zhupao7_Def_Value);
        PlayerPrefs.SetInt("Zhupao7_BulletMax_Value", Zhupao7_BulletMax_Value);
        PlayerPrefs.SetInt("Zhupao7_Weight_Value", Zhupao7_Weight_Value);

        //起始初始子弹
        if (PlayerPrefs.GetInt("Town_Save_Lado", 0) == 0)
        {
            // Only while Town_Save_Lado is still 0 (unset by default) does weapon 1 start with 3
            // rounds and durability Zhupao1_Naijiu.
            PlayerPrefs.SetInt("Zhupao1_Bullet", 3);
            PlayerPrefs.SetInt("Zhupao1_Naijiu", Zhupao1_Naijiu);
        }   
    }
    //获得武器
    public static void GetWeapon(int ID,int GetItems)
    {
        // A first pickup marks the weapon owned and fills it to its unscaled BulletMax_Value with
        // durability 100; for example GetWeapon(5, n) stores 48 rounds. A repeat pickup instead
        // grants GetItems of Items_zhupaoNeed.
        if (PlayerPrefs.GetInt("Zhupao" + ID + "_Have", 0) == 0)//获得新炮，把子弹设为满的
        {
            UI_fire.Say_right_on = true;
            // The name comes from the key Start wrote, so it stays empty if Start has not run yet.
            UI_All.Tip("获得 " + PlayerPrefs.GetString("Zhupao" + ID + "_Name", string.Empty));
            PlayerPrefs.SetInt("Zhupao" + ID + "_Have", 1);
            PlayerPrefs.SetInt("Zhupao" + ID + "_Bullet", PlayerPrefs.GetInt("Zhupao" + ID + "_BulletMax_Value", 0));
            PlayerPrefs.SetInt("Zhupao" + ID + "_Naijiu", 100);
        }
        else//已经有的炮就转换为物资
        {
            Game_Items.Get_Items("Items_zhupaoNeed", GetItems, true);
        }
    }
    public static void Save_Bullet(int Value)
    {
        // Adds Value, negative to spend, and clamps to 0..Use_BulletMax. A missing key reads as
        // 999999999, so it clamps to the maximum. Example: stored 2, Value -3 gives 0, and Check
        // then sets Use_OK false.
        PlayerPrefs.SetInt("Zhupao" + Zhupao_Num + "_Bullet", Mathf.Clamp(PlayerPrefs.GetInt("Zhupao" + Zhupao_Num + "_Bullet", 999999999) + Value, 0, Use_BulletMax));
        Check();
    }
    public static void Save_Naijiu(int Value)
    {
        // Same pattern for durability, kept within 0..100; for example 95 plus 10 stores 100.
        PlayerPrefs.SetInt("Zhupao" + Zhupao_Num + "_Naijiu", Mathf.Clamp(PlayerPrefs.GetInt("Zhupao" + Zhupao_Num + "_Naijiu", 100) + Value, 0, 100));
        Check();
    }
    public static void Check()//判断能否使用
    {
        // Clamps again on read, so a value stored before the maximum changed cannot show above the
        // current Use_BulletMax.
        Use_Bullet = Mathf.Clamp(PlayerPrefs.GetInt("Zhupao" + Zhupao_Num + "_Bullet", 999999999), 0, Use_BulletMax);
        Use_Naijiu = Mathf.Clamp(PlayerPrefs.GetInt("Zhupao" + Zhupao_Num + "_Naijiu", 100), 0, 100);

        // This test and the next are exact opposites, so every call sets Use_OK to one of the two
        // values.
        if (Use_Bullet <= 0 || Use_Naijiu <= 0)
        {
            Use_OK = false;
        }
        if (Use_Bullet > 0 && Use_Naijiu > 0)
        {
            Use_OK = true;
        }
    }
    void Update()
    {
        if (Player_Zhupao.ReTurn)//时时刷新
        {
            // Cleared before the work so the refresh runs only once per request.
            Player_Zhupao.ReTurn = false;
            //确保切到的炮是可用的,不可用的就切回1号炮
            switch (Zhupao_Num)
            {
                // For an unowned weapon from 2 to 7 the number is set to 0, which the clamp below
                // turns into 1. Weapon 1 and numbers above 7 pass without an ownership check.
                case 2:
                    if (PlayerPrefs.GetInt("Zhupao2_Have", 0) == 0)
                    {
                        Zhupao_Num = 0;
                    }; break;
                case 3:
                    if (PlayerPrefs.GetInt("Zhupao3_Have", 0) == 0)
                    {
                        Zhupao_Num = 0;
                    }; break;
                case 4:
                    if (PlayerPrefs.GetInt("Zhupao4_Have", 0) == 0)
                    {
                        Zhupao_Num = 0;
                    }; break;
                case 5:
                    if (PlayerPrefs.GetInt("Zhupao5_Have", 0) == 0)
                    {
                        Zhupao_Num = 0;
                    }; break;
                case 6:
                    if (PlayerPrefs.GetInt("Zhupao6_Have", 0) == 0)
                    {
                        Zhupao_Num = 0;
                    }; break;
                case 7:
                    if (PlayerPrefs.GetInt("Zhupao7_Have", 0) == 0)
                    {
                        Zhupao_Num = 0;
                    }; break;
            }
            // Maps 0 and negatives to 1; for example an unowned weapon 4 ends up as weapon 1.
            Zhupao_Num = Mathf.Clamp(Zhupao_Num, 1, 999);//设置炮的编号

            // Persisted so the next Start restores the same choice.
            PlayerPrefs.SetInt("Zhupao_Num", Zhupao_Num);//保存枪
            //把武器的数据提取出来
            Use_Name = PlayerPrefs.GetString("Zhupao" + Zhupao_Num + "_Name", string.Empty);
            // The level key is never written in this class; without it the level is 0 and scaling
            // leaves the values unchanged.
            Use_Lv = PlayerPrefs.GetInt("Zhupao" + Zhupao_Num + "_Lv", 0);
            Use_Slv = PlayerPrefs.GetInt("Zhupao" + Zhupao_Num + "_Slv", 1);
            // Scales by 1 + Lv/10, adds Player.AtkUp_all, and only then truncates. Weapon 1 at Lv
            // 2 gives 920 * 1.2 = 1104 plus the bonus. HitCD below is not scaled.
            Use_Atk = (int)(PlayerPrefs.GetInt("Zhupao" + Zhupao_Num + "_Atk_Value", 0) * (1 + Use_Lv / 10f)+Player.AtkUp_all);
            Use_HitCD = PlayerPrefs.GetFloat("Zhupao" + Zhupao_Num + "_HitCD", 0);
            Use_Def = (int)(PlayerPrefs.GetInt("Zhupao" + Zhupao_Num + "_Def_Value", 0) * (1 + Use_Lv / 10f));
            // Example: weapon 1 at Lv 3 gives 62 * 1.3 = 80.6, truncated to 80. Save_Bullet and
            // Check clamp ammo against this value.
            Use_BulletMax = (int)(PlayerPrefs.GetInt("Zhupao" + Zhupao_Num + "_BulletMax_Value", 0) * (1 + Use_Lv / 10f));
            Use_Weight = (int)(PlayerPrefs.GetInt("Zhupao" + Zhupao_Num + "_Weight_Value", 0) * (1 + Use_Lv / 10f));

            // Runs after Use_BulletMax is updated because Check clamps ammo against it.
            Check();
        }
    }
    /// <summary>
    /// The Use_ fields are static, so every instance and other classes share one view of the
    /// current weapon.
    /// </summary>
    public static string Use_Name;
    public static int Use_Atk;
    public static float Use_HitCD;
    public static int Use_Def;
    public static int Use_Bullet;
    public static int Use_BulletMax;
    public static int Use_Naijiu;
    public static int Use_Weight;
    public static int Use_Lv;
    public static int Use_Slv;
    public static bool Use_OK;
    public static int Zhupao_Num;
    int Zhupao1_Lv;
    int Zhupao2_Lv;
    int Zhupao2_Have;
    int Zhupao3_Lv;
    int Zhupao3_Have;
    int Zhupao4_Lv;
    int Zhupao4_Have;
    int Zhupao5_Lv;
    int Zhupao5_Have;
    int Zhupao6_Lv;
    int Zhupao6_Have;
    int Zhupao7_Lv;
    int Zhupao7_Have;
    int Zhupao8_Lv;
    int Zhupao8_Have;
    //那把枪啊,枪长射速子弹量设计
    int Zhupao1_Slv = 1;//等级
    /// <summary>
    /// The per-weapon fields that follow are defaults only, and Start copies them into PlayerPrefs.
    /// Scripts read the stored copies instead of these fields.
    /// </summary>
    string Zhupao1_Name = "165T型炮";//武器名字及称号
    int Zhupao1_Atk_Value = 920;//攻击值
    int Zhupao1_Def_Value = 58;//装甲防御值
    int Zhupao1_BulletMax_Value = 62;//子弹载弹量
    int Zhupao1_Weight_Value = 360;//重量
    float Zhupao1_HitCD = 3.0f;//攻击间隔
    int Zhupao1_Naijiu = 100;

    /// <summary>
    /// Slv is stored as given and loaded into Use_Slv; nothing here scales it by level.
    /// </summary>
    int Zhupao2_Slv = 3;//等级
    string Zhupao2_Name = "M-次元主炮";//武器名字及称号
    int Zhupao2_Atk_Value = 1250;//攻击值
    int Zhupao2_Def_Value = 105;//装甲防御值
    int Zhupao2_BulletMax_Value = 62;//子弹载弹量
    int Zhupao2_Weight_Value = 200;//重量
    float Zhupao2_HitCD = 2.0f;//攻击间隔
    int Zhupao2_Naijiu = 100;

    int Zhupao3_Slv = 1;//等级
    string Zhupao3_Name = "装甲破坏炮";//武器名字及称号
    int Zhupao3_Atk_Value = 950;//攻击值
    int Zhupao3_Def_Value = 150;//装甲防御值
    int Zhupao3_BulletMax_Value = 128;//子弹载弹量
    int Zhupao3_Weight_Value = 850;//重量
    float Zhupao3_HitCD = 3.0f;//攻击间隔
    int Zhupao3_Naijiu = 100;

    int Zhupao4_Slv = 2;//等级
    string Zhupao4_Name = "T-榴弹炮";//武器名字及称号
    int Zhupao4_Atk_Value = 1050;//攻击值
    int Zhupao4_Def_Value = 80;//装甲防御值
    int Zhupao4_BulletMax_Value = 82;//子弹载弹量
    int Zhupao4_Weight_Value = 450;//重量
    float Zhupao4_HitCD = 4.0f;//攻击间隔
    int Zhupao4_Naijiu = 100;

    int Zhupao5_Slv = 3;//等级
    string Zhupao5_Name = "轨道激光炮";//武器名字及称号
    int Zhupao5_Atk_Value = 1100;//攻击值
    int Zhupao5_Def_Value = 95;//装甲防御值
    int Zhupao5_BulletMax_Value = 48;//子弹载弹量
    int Zhupao5_Weight_Value = 420;//重量
    float Zhupao5_HitCD = 7.0f;//攻击间隔
    int Zhupao5_Naijiu = 100;

    int Zhupao6_Slv = 4;//等级
    string Zhupao6_Name = "极限爆射炮";//武器名字及称号
    int Zhupao6_Atk_Value = 2450;//攻击值
    int Zhupao6_Def_Value = 120;//装甲防御值
    int Zhupao6_BulletMax_Value = 32;//子弹载弹量
    int Zhupao6_Weight_Value = 1260;//重量
    float Zhupao6_HitCD = 0.5f;//攻击间隔
    int Zhupao6_Naijiu = 100;

    /// <summary>
    /// Weapon 7 has the same attack and weight as weapon 1 but a longer interval and more armor.
    /// </summary>
    int Zhupao7_Slv = 3;//等级
    string Zhupao7_Name = "G-次元主炮";//武器名字及称号
    int Zhupao7_Atk_Value = 920;//攻击值
    int Zhupao7_Def_Value = 150;//装甲防御值
    int Zhupao7_BulletMax_Value = 62;//子弹载弹量
    int Zhupao7_Weight_Value = 360;//重量
    float Zhupao7_HitCD = 3.5f;//攻击间隔
    int Zhupao7_Naijiu = 100;

    /// <summary>
    /// Start copies only weapons 1 to 7 into PlayerPrefs, so these values never reach storage
    /// through this class.
    /// </summary>
    int Zhupao8_Slv = 3;//等级
    string Zhupao8_Name = "B-次元主炮";//武器名字及称号
    int Zhupao8_Atk_Value = 1600;//攻击值
    int Zhupao8_Def_Value = 80;//装甲防御值
    int Zhupao8_BulletMax_Value = 48;//子弹载弹量
    int Zhupao8_Weight_Value = 540;//重量
    float Zhupao8_HitCD = 5.0f;//攻击间隔
    int Zhupao8_Naijiu = 100;
}
