// The talk zones of the quests and places in the start's map, as the game's one scene file holds them (J15).
using UnityEngine;

public static partial class Scenes
{
    // Talk, the main task it waits for (Task_ID), the object it stands by and the offset from it. Task 0: no condition,
    // it opens once a load, on the first entry.
    static readonly (int num, int task, string at, float x, float y)[] QuestZones = {
        // Luka in 拉多镇, east of its spawn points: the broken map (9 to 10), the parts (11 to 12), the big turtle
        // (18 to 19) and his thanks after it (20 to 21); the turtle's fall (task 20) sends the player back to him.
        (20006, 9, "拉多镇", 8, 0), (20008, 11, "拉多镇", 8, 0), (20013, 18, "拉多镇", 8, 0),
        (20015, 20, "拉多镇", 8, 0), (20014, 20, "Npc_Boss_StoneRover(Clone)", 0, 20),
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

    public static void TalkZones()
    {
        foreach (var z in QuestZones)
            TalkZone(GameObject.Find(z.at).transform.position + new Vector3(z.x, z.y, 0), z.num, z.task)
                .GetComponent<CircleCollider2D>().radius = 2;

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
}
