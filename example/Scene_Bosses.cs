// The bosses of the field, as their map prefabs hold them: each boss with its parts and sub-scripts, kept as a
// template that the scene clones where the boss stands (SpawnBoss).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    public static readonly Type[] BossTypes = { typeof(Npc_Boss_RageTank), typeof(Npc_Boss_Amoeba),
        typeof(Npc_Boss_Artillery), typeof(Npc_Boss_DeathTruck), typeof(Npc_Boss_DesertCrocodile),
        typeof(Npc_Boss_GarbageLord), typeof(Npc_Boss_GeminiShark), typeof(Npc_Boss_MachineCrab),
        typeof(Npc_Boss_MarauderLandShip), typeof(Npc_Boss_Mouse), typeof(Npc_Boss_SandWorm), typeof(Npc_Boss_StarAnt),
        typeof(Npc_Boss_StoneRover), typeof(Npc_Boss_UFO_Aola), typeof(Npc_Boss_gemasiTank), typeof(Npc_Boss_Amoeba_Girl) };
    public static Dictionary<Type, GameObject> BossTemplates;
    public static GameObject GeminiShark_2;

    // Fields that hold a prefab the boss clones (shots, effects, adds), not a part of its own body.
    static readonly HashSet<string> Prefabs = new HashSet<string>(("Come_obj Dead_obj Effect_dead Hit_obj Skill2_Bullte " +
        "Bullet_fupao Bullet_laser Bullet_laser_wait Bullet_zhupao Bullet Effect_track dilei Chongji_obj Skill1_Bullet " +
        "Skill3_Bullet Skill4_obj Skill1_Hit_obj Skill2_bullet_obj1 Skill2_bullet_obj2 Sneak_on_effect Baoqi_obj " +
        "Skill1_bullet Skill1_effect Skill2_bullet Skill3_Sewer2F_hitBOx Skill1_Bullet_1 Skill1_Bullet_2 Skill2_Bullet " +
        "Skill_2_Bullet_obj Sneak_obj Bullet_1 Bullet_2 skill2_Bullet_1 skill2_Bullet_2 skill_Bullet dankeng LittleCrab_obj").Split(' '));
    // Shots that home in: the boss sets their Bullet_Track before it fires them.
    static readonly HashSet<string> Tracking = new HashSet<string> { "Npc_Boss_MarauderLandShip.Skill1_Bullet",
        "Npc_Boss_Mouse.Skill1_bullet", "Npc_Boss_UFO_Aola.Bullet_1" };
    // The shells that the bosses fire, by field: kind (Zhupao main gun, Fupao light round, Se special), attack, speed,
    // life, radius; speed 0 is a blow or a blast where it is made; "Boss.field" for one boss's own. The other prefab
    // fields are effects and props. The Gomez tank's gun fires every 0.2 s: light rounds, not shells that stop the tank's.
    static readonly Dictionary<string, string[]> BossShells = ShellTable("Npc_Boss_gemasiTank.Bullet:Fupao,60,12,2,0.3 Hit_obj:Zhupao,150,0,0.2,1 " +
        "Skill1_Hit_obj:Zhupao,200,0,0.2,1.2 Skill2_Bullte:Se,300,8,3,0.6 Bullet_fupao:Fupao,60,12,2,0.3 " +
        "Bullet_zhupao:Zhupao,200,14,2,0.4 Bullet:Zhupao,150,12,2,0.4 Skill1_Bullet:Se,200,10,4,0.4 " +
        "Skill3_Bullet:Zhupao,250,0,0.3,1.5 Skill2_bullet_obj1:Fupao,40,14,2,0.3 Skill2_bullet_obj2:Fupao,40,14,2,0.3 " +
        "Skill1_bullet:Se,100,8,4,0.3 Skill2_bullet:Zhupao,150,10,2,0.4 Skill3_Sewer2F_hitBOx:Zhupao,100,0,0.3,2 " +
        "Skill1_Bullet_1:Fupao,40,14,1.5,0.2 Skill1_Bullet_2:Zhupao,120,12,2,0.3 Skill2_Bullet:Se,200,8,3,0.5 " +
        "Skill_2_Bullet_obj:Se,250,8,3,0.6 Bullet_1:Se,150,8,4,0.3 Bullet_2:Fupao,40,14,2,0.2 " +
        "skill2_Bullet_1:Fupao,60,12,2,0.3 skill2_Bullet_2:Fupao,60,12,2,0.3 skill_Bullet:Se,250,0,0.3,1.5");
    // The hit boxes on a boss's body that its script turns on and off (the rage tank's overheat, the crab's fire and
    // flame, the junk lord's crush and its spinning turret's flame): kind, attack, radius, reach ahead, and the part
    // that carries it when not the body.
    static readonly Dictionary<string, string[]> BossBoxes = ShellTable("Skill5_Bullet:Se,200,4,0 " +
        "FY_box_fire:Zhupao,100,1.5,3,Paotai_rot FY_box:Se,150,2,4,Paotai_rot Skill5_obj:Zhupao,300,3,3 " +
        "Skill_fire_obj:Se,200,2,4,Paotai");

    public static void Bosses()
    {
        BossTemplates = new Dictionary<Type, GameObject>();
        foreach (Type t in BossTypes) if (t != typeof(Npc_Boss_Amoeba_Girl)) BossTemplates[t] = BossBody(t.Name, null, t);

        // The amoeba's little ones, and the captive girl who turns into it.
        Prefab(BossTemplates[typeof(Npc_Boss_Amoeba)].GetComponent<Npc_Boss_Amoeba>(), "Little_Amoeba_obj",
            BossBody("Npc_Boss_Amoeba_Little", null, typeof(Npc_Boss_Amoeba_Little)));
        GameObject girl = BossBody("Npc_Boss_Amoeba_Girl", null, typeof(Npc_Boss_Amoeba_Girl));
        girl.tag = "Untagged";
        girl.GetComponent<Npc_Boss_Amoeba_Girl>().Boss_Amoeba_Obj = BossTemplates[typeof(Npc_Boss_Amoeba)];
        BossTemplates[typeof(Npc_Boss_Amoeba_Girl)] = girl;

        // The second of the twin sharks.
        GeminiShark_2 = BossBody("Npc_Boss_GeminiShark_2", null, typeof(Npc_Boss_GeminiShark));
        GeminiShark_2.GetComponent<Npc_Boss_GeminiShark>().Num = 1;

        // The big gun: six generators around it and the shell crates.
        GameObject art = BossTemplates[typeof(Npc_Boss_Artillery)];
        for (int i = 1; i <= 6; i++)
        {
            GameObject pw = BossBody("Power_" + i, art, typeof(Npc_Boss_Artillery_power));
            pw.GetComponent<Npc_Boss_Artillery_power>().Power_Num = i;
            pw.transform.localPosition = Quaternion.Euler(0, 0, 60 * i) * new Vector3(0, 6, 0);
        }
        Obj("Box", art, typeof(Npc_Boss_Artillery_Box));

        // The junk lord's two arms, each a target of its own on its hand.
        var lord = BossTemplates[typeof(Npc_Boss_GarbageLord)].GetComponent<Npc_Boss_GarbageLord>();
        BossBody("GarbageLord_left", lord.obj_hand_left, typeof(Npc_Boss_GarbageLord_left)).transform.localPosition = new Vector3(-3, 0, 0);
        BossBody("GarbageLord_right", lord.obj_hand_right, typeof(Npc_Boss_GarbageLord_right)).transform.localPosition = new Vector3(3, 0, 0);

        // The UFO's third skill: the marker that chases the player and the beam from the saucer to it.
        var ufo = BossTemplates[typeof(Npc_Boss_UFO_Aola)].GetComponent<Npc_Boss_UFO_Aola>();
        GameObject[] sk3 = { ufo.Skill_3_Hitbox, ufo.Skill_3_Line };
        for (int i = 0; i < 2; i++)
        {
            var sk = sk3[i].AddComponent<Npc_Boss_UFO_Aola_Skill3>();
            sk.Num = i; sk.UFO = ufo.gameObject; sk.dankeng = Template("dankeng");
            if (i == 0) { sk.box = sk3[i].AddComponent<CircleCollider2D>(); sk.box.isTrigger = true; }
            Fill(sk);
        }

        // The star ant's charge hurts through its hit box, which the ant opens as it charges.
        GameObject box = BossTemplates[typeof(Npc_Boss_StarAnt)].GetComponent<Npc_Boss_StarAnt>().Hit_box;
        box.tag = "Npc_Zhupao_Hit";
        box.GetComponent<CircleCollider2D>().isTrigger = true;
        var blow = box.AddComponent<Bullet_Box>();
        blow.Name = "Npc"; blow.Pao_Type = "Zhupao"; blow.Atk_Num = 300; blow.BoxOrHit = 1; blow.Effect_baozha = Template("baozha");
    }

    // A boss (or part) body that shells hit, with its prefab fields given prefabs before the rest is filled.
    static GameObject BossBody(string name, GameObject parent, Type t)
    {
        GameObject go = parent == null ? Template(name) : new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.tag = "Npc";
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        var c = (Component)go.AddComponent(t);
        foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (Prefabs.Contains(f.Name))
            {
                if (f.FieldType == typeof(GameObject)) Prefab(c, f.Name, Shot(t, f.Name, f.Name));
                else if (f.FieldType == typeof(GameObject[])) f.SetValue(c, Array.ConvertAll(new int[Slots], i => Shot(t, f.Name, f.Name + "_" + i)));
            }
        foreach (Component k in go.GetComponents<Component>()) Fill(k);
        Turrets(go);   // the guns' fire points sit on the turret, which turns to the target
        foreach (FieldInfo f in t.GetFields())
            if (BossBoxes.TryGetValue(f.Name, out string[] v) && f.GetValue(c) is GameObject box)
            {
                if (v.Length > 4) box.transform.SetParent(((GameObject)t.GetField(v[4]).GetValue(c)).transform, false);
                HitBox(box, v[0], int.Parse(v[1]), F(v[2]), F(v[3]));
            }
        // The rat's sewer blasts come where their template stands (it clones it in place): a part of its body, held out.
        if (c is Npc_Boss_Mouse rat) rat.Skill3_Sewer2F_hitBOx.transform.SetParent(go.transform, false);
        if (c is Npc_Boss_MarauderLandShip ship) Add<Bullet_Box>(ship.Skill2_ball_obj);   // the wrecking ball
        return go;
    }

    // A boss's shot as it fires it: a shell of the boss's own ("Npc"), the mines, the little crabs, or an effect.
    static GameObject Shot(Type boss, string field, string name)
    {
        if (field == "dilei") return Enemy(typeof(Npc_dilei));
        if (field == "LittleCrab_obj") return LittleCrab();
        if (!BossShells.TryGetValue(boss.Name + "." + field, out string[] v) && !BossShells.TryGetValue(field, out v)) return Template(name);
        GameObject b = Shell(name, int.Parse(v[1]), F(v[2]), F(v[3]), F(v[4]));
        b.tag = "Npc_" + v[0] + "_Hit";
        b.GetComponent<Bullet_Fly>().Pao_Type = v[0];
        if (Tracking.Contains(boss.Name + "." + field)) b.AddComponent<Bullet_Track>();
        return b;
    }

    static float F(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

    static Dictionary<string, string[]> ShellTable(string s)
    {
        var d = new Dictionary<string, string[]>();
        foreach (string e in s.Split(' ')) d[e.Split(':')[0]] = e.Split(':')[1].Split(',');
        return d;
    }

    // The machine crab's little crab: a body that bites, its own collider the one it turns to a trigger at the walls.
    static GameObject LittleCrab()
    {
        var go = Template("Npc_LittleCrab", typeof(Rigidbody2D), typeof(CircleCollider2D));
        go.tag = "Npc";
        var crab = go.AddComponent<Npc_LittleCrab>();
        crab.box = go.GetComponent<CircleCollider2D>();
        crab.box.isTrigger = true;
        crab.Hit_obj = Shot(typeof(Npc_LittleCrab), "Hit_obj", "Hit_obj");
        Fill(crab);
        return go;
    }

    static void Prefab(Component c, string field, GameObject p) => c.GetType().GetField(field).SetValue(c, p);

    public static GameObject SpawnBoss(Type t, Vector3 at) => UnityEngine.Object.Instantiate(BossTemplates[t], at, Quaternion.identity);
}
