using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Travel and doors, the train-station defence, the monster tunnels, fishing and harvesting, places and props.
public class MapTests
{
    // Talks and banners left open by an earlier scene.
    public MapTests() { UI_NpcSay.NpcSay_on = false; UI_fire.Tip_War_text = string.Empty; UI_All.Tip(string.Empty); }

    static string Tip() => Scenes.Hud.GetComponent<UI_All>().Label_tip.text;
    static int Count(string name) => Host.Objects.Count(o => o.name == name);
    static int Kind<T>() where T : Component => Host.Objects.Count(o => o.GetComponent<T>() != null);

    // The player holds the stick for a while, then lets go.
    static void Drive(Vector2 axis, float seconds)
    {
        for (float t = 0; t < seconds; t += 0.02f) { EasyJoystick.HostMove(axis); Host.Step(); }
        EasyJoystick.HostRelease();
        Host.Step();
    }

    // The fax-travel button asks for 波布镇; the fade resets the play state and carries the tank to OutDian_15.
    [Fact]
    public void TravelResetsThePlayStateAndMovesTheTankToTheTargetSpawnPoint()
    {
        Play.Playing(Scenes.Travel);
        Game.Boss_on = true; Player.Lock_Tag_UI_on = true; UI_fire.tip_on = true;
        Assert.True(UICamera.Click(Scenes.FaxButton));
        Assert.False(Game.Boss_on);
        Assert.False(Player.Lock_Tag_UI_on);
        Host.Run(1.2f);
        Assert.Equal(new Vector3(60, 0, 0), Scenes.Tank.transform.position);
        Assert.Equal("波布镇", UI_fire.Town_name);
        Assert.Equal((7, 15), (PlayerPrefs.GetInt("Town_Num_tank"), PlayerPrefs.GetInt("OutDian_Num_tank")));
        Assert.Equal(1, PlayerPrefs.GetInt("Town_Save_Beaubourg"));
        Assert.Equal("波布镇", PlayerPrefs.GetString("save_Tank_mapName"));
    }

    // An on-foot place refuses the tank with its tip and keeps the tank's parking record; leaving the dream
    // puts the hero on foot back at the saved spawn point, under the overlay.
    [Fact]
    public void OnFootPlaceRefusesTheTankAndLeavingTheDreamReturnsToTheSavedSpot()
    {
        Play.Playing(Scenes.Travel, () => { PlayerPrefs.SetInt("Town_Num_tank", 0); PlayerPrefs.SetInt("OutDian_Num_tank", 0); });
        Game_ToScene.ToScene(88, 20001, 1, 1);
        Host.Step();
        Assert.Equal("请下车，否则无法进入", Tip());
        Assert.Equal((0, 0), (Game.Town_Num_tank, Game.OutDian_Num_tank));

        Play.Playing(Scenes.Travel, () =>
        {
            PlayerPrefs.SetInt("User_Num", 1); PlayerPrefs.SetInt("Town_Num_human", 7); PlayerPrefs.SetInt("OutDian_Num_human", 15);
        });
        Game.User_Num = 2;
        Game_ToScene.OutDream();
        Host.Run(1.2f);
        Assert.Equal(1, Game.User_Num);
        Assert.Equal(new Vector3(60, 0, 0), Scenes.Hero.transform.position);
        Assert.Equal(1, Count("OutDream(Clone)"));
    }

    // A door on a feeder task stays locked with its tip until the task is saved, then opens for the tank and
    // closes 2 s after it has left.
    [Fact]
    public void DoorOpensOnlyOnItsConditionAndClosesAfterThePartyLeaves()
    {
        Play.Playing(Scenes.Travel);
        var sprite = Scenes.Door.GetComponent<SpriteRenderer>();
        Drive(Vector2.up, 1f);
        Assert.Equal("门锁住了", Tip());
        Assert.False(Scenes.Door.door_obj.isTrigger);
        Drive(new Vector2(0, -1), 1.5f);
        Host.Run(2.5f);
        PlayerPrefs.SetInt("FeederTask_00011_Save", 1);
        Drive(Vector2.up, 1.5f);
        Assert.True(Scenes.Door.door_obj.isTrigger);
        Assert.Equal(0f, sprite.color.a);
        Drive(new Vector2(0, -1), 1.5f);
        Host.Run(0.3f);
        Assert.True(Scenes.Door.door_obj.isTrigger);
        Host.Run(1.5f);
        Assert.False(Scenes.Door.door_obj.isTrigger);
        Assert.Equal(1f, sprite.color.a);
    }

    // At spawn point 153 with the timer out the station opens with both turrets broken; they repair, five
    // waves come from the gate, the fifth brings the landship, and its death wins: doors open, 2 h timer.
    [Fact]
    public void TrainStationDefenceRunsFiveWavesAndTheLandshipsDeathWinsIt()
    {
        Play.Playing(Scenes.TrainStation, () => { UI_NpcSay.NpcSay_on = false; PlayerPrefs.SetInt("UI_Town_Num", 71); PlayerPrefs.SetInt("OutDian_Num", 153); });
        Assert.False(Scenes.TrainWar.door1_obj.activeSelf);
        Assert.Equal(100037, UI_NpcSay.NpcSay_Num);
        Host.Run(60f, 0.1f);
        Assert.InRange(Map_TrainWar.Paotai1_Value, 1, 999);
        Assert.Equal(Map_TrainWar.Paotai1_v3, Game.NpcToTag1_V3);
        GameObject ship = null;
        for (int i = 0; i < 700 && ship == null; i++) { Host.Run(1f, 0.1f); ship = Host.Objects.FirstOrDefault(o => o.GetComponent<Npc_Boss_MarauderLandShip>() != null); }
        Assert.NotNull(ship);
        Host.Run(30f, 0.1f);
        Assert.Equal(12 + 8 + 6 + 20 + 10, Kind<Npc_Predator1>());
        Assert.Equal(2 + 1, Kind<Npc_MarauderTank>());
        Assert.Equal(2 + 2, Kind<Npc_MarauderAtcTank>());
        Play.Set(ship.GetComponent<Npc_Boss_MarauderLandShip>(), "Hp", 0);
        Host.Run(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("Event_TrainWar_Finish"));
        Assert.True(Game.Event_TrainWar_Timer > 7100);
        Assert.True(Scenes.TrainWar.door1_obj.activeSelf);
        Assert.Equal(1000, Map_TrainWar.Paotai1_Value);
    }

    // While the 2 h timer runs the station stays closed and quiet; once it is out again the replay opens with
    // its own talk.
    [Fact]
    public void TrainStationStaysClosedWhileItsTimerRunsAndReplaysAfterIt()
    {
        Play.Playing(Scenes.TrainStation, () =>
        {
            PlayerPrefs.SetInt("OutDian_Num", 153); PlayerPrefs.SetFloat("Event_TrainWar_Timer", 100); PlayerPrefs.SetInt("Event_TrainWar_Finish", 1);
        });
        Host.Run(30f, 0.1f);
        Assert.True(Scenes.TrainWar.door1_obj.activeSelf);
        Assert.Equal(1000, Map_TrainWar.Paotai2_Value);
        Assert.Equal(0, Kind<Npc_Predator1>());

        Play.Playing(Scenes.TrainStation, () => { UI_NpcSay.NpcSay_on = false; PlayerPrefs.SetInt("OutDian_Num", 153); PlayerPrefs.SetInt("Event_TrainWar_Finish", 1); });
        Assert.Equal(100039, UI_NpcSay.NpcSay_Num);
        Assert.False(Scenes.TrainWar.door1_obj.activeSelf);
    }

    // Seconds of the defence, out of its talks: how near its raiders came to the second turret.
    static float WaveNearTurret(int seconds)
    {
        float near = float.MaxValue;
        for (int t = 0; t < seconds; t++)
        {
            for (int i = 0; i < 4 && UI_NpcSay.NpcSay_on; i++) { UICamera.Click(Scenes.SayNext); Play.Steps(2); }
            Host.Run(1f, 0.1f);
            foreach (GameObject o in Host.Objects.Where(o => o.GetComponent<Npc_Predator1>() != null))
                near = Math.Min(near, (o.transform.position - Map_TrainWar.Paotai2_v3).magnitude);
        }
        return near;
    }

    // On the start's map: out of the station's town menu after the militia's talk, the first wave comes from the
    // gate and reaches the turrets within the minute.
    [Fact]
    public void OnTheStartMapTheFirstWaveReachesTheStationTurrets()
    {
        Play.Playing(Scenes.StartParts, () => { PlayerPrefs.SetInt("Town_Save_Lado", 1); PlayerPrefs.SetInt("UI_Town_Num", 71); PlayerPrefs.SetInt("OutDian_Num", 153); });
        Assert.Equal(100037, UI_NpcSay.NpcSay_Num);
        for (int i = 0; i < 4 && UI_NpcSay.NpcSay_on; i++) { UICamera.Click(Scenes.SayNext); Play.Steps(2); }
        TownTests.Open();
        TownTests.Click(Scenes.MenuClose);
        Assert.True(WaveNearTurret(60) < 10);
    }

    // On the start's map: out of 拉多镇's menu, the tank driven east through the station's mouth enters it (town 71,
    // spawn point 153) where it is: the defence wakes (talk 100037, its doors shut) and, out of the talks, its first
    // wave comes from the gate to the turrets (not held back as in a town).
    [Fact]
    public void DrivingIntoTheStationStartsItsDefence()
    {
        Play.Playing(Scenes.StartParts, () => PlayerPrefs.SetInt("Town_Save_Lado", 1));
        TownTests.Open(); TownTests.Click(Scenes.MenuClose);
        Vector3 st = GameObject.Find("火车站").transform.position;
        Scenes.Tank.transform.position = st + new Vector3(-23, 0, 0);
        Drive(Vector2.right, 3f);
        Assert.Equal((71, 153), (Game.UI_Town_Num, Game.OutDian_Num));
        Assert.Equal(100037, UI_NpcSay.NpcSay_Num);
        Assert.False(Scenes.TrainWar.door1_obj.activeSelf);
        Assert.True((Scenes.Tank.transform.position - st).magnitude > 15);   // where it came in, not at the spawn point
        Assert.True(WaveNearTurret(30) < 20);
    }

    // On the start's map: the tank driven into the tunnel through its top mouth enters it at 39 and its lanes fire
    // down, backing out by the same mouth keeps them so; through its bottom mouth, at 41, they fire up. Driven into the
    // tile room through its mouth (58), the room wakes on its left side (exits 5 and 6 open, 7 and 8 shut, the turret
    // at its left end) and its right tile opens all four exits.
    [Fact]
    public void DrivingIntoTheTunnelFromEachEndAndIntoTheTileRoomWakesThem()
    {
        Play.Playing(Scenes.StartParts, () => PlayerPrefs.SetInt("Town_Save_Lado", 1));
        TownTests.Open(); TownTests.Click(Scenes.MenuClose);
        Vector3 tunnel = GameObject.Find("怪物隧道").transform.position;
        Assert.Equal(0, Count("MonsterTunnel_Bullet(Clone)"));
        foreach (var (end, dian, rot) in new[] { (1, 39, 180f), (-1, 41, 0f) })
        {
            Scenes.Tank.transform.position = tunnel + new Vector3(0, 16 * end, 0);
            Drive(new Vector2(0, -end), 3f);
            Assert.Equal((18, dian), (Game.UI_Town_Num, Game.OutDian_Num));
            Drive(new Vector2(0, end), 3f);
            Assert.Equal(dian, Game.OutDian_Num);
            while (Map_MonsterTunnel.red_on) Host.Step();
            while (!Map_MonsterTunnel.red_on) Host.Step();
            Host.Run(1.5f);
            var shots = Host.Objects.Where(o => o.name == "MonsterTunnel_Bullet(Clone)").ToList();
            Assert.NotEmpty(shots);
            Assert.All(shots, o => Assert.Equal(rot, o.transform.eulerAngles.z, 1));
        }

        Vector3 room = GameObject.Find("OutDian_58").transform.position;
        Scenes.Tank.transform.position = room + new Vector3(-13, 0, 0);
        Drive(Vector2.right, 3f);
        Assert.Equal((25, 58), (Game.UI_Town_Num, Game.OutDian_Num));
        Assert.Equal(7f, Scenes.Tiles[5].transform.position.y, 2);
        Assert.Equal(2.52f, Scenes.Tiles[7].transform.position.y, 2);
        Assert.Equal(-57f, GameObject.Find("Map_MonsterTunnel2_paotai").transform.position.x, 0);
        for (int i = 0; i < 1000 && Game.Player_V3.x < room.x; i++) { EasyJoystick.HostMove(Vector2.right); Host.Step(); }
        Drive(Vector2.up, 2f);
        Assert.True(Map_MonsterTunnel2.ID_1_out);
    }

    // After the grace time the lights warn on the two unsafe lanes and those lanes fire; the safe lane stays dark
    // and empty.
    [Fact]
    public void TunnelWarnsAndFiresOnTheTwoUnsafeLanes()
    {
        Play.Playing(Scenes.Tunnels, () => PlayerPrefs.SetInt("OutDian_Num", 39));
        Assert.Equal(0, Count("MonsterTunnel_Bullet(Clone)"));
        while (!Map_MonsterTunnel.red_on) Host.Step();
        Host.Run(0.3f);
        int safe = Map_MonsterTunnel.red_temp;
        for (int i = 1; i <= 3; i++)
            Assert.Equal(i == safe ? "MonsterTunnel_redtip_off" : "MonsterTunnel_redtip_off_to_on", Scenes.RedTips[i].an_RedTip.CurrentState);
        Host.Run(1.5f);
        var lanes = Host.Objects.Where(o => o.name == "MonsterTunnel_Bullet(Clone)").Select(o => (int)Math.Round((o.transform.position.x + 8) / 4)).Distinct().OrderBy(x => x).ToArray();
        Assert.Equal(new[] { 1, 2, 3 }.Where(i => i != safe).ToArray(), lanes);
    }

    // In the start's map the tunnels' swinging blade cuts the tank that meets it, and the spike arm, once it
    // pushes out, stabs the tank beside it.
    [Fact]
    public void TunnelBladeAndSpikeArmHurtTheTank()
    {
        Play.Playing(Scenes.StartParts);
        int hp = Player.Hp;
        Scenes.Tank.transform.position = GameObject.Find("Map_MonsterTunnel_Hit").transform.position;
        Host.Run(0.5f);
        Assert.True(Player.Hp < hp);
        Scenes.Tank.transform.position = new Vector3(12, 101.5f, 0);
        Host.Run(0.5f);
        hp = Player.Hp;
        Host.Run(1f);
        Assert.Equal(hp, Player.Hp);   // not until the arm pushes out
        Host.Run(6f);
        Assert.True(Player.Hp < hp);
    }

    // The right tile opens all four exits; a wrong tile shuts the open pair, turns the room red and sets its
    // turret firing for 10 s, after which the room opens.
    [Fact]
    public void TileRoomOpensOnTheRightTileAndPunishesTheWrongOne()
    {
        Play.Playing(Scenes.Tunnels, () => PlayerPrefs.SetInt("OutDian_Num", 58));
        Assert.False(Map_MonsterTunnel2.ID_1_out);
        Drive(Vector2.up, 2f);
        Assert.True(Map_MonsterTunnel2.ID_1_out);
        Host.Run(2f);
        Assert.Equal(7f, Scenes.Tiles[7].transform.position.y, 2);
        Assert.Equal("MonsterTunnel2_land_green", Scenes.Tiles[1].door_an.CurrentState);

        Play.Playing(() => { Scenes.Tunnels(); foreach (var t in Scenes.Tiles.Skip(1)) t.Colse_Num = 3; }, () => PlayerPrefs.SetInt("OutDian_Num", 58));
        Drive(Vector2.up, 2f);
        Assert.True(Map_MonsterTunnel2.ID_1_on);
        Assert.False(Map_MonsterTunnel2.ID_1_out);
        Assert.Equal(2.52f, Scenes.Tiles[5].transform.position.y, 2);
        Assert.Equal("MonsterTunnel2_land_red", Scenes.Tiles[3].door_an.CurrentState);
        Assert.True(Count("MonsterTunnel_Bullet(Clone)") > 0);
        Host.Run(10f);
        Assert.True(Map_MonsterTunnel2.ID_1_out);
        Host.Run(2f);
        Assert.Equal(7f, Scenes.Tiles[5].transform.position.y, 2);
    }

    // On foot, with bait and a rod, 30 s in the pond bring a fish and spend the bait.
    [Fact]
    public void FishingOnFootWithBaitAndRodBringsAFishAfter30s()
    {
        Play.Playing(Scenes.FogIsland, () => { PlayerPrefs.SetInt("User_Num", 1); PlayerPrefs.SetInt("Items_Bait", 1); PlayerPrefs.SetInt("Items_FishingRod", 1); });
        Drive(Vector2.up, 1f);
        Host.Run(20f);
        Assert.StartsWith("进行中 00:1", UI_fire.Tip_War_text);
        Host.Run(11f);
        Assert.Equal(1, Enumerable.Range(1, 3).Sum(l => PlayerPrefs.GetInt("Items_Fish_" + l, 0)));
        Assert.Equal(0, PlayerPrefs.GetInt("Items_Bait"));
        Assert.Null(GameObject.Find("Map_FogGame_Fishing"));
    }

    // No fishing without bait (its tip), from the tank, or after walking away mid-catch.
    [Fact]
    public void FishingNeedsBaitAndTheHeroOnFootAndStopsWhenHeLeaves()
    {
        Play.Playing(Scenes.FogIsland, () => { PlayerPrefs.SetInt("User_Num", 1); PlayerPrefs.SetInt("Items_FishingRod", 1); });
        Drive(Vector2.up, 1f);
        Assert.Equal("缺少鱼饵", UI_fire.Tip_War_text);

        Play.Playing(Scenes.FogIsland, () => { PlayerPrefs.SetInt("Items_Bait", 1); PlayerPrefs.SetInt("Items_FishingRod", 1); });
        Drive(Vector2.up, 0.4f);
        Host.Run(35f);
        Assert.Equal(1, PlayerPrefs.GetInt("Items_Bait"));

        Play.Playing(Scenes.FogIsland, () => { PlayerPrefs.SetInt("User_Num", 1); PlayerPrefs.SetInt("Items_Bait", 1); PlayerPrefs.SetInt("Items_FishingRod", 1); });
        Drive(Vector2.up, 1f);
        Host.Run(10f);
        Drive(new Vector2(0, -1), 1.5f);
        Assert.Equal("操作中断", UI_fire.Tip_War_text);
        Host.Run(30f);
        Assert.Equal(1, PlayerPrefs.GetInt("Items_Bait"));
    }

    // On the start's map: continued on foot at the fog town's spawn point (114), the hero walks up to the pond and
    // fishes, then down to the ripe plant and harvests it.
    [Fact]
    public void FogIslandOnTheStartsMapFishesAndHarvests()
    {
        Play.Playing(Scenes.StartParts, () =>
        {
            PlayerPrefs.SetInt("Town_Save_Lado", 1); PlayerPrefs.SetInt("User_Num", 1); PlayerPrefs.SetInt("UI_Town_Num", 54);
            PlayerPrefs.SetInt("OutDian_Num", 114); PlayerPrefs.SetInt("OutDian_Num_tank", 114);
            PlayerPrefs.SetInt("Items_Bait", 1); PlayerPrefs.SetInt("Items_FishingRod", 1);
            PlayerPrefs.SetString("Save_FogGame_PlantNum", "12" + new string('0', 79));
        });
        Drive(Vector2.up, 1.2f);
        Host.Run(31f);
        Assert.Equal(1, Enumerable.Range(1, 3).Sum(l => PlayerPrefs.GetInt("Items_Fish_" + l, 0)));
        Drive(new Vector2(0, -1), 2.5f);
        Host.Run(11f);
        Assert.Equal(1, PlayerPrefs.GetInt("Items_Plant_2"));
    }

    // A ripe plant gives its crop after 10 s on foot; the spot empties, and 5 min later it has grown again.
    [Fact]
    public void RipePlantGivesItsCropAfter10sAndRegrows()
    {
        Play.Playing(Scenes.FogIsland, () => { PlayerPrefs.SetInt("User_Num", 1); PlayerPrefs.SetString("Save_FogGame_PlantNum", "12" + new string('0', 79)); });
        Drive(new Vector2(0, -1), 1f);
        Host.Run(12f);
        Assert.Equal(1, PlayerPrefs.GetInt("Items_Plant_2"));
        Assert.Equal("10", PlayerPrefs.GetString("Save_FogGame_PlantNum").Substring(0, 2));
        Drive(Vector2.up, 1.2f);
        Host.Run(1.5f);
        Assert.False(Scenes.Plant.GetComponent<SpriteRenderer>().enabled);
        Host.Run(300f, 0.1f);
        Assert.NotEqual("0", PlayerPrefs.GetString("Save_FogGame_PlantNum").Substring(1, 1));
        Assert.True(Scenes.Plant.GetComponent<SpriteRenderer>().enabled);
    }

    // The props do what their comments say while their conditions hold.
    [Fact]
    public void PropsFollowTheirConditions()
    {
        Play.Playing(Scenes.Props, () => { PlayerPrefs.SetInt("Town_Save_Lado", 1); Game.InNight_on = Game.Seaside_on = false; });
        var roof = Scenes.Roof.GetComponent<Scene_Top>().obj;
        Assert.Null(GameObject.Find("InNight_Scene"));
        Assert.Null(GameObject.Find("Map_TankTrack"));
        Assert.Null(GameObject.Find("Seaside_0"));
        Assert.NotNull(GameObject.Find("Seaside_1"));
        Assert.All(roof, o => Assert.Equal(0f, o.GetComponent<SpriteRenderer>().color.a));
        Assert.False(Scenes.Gate.activeSelf);

        float z = Scenes.Fan.transform.eulerAngles.z;
        UI_fire.UI_open = true;
        Host.Run(1f);
        Assert.Equal(z, Scenes.Fan.transform.eulerAngles.z);
        Assert.True(GameObject.Find("Scene_inUiColseSound").GetComponent<AudioSource>().mute);
        UI_fire.UI_open = false;
        Host.Run(1f);
        Assert.Equal((z + 90) % 360, Scenes.Fan.transform.eulerAngles.z, 0);

        Assert.Equal(1, Count("Barrel(Clone)"));
        Game.InNight_on = true;
        Host.Run(1.1f);
        Assert.Equal("MeteoriteCrater_on", Scenes.Crater.MeteoriteCrater_red.CurrentState);
        Game.InNight_on = false;

        PlayerPrefs.SetInt("FeederTask_00003_Save", 2);
        Host.Run(1.1f);
        Assert.True(Scenes.Gate.activeSelf);

        // A shell of the tank's main gun breaks the crate (Hp 1) and its pieces stay.
        UnityEngine.Object.Instantiate(Scenes.Tank.GetComponent<Player>().Bullet_Zhupao, Scenes.Crate.transform.position, Quaternion.identity);
        Host.Run(0.1f);
        Assert.Null(GameObject.Find("Scene_CanHit_obj"));
        Assert.Equal(1, Count("Effect_break(Clone)"));
        Drive(Vector2.up, 3f);
        Host.Run(1.2f);
        Assert.All(roof, o => Assert.Equal(1f, o.GetComponent<SpriteRenderer>().color.a));
    }

    // On the start's map: continued in 乌尔都市 (spawn 127), the tank stands under the roof, which clears; out of
    // town the fan turns and the spawner drops its barrel; in lock mode a tap on the crate aims the guns, which break it.
    [Fact]
    public void UrPropsOnTheStartsMapMeetThePlayer()
    {
        Play.Playing(Scenes.StartParts, () => { PlayerPrefs.SetInt("Town_Save_Lado", 1); PlayerPrefs.SetInt("UI_Town_Num", 60); PlayerPrefs.SetInt("OutDian_Num", 127); });
        Host.Run(1f);
        Assert.All(Scenes.Roof.GetComponent<Scene_Top>().obj, o => Assert.True(o.GetComponent<SpriteRenderer>().color.a < 0.1f));
        TownTests.Open(); TownTests.Click(Scenes.MenuClose);
        float z = Scenes.Fan.transform.eulerAngles.z;
        Host.Run(1f);
        Assert.Equal((z + 90) % 360, Scenes.Fan.transform.eulerAngles.z, 0);
        Assert.Equal(1, Count("Barrel(Clone)"));
        Assert.True(UICamera.Click(Scenes.LockButton));
        Input.mousePosition = Camera.main.WorldToScreenPoint(Scenes.Crate.transform.position);
        Assert.True(Host.Click(Scenes.TapLayer));
        Host.Run(3f);
        Assert.Null(GameObject.Find("Scene_CanHit_obj"));
        Assert.Equal(1, Count("Effect_break(Clone)"));
    }
}
