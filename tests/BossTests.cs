using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The boss fights, in the playing scene with the bosses' scene parts (example/Scene_Bosses.cs).
public class BossTests
{
    // The playing scene with the bosses; the talk box starts closed.
    static void Scene(Action save = null)
    {
        Play.Playing(Scenes.Bosses, save);
        UI_NpcSay.NpcSay_on = false;
    }

    static GameObject Near(Type t) => Scenes.SpawnBoss(t, Game.Player_V3 + new Vector3(0, 8, 0));
    // A hit box that the boss opens on its body, by boss.
    static readonly Dictionary<Type, string> Boxes = new Dictionary<Type, string> { [typeof(Npc_Boss_RageTank)] = "Skill5_Bullet",
        [typeof(Npc_Boss_MachineCrab)] = "FY_box", [typeof(Npc_Boss_GarbageLord)] = "Skill_fire_obj" };
    static T Live<T>() where T : Component => Host.Objects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    // Each boss hits the tank with its own shots (the star ant with its charge, which ends near the tank) and with the
    // boxes that it opens on its body in their turn (the rage tank's overheat, the crab's flame, the junk lord's last
    // phase once its arms are down; the rat's sewer blasts come at it), and falls for its pay; the machine crab calls its
    // little crabs. The UFO, which flies off first, has a test of its own.
    [Fact]
    public void EveryBossHitsTheTankWithItsOwnWeaponsAndFallsForItsPay()
    {
        foreach (Type t in Scenes.BossTypes.Where(t => t != typeof(Npc_Boss_Amoeba_Girl) && t != typeof(Npc_Boss_UFO_Aola)))
        {
            Scene();
            int sp = Player.Sp;
            var boss = Near(t).GetComponent(t);
            for (int i = 0; i < 80 && Player.Sp == sp; i++) { Host.Run(0.5f); UI_NpcSay.NpcSay_on = false; }
            Assert.True(Player.Sp < sp, t.Name);
            Assert.True(Game.Boss_on, t.Name);
            if (Boxes.TryGetValue(t, out string field))
            {
                var box = (GameObject)t.GetField(field).GetValue(boss);
                if (t == typeof(Npc_Boss_GarbageLord)) Npc_Boss_GarbageLord.Hp_left = Npc_Boss_GarbageLord.Hp_right = 0;
                if (t == typeof(Npc_Boss_MachineCrab)) { Play.Set(boss, "Firing_state", false); Play.Set(boss, "FYing_state", true); }
                for (int i = 0; i < 1500 && !box.activeSelf; i++) Host.Step();
                // Away from the box, the shells in flight gone; then into the box.
                Scenes.Tank.transform.position = box.transform.position + new Vector3(0, 20, 0);
                foreach (GameObject s in Host.Objects.Where(g => g.GetComponent<Bullet_Fly>() != null)) UnityEngine.Object.Destroy(s);
                Host.Step();
                sp = Player.Sp;
                Scenes.Tank.transform.position = box.transform.position; Host.Step();
                Assert.True(Player.Sp < sp, field);
            }
            if (t == typeof(Npc_Boss_Mouse))     // the sewer blasts that follow its skill 2 come where it stands
            {
                Play.Set(boss, "Skill3_on", true); Host.Run(0.3f);
                Assert.Contains(Host.Objects, g => g.name == "Npc_Skill3_Sewer2F_hitBOx(Clone)" && (g.transform.position - boss.transform.position).magnitude < 1);
            }
            Host.Run(3f);
            Assert.True((boss.transform.position - Game.Player_V3).magnitude < 20, t.Name);
            if (t == typeof(Npc_Boss_MachineCrab)) { Host.Run(10f); Assert.NotNull(Live<Npc_LittleCrab>()); }
            if (t == typeof(Npc_Boss_Artillery)) Npc_Boss_Artillery.Hp = 0; else Play.Set(boss, "Hp", 0);
            Host.Step();
            Assert.True(PlayerPrefs.GetInt("Kill_Boss_All", 0) == 1 || t == typeof(Npc_Boss_MarauderLandShip), t.Name);
            Assert.True(PlayerPrefs.GetInt("Gold", 0) > 0, t.Name);
        }
    }

    // The UFO lands on the tank and fires on it; only sky shells hurt it, here Louis's tank's, and it falls for its pay.
    [Fact]
    public void TheUfoLandsHitsTheTankAndFallsToLouissSkyShells()
    {
        Play.Playing(() => { Scenes.Bosses(); Scenes.Allies(); }, () => PlayerPrefs.SetInt("Apc_Louis_on", 1));
        var ufo = Near(typeof(Npc_Boss_UFO_Aola)).GetComponent<Npc_Boss_UFO_Aola>();
        Host.Step();
        ufo.transform.position = Game.Player_V3 + new Vector3(0, 10, 0);   // where it roams, the tank comes
        int sp = Player.Sp, max = Play.Get<int>(ufo, "Hp");
        for (int i = 0; i < 60 && (Player.Sp == sp || Play.Get<int>(ufo, "Hp") == max); i++) { Host.Run(0.5f); UI_NpcSay.NpcSay_on = false; }
        Assert.True(Player.Sp < sp);
        Assert.True(Play.Get<int>(ufo, "Hp") < max - 500);
        Play.Set(ufo, "Hp", 0); Host.Step();
        Assert.True(Game.Boss_Ufo_Timer > 3599f);
        Assert.True(PlayerPrefs.GetInt("Gold", 0) > 0);
    }

    // On the start's map: a continued game leaves 拉多镇 (the town menu's close) and drives to the meteor ant, which
    // calls out (talk 2); the auto fire kills it as it charges the tank, it pays, and back in town by fax the wanted
    // board shows it beaten and pays the bounty.
    [Fact]
    public void ContinuedGameDrivesToTheMeteorAntKillsItAndTheWantedBoardPays()
    {
        Play.Playing(Scenes.StartParts, () =>
        {
            PlayerPrefs.SetInt("Town_Save_Lado", 1); PlayerPrefs.SetInt("OutDian_Num", 10000); PlayerPrefs.SetInt("Items_chuanzhenNeed", 1);
            PlayerPrefs.SetInt("Power5_Have", 1); PlayerPrefs.SetInt("Power_Num", 5);
        });
        TownTests.Open(); TownTests.Click(Scenes.MenuClose);
        var ant = Live<Npc_Boss_StarAnt>();
        Vector3 stop = ant.transform.position + new Vector3(0, 10, 0);
        int sp = Player.Sp;
        bool met = false;
        for (int i = 0; i < 20000 && Host.Objects.Contains(ant.gameObject); i++)
        {
            if (UI_NpcSay.NpcSay_on) { met |= UI_NpcSay.NpcSay_Num == 2; UICamera.Click(Scenes.SayNext); Play.Steps(2); continue; }
            Vector3 d = stop - Game.Player_V3;
            if (d.magnitude > 1) EasyJoystick.HostMove(new Vector2(d.x, d.y) / d.magnitude); else EasyJoystick.HostRelease();
            Host.Step();
        }
        Assert.True(met);
        Assert.DoesNotContain(ant.gameObject, Host.Objects);
        Assert.True(Player.Sp < sp);
        Assert.Equal(1, Game.Boss_StarAnt_Kill);
        Assert.Equal(1500, PlayerPrefs.GetInt("Gold", 0));

        Assert.True(UICamera.Click(Scenes.MenuOpenButton)); Play.Steps(1);
        Assert.True(UICamera.Click(Scenes.MenuTabs[1])); Play.Steps(3);
        Assert.True(UICamera.Click(Scenes.FaxButtons[1])); Host.Run(1.5f);
        TownTests.Open();
        Assert.Equal("已击破", Scenes.TownMenu.Panel_Hunter.GetComponent<UI_2Jdk_Hunter>().label_wanted.text);
        TownTests.Click(Scenes.HunterButtons[0]);
        Assert.Equal(9500, PlayerPrefs.GetInt("Gold", 0));
    }

    // The player holds the stick toward a point until a talk opens or the point is reached.
    static void Toward(Vector3 to, int steps)
    {
        for (int i = 0; i < steps && !UI_NpcSay.NpcSay_on && (to - Game.Player_V3).magnitude > 0.5f; i++)
        {
            Vector3 d = to - Game.Player_V3;
            EasyJoystick.HostMove(new Vector2(d.x, d.y) / d.magnitude);
            Host.Step();
        }
        EasyJoystick.HostRelease();
        Host.Step();
    }

    // On the start's map: the amoeba's girl waits hidden under her place's gate. On foot in the greys' building
    // nothing calls out; the lift's ride down to -5F brings her cry (talk 9029) and, at her answer, the amoeba. Once it
    // is beaten, a continue on -5F is quiet, out of the menu too (it stands where she did, 40 m south of the floor's
    // spawn point), until the hero walks to it (talk 12).
    [Fact]
    public void TheGirlCallsOutAtMinus5FAndOnceBeatenTheAmoebaWaitsOutOfSightThere()
    {
        Play.Playing(Scenes.StartParts, () =>
        {
            PlayerPrefs.SetInt("User_Num", 1); PlayerPrefs.SetInt("UI_Town_Num", 30); PlayerPrefs.SetInt("OutDian_Num", 300);
            PlayerPrefs.SetInt("Town_Save_Lado", 1);
        });
        Assert.False(UI_NpcSay.NpcSay_on);
        Scenes.Hero.transform.position = Scenes.LiftMachine.transform.position; Play.Steps(3);
        TownTests.Click(Scenes.LiftButtons[5]); Host.Run(3.2f);
        TownTests.Click(Scenes.LiftButtons[6]); Host.Run(1.5f);
        Assert.True(UI_NpcSay.NpcSay_on);
        Assert.Equal(9029, UI_NpcSay.NpcSay_Num);
        UI_NpcSay.NpcSay_on = false; Npc_Boss_Amoeba_Girl.On = true;   // her talk's answer: she turns into the amoeba
        Host.Run(1.2f);
        Assert.NotNull(Live<Npc_Boss_Amoeba>());

        Play.Playing(Scenes.StartParts, () =>
        {
            PlayerPrefs.SetInt("User_Num", 1); PlayerPrefs.SetInt("UI_Town_Num", 35); PlayerPrefs.SetInt("OutDian_Num", 75);
            PlayerPrefs.SetInt("Town_Save_Lado", 1); PlayerPrefs.SetInt("Boss_Amoeba_Kill", 1);
        });
        TownTests.Open(); TownTests.Click(Scenes.MenuClose);
        Host.Run(10f);
        Assert.False(UI_NpcSay.NpcSay_on);
        var amoeba = Live<Npc_Boss_Amoeba>();
        Assert.True((amoeba.transform.position - GameObject.Find("OutDian_75").transform.position).magnitude > 30);
        Toward(amoeba.transform.position, 3000);
        Assert.Equal(12, UI_NpcSay.NpcSay_Num);
    }

    // On the start's map: the fax to 洛克码头 starts nothing there; driving west from the dock through the mouth
    // of its dump (town 28) wakes the junk lord: its talk 11, the fight, the exit shut behind the tank until it falls.
    [Fact]
    public void TheJunkLordFightsInItsDumpWestOfTheDockAndNotAtTheDock()
    {
        Play.Playing(Scenes.StartParts, () =>
        {
            PlayerPrefs.SetInt("Town_Save_Lado", 1); PlayerPrefs.SetInt("Town_Save_Rock", 1); PlayerPrefs.SetInt("Items_chuanzhenNeed", 1);
        });
        TownTests.Open(); TownTests.Click(Scenes.MenuClose);
        Assert.True(UICamera.Click(Scenes.MenuOpenButton)); Play.Steps(1);
        Assert.True(UICamera.Click(Scenes.MenuTabs[1])); Play.Steps(3);
        Assert.True(UICamera.Click(Scenes.FaxButtons[5])); Host.Run(1.5f);
        TownTests.Open(); TownTests.Click(Scenes.MenuClose);
        Host.Run(5f);
        Assert.False(UI_NpcSay.NpcSay_on);
        Assert.False(Game.Boss_on);
        Assert.Null(Live<Npc_Boss_GarbageLord>());

        var exit = GameObject.Find("垃圾场").transform.Find("door_obj").gameObject;
        int sp = Player.Sp;
        Toward(Game.Player_V3 + new Vector3(-40, 0, 0), 3000);
        Assert.Equal(11, UI_NpcSay.NpcSay_Num);
        Assert.Equal((28, 67), (Game.UI_Town_Num, Game.OutDian_Num));
        Assert.Equal(("垃圾场", "垃圾场"), (UI_fire.Town_name, PlayerPrefs.GetString("save_Tank_mapName")));
        for (int i = 0; i < 4 && UI_NpcSay.NpcSay_on; i++) { UICamera.Click(Scenes.SayNext); Play.Steps(2); }
        Host.Run(10f);
        Assert.True(Game.Boss_on);
        Assert.True(Player.Sp < sp);
        Assert.False(exit.activeSelf);
        Play.Set(Live<Npc_Boss_GarbageLord>(), "Hp", 0); Host.Step();
        Assert.True(exit.activeSelf);
        Assert.Equal(1, Game.Boss_GarbageLord_Kill);
    }

    [Fact]
    public void SharedFightTalksOncePowersUpAndPaysOnceAtDeath()
    {
        Scene();
        var boss = Near(typeof(Npc_Boss_RageTank)).GetComponent<Npc_Boss_RageTank>();
        Host.Run(0.2f);
        Assert.True(UI_NpcSay.NpcSay_on);
        Assert.Equal(9, UI_NpcSay.NpcSay_Num);
        Assert.True(MainCamera.Look_tag_on);
        UI_NpcSay.NpcSay_on = false;             // the player closes the talk
        Host.Run(3f);
        Assert.False(UI_NpcSay.NpcSay_on);       // not raised again
        Assert.True(Game.Boss_on);
        Assert.True(Game.Boss_KillTimer > 2.5f);

        Play.Set(boss, "Hp", 7999); Host.Step();
        Assert.Equal(1.8f, Play.Get<float>(boss, "Boss_power"));
        Play.Set(boss, "Hp", 5332); Host.Step();
        Assert.Equal(2.6f, Play.Get<float>(boss, "Boss_power"));

        float fight = Game.Boss_KillTimer;
        Play.Set(boss, "Hp", 0); Host.Step();
        Assert.False(Game.Boss_on);
        Assert.True(Game.Boss_RageTank_Timer > 3599f);
        Assert.Equal(1, Game.Boss_RageTank_Kill);
        Assert.Equal(1, PlayerPrefs.GetInt("Boss_RageTank_Kill", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Zhupao4_Have", 0));
        Assert.InRange(PlayerPrefs.GetFloat("Boss_RageTank_KillTimerNow", 0), fight, fight + 0.1f);
        Assert.Equal(PlayerPrefs.GetFloat("Boss_RageTank_KillTimerNow", 0), PlayerPrefs.GetFloat("Boss_RageTank_KillTimerBest", 0));
        Assert.Equal(1500, PlayerPrefs.GetInt("Gold", 0));
        Assert.Equal(15000, PlayerPrefs.GetInt("Hunter_exp", 0));
        Assert.True(Game.BulletTime_on);
        Host.Step();
        Assert.Equal(0.3f, Time.timeScale);

        Host.Run(6f);
        Assert.Equal(1500, PlayerPrefs.GetInt("Gold", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Kill_Boss_All", 0));
        Assert.InRange(Game.Boss_RageTank_Timer, 3590f, 3599f);   // counts down
        Assert.Equal(1f, Time.timeScale);
        var again = Near(typeof(Npc_Boss_RageTank));             // stays away while it runs
        Host.Step();
        Assert.DoesNotContain(again, Host.Objects);
    }

    [Fact]
    public void AKillSlowerThanTheBestKeepsTheBestAndAnOwnedPartPaysSupplies()
    {
        Scene(() => { PlayerPrefs.SetFloat("Boss_RageTank_KillTimerBest", 1f); PlayerPrefs.SetInt("Zhupao4_Have", 1); });
        var boss = Near(typeof(Npc_Boss_RageTank)).GetComponent<Npc_Boss_RageTank>();
        Host.Run(0.2f); UI_NpcSay.NpcSay_on = false; Host.Run(3f);
        Play.Set(boss, "Hp", 0); Host.Step();
        Assert.True(PlayerPrefs.GetFloat("Boss_RageTank_KillTimerNow", 0) > 2.5f);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Boss_RageTank_KillTimerBest", 0));
        Assert.Equal(0f, Game.Boss_KillTimer);
        Assert.Equal(1, PlayerPrefs.GetInt("Items_zhupaoNeed", 0));
    }

    [Fact]
    public void ArtilleryRevivesWholeAfterTheHourAndDoesNotPayTwice()
    {
        Scene();
        Near(typeof(Npc_Boss_Artillery));
        Host.Run(0.2f); UI_NpcSay.NpcSay_on = false; Host.Run(1f);
        Npc_Boss_Artillery.Hp = 0; Host.Step();
        UI_NpcSay.NpcSay_on = false;
        Assert.True(Npc_Boss_Artillery.Dead);
        Assert.Equal(2000, PlayerPrefs.GetInt("Gold", 0));

        Host.Run(3605f, 0.5f);                   // the repair hour runs down
        Assert.False(Npc_Boss_Artillery.Dead);
        Assert.Equal(Npc_Boss_Artillery.Hp_max, Npc_Boss_Artillery.Hp);
        Host.Run(2f);
        Assert.False(Npc_Boss_Artillery.Dead);
        Assert.Equal(2000, PlayerPrefs.GetInt("Gold", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Kill_Boss_All", 0));
        Assert.All(Host.Objects.Select(g => g.GetComponent<Npc_Boss_Artillery_power>()).Where(p => p != null),
            p => Assert.False(Play.Get<bool>(p, "Dead")));
    }

    [Fact]
    public void ArtilleryFallsWhenItsSixGeneratorsAreDown()
    {
        Scene();
        Near(typeof(Npc_Boss_Artillery));
        Host.Run(0.2f); UI_NpcSay.NpcSay_on = false; Host.Run(1f);
        var gens = Host.Objects.Select(g => g.GetComponent<Npc_Boss_Artillery_power>()).Where(p => p != null).ToList();
        Assert.Equal(6, gens.Count);
        for (int i = 0; i < 5; i++) { Play.Set(gens[i], "Hp", 0); Host.Step(); }
        Assert.Equal(5000, Npc_Boss_Artillery.Hp);
        Assert.False(Npc_Boss_Artillery.Dead);
        Play.Set(gens[5], "Hp", 0); Host.Step(); Host.Step();
        Assert.True(Npc_Boss_Artillery.Dead);
        Assert.Equal(1, Game.Boss_Artillery_Kill);
        Assert.True(PlayerPrefs.GetInt("Items_zhupaoNeed", 0) >= 1);
    }

    [Fact]
    public void GarbageLordTakesShellsOnlyOnceBothArmsAreDown()
    {
        Scene();
        var lord = Near(typeof(Npc_Boss_GarbageLord)).GetComponent<Npc_Boss_GarbageLord>();
        Host.Run(0.2f); UI_NpcSay.NpcSay_on = false; Host.Run(1f);
        int hp = Play.Get<int>(lord, "Hp");
        GameObject shell = Tank().Bullet_Zhupao;
        UnityEngine.Object.Instantiate(shell, lord.transform.position, Quaternion.identity);
        Host.Run(0.1f);
        Assert.Equal(hp, Play.Get<int>(lord, "Hp"));
        Npc_Boss_GarbageLord.Hp_left = 0; Npc_Boss_GarbageLord.Hp_right = 0;
        Host.Run(0.1f);
        Assert.True(Npc_Boss_GarbageLord.Left_dead && Npc_Boss_GarbageLord.Right_dead);
        UnityEngine.Object.Instantiate(shell, lord.transform.position, Quaternion.identity);
        Host.Run(0.1f);
        Assert.True(Play.Get<int>(lord, "Hp") < hp);
    }

    static Player Tank() => Scenes.Tank.GetComponent<Player>();

    [Fact]
    public void TwinSharksPayTheBossRewardOnlyWhenTheSecondFalls()
    {
        Scene(() => { PlayerPrefs.SetInt("GeminiShark_1_DeadSave", 1); PlayerPrefs.SetInt("GeminiShark_Max", 1); });
        var first = Near(typeof(Npc_Boss_GeminiShark));
        var second = UnityEngine.Object.Instantiate(Scenes.GeminiShark_2, Game.Player_V3 + new Vector3(5, 5, 0), Quaternion.identity);
        Host.Run(0.2f); UI_NpcSay.NpcSay_on = false;
        Assert.DoesNotContain(first, Host.Objects);          // the half killed before stays away
        Play.Set(second.GetComponent<Npc_Boss_GeminiShark>(), "Hp", 0); Host.Step();
        Assert.True(Game.Boss_GeminiShark_Timer > 3599f);
        Assert.Equal(1, Game.Boss_GeminiShark_Kill);
        Assert.Equal(1, PlayerPrefs.GetInt("Se5_Have", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("GeminiShark_1_DeadSave", 9));
        Assert.Equal(0, PlayerPrefs.GetInt("GeminiShark_Max", 9));
    }

    [Fact]
    public void AmoebaGirlTurnsIntoTheBossAfterHerTalkOrAtOnceOnceKilledBefore()
    {
        Scene();
        var girl = UnityEngine.Object.Instantiate(Scenes.BossTemplates[typeof(Npc_Boss_Amoeba_Girl)], Game.Player_V3 + new Vector3(0, 8, 0), Quaternion.identity);
        Host.Step();
        Assert.Equal(9029, UI_NpcSay.NpcSay_Num);
        Host.Run(1f);
        Assert.Null(Live<Npc_Boss_Amoeba>());
        UI_NpcSay.NpcSay_on = false;
        Npc_Boss_Amoeba_Girl.On = true;                      // set by her talk's answer
        Host.Run(1.2f);
        Assert.DoesNotContain(girl, Host.Objects);
        Assert.NotNull(Live<Npc_Boss_Amoeba>());

        Scene(() => PlayerPrefs.SetInt("Boss_Amoeba_Kill", 1));
        UnityEngine.Object.Instantiate(Scenes.BossTemplates[typeof(Npc_Boss_Amoeba_Girl)], Game.Player_V3 + new Vector3(0, 8, 0), Quaternion.identity);
        Host.Step(); Host.Step();
        Assert.False(UI_NpcSay.NpcSay_on);
        Assert.NotNull(Live<Npc_Boss_Amoeba>());
    }
}
