/*
 * Drives the in-game menu through simulated clicks and frame steps, and checks each page against
 * the save (PlayerPrefs) and the game's static state. Every test starts with Scene, which clears
 * the static menu and talk flags and loads the playing scene through Play.Playing, with seeded
 * save values written in a callback before the load. Open clicks the HUD menu button and then a
 * tab. Tap clicks a control and steps two frames so its handlers run. Rows collects a panel's
 * instantiated list entries, and Tip reads the HUD's private tip text.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The in-game menu (UI_2Jdk) and its pages.
public class MenuTests
{
    // A fresh start: the menu and talk flags are static, as in a newly launched game.
    static void Scene(Action save = null) { UI_2Jdk.on = UI_NpcSay.NpcSay_on = false; Play.Playing(Scenes.MenuPages, save); }

    // The HUD's menu button, then a page's tab (equipment kind zb: tab 10 + zb).
    static void Open(int page, int zb = 0)
    {
        // The menu button comes first and the tab second, one frame apart, because the tab is only
        // clickable once the menu has opened.
        Assert.True(UICamera.Click(Scenes.MenuOpenButton));
        Play.Steps(1);
        // Equipment pages share page number 2 and pick their tab as 10 + zb, so Open(2, 1) clicks
        // MenuTabs[11] and Open(2, 2) clicks MenuTabs[12]. Any other page uses its own number as
        // the index.
        Assert.True(UICamera.Click(Scenes.MenuTabs[page == 2 ? 10 + zb : page]));
        // Three frames let the page build its list rows before the test reads them.
        Play.Steps(3);
    }

    static void Tap(GameObject b) { Assert.True(UICamera.Click(b)); Play.Steps(2); }

    /// <summary>
    /// Unity names instantiated copies with a "(Clone)" suffix. The parent check keeps only rows
    /// placed under this panel, so same-named rows elsewhere are not counted.
    /// </summary>
    static GameObject[] Rows(GameObject panel, string name) =>
        Array.FindAll(Host.Objects, g => g.name == name + "(Clone)" && g.transform.parent.IsChildOf(panel.transform));

    /// <summary>
    /// Play.Get looks for a field named tip_text first and falls back to a property, so this reads
    /// the HUD's private tip string by reflection.
    /// </summary>
    static string Tip => Play.Get<string>(Scenes.Hud.GetComponent<UI_All>(), "tip_text");

    [Fact]
    public void BagListsOwnedItemsAndTheUseWindowAppliesOneAndTakesIt()
    {
        // Two item kinds are seeded, so the bag should show exactly two rows: two hp1 and one
        // Rose.
        Scene(() => { PlayerPrefs.SetInt("Items_hp1", 2); PlayerPrefs.SetInt("Items_Rose", 1); });
        // Hp starts at 100 so the heal from hp1 can be measured.
        Player.Hp = 100;
        Open(0);
        Assert.True(Scenes.Menu2Jdk.Panel_Items.activeInHierarchy);
        Assert.Equal("物品仓库", Scenes.Menu2Jdk.label_2jdk_name.text);
        GameObject[] rows = Rows(Scenes.Menu2Jdk.Panel_Items, "Items_button");
        Assert.Equal(2, rows.Length);
        GameObject hp = Array.Find(rows, r => r.GetComponent<UI_2Jdk_Items_button>().Items_Name == "Items_hp1");
        Assert.Equal("2", hp.GetComponent<UI_2Jdk_Items_button>().label_num.text);
        Tap(hp);
        var use = Scenes.ItemsUseWindow.GetComponent<UI_3Jdk_ItemsUse>();
        Assert.True(use.Panel.activeSelf);
        Assert.Equal("血包1", use.label_name.text);
        Tap(Scenes.ItemsUseOk);
        Assert.Equal(1, PlayerPrefs.GetInt("Items_hp1", 0));
        // From the 100 set above, the hp ends at 400, or at Hp_max if that is lower.
        Assert.Equal(Math.Min(400, Player.Hp_max), Player.Hp);
        Assert.False(use.Panel.activeSelf);
        // Cooling down: refused, nothing taken.
        Tap(hp); Tap(Scenes.ItemsUseOk);
        // A second use straight after the first falls inside the cooldown, so the count stays at
        // 1.
        Assert.Equal("冷却中", Tip);
        Assert.Equal(1, PlayerPrefs.GetInt("Items_hp1", 0));
        // A material has no use here; the list goes when the menu closes.
        Tap(Array.Find(rows, r => r != hp)); Tap(Scenes.ItemsUseOk);
        Assert.Equal("这个物品无法在这里使用", Tip);
        Assert.Equal(1, PlayerPrefs.GetInt("Items_Rose", 0));
        // The 3.5 seconds pass while Game.Stop holds the game, and the tip's alpha must still
        // reach 0.
        Host.Run(3.5f);                                           // the tip fades while the page holds the game
        Assert.Equal(0f, Scenes.Hud.GetComponent<UI_All>().Label_tip.alpha);
        Assert.False(UICamera.Click(Scenes.MenuTabs[1]));         // no other page while one is open
        // The menu panel's close shuts the page and the menu; play resumes and the stick drives the tank.
        Assert.True(Game.Stop);
        Tap(Scenes.MenuCloseButton);
        Assert.False(UI_fire.UI_open);
        Assert.False(UI_2Jdk.on);
        Assert.False(Game.Stop);
        Assert.Equal(1f, Time.timeScale);
        // Closing destroys the list rows, so none stay under the items panel.
        Assert.Empty(Rows(Scenes.Menu2Jdk.Panel_Items, "Items_button"));
        Vector3 at = Scenes.Tank.transform.position;
        // Fifty frames of the stick pushed up must move the tank more than 0.5 units, which proves
        // input reaches it again.
        for (int i = 0; i < 50; i++) { EasyJoystick.HostMove(Vector2.up); Host.Step(); }
        EasyJoystick.HostRelease();
        Assert.True((Scenes.Tank.transform.position - at).magnitude > 0.5f);
        // Reopened, the bag lists its items again; the item window left open went with the page.
        Open(0);
        Assert.Equal(2, Rows(Scenes.Menu2Jdk.Panel_Items, "Items_button").Length);
        Assert.False(use.Panel.activeSelf);
    }

    [Fact]
    public void AnItemUsedUpLeavesTheBag()
    {
        Scene(() => PlayerPrefs.SetInt("Items_wallet1", 1));
        // Gold is read after the scene loads, so the baseline includes whatever the start grants.
        int gold = PlayerPrefs.GetInt("Gold", 0);
        Open(0);
        Tap(Rows(Scenes.Menu2Jdk.Panel_Items, "Items_button")[0]); Tap(Scenes.ItemsUseOk);
        Assert.Equal(gold + 1000, PlayerPrefs.GetInt("Gold", 0));
        // Removing the emptied item's row takes a couple of frames after the use.
        Play.Steps(2);
        Assert.Empty(Rows(Scenes.Menu2Jdk.Panel_Items, "Items_button"));
    }

    [Fact]
    public void FaxGoesToATownReachedBeforeForOneFaxCard()
    {
        Scene(() => { PlayerPrefs.SetInt("Town_Save_Lado", 1); PlayerPrefs.SetInt("Items_chuanzhenNeed", 1); });
        // The fax destination is moved to a known point so the arrival can be compared exactly.
        GameObject.Find("OutDian_0").transform.position = new Vector3(-7, 5, 0);
        Open(1);
        var lado = Scenes.FaxButtons[1].GetComponent<UI_2Jdk_Chuanzhen_button>();
        Assert.Equal("拉多镇", lado.label_name.text);
        // An unreached town's button shows an empty name and refuses clicks.
        Assert.Equal("", Scenes.FaxButtons[2].GetComponent<UI_2Jdk_Chuanzhen_button>().label_name.text);
        Assert.False(UICamera.Click(Scenes.FaxButtons[2]));       // not reached yet
        Tap(Scenes.FaxButtons[1]);
        // The single fax card is spent, 1 to 0, and the menu closes at once.
        Assert.Equal(0, PlayerPrefs.GetInt("Items_chuanzhenNeed", 0));
        Assert.False(UI_fire.UI_open);
        Assert.False(UI_2Jdk.on);
        Host.Run(1f);
        Assert.Equal(new Vector3(-7, 5, 0), Scenes.Tank.transform.position);
        Open(1);
        // With the card count at 0, the reached town's button no longer accepts the click.
        Assert.False(UICamera.Click(Scenes.FaxButtons[1]));       // no card left
    }

    [Fact]
    public void EquipmentListShowsOwnedPartsAndEquipsTheChosenOne()
    {
        Scene(() => PlayerPrefs.SetInt("Zhupao3_Have", 1));
        Open(2, 1);
        // The page title is the name of the main gun currently in use.
        Assert.Equal(Player_Zhupao.Use_Name, Scenes.Menu2Jdk.label_2jdk_name.text);
        GameObject[] rows = Rows(Scenes.Menu2Jdk.Panel_ZBliebiao, "ZB1_button");
        Assert.Equal(3, rows.Length);                             // parts 2 and 1 always, 3 owned
        // Row reads the rows variable when it is called, not when it is defined, so after rows is
        // reassigned below it searches the sub-gun list.
        UI_2Jdk_ZBliebiao_button Row(int n) => Array.Find(rows, r => r.GetComponent<UI_2Jdk_ZBliebiao_button>().Num == n).GetComponent<UI_2Jdk_ZBliebiao_button>();
        Assert.Equal("获取", Row(2).button_label.text);
        Tap(Row(3).Button_Use.gameObject);
        // Equipping updates both the static Zhupao_Num and the saved Zhupao_Num.
        Assert.Equal(3, Player_Zhupao.Zhupao_Num);
        Assert.Equal(3, PlayerPrefs.GetInt("Zhupao_Num", 0));
        Assert.Equal("使用中", Row(3).button_label.text);
        // The row in use shows "使用中" and its button is disabled.
        Assert.False(Row(3).Button_Use.isEnabled);
        Tap(Row(2).Button_Use.gameObject);                        // not owned: stays on 3
        Assert.StartsWith("尚未获得", Tip);
        Assert.Equal(3, Player_Zhupao.Zhupao_Num);
        // Closed and reopened on the sub-gun: its own rows only (part 3 not owned), the main gun stays on 3.
        Tap(Scenes.MenuCloseButton);
        Open(2, 2);
        rows = Rows(Scenes.Menu2Jdk.Panel_ZBliebiao, "ZB1_button");
        // Row order is not fixed, so the numbers are sorted before comparing.
        Assert.Equal(new[] { 1, 2 }, Array.ConvertAll(rows, r => r.GetComponent<UI_2Jdk_ZBliebiao_button>().Num).OrderBy(n => n));
        Assert.Equal(PlayerPrefs.GetString("Fupao1_Name", ""), Row(1).label_Name.text);
        Assert.Equal(3, Player_Zhupao.Zhupao_Num);
    }

    [Fact]
    public void LogListsOpenQuestsShowsTheChosenOnesTextOrNone()
    {
        // Quests 6 and 9 are open at state 1, and quest 5 is at 9999, which leaves it out of the
        // log.
        Scene(() => { PlayerPrefs.SetInt("FeederTask_00006_Save", 1); PlayerPrefs.SetInt("FeederTask_00009_Save", 1); PlayerPrefs.SetInt("FeederTask_00005_Save", 9999); });
        Open(4);
        var log = Scenes.Menu2Jdk.Panel_TaskList.GetComponent<UI_2Jdk_TaskList>();
        GameObject[] rows = Rows(Scenes.Menu2Jdk.Panel_TaskList, "Task_button");
        Assert.Equal(2, rows.Length);
        // With no row chosen, the log shows the first open quest, here quest 6's title.
        Assert.StartsWith("无名的失败者\n", log.label_tip.text);
        Tap(Array.Find(rows, r => r.GetComponent<UI_2Jdk_TaskList_button>().Num_ID == 9));
        Assert.StartsWith("墓前的狗\n", log.label_tip.text);
        // The save is changed while the page stays open. Three frames are enough for the page to
        // re-read it and rebuild.
        PlayerPrefs.SetInt("FeederTask_00009_Save", 9999);     // done: its row goes, the first open one is shown
        Play.Steps(3);
        Assert.Single(Rows(Scenes.Menu2Jdk.Panel_TaskList, "Task_button"));
        Assert.StartsWith("无名的失败者\n", log.label_tip.text);
        PlayerPrefs.SetInt("FeederTask_00006_Save", 9999);     // none left: the log says so
        Play.Steps(3);
        // With no open quest left, the tip text is exactly "暂无任务".
        Assert.Equal("暂无任务", log.label_tip.text);
        PlayerPrefs.SetInt("FeederTask_00005_Save", 1);        // a quest taken after none: the log shows it
        Play.Steps(3);
        Assert.StartsWith("雷欧的牛奶\n", log.label_tip.text);
    }

    [Fact]
    public void StatsAndPetPagesShowTheHeroAndTheDog()
    {
        Scene(() => PlayerPrefs.SetString("Pet_Name", "小黑"));
        Open(6);
        var human = Scenes.Menu2Jdk.Panel_Human.GetComponent<UI_2Jdk_Human>();
        Assert.Equal("角色属性", Scenes.Menu2Jdk.label_2jdk_name.text);
        Assert.Equal("Lv." + Game_Hunter.Hunter_lv, human.Label_Hunter_lv.text);
        // The HP label is built as current/max from Player_1's human values.
        Assert.Equal(Player_1.Human_Hp + "/" + Player_1.Human_HpMax, human.Label_Hunter_hp.text);
        Tap(Scenes.MenuCloseButton);
        Open(7);
        var pet = Scenes.Menu2Jdk.Panel_Pet.GetComponent<UI_2Jdk_Pet>();
        // Opening another page hides the previous page's panel.
        Assert.False(Scenes.Menu2Jdk.Panel_Human.activeSelf);
        Assert.Equal("小黑", pet.Label_Pet_name.text);
    }

    [Fact]
    public void SettingsAreKeptAndTheLinksOpen()
    {
        Scene();
        // Page 99 is the settings page.
        Open(99);
        Assert.Contains("当前地图", Scenes.AboutButtons[0].GetComponent<UI_2Jdk_AboutApp>().label_text1.text);
        // Button 8 turns background music on and unmutes the HUD's BGM; button 7 turns it off
        // again.
        Tap(Scenes.AboutButtons[8]);
        Assert.Equal(1, PlayerPrefs.GetInt("BGM_Open", 0));
        Assert.False(Scenes.Hud.GetComponent<UI_fire>().BGM.mute);
        Tap(Scenes.AboutButtons[7]);
        Assert.Equal(0, PlayerPrefs.GetInt("BGM_Open", 1));
        // Button 10 sets vibration on, and button 5 switches Game.KeyCode_Num to 1, the stick
        // mode.
        Tap(Scenes.AboutButtons[10]);
        Assert.Equal(1, PlayerPrefs.GetInt("ZhenDong_Open", 0));
        Tap(Scenes.AboutButtons[5]);
        Assert.Equal(1, Game.KeyCode_Num);
        Assert.Contains("摇杆移动", Scenes.AboutButtons[0].GetComponent<UI_2Jdk_AboutApp>().label_text2.text);
        Assert.False(UICamera.Click(Scenes.AboutButtons[3]));     // the purchase button is held off on this page
        Tap(Scenes.AboutButtons[0]);
        // Button 0 opens no link; buttons 1, 11 and 12 each open one, three in all.
        Assert.Empty(Application.OpenedURLs);
        Tap(Scenes.AboutButtons[1]); Tap(Scenes.AboutButtons[11]); Tap(Scenes.AboutButtons[12]);
        Assert.Equal(3, Application.OpenedURLs.Count);
        Assert.StartsWith("官方玩家", Tip);
        // The joystick mode chosen above shows the stick once the menu closes.
        Assert.False(Scenes.Hud.GetComponent<UI_fire>().Joystick_obj.activeSelf);
        Tap(Scenes.MenuCloseButton);
        Assert.True(Scenes.Hud.GetComponent<UI_fire>().Joystick_obj.activeSelf);
    }

    [Fact]
    public void ManualSaveKeepsThePlayTimeAndSaveAndQuitGoesToTheTitle()
    {
        Scene();
        // Two seconds of play make Game_timer non-zero, so the saved value is meaningful.
        Host.Run(2f);
        Open(99);
        Tap(Scenes.AboutButtons[2]);
        // Compared to three decimal places, since the timer is a float.
        Assert.Equal(Game.Game_timer, PlayerPrefs.GetFloat("Save_timer", 0), 3);
        Assert.Equal(Game.Game_timer, Game.Save_timer, 3);
        Tap(Scenes.AboutButtons[4]);
        Assert.False(UI_2Jdk.on);
        // The scene switch to the title needs a few frames after save-and-quit.
        Play.Steps(3);
        Assert.Equal("title", Host.ActiveScene);
    }

    [Fact]
    public void NoticeShowsOnceForANewVersionAfterAnHourOfPlay()
    {
        // An older saved version with 3000 seconds of play opens no notice; 3600 seconds does
        // (next Scene).
        Scene(() => { PlayerPrefs.SetString("AppVersionID", "0.9"); PlayerPrefs.SetFloat("Game_timer", 3000); });
        Assert.False(UI_2Jdk.on);
        Scene(() => { PlayerPrefs.SetString("AppVersionID", "0.9"); PlayerPrefs.SetFloat("Game_timer", 3600); });
        Assert.True(UI_2Jdk.on);
        Assert.True(Scenes.Menu2Jdk.Panel_Notice.activeInHierarchy);
        Tap(Scenes.NoticeButtons[3]);
        Assert.Single(Application.OpenedURLs);
        Assert.False(UI_2Jdk.on);
        // After the notice link, the current version is saved, so the notice does not open on
        // later loads.
        Assert.Equal(Game.AppVersionID, PlayerPrefs.GetString("AppVersionID", ""));
    }

    [Fact]
    public void OpenOrCloseButtonsShutTheWindowsTheyBelongTo()
    {
        Scene();
        // With User_Num at 2, the menu button opens a tip window instead of the menu.
        Game.User_Num = 2;                                       // in the dream the menu button opens a notice
        Tap(Scenes.MenuOpenButton);
        Assert.False(UI_fire.UI_open);
        Assert.True(UI_All.Panel_3Jdk_Tip_on);
        Assert.True(Scenes.Tip3CloseButton.activeInHierarchy);
        Tap(Scenes.Tip3CloseButton);
        Assert.False(UI_All.Panel_3Jdk_Tip_on);
        Assert.False(Scenes.Hud.GetComponent<UI_All>().Panel_3Jdk_Tip.activeSelf);
        // OpenOrClose_UI(1, true) opens the buy panel directly, with one frame to show it before
        // its close button is clicked.
        UI_All.OpenOrClose_UI(1, true); Play.Steps(1);
        Tap(Scenes.BuyCloseButton);
        Assert.False(Scenes.Hud.GetComponent<UI_All>().Panel_Buy.activeSelf);
    }
}
