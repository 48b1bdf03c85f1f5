// The talk zones of the quests and places in the start's map, as the game's one scene file holds them.
using UnityEngine;

public static partial class Scenes
{
    // Talk, the main task it waits for (Task_ID), the object it stands by and the offset from it. Task 0: no condition,
    // it opens once a load, on the first entry.
    static readonly (int num, int task, string at, float x, float y)[] QuestZones = {
        // After the prologue (task 1): the rumble in 拉多镇 from the north, then the machines in the field north of it,
        // which sets task 8; their three kills (task 9) and, on the way back, the satellite map hit in that fight.
        (20003, 1, "拉多镇", 0, 10), (20004, 1, "荒野", 0, 5), (20005, 9, "荒野", 0, 20),
        // Luka in 拉多镇, east of its spawn points: the broken map (9 to 10), the parts (11 to 12), the big turtle
        // (18 to 19) and his thanks after it (20 to 21); the turtle's fall (task 20) sends the player back to him.
        (20006, 9, "拉多镇", 8, 0), (20008, 11, "拉多镇", 8, 0), (20013, 18, "拉多镇", 8, 0),
        (20015, 20, "拉多镇", 8, 0), (20014, 20, "Npc_Boss_StoneRover(Clone)", 0, 20),
        // Nina west of the greys' building: "follow me" (31 to 32); she walks ahead to its entrance and tells of the
        // traps there (32 to 33).
        (20026, 31, "灰色大楼", -34, 0), (20027, 32, "灰色大楼", -14, 0),
        // Arrivals: the big turret's warning outside its 30 m sight, the ant nest and the bigger ant ahead of the
        // meteor ant (sight 16 m), the murky air of the fog town, the ruins of 奥拉镇 and its wanderer who tells of them.
        (10005, 0, "Npc_Boss_Artillery(Clone)", 0, 35), (20001, 0, "Npc_Boss_StarAnt(Clone)", 0, 40),
        (20002, 0, "Npc_Boss_StarAnt(Clone)", 0, 25), (10006, 0, "迷雾城镇", -6, 0),
        (20021, 0, "奥拉镇", 0, 5), (20022, 0, "奥拉镇", 6, 5),
        // The station's militia by its second defence gun: the raiders come often.
        (100029, 0, "火车站", 6, 8),
        // The greys' captains in their building, north of its floors' spawn points: Nina, Kaluo and Louis, who join the
        // team when asked once the ninth apostle is beaten.
        (9011, 0, "灰色大楼", 0, 8), (9019, 0, "灰色大楼", 6, 8), (9043, 0, "灰色大楼", 12, 8),
        // The map's people: each talk that reads no state opens once a load, where its speaker stands, else where
        // its quest or the town it tells of is. Luka in 拉多镇; Iliya's call on the way to her; the field's
        // own remarks; the village's hunters and their vehicles.
        (9002, 0, "拉多镇", 8, 6), (9003, 0, "荒野", -14, 5),
        (20007, 0, "荒野", 10, 20), (20009, 0, "荒野", -10, 30), (20016, 0, "荒野", -10, 40), (20017, 0, "荒野", 10, 40),
        (9004, 0, "玛卡村落", 6, 6), (9005, 0, "玛卡村落", -6, 6), (9012, 0, "玛卡村落", 6, -6), (9014, 0, "玛卡村落", -6, -6),
        // The greys' building: its captains north of the floors' spawn points, the talks of their fights beside them
        // (20028 at task 33), its people south, away from the way down to the amoeba (x 15), Pasiya at the back.
        (9013, 0, "灰色大楼", 24, 8), (9015, 0, "灰色大楼", 30, 8), (9022, 0, "灰色大楼", 36, 8),
        (9010, 0, "灰色大楼", 0, 14), (100016, 0, "灰色大楼", 6, 14), (9039, 0, "灰色大楼", 12, 14),
        (9040, 0, "灰色大楼", 18, 14), (9041, 0, "灰色大楼", 24, 14), (9042, 0, "灰色大楼", 30, 14),
        (100017, 0, "灰色大楼", 0, 20), (100018, 0, "灰色大楼", 6, 20), (100019, 0, "灰色大楼", 12, 20),
        (100020, 0, "灰色大楼", 18, 20), (100022, 0, "灰色大楼", 24, 20), (20028, 33, "灰色大楼", 30, 20),
        (100009, 0, "灰色大楼", -12, -14), (9027, 0, "灰色大楼", -18, -8),
        (9017, 0, "灰色大楼", 0, -14), (9021, 0, "灰色大楼", 6, -14), (9018, 0, "灰色大楼", -18, -14),
        (9025, 0, "灰色大楼", 24, -8), (9026, 0, "灰色大楼", 30, -8), (9047, 0, "灰色大楼", 0, -20),
        // Nina met at her cows south of 洛克码头: "stop!", her fall, her asking (task 30).
        (20023, 0, "洛克码头", 10, -50), (20024, 0, "洛克码头", 14, -54), (20025, 30, "洛克码头", 18, -58),
        // The big turret's missiles, its broken computer, its fall; the crocodile's end; the warriors of the mobile
        // fortress at the twin sharks (talk 14's 机动要塞).
        (20018, 0, "Npc_Boss_Artillery(Clone)", 0, 50), (20019, 0, "Npc_Boss_Artillery(Clone)", 0, 25),
        (20020, 0, "Npc_Boss_Artillery(Clone)", 0, 15), (20011, 0, "Npc_Boss_DesertCrocodile(Clone)", 0, 25),
        (9038, 0, "Npc_Boss_GeminiShark(Clone)", 6, 30),
        // 波布镇: Dickier and his power room, the police and the crocodile.
        (9016, 0, "波布镇", 5, 8), (20010, 0, "波布镇", -5, 8), (20012, 0, "波布镇", -11, 8),
        // The station: Luka again, the militia at its guns, the judges' soldier, their truck, the raider at the gate.
        (100027, 0, "火车站", -12, 6), (100028, 0, "火车站", 6, 14), (9052, 0, "火车站", 0, -8), (100049, 0, "火车站", 6, -8),
        (100046, 0, "火车站", 34, 8),
        // 列车中心, where the judges' head went: Sid and the line's computers. The apostles' lab in 藤树村, the ninth
        // apostle in the tunnels' tile room (it remakes creatures).
        (9061, 0, "列车中心", 6, 8), (9023, 0, "列车中心", -6, 8), (9024, 0, "列车中心", -12, 8),
        (9056, 0, "藤树村", 6, 8), (9057, 0, "藤树村", -6, 8), (9036, 0, "怪物隧道2", 0, -8),
        // The giant weapon's yard in 废水之都: Dr Hera, the tank she builds, her robots. 乌尔都市: Dr Adam, the plaque.
        (9048, 0, "废水之都", 0, 8), (9049, 0, "废水之都", 6, 8), (9053, 0, "废水之都", -6, 8), (9054, 0, "废水之都", -12, 8),
        (9020, 0, "乌尔都市", -10, 6), (100048, 0, "乌尔都市", -10, 0),
        // The fog town: Banban and Tara by their starters, the sweeper.
        (9006, 0, "迷雾城镇", 12, -3), (9007, 0, "迷雾城镇", 12, 3),
        (100055, 0, "迷雾城镇", 12, 9), (9008, 0, "迷雾城镇", -6, -6) };

    // A quest's next steps: talk, the quest's save, the state it waits for, the place and offset. A talk that reads its
    // state waits for it; one that only sets a state waits for the state before it; steps of one speaker share a spot.
    static readonly (int num, string save, int state, string at, float x, float y)[] Steps = {
        (100002, "FeederTask_00001_Save", 1, "荒野", -26, 5), (100003, "FeederTask_00001_Save", 1, "荒野", -32, 5),
        (100005, "FeederTask_00005_Save", 1, "灰色大楼", -6, -8), (100006, "FeederTask_00005_Save", 1, "灰色大楼", -12, -8),
        (100008, "FeederTask_00008_Save", 1, "灰色大楼", -6, -14),
        (100025, "FeederTask_00011_Save", 1, "波布镇", 11, 2), (100026, "FeederTask_00011_Save", 2, "波布镇", 11, 8),
        // Banban takes the ingredients of her first request; Tara hands over the rod.
        (100054, "FeederTask_00014_Save", 1, "迷雾城镇", 12, -9), (100057, "FeederTask_00017_Save", 1, "迷雾城镇", 6, 9),
        // Pasiya nurses the grave's dog (quest 9, 3 to 9999).
        (100040, "FeederTask_00009_Save", 3, "灰色大楼", -6, -20), (100041, "FeederTask_00009_Save", 4, "灰色大楼", -6, -20),
        (100042, "FeederTask_00009_Save", 5, "灰色大楼", -6, -20), (100043, "FeederTask_00009_Save", 6, "灰色大楼", -6, -20),
        (100044, "FeederTask_00009_Save", 7, "灰色大楼", -12, -20), (100045, "FeederTask_00009_Save", 7, "灰色大楼", -6, -20),
        // Luka's quest 7 in 拉多镇, once for each state he answers; 莱兰特 at the station sends the player back to him.
        (9050, "FeederTask_00007_Save", 1, "拉多镇", 8, -6), (9050, "FeederTask_00007_Save", 2, "拉多镇", 8, -6),
        (9050, "FeederTask_00007_Save", 4, "拉多镇", 8, -6), (9050, "FeederTask_00007_Save", 9999, "拉多镇", 8, -6),
        (9055, "FeederTask_00007_Save", 3, "火车站", -6, -8),
        (9037, "FeederTask_00010_Save", 1, "Npc_Boss_GeminiShark(Clone)", 0, 30),
        // The tenth apostle's questions (quest 12) and Sid's (quest 13), each after the one before.
        (9059, "FeederTask_00012_Save", 1, "藤树村", 0, 8), (9060, "FeederTask_00012_Save", 2, "藤树村", 0, 8),
        (9063, "FeederTask_00013_Save", 1, "列车中心", 0, 8), (9065, "FeederTask_00013_Save", 2, "列车中心", 0, 8),
        (9066, "FeederTask_00013_Save", 3, "列车中心", 0, 8), (9067, "FeederTask_00013_Save", 4, "列车中心", 0, 8) };

    // The side quests' starters: talk, the quest's save, a save that must be 1 first (null: none), the place and offset.
    // Each stands under its own Map_Apc_Open on the quest's save at 0: a quest taken or done no longer shows it.
    static readonly (int num, string save, string after, string at, float x, float y)[] Starters = {
        // Iliya out in the wild, west of the way north: her sister's tank wants mending.
        (100001, "FeederTask_00001_Save", null, "荒野", -20, 5),
        // The greys' base, Nina's cows outside it: Leo and the little girl, who both want milk.
        (100004, "FeederTask_00005_Save", null, "灰色大楼", 0, -8), (100007, "FeederTask_00008_Save", null, "灰色大楼", 6, -8),
        // Dickier in 波布镇, beside the door to the power room that his request unlocks.
        (100024, "FeederTask_00011_Save", null, "波布镇", 5, 2),
        // Luka at the station once its defence is won, west of the spawn point: he leaves to report, "wait for me".
        (100031, "FeederTask_00007_Save", "Event_TrainWar_Finish", "火车站", -12, 0),
        // The fog town: Banban by the plant bed, cooking for the children; Tara by the pond's clean water.
        (100051, "FeederTask_00014_Save", null, "迷雾城镇", 6, -3), (100056, "FeederTask_00017_Save", null, "迷雾城镇", 6, 3),
        // Banban's next two requests; the fallen hunter in the wild (quest 6's tow); the first words of the tenth
        // apostle and of Sid, whose quests start there.
        (100052, "FeederTask_00015_Save", null, "迷雾城镇", 0, -9), (100053, "FeederTask_00016_Save", null, "迷雾城镇", 6, -9),
        (9032, "FeederTask_00006_Save", null, "荒野", 20, 5),
        (9058, "FeederTask_00012_Save", null, "藤树村", 0, 8), (9062, "FeederTask_00013_Save", null, "列车中心", 0, 8) };

    public static void TalkZones()
    {
        // A talk zone 2 m wide, at an offset from a place or body.
        NpcSay_on By(string place, float x, float y, int num, int task = 0, int state = 0, string save = null)
        {
            var zone = TalkZone(GameObject.Find(place).transform.position + new Vector3(x, y, 0), num, task, state, save);
            zone.GetComponent<CircleCollider2D>().radius = 2;
            return zone;
        }
        foreach (var z in QuestZones) By(z.at, z.x, z.y, z.num, z.task);
        foreach (var z in Steps) By(z.at, z.x, z.y, z.num, 0, z.state, z.save);
        Vector3 greys = GameObject.Find("灰色大楼").transform.position;
        QuestWalker(32, 32, greys + new Vector3(-34, 0, 0), greys + new Vector3(-14, 0, 0));   // Nina on her way
        foreach (var z in Starters)
        {
            var talk = By(z.at, z.x, z.y, z.num);
            Vector3 at = talk.transform.position;
            var gate = SaveGate(z.num.ToString(), z.save, 0, at);
            if (z.after != null) gate.transform.SetParent(SaveGate(z.num.ToString(), z.after, 1, at).Apc_obj.transform, true);
            talk.transform.SetParent(gate.Apc_obj.transform, true);
        }

        // The dog at the nameless grave (feeder task 9): awake at state 1, asleep at 2. It stands by the tombstone,
        // which shows only where the body was buried.
        var grave = GameObject.Find("Game").GetComponent<SpecificObject_all>();
        foreach (var (dog, num, state) in new[] { (grave.Tombstone_FeederTask_00006_Dog, 9031, 1), (grave.Tombstone_FeederTask_00006_Dog_sleep, 9035, 2) })
        {
            dog.transform.SetParent(grave.Tombstone_FeederTask_00006.transform, false);
            dog.transform.localPosition = new Vector3(0, -2, 0);
            TalkZone(Vector3.zero, num, 0, state, "FeederTask_00009_Save").transform.SetParent(dog.transform, false);
        }
        var stone = TalkZone(Vector3.zero, 9034).transform;   // the stone without a name
        stone.SetParent(grave.Tombstone_FeederTask_00006.transform, false);
        stone.localPosition = new Vector3(0, 2, 0);
    }

    // A Map_Apc_Open that shows what stands at a place while a save holds a value.
    static Map_Apc_Open SaveGate(string name, string save, int value, Vector3 at)
    {
        var g = Obj("Map_Apc_Open_" + name, null, typeof(Map_Apc_Open)).GetComponent<Map_Apc_Open>();
        g.FeederTask_Save = save; g.Tag_TaskNum = value;
        g.Apc_obj.transform.position = at;
        return g;
    }
}
