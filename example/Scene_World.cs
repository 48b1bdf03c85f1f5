// The rest of the map in the start's "playing" scene: the places that travel reaches, the prologue's war dog, the
// station, the tunnels, the fog island, the props, the purchase screen and the bosses, each place apart.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    public static void World()
    {
        // The town and its field stand north of the bosses: the tunnels' tile room keeps the origin.
        Town.transform.position = new Vector3(0, 700, 0);
        Field.transform.position = new Vector3(0, 730, 0);
        // The prologue, east of the town's gate: from the new game's spawn point north, the waking (it starts the
        // sub-gun's auto fire), the memory, the last foe. The path shows only while the prologue runs (no town saved).
        Vector3 wake = Town.transform.position + new Vector3(100, 0, 0);
        GameObject.Find("OutDian_0").transform.position = wake;
        Tank.transform.position = Hero.transform.position = wake;   // they stand there until the first fade moves them
        var path = SaveGate("Prologue", "Town_Save_Lado", 0, wake);
        TalkZone(wake + new Vector3(0, 6, 0), 10001).transform.SetParent(path.Apc_obj.transform, true);
        TalkZone(wake + new Vector3(0, 22, 0), 10002).transform.SetParent(path.Apc_obj.transform, true);
        Put(typeof(Npc_WarDog), wake + new Vector3(0, 45, 0)).transform.SetParent(path.Apc_obj.transform, true);

        // Fax destinations that the town parts lack (town number in the comment), with their places' props.
        Apart(Place("波布镇", 15, new Vector3(-150, 0, 0)), Doors);                    // 7
        Place("玛卡村落", 26, new Vector3(-150, 100, 0));                              // 8
        GameObject aola = Place("奥拉镇", 29, new Vector3(-150, -100, 0));              // 13
        GameObject dock = Place("洛克码头", 66, new Vector3(-300, 100, 0));             // 27
        Apart(Place("迷雾城镇", 114, new Vector3(-300, -100, 0)), FogIsland);           // 54
        GameObject ur = Place("乌尔都市", 127, new Vector3(-450, 0, 0));                // 60
        Apart(ur, Props);
        FrogHall(ur.transform.position + new Vector3(20, -10, 0));
        Obj("Lamp", Fan, typeof(RotZero)).transform.localPosition = new Vector3(0, 1, 0);
        Obj("Player_shadow", null, typeof(V3_Rot_toTag)).GetComponent<V3_Rot_toTag>().Tag = Tank;

        // The saucer over 奥拉镇 until its boss shows, the sea's shadows off the dock (both roam world bounds).
        var ufo = Obj("ufo_move", null, typeof(ufo_move)).GetComponent<ufo_move>();
        ufo.transform.position = aola.transform.position + new Vector3(0, 10, 0);
        ufo.Speed = 1; ufo.FlySpeed = 4;
        Bounds(ufo, aola.transform.position, 20);
        var sea = Obj("sea_shadow_move", null, typeof(sea_shadow_move)).GetComponent<sea_shadow_move>();
        sea.transform.position = dock.transform.position + new Vector3(0, 12, 0);
        sea.Speed = 1;
        Bounds(sea, dock.transform.position + new Vector3(0, 12, 0), 8);

        // A gate of 乌尔都市 that opens while the player and a companion stand in it together.
        var gate = Zone("Scene_door_ByTagObj", ur.transform.position + new Vector3(0, 10, 0), 2, typeof(Scene_door_ByTagObj)).GetComponent<Scene_door_ByTagObj>();
        gate.on_TagName = "Player"; gate.off_TagName = "Apc"; gate.Speed = 3;
        gate.Door_obj_1_Y_on = 3; gate.Door_obj_2_Y_on = -3;

        // The station, its searchlight, the tunnels with their spikes and swinging blade.
        TrainStation();
        var st = GameObject.Find("火车站");
        Obj("Map_tanzhaodeng", st, typeof(Map_tanzhaodeng)).transform.localPosition = new Vector3(0, 8, 0);
        Tunnels();
        var tel = Obj("Scene_Telescopic", null, typeof(Scene_Telescopic)).GetComponent<Scene_Telescopic>();
        tel.transform.position = new Vector3(12, 100, 0);   // it reads its local position as the world one: a root
        tel.Timer_on = 2; tel.on_WaitTimer = 1; tel.on_Speed = tel.off_Speed = 4; tel.Telescopic_max = 2;
        tel.Telescopic_Obj.transform.localRotation = Quaternion.Euler(0, 0, 90);   // it pushes along its right, upward
        HitBox(tel.HitBox_obj, "Zhupao", 150, 1, 0);   // the spike at the arm's end, out while it pushes
        tel.HitBox_obj.transform.SetParent(tel.Telescopic_Obj.transform, false);
        var blade = Obj("Map_MonsterTunnel_Hit", GameObject.Find("怪物隧道"), typeof(Map_MonsterTunnel_Hit)).GetComponent<Map_MonsterTunnel_Hit>();
        blade.transform.localPosition = new Vector3(-12, 0, 0);
        blade.Move_min = -5; blade.Move_max = 5;
        HitBox(blade.Hit_obj, "Zhupao", 150, 1.5f, 0);
        blade.Hit_obj.SetActive(true);

        // The freight train: its raider alongside, the ground rolling by, and no way off while it runs.
        GameObject train = GameObject.Find("货运列车");
        train.transform.position = new Vector3(0, -350, 0);   // its raid's raiders jump on at world x 0
        var raid = TrainRaid;
        UnityEngine.Object.Destroy(raid.MarauderTank_obj);
        raid.MarauderTank_obj = Put(typeof(Npc_MarauderTank_InTrain), train.transform.position + new Vector3(-6, 0, 0));
        raid.MarauderTank_obj.transform.SetParent(train.transform, true);
        var r = raid.MarauderTank_obj.GetComponent<Npc_MarauderTank_InTrain>();
        r.min_X = -8; r.max_X = -4; r.min_Y = -6; r.max_Y = 6; r.Tag_X = train.transform.position.x - 6;
        var ground = Obj("Train_ground", train, typeof(Scene_loopMap)).GetComponent<Scene_loopMap>();
        ground.Rot_y = true; ground.StartCsys = 10; ground.ToCsys = -10; ground.Speed = 8;
        Zone("Scene_door_close", train.transform.position + new Vector3(1.5f, 6, 0), 1, typeof(Scene_door_close));

        Purchase();

        // The dump of 洛克峡谷 (its bounty's place), west of 洛克码头: town 28 and spawn point 67, the numbers after the
        // dock's (27, 66), which nothing else uses. Its mouth is 32 m west of the dock's spawn point; its exit, 4 m on
        // the dock's side (door_obj open, door_close "无法脱离"), stays open until the junk lord wakes and shuts it.
        GameObject dump = Place("垃圾场", 67, dock.transform.position + new Vector3(-40, 0, 0));
        Mouth(dump.transform.position + new Vector3(8, 0, 0), new Vector2(1, 12), 28, 67);
        var exit = Obj("door_obj", dump);
        exit.transform.localPosition = new Vector3(12, 0, 0);
        var shut = Zone("door_close", exit.transform.position, 2, typeof(Scene_door_close));
        shut.transform.SetParent(dump.transform, true);
        shut.SetActive(false);

        // The bosses where they stand, in a row below 拉多镇; the landship comes through the station, the amoeba
        // from its girl. The girl calls for help (talk 9029) from Start and the junk lord sees the player at any
        // distance (See_Num 99999), so each waits, hidden, under a gate on the town number that every arrival saves,
        // and wakes on arrival at its place: the girl on the greys' lowest floor (-5F, town 35: Kaluo of the greys
        // tells of the amoeba in the mine) 40 m south of its spawn point, past the amoeba's 16 m sight of every floor's
        // spawn point; the junk lord at the back of the dump (28), 20 m west of its spawn point.
        // The UFO keeps to the square 90 m about the origin, where it lands when it leaves.
        Bosses();
        float x = -700;
        foreach (Type t in BossTypes)
        {
            if (t == typeof(Npc_Boss_MarauderLandShip) || t == typeof(Npc_Boss_Amoeba) || t == typeof(Npc_Boss_Amoeba_Girl)
                || t == typeof(Npc_Boss_GarbageLord)) continue;
            if (t == typeof(Npc_Boss_UFO_Aola)) { Put(BossTemplates[t], new Vector3(60, -60, 0)); continue; }
            Put(BossTemplates[t], new Vector3(x += 100, 400, 0));
            if (t == typeof(Npc_Boss_GeminiShark)) Put(GeminiShark_2, new Vector3(x + 10, 400, 0));
        }
        foreach (var (t, town, at) in new[] { (typeof(Npc_Boss_Amoeba_Girl), 35, GameObject.Find("OutDian_75").transform.position + new Vector3(0, -40, 0)),
            (typeof(Npc_Boss_GarbageLord), 28, dump.transform.position + new Vector3(-20, 0, 0)) })
        {
            var g = SaveGate(t.Name, "UI_Town_Num", town, at);
            g.Apc_obj.SetActive(false);   // saved hidden: the boss's Awake and Start wait for the gate
            GameObject boss = Put(BossTemplates[t], at);
            boss.transform.SetParent(g.Apc_obj.transform, true);
            if (boss.GetComponent<Npc_Boss_GarbageLord>() is Npc_Boss_GarbageLord lord) { lord.door_obj = exit; lord.door_close = shut; }
        }
    }

    // A prefab put into the scene where it stands.
    static GameObject Put(GameObject prefab, Vector3 at) => UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity);

    // A part built around the origin, moved to a place: the part's new roots move by the place's position.
    static void Apart(GameObject place, Action part)
    {
        var before = new HashSet<GameObject>(Host.Objects);
        part();
        foreach (GameObject o in Host.Objects)
            if (o.transform.parent == null && !before.Contains(o)) o.transform.position += place.transform.position;
    }

    static void Bounds(MonoBehaviour m, Vector3 c, int r)
    {
        foreach (var (f, v) in new[] { ("X_min", c.x - r), ("X_max", c.x + r), ("Y_min", c.y - r), ("Y_max", c.y + r) })
            m.GetType().GetField(f).SetValue(m, (int)v);
    }
}
