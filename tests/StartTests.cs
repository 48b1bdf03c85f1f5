using System;
using UnityEngine;
using Xunit;

// The start (example/): from the title, through loading, into the game and a first kill; the prologue, a quest and the
// allies on its map.
public class StartTests
{
    // A new game from the title, as the start plays it: its name typed and confirmed, then start.
    static void FromTitle(int seed = 1)
    {
        Play.Reset(seed);
        Scenes.Extras = Scenes.StartParts;
        Host.LoadScene("title");
        Host.Run(0.5f);
        Scenes.NameInput.value = "阿尔法";
        Host.Step();
        Assert.True(UICamera.Click(Scenes.ConfirmButton));
        Host.Step();
        Assert.Equal("阿尔法", PlayerPrefs.GetString("Name", ""));
        Assert.True(UICamera.Click(Scenes.StartButton));
        for (int i = 0; i < 1000 && Host.ActiveScene == "title"; i++) Host.Step();
        Assert.Equal("playing", Host.ActiveScene);
        Host.Run(1f);
    }

    // A new game starts the tank at its spawn point, out of the sight of the UFO that lands at random about the
    // origin: its talk does not open and its fight does not start.
    [Fact]
    public void ANewGameStartsOutOfTheUfosSight()
    {
        for (int seed = 1; seed <= 8; seed++)
        {
            FromTitle(seed);
            Host.Run(3f);
            Assert.NotEqual(8, UI_NpcSay.NpcSay_Num);
            Assert.False(Game.Boss_on);
        }
    }

    [Fact]
    public void TitleNameStartLoadsThePlayingSceneAndAKillPays()
    {
        FromTitle();
        Scenes.Spawn(1, Game.Player_V3 + new Vector3(0, 9, 0));
        Host.Run(25f);
        Assert.True(PlayerPrefs.GetInt("Hunter_KillNum", 0) >= 1);
        Assert.True(PlayerPrefs.GetInt("Gold", 0) > 0);
    }

    // From the title, on the start's whole map: a new game wakes, drives north and beats the war dog; its death ends
    // the prologue in 拉多镇; from there the fax reaches 奥拉镇.
    [Fact]
    public void NewGameBeatsTheWarDogReachesTownAndFaxesToAola()
    {
        FromTitle();
        foreach (int talk in new[] { 10001, 10002, 10003 })
        {
            for (int i = 0; i < 3000 && !UI_NpcSay.NpcSay_on; i++) { EasyJoystick.HostMove(Vector2.up); Host.Step(); }
            EasyJoystick.HostRelease();
            Assert.Equal(talk, UI_NpcSay.NpcSay_Num);
            if (talk < 10003) for (int i = 0; i < 10 && UI_NpcSay.NpcSay_on; i++) { UICamera.Click(Scenes.SayNext); Play.Steps(2); }
        }
        for (int i = 0; i < 10 && UI_NpcSay.NpcSay_on; i++) { UICamera.Click(Scenes.SayNext); Play.Steps(2); }
        // The guns fight it out (the waking started the sub-gun's auto fire); the kill slows time for 2 s.
        for (int i = 0; i < 6000 && !UI_NpcSay.NpcSay_on; i++) Host.Step();
        Assert.Equal(10004, UI_NpcSay.NpcSay_Num);
        for (int i = 0; i < 10 && UI_NpcSay.NpcSay_on; i++) { UICamera.Click(Scenes.SayNext); Play.Steps(2); }
        Host.Run(3f);
        Assert.Equal(1, PlayerPrefs.GetInt("Task_Main_ID", 0));
        Assert.Equal("拉多镇", UI_fire.Town_name);
        Assert.Equal(GameObject.Find("OutDian_10000").transform.position, Scenes.Tank.transform.position);

        // 奥拉镇 known and a fax card in the bag: the menu's fax page sends the tank there.
        Game.Town_Save_Aola = 1;
        PlayerPrefs.SetInt("Items_chuanzhenNeed", 1);
        Assert.True(UICamera.Click(Scenes.MenuOpenButton));
        Play.Steps(1);
        Assert.True(UICamera.Click(Scenes.MenuTabs[1]));
        Play.Steps(3);
        Assert.True(UICamera.Click(Scenes.FaxButtons[4]));
        Host.Run(1.5f);
        Assert.Equal("奥拉镇", UI_fire.Town_name);
        Assert.Equal(GameObject.Find("OutDian_29").transform.position, Scenes.Tank.transform.position);
    }

    // On the start's map: a continued game at main task 9 drives east from 拉多镇's spawn point to Luka. His talk
    // takes the task on (9 to 10); his next one, waiting for task 11 on the same spot, stays shut.
    [Fact]
    public void ContinuedGameDrivesToLukaInLadoAndTheMainTaskMovesOn()
    {
        Play.Playing(Scenes.StartParts, () => { PlayerPrefs.SetInt("Task_Main_ID", 9); PlayerPrefs.SetInt("OutDian_Num", 10000); PlayerPrefs.SetInt("Town_Save_Lado", 1); });
        Assert.Equal("拉多镇", UI_fire.Town_name);
        // The prologue's path is gone: no waking talk, no war dog.
        Assert.DoesNotContain(Host.Objects, o => o.activeInHierarchy && (o.GetComponent<Npc_WarDog>() != null || o.name == "NpcSay_on_10001"));
        for (int i = 0; i < 500 && !UI_NpcSay.NpcSay_on; i++) { EasyJoystick.HostMove(Vector2.right); Host.Step(); }
        EasyJoystick.HostRelease();
        Assert.Equal(20006, UI_NpcSay.NpcSay_Num);
        foreach (GameObject b in new[] { Scenes.SayNext, Scenes.SayNext, Scenes.SayXuan1, Scenes.SayNext, Scenes.SayNext, Scenes.SayNext })
        { Assert.True(UICamera.Click(b)); Play.Steps(2); }
        Assert.False(UI_NpcSay.NpcSay_on);
        Assert.Equal(10, PlayerPrefs.GetInt("Task_Main_ID", 0));
        // Away and back: the task-11 talk keeps shut.
        foreach (Vector2 d in new[] { new Vector2(-1, 0), Vector2.right })
            for (int i = 0; i < 150; i++) { EasyJoystick.HostMove(d); Host.Step(); }
        EasyJoystick.HostRelease();
        Assert.False(UI_NpcSay.NpcSay_on);
        Assert.True(GameObject.Find("NpcSay_on_20008") != null);
    }

    static void Drive(Vector2 d, int steps) { for (int i = 0; i < steps && !UI_NpcSay.NpcSay_on; i++) { EasyJoystick.HostMove(d); Host.Step(); } EasyJoystick.HostRelease(); }

    // On the start's map: after the prologue (task 1) the rumble north of 拉多镇 and the machines in the field take
    // the main task to 8; west of them Iliya's talk starts her quest, and a later load no longer shows her.
    [Fact]
    public void MainTaskGoesNorthToTheMachinesAndATakenSideQuestHidesItsStarter()
    {
        Action save = () => { PlayerPrefs.SetInt("Task_Main_ID", 1); PlayerPrefs.SetInt("OutDian_Num", 10000); PlayerPrefs.SetInt("Town_Save_Lado", 1); };
        Play.Playing(Scenes.StartParts, save);
        foreach (var (talk, d) in new[] { (20003, Vector2.up), (20004, Vector2.up), (9003, new Vector2(-1, 0)), (100001, new Vector2(-1, 0)) })
        {
            Drive(d, 3000);
            Assert.Equal(talk, UI_NpcSay.NpcSay_Num);
            for (int i = 0; i < 10 && UI_NpcSay.NpcSay_on; i++) { UICamera.Click(Scenes.SayXuan1.activeInHierarchy ? Scenes.SayXuan1 : Scenes.SayNext); Play.Steps(2); }
        }
        Assert.Equal(8, PlayerPrefs.GetInt("Task_Main_ID", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("FeederTask_00001_Save", 0));
        Assert.Null(GameObject.Find("NpcSay_on_100001"));
        Play.Playing(Scenes.StartParts, () => { save(); PlayerPrefs.SetInt("FeederTask_00001_Save", 1); });
        Assert.Null(GameObject.Find("NpcSay_on_100001"));
        Assert.NotNull(GameObject.Find("NpcSay_on_100004"));
    }

    // On the start's map: Nina's "follow me" west of the greys' building sets task 32; she walks ahead to its
    // entrance, and her talk there sets 33.
    [Fact]
    public void NinaWalksAheadToTheGreysEntranceAndTellsOfItsTraps()
    {
        Play.Playing(Scenes.StartParts, () => { PlayerPrefs.SetInt("Task_Main_ID", 31); PlayerPrefs.SetInt("OutDian_Num", 70); });
        Drive(-Vector2.right, 3000);
        Assert.Equal(20026, UI_NpcSay.NpcSay_Num);
        while (UI_NpcSay.NpcSay_on) { UICamera.Click(Scenes.SayNext); Play.Steps(2); }
        Assert.Equal(32, PlayerPrefs.GetInt("Task_Main_ID", 0));
        for (int i = 0; i < 1000 && Scenes.Walker.activeSelf; i++) Host.Step();
        Assert.False(Scenes.Walker.activeSelf);   // at the entrance, and gone
        Assert.Equal(GameObject.Find("灰色大楼").transform.position.x - 14, Scenes.Walker.transform.position.x, 0);
        Drive(Vector2.right, 3000);
        Assert.Equal(20027, UI_NpcSay.NpcSay_Num);
        while (UI_NpcSay.NpcSay_on) { UICamera.Click(Scenes.SayNext); Play.Steps(2); }
        Assert.Equal(33, PlayerPrefs.GetInt("Task_Main_ID", 0));
    }

    // On the start's map: with the ninth apostle beaten, Nina's talk in the greys' building takes her on beside Luka;
    // she follows, and in a fight Luka's skill button sends his drone to the hurt tank.
    [Fact]
    public void NinaJoinsInTheGreysBuildingFollowsAndLukasDroneMendsTheTank()
    {
        Play.Playing(Scenes.StartParts, () =>
        {
            PlayerPrefs.SetInt("Boss_Apostle9_Kill", 1); PlayerPrefs.SetInt("Apc_Luka_on", 1);
            PlayerPrefs.SetInt("UI_Town_Num", 30); PlayerPrefs.SetInt("OutDian_Num", 70);
        });
        Drive(Vector2.up, 500);
        Assert.Equal(9011, UI_NpcSay.NpcSay_Num);
        foreach (GameObject b in new[] { Scenes.SayNext, Scenes.SayNext, Scenes.SayXuan1 }) { Assert.True(UICamera.Click(b)); Play.Steps(2); }
        Assert.Equal(1, PlayerPrefs.GetInt("Apc_Nina_on", 0));
        Host.Run(1f);
        var moto = Scenes.Team.Apc_NinaMoto_obj;
        Assert.True(moto.activeSelf);
        Drive(new Vector2(-1, 0), 200);
        Host.Run(3f);
        Assert.True((moto.transform.position - Game.Player_V3).magnitude < 3);

        var drone = Scenes.Team.Apc_LukaTank_obj.GetComponent<Apc_LukaTank>().TeamSkill_obj_1;
        Scenes.Spawn(6, Game.Player_V3 + new Vector3(0, 12, 0));
        Host.Run(0.5f);
        Assert.Equal("卢卡", Game.Apc2_name);   // the team keeps its order: Nina first
        Assert.True(UICamera.Click(Scenes.Team.UI_apc2_skill_on_tip));
        for (int i = 0; i < 1000 && (drone.transform.position - Game.Player_V3).magnitude > 0.5f; i++) { Player.Sp = Player.Sp_max - 1000; Host.Step(); }
        Assert.True((drone.transform.position - Game.Player_V3).magnitude <= 0.5f);
    }

    // On the start's map: the police wait at their post in the field; near them they offer protection, and once
    // accepted they follow the tank.
    [Fact]
    public void ThePoliceInTheFieldOfferProtectionAndFollowTheTank()
    {
        Play.Playing(Scenes.StartParts, () => { PlayerPrefs.SetInt("UI_Town_Num", 2); PlayerPrefs.SetInt("OutDian_Num", 1); });
        Vector3 post = Scenes.Police.transform.position;
        Host.Run(2f);
        Assert.Equal(post, Scenes.Police.transform.position);
        Drive(new Vector2(-0.6f, 0.8f), 1500);
        Assert.Equal(9001, UI_NpcSay.NpcSay_Num);
        foreach (GameObject b in new[] { Scenes.SayNext, Scenes.SayXuan1, Scenes.SayNext }) { Assert.True(UICamera.Click(b)); Play.Steps(2); }
        Assert.False(UI_NpcSay.NpcSay_on);
        for (int i = 0; i < 200; i++) { EasyJoystick.HostMove(Vector2.right); Host.Step(); }
        EasyJoystick.HostRelease();
        Host.Run(4f);
        Assert.True((Scenes.Police.transform.position - Game.Player_V3).magnitude < 3);
    }
}
