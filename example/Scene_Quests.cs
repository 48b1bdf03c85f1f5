// The talk zones of the quests and places in the start's map, as the game's one scene file holds them (J15).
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
        (9011, 0, "灰色大楼", 0, 8), (9019, 0, "灰色大楼", 6, 8), (9043, 0, "灰色大楼", 12, 8) };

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
        (100051, "FeederTask_00014_Save", null, "迷雾城镇", 6, -3), (100056, "FeederTask_00017_Save", null, "迷雾城镇", 6, 3) };

    public static void TalkZones()
    {
        foreach (var z in QuestZones)
            TalkZone(GameObject.Find(z.at).transform.position + new Vector3(z.x, z.y, 0), z.num, z.task)
                .GetComponent<CircleCollider2D>().radius = 2;
        Vector3 greys = GameObject.Find("灰色大楼").transform.position;
        QuestWalker(32, 32, greys + new Vector3(-34, 0, 0), greys + new Vector3(-14, 0, 0));   // Nina on her way
        foreach (var z in Starters)
        {
            Vector3 at = GameObject.Find(z.at).transform.position + new Vector3(z.x, z.y, 0);
            var gate = SaveGate(z.num.ToString(), z.save, 0, at);
            if (z.after != null) gate.transform.SetParent(SaveGate(z.num.ToString(), z.after, 1, at).Apc_obj.transform, true);
            var talk = TalkZone(at, z.num);
            talk.GetComponent<CircleCollider2D>().radius = 2;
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
