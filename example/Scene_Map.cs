// Scene parts of the map jobs: travel and doors, the train-station defence, the monster tunnels, fishing and
// harvesting, places and props, the frog race, the about page's ad button and the purchase screen.
using System;
using UnityEngine;

public static partial class Scenes
{
    // A place (town or map) with one spawn point "OutDian_<dian>" at its origin.
    public static GameObject Place(string name, int dian, Vector3 at)
    {
        var p = Obj(name, null);
        p.transform.position = at;
        Obj("OutDian_" + dian, p);
        return p;
    }

    // A trigger zone at a position, with its scripts.
    public static GameObject Zone(string name, Vector3 at, float radius, params Type[] comps)
    {
        var go = new GameObject(name);
        var c = go.AddComponent<CircleCollider2D>();
        c.isTrigger = true;
        c.radius = radius;
        go.transform.position = at;
        foreach (Type t in comps) go.AddComponent(t);
        foreach (Component k in go.GetComponents<Component>()) Fill(k);
        return go;
    }

    // A place's mouth, a strip across its way in: the player who comes through it enters the place (its town and
    // spawn numbers) where the player is.
    public static Scene_door_ToScene Mouth(Vector3 at, Vector2 size, int town, int dian)
    {
        var go = new GameObject("Scene_door_ToScene_" + dian);
        go.transform.position = at;
        var c = go.AddComponent<BoxCollider2D>();
        c.isTrigger = true; c.size = size;
        var m = go.AddComponent<Scene_door_ToScene>();
        m.Town_Num = town; m.OutDian_Num = dian;
        return m;
    }

    // The travel manager with the dream-exit overlay, the fax-travel button to 波布镇 (OutDian_15), a door 2.2 m
    // above the town's spawn point, a railing.
    public static Scene_door Door;
    public static GameObject FaxButton;
    public static void Travel()
    {
        var ts = Obj("Game_ToScene", null).AddComponent<Game_ToScene>();
        ts.OutDream_obj_tag = Template("OutDream");
        Place("波布镇", 15, new Vector3(60, 0, 0));
        Place("梦境", 176, new Vector3(-60, 0, 0));
        FaxButton = Obj("Chuanzhen_button_2", null, typeof(UIButton), typeof(UI_2Jdk_Chuanzhen_button));
        FaxButton.GetComponent<UI_2Jdk_Chuanzhen_button>().Num = 2;
        Doors();
    }

    // The door on a feeder task 2.2 m above the place's spawn point, and a railing.
    public static void Doors()
    {
        Door = Zone("Scene_door", new Vector3(0, 2.2f, 0), 1, typeof(Scene_door)).GetComponent<Scene_door>();
        Door.Need_Num = 1;
        Zone("Scene_langan", new Vector3(-8, 0, 0), 1, typeof(Scene_langan));
    }

    // The train station (spawn point 153, of 列车中心, town 71) with its two turrets and the enemies' gate 40 m to
    // the east, near enough that the second wave reaches the turrets while they are still under repair. Its mouth is
    // 20 m west of the spawn point. The defence reads the spawn number once, as it wakes: it waits, hidden, under a gate
    // on the saved spawn number, and wakes at the first arrival at 153 (the mouth, or a continue there).
    public static Map_TrainWar TrainWar;
    public static void TrainStation()
    {
        var st = Place("火车站", 153, new Vector3(0, -200, 0));
        Mouth(st.transform.position + new Vector3(-20, 0, 0), new Vector2(1, 12), 71, 153);
        var ball = NpcTemplates[23].GetComponent<Npc_Boss_MarauderLandShip>().Skill2_ball_obj;
        if (ball.GetComponent<Bullet_Box>() == null) Add<Bullet_Box>(ball);
        var gate = SaveGate("Map_TrainWar", "OutDian_Num", 153, st.transform.position);
        gate.Apc_obj.SetActive(false);
        var w = Obj("Map_TrainWar", gate.Apc_obj);
        TrainWar = w.AddComponent<Map_TrainWar>();
        Fill(TrainWar);
        TrainWar.WarNpc_csys.transform.position = new Vector3(40, -200, 0);
        NpcTemplates[23].transform.position = TrainWar.WarNpc_csys.transform.position; // the landship comes in at the gate
        for (int n = 1; n <= 2; n++)
        {
            var p = Obj("Paotai" + n, st);
            p.transform.position = new Vector3(n == 1 ? -6 : 6, -195, 0);
            var t = p.AddComponent<Map_TrainWar_Paotai>();
            t.Num = n;
            t.Bullet_obj = Bullet("Paotai_Shell", "Apc", "Zhupao", "Apc_Zhupao_Hit");
            t.Bullet_obj.GetComponent<Bullet_Fly>().Atk_Num = 300;
            Fill(t);
            p.tag = "Apc";
            Add<CircleCollider2D>(p).isTrigger = true;
        }
    }

    // The lane tunnel, 20 m long from north to south, with its three warning lights and its two mouths (town 18:
    // the spawn points 39 at its top, whose lanes fire down, and 41 at its bottom, whose lanes fire up), and the tile
    // room 1 (town 25, spawn point 58: left side, its mouth 10 m west) with tiles 1..4 3 m above it (the right one is
    // 2), exits 5..8 and its turret. The room's code pins it near the origin: its exits slide to world y ±7/±2.52 and
    // its turret keeps to world x ±57. It reads the spawn number once, as it wakes: it waits, hidden, under a gate on
    // the saved spawn number and wakes at the first arrival at 58.
    public static Map_MonsterTunnel Tunnel;
    public static Map_MonsterTunnel_RedTip[] RedTips = new Map_MonsterTunnel_RedTip[4];
    public static Map_MonsterTunnel2_door[] Tiles = new Map_MonsterTunnel2_door[9];
    public static void Tunnels()
    {
        var t = Place("怪物隧道", 39, new Vector3(0, 100, 0));
        t.transform.Find("OutDian_39").localPosition = new Vector3(0, 8, 0);
        Obj("OutDian_41", t).transform.localPosition = new Vector3(0, -8, 0);
        Mouth(t.transform.position + new Vector3(0, 13, 0), new Vector2(12, 1), 18, 39);
        Mouth(t.transform.position + new Vector3(0, -13, 0), new Vector2(12, 1), 18, 41);
        var m = Obj("Map_MonsterTunnel", t);
        Tunnel = m.AddComponent<Map_MonsterTunnel>();
        Tunnel.Bullet_obj = Template("MonsterTunnel_Bullet", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Map_MonsterTunnel_Bullet));
        Tunnel.Bullet_obj.tag = "Npc_Zhupao_Hit";
        Tunnel.Bullet_obj.GetComponent<BoxCollider2D>().isTrigger = true;
        var hit = Add<Bullet_Box>(Tunnel.Bullet_obj);
        hit.Name = "Npc"; hit.Pao_Type = "Zhupao"; hit.Atk_Num = 150; hit.BoxOrHit = 1;
        Fill(Tunnel);
        for (int i = 1; i <= 3; i++)
        {
            Tunnel.GetType().GetField("Hitdian_UpToDown_" + i).SetValue(Tunnel, Lane(m, i, 10, 180));
            Tunnel.GetType().GetField("Hitdian_DownToUp_" + i).SetValue(Tunnel, Lane(m, i, -10, 0));
            RedTips[i] = Obj("RedTip_" + i, m).AddComponent<Map_MonsterTunnel_RedTip>();
            RedTips[i].Num = i;
            Fill(RedTips[i]);
        }

        var room = Place("怪物隧道2", 58, new Vector3(-50, 0, 0));
        Mouth(room.transform.position + new Vector3(-10, 0, 0), new Vector2(1, 12), 25, 58);
        var gate = SaveGate("MonsterTunnel2", "OutDian_Num", 58, Vector3.zero);   // at the origin: its exits move locally
        gate.Apc_obj.SetActive(false);
        Obj("Map_MonsterTunnel2", gate.Apc_obj, typeof(Map_MonsterTunnel2));
        for (int n = 1; n <= 8; n++)
        {
            var d = n <= 4 ? Zone("Tile_" + n, new Vector3(-56 + n * 3, 3, 0), 1, typeof(Map_MonsterTunnel2_door))
                           : Obj("Exit_" + n, null, typeof(Map_MonsterTunnel2_door));
            if (n > 4) d.transform.position = new Vector3(n <= 6 ? -40 : -30, 0, 0);
            d.transform.SetParent(gate.Apc_obj.transform, true);
            Tiles[n] = d.GetComponent<Map_MonsterTunnel2_door>();
            Tiles[n].ID_Num = 1; Tiles[n].Obj_Num = n; Tiles[n].Colse_Num = 2;
        }
        var pt = Obj("Map_MonsterTunnel2_paotai", gate.Apc_obj, typeof(Map_MonsterTunnel2_paotai));
        pt.transform.position = room.transform.position;
        pt.GetComponent<Map_MonsterTunnel2_paotai>().Bullet_obj = Tunnel.Bullet_obj;
    }

    static GameObject Lane(GameObject m, int i, float y, float rot)
    {
        var h = Obj("Lane_" + i + "_" + y, m);
        h.transform.localPosition = new Vector3(i * 4 - 8, y, 0);
        h.transform.rotation = Quaternion.Euler(0, 0, rot);
        return h;
    }

    // The fog island's pond (a fishing spot 3 m above the spawn point 0) and a plant bed: the manager (Num 0)
    // and plant spot 1, 3 m below.
    public static GameObject Fishing, Plant;
    public static void FogIsland()
    {
        Fishing = Zone("Map_FogGame_Fishing", new Vector3(0, 3, 0), 1, typeof(Map_FogGame_Fishing));
        var mgr = Obj("Map_FogGame_Plant_0", null);
        var p = mgr.AddComponent<Map_FogGame_Plant>();
        p.Plant_obj = new Sprite[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        Plant = Zone("Map_FogGame_Plant_1", new Vector3(0, -3, 0), 1, typeof(SpriteRenderer), typeof(Map_FogGame_Plant));
        Plant.GetComponent<Map_FogGame_Plant>().Num = 1;
    }

    // A crate the guns break, a roof over the spawn point, night lights, a crater, tank tracks, a sound under the
    // menu, a spinning fan, a spawner, the two seaside variants and a gate that opens on a feeder task.
    public static GameObject Crate, Roof, NightLight, Track, Fan, Spawner, Gate;
    public static Map_MeteoriteCrater Crater;
    public static void Props()
    {
        Crate = Zone("Scene_CanHit_obj", new Vector3(0, 6, 0), 1, typeof(Scene_CanHit_obj));
        var c = Crate.GetComponent<Scene_CanHit_obj>();
        c.Hp = 1; c.Effect_obj = Template("Effect_break");
        Roof = Zone("Scene_Top", Vector3.zero, 2, typeof(Scene_Top));
        foreach (GameObject o in Roof.GetComponent<Scene_Top>().obj) o.AddComponent<SpriteRenderer>();
        NightLight = Obj("InNight_Scene", null, typeof(InNight_Scene));
        Crater = Obj("Map_MeteoriteCrater", null, typeof(Map_MeteoriteCrater)).GetComponent<Map_MeteoriteCrater>();
        Track = Obj("Map_TankTrack", null, typeof(Map_TankTrack));
        Obj("Scene_inUiColseSound", null, typeof(AudioSource), typeof(Scene_inUiColseSound));
        Fan = Obj("RotAte", null, typeof(RotAte));
        Fan.GetComponent<RotAte>().Speed = 90;
        Spawner = Obj("Scene_autoInstantiate", null, typeof(Scene_autoInstantiate));
        var s = Spawner.GetComponent<Scene_autoInstantiate>();
        s.Obj = Template("Barrel"); s.timerMax = 2;
        Obj("Seaside_0", null, typeof(Scene_Seaside));
        Obj("Seaside_1", null, typeof(Scene_Seaside)).GetComponent<Scene_Seaside>().Num = 1;
        var g = Obj("Map_Apc_Open", null, typeof(Map_Apc_Open)).GetComponent<Map_Apc_Open>();
        g.FeederTask_Save = "FeederTask_00003_Save"; g.Tag_TaskNum = 2;
        Gate = g.Apc_obj;
    }

    // The game hall's frog race: the race manager with four lanes from x -11.03 and the finish at x 12.5, the
    // racer prefab, the race panel, its start (0) and pick (1..4) buttons and its close, the UI_open that opens it,
    // and the talk 9028 zone 2 m above the spawn point.
    public static PlayGame_FrogRace Race;
    public static GameObject[] RaceButtons = new GameObject[5];
    public static GameObject RaceClose;
    public static void FrogRace()
    {
        Talk();
        FrogHall(new Vector3(0, 2, 0));
    }

    // The hall without the dialogue panel, its talk zone where given.
    public static void FrogHall(Vector3 talk)
    {
        TalkZone(talk, 9028);
        Obj("UI_open", null, typeof(UI_open));
        var hall = Obj("FrogRace", null);
        hall.transform.position = new Vector3(0, -500, 0);
        var frog = Template("FrogRace_Apc", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(FrogRace_Apc));
        frog.GetComponent<CircleCollider2D>().radius = 0.4f;
        var r = Obj("PlayGame_FrogRace", hall);
        Race = r.AddComponent<PlayGame_FrogRace>();
        Race.Apc_obj = frog;
        Fill(Race);
        for (int i = 1; i <= 4; i++)
        {
            var lane = (GameObject)Race.GetType().GetField("Csys" + i).GetValue(Race);
            lane.transform.position = new Vector3(-11.03f, -500 + i * 3, 0);
            var end = Zone("End_" + i, new Vector3(12.5f, -500 + i * 3, 0), 0.3f);
            end.tag = "Game_FrogRace_End";
        }
        Obj("UI_PlayGame_FrogRace", hall, typeof(UI_PlayGame_FrogRace)).GetComponent<UI_PlayGame_FrogRace>().Tip_end.transform.position = new Vector3(10, 0, 0);
        // The race's buttons sit on the HUD's race panel, shown while the race is open.
        GameObject panel = Hud.GetComponent<UI_fire>().Panel_PlayGame;
        (RaceClose = Obj("FrogRace_close", panel, typeof(UIButton), typeof(UI_open))).GetComponent<UI_open>().thisNum = 1;
        for (int i = 0; i <= 4; i++)
        {
            RaceButtons[i] = Obj("FrogRace_button_" + i, panel, typeof(UI_PlayGame_FrogRace_button));
            RaceButtons[i].GetComponent<UI_PlayGame_FrogRace_button>().Num = i;
        }
    }

    // The about page's ad (0) and store (3) buttons in the in-game menu, and the purchase screen.
    public static GameObject AdButton, StoreButton;
    public static AppStore_obj Store;
    public static void AboutApp()
    {
        MenuPages();
        AdButton = AboutButtons[0];
        StoreButton = AboutButtons[3];
        Purchase();
    }

    // The purchase screen: its seven buy buttons (each asks the store for its product) on its panel, hidden until
    // the store button asks for it.
    public static void Purchase()
    {
        Store = Obj("AppStore_obj", null, typeof(AppStore_obj)).GetComponent<AppStore_obj>();
        for (int i = 1; i <= 7; i++)
            foreach (string f in new[] { "button_Buy", "label_Buy" })
            {
                var w = (Component)Store.GetType().GetField(f + i).GetValue(Store);
                w.transform.SetParent(Store.Panel_iOS_Buy.transform, false);
                if (w is UIButton) w.gameObject.AddComponent<AppStore>().ID = i;
            }
        Store.Panel_iOS_Buy.gameObject.SetActive(false);
    }
}
