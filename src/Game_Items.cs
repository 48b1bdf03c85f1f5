/*
 * Turns a pipe-delimited item table into PlayerPrefs entries when the component starts, and adds
 * to or takes from per-item counts through one static method. The counts and the catalogue share
 * the item key as a prefix but never the same key, so rewriting the catalogue leaves counts
 * untouched. Get_Items reads the stored name back for its tip, so a tip shows an empty name if no
 * Game_Items has started yet.
 */
using UnityEngine;

/// <summary>
/// Item counts live in PlayerPrefs under the item key. The catalogue below is written at start
/// as "key_name", "key_buy" (price in gold) and "key_tip", which the shops, bag and menus read.
/// </summary>
public class Game_Items : MonoBehaviour {

	//物品表：键|名字|价格|说明
	static string[] Items_all = {
		"Items_zhupaoNeed|主炮零件|800|改造主炮所需的零件",
		"Items_fupaoNeed|副炮零件|800|改造副炮所需的零件",
		"Items_seNeed|SE零件|800|改造SE所需的零件",
		"Items_cpuNeed|C装置零件|800|改造C装置所需的零件",
		"Items_powerNeed|引擎零件|800|改造引擎所需的零件",
		"Items_chassisNeed|底盘零件|800|改造底盘所需的零件",
		"Items_chuanzhenNeed|传真卡|500|使用人用传真机传送一次",
		"Items_wallet1|破钱包|50|打开能得到一些金币",
		"Items_wallet2|好一点的钱包|200|打开能得到不少金币",
		"Items_wallet3|坚固的钱包|500|打开能得到很多金币",
		"Items_Armoredbag1|破护甲包|300|恢复战车少量装甲",
		"Items_Armoredbag2|更坚固的护甲包|800|恢复战车较多装甲",
		"Items_Armoredbag3|坚固的护甲包|2000|恢复战车大量装甲",
		"Items_hp1|血包1|100|恢复战车少量生命",
		"Items_hp2|血包2|300|恢复战车一些生命",
		"Items_hp3|血包3|800|恢复战车较多生命",
		"Items_hp4|血包4|2000|恢复战车大量生命",
		"Items_hp5|血包5|5000|恢复战车全部生命",
		"Items_BulletZhupao|主炮炮弹|500|补充主炮弹药",
		"Items_BulletFupao|副炮炮弹|500|补充副炮弹药",
		"Items_BulletSE|SE弹药|800|补充SE弹药",
		"Items_Human_Hp1|人类血包1|100|恢复猎人少量生命",
		"Items_Human_Hp2|人类血包2|300|恢复猎人一些生命",
		"Items_Human_Hp3|人类血包3|800|恢复猎人较多生命",
		"Items_Human_Hp4|人类血包4|2000|恢复猎人大量生命",
		"Items_Human_Power|能量饮料|1000|恢复猎人的能量",
		"Items_SpecialSkill_1|必杀技引擎|3000|战车必杀技：引擎",
		"Items_SpecialSkill_2|必杀技核心|3000|战车必杀技：核心",
		"Items_SpecialSkill_3|必杀技芯片|3000|战车必杀技：芯片",
		"Items_SpecialSkill_4|必杀技网|3000|战车必杀技：捕网",
		"Items_SpecialSkill_5|必杀技装甲|5000|战车必杀技：装甲",
		"Items_SpecialSkill_6|必杀技电源|5000|战车必杀技：电源",
		"Items_SpecialSkill_7|必杀技辐射管|5000|战车必杀技：辐射管",
		"Items_SpecialSkill_8|必杀技雷达|8000|战车必杀技：雷达",
		"Items_SpecialSkill_9|必杀技导弹|8000|战车必杀技：导弹",
		"Items_muppet|傀儡|1000|代替主人承受一次致命伤害",
		"Items_repairkit|急救包|1000|修理战车零件的耐久",
		"Items_Game|游戏机|500|可以打发时间的掌上游戏机",
		"Items_GameCoin|游戏机硬币|10|战车锦标赛使用的硬币",
		"Items_Goods|货物|1000|可以卖个好价钱的货物",
		"Items_SparePartsKit|备用零件箱|1500|装着各种备用零件的箱子",
		"Items_ReturnGaE|回城装置|500|能回到城镇的装置",
		"Items_Chest|宝藏|5000|不知道里面装着什么",
		"Items_BossSeal|通缉犯封印|2000|击败通缉犯的证明",
		"Items_Map|地图|100|记录着附近地形的地图",
		"Items_Key|钥匙|0|能打开某扇门的钥匙",
		"Items_Mima|密码纸|0|写着一串密码的纸条",
		"Items_MemoryFragments|记忆碎片|0|梦境中得到的记忆碎片",
		"Items_CombatData|战斗数据|500|记录着战斗过程的数据",
		"Items_GameExchange|奖券|10|集齐一定数量可兑换奖品",
		"Items_PaintRed|红色涂料|1000|把战车涂成红色",
		"Items_PaintBlack|黑色涂料|1000|把战车涂成黑色",
		"Items_PaintWhite|白色涂料|1000|把战车涂成白色",
		"Items_PaintBlue|蓝色涂料|1000|把战车涂成蓝色",
		"Items_PaintCamouflage|迷彩涂料|2000|把战车涂成迷彩色",
		"Items_PaintGold|金色涂料|5000|把战车涂成金色",
		"Items_PaintGreen|绿色涂料|1000|把战车涂成绿色",
		"Items_PaintGrey|灰色涂料|1000|把战车涂成灰色",
		"Items_PaintYellow|黄色涂料|1000|把战车涂成黄色",
		"Items_CowMilk|牛奶|50|新鲜的牛奶",
		"Items_TurtleMeat|龟肉|80|乌龟的肉",
		"Items_TurtleShell|龟壳|100|乌龟的壳",
		"Items_FormicAcid|蚁酸|100|巨蚁身上的酸液",
		"Items_CrabMeat|蟹肉|80|螃蟹的肉",
		"Items_WornTyre|轮胎|50|磨损的旧轮胎",
		"Items_Coin|硬币|10|一枚旧硬币",
		"Items_Pebble|小石子|1|随处可见的小石子",
		"Items_PeristalticCell|蠕动细胞|150|还在蠕动的细胞",
		"Items_GreenCell|绿色细胞|150|绿色的细胞",
		"Items_GlowStones|夜光石|300|在黑暗中发光的石头",
		"Items_Rag|破布|5|一块破布",
		"Items_PureWater|纯净水|30|干净的水",
		"Items_MuddyWater|泥水|1|浑浊的泥水",
		"Items_Camouflage|伪装纸|200|用来伪装的纸",
		"Items_Olefin|聚合物|200|一种化工材料",
		"Items_AirConditioner|冷却器|500|能降温的装置",
		"Items_Gasoline|汽油|100|战车用的燃料",
		"Items_Radar|雷达|800|旧雷达的零件",
		"Items_Ornithocopros|鸟粪|5|鸟的粪便，可以当肥料",
		"Items_Lead|铅块|100|一块铅",
		"Items_Wrench|扳手|100|修理用的扳手",
		"Items_OldElectron|老电子|150|旧的电子零件",
		"Items_Screw|螺丝钉|20|一颗螺丝钉",
		"Items_Scrap|金属块|50|一块废金属",
		"Items_CocProve|斗鸡证明|0|斗鸡获胜的证明",
		"Items_MaraudersID|掠夺者证件|300|掠夺者的身份证件",
		"Items_GodSadBracelet|神伤手镯|1000|一只哀伤的手镯",
		"Items_ArbiterLock|仲裁者之锁|1000|仲裁者留下的锁",
		"Items_Rose|玫瑰|100|一朵玫瑰花",
		"Items_TigerFood|虎食|50|低级伤药",
		"Items_StrongHair|毛发|100|坚韧的毛发",
		"Items_VariationFish|变异鱼|200|发生变异的鱼",
		"Items_Iron|铁|50|一块铁",
		"Items_ChomperSeed|食人花种子|200|食人花的种子",
		"Items_Plant_1|果实|50|种植得到的果实",
		"Items_Plant_2|优质果实|150|种植得到的优质果实",
		"Items_Plant_3|珍稀果实|500|种植得到的珍稀果实",
		"Items_Bait|鱼饵|20|钓鱼用的鱼饵",
		"Items_FishingRod|鱼竿|200|钓鱼用的鱼竿",
		"Items_Fish_1|小鱼|50|钓到的小鱼",
		"Items_Fish_2|大鱼|150|钓到的大鱼",
		"Items_Fish_3|稀有鱼|500|钓到的稀有鱼",
		"Items_StrongAntLegs|坚硬的蚁腿|300|巨蚁坚硬的腿",
		"Items_AStiffTurtleShell|坚硬的龟壳|300|一块坚硬的龟壳",
		"Items_ShinyAlligatorSkin|闪亮的鳄鱼皮|500|闪闪发亮的鳄鱼皮",
		"Items_MemoryMetal|记忆金属|1000|能恢复原形的金属",
		"Items_PowerfulGenerator|强力发电机|1500|输出强劲的发电机",
		"Items_SuperalloyTeeth|合金牙齿|1000|超合金制成的牙齿",
		"Items_GiantCrabPincers|巨蟹钳|800|巨蟹的大钳子",
		"Items_BurningCircuitBoard|烧焦的电路板|500|被烧焦的电路板",
		"Items_UnknownMetal|未知金属|2000|来历不明的金属",
	};

	/// <summary>
	/// Runs on every start and overwrites all catalogue entries, so a change to the table reaches
	/// existing saves the next time it runs.
	/// </summary>
	void Start () {
		foreach (string s in Items_all) {
			// Every row needs four fields and a whole-number price: the Items_hp1 row writes
			// Items_hp1_name, Items_hp1_buy as 100 and Items_hp1_tip. A price that does not parse
			// makes int.Parse throw, and the rows after it are not written.
			string[] a = s.Split('|');
			PlayerPrefs.SetString(a[0] + "_name", a[1]);
			PlayerPrefs.SetInt(a[0] + "_buy", int.Parse(a[2]));
			PlayerPrefs.SetString(a[0] + "_tip", a[3]);
		}
	}

	/// <summary>
	/// Adds Num of the item (negative takes); with Show a tip names what was got.
	/// </summary>
	public static void Get_Items (string Items_Name, int Num, bool Show = true) {
		// Num is added to the stored count as it is, with a missing key counted as 0.
		PlayerPrefs.SetInt(Items_Name, PlayerPrefs.GetInt(Items_Name, 0) + Num);
		// Takes and zero changes show nothing even with Show set.
		if (Show && Num > 0)
			UI_All.Tip("获得 " + PlayerPrefs.GetString(Items_Name + "_name", string.Empty) + " × " + Num);
	}
}
