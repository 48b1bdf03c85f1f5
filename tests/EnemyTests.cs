/*
 * Tests the regular enemies by driving the game headlessly. Each test loads a scene with
 * Play.Playing and clones enemy templates near the tank, using offsets from Game.Player_V3. It
 * advances frames with Host.Step or Host.Run, then checks private fields through Play.Get and
 * Play.Set by name, along with PlayerPrefs counters and static game state. Hit fakes a shot by
 * dropping a tagged trigger collider onto the target. Static flags that tests change are reset in
 * Dispose, which xUnit calls after every test case, so lock mode, an open talk or a dead truck
 * never leaks into the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The regular enemies and their spawning: enemies cloned beside the tank in the "playing" scene.
public class EnemyTests : IDisposable
{
    // Lock mode with no target keeps the tank's guns quiet, so the enemy's own rules show.
    static void Quiet() => Player.Lock_Tag_UI_on = true;
    /// <summary>
    /// Resets every static flag the tests below set directly, so each test starts with lock mode
    /// off, no open talk and the death truck alive.
    /// </summary>
    public void Dispose() { Player.Lock_Tag_UI_on = false; UI_NpcSay.NpcSay_on = false; Npc_Boss_DeathTruck.Dead = false; }

    /// <summary>
    /// Enemy types added to the theory data on top of those taken from Scenes.NpcTypes; Regular
    /// appends them after the filtered list.
    /// </summary>
    static readonly Type[] Others = { typeof(Npc_Kaluo), typeof(Npc_Nina_Fight), typeof(Npc_LittleCrab),
        typeof(Npc_MarauderTank_InTrain), typeof(Npc_WarDog), typeof(Npc_Zb_AThood), typeof(Npc_cow), typeof(Npc_forklift1),
        typeof(Npc_paotai_2), typeof(Npc_paotai_3), typeof(Npc_DesertCrocodile_Skill_tip) };

    // The 38 regular enemies (Npc_all's types but the boss, and the ones placed in maps).
    public static IEnumerable<object[]> Regular() =>
        Scenes.NpcTypes.Skip(1).Where(t => t != typeof(Npc_Boss_MarauderLandShip)).Concat(Others).Select(t => new object[] { t.Name });

    /// <summary>
    /// Clones the template Scenes.Enemy returns for T at the tank's position plus off, unrotated,
    /// and returns the clone's T component. For example, an offset of (0, 8, 0) places the enemy
    /// eight units above the tank.
    /// </summary>
    static T Spawn<T>(Vector3 off) where T : Component =>
        UnityEngine.Object.Instantiate(Scenes.Enemy(typeof(T)), Game.Player_V3 + off, Quaternion.identity).GetComponent<T>();

    // A shot of the given tag landing on the object for one frame.
    static void Hit(Component on, string tag)
    {
        // The collider is made a trigger so it registers contact with the enemy without pushing
        // it.
        var h = Scenes.Obj("shot", null, typeof(CircleCollider2D));
        h.tag = tag; h.GetComponent<CircleCollider2D>().isTrigger = true;
        h.transform.position = on.transform.position;
        // One frame lets the trigger contact reach the enemy's handlers before the shot is
        // removed.
        Host.Step();
        UnityEngine.Object.Destroy(h);
        // The second frame lets the destroy take effect, so two Hit calls in a row count as two
        // separate hits rather than one lingering contact.
        Host.Step();
    }

    /// <summary>
    /// Counts live objects carrying T; tests compare counts taken before and after an action to
    /// detect spawns and deaths.
    /// </summary>
    static int Live<T>() where T : Component => Host.Objects.Count(g => g.GetComponent<T>() != null);
    static float To(Component c, Vector3 p) => (c.transform.position - p).magnitude;

    /// <summary>
    /// Runs once per type name from Regular: the type is spawned four units above the tank and left
    /// to run for three seconds. The test passes if the scene is still "playing" at the end.
    /// </summary>
    [Theory]
    [MemberData(nameof(Regular))]
    public void EveryEnemyRunsBesideTheTank(string name)
    {
        Play.Playing();
        // Resolves the name in the game assembly; Regular only yields Type.Name, so the assembly
        // must be named here.
        Type t = Type.GetType(name + ", Assembly-CSharp");
        UnityEngine.Object.Instantiate(Scenes.Enemy(t), Game.Player_V3 + new Vector3(0, 4, 0), Quaternion.identity);
        Host.Run(3f);
        Assert.Equal("playing", Host.ActiveScene);
    }

    // A homing shell (Bullet_Track on tank_2's missile) turns after the tank when it moves aside, and hits it.
    [Fact]
    public void HomingShellTurnsAfterTheTankAndHitsIt()
    {
        Play.Playing();
        Quiet();
        Spawn<Npc_tank_2>(new Vector3(0, 8, 0));
        Bullet_Track shell = null;
        // Polls up to 500 frames until the tank_2 enemy has fired its first homing shell.
        for (int i = 0; i < 500 && shell == null; i++)
        {
            Host.Step();
            shell = Host.Objects.Select(g => g.GetComponent<Bullet_Track>()).FirstOrDefault(b => b != null);
        }
        Assert.NotNull(shell);
        // Moving the tank four units sideways after launch means the shell can only hit by
        // turning.
        Scenes.Tank.transform.position += new Vector3(4, 0, 0);
        int sp = Player.Sp;
        // Unity's overloaded == makes a destroyed shell compare equal to null, so the loop stops
        // as soon as the shell is gone, with 150 frames at most.
        for (int i = 0; i < 150 && shell != null; i++) Host.Step();
        Assert.True(shell == null);
        Assert.True(Player.Sp < sp);
    }

    // The machine gun fires light rounds from its turret that hit the tank and do not stop the tank's main shells,
    // which kill it for its pay.
    [Fact]
    public void MachineGunHitsTheTankFromItsTurretAndTheTankKillsItForItsPay()
    {
        // Quiet is not called here, so the tank's own guns fire. The loop runs until the machine
        // gun's tag leaves "Npc", meaning it has died, or until 3000 frames pass.
        Play.Playing();
        var g = Spawn<Npc_gemasixiao>(new Vector3(0, 9, 0));
        int sp = Player.Sp;
        var shots = new List<GameObject>();
        for (int i = 0; i < 3000 && g.gameObject.tag == "Npc"; i++)
        {
            Host.Step();
            foreach (GameObject o in Host.Objects)
                if (o.GetComponent<Bullet_Fly>()?.Name == "Npc" && !shots.Contains(o))
                {
                    // The list keeps each round from being checked twice across frames. Every new
                    // enemy round must carry the hit tag and point within one degree of the
                    // turret's facing.
                    shots.Add(o);
                    Assert.Equal("Npc_Fupao_Hit", o.tag);
                    Assert.True(Vector3.Angle(o.transform.up, g.Paotai_rot.transform.up) < 1);
                }
        }
        Assert.NotEmpty(shots);
        Assert.True(Player.Sp < sp);
        // The kill pay must be exactly 150, with 0 read as the default when the key is absent.
        Assert.Equal(150, PlayerPrefs.GetInt("Gold", 0));
    }

    [Fact]
    public void AntChasesBitesTheTankAndItsKillPaysOnceThenGoes()
    {
        Play.Playing();
        Quiet();
        var ant = Spawn<Npc_ant_1>(new Vector3(0, 4, 0));
        int sp = Player.Sp;
        // Eight seconds lets the ant close in; it must end within two units of the tank and have
        // cost the tank some Sp.
        Host.Run(8f);
        Assert.True(To(ant, Game.Player_V3) < 2f);
        Assert.True(Player.Sp < sp);
        Assert.Equal(ant.gameObject.name, Game.Near_NpcName);

        int exp = Player_1.Hunter_exp;
        // With Hp set to 1 the first shell kills. The second shell checks that a dead ant pays
        // once: gold stays 5, the kill counter stays 1 and experience rises by 30 only once.
        Play.Set(ant, "Hp", 1);
        Hit(ant, "Player_Fupao_Hit");
        Hit(ant, "Player_Fupao_Hit");
        Host.Step();
        Assert.Equal(5, PlayerPrefs.GetInt("Gold", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("TaskKill_ant_1", 0));
        Assert.Equal(exp + 30, Player_1.Hunter_exp);
        // The dead ant's tag changes to "Scene_bian" before its removal.
        Assert.Equal("Scene_bian", ant.gameObject.tag);
        // The ant must still exist half a second before Npc_DestroyTimer and be gone half a second
        // after it.
        Host.Run(Game.Npc_DestroyTimer - 0.5f);
        Assert.True(ant != null);
        Host.Run(1f);
        Assert.True(ant == null);
    }

    [Fact]
    public void ShotsCutDefenceAsDOverGameDefPlusD()
    {
        Play.Playing();
        Quiet();
        var ant = Spawn<Npc_ant_1>(new Vector3(0, 10, 0));
        Play.Steps(2);
        // Fixes attack at 300 with no attack defence and Crit at -1, so the first shot never
        // crits.
        Game.Player_Atk = 300; Game.Player_AtkDef = 0; Game.Crit = -1;
        // Defence fraction is 200 / (Game_Def + 200). For example, if Game_Def were 200, def =
        // 0.5, the shot does (int)(300 × 0.5) = 150, and the 1200-Hp ant drops to 1050.
        float def = 200f / (Game.Game_Def + 200f);
        Hit(ant, "Player_Fupao_Hit");
        Assert.Equal(1200 - (int)(300 * (1 - def)), Play.Get<int>(ant, "Hp"));
        // Crit 100 forces a critical hit worth 1.5 times. With the same def = 0.5 it does
        // (int)(450 × 0.5) = 225, leaving 825.
        Game.Crit = 100;
        Hit(ant, "Player_Fupao_Hit");
        Assert.Equal(1200 - (int)(300 * (1 - def)) - (int)(300 * 1.5 * (1 - def)), Play.Get<int>(ant, "Hp"));
        // Armour break halves the defence for the next hits; a heal adds Npc_buff_hpup, capped at Hp_max.
        Hit(ant, "Player_debuff_def");
        // After the armour-break hit, the ant's temporary defence reads 100.
        Assert.Equal(100, Play.Get<int>(ant, "Def_all_temp"));
        // Three heals in a row must still leave Hp no higher than the 1200 the ant started with.
        Hit(ant, "Npc_buff_hpup"); Hit(ant, "Npc_buff_hpup"); Hit(ant, "Npc_buff_hpup");
        Assert.True(Play.Get<int>(ant, "Hp") <= 1200);
    }

    [Fact]
    public void AntBeyondItsLeashGoesHomeAndTheNearestSlotGoesToTheCloserAnt()
    {
        Play.Playing();
        Quiet();
        // The far ant starts eight units up and the near one three units to the side, so the near
        // one should win the nearest slot.
        var far = Spawn<Npc_ant_1>(new Vector3(0, 8, 0));
        var near = Spawn<Npc_ant_1>(new Vector3(3, 0, 0));
        Host.Step();
        // Moving the far ant's home Npc_toStartMax + 5 further away puts it beyond its leash from
        // the start.
        Vector3 home = far.transform.position + new Vector3(0, Game.Npc_toStartMax + 5, 0);
        Play.Set(far, "Start_v3", home);
        Host.Run(3.5f);
        Assert.Equal(near.gameObject.name, Game.Near_NpcName);
        Assert.False(Play.Get<bool>(far, "Seeing"));
        // The far ant's distance to home must shrink over the next two seconds, showing it walks
        // back.
        float d = To(far, home);
        Host.Run(2f);
        Assert.True(To(far, home) < d);
    }

    [Fact]
    public void AmoebaSplitsInTwoSmallerOnesDownToSizeOne()
    {
        Play.Playing();
        var a = Spawn<Npc_Amoeba_1>(new Vector3(0, 12, 0));
        Host.Step();
        // Zero Hp kills the amoeba; two frames cover the death and the split.
        Play.Set(a, "Hp", 0);
        Host.Step(); Host.Step();
        var kids = Host.Objects.Select(g => g.GetComponent<Npc_Amoeba_1>()).Where(c => c != null).ToList();
        Assert.Equal(2, kids.Count);
        // A split gives two children of size 3, and the parent's death alone counts one kill and
        // pays 120 gold.
        Assert.All(kids, k => Assert.Equal(3, k.Amoeba_Num));
        Assert.Equal(1, PlayerPrefs.GetInt("TaskKill_Amoeba_1", 0));
        Assert.Equal(120, PlayerPrefs.GetInt("Gold", 0));
        // The smallest one only dies.
        var small = UnityEngine.Object.Instantiate(kids[0].Amoeaba_obj.GetComponent<Npc_Amoeba_1>().Amoeaba_obj,
            Game.Player_V3 + new Vector3(5, 12, 0), Quaternion.identity).GetComponent<Npc_Amoeba_1>();
        // The clone is built from the child's own child template to reach the smallest size, 1.
        Assert.Equal(1, small.Amoeba_Num);
        Host.Step();
        int before = Live<Npc_Amoeba_1>();
        Play.Set(small, "Hp", 0);
        Host.Step(); Host.Step();
        // Killing a size-1 amoeba removes it without adding children, and the kill counter stays
        // at 1.
        Assert.Equal(before - 1, Live<Npc_Amoeba_1>());
        Assert.Equal(1, PlayerPrefs.GetInt("TaskKill_Amoeba_1", 0));
    }

    [Fact]
    public void CowIsMilkedByTheHeroOnFootNotByTheTank()
    {
        Play.Playing();
        Quiet();
        // The cow starts half a unit above the tank, close enough that only the tank's presence is
        // being tested.
        var cow = Spawn<Npc_cow>(new Vector3(0, 0.5f, 0));
        Host.Run(1f);
        Assert.False(Play.Get<bool>(cow, "CowMilk_on"));
        // Clicking the tank puts the hero on foot; User_Num then reads 1.
        Assert.True(Host.Click(Scenes.Tank));
        Host.Step();
        Assert.Equal(1, Game.User_Num);
        cow.transform.position = Scenes.Hero.transform.position;
        Host.Run(0.5f);
        Assert.True(Play.Get<bool>(cow, "CowMilk_on"));
        // Pushing the milk timer to 9.5 lets one second finish the milking, which adds one milk
        // item and shows the finished tip text.
        Play.Set(cow, "CowMilk_timer", 9.5f);
        Host.Run(1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Items_CowMilk", 0));
        Assert.Equal("已采集完毕", UI_fire.Tip_War_text);
    }

    [Fact]
    public void BurrowedWormTakesNoHitsAndCrocodileLaysMinesUnderground()
    {
        Play.Playing();
        Quiet();
        // The wandering worm starts above ground, so a shell reaches it.
        var wanderer = Spawn<Npc_SandWorm_1>(new Vector3(0, -10, 0));
        Host.Step();
        int full = Play.Get<int>(wanderer, "Hp");
        Hit(wanderer, "Player_Fupao_Hit");
        Assert.True(Play.Get<int>(wanderer, "Hp") < full);

        var worm = Spawn<Npc_SandWorm_2>(new Vector3(0, 10, 0));
        // Turning the second worm on makes it burrow, and while burrowed a shell leaves its Hp
        // unchanged.
        worm.on = true;
        Host.Step();
        int hp = Play.Get<int>(worm, "Hp");
        Hit(worm, "Player_Fupao_Hit");
        Assert.Equal(hp, Play.Get<int>(worm, "Hp"));
        // Setting the sneak timer to 9.9 lets 0.3 s end the burrow; after that a shell lowers its
        // Hp.
        Play.Set(worm, "Sneak_timer", 9.9f);
        Host.Run(0.3f);
        Assert.False(Play.Get<bool>(worm, "Sneak_on"));
        Hit(worm, "Player_Fupao_Hit");
        Assert.True(Play.Get<int>(worm, "Hp") < hp);

        var croc = Spawn<Npc_DesertCrocodile>(new Vector3(-6, 0, 0));
        Host.Run(0.5f);
        // Setting the skill timer to 11.9 starts the crocodile's skill within 0.3 s, and its CC1
        // collider is then disabled.
        Play.Set(croc, "Skill_timer", 11.9f);
        Host.Run(0.3f);
        Assert.True(Play.Get<bool>(croc, "Skill_on"));
        Assert.False(croc.CC1.enabled);
        // Setting the mine cooldown to 2.9 makes it lay exactly one Npc_dilei within 0.3 s.
        Play.Set(croc, "dilei_CD", 2.9f);
        Host.Run(0.3f);
        Assert.Equal(1, Live<Npc_dilei>());
    }

    [Fact]
    public void AlarmRobotWakesWhenTheTankStaysInItsSensor()
    {
        Play.Playing(Scenes.FieldEnemies);
        var bots = Host.Objects.Select(g => g.GetComponent<Npc_AlarmRobot>()).Where(c => c != null).ToList();
        // The robot with Num 0 is the alarm, and the object with Num 1 marks its sensor zone.
        var bot = bots.Single(b => b.Num == 0);
        Vector3 zone = bots.First(b => b.Num == 1).transform.position;
        // Three units off the zone, a full second passes without waking the robot.
        Scenes.Tank.transform.position = zone + new Vector3(0, 3, 0);
        Host.Run(1f);
        Assert.False(bot.on);
        Scenes.Tank.transform.position = zone;
        // Two frames inside the zone are not enough; the robot wakes only after the tank stays
        // there for another half second, and a Tip_obj object then appears.
        Host.Step(); Host.Step();
        Assert.False(bot.on);
        Host.Run(0.5f);
        Assert.True(bot.on);
        Assert.Contains(Host.Objects, g => g.name.StartsWith("Tip_obj"));
    }

    [Fact]
    public void MarauderTankLaunchesAnEscortWhileFiring()
    {
        Play.Playing();
        Quiet();
        var m = Spawn<Npc_MarauderTank>(new Vector3(0, 8, 0));
        Host.Run(2f);
        Assert.True(Play.Get<bool>(m, "Firing"));
        int n = Live<Npc_Predator1>();
        // Setting the escort timer to 4.95 makes 0.2 s launch one Predator1, after which the
        // escort cap reads 1.
        Play.Set(m, "Npc_Predator1_obj_timer", 4.95f);
        Host.Run(0.2f);
        Assert.Equal(n + 1, Live<Npc_Predator1>());
        Assert.Equal(1, Play.Get<int>(m, "Npc_Predator1_obj_max"));
    }

    [Fact]
    public void ForkliftRevivesWhileTheDeathTruckLivesAndIsWreckedWhenItDies()
    {
        Play.Playing();
        // The truck is marked alive first, since the forklift only revives while it lives.
        Npc_Boss_DeathTruck.Dead = false;
        var f = Spawn<Npc_forklift1>(new Vector3(0, 15, 0));
        Host.Step();
        int max = Play.Get<int>(f, "Hp_max");
        Play.Set(f, "Hp", 0);
        Host.Step();
        Assert.True(Play.Get<bool>(f, "Dead"));
        // Setting UnDead_timer to 9.9 revives the forklift within 0.2 s with full Hp.
        Play.Set(f, "UnDead_timer", 9.9f);
        Host.Run(0.2f);
        Assert.False(Play.Get<bool>(f, "Dead"));
        Assert.Equal(max, Play.Get<int>(f, "Hp"));
        // Once the truck dies, the forklift's tag becomes "Scene" and it is destroyed after
        // Npc_DestroyTimer.
        Npc_Boss_DeathTruck.Dead = true;
        Host.Step();
        Assert.Equal("Scene", f.gameObject.tag);
        Host.Run(Game.Npc_DestroyTimer + 0.1f);
        Assert.True(f == null);
    }

    [Fact]
    public void MineBlowsUpUnderTheTankAndTheTurretFiresWhenItsZoneIsEntered()
    {
        Play.Playing(Scenes.FieldEnemies);
        // The mine sits 0.3 units from the tank. It must still exist at 1.3 s and be gone, with
        // the tank's Sp lowered, by 1.8 s.
        var mine = Spawn<Npc_dilei>(new Vector3(0, 0.3f, 0));
        int sp = Player.Sp;
        Host.Run(1.3f);
        Assert.True(mine != null);
        Host.Run(0.5f);
        Assert.True(mine == null);
        Assert.True(Player.Sp < sp);

        // The field's sweeping gun fires down its sensor strip when the tank stands in it.
        var gun = Host.Objects.Select(g => g.GetComponent<Npc_paotai_3>()).Single(c => c != null && c.Num == 0);
        // Places the tank six units out along the turret's facing, inside the strip it watches;
        // two frames later the gun must be on.
        Scenes.Tank.transform.position = gun.transform.position + gun.Paotai_rot.transform.up * 6;
        sp = Player.Sp;
        Play.Steps(2);
        Assert.True(gun.on);
        Host.Run(1f);
        Assert.True(Player.Sp < sp);
    }

    // The field's Kaluo shows for his challenge (feeder task 4 at 1) and fights only the hero on foot; Nina comes when
    // her three cows are killed.
    [Fact]
    public void KaluoFightsOnlyTheHeroOnFootAndNinaComesForHerCows()
    {
        Play.Playing(Scenes.FieldEnemies);
        Assert.DoesNotContain(Host.Objects, g => g.GetComponent<Npc_Kaluo>() != null);
        // Kaluo is absent until this save key is 1, then appears within 1.1 s.
        PlayerPrefs.SetInt("FeederTask_00004_Save", 1); // as his talk 9019 sets it
        Host.Run(1.1f);
        var k = Host.Objects.Select(g => g.GetComponent<Npc_Kaluo>()).Single(c => c != null);
        // With the tank six units below him he stays off. Clicking the tank puts the hero on foot,
        // and that turns him on.
        Scenes.Tank.transform.position = k.transform.position - new Vector3(0, 6, 0);
        Host.Run(0.5f);
        Assert.False(Play.Get<bool>(k, "On"));
        Host.Click(Scenes.Tank);
        Host.Run(0.5f);
        Assert.True(Play.Get<bool>(k, "On"));
        // His challenge closed, the fight: both sides hurt (his dash's box strikes, leaving its blast), and his dashes end
        // beside the hero.
        Assert.Equal(100010, UI_NpcSay.NpcSay_Num);
        UI_NpcSay.NpcSay_on = false;
        float far = 0;
        // Seventy runs of 0.2 s give 14 s of fighting while recording the farthest Kaluo gets from
        // the player; the final check requires under 8 units.
        for (int i = 0; i < 70; i++) { Host.Run(0.2f); far = Math.Max(far, To(k, Game.Player_V3)); }
        Assert.True(Player_1.Human_Hp < 1000);
        Assert.Contains(Host.Objects, g => g.name == "baozha(Clone)");
        Assert.True(Play.Get<int>(k, "Hp") < 12000);
        Assert.True(far < 8, far + "");
        // His death opens talk 100014.
        Play.Set(k, "Hp", 0);
        Host.Step();
        Assert.True(UI_NpcSay.NpcSay_on);
        Assert.Equal(100014, UI_NpcSay.NpcSay_Num);
        UI_NpcSay.NpcSay_on = false;

        // Reloads the field for the cow part. Killing all three cows opens talk 10 and sets
        // Boss_on.
        Play.Playing(Scenes.FieldEnemies);
        var cows = Host.Objects.Select(g => g.GetComponent<Npc_cow>()).Where(c => c != null).ToList();
        Assert.Equal(3, cows.Count);
        foreach (Npc_cow cow in cows) Play.Set(cow, "Hp", 0);
        Host.Run(0.5f);
        Assert.True(UI_NpcSay.NpcSay_on);
        Assert.Equal(10, UI_NpcSay.NpcSay_Num);
        Assert.True(Game.Boss_on);
    }

    // On the start's map: kill task 8's scouts stand north of the field as spawn markers, which wait for the task;
    // driving north through the talks that set it brings out all three, each marker once, and their three kills move
    // the task on.
    [Fact]
    public void DrivingNorthOfLadoBringsOutTheThreeScoutsOfKillTask8()
    {
        Play.Playing(Scenes.StartParts, () =>
        {
            // The setup callback gives Play.Playing the save state this run needs: the Lado town
            // flag, the OutDian_Num value and main task 1.
            PlayerPrefs.SetInt("Town_Save_Lado", 1); PlayerPrefs.SetInt("OutDian_Num", 10000); PlayerPrefs.SetInt("Task_Main_ID", 1);
        });
        foreach (int talk in new[] { 20003, 20004 })
        {
            // Drives north for up to 3000 frames until a talk opens. Each of the two talks must
            // arrive in order, with no scouts out yet.
            for (int i = 0; i < 3000 && !UI_NpcSay.NpcSay_on; i++) { EasyJoystick.HostMove(Vector2.up); Host.Step(); }
            EasyJoystick.HostRelease();
            Assert.Equal(talk, UI_NpcSay.NpcSay_Num);
            Assert.Equal(0, Live<Npc_gemasixiao>());
            // Clicks through the talk, taking the first choice whenever it is shown.
            while (UI_NpcSay.NpcSay_on) { UICamera.Click(Scenes.SayXuan1.activeInHierarchy ? Scenes.SayXuan1 : Scenes.SayNext); Play.Steps(2); }
        }
        Assert.Equal(8, PlayerPrefs.GetInt("Task_Main_ID", 0));
        // After task 8 is set, driving north continues until three scouts exist. Two more seconds
        // pass, and then no more than three may be present.
        for (int i = 0; i < 1000 && Live<Npc_gemasixiao>() < 3; i++) { EasyJoystick.HostMove(Vector2.up); Host.Step(); }
        EasyJoystick.HostRelease();
        Host.Run(2f);
        var scouts = Host.Objects.Select(g => g.GetComponent<Npc_gemasixiao>()).Where(c => c != null).ToList();
        Assert.Equal(3, scouts.Count);
        Assert.All(scouts, s => Assert.True(To(s, Game.Player_V3) < 60));
        foreach (Npc_gemasixiao s in scouts) Play.Set(s, "Hp", 0);
        Host.Step();
        // Killing all three scouts moves the main task from 8 to 9.
        Assert.Equal(9, PlayerPrefs.GetInt("Task_Main_ID", 0));
    }

    [Fact]
    public void NpcInstantiateClonesEachTypeAndThePlaceholderForUnknownOnes()
    {
        Play.Playing();
        for (int i = 1; i < 30; i++)
        {
            // Indices 23 and 29 are skipped; every other index from 1 to 28 must add exactly one
            // object of the matching Scenes.NpcTypes type.
            if (i == 23 || i == 29) continue;
            int n = Host.Objects.Count(g => g.GetComponent(Scenes.NpcTypes[i]) != null);
            Npc_all.Npc_Instantiate(i, Game.Player_V3 + new Vector3(0, 40, 0));
            Assert.Equal(n + 1, Host.Objects.Count(g => g.GetComponent(Scenes.NpcTypes[i]) != null));
        }
        int all = Host.Objects.Length;
        // An unknown index such as 99 adds one object with no MonoBehaviour on it; this check
        // takes the new object to be the last one in Host.Objects.
        Npc_all.Npc_Instantiate(99, new Vector3(0, 40, 0));
        Assert.Equal(all + 1, Host.Objects.Length);
        Assert.Equal(0, Host.Objects.Last().GetComponents<Component>().Count(c => c is MonoBehaviour));
    }

    [Fact]
    public void SpawnMarkerSpawnsOnceAfterItsTimeOrOnALoop()
    {
        Play.Playing();
        var once = Scenes.Obj("Marker", null, typeof(Scene_autoInstantiate)).GetComponent<Scene_autoInstantiate>();
        // The first marker fires once after one second, placed 60 units up. The second marker
        // loops on the same one-second period.
        once.Obj = Scenes.NpcTemplates[1]; once.timerMax = 1;
        once.transform.position = new Vector3(0, 60, 0);
        var loop = Scenes.Obj("Marker", null, typeof(Scene_autoInstantiate)).GetComponent<Scene_autoInstantiate>();
        loop.Obj = Scenes.NpcTemplates[2]; loop.timerMax = 1; loop.isLoop = true;
        Host.Run(0.9f);
        Assert.Equal(0, Live<Npc_ant_1>() + Live<Npc_ant_2>());
        // By 3.1 s the single marker has made one ant_1, while the looping marker has made three
        // ant_2, one for each period elapsed.
        Host.Run(2.2f);
        Assert.Equal(1, Live<Npc_ant_1>());
        Assert.Equal(3, Live<Npc_ant_2>());
    }
}
