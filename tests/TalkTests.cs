using System;
using UnityEngine;
using Xunit;

// Talks (UI_NpcSay and the NpcSay_on zones) and the quests they move on.
public class TalkTests
{
    // A fresh start: the menu and talk flags are static, as in a newly launched game.
    static void Scene(Action save = null, Action extras = null) { UI_2Jdk.on = UI_NpcSay.NpcSay_on = false; Play.Playing(extras ?? Scenes.Talk, save); }

    // A zone right on the tank: the tank drives into it on the next frames.
    static NpcSay_on Zone(int num, int task = 0, int feeder = 0, string save = null, int outDian = 0)
    {
        NpcSay_on z = null;
        Host.Build(() => z = Scenes.TalkZone(Scenes.Tank.transform.position, num, task, feeder, save, outDian));
        Play.Steps(3);
        return z;
    }

    // The player's tap, then a frame for the panel to redraw.
    static void Tap(GameObject b) { Assert.True(UICamera.Click(b)); Play.Steps(2); }

    static string Text => Scenes.Say.label_text.text;

    [Fact]
    public void PrologueEndTalkPausesShowsTheNameAndTakesTheTankToTown()
    {
        Scene();
        GameObject.Find("OutDian_10000").transform.position = new Vector3(6, -4, 0);
        var z = Zone(10004);
        Assert.True(z == null);
        Assert.True(UI_NpcSay.NpcSay_on);
        Assert.True(Game.Stop);
        Assert.True(Scenes.Say.Panel_NpcSay.gameObject.activeSelf);
        Assert.Equal("测试：算了，应该不是这里", Text);
        for (int i = 0; i < 4; i++) Tap(Scenes.SayNext);
        Assert.Equal("测试：返回城镇补给吧", Text);
        Tap(Scenes.SayNext);
        Assert.False(UI_NpcSay.NpcSay_on);
        Assert.False(Game.Stop);
        Assert.False(Scenes.Say.Panel_NpcSay.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Task_Main_ID", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Town_Save_Lado", 0));
        Host.Run(1f);
        Assert.Equal(new Vector3(6, -4, 0), Scenes.Tank.transform.position);
        Assert.Equal("拉多镇", UI_fire.Town_name);
    }

    [Fact]
    public void ZoneOpensOnlyWhenItsConditionHoldsAndEveryEntryRefreshesTheQuests()
    {
        Scene(() => PlayerPrefs.SetInt("FeederTask_00006_Save", 2));
        FeederTask_all.Tow_on = false;
        var z = Zone(20006, task: 9);                       // main task is 0: stays shut
        Assert.False(UI_NpcSay.NpcSay_on);
        Assert.True(z != null);
        Assert.True(FeederTask_all.Tow_on);                // the entry refreshed quest 00006's tow
        UnityEngine.Object.Destroy(z.gameObject);
        z = Zone(9031, feeder: 2, save: "FeederTask_00006_Save");
        Assert.True(z == null && UI_NpcSay.NpcSay_on && UI_NpcSay.NpcSay_Num == 9031);
        Tap(Scenes.SayNext);
        Assert.False(UI_NpcSay.NpcSay_on);
        Game.OutDian_Num = 3;
        z = Zone(10005, outDian: 1);
        Assert.False(UI_NpcSay.NpcSay_on);
        Assert.True(z != null);
        // Carlo before his quest and the amoeba: his own introduction, and his quest's state stays unset.
        Zone(9019);
        Assert.Equal("卡洛：灰色者第二队队长，卡洛", Text);
        for (int i = 0; i < 6 && UI_NpcSay.NpcSay_on; i++) Tap(Scenes.SayNext);
        Assert.False(PlayerPrefs.HasKey("FeederTask_00004_Save"));
    }

    [Fact]
    public void ChoiceBranchesMoveTheMainTaskOnlyForwardAndOneTapAFrameCounts()
    {
        Scene(() => PlayerPrefs.SetInt("Task_Main_ID", 9));
        PlayerPrefs.SetInt("TaskKill_tank_1", 5);
        Zone(20006, task: 9);
        // Two taps in one frame count once.
        UICamera.Click(Scenes.SayNext); UICamera.Click(Scenes.SayNext); Play.Steps(2);
        Assert.Equal(1, UI_NpcSay.SayNum);
        Tap(Scenes.SayNext);
        Assert.False(Scenes.SayNext.activeInHierarchy);     // a choice hides Next
        Assert.Equal("是的", Scenes.Say.label_xuan1.text);
        Tap(Scenes.SayXuan1);
        Assert.Equal("卢卡：没想到还能遇上和我一样衰的人", Text);
        Tap(Scenes.SayNext); Tap(Scenes.SayNext);
        Assert.Equal(10, PlayerPrefs.GetInt("Task_Main_ID", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("TaskKill_tank_1", -1));
        Tap(Scenes.SayNext);
        Assert.False(UI_NpcSay.NpcSay_on);
        // Replayed later, the talk does not move the task back; the second choice just closes.
        PlayerPrefs.SetInt("Task_Main_ID", 12);
        Zone(20006);
        Tap(Scenes.SayNext); Tap(Scenes.SayNext); Tap(Scenes.SayXuan1); Tap(Scenes.SayNext); Tap(Scenes.SayNext);
        Assert.Equal(12, PlayerPrefs.GetInt("Task_Main_ID", 0));
        Tap(Scenes.SayNext);
        Zone(20006);
        Tap(Scenes.SayNext); Tap(Scenes.SayNext); Tap(Scenes.SayXuan2);
        Assert.Equal("卢卡：哦，真幸运啊", Text);
        Tap(Scenes.SayNext);
        Assert.False(UI_NpcSay.NpcSay_on);
        Assert.Equal(0, UI_NpcSay.SayNum);
    }

    static int Clones(string name) => Array.FindAll(Host.Objects, g => g.name == name + "(Clone)").Length;

    [Fact]
    public void AStepSpawnsItsEffectOnceAndTheRewardPaysOnce()
    {
        Scene(() => { PlayerPrefs.SetInt("Items_muppet", 1); PlayerPrefs.SetInt("Items_repairkit", 0); });
        Zone(20003);
        Play.Steps(20);
        Assert.Equal(1, Clones("Say_obj_0"));
        Tap(Scenes.SayNext); Tap(Scenes.SayNext);           // step 2 spawns its own
        Assert.Equal(2, Clones("Say_obj_0"));
        Tap(Scenes.SayNext); Tap(Scenes.SayNext);
        // The doll trade: the gift is taken and the kit given once, however long the step shows.
        Zone(100009);
        Tap(Scenes.SayNext); Tap(Scenes.SayXuan1);
        Play.Steps(20);
        Assert.Equal(0, PlayerPrefs.GetInt("Items_muppet", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Items_repairkit", 0));
        Tap(Scenes.SayNext);
        Assert.False(UI_NpcSay.NpcSay_on);
        // Without a doll nothing is paid.
        Zone(100009);
        Tap(Scenes.SayNext); Tap(Scenes.SayXuan1); Tap(Scenes.SayNext);
        Assert.Equal(1, PlayerPrefs.GetInt("Items_repairkit", 0));
    }

    [Fact]
    public void CompanionJoinsOnlyPastTheGateAndLeavesOrTogglesItsVehicle()
    {
        Scene(() => { PlayerPrefs.SetInt("Boss_Apostle9_Kill", 1); PlayerPrefs.SetInt("Apc_Kaluo_on", 1); });
        Zone(9011);
        Tap(Scenes.SayNext); Tap(Scenes.SayNext);
        Assert.Equal("测试：……", Text);
        Tap(Scenes.SayXuan1);
        Assert.Equal(1, Game_Team.Apc_Nina_on);
        Assert.Equal(1, PlayerPrefs.GetInt("Apc_Nina_on", 0));
        // Already in the team: the standard introduction, no choice.
        Zone(9011);
        Tap(Scenes.SayNext); Tap(Scenes.SayNext);
        Assert.False(Scenes.SayXuan1.activeInHierarchy);
        UI_NpcSay.NpcSay_on = false; Play.Steps(2);
        // Kaluo's menu: TabOff toggles his tank, choice two dismisses him.
        Zone(9044);
        Tap(Scenes.SayNext);
        Assert.True(Scenes.SayTabOff.activeInHierarchy);
        bool off = Game_Team.Apc_KaluoTank_off;
        Tap(Scenes.SayTabOff);
        Assert.Equal(!off, Game_Team.Apc_KaluoTank_off);
        Assert.False(UI_NpcSay.NpcSay_on);
        Zone(9044);
        Tap(Scenes.SayNext); Tap(Scenes.SayXuan2);
        Assert.Equal(0, Game_Team.Apc_Kaluo_on);
        Assert.Equal(0, PlayerPrefs.GetInt("Apc_Kaluo_on", 1));
    }

    [Fact]
    public void OneTowAtATimeAndTheBurialEndsTheQuest()
    {
        Scene(() => PlayerPrefs.SetInt("FeederTask_00006_Save", 1));
        Zone(9032);
        Tap(Scenes.SayNext); Tap(Scenes.SayNext); Tap(Scenes.SayNext);
        Tap(Scenes.SayXuan1);
        Assert.Equal(2, PlayerPrefs.GetInt("FeederTask_00006_Save", 0));
        Assert.True(FeederTask_all.Tow_on);
        Zone(9032);                                         // a second body while towing the first
        Tap(Scenes.SayNext); Tap(Scenes.SayNext); Tap(Scenes.SayNext); Tap(Scenes.SayXuan1);
        Assert.False(UI_NpcSay.NpcSay_on);
        Assert.Equal("无法牵引多个物体", Play.Get<string>(Scenes.Hud.GetComponent<UI_All>(), "tip_text"));
        Zone(9033);
        Tap(Scenes.SayXuan1);
        Assert.Equal(9999, PlayerPrefs.GetInt("FeederTask_00006_Save", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("FeederTask_00009_Save", 0));
    }

    [Fact]
    public void TalksHandOverToTheFrogRaceTheHumanFaxAndOutOfTheDream()
    {
        Scene(extras: () => { Scenes.Talk(); Scenes.MenuPages(); });
        Zone(9028);
        Tap(Scenes.SayXuan1);
        Assert.False(UI_NpcSay.NpcSay_on);
        Assert.True(UI_fire.UI_open);
        Assert.Equal(2, UI_fire.UI_Num);
        UI_fire.UI_open = false;
        Zone(100050);
        Tap(Scenes.SayXuan1);
        Assert.True(Game.InHumanTransfer_on);
        // Out of the dream: back to the tank where it was left.
        GameObject.Find("OutDian_0").transform.position = new Vector3(-5, 8, 0);
        PlayerPrefs.SetInt("User_Num", 0);
        Game.User_Num = 2;
        Zone(100047);
        Tap(Scenes.SayNext); Tap(Scenes.SayNext);
        Assert.False(UI_NpcSay.NpcSay_on);
        Assert.Equal(0, Game.User_Num);
        Host.Run(1f);
        Assert.Equal(new Vector3(-5, 8, 0), Scenes.Tank.transform.position);
    }
}
