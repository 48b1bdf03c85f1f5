using System.Linq;
using UnityEngine;
using Xunit;

// The tank in the field, loadout and look, on foot and the dream hero, target lock, pickups.
public class TankTests
{
    static Vector3 TankAt => Scenes.Tank.transform.position;
    static int AntHp(GameObject ant) => Play.Get<int>(ant.GetComponent<Npc_ant_1>(), "Hp");
    static void Drive(Vector2 axis, int frames)
    {
        for (int i = 0; i < frames; i++) { EasyJoystick.HostMove(axis); Host.Step(); }
        EasyJoystick.HostRelease();
        Host.Step();
    }
    // Steps, counting the clones of templates made meanwhile, by template name.
    static int Count(string name, float seconds) => Counts(seconds, name)[0];
    static int[] Counts(float seconds, params string[] names)
    {
        var seen = new System.Collections.Generic.HashSet<GameObject>[names.Length];
        for (int i = 0; i < names.Length; i++) seen[i] = new System.Collections.Generic.HashSet<GameObject>();
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Host.Step();
            foreach (GameObject g in Host.Objects)
                for (int i = 0; i < names.Length; i++) if (g.name == names[i] + "(Clone)") seen[i].Add(g);
        }
        return System.Array.ConvertAll(seen, h => h.Count);
    }
    static GameObject Shell(string owner, string type, string tag, Vector3 at, float rotZ, int atk = 0)
    {
        GameObject t = Scenes.Bullet("Shell", owner, type, tag);
        t.GetComponent<Bullet_Fly>().Atk_Num = atk;
        return Object.Instantiate(t, at, Quaternion.Euler(0, 0, rotZ));
    }

    // The stick drives the tank, the camera follows, zooms and shakes, and the guns kill the nearest enemy.
    [Fact]
    public void JoystickDrivesTheTankTheCameraFollowsAndTheGunsHitTheNearestEnemy()
    {
        Play.Playing(Scenes.TankParts);
        Drive(new Vector2(0, 1), 50);
        Assert.True(TankAt.y > 1f);
        Assert.Equal(new Vector2(TankAt.x, TankAt.y), (Vector2)Scenes.Cam.transform.position);

        MainCamera.MC_temp = 2; MainCamera.ReTurn_on = true;
        Host.Step();
        Assert.Equal(7.5f, Scenes.Cam.GetComponent<Camera>().orthographicSize);
        Assert.Equal(2, PlayerPrefs.GetInt("MC_temp", 0));

        GameObject ant = Scenes.Spawn(1, TankAt + new Vector3(4, 0, 0));
        int shells = Count("Bullet_Zhupao", 4f);
        Assert.True(shells >= 1);
        Assert.Equal(3 - shells, PlayerPrefs.GetInt("Zhupao1_Bullet", 0));
        Assert.True(AntHp(ant) < 1200);
        Assert.EndsWith("/1200", Scenes.Hud.GetComponent<UI_fire>().Npc_Hp_label.text);

        ShakeCamera.Zhendong = true;
        Host.Step();
        Assert.NotEqual(new Vector2(TankAt.x, TankAt.y), (Vector2)Scenes.Cam.transform.position);
        Host.Run(1.2f);
        Assert.False(ShakeCamera.Zhendong);
    }

    // A gun with no shells or no durability left holds fire while the others keep firing.
    [Fact]
    public void AGunOutOfShellsOrWornOutHoldsFire()
    {
        Play.Playing(() => { Scenes.TankParts(); Scenes.Services(); }, () =>
        {
            PlayerPrefs.SetInt("Town_Save_Lado", 1);
            PlayerPrefs.SetInt("Zhupao1_Bullet", 0);
            PlayerPrefs.SetInt("Fupao1_Naijiu", 0);
        });
        TownTests.Open();
        TownTests.Click(Scenes.MenuClose);  // out of town
        Assert.False(Player_Zhupao.Use_OK);
        Assert.False(Player_Fupao.Use_OK);
        Scenes.Spawn(1, TankAt + new Vector3(4, 0, 0));
        Host.Run(0.5f);
        int[] n = Counts(4f, "Bullet_Zhupao", "Bullet_Fupao", "Bullet_Se");
        Assert.Equal(0, n[0] + n[1]);
        Assert.True(n[2] >= 1);
    }

    // An enemy shell takes the rolled attack less the tank's armour share (1.5x on a critical).
    [Fact]
    public void AnEnemyShellTakesItsAttackLessTheArmour()
    {
        Play.Playing(Scenes.TankParts);
        int sp = Player.Sp;
        Shell("Npc", "Zhupao", "Npc_Zhupao_Hit", TankAt + new Vector3(0, 2, 0), 180, 1000);
        Host.Run(0.5f);
        int def = Player_Zhupao.Use_Def + Player_Fupao.Use_Def + Player_SE.Use_Def + Player_Cpu.Use_Def + Player_Power.Use_Def + Player_Chassis.Use_Def;
        float share = 1 - (float)def / (Game.Game_Def + def);
        // The shell rolls 90% to 110% of its attack.
        int d = sp - Player.Sp;
        Assert.True(d >= (int)(900 * share) && d <= (int)(1100 * share) || d >= (int)(1350 * share) && d <= (int)(1650 * share));
        Assert.True(d < 1000);
    }

    // A player shell turned back by a Reflex body becomes an enemy shell: it passes enemies and hurts the tank.
    [Fact]
    public void AReflectedPlayerShellHurtsThePlayerSideNotEnemies()
    {
        Play.Playing(Scenes.TankParts);
        GameObject ant = Scenes.Spawn(1, TankAt + new Vector3(0, 1.2f, 0));
        Scenes.Reflector(TankAt + new Vector3(0, 3.4f, 0));
        Host.Step();
        int sp = Player.Sp, hp = AntHp(ant);
        GameObject shell = Object.Instantiate(Scenes.Tank.GetComponent<Player>().Bullet_Zhupao, TankAt + new Vector3(0, 2.1f, 0), Quaternion.identity);
        Host.Run(0.1f);
        Assert.Equal("Npc", shell.GetComponent<Bullet_Fly>().Name);
        Assert.Equal("Npc_Zhupao_Hit", shell.tag);
        Host.Run(0.5f);
        Assert.Equal(hp, AntHp(ant));
        Assert.True(Player.Sp < sp);
    }

    // The equipped part's level gives the values the tank fights with; a new gun is kept, a second one becomes
    // its upgrade item; the chosen gun is shown on the tank.
    [Fact]
    public void PartLevelsGiveTheUseValuesAndANewGunIsKept()
    {
        Play.Playing(Scenes.TankParts, () => PlayerPrefs.SetInt("Zhupao1_Lv", 5));
        Assert.Equal(1380, Player_Zhupao.Use_Atk);
        Assert.Equal(93, Player_Zhupao.Use_BulletMax);
        Player_Zhupao.GetWeapon(2, 1);
        Assert.Equal(1, PlayerPrefs.GetInt("Zhupao2_Have", 0));
        Assert.Equal(62, PlayerPrefs.GetInt("Zhupao2_Bullet", 0));
        Player_Zhupao.GetWeapon(2, 1);
        Assert.Equal(1, PlayerPrefs.GetInt("Items_zhupaoNeed", 0));

        Player_Zhupao.Zhupao_Num = 2; Player_Zhupao.ReTurn = true;
        Host.Run(0.5f);
        Assert.Equal("M-次元主炮", Player_Zhupao.Use_Name);
        var rep = Scenes.Tank.GetComponent<Player_Replace>();
        Assert.True(rep.Replace_Zhupao_obj[2].activeSelf);
        Assert.False(rep.Replace_Zhupao_obj[1].activeSelf);
        Assert.Equal(rep.Replace_HitdianZhupao_obj[2].transform.position, Scenes.Tank.GetComponent<Player>().Hitdian_Zhupao.transform.position);
    }

    // A paint from the bag colours the tank, but only from inside it; an unowned gun falls back to gun 1.
    [Fact]
    public void PaintColoursTheTankOnlyFromInsideAndAnUnownedGunFallsBack()
    {
        Play.Playing(() => { Scenes.TankParts(); Scenes.MenuPages(); }, () => { PlayerPrefs.SetInt("Items_PaintRed", 2); PlayerPrefs.SetInt("Zhupao_Num", 3); });
        Assert.Equal(1, Player_Zhupao.Zhupao_Num);
        GameObject Bag()   // the menu's bag, and the paint's row in it
        {
            Assert.True(UICamera.Click(Scenes.MenuOpenButton)); Play.Steps(1);
            Assert.True(UICamera.Click(Scenes.MenuTabs[0])); Play.Steps(3);
            return System.Array.Find(Host.Objects, g => g.activeInHierarchy && g.GetComponent<UI_2Jdk_Items_button>()?.Items_Name == "Items_PaintRed");
        }
        Assert.True(UICamera.Click(Bag())); Play.Steps(2);
        Assert.True(UICamera.Click(Scenes.ItemsUseOk)); Play.Steps(2);
        Assert.True(UICamera.Click(Scenes.MenuCloseButton));
        Host.Run(0.5f);
        var rep = Scenes.Tank.GetComponent<Player_Replace>();
        Assert.Equal(1, PlayerPrefs.GetInt("Tank_Color_ID", 0));
        Assert.True(rep.SeDefault_Color[1].activeSelf);
        Assert.False(rep.SeDefault_Color[0].activeSelf);

        Host.Click(Scenes.Tank);
        Host.Step();
        Assert.False(UICamera.Click(Bag()));   // on foot the bag shuts a tank's item
        Assert.Equal(1, PlayerPrefs.GetInt("Items_PaintRed", 0));
        Assert.Equal(1, Player.Tank_Color_ID);
    }

    // Gear 7: the pair of drones fly and fire by themselves (the tank's own sub gun stays quiet), the shield
    // rides with the tank.
    [Fact]
    public void Gear7DronesFireByThemselvesAndTheShieldRidesAlong()
    {
        Play.Playing(() => { Scenes.TankParts(); Scenes.Services(); }, () =>
        {
            PlayerPrefs.SetInt("Town_Save_Lado", 1);
            PlayerPrefs.SetInt("Fupao7_Have", 1); PlayerPrefs.SetInt("Fupao_Num", 7);
            PlayerPrefs.SetInt("Cpu7_Have", 1); PlayerPrefs.SetInt("Cpu_Num", 7);
        });
        TownTests.Open();
        TownTests.Click(Scenes.MenuClose);  // out of town
        var zb = Scenes.Tank.GetComponent<ZB_All>();
        Assert.True(zb.Player_fupao7_1.activeSelf && zb.Player_fupao7_2.activeSelf && zb.Player_Cpu7.activeSelf);
        Host.Run(0.5f);
        Assert.Equal(TankAt, zb.Player_Cpu7.transform.position);
        Assert.Equal(100, ZB_Player_Cpu7.Hp);
        // The shield hides while the hero is out and shows again once he is back in.
        Host.Click(Scenes.Tank); Play.Steps(2);
        GameObject hood = zb.Player_Cpu7.GetComponent<ZB_Player_Cpu7>().AT_all;
        Assert.False(hood.activeSelf);
        Host.Click(Scenes.Tank); Play.Steps(2);
        Assert.True(hood.activeSelf);

        Scenes.Spawn(1, TankAt + new Vector3(0, 6, 0));
        Assert.True(Count("Bullet_Fupao", 4f) >= 1);
    }

    // The quest cart rides behind the tank once quest 00006 reached its towing step, and stays away before.
    [Fact]
    public void TheCartFollowsTheTankOnlyOnceItsQuestStepIsReached()
    {
        Play.Playing(Scenes.TankParts);
        Assert.True(Scenes.Cart.transform.position.x > 99999);

        Play.Playing(Scenes.TankParts, () => PlayerPrefs.SetInt("FeederTask_00006_Save", 2));
        Assert.True(Player.Tow_on);
        Drive(new Vector2(1, 0), 150);
        Host.Run(1f);
        Vector3 hook = Scenes.Tank.transform.Find("Player_TowDian").position;
        Assert.True(TankAt.x > 2);
        Assert.InRange((Scenes.Cart.transform.position - hook).magnitude, 0f, 2f);
    }

    // A tap on the tank lets the hero out; he walks, the camera follows him, he shoots the nearest enemy and
    // climbs back in.
    [Fact]
    public void TheHeroGetsOutWalksFightsAndGetsBackIn()
    {
        Play.Playing(Scenes.TankParts);
        Assert.True(Host.Click(Scenes.Tank));
        Play.Steps(2);
        Assert.Equal(1, Game.User_Num);
        Assert.Equal("Scene", Scenes.Tank.tag);
        Vector3 at = Scenes.Hero.transform.position;
        Assert.True((at - TankAt).magnitude < 1.1f);

        Drive(new Vector2(-1, 0), 50);
        Assert.True(Scenes.Hero.transform.position.x < at.x - 1);
        Assert.Equal(Scenes.Hero.transform.position.x, Scenes.Cam.transform.position.x);

        GameObject ant = Scenes.Spawn(1, Scenes.Hero.transform.position + new Vector3(-5, 0, 0));
        Assert.True(Count("Human_Skill_1", 2f) >= 3);
        Assert.True(AntHp(ant) < 1200);

        Drive(new Vector2(1, 0), 40);
        Host.Click(Scenes.Tank);
        Play.Steps(2);
        Assert.Equal(0, Game.User_Num);
        Assert.Equal("Player", Scenes.Tank.tag);
    }

    // Getting back in needs the hero beside the tank.
    [Fact]
    public void GettingBackInNeedsTheHeroBesideTheTank()
    {
        Play.Playing(Scenes.TankParts);
        Host.Click(Scenes.Tank);
        Host.Step();
        Drive(new Vector2(1, 0), 100);
        Host.Click(Scenes.Tank);
        Host.Step();
        Assert.Equal(1, Game.User_Num);
        Assert.Contains(Host.Objects, g => g.name == "Tip(Clone)" && g.GetComponent<TextMesh>().text == "离战车太远了");
    }

    // The dream hero takes the dream's spawn point, uses its skills (skill 3 while its button is held), is
    // fought by the dream's soldier, and on defeat wakes up in the tank.
    [Fact]
    public void TheDreamHeroFightsWithItsSkillsAndWakesUpInTheTank()
    {
        Play.Playing(() => { Scenes.TankParts(); Scenes.Place("梦境", 176, new Vector3(-60, 0, 0)); });
        Assert.False(UICamera.Click(Scenes.SkillButtons[1]));   // its skill buttons show only in the dream
        UI_2Jdk_Hotel.InDream(1);
        Host.Run(1.2f);
        Assert.Equal(2, Game.User_Num);
        Assert.Equal("梦境", UI_fire.Town_name);
        Assert.Equal(Scenes.Dream.transform.position, GameObject.Find("OutDian_176").transform.position);
        Assert.Equal(Game.Null_V3, Scenes.Tank.transform.position);

        // The dream is no town: the dash ends a step on, and it and the skills' shells cut.
        Assert.False(Game.InTown);
        var foe = Scenes.Spawn(27, Game.Player_V3 + new Vector3(0, 2, 0)).GetComponent<Npc_DreamSoldiers_1>();
        Assert.True(UICamera.Click(Scenes.SkillButtons[1]));
        Host.Run(1f);
        Assert.InRange((Scenes.Dream.transform.position - GameObject.Find("OutDian_176").transform.position).magnitude, 0.5f, 1.5f);
        int cut = Play.Get<int>(foe, "Hp");
        Assert.True(cut < 1500);
        Assert.True(UICamera.Click(Scenes.SkillButtons[2]));
        Assert.Equal(1, Count("Dream_Skill_2", 0.1f));
        Host.Run(0.5f);
        int hp = Play.Get<int>(foe, "Hp");
        Assert.True(hp < cut);
        Assert.True(UICamera.Press(Scenes.SkillButtons[3], true));
        Assert.True(Count("Dream_Skill_3", 1f) >= 4);
        for (int i = 0; i < 300 && Play.Get<int>(foe, "Hp") == hp; i++) Host.Step();
        Assert.True(Play.Get<int>(foe, "Hp") < hp);
        Assert.True(UICamera.Press(Scenes.SkillButtons[3], false));
        Host.Run(2.1f);
        Assert.Equal(0, Count("Dream_Skill_3", 1f));
        for (int i = 0; i < 3000 && Player_2.Hp == Player_2.HpMax; i++) Host.Step();
        Assert.True(Player_2.Hp < Player_2.HpMax);
        Player_2.Hp = 0;
        Host.Run(3f);
        Assert.Equal(0, Game.User_Num);
        Assert.Equal("拉多镇", UI_fire.Town_name);
        Assert.Equal("Player", Scenes.Tank.tag);
    }

    // A dream dreamt on foot wakes on foot, and the tank, parked out of play meanwhile, stands at its spawn point.
    [Fact]
    public void ADreamOnFootWakesOnFootWithTheTankBack()
    {
        Play.Playing(() => { Scenes.TankParts(); Scenes.Place("梦境", 176, new Vector3(-60, 0, 0)); });
        Host.Click(Scenes.Tank);
        Host.Step();
        Drive(new Vector2(1, 0), 40);
        UI_2Jdk_Hotel.InDream(1);
        Host.Run(1.2f);
        Assert.Equal(Game.Null_V3, Scenes.Tank.transform.position);
        Player_2.Hp = 0;
        Host.Run(3f);
        Assert.Equal(1, Game.User_Num);
        Assert.Equal(GameObject.Find("OutDian_" + Game.OutDian_Num_tank).transform.position, Scenes.Tank.transform.position);
    }

    // On the start's map: the inn's dream lands before the dream's soldiers and guards, brought by their markers;
    // walking north the hero meets them, and the T-400's fall opens the talk that ends the dream, back in the tank.
    [Fact]
    public void OnTheStartMapTheDreamsFoesMeetTheHeroAndTheGuardsFallEndsIt()
    {
        Play.Playing(Scenes.StartParts, () => PlayerPrefs.SetInt("Town_Save_Lado", 1));
        UI_2Jdk_Hotel.InDream(1);
        Host.Run(1.2f);
        Assert.Equal("梦境", UI_fire.Town_name);
        for (int i = 0; i < 1000 && Player_2.Hp == Player_2.HpMax; i++) { EasyJoystick.HostMove(Vector2.up); Host.Step(); }
        EasyJoystick.HostRelease();
        Assert.True(Player_2.Hp < Player_2.HpMax);
        var guard = Host.Objects.Select(g => g.GetComponent<Npc_DreamGuard_2>()).Single(c => c != null);
        Play.Set(guard, "Hp", 0);
        Host.Step();
        Assert.Equal(100047, UI_NpcSay.NpcSay_Num);
        for (int i = 0; i < 3 && UI_NpcSay.NpcSay_on; i++) { UICamera.Click(Scenes.SayNext); Play.Steps(2); }
        Host.Run(1.2f);
        Assert.Equal(0, Game.User_Num);
        Assert.Equal("Player", Scenes.Tank.tag);
        Assert.Equal(GameObject.Find("OutDian_0").transform.position, Scenes.Tank.transform.position);
    }

    // In lock mode a tap on an enemy locks it: the marker sits on it and the guns turn to it, not to the nearest;
    // travel ends lock mode.
    [Fact]
    public void ATapInLockModeLocksTheEnemyAndTravelEndsIt()
    {
        Play.Playing(Scenes.TankParts);
        Scenes.Spawn(1, TankAt + new Vector3(4, 0, 0));
        GameObject far = Scenes.Spawn(1, TankAt + new Vector3(-7, 0, 0));
        Host.Step();
        Assert.True(UICamera.Click(Scenes.LockButton));
        Assert.True(Player.Lock_Tag_UI_on);
        Host.Click(far);
        Host.Run(2f);
        Assert.Equal(far.name, Game.TagLock_NpcName);
        Assert.Equal((Vector2)far.transform.position, (Vector2)Scenes.LockMarker.transform.position);
        var turret = Scenes.Tank.GetComponent<Player>().Paotai_rot.transform;
        Assert.True(Vector3.Angle(far.transform.position - TankAt, turret.up) < 10);

        Game_ToScene.ToScene(0, 0, 0, 1);
        Host.Step();
        Assert.False(Player.Lock_Tag_UI_on);
        Assert.Equal(string.Empty, Game.TagLock_NpcName);
        Assert.Equal(Game.Null_V3, Scenes.LockMarker.transform.position);
    }

    // A tap outside lock mode locks nothing, and a lock ends when its enemy dies.
    [Fact]
    public void ATapOutsideLockModeLocksNothingAndALockEndsWithItsEnemy()
    {
        Play.Playing(Scenes.TankParts);
        GameObject ant = Scenes.Spawn(1, TankAt + new Vector3(5, 0, 0));
        Host.Step();
        Host.Click(ant);
        Host.Step();
        Assert.Equal(string.Empty, Game.TagLock_NpcName);

        UICamera.Click(Scenes.LockButton);
        Host.Click(ant);
        Host.Step();
        Assert.Equal(ant.name, Game.TagLock_NpcName);
        Play.Set(ant.GetComponent<Npc_ant_1>(), "Hp", 0);
        Host.Run(1f);
        Assert.Equal(string.Empty, Game.TagLock_NpcName);
    }

    // In lock mode a tap on open ground puts down a lock marker that the guns turn to; lock mode off removes it.
    [Fact]
    public void ATapOnTheGroundInLockModeMarksThePointTheGunsTurnTo()
    {
        Play.Playing(Scenes.TankParts);
        UICamera.Click(Scenes.LockButton);
        Input.mousePosition = new Vector3(Screen.width * 0.8f, Screen.height * 0.5f, 0);
        Vector3 at = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Assert.True(Host.Click(Scenes.TapLayer));
        Host.Run(1f);
        GameObject mark = GameObject.Find(Game.TagLock_NpcName);
        Assert.NotNull(mark.GetComponent<Lock_tag>());
        Assert.Equal(new Vector3(at.x, at.y, 0), Game.TagLock_NpcV3);
        var turret = Scenes.Tank.GetComponent<Player>().Paotai_rot.transform;
        Assert.True(Vector3.Angle(Game.TagLock_NpcV3 - TankAt, turret.up) < 10);
        UICamera.Click(Scenes.LockButton);
        Host.Step();
        Assert.True(mark == null);
    }

    // On the start's map: the armour pickup north of the field's spawn point restores the tank's armour by three
    // times its value and is used up.
    [Fact]
    public void ABuffPickupRestoresTheTanksArmour()
    {
        Play.Playing(Scenes.StartParts, () => { PlayerPrefs.SetInt("UI_Town_Num", 2); PlayerPrefs.SetInt("OutDian_Num", 1); });
        Player.Sp = 1000;
        GameObject buff = Scenes.Field.transform.Find("Buff_obj").gameObject;
        Drive(new Vector2(0, 1), 250);
        Host.Step();
        Assert.False(buff != null && buff.activeInHierarchy);
        Assert.Equal(1300, Player.Sp);
        Assert.Equal(100, Game.Apc_buff_spup);
    }

    // An item box heals the hero on foot by a third of his health; the tank passes it by.
    [Fact]
    public void AnItemBoxHealsOnlyTheHeroOnFoot()
    {
        Play.Playing(Scenes.TankParts);
        GameObject box = Scenes.ItemBox(TankAt + new Vector3(2, 0, 0));
        Drive(new Vector2(1, 0), 120);
        Assert.True(TankAt.x > 2.2f);
        Assert.True(box != null && box.activeInHierarchy);

        Host.Click(Scenes.Tank);
        Play.Steps(2);
        Player_1.Human_Hp = 100;
        box = Scenes.ItemBox(Scenes.Hero.transform.position + new Vector3(-1.5f, 0, 0));
        Drive(new Vector2(-1, 0), 60);
        Assert.False(box != null && box.activeInHierarchy);
        Assert.Equal(100 + Player_1.Human_HpMax / 3, Player_1.Human_Hp);
    }

    // A hidden box glows and opens only in lock mode, gives its content once and stays taken after a reload.
    [Fact]
    public void AHiddenBoxOpensInLockModeOnceAndStaysTaken()
    {
        Play.Playing(() => { Scenes.TankParts(); Scenes.HiddenBox(5, 1, new Vector3(3, 3, 0)); });
        GameObject box = GameObject.Find("Items_Hide_GetBox");
        Host.Click(box);
        Host.Run(1.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("Items_zhupaoNeed", 0));
        Assert.Equal("off", box.GetComponent<Items_Hide_GetBox>().Box_an.CurrentState);

        UICamera.Click(Scenes.LockButton);
        Host.Run(1.1f);
        Assert.Equal("on", box.GetComponent<Items_Hide_GetBox>().Box_an.CurrentState);
        Host.Click(box);
        Host.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("Items_zhupaoNeed", 0));
        Assert.Equal("000001", PlayerPrefs.GetString("Save_Items_Hide_Num", "").Substring(0, 6));

        Host.LoadScene("playing");
        Host.Run(0.2f);
        Assert.Null(GameObject.Find("Items_Hide_GetBox"));
    }
}
