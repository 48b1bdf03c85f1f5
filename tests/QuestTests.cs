using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// On the start's map: the side quests' talks, met by driving or walking to their speakers, from each
// quest's first talk to its end, and the map's people.
public class QuestTests
{
    static void Continue(int town, int dian, int user = 0, Action save = null)
    {
        UI_2Jdk.on = UI_NpcSay.NpcSay_on = false;
        Play.Playing(Scenes.StartParts, () =>
        {
            PlayerPrefs.SetInt("Town_Save_Lado", 1); PlayerPrefs.SetInt("UI_Town_Num", town); PlayerPrefs.SetInt("OutDian_Num", dian);
            PlayerPrefs.SetInt("User_Num", user); save?.Invoke();
        });
    }

    static Vector3 At(string place, float x, float y) => GameObject.Find(place).transform.position + new Vector3(x, y, 0);

    // The player heads for a point on the stick and answers each talk met on the way (the first choice): their numbers.
    static List<int> Go(Vector3 to)
    {
        var met = new List<int>();
        for (int i = 0; i < 5000 && (to - Game.Player_V3).magnitude > 0.5f; i++)
        {
            if (UI_NpcSay.NpcSay_on)
            {
                EasyJoystick.HostRelease();
                met.Add(UI_NpcSay.NpcSay_Num);
                for (int k = 0; k < 60 && UI_NpcSay.NpcSay_on; k++) { UICamera.Click(Scenes.SayXuan1.activeInHierarchy ? Scenes.SayXuan1 : Scenes.SayNext); Play.Steps(2); }
                continue;
            }
            Vector3 d = to - Game.Player_V3;
            EasyJoystick.HostMove(new Vector2(d.x, d.y) / d.magnitude);
            Host.Step();
        }
        EasyJoystick.HostRelease();
        Host.Step();
        return met;
    }

    // Out of a speaker's reach and back to it.
    static List<int> Again(Vector3 spot) { Go(spot + new Vector3(0, 4, 0)); return Go(spot); }

    static int Save(int quest) => PlayerPrefs.GetInt("FeederTask_" + quest.ToString("00000") + "_Save", 0);

    // The quest log's text, read from the menu's page.
    static string Log()
    {
        Assert.True(UICamera.Click(Scenes.MenuOpenButton)); Play.Steps(1);
        Assert.True(UICamera.Click(Scenes.MenuTabs[4])); Play.Steps(3);
        string text = Scenes.Menu2Jdk.Panel_TaskList.GetComponent<UI_2Jdk_TaskList>().label_tip.text;
        Assert.True(UICamera.Click(Scenes.MenuCloseButton)); Play.Steps(3);
        return text;
    }

    // Quest 1 in the field: Iliya's plea and her call, her sister's tank mended, her leave-taking, which ends it.
    [Fact]
    public void IliyasRepairRunsFromHerCallToHerLeavingAndTheLogFollows()
    {
        Continue(0, 1);
        Assert.Equal(new[] { 9003, 100001 }, Go(At("荒野", -20, 5)));
        Assert.Equal(1, Save(1));
        Assert.StartsWith("修理战车\n", Log());
        Assert.Equal(new[] { 100002, 100003 }, Go(At("荒野", -32, 5)));
        Assert.Equal(9999, Save(1));
        Assert.Equal("暂无任务", Log());
    }

    // Quests 5, 8 and 9 in the greys' building: Leo's and the girl's milk, each given and thanked for; Pasiya takes
    // the grave's dog in and nurses it, one step a visit, until it comes home.
    [Fact]
    public void LeoAndTheGirlGetTheirMilkAndPasiyaNursesTheDogAVisitAStep()
    {
        Continue(30, 70, 1, () => PlayerPrefs.SetInt("FeederTask_00009_Save", 3));
        Assert.Empty(Go(At("灰色大楼", -6, -8)));              // Leo's thanks wait for his quest
        Assert.Contains(100004, Go(At("灰色大楼", 0, -8)));
        Assert.Contains(100007, Go(At("灰色大楼", 6, -8)));
        Assert.Equal((1, 1), (Save(5), Save(8)));
        Assert.Equal(new[] { 100005 }, Go(At("灰色大楼", -6, -8)));
        Assert.Equal(new[] { 100006 }, Go(At("灰色大楼", -12, -8)));
        Assert.Equal(new[] { 100008 }, Go(At("灰色大楼", -6, -14)));
        Assert.Equal((9999, 9999), (Save(5), Save(8)));
        Assert.StartsWith("墓前的狗\n", Log());
        Vector3 pasiya = At("灰色大楼", -6, -20);
        Assert.Equal(new[] { 100040 }, Go(pasiya));
        foreach (int talk in new[] { 100041, 100042, 100043 }) Assert.Equal(new[] { talk }, Again(pasiya));
        Assert.Equal(new[] { 100044 }, Go(At("灰色大楼", -12, -20)));   // "not yet", at state 7
        Assert.Equal(new[] { 100045 }, Go(pasiya));
        Assert.Equal(9999, Save(9));
        Assert.Empty(Again(pasiya));
        Assert.Equal("暂无任务", Log());
    }

    // Quest 11 in 波布镇: Dickier's request, the rat under his power room, his thanks once it has fallen.
    [Fact]
    public void DickiersPowerQuestEndsWhenTheRatHasFallen()
    {
        Continue(7, 15);
        Assert.Contains(100024, Go(At("波布镇", 5, 2)));
        Assert.Equal(1, Save(11));
        Assert.DoesNotContain(100026, Go(At("波布镇", 11, 8)));
        Play.Set(Host.Objects.Select(g => g.GetComponent<Npc_Boss_Mouse>()).First(m => m != null), "Hp", 0);
        Host.Run(1f);
        Assert.Equal(2, Save(11));
        Assert.Equal(new[] { 100026 }, Again(At("波布镇", 11, 8)));
        Assert.Equal(9999, Save(11));
    }

    // Quest 6 in the field: the fallen hunter taken in tow, buried away from where he lay; his grave stays there.
    [Fact]
    public void TheFallenHunterIsTowedAwayAndBuriedWhereHisGraveThenStands()
    {
        Continue(0, 1);
        Assert.Equal(new[] { 9032 }, Go(At("荒野", 20, 5)));
        Assert.Equal(2, Save(6));
        Go(At("荒野", 40, 5));
        Assert.True(Host.Click(Scenes.Cart));
        Assert.Contains(9033, Go(At("荒野", 40, 6)));
        Assert.Equal(9999, Save(6));
        GameObject Stone() => GameObject.Find("Game").GetComponent<SpecificObject_all>().Tombstone_FeederTask_00006;
        Vector3 grave = Stone().transform.position;
        Assert.True(Stone().activeSelf && (grave - At("荒野", 40, 5)).magnitude < 5);
        float x = PlayerPrefs.GetFloat("Tombstone_FeederTask_00006_X"), y = PlayerPrefs.GetFloat("Tombstone_FeederTask_00006_Y");
        Continue(0, 1, 0, () =>
        {
            PlayerPrefs.SetInt("FeederTask_00006_Save", 9999);
            PlayerPrefs.SetFloat("Tombstone_FeederTask_00006_X", x); PlayerPrefs.SetFloat("Tombstone_FeederTask_00006_Y", y);
        });
        Assert.True(Stone().activeSelf);
        Assert.Equal(grave, Stone().transform.position);
    }

    // Luka's quest 7: after the station's defence he leaves "wait for me"; found in 拉多镇 he tells of his head, 莱兰特
    // at the station says where that one went, and back with Luka the search starts and he joins.
    [Fact]
    public void LukaIsFoundInLadoSentAfterHisHeadAndJoins()
    {
        Continue(71, 153, 0, () => { PlayerPrefs.SetInt("Event_TrainWar_Finish", 1); PlayerPrefs.SetFloat("Event_TrainWar_Timer", 3600); });
        Assert.Contains(100031, Go(At("火车站", -12, 0)));
        Assert.Equal(1, Save(7));
        Scenes.Tank.transform.position = At("拉多镇", 8, -12); Play.Steps(2);
        Vector3 luka = At("拉多镇", 8, -6);
        Assert.Equal(new[] { 9050 }, Go(luka));
        Assert.Equal(new[] { 9050 }, Again(luka));
        Assert.Equal(3, Save(7));
        Scenes.Tank.transform.position = At("火车站", -6, -14); Play.Steps(2);
        Assert.Equal(new[] { 9055 }, Go(At("火车站", -6, -8)));
        Assert.Equal(4, Save(7));
        Scenes.Tank.transform.position = At("拉多镇", 8, -12); Play.Steps(2);
        Assert.Equal(new[] { 9050 }, Go(luka));
        Assert.Equal(9999, Save(7));
        Assert.Equal(new[] { 9050 }, Again(luka));
        Assert.Equal(1, Game_Team.Apc_Luka_on);
    }

    // The map's people: a talk that moves no quest opens once a load, the first time the player comes by.
    [Fact]
    public void TownFolkSpeakOnceALoad()
    {
        Continue(0, 10000);
        Assert.Equal(new[] { 9002 }, Go(At("拉多镇", 8, 6)));
        Assert.Empty(Again(At("拉多镇", 8, 6)));
        Continue(7, 15);
        Assert.Equal(new[] { 9016 }, Go(At("波布镇", 5, 8)));
        Assert.Empty(Again(At("波布镇", 5, 8)));
    }
}
