/*
 * Opens the town menu over the playing scene and drives each counter by clicks, checking labels,
 * the saved gold and the items or levels bought. Start writes the purse, mode, town and spawn
 * preferences before Play.Playing builds the scene, then calls Game_ToScene.ToScene to arrive at
 * the counters and runs 1.2 s. Open, Tab and Click assert that each click landed and then step a
 * few frames so the panels can update before labels are read. Tip and Gold read back the HUD
 * message and the saved gold, which the checks compare with the starting purse.
 */
using UnityEngine;
using Xunit;

// The town's services: the menu, bounty board, supply, repair, upgrade and item shops.
public class TownTests
{
    // The playing scene with the town parts, a purse, and the hero (0 tank, 1 on foot) at a town's spawn point.
    public static void Start(int town, int dian, int user = 0, int gold = 0, System.Action save = null, System.Action more = null)
    {
        // Scenes.Services is always added and more adds extra parts such as the menu pages. The
        // save delegate runs after the defaults are written, so it can override Gold, User_Num and
        // the rest.
        Play.Playing(() => { Scenes.Services(); more?.Invoke(); }, () =>
        {
            PlayerPrefs.SetInt("Gold", gold);
            PlayerPrefs.SetInt("User_Num", user);
            PlayerPrefs.SetInt("UI_Town_Num", town);
            PlayerPrefs.SetInt("OutDian_Num", dian);
            save?.Invoke();
        });
        // Arriving at the town's counters, as the travel call does.
        Game_ToScene.ToScene(town, dian, user, 1);
        Host.Run(1.2f);
    }

    /// <summary>
    /// Open and Tab step four frames and Click three; later label checks rely on these waits.
    /// </summary>
    public static void Open() { Assert.True(UICamera.Click(Scenes.MenuButton)); Play.Steps(4); }
    public static void Tab(int i) { Assert.True(UICamera.Click(Scenes.Tabs[i])); Play.Steps(4); }
    public static void Click(GameObject b) { Assert.True(UICamera.Click(b)); Play.Steps(3); }
    public static string Tip => Scenes.Hud.GetComponent<UI_All>().Label_tip.text;
    static int Gold => PlayerPrefs.GetInt("Gold", 0);

    [Fact]
    public void TownMenuLabelsTheCountersShowsAClerkAndCloses()
    {
        // MenuPages are added so that the bag page and the menu panel's close button exist.
        Start(0, 0, more: Scenes.MenuPages);
        Open();
        var m = Scenes.TownMenu;
        // UI_fire.UI_Num is 1 while the town menu is open.
        Assert.Equal(1, UI_fire.UI_Num);
        Assert.Equal("拉多镇", m.Label_town_name.text);
        Assert.Equal("战车修理店", m.Tag_button_label[3].text);
        Assert.True(m.Panel_Hunter.gameObject.activeSelf);          // the first counter, alone
        Assert.False(m.Panel_Hotel.gameObject.activeSelf);
        Tab(3);
        Assert.True(m.Panel_TankRepair.gameObject.activeInHierarchy);
        Assert.False(m.Panel_Hunter.gameObject.activeSelf);
        Assert.Equal("斯达克：", m.Npc_name.text);
        Assert.Equal("战车是有灵魂的！注意保养啊！", m.Npc_sayText.text);
        // Exactly one object named Npc_say_3… exists, so the repair clerk's speech is created
        // once, not once per tab visit.
        Assert.Single(Host.Objects, o => o.name.StartsWith("Npc_say_3"));
        Assert.False(UICamera.Click(Scenes.Tabs[7]));   // no eighth counter in 拉多镇
        // The bag page over the counters; the menu panel's close shuts both and play resumes.
        Click(Scenes.MenuTabs[0]);
        // With the bag page over the counters, counter tabs refuse clicks.
        Assert.False(UICamera.Click(Scenes.Tabs[0]));
        Click(Scenes.MenuCloseButton);
        Assert.False(UI_fire.UI_open);
        Assert.False(UI_2Jdk.on);
        Assert.False(Game.Stop);
        // Closing clears the menu flags and Game.Stop and sets timeScale back to 1, so play
        // resumes at full speed.
        Assert.Equal(1f, Time.timeScale);
        Assert.False(m.gameObject.activeInHierarchy);

        // At 废水之都's counters the menu opens afresh: the first counter, every tab that the town has.
        Game_ToScene.ToScene(80, 0, 0, 1);
        Host.Run(1.2f);
        Open();
        Assert.Equal("废水之都", m.Label_town_name.text);
        Assert.True(m.Panel_Hunter.gameObject.activeSelf);
        // Panels left open in 拉多镇 are inactive here because the menu reopens at the first counter.
        Assert.False(m.Panel_TankRepair.gameObject.activeSelf);
        Assert.False(m.Panel_TankItems.gameObject.activeSelf);
        Assert.False(UICamera.Click(Scenes.Tabs[5]));   // no sixth counter here
        Click(Scenes.MenuClose);
        Assert.False(UI_fire.UI_open);
        Assert.False(m.gameObject.activeInHierarchy);
        // Back in 拉多镇, its sixth counter takes taps again.
        Game_ToScene.ToScene(0, 0, 0, 1);
        Host.Run(1.2f);
        Open();
        // The tab that 废水之都 refused takes the click again in 拉多镇, so the tab set follows the
        // current town.
        Tab(5);
        Assert.True(m.Panel_TankItems.gameObject.activeSelf);
    }

    [Fact]
    public void SmallTownsOfferFewerCountersAndAolaPutsTankItemsSecond()
    {
        // 玛卡村落 refuses tab 3 and keeps supply at tab 2.
        Start(8, 0);
        Open();
        var m = Scenes.TownMenu;
        Assert.Equal("玛卡村落", m.Label_town_name.text);
        Assert.False(UICamera.Click(Scenes.Tabs[3]));
        Tab(2);
        Assert.True(m.Panel_TankSupply.gameObject.activeSelf);

        // Start is called again with no cleanup; in town 13, tab 2 shows tank items, with the
        // clerk 塔塔.
        Start(13, 0);
        Open();
        Tab(2);
        Assert.True(Scenes.TownMenu.Panel_TankItems.gameObject.activeSelf);
        Assert.Equal("塔塔：", Scenes.TownMenu.Npc_name.text);
    }

    [Fact]
    public void BountyBoardShowsTheRewardAtFirstOpeningPaysOnceAndPages()
    {
        // The best time of 3725 s is 1 h 2 min 5 s and is shown as 01:02:05. The 125.7 s respawn
        // timer is 2 min 5.7 s, which is why the countdown label starts with 02:0.
        Start(0, 0, 0, 100, () =>
        {
            PlayerPrefs.SetInt("Boss_StarAnt_Kill", 1);
            PlayerPrefs.SetFloat("Boss_StarAnt_Timer", 125.7f);
            PlayerPrefs.SetFloat("Boss_StarAnt_KillTimerBest", 3725);
            PlayerPrefs.SetFloat("Boss_StarAnt_KillTimerNow", 4000);
        });
        Open();
        var h = Scenes.TownMenu.Panel_Hunter.GetComponent<UI_2Jdk_Hunter>();
        var action = Scenes.HunterButtons[0].GetComponent<UI_2Jdk_Hunter_button>();
        Assert.Equal("流星蚁", h.label_name.text);
        Assert.Equal("已击破", h.label_wanted.text);
        Assert.Equal("最高纪录 01:02:05", h.label_timerBest.text);
        Assert.Equal("领奖金", action.label_text.text);
        Click(Scenes.HunterButtons[0]);
        // Starting from 100 gold, 8100 means the reward was 8000. WantedSave 1 records the claim,
        // and after 30 steps the button shows the countdown and refuses a second claim.
        Assert.Equal(8100, Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("Boss_StarAnt_WantedSave", 0));
        Play.Steps(30);
        Assert.StartsWith("重生时间: 02:0", action.label_text.text);
        Assert.False(UICamera.Click(Scenes.HunterButtons[0]));
        Assert.Equal(8100, Gold);

        // HunterButtons[2] moves to the next bounty. It is not killed, so it shows its 1,2000G
        // reward, no current time and the listen-info action.
        Click(Scenes.HunterButtons[2]);
        Assert.Equal("巨石漫游者", h.label_name.text);
        Assert.Equal("1,2000G", h.label_wanted.text);
        Assert.Equal(string.Empty, h.label_timerNow.text);
        Assert.Equal("听取情报", action.label_text.text);
        Play.Steps(30);
        // Asking about an unkilled bounty only shows a tip; gold stays 8100.
        Click(Scenes.HunterButtons[0]);
        Assert.Equal("听闻在拉多镇的森林洞穴深处", Tip);
        Assert.Equal(8100, Gold);
    }

    [Fact]
    public void BountyArrowsStopAtTheEndsOfTheList()
    {
        Start(0, 0);
        Open();
        // On the first bounty the back arrow [1] refuses. Ten forward presses, each followed by 30
        // steps, reach Wanted_Num 10, where the forward arrow refuses too.
        Assert.False(UICamera.Click(Scenes.HunterButtons[1]));
        for (int i = 0; i < 10; i++) { Click(Scenes.HunterButtons[2]); Play.Steps(30); }
        Assert.Equal(10, UI_2Jdk_Hunter.Wanted_Num);
        Assert.Equal("巨大侦查者", Scenes.TownMenu.Panel_Hunter.GetComponent<UI_2Jdk_Hunter>().label_name.text);
        Assert.False(UICamera.Click(Scenes.HunterButtons[2]));
    }

    [Fact]
    public void SupplyRefillsShellsAndArmourForTheShownPrice()
    {
        // Player_Sp 100 is below Sp_max, so armour as well as shells needs a refill.
        Start(0, 0, 0, 5000, () => PlayerPrefs.SetInt("Player_Sp", 100));
        Open();
        Tab(2);
        var s = Scenes.TownMenu.Panel_TankSupply.GetComponent<UI_2Jdk_TankSupply>();
        Assert.Equal("测试的战车", s.label_name[0].text);
        Assert.True(Player_Zhupao.Use_Bullet < Player_Zhupao.Use_BulletMax);
        Assert.True(Player.Sp < Player.Sp_max);
        // Quanjia_all is the full-refill price, shown in label_quan[4]; one click on
        // SupplyButtons[0] charges it and fills both shells and armour.
        int price = UI_2Jdk_TankSupply.Quanjia_all;
        Assert.Equal(price.ToString(), s.label_quan[4].text);
        Click(Scenes.SupplyButtons[0]);
        Assert.Equal(5000 - price, Gold);
        Assert.Equal(Player_Zhupao.Use_BulletMax, Player_Zhupao.Use_Bullet);
        Assert.Equal(Player.Sp_max, Player.Sp);
        Play.Steps(2);
        // Two steps later the price label reads 已满载 and the full-refill button refuses.
        Assert.Equal("已满载", s.label_quan[4].text);
        Assert.False(UICamera.Click(Scenes.SupplyButtons[0]));
    }

    [Fact]
    public void SupplyIsRefusedWithoutTheGoldAndOnFoot()
    {
        Start(0, 0, 0, 1, () => PlayerPrefs.SetInt("Player_Sp", 100));
        Open();
        Tab(2);
        // With 1 gold the full refill is refused, but button 7 sells ten plates for 1 gold, taking
        // Sp from 100 to 110 and gold to 0.
        Assert.False(UICamera.Click(Scenes.SupplyButtons[0]));
        Click(Scenes.SupplyButtons[7]);           // ten plates for one gold
        Assert.Equal(0, Gold);
        Assert.Equal(110, Player.Sp);

        // On foot (user 1), even with 99999 gold, the supply answers with a tip and charges
        // nothing.
        Start(0, 0, 1, 99999, () => PlayerPrefs.SetInt("Player_Sp", 100));
        Open();
        Tab(2);
        Click(Scenes.SupplyButtons[0]);
        Assert.Equal("这可是好几吨重的……", Tip);
        Assert.Equal(99999, Gold);
    }

    [Fact]
    public void RepairMendsAWornPartForItsCost()
    {
        Start(0, 0, 0, 5000, () => { PlayerPrefs.SetInt("Town_Save_Lado", 1); PlayerPrefs.SetInt("Zhupao1_Naijiu", 75); });
        Open();
        Tab(3);
        Play.Steps(2);
        var r = Scenes.TownMenu.Panel_TankRepair.GetComponent<UI_2Jdk_TankRepair>();
        // Repair cost is 12 × Use_Slv × 25; for example, Use_Slv 2 gives 600.
        int cost = 12 * Player_Zhupao.Use_Slv * 25;
        Assert.Equal("75/100", r.label_Naijiu[0].text);
        Assert.Equal(cost.ToString(), r.label_Repair[0].text);
        Assert.False(UICamera.Click(Scenes.RepairButtons[2]));  // the sub-gun is whole
        Click(Scenes.RepairButtons[1]);
        Assert.Equal(100, Player_Zhupao.Use_Naijiu);
        Assert.Equal(5000 - cost, Gold);
        // Once mended to 100, the main-gun button refuses a second repair.
        Assert.False(UICamera.Click(Scenes.RepairButtons[1]));
    }

    [Fact]
    public void UpgradeRaisesALevelForGoldAndPartsAndIsRefusedWhenShort()
    {
        Start(0, 0, 0, 100000, () => PlayerPrefs.SetInt("Items_fupaoNeed", 3));
        Open();
        Tab(4);
        Click(Scenes.ReformButtons[2]);          // the sub-gun's page
        // Lv_gold and Lv_need are read from the sub-gun page just opened. Need is above the 3
        // parts held, so the upgrade is refused.
        int lv = Player_Fupao.Use_Lv, gold = UI_2Jdk_TankReform.Lv_gold, need = UI_2Jdk_TankReform.Lv_need;
        var f = Scenes.TownMenu.Panel_TankReform.GetComponent<UI_2Jdk_TankReform>();
        Assert.Equal(gold.ToString(), f.label_gold.text);
        Assert.True(need > 3);
        Assert.False(UICamera.Click(Scenes.ReformButtons[0]));

        // Setting the parts to exactly need and stepping twice lets the page re-check before the
        // click.
        PlayerPrefs.SetInt("Items_fupaoNeed", need);
        Play.Steps(2);
        Click(Scenes.ReformButtons[0]);
        // The new level is saved under Fupao{n}_Lv, gold is charged and the parts drop to 0.
        // Use_Lv catches up after 15 steps, and the next level is then refused for lack of parts.
        Assert.Equal(lv + 1, PlayerPrefs.GetInt("Fupao" + Player_Fupao.Fupao_Num + "_Lv", 0));
        Assert.Equal(100000 - gold, Gold);
        Assert.Equal(0, PlayerPrefs.GetInt("Items_fupaoNeed", 0));
        Play.Steps(15);
        Assert.Equal(lv + 1, Player_Fupao.Use_Lv);
        Assert.False(UICamera.Click(Scenes.ReformButtons[0]));
    }

    [Fact]
    public void TankItemShopSellsThroughTheBuyWindow()
    {
        Start(0, 0, 0, 5000);
        Open();
        Tab(5);
        var shop = Scenes.TownMenu.Panel_TankItems.GetComponent<UI_2Jdk_TankItems>();
        Assert.Equal("急救包", shop.label_name[3].text);
        Assert.Equal("1000 G", shop.label_jiage[3].text);
        Assert.Equal("修理战车零件的耐久", shop.label_tip[3].text);
        Click(Scenes.ItemButtons[3]);
        var all = Scenes.Hud.GetComponent<UI_All>();
        Assert.True(all.Panel_Buy.activeSelf);
        Assert.Equal("急救包", all.Buy_name.text);
        // BuyButtons[1] raises the count to 2, so the price shows 2000 in white. BuyButtons[2]
        // confirms: 5000 − 2000 = 3000, two repair kits are saved and the window closes.
        Click(Scenes.BuyButtons[1]);
        Assert.Equal("[FFFFFF]2000 G", all.Buy_jiage.text);
        Click(Scenes.BuyButtons[2]);
        Assert.Equal(3000, Gold);
        Assert.Equal(2, PlayerPrefs.GetInt("Items_repairkit", 0));
        Assert.False(all.Panel_Buy.activeSelf);
    }

    [Fact]
    public void BuyWindowRefusesShortGoldAndTheTankShopServesNoWalker()
    {
        Start(0, 0, 0, 1500);
        Open();
        Tab(5);
        Click(Scenes.ItemButtons[3]);
        Click(Scenes.BuyButtons[1]);
        // With 1500 gold, two kits at 2000 turn the price red. The confirm is refused with 金币不足,
        // and BuyButtons[3] closes the window.
        Assert.StartsWith("[FF0000]", Scenes.Hud.GetComponent<UI_All>().Buy_jiage.text);
        Click(Scenes.BuyButtons[2]);
        Assert.Equal("金币不足", Tip);
        Assert.Equal(1500, Gold);
        Click(Scenes.BuyButtons[3]);
        Assert.False(Scenes.Hud.GetComponent<UI_All>().Panel_Buy.activeSelf);

        // On foot, the tank shop answers with a tip and never opens the buy window.
        Start(0, 0, 1, 1500);
        Open();
        Tab(5);
        Click(Scenes.ItemButtons[3]);
        Assert.Equal("……你的车不见了吗？", Tip);
        Assert.False(Scenes.Hud.GetComponent<UI_All>().Panel_Buy.activeSelf);
    }

    // On the start's map: a game continued on foot at the fog town's spawn point (114) buys two first-aid packs.
    [Fact]
    public void HumanItemShopInTheFogTownSellsToTheHero()
    {
        // Scenes.StartParts loads the start's whole map, and OutDian_Num_tank is set to the same
        // spawn as the hero.
        Play.Playing(Scenes.StartParts, () =>
        {
            PlayerPrefs.SetInt("Town_Save_Lado", 1); PlayerPrefs.SetInt("User_Num", 1); PlayerPrefs.SetInt("Gold", 1000);
            PlayerPrefs.SetInt("UI_Town_Num", 54); PlayerPrefs.SetInt("OutDian_Num", 114); PlayerPrefs.SetInt("OutDian_Num_tank", 114);
        });
        Open();
        Tab(6);
        var shop = Scenes.TownMenu.Panel_HumanItems.GetComponent<UI_2Jdk_HumanItems>();
        Assert.Equal("人类血包1", shop.label_name[0].text);
        Assert.Equal("100 G", shop.label_jiage[0].text);
        Click(Scenes.HumanItemButtons[0]);
        Click(Scenes.BuyButtons[1]);
        Click(Scenes.BuyButtons[2]);
        // One pack costs 100 G. Raised to two and confirmed, it leaves 1000 − 200 = 800 gold.
        Assert.Equal(800, Gold);
        Assert.Equal(2, PlayerPrefs.GetInt("Items_Human_Hp1", 0));
    }

    // On the start's map: a game continued at 奥拉镇's spawn point (29) trades 100 prize tokens for the first prize.
    [Fact]
    public void PrizeExchangeInAolaOnTheStartsMap()
    {
        Play.Playing(Scenes.StartParts, () =>
        {
            PlayerPrefs.SetInt("Town_Save_Lado", 1); PlayerPrefs.SetInt("Town_Save_Aola", 1); PlayerPrefs.SetInt("Items_GameExchange", 150);
            PlayerPrefs.SetInt("UI_Town_Num", 13); PlayerPrefs.SetInt("OutDian_Num", 29);
        });
        Open();
        Tab(3);
        var grid = Scenes.TownMenu.Panel_GameExchange.GetComponent<UI_2Jdk_GameExchange>().Grid_Tag_obj;
        Play.Steps(2);
        // Two steps let the exchange grid fill its six entries; the first costs 100 of the 150
        // tokens, leaving 50.
        Assert.Equal(6, grid.transform.childCount);
        Click(grid.transform.GetChild(0).GetComponent<UI_2Jdk_GameExchange_button>().Button_Use.gameObject);
        Assert.Equal(1, PlayerPrefs.GetInt("Zhupao7_Have", 0));
        Assert.Equal(50, PlayerPrefs.GetInt("Items_GameExchange", 0));
    }
}
