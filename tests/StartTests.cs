using UnityEngine;
using Xunit;

// The start (example/): from the title, through loading, into the game and a first kill; the prologue on its map.
public class StartTests
{
    // A new game from the title, as the start plays it: its name typed and confirmed, then start.
    static void FromTitle()
    {
        Play.Reset();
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

    [Fact]
    public void TitleNameStartLoadsThePlayingSceneAndAKillPays()
    {
        FromTitle();
        Scenes.Spawn(1, Game.Player_V3 + new Vector3(0, 9, 0));
        Host.Run(25f);
        Assert.True(PlayerPrefs.GetInt("Hunter_KillNum", 0) >= 1);
        Assert.True(PlayerPrefs.GetInt("Gold", 0) > 0);
    }

    // J15/J27 from the title, on the start's whole map: a new game wakes, drives north and beats the war dog; its death ends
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

    // J15 on the start's map: a continued game at main task 9 drives east from 拉多镇's spawn point to Luka. His talk
    // takes the task on (9 to 10); his next one, waiting for task 11 on the same spot, stays shut.
    [Fact]
    public void ContinuedGameDrivesToLukaInLadoAndTheMainTaskMovesOn()
    {
        Play.Playing(Scenes.StartParts, () => { PlayerPrefs.SetInt("Task_Main_ID", 9); PlayerPrefs.SetInt("OutDian_Num", 10000); });
        Assert.Equal("拉多镇", UI_fire.Town_name);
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
}
