/*
 * Uses the town menu's inn, prize exchange, train, teleporter and lift counters, reusing
 * TownTests.Start, Open, Tab and Click to set up and drive each one. Random outcomes are met by
 * reseeding Random after the scene is built and retrying seed after seed until the wanted branch
 * shows up. Arrival is checked through Game.UI_Town_Num and by comparing the hero's position with
 * named spawn objects.
 */
using UnityEngine;
using Xunit;

// The inn, the prize exchange, the train, the teleporters and the lift.
public class TravelServiceTests
{
    static int Gold => PlayerPrefs.GetInt("Gold", 0);
    static string Tip => TownTests.Tip;

    [Fact]
    public void InnBedTakesItsPriceSleepsAndPassesTime()
    {
        // The boss timer at 5000 and task 00009 at 1 let the test see the sleep advancing both.
        TownTests.Start(0, 0, 0, 10000, () =>
        {
            PlayerPrefs.SetInt("Player_Sp", 100);
            PlayerPrefs.SetFloat("Boss_StarAnt_Timer", 5000);
            PlayerPrefs.SetInt("FeederTask_00009_Save", 1);
        });
        TownTests.Open();
        TownTests.Tab(6);
        Assert.Equal("厚实的软床垫", Scenes.Inn.label_name[2].text);
        float clock = Game.Game_timer;
        int sp = Player.Sp;
        // Bed 2 costs 8000 (10000 → 2000). Sleeping adds at least 2700 to Game_timer, takes at
        // least 2700 off the boss timer and moves the task from 1 to 2.
        TownTests.Click(Scenes.BedButtons[2]);
        Assert.Equal(2000, Gold);
        Assert.False(UI_fire.UI_open);
        Assert.True(UI_2Jdk_Hotel.Sleeping);
        Assert.True(Scenes.Inn.Panel_Sleep.gameObject.activeSelf);
        Assert.True(Game.Game_timer >= clock + 2700);
        Assert.True(Game.Boss_StarAnt_Timer <= 5000 - 2700);
        Assert.Equal(2, PlayerPrefs.GetInt("FeederTask_00009_Save", 0));
        Host.Run(0.5f);
        // After 0.5 s, Sp has gained 60% of Sp_max, capped at Sp_max; for example, Sp_max 300 from
        // 100 gives 100 + 180 = 280.
        Assert.Equal(System.Math.Min(Player.Sp_max, sp + (int)(0.6f * Player.Sp_max)), Player.Sp);
        Host.Run(4f);
        Assert.Equal(UI_2Jdk_Hotel.tip_text, Scenes.Inn.Label_tip.text);
        Host.Run(6f);
        // The inn shows tip_text after 4.5 s, and by 10.5 s the sleep has ended and its panel is
        // hidden.
        Assert.False(UI_2Jdk_Hotel.Sleeping);
        Assert.False(Scenes.Inn.Panel_Sleep.gameObject.activeSelf);
    }

    [Fact]
    public void InnDreamsOnlyOnceTheWastewaterCityIsKnown()
    {
        // The loop has no upper bound. It stops at the first seed whose bed-3 sleep picks a dream,
        // and Start runs again for each new seed.
        for (int seed = 1; ; seed++)
        {
            TownTests.Start(0, 0, 0, 20000, () => PlayerPrefs.SetInt("Town_Save_Garbage", 1));
            // Random is reseeded after Start so that draws made while the scene is built do not
            // change the outcome.
            Random.InitState(seed);
            TownTests.Open();
            TownTests.Tab(6);
            TownTests.Click(Scenes.BedButtons[3]);
            if (UI_2Jdk_Hotel.Dream_ID == 0) continue;
            Host.Run(8.5f);
            // The dream switches to mode 2 in town 84, placed at OutDian_176.
            Assert.Equal(2, Game.User_Num);
            Assert.Equal(84, Game.UI_Town_Num);
            Assert.Equal(GameObject.Find("OutDian_176").transform.position, Scenes.Dream.transform.position);
            break;
        }
        Assert.Equal("[ 那些过去的……记忆 ]", UI_2Jdk_Hotel.tip_text);

        TownTests.Start(0, 0, 0, 20000);
        // Without Town_Save_Garbage, thirty calls to Hotel(4) never set a Dream_ID.
        for (int i = 0; i < 30 && UI_2Jdk_Hotel.Dream_ID == 0; i++) UI_2Jdk_Hotel.Hotel(4);
        Assert.Equal(0, UI_2Jdk_Hotel.Dream_ID);
    }

    [Fact]
    public void PrizeExchangeTradesHundredTokensForAGearSevenPart()
    {
        TownTests.Start(13, 0, 0, 0, () => PlayerPrefs.SetInt("Items_GameExchange", 150));
        TownTests.Open();
        TownTests.Tab(3);
        var grid = Scenes.TownMenu.Panel_GameExchange.GetComponent<UI_2Jdk_GameExchange>().Grid_Tag_obj;
        Play.Steps(2);
        Assert.Equal(6, grid.transform.childCount);
        var first = grid.transform.GetChild(0).GetComponent<UI_2Jdk_GameExchange_button>();
        Assert.Equal("G-次元主炮", first.label_Name.text);
        Assert.Equal("100 奖券", first.label_Jiage.text);
        TownTests.Click(first.Button_Use.gameObject);
        Assert.Equal(1, PlayerPrefs.GetInt("Zhupao7_Have", 0));
        Assert.Equal(50, PlayerPrefs.GetInt("Items_GameExchange", 0));
        Play.Steps(2);
        // The claimed prize leaves the grid (6 → 5). The next first entry is refused with 奖品兑换券不足,
        // and the tokens stay at 50.
        Assert.Equal(5, grid.transform.childCount);
        TownTests.Click(grid.transform.GetChild(0).GetComponent<UI_2Jdk_GameExchange_button>().Button_Use.gameObject);
        Assert.Equal("奖品兑换券不足", Tip);
        Assert.Equal(50, PlayerPrefs.GetInt("Items_GameExchange", 0));
    }

    [Fact]
    public void TrainTicketRidesToTheWastewaterCity()
    {
        TownTests.Start(71, 150, 1, 1000);
        TownTests.Open();
        TownTests.Tab(4);
        Assert.Equal("废水之都", Scenes.TrainRow.label_tagName.text);
        Assert.Equal("500", Scenes.TrainRow.label_price.text);
        TownTests.Click(Scenes.TrainTicket);
        // The 500 fare leaves 500 gold. During the ride the town is 83, with the hero at
        // OutDian_175 and a countdown tip; after 30 s he arrives in town 80 at OutDian_167.
        Assert.Equal(500, Gold);
        Assert.Equal(83, Game.UI_Town_Num);
        Host.Run(1f);
        Assert.Equal(GameObject.Find("OutDian_175").transform.position, Scenes.Hero.transform.position);
        Assert.StartsWith("距离到站时间", UI_fire.Tip_War_text);
        Host.Run(30f);
        Assert.Equal(80, Game.UI_Town_Num);
        Assert.Equal("废水之都", UI_fire.Town_name);
        Assert.Equal(GameObject.Find("OutDian_167").transform.position, Scenes.Hero.transform.position);
    }

    [Fact]
    public void TrainRefusesTheTankAndAShortPurse()
    {
        // In the tank (user 0) the ticket is refused without charging gold. On foot with 499, one
        // short of the 500 fare, it answers 金币不足.
        TownTests.Start(71, 150, 0, 1000);
        TownTests.Open();
        TownTests.Tab(4);
        TownTests.Click(Scenes.TrainTicket);
        Assert.Equal(1000, Gold);
        Assert.Equal(71, Game.UI_Town_Num);

        TownTests.Start(71, 150, 1, 499);
        TownTests.Open();
        TownTests.Tab(4);
        TownTests.Click(Scenes.TrainTicket);
        Assert.Equal("金币不足", Tip);
        Assert.Equal(71, Game.UI_Town_Num);

    }

    // Raiders stop the train only while it runs, never after it has arrived.
    [Fact]
    public void RaidersMayStopTheTrainOnTheWay()
    {
        // 3600 steps is the budget for each seed's ride to be stopped by talk 18.
        RideUntilRaid(() => TownTests.Start(71, 150, 1, 500), 3600);
        Assert.True(Scenes.TrainRaid.MarauderTank_obj.activeSelf);
    }

    // Rides from 列车中心, seed after seed, until a raid stops the train (talk 18) within the given steps: on the train.
    static void RideUntilRaid(System.Action start, int steps)
    {
        // For each seed it rebuilds the scene, buys a ticket and steps until any talk opens. A hit
        // must occur while still on the train (town 83) and must be talk 18; a miss moves on to
        // the next seed.
        for (int seed = 1; ; seed++)
        {
            start();
            Random.InitState(seed);
            TownTests.Open();
            TownTests.Tab(4);
            TownTests.Click(Scenes.TrainTicket);
            for (int i = 0; i < steps && !UI_NpcSay.NpcSay_on; i++) Host.Step();
            if (!UI_NpcSay.NpcSay_on) continue;
            Assert.Equal(83, Game.UI_Town_Num);
            Assert.Equal(18, UI_NpcSay.NpcSay_Num);
            return;
        }
    }

    // On the start's map: a raider stops a ride from 列车中心 and his men jump on where the train stands.
    [Fact]
    public void OnTheStartMapTheRaidersMenBoardTheTrain()
    {
        RideUntilRaid(() => OnStartMap(71, 150, 500), 1500);
        // Up to five SayNext clicks page through the raider's talk until it closes.
        for (int i = 0; i < 5 && UI_NpcSay.NpcSay_on; i++) { UICamera.Click(Scenes.SayNext); Play.Steps(2); }
        GameObject raider = null;
        // Checks once a second, for up to 40 s, for an Npc_Predator1, which must then stand within
        // 10 units of 货运列车.
        for (int i = 0; i < 40 && raider == null; i++) { Host.Run(1f); raider = System.Linq.Enumerable.FirstOrDefault(Host.Objects, o => o.GetComponent<Npc_Predator1>() != null); }
        Assert.True((raider.transform.position - GameObject.Find("货运列车").transform.position).magnitude < 10);
    }

    // A continued game on the start's whole map, on foot at a place's spawn point.
    static void OnStartMap(int town, int dian, int gold) => Play.Playing(Scenes.StartParts, () =>
    {
        // On foot with 拉多镇 known; gold, town and spawn come from the arguments.
        PlayerPrefs.SetInt("Town_Save_Lado", 1); PlayerPrefs.SetInt("Gold", gold); PlayerPrefs.SetInt("User_Num", 1);
        PlayerPrefs.SetInt("UI_Town_Num", town); PlayerPrefs.SetInt("OutDian_Num", dian);
    });

    [Fact]
    public void FareTeleporterAndHumanPadTakeTheHeroThereAndBack()
    {
        TownTests.Start(92, 200, 1, 1500, null, Scenes.Talk);
        TownTests.Open();
        TownTests.Tab(4);
        Assert.Equal("阿尔法商会", Scenes.TransferRow.label_tagName.text);
        // The fare takes 1000 of the 1500 gold and moves the hero to town 88, onto the pad, with
        // station 1 held as the temporary ID.
        TownTests.Click(Scenes.TransferFare);
        Assert.Equal(500, Gold);
        Assert.Equal(88, Game.UI_Town_Num);
        Host.Run(1f);
        Assert.Equal(Scenes.Pad.transform.position, Scenes.Hero.transform.position);
        Assert.Equal(1, UI_Scene_Transfer.UseTransferID_temp);

        // The terminal's talk: "set" opens the transfer screen, which lists station 1's destination.
        Assert.Equal(100050, UI_NpcSay.NpcSay_Num);
        TownTests.Click(Scenes.SayXuan1);
        Host.Run(0.5f);
        Assert.True(Scenes.PadPanel.UI_Transfer.gameObject.activeSelf);
        Assert.Equal("藤树村", Scenes.PadRow.label_name.text);
        TownTests.Click(Scenes.PadSelect);
        Host.Run(0.3f);
        // After the pick the target reads 藤树村 with [未启动] until start is pressed.
        Assert.Equal("目标：[FFFF00]藤树村[808080]\n[未启动]", Scenes.PadPanel.label_UseTagTownName.text);
        TownTests.Click(Scenes.PadStart);
        // Start copies the picked station into UseTransferID, StartTransfer_on follows within
        // three steps, and 8 s later the hero is in town 92 at OutDian_201.
        Assert.Equal(1, UI_Scene_Transfer.UseTransferID);
        Play.Steps(3);
        Assert.True(UI_Scene_Transfer.StartTransfer_on);
        Host.Run(8f);
        Assert.Equal(92, Game.UI_Town_Num);
        Assert.Equal(GameObject.Find("OutDian_201").transform.position, Scenes.Hero.transform.position);
        Assert.Equal("藤树村", UI_fire.Town_name);
    }

    // On the start's map: off the train at 阿尔法商会, the hero walks onto the pad; its terminal's talk sets it and it
    // sends him to 藤树村.
    [Fact]
    public void OnTheStartMapThePadBesideTheStationSendsTheHeroToTengshu()
    {
        OnStartMap(86, 181, 0);
        // Walks left for up to 200 steps until the pad terminal's talk opens; the release
        // afterwards stops the joystick input from moving him further.
        for (int i = 0; i < 200 && !UI_NpcSay.NpcSay_on; i++) { EasyJoystick.HostMove(new Vector2(-1, 0)); Host.Step(); }
        EasyJoystick.HostRelease();
        Assert.Equal(100050, UI_NpcSay.NpcSay_Num);
        Play.Steps(2);
        TownTests.Click(Scenes.SayXuan1);
        Host.Run(0.5f);
        TownTests.Click(Scenes.PadSelect);
        Host.Run(0.3f);
        TownTests.Click(Scenes.PadStart);
        // Cancelled in the countdown, the pad lets him go; set again, it sends him.
        Host.Run(2f);
        TownTests.Click(Scenes.PadStart);
        Host.Run(0.5f);
        // A second PadStart within the countdown clears StartTransfer_on, so the pick must be made
        // again before the next start.
        Assert.False(UI_Scene_Transfer.StartTransfer_on);
        TownTests.Click(Scenes.PadSelect);
        Host.Run(0.3f);
        TownTests.Click(Scenes.PadStart);
        Host.Run(8f);
        Assert.Equal(92, Game.UI_Town_Num);
        Assert.Equal(GameObject.Find("OutDian_201").transform.position, Scenes.Hero.transform.position);
    }

    [Fact]
    public void PadWaitsForAPickAtThisStationAndTheFareTeleporterRefusesTheTank()
    {
        TownTests.Start(88, 20001, 1, 0, null, () => Scenes.Talk());
        TownTests.Click(Scenes.SayXuan1);
        Host.Run(0.5f);
        // Arriving at 88/20001 sets no pick, so PadStart refuses even though the list shows 藤树村.
        Assert.False(UICamera.Click(Scenes.PadStart));
        Assert.Equal("藤树村", Scenes.PadRow.label_name.text);

        // In the tank the fare teleporter keeps the 5000 gold and the town stays 92.
        TownTests.Start(92, 200, 0, 5000);
        TownTests.Open();
        TownTests.Tab(4);
        TownTests.Click(Scenes.TransferFare);
        Assert.Equal(5000, Gold);
        Assert.Equal(92, Game.UI_Town_Num);
    }

    [Fact]
    public void LiftRunsBetweenFloorsAndLetsOutAtTheChosenOne()
    {
        TownTests.Start(30, 300, 1);
        Assert.False(UICamera.Click(Scenes.LiftButtons[2]));   // the floor panel shows only in the car
        // The hero walks into the lift car.
        Scenes.Hero.transform.position = Scenes.LiftMachine.transform.position;
        // Three steps let the lift notice the hero in the car and show the floor panel.
        Play.Steps(3);
        Assert.True(Game.InLift_on);
        Assert.True(Scenes.LiftPanel.UI_inlift.gameObject.activeSelf);
        Assert.Equal("-1F", Scenes.LiftButtons[1].GetComponent<UI_Scene_Lift>().label_text.text);
        Assert.False(UICamera.Click(Scenes.LiftButtons[0]));   // already on 1F
        TownTests.Click(Scenes.LiftButtons[2]);                 // -2F
        // While running, the machine's sound is unmuted and the exit button refuses; after 3.2 s
        // the ride stops and the sound is muted.
        Assert.True(UI_Scene_Lift.Running);
        Assert.False(UICamera.Click(Scenes.LiftButtons[6]));   // no way out while moving
        Assert.False(Scenes.LiftMachine.GetComponent<AudioSource>().mute);
        Host.Run(3.2f);
        Assert.False(UI_Scene_Lift.Running);
        Assert.True(Scenes.LiftMachine.GetComponent<AudioSource>().mute);
        TownTests.Click(Scenes.LiftButtons[6]);
        Assert.False(Game.InLift_on);
        // The floors map to towns: -2F leaves at town 32 and OutDian_72, and -1F at town 31 and
        // OutDian_71.
        Assert.Equal(32, Game.UI_Town_Num);
        Host.Run(1f);
        Assert.Equal(GameObject.Find("OutDian_72").transform.position, Scenes.Hero.transform.position);

        // Back into the car on -2F, a ride up to -1F lets out there.
        for (int i = 0; i < 500 && !Game.InLift_on; i++) { EasyJoystick.HostMove(new Vector2(-1, 0)); Host.Step(); }
        // Released once InLift_on is true, so the hero stops inside the car before the floor is
        // chosen.
        EasyJoystick.HostRelease();
        Play.Steps(2);
        TownTests.Click(Scenes.LiftButtons[1]);
        Host.Run(3.2f);
        TownTests.Click(Scenes.LiftButtons[6]);
        Assert.Equal(31, Game.UI_Town_Num);
        Host.Run(1f);
        Assert.Equal(GameObject.Find("OutDian_71").transform.position, Scenes.Hero.transform.position);
    }
}
