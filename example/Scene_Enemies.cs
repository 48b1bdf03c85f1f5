// The enemies' prefab parts: melee hits and shells fired as "Npc" (Npc_*_Hit tags, read by the tank and the hero),
// mine blasts, the amoebas' smaller selves, the crocodile's mines and probe, and the sensor zones of the alarm robot
// and the turret.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    // Fills an enemy template's hit, shell and spawn fields as its prefab would (Enemy calls it).
    public static void Arm(GameObject go)
    {
        Shells(go);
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
                        v = Shell(f.Name, 100, 10, 2f, 0.3f);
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

    // An enemy shell (speed 0: a melee hit or a blast where it is made).
    public static GameObject Shell(string name, int atk, float speed, float life, float radius)
    {
        var b = Bullet("Npc_" + name, "Npc", "Zhupao", "Npc_Zhupao_Hit");
        var f = b.GetComponent<Bullet_Fly>();
        f.Atk_Num = atk; f.speed = speed; f.Dead_timer = life;
        b.GetComponent<CircleCollider2D>().radius = radius;
        return b;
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
