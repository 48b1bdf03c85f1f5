// The enemies' prefab parts: melee hits and shells fired as "Npc" (Npc_*_Hit tags, read by the tank and the hero),
// mine blasts, the amoebas' smaller selves, the crocodile's mines and probe, the sensor zones of the alarm robot and
// the turret, the enemies that stand in the field, and the map's spawn markers and pickups.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    // Fills an enemy template's hit, shell and spawn fields as its prefab would (Enemy calls it).
    public static void Arm(GameObject go)
    {
        Shells(go);
        Turrets(go);
        if (go.GetComponent<Npc_Zb_AThood>() != null) go.tag = "Npc_AThood"; // cover that stops the player's shells
        if (go.GetComponent<Npc_Kaluo>() is Npc_Kaluo k) HitBox(k.Skill3_obj, "Zhupao", 100, 1, 0.5f);   // his dash
        if (go.GetComponent<Npc_Amoeba_1>() is Npc_Amoeba_1 a1) { a1.Amoeba_Num = 4; a1.Amoeaba_obj = Amoeba(typeof(Npc_Amoeba_1), 3); }
        if (go.GetComponent<Npc_Amoeba_2>() is Npc_Amoeba_2 a2) { a2.Amoeba_Num = 5; a2.Amoeaba_obj = Amoeba(typeof(Npc_Amoeba_2), 4); }
        if (go.GetComponent<Npc_DesertCrocodile>() != null)
        {
            var p = Obj("Skill_tip", go, typeof(CircleCollider2D), typeof(Npc_DesertCrocodile_Skill_tip));
            p.GetComponent<CircleCollider2D>().isTrigger = true;
            p.GetComponent<Npc_DesertCrocodile_Skill_tip>().Tag_obj = go;
        }
    }

    static void Shells(GameObject go)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType != typeof(GameObject)) continue;
                GameObject v = null;
                switch (f.Name)
                {
                    case "Hit_obj": case "Hit_obj2": v = Shell(f.Name, 60, 0, 0.2f, 0.8f); break;
                    case "baozha": v = Shell("baozha", 300, 0, 0.3f, 2f); break;
                    case "Effect_baozha": if (mb is Npc_BubbleBomb) v = Shell("baozha", 300, 0, 0.3f, 2f); break;
                    case "Bullet": case "Bullet_zhupao": case "Bullet_obj":
                        v = Rapid.Contains(mb.GetType()) ? Shell(f.Name, 10, 10, 2f, 0.2f, "Fupao") : Shell(f.Name, 100, 10, 2f, 0.3f);
                        if (mb is Npc_paotai_2 || mb is Npc_tank_2) v.AddComponent<Bullet_Track>(); // their homing missiles
                        break;
                    case "Bullet_1": case "Bullet_2":
                        v = mb is Npc_Chomper ? Lob(f.Name, f.Name == "Bullet_2") : Shell(f.Name, 100, 10, 2f, 0.3f); break;
                    case "Bullet_track": v = Shell(f.Name, 100, 8, 3f, 0.3f); v.AddComponent<Bullet_Track>(); break;
                    case "dilei": v = Enemy(typeof(Npc_dilei)); break;
                }
                if (v != null) f.SetValue(mb, v);
            }
    }

    // The rapid-fire guns: a stream of light rounds.
    static readonly HashSet<Type> Rapid = new HashSet<Type> { typeof(Npc_gemasixiao), typeof(Npc_forklift1),
        typeof(Npc_AlarmRobot), typeof(Npc_DreamGuard_1), typeof(Npc_WarDog), typeof(Npc_Predator1), typeof(Npc_Rover_1),
        typeof(Npc_paotai_3), typeof(Npc_Kaluo) };

    // Each gun point sits on the turret that aims it (on the marauders' two turrets, HitdianN on PaotaiN_rot); the
    // melee point stays on the body.
    static void Turrets(GameObject go)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!f.Name.StartsWith("Hitdian") || f.Name == "Hitdian_hit") continue;
                string rot = mb.GetType().GetField("Paotai1_rot") != null ? "Paotai" + f.Name[7] + "_rot" : "Paotai_rot";
                if (!(mb.GetType().GetField(rot)?.GetValue(mb) is GameObject top)) continue;
                foreach (GameObject d in f.GetValue(mb) as GameObject[] ?? new[] { (GameObject)f.GetValue(mb) })
                    d.transform.SetParent(top.transform, false);
            }
    }

    // A split-off amoeba of size n, splitting again down to size 1.
    static GameObject Amoeba(Type t, int n)
    {
        var go = Template(t.Name + "_" + n, typeof(Rigidbody2D), typeof(CircleCollider2D), t);
        go.tag = "Npc";
        go.GetComponent<CircleCollider2D>().isTrigger = true;
        Shells(go);
        if (go.GetComponent(t) is Npc_Amoeba_1 a1) { a1.Amoeba_Num = n; if (n > 1) a1.Amoeaba_obj = Amoeba(t, n - 1); }
        if (go.GetComponent(t) is Npc_Amoeba_2 a2) { a2.Amoeba_Num = n; if (n > 1) a2.Amoeaba_obj = Amoeba(t, n - 1); }
        return go;
    }

    // An enemy shell (speed 0: a melee hit or a blast where it is made), a main-gun round or a light one (Fupao).
    public static GameObject Shell(string name, int atk, float speed, float life, float radius, string kind = "Zhupao")
    {
        var b = Bullet("Npc_" + name, "Npc", kind, "Npc_" + kind + "_Hit");
        var f = b.GetComponent<Bullet_Fly>();
        f.Atk_Num = atk; f.speed = speed; f.Dead_timer = life;
        b.GetComponent<CircleCollider2D>().radius = radius;
        return b;
    }

    // A hit box on an enemy's body that its script turns on and off (off in the scene): a trigger that hurts what it
    // meets as a blow of the enemy's ("Npc"), reach ahead of its part.
    public static void HitBox(GameObject box, string kind, int atk, float radius, float reach)
    {
        box.SetActive(false);
        box.tag = "Npc_" + kind + "_Hit";
        var c = box.GetComponent<CircleCollider2D>() ?? box.AddComponent<CircleCollider2D>();
        c.isTrigger = true; c.radius = radius;
        box.transform.localPosition = new Vector3(0, reach, 0);
        var b = box.AddComponent<Bullet_Box>();
        b.Name = "Npc"; b.Pao_Type = kind; b.Atk_Num = atk; b.BoxOrHit = 1; b.Effect_baozha = Template("baozha");
    }

    // The chomper's lobbed seed (Bullet_Throw), bursting into a blast; the second kind homes in.
    static GameObject Lob(string name, bool track)
    {
        var b = Template("Npc_" + name, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Bullet_Throw));
        var t = b.GetComponent<Bullet_Throw>();
        t.Name = "Npc"; t.Effect_baozha = Shell("baozha", 120, 0, 0.3f, 1f); t.Box_tab = b.GetComponent<CircleCollider2D>();
        if (track) b.AddComponent<Bullet_Track>();
        return b;
    }

    // The enemies that stand in the map, west of the towns: Kaluo on the island, shown while his challenge (feeder task
    // 4) is 1; Nina's three cows, whose deaths bring out the angry Nina; the machine-gun nest (paotai_3, its sensor
    // along its barrel, and two covers); the alarm robot with its two sensor zones; the death truck's forklifts; the big
    // gun's missile turrets.
    public static void FieldEnemies()
    {
        var gate = Obj("Map_Apc_Open_Kaluo", null).AddComponent<Map_Apc_Open>();
        gate.FeederTask_Save = "FeederTask_00004_Save"; gate.Tag_TaskNum = 1;
        gate.Apc_obj = Put(typeof(Npc_Kaluo), new Vector3(-300, 0, 0));
        var ranch = Obj("Map_Nina_cow", null).AddComponent<Map_Nina_cow>();
        ranch.Nina_fight = Put(typeof(Npc_Nina_Fight), new Vector3(-300, 46, 0));
        ranch.Nina_fight.SetActive(false);
        for (int i = -1; i <= 1; i++) Put(typeof(Npc_cow), new Vector3(-300 + i * 4, 40, 0));
        var gun = Put(typeof(Npc_paotai_3), new Vector3(-340, 0, 0), 180);
        // Its sensor is a strip along the sweeping barrel: what it meets draws the fire.
        var beam = Obj("Sensor", gun.GetComponent<Npc_paotai_3>().Paotai_rot, typeof(BoxCollider2D), typeof(Npc_paotai_3));
        var strip = beam.GetComponent<BoxCollider2D>();
        strip.isTrigger = true; strip.size = new Vector2(0.4f, 12); strip.offset = new Vector2(0, 7);
        beam.GetComponent<Npc_paotai_3>().Num = 1; beam.GetComponent<Npc_paotai_3>().All = gun;
        Put(typeof(Npc_Zb_AThood), new Vector3(-342, -2, 0)); Put(typeof(Npc_Zb_AThood), new Vector3(-338, -2, 0));
        var bot = Put(typeof(Npc_AlarmRobot), new Vector3(-340, 40, 0));
        Sensor<Npc_AlarmRobot>(bot, new Vector3(-345, 40, 0), 2); Sensor<Npc_AlarmRobot>(bot, new Vector3(-335, 40, 0), 2);
        Put(typeof(Npc_forklift1), new Vector3(-382, 0, 0)); Put(typeof(Npc_forklift1), new Vector3(-378, 0, 0));
        Put(typeof(Npc_paotai_2), new Vector3(-384, 40, 0)); Put(typeof(Npc_paotai_2), new Vector3(-376, 40, 0));
    }

    // The spawn markers (Npc_Instantiate: its Npc_all type comes once, when the player is within 70 m) and the pickups.
    // North of the field, past its talk 20004, the three scouts of kill task 8 (type 4). West of 拉多镇, across from the
    // prologue and past 70 m of its spawn point: the ants and the three heavy tanks of kill task 10 (type 6). The other regular types in the wilds
    // between the tunnels and the bosses' row, one each 50 m apart. In the dream (梦境), Npc_all's types 25 to 28, which
    // only a marker brings: its two soldiers ahead of the spawn point, the T-300 guard behind them and the T-400, whose
    // fall ends the dream (talk 100047), at the back.
    public static void FieldSpawns()
    {
        GameObject dream = GameObject.Find("梦境");
        foreach (var (type, x, y) in new[] { (1, -120, 4), (1, -124, -4), (2, -130, 0) })
            Marker(type, Town, new Vector3(x, y, 0));
        // A kill task's targets wait, each set under a gate on the main task, for their task.
        foreach (var (task, type, place, x, y) in new[] { (10, 6, Town, -80, -60), (10, 6, Town, -86, -66), (10, 6, Town, -74, -66),
            (8, 4, Field, 0, 45), (8, 4, Field, -6, 51), (8, 4, Field, 6, 51) })
        {
            var gate = SaveGate("Task_" + task, "Task_Main_ID", task, place.transform.position);
            gate.transform.SetParent(place.transform, true);
            Marker(type, gate.Apc_obj, new Vector3(x, y, 0));
        }
        int i = 0;
        foreach (int type in new[] { 3, 5, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 24, 29 })
            Marker(type, null, new Vector3(-450 + 50 * i++, 250, 0));
        foreach (var (type, x, y) in new[] { (27, -3, 8), (28, 3, 8), (25, 0, 14), (26, 0, 22) })
            Marker(type, dream, new Vector3(x, y, 0));

        // Pickups: armour in the field north of its spawn point and by the heavy tanks, a hidden first-aid kit in the
        // field and a hidden shell head by the ants (lock mode shows them), first aid for the hero in the dream and in
        // 阿尔法商会, which is walked.
        Lay(Buff("Apc_Spup", 100, "Apc_buff_spup", Vector3.zero), Field, new Vector3(0, 6, 0));
        Lay(Buff("Apc_Spup", 100, "Apc_buff_spup", Vector3.zero), Town, new Vector3(-70, -54, 0));
        Lay(HiddenBox(1, 14, Vector3.zero), Field, new Vector3(12, 16, 0));
        Lay(HiddenBox(2, 1, Vector3.zero), Town, new Vector3(-126, 10, 0));
        Lay(ItemBox(Vector3.zero), dream, new Vector3(-5, 3, 0));
        Lay(ItemBox(Vector3.zero), GameObject.Find("阿尔法商会"), new Vector3(0, -6, 0));
    }

    // A spawn marker in a place (its position moves with the place), or in the open.
    static void Marker(int type, GameObject place, Vector3 at)
    {
        var m = Obj("Npc_Instantiate", place, typeof(Npc_Instantiate));
        m.transform.localPosition = at;
        m.GetComponent<Npc_Instantiate>().Npc_ID = type;
    }

    static void Lay(GameObject o, GameObject place, Vector3 at)
    {
        o.transform.SetParent(place.transform, false);
        o.transform.localPosition = at;
    }

    static GameObject Put(Type t, Vector3 at, float rot = 0) => UnityEngine.Object.Instantiate(Enemy(t), at, Quaternion.Euler(0, 0, rot));

    // A sensor zone (Num 1) that wakes the body when the player stays in it.
    public static GameObject Sensor<T>(GameObject body, Vector3 at, float radius) where T : MonoBehaviour
    {
        var s = Obj("Sensor", null, typeof(CircleCollider2D), typeof(T));
        s.transform.position = at;
        var c = s.GetComponent<CircleCollider2D>(); c.isTrigger = true; c.radius = radius;
        T m = s.GetComponent<T>();
        m.GetType().GetField("Num").SetValue(m, 1);
        m.GetType().GetField("All").SetValue(m, body);
        return s;
    }
}
