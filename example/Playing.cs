// The "playing" scene: the game's managers, the HUD and menus, the camera, the three heroes, the enemy templates,
// a town with its spawn points and a field with enemies.
using System;
using UnityEngine;

public static partial class Scenes
{
    public static GameObject Cam, Tank, Hero, Dream, Hud, Town, Field;
    public static GameObject[] NpcTemplates, SkillButtons = new GameObject[6];

    // Npc_all's type numbers 1..29, in order.
    public static readonly Type[] NpcTypes = { null, typeof(Npc_ant_1), typeof(Npc_ant_2), typeof(Npc_ant_3),
        typeof(Npc_gemasixiao), typeof(Npc_Rover_1), typeof(Npc_tank_1), typeof(Npc_tank_2), typeof(Npc_tank_3),
        typeof(Npc_tank_4), typeof(Npc_tank_5), typeof(Npc_Predator1), typeof(Npc_paotai_1), typeof(Npc_Amoeba_1),
        typeof(Npc_dilei), typeof(Npc_Amoeba_2), typeof(Npc_BubbleBomb), typeof(Npc_MarauderTank),
        typeof(Npc_AlarmRobot), typeof(Npc_DesertCrocodile), typeof(Npc_Mouse_1), typeof(Npc_SandWorm_1),
        typeof(Npc_MarauderAtcTank), typeof(Npc_Boss_MarauderLandShip), typeof(Npc_SandWorm_2),
        typeof(Npc_DreamGuard_1), typeof(Npc_DreamGuard_2), typeof(Npc_DreamSoldiers_1), typeof(Npc_DreamSoldiers_2),
        typeof(Npc_Chomper) };

    static void Playing()
    {
        Host.Build(() =>
        {
            Obj("Game", null, typeof(Game), typeof(Game_Items), typeof(FeederTask_all), typeof(Game_Team),
                typeof(Game_Pet), typeof(Game_Hunter), typeof(UI_button_ads), typeof(UnityAdsExample), typeof(TGSDK_obj),
                typeof(SpecificObject_all), typeof(Game_ToScene));
            Cam = Obj("MainCamera", null, typeof(Camera), typeof(MainCamera), typeof(ShakeCamera), typeof(BlackWhite_Shader));
            Cam.tag = "MainCamera";
            Cam.transform.position = new Vector3(0, 0, -10);

            // The tank with its parts; the guns' fire points sit on the turret.
            Tank = Obj("Player", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Player_Chassis),
                typeof(Player_Cpu), typeof(Player_Power), typeof(Player_Zhupao), typeof(Player_Fupao), typeof(Player_SE),
                typeof(Player_Replace), typeof(ZB_All), typeof(Player));
            var p = Tank.GetComponent<Player>();
            foreach (GameObject d in new[] { p.Hitdian_Zhupao, p.Hitdian_Fupao_1, p.Hitdian_Fupao_2, p.Hitdian_Se_1, p.Hitdian_Se_2 })
                d.transform.SetParent(p.Paotai_rot.transform, false);
            p.Bullet_Zhupao = Bullet("Bullet_Zhupao", "Player", "Zhupao", "Player_Zhupao_Hit");
            p.Bullet_Fupao = Bullet("Bullet_Fupao", "Player", "Fupao", "Player_Fupao_Hit");
            p.Bullet_Se = Bullet("Bullet_Se", "Player", "Se", "Player_Se_Hit");
            var rep = Tank.GetComponent<Player_Replace>();
            rep.Hitdian_Zhupao_obj = p.Hitdian_Zhupao; rep.Hitdian_Fupao_obj_1 = p.Hitdian_Fupao_1;
            rep.Hitdian_Fupao_obj_2 = p.Hitdian_Fupao_2; rep.Hitdian_Se_obj_1 = p.Hitdian_Se_1; rep.Hitdian_Se_obj_2 = p.Hitdian_Se_2;

            // The hero on foot and the dream hero.
            Hero = Obj("Player_1", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Player_1));
            var h = Hero.GetComponent<Player_1>();
            h.Hitdian.transform.SetParent(h.Player_obj.transform, false);
            h.Skill_1_obj = Bullet("Human_Skill_1", "Player_1", "Skill_1", "Player_Fupao_Hit");
            h.Skill_2_obj = Bullet("Human_Skill_2", "Player_1", "Skill_2", "Player_Zhupao_Hit");
            h.Skill_3_obj = Bullet("Human_Skill_3", "Player_1", "Skill_3", "Player_Zhupao_Hit");
            h.Tank_obj = Tank;
            Dream = Obj("Player_2", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Player_2));
            // The dream hero's blade (skill 2) and its whirl's cuts (skill 3), thrown the way the hero faces.
            var dh = Dream.GetComponent<Player_2>();
            dh.Skill_2_hitdian.transform.SetParent(dh.Player_obj.transform, false);
            dh.Skill_3_hitdian.transform.SetParent(dh.Player_obj.transform, false);
            dh.Skill_2_obj = Bullet("Dream_Skill_2", "Player_1", "Skill_2", "Player_Zhupao_Hit");
            dh.Skill_3_obj = Bullet("Dream_Skill_3", "Player_1", "Skill_1", "Player_Fupao_Hit");
            // Its dash (skill 1) cuts what it passes: a box ahead of the hero, on while the dash lasts, kept through its hits.
            dh.Skill_1_obj.tag = "Player_Zhupao_Hit";
            dh.Skill_1_obj.transform.localPosition = new Vector3(0, 0.5f, 0);
            dh.Skill_1_obj.AddComponent<Rigidbody2D>().isKinematic = true;
            var cut = dh.Skill_1_obj.AddComponent<Bullet_Fly>();
            cut.Name = "Player_1"; cut.Pao_Type = "Skill_2"; cut.Penetrate = 1; cut.Dead_timer = 99999;
            var reach = dh.Skill_1_obj.AddComponent<CircleCollider2D>(); reach.isTrigger = true; reach.radius = 1; cut.Power_box = reach;

            var cam = Cam.GetComponent<MainCamera>();
            cam.Player_0 = Tank; cam.Player_1 = Hero; cam.Player_2 = Dream;

            // The HUD and the menus.
            Hud = Obj("UI_fire", null, typeof(UI_fire), typeof(UI_All));
            var hud = Hud.GetComponent<UI_fire>();
            hud.Tip_obj = Template("Tip", typeof(TextMesh), typeof(BeHit_Num_move));
            hud.Camera_Tag_obj = Cam;
            hud.Player_0 = Tank; hud.Player_1 = Hero; hud.Player_2 = Dream;
            // The dream hero's skill buttons, on the panel that shows while the dream hero plays.
            for (int i = 1; i <= 5; i++)
            {
                SkillButtons[i] = Obj("Skill_" + i, hud.Panel_Dream, typeof(UIButton), typeof(UI_fire_Skill));
                SkillButtons[i].GetComponent<UI_fire_Skill>().Num = i;
            }

            // The tap layer over the field: the strike's target point, or the lock marker in lock mode.
            TapLayer = Obj("UI_button_move", null, typeof(UIButton), typeof(UI_button_move));
            TapLayer.GetComponent<UI_button_move>().Lock_tag_obj = Template("Lock_tag", typeof(Lock_tag));

            // The enemy templates, by Npc_all's type number; index 0 is the empty placeholder.
            NpcTemplates = new GameObject[30];
            NpcTemplates[0] = Template("Null_obj");
            for (int i = 1; i < 30; i++) NpcTemplates[i] = Enemy(NpcTypes[i]);
            var all = Obj("Npc_all", null);
            all.AddComponent<Npc_all>().Npc_Obj_temp = NpcTemplates;

            // A town with its spawn points, and the field beside it.
            Town = Obj("拉多镇", null);
            Obj("OutDian_0", Town);
            Obj("OutDian_10000", Town);
            Field = Obj("荒野", null);
            Field.transform.position = new Vector3(0, 30, 0);
            Obj("OutDian_1", Field);

            Extras?.Invoke();
        });
    }

    // Further scene parts that a job's scene holds (set before the load).
    public static Action Extras;

    // The start's whole map: the tank's gear, the dialogue panel, the in-game menu, the town services, the
    // companions, the enemies that stand in the field, and the world's other places, props and bosses. A job's test
    // may build a smaller scene.
    public static void StartParts()
    {
        TankParts(); Talk(); MenuPages(); Services(); Allies(); AlliesMore(); FieldAllies();
        FieldEnemies(); FieldSpawns(); World(); TalkZones();   // the quests' and places' talk zones last: they stand by the places
        // The police at their post in the field (they keep silent to who came in at 波布镇, spawn point 15), the
        // station's militia tank by its first defence gun.
        Escort(Field.transform.position + new Vector3(-30, 30, 0));
        MilitiaTank(GameObject.Find("火车站").transform.position + new Vector3(-6, 8, 0));
    }

    // An enemy template: its script on a body that bullets hit.
    public static GameObject Enemy(Type t)
    {
        if (Array.IndexOf(BossTypes, t) >= 0) return BossBody(t.Name, null, t);   // the landship that Npc_all sends
        var go = Template(t.Name, typeof(Rigidbody2D), typeof(CircleCollider2D), t);
        go.tag = "Npc";
        go.GetComponent<CircleCollider2D>().isTrigger = true;
        Arm(go);
        return go;
    }

    // A shell template for Bullet_Fly.
    public static GameObject Bullet(string name, string owner, string type, string tag)
    {
        var b = Template(name, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Bullet_Fly));
        b.tag = tag;
        var c = b.GetComponent<CircleCollider2D>();
        c.isTrigger = true;
        c.radius = 0.3f;
        var f = b.GetComponent<Bullet_Fly>();
        f.Name = owner; f.Pao_Type = type; f.speed = 12; f.Dead_timer = 2; f.Power_box = c;
        return b;
    }

    public static GameObject Spawn(int type, Vector3 at) => UnityEngine.Object.Instantiate(NpcTemplates[type], at, Quaternion.identity);
}
