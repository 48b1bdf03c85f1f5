// Scene parts of the allies: the four companions and their vehicles on Game_Team, the strike's tap layer,
// the pet dog with its rename window and a call spot, and the field's other allies. The recruiting talk is Talk().
using System;
using UnityEngine;

public static partial class Scenes
{
    public static GameObject TapLayer, CallPet, ReNameWindow, ReNameOk;
    public static Game_Team Team;

    public static void Allies()
    {
        Team = GameObject.Find("Game").GetComponent<Game_Team>();
        // The HUD's companion slots: the skill button shows while the skill is ready.
        int n = 1;
        foreach (GameObject tip in new[] { Team.UI_apc1_skill_on_tip, Team.UI_apc2_skill_on_tip, Team.UI_apc3_skill_on_tip })
            Add<UI_fire_ApcSkill>(tip).Num = n++;
        // Each shell with its attack, on the scale of the player's guns; Louis's tank shoots at the sky.
        Team.Apc_Nina_obj = Ally("Apc_Nina", typeof(Apc_Nina), "Hit_obj:300", "Hit_obj2:300");
        Team.Apc_NinaMoto_obj = Ally("Apc_NinaMoto", typeof(Apc_NinaMoto), "Bullet_1:80", "Bullet_2:150", "Bullet_se_1:500", "Bullet_se_2:500", "Bullet_se_3:500");
        Team.Apc_Louis_obj = Ally("Apc_Louis", typeof(Apc_Louis), "Skill1_obj:400", "Skill3_obj:600");
        Team.Apc_LouisTank_obj = Ally("Apc_LouisTank", typeof(Apc_LouisTank), "Bullet_Sky1:900:Sky", "Bullet_Sky2:900:Sky");
        Team.Apc_Kaluo_obj = Ally("Apc_Kaluo", typeof(Apc_Kaluo), "Hit_obj:300", "Bullet_obj:80");
        Team.Apc_KaluoTank_obj = Ally("Apc_KaluoTank", typeof(Apc_KaluoTank), "Bullet_1:100", "Bullet_2:900", "TeamSkill_bullet_obj:900");
        Team.Apc_Luka_obj = Ally("Apc_Luka", typeof(Apc_Luka), "Apc_Skill_obj1:300");
        Team.Apc_LukaTank_obj = Ally("Apc_LukaTank", typeof(Apc_LukaTank));

        // Louis's strike: a countdown marker that drops the bomb, whose blast is a hit box.
        var louis = Team.Apc_LouisTank_obj.GetComponent<Apc_LouisTank>();
        var blast = Template("Louis_Blast", typeof(CircleCollider2D), typeof(Bullet_Box));
        blast.tag = "Apc_Zhupao_Hit";
        blast.GetComponent<Bullet_Box>().Name = "Apc";   // the bomb hands it its attack
        blast.GetComponent<CircleCollider2D>().isTrigger = true;
        var bomb = Template("Louis_Bomb", typeof(Apc_LouisTank_Skill_obj));
        bomb.GetComponent<Apc_LouisTank_Skill_obj>().Num = 2;
        bomb.GetComponent<Apc_LouisTank_Skill_obj>().Apc_LouisTank_Skill_obj_2_1 = blast;
        UnityEngine.Object.Destroy(louis.TeamSkill_obj);
        louis.TeamSkill_obj = Template("Louis_Strike", typeof(Apc_LouisTank_Skill_obj));
        var strike = louis.TeamSkill_obj.GetComponent<Apc_LouisTank_Skill_obj>();
        strike.Num = 1;
        strike.Apc_LouisTank_Skill_obj_2 = bomb;

        // Luka's repair pulses: trigger boxes that the tanks take as armour repair.
        var luka = Team.Apc_LukaTank_obj.GetComponent<Apc_LukaTank>();
        Pulse(luka.Hit_obj);
        foreach (GameObject d in new[] { luka.TeamSkill_obj_1, luka.TeamSkill_obj_2 })
            Pulse(Add<Apc_LukaTank_Skill_obj>(d).Hit_obj);

        // The pet dog on Game_Pet, the rename window, and a spot on the map that calls the dog.
        var pet = Team.GetComponent<Game_Pet>();
        UnityEngine.Object.Destroy(pet.Pet_obj);
        pet.Pet_obj = Obj("Pet_Dog", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Apc_Dog));
        var dog = pet.Pet_obj.GetComponent<Apc_Dog>();
        dog.Num = 1; dog.Speed = 2; dog.See_Num = 8;
        dog.Dog_say = Template("Dog_say");
        ReNameWindow = Obj("UI_3Jdk_ReName", Hud, typeof(UI_3Jdk_ReName));
        var rename = ReNameWindow.GetComponent<UI_3Jdk_ReName>();
        ReNameOk = Obj("Button_Ok", rename.Panel, typeof(UIButton), typeof(UI_3Jdk_ReName));
        ReNameOk.GetComponent<UI_3Jdk_ReName>().Button_ID = 1;
        ReNameOk.GetComponent<UI_3Jdk_ReName>().Input_name = rename.Input_name;
        CallPet = Obj("Map_Apc_CallPet", Field, typeof(Map_Apc_CallPet));
        CallPet.GetComponent<Map_Apc_CallPet>().TagScripts_name = "Apc_Dog";
        CallPet.GetComponent<Map_Apc_CallPet>().CallTimer = 5;
    }

    // The field's other allies, north of its spawn point: the thief, the auto turret, the mine.
    public static GameObject Thief, Turret, Mine;
    public static void FieldAllies()
    {
        Thief = Obj("Apc_Thief", Field, typeof(CircleCollider2D), typeof(Apc_Thief));
        Thief.GetComponent<CircleCollider2D>().isTrigger = true;
        Turret = Obj("Apc_autoFire", Field, typeof(Apc_autoFire));
        var t = Turret.GetComponent<Apc_autoFire>();
        UnityEngine.Object.Destroy(t.Rot_TagObj);
        UnityEngine.Object.Destroy(t.Bullet);
        t.Rot_TagObj = null; t.Fire_CD = 0.5f; t.See_Num = 8;
        t.Bullet = ApcShell("Turret_Shell", 100);
        Mine = Obj("Apc_dilei", Field, typeof(CircleCollider2D), typeof(Apc_dilei));
        Mine.GetComponent<CircleCollider2D>().isTrigger = true;
        // The mine's blast, laid as an explosion: a Bullet_Box that sets the ally's attack as it starts and lays its
        // blast, a still ring that hurts all that stand in it and is gone after a moment.
        var blast = Template("Mine_baozha", typeof(Bullet_Box));
        var b = blast.GetComponent<Bullet_Box>();
        b.Name = "Apc"; b.Pao_Type = "Zhupao"; b.Atk_Num = 500; b.Dead_timer = 0.3f;
        b.Effect_baozha = ApcShell("Mine_blast", 500);
        var ring = b.Effect_baozha.GetComponent<Bullet_Fly>();
        ring.speed = 0; ring.Dead_timer = 0.3f; ring.Penetrate = 1;
        b.Effect_baozha.GetComponent<CircleCollider2D>().radius = 2;
        Mine.GetComponent<Apc_dilei>().baozha = blast;
        Thief.transform.localPosition = new Vector3(-8, 15, 0);
        Turret.transform.localPosition = new Vector3(8, 15, 0);
        Mine.transform.localPosition = new Vector3(0, 25, 0);
    }

    // A companion on the team: hidden until Game_Team shows it; its shells are held out of the scene.
    static GameObject Ally(string name, Type t, params string[] shells)
    {
        var go = Obj(name, null, typeof(Rigidbody2D), typeof(CircleCollider2D), t);
        go.tag = "Apc";
        go.GetComponent<CircleCollider2D>().isTrigger = true;
        var c = go.GetComponent(t);
        foreach (string s in shells)
        {
            string[] p = s.Split(':');   // field:attack[:Sky]
            UnityEngine.Object.Destroy((GameObject)t.GetField(p[0]).GetValue(c));
            t.GetField(p[0]).SetValue(c, ApcShell(name + "_" + p[0], int.Parse(p[1]), p.Length > 2));
        }
        go.SetActive(false);
        return go;
    }

    // An ally's shell with its attack; a sky shell (anti-air) hits what flies.
    static GameObject ApcShell(string name, int atk, bool sky = false)
    {
        var b = Bullet(name, sky ? "Apc_Top" : "Apc", "Zhupao", sky ? "Apc_Sky_Hit" : "Apc_Zhupao_Hit");
        b.GetComponent<Bullet_Fly>().Atk_Num = atk;
        return b;
    }

    static void Pulse(GameObject hit)
    {
        hit.tag = "Apc_buff_spup";
        hit.AddComponent<CircleCollider2D>().isTrigger = true;
    }
}

// More ally parts: Luka's repair drones as scene roots, the police escort at its post, the militia tank, and the
// quest walker with its route; each put where the test asks.
public static partial class Scenes
{
    public static GameObject Police, Militia, Walker;

    public static void AlliesMore()
    {
        // The drones fly in world space (they go home to Apc_LukaTank.My_v3): not children of the tank.
        var luka = Team.Apc_LukaTank_obj.GetComponent<Apc_LukaTank>();
        foreach (GameObject d in new[] { luka.TeamSkill_obj_1, luka.TeamSkill_obj_2 })
        {
            d.transform.SetParent(null, true);
            d.GetComponent<Apc_LukaTank_Skill_obj>().Rot_Speed = 360;
        }
    }

    public static void Escort(Vector3 post)
    {
        Police = FieldTank("Apc_Police1", typeof(Apc_Police1), post);
        var p = Police.GetComponent<Apc_Police1>();
        p.Bullet = ApcShell("Police_Shell", 900);
        p.Effect_track = Template("Police_track"); p.Effect_dead = Template("Police_dead");
    }

    public static void MilitiaTank(Vector3 at)
    {
        Militia = FieldTank("Apc_TrainWar_Tank", typeof(Apc_TrainWar_Tank), at);
        var m = Militia.GetComponent<Apc_TrainWar_Tank>();
        m.Bullet = ApcShell("Militia_Shell", 900);
        m.Effect_track = Template("Militia_track"); m.Effect_dead = Template("Militia_dead");
    }

    // The quest walker: shown while Task_Main_ID is in min..max, it walks from start through the points, then goes.
    public static void QuestWalker(int min, int max, Vector3 start, params Vector3[] route)
    {
        Walker = Obj("Apc_NpcMove", null, typeof(Apc_NpcMove));
        Walker.transform.position = start;
        var w = Walker.GetComponent<Apc_NpcMove>();
        w.minTask_Num = min; w.maxTask_Num = max; w.Speed = 2;
        UnityEngine.Object.Destroy(w.Effect_track);
        w.Effect_track = Template("Walker_track");
        foreach (GameObject g in w.Move_dian) UnityEngine.Object.Destroy(g);
        w.Move_dian = Array.ConvertAll(route, v => { var g = Obj("Move_dian", null); g.transform.position = v; return g; });
    }

    static GameObject FieldTank(string name, Type t, Vector3 at)
    {
        var go = Obj(name, null, typeof(Rigidbody2D), typeof(CircleCollider2D), t);
        go.tag = "Apc";
        go.GetComponent<CircleCollider2D>().isTrigger = true;
        go.transform.position = at;
        var c = go.GetComponent(t);
        foreach (string s in new[] { "Bullet", "Effect_track", "Effect_dead" }) UnityEngine.Object.Destroy((GameObject)t.GetField(s).GetValue(c));
        return go;
    }
}
