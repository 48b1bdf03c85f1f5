using System.Linq;
using Together;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The frog race, rewarded ads, the purchase screen (unpaid).
public class GamesAdsTests
{
    // Talks left open by an earlier scene.
    public GamesAdsTests() { UI_NpcSay.NpcSay_on = false; UI_All.Tip(string.Empty); }

    static string Tip() => Scenes.Hud.GetComponent<UI_All>().Label_tip.text;
    static int Count(string name) => Host.Objects.Count(o => o.name == name);

    // The about page, opened from the menu.
    static void OpenAbout()
    {
        UI_fire.UI_open = true;
        UI_2Jdk.UI_2jdk_Num = 99;
        Host.Step();
    }

    static void StoreReset()
    {
        AppStore.buying = AppStore.BuySuccess = AppStore.ReStore = AppStore.GoOnFail_on = AppStore.CheckNet_on = false;
        AppStore_obj.iOS_Buy_on = false;
    }

    // The talk 9028 opens the race (the game, not the scene, makes it a race); a bet on racer 2 takes one game
    // coin, four racers run, the first at the finish wins, the round (and a win, paid in prize tokens) is kept, and
    // the panel's close leaves.
    [Fact]
    public void FrogRaceFromTheTalkTakesTheBetAndPaysARightOne()
    {
        Play.Playing(Scenes.FrogRace, () => PlayerPrefs.SetInt("Items_GameCoin", 3));
        Assert.False(Game.PlayGame_on);
        Assert.False(UICamera.Click(Scenes.RaceClose));
        for (int i = 0; i < 50; i++) { EasyJoystick.HostMove(Vector2.up); Host.Step(); }
        EasyJoystick.HostRelease();
        Host.Step();
        Assert.Equal(9028, UI_NpcSay.NpcSay_Num);
        Assert.True(UICamera.Click(Scenes.SayXuan1));
        Host.Run(1f);
        Assert.True(UI_fire.UI_open);
        Assert.Equal(2, UI_fire.UI_Num);
        Assert.Equal(4, Count("FrogRace_Apc(Clone)"));
        Assert.False(UICamera.Click(Scenes.RaceButtons[0]));
        Assert.True(UICamera.Click(Scenes.RaceButtons[2]));
        Host.Run(0.5f);
        Assert.True(UICamera.Click(Scenes.RaceButtons[0]));
        Assert.Equal(2, PlayerPrefs.GetInt("Items_GameCoin"));
        for (int i = 0; i < 3000 && !PlayGame_FrogRace.Over_on; i++) Host.Step(0.05f);
        Assert.True(PlayGame_FrogRace.Over_on);
        int won = PlayGame_FrogRace.WinnerID;
        float[] runs = { 0, PlayGame_FrogRace.Apc_Run1, PlayGame_FrogRace.Apc_Run2, PlayGame_FrogRace.Apc_Run3, PlayGame_FrogRace.Apc_Run4 };
        Assert.Equal(runs.Max(), runs[won]);
        Host.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("Round_Max_FrogRace"));
        Assert.Equal(won == 2 ? 1 : 0, PlayerPrefs.GetInt("Items_GameExchange"));
        Assert.Equal(won == 2 ? 1 : 0, PlayerPrefs.GetInt("Win_Round_FrogRace"));
        Assert.StartsWith("胜利者：" + won + "号", Scenes.Race.Text_winner.GetComponent<TextMesh>().text);
        Assert.True(UICamera.Click(Scenes.RaceClose));
        Assert.False(UI_fire.UI_open);
    }

    // Without coins the start stays greyed; after a round "continue" clears the racers and four new ones line up.
    [Fact]
    public void FrogRaceNeedsCoinsAndContinueStartsANewRound()
    {
        Play.Playing(Scenes.FrogRace);
        for (int i = 0; i < 50; i++) { EasyJoystick.HostMove(Vector2.up); Host.Step(); }
        EasyJoystick.HostRelease();
        Host.Step();
        UICamera.Click(Scenes.SayXuan1);
        Host.Run(1f);
        UICamera.Click(Scenes.RaceButtons[1]);
        Host.Run(0.5f);
        Assert.False(UICamera.Click(Scenes.RaceButtons[0]));
        Assert.Equal("硬币不足", Scenes.RaceButtons[0].GetComponent<UI_PlayGame_FrogRace_button>().Label_text.text);

        PlayerPrefs.SetInt("Items_GameCoin", 1);
        Host.Run(0.5f);
        Assert.True(UICamera.Click(Scenes.RaceButtons[0]));
        for (int i = 0; i < 3000 && !PlayGame_FrogRace.Over_on; i++) Host.Step(0.05f);
        Host.Run(3.5f);
        Assert.True(UICamera.Click(Scenes.RaceButtons[0]));
        Host.Run(4f);
        Assert.Equal(2, PlayGame_FrogRace.Round);
        Assert.False(PlayGame_FrogRace.Over_on);
        Assert.Equal(4, Count("FrogRace_Apc(Clone)"));
        Assert.All(Host.Objects.Where(o => o.name == "FrogRace_Apc(Clone)"), o => Assert.Equal(-11.03f, o.transform.position.x, 2));
    }

    // The about page's ad button asks for an ad; the first (Unity) ad completes and pays one video point, the
    // next tap goes to the second network, which pays once too; closing the menu resumes play.
    [Fact]
    public void AdButtonShowsAnAdAndItsRewardIsPaidOnce()
    {
        OpenAboutPage();
        Assert.True(UICamera.Click(Scenes.AboutButtons[0]));
        Host.Run(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("Ad_videoScore"));
        Assert.True(UICamera.Click(Scenes.AboutButtons[0]));
        Host.Run(0.5f);
        Assert.Equal(2, PlayerPrefs.GetInt("Ad_videoScore"));
        Host.Run(2f);
        Assert.Equal(2, PlayerPrefs.GetInt("Ad_videoScore"));
        Assert.Contains("视频积分 +1", Tip());
        UI_2Jdk.on = UI_fire.UI_open = false;
        Play.Steps(2);
        Assert.False(Game.Stop);
        Assert.Equal(1f, Time.timeScale);
    }

    // The in-game menu's about page, opened from the HUD's menu tab.
    static void OpenAboutPage()
    {
        Play.Playing(Scenes.MenuPages);
        Assert.True(UICamera.Click(Scenes.MenuOpenButton));
        Play.Steps(1);
        Assert.True(UICamera.Click(Scenes.MenuTabs[99]));
        Play.Steps(2);
    }

    // A skipped or failed ad, or an unrewarded one, pays nothing and unpauses; with no ad ready the button
    // still works for the next tap.
    [Fact]
    public void SkippedFailedOrMissingAdsPayNothing()
    {
        try
        {
            OpenAboutPage();
            // The networks take turns: Unity skipped, the second unrewarded, Unity failed, the second not ready,
            // Unity not ready; then the second pays.
            Advertisement.HostResult = ShowResult.Skipped;
            TGSDK.HostRewarded = false;
            for (int i = 0; i < 5; i++)
            {
                if (i == 2) Advertisement.HostResult = ShowResult.Failed;
                if (i == 3) TGSDK.HostReady = false;
                if (i == 4) Advertisement.HostReady = false;
                Assert.True(UICamera.Click(Scenes.AboutButtons[0]));
                Host.Run(0.5f);
            }
            Assert.Equal(0, PlayerPrefs.GetInt("Ad_videoScore"));
            TGSDK.HostReady = TGSDK.HostRewarded = true;
            UICamera.Click(Scenes.AboutButtons[0]);
            Host.Run(0.5f);
            Assert.Equal(1, PlayerPrefs.GetInt("Ad_videoScore"));
        }
        finally
        {
            Advertisement.HostReady = TGSDK.HostReady = TGSDK.HostRewarded = true; Advertisement.HostResult = ShowResult.Finished;
        }
    }

    // The purchase screen opens (as the about page's store button asks), greys its buttons while the store
    // answers, and the store's unpaid answer shows its tip and grants nothing.
    [Fact]
    public void PurchaseScreenGreysWhilePendingAndTheUnpaidAnswerShowsItsTip()
    {
        StoreReset();
        Play.Playing(Scenes.AboutApp, () => PlayerPrefs.SetInt("Gold", 500));
        OpenAbout();
        Assert.False(UICamera.Click(Scenes.StoreButton));
        AppStore_obj.iOS_Buy_on = true;
        Host.Run(1.1f);
        Assert.True(Scenes.Store.Panel_iOS_Buy.gameObject.activeSelf);
        AppStore.buying = true;
        Host.Run(1.1f);
        Assert.False(Scenes.Store.button_Buy7.isEnabled);
        Assert.Equal(new Color(0.4f, 0.4f, 0.4f), Scenes.Store.label_Buy7.color);
        Assert.False(UICamera.Click(Scenes.Store.button_Buy1.gameObject));
        AppStore.buying = false;
        Host.Run(1.1f);
        Assert.True(UICamera.Click(Scenes.Store.button_Buy3.gameObject));
        Host.Step();
        Assert.Equal("购买失败,请重试", Tip());
        Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
        AppStore.CheckNet_on = true;
        Host.Step();
        Assert.Equal("购买失败,网络异常", Tip());
        AppStore.ReStore = true;
        Host.Step();
        Assert.Equal("恢复购买记录", Tip());
        Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
        AppStore_obj.iOS_Buy_on = false;
        Host.Run(1.1f);
        Assert.False(Scenes.Store.Panel_iOS_Buy.gameObject.activeSelf);
    }

    // What each product grants once the store reports it paid (set by this test only), each paid once.
    [Fact]
    public void EachPaidProductGrantsItsGoodsOnce()
    {
        StoreReset();
        Play.Playing(Scenes.AboutApp);
        int[] gold = { 0, 100000, 300000, 1000000 };
        for (int id = 1; id <= 3; id++)
        {
            int before = PlayerPrefs.GetInt("Gold");
            AppStore.TestSetPurchase(id);
            Host.Run(0.5f);
            Assert.Equal(before + gold[id], PlayerPrefs.GetInt("Gold"));
            Assert.Equal("获得 " + gold[id] + "金币", Tip());
        }
        int[] coins = { 0, 0, 0, 0, 100, 12, 30 };
        for (int id = 4; id <= 6; id++)
        {
            int before = PlayerPrefs.GetInt("Items_GameCoin");
            AppStore.TestSetPurchase(id);
            Host.Run(0.5f);
            Assert.Equal(before + coins[id], PlayerPrefs.GetInt("Items_GameCoin"));
        }
        AppStore.TestSetPurchase(7);
        Host.Run(0.5f);
        Assert.Equal(100, PlayerPrefs.GetInt("Items_Goods"));
        Assert.False(AppStore.BuySuccess);
    }
}
