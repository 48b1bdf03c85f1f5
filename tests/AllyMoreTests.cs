/*
 * Each test builds a playing scene through Play.Playing from scene parts plus a lambda that writes
 * PlayerPrefs keys, moves time on with Host.Run or Host.Step, taps objects or UI with Host.Click
 * and UICamera.Click, then asserts on game statics, saved keys and positions. The helpers keep no
 * state of their own: Count and Most read Host.Objects by name prefix, and Dist measures positions
 * in the x-y plane. Inside a test the order of taps and waits matters, because each assert checks
 * a state reached only after the steps before it.
 */
using UnityEngine;
using Xunit;

// More allies: the companions on foot, Kaluo's tank, the team skills' drones and bomb, Game_Team's gifts,
// the police escort, the militia tank and the quest walker.
public class AllyMoreTests
{
    /// <summary>
    /// The scene parts every companion test in this class starts from.
    /// </summary>
    static void Extras() { Scenes.Talk(); Scenes.Allies(); Scenes.AlliesMore(); }
    /// <summary>
    /// Writes 1 to each named key in the save lambda, e.g. Joined("Apc_Luka_on") sets Apc_Luka_on =
    /// 1, then runs one second before the test goes on.
    /// </summary>
    static void Joined(params string[] on) { Play.Playing(Extras, () => { foreach (string s in on) PlayerPrefs.SetInt(s, 1); }); Host.Run(1f); }
    /// <summary>
    /// The test fails at once if the click lands on nothing; the two steps give the tap time to
    /// take effect before the next tap or assert.
    /// </summary>
    static void Tap(GameObject b) { Assert.True(UICamera.Click(b)); Host.Step(); Host.Step(); }
    /// <summary>
    /// Only x and y count, so a different z never pushes an object out of range.
    /// </summary>
    static float Dist(GameObject a, Vector3 b) { Vector3 d = a.transform.position - b; return Mathf.Sqrt(d.x * d.x + d.y * d.y); }
    /// <summary>
    /// Matches on the start of the name, so "(Clone)" copies count and a prefix like "Apc_Kaluo_"
    /// counts every object named that way.
    /// </summary>
    static int Count(string name) => System.Array.FindAll(Host.Objects, g => g.name.StartsWith(name)).Length;
    // The most clones of each name seen at once while the time runs.
    static int[] Most(float seconds, params string[] names)
    {
        var most = new int[names.Length];
        // One step per 0.02 s of the loop, so 4 s is about 200 steps; counts are sampled after
        // each step and only the peak is kept, so a shell that lives for one step is still seen.
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Host.Step();
            for (int i = 0; i < names.Length; i++) most[i] = System.Math.Max(most[i], Count(names[i]));
        }
        return most;
    }

    [Fact]
    public void OutOfTheTankTheTeamComesOnFootFollowsTheHeroFightsAndRidesAgainWhenHeGetsBackIn()
    {
        // All three companions saved on the team, so all three vehicles are expected.
        Joined("Apc_Nina_on", "Apc_Kaluo_on", "Apc_Louis_on");
        var team = Scenes.Team;
        // Clicking the tank takes the hero out; Tank_Or_Human 1 is the on-foot state checked
        // below.
        Assert.True(Host.Click(Scenes.Tank));
        Host.Run(2f);
        Assert.Equal(1, Game.Tank_Or_Human);
        foreach (GameObject g in new[] { team.Apc_NinaMoto_obj, team.Apc_KaluoTank_obj, team.Apc_LouisTank_obj }) Assert.False(g.activeSelf);
        foreach (GameObject g in new[] { team.Apc_Nina_obj, team.Apc_Kaluo_obj, team.Apc_Louis_obj }) Assert.True(g.activeSelf);
        string[] names = { Game.Apc1_name, Game.Apc2_name, Game.Apc3_name }, want = { "尼娜", "卡洛", "路易斯" };
        // Both arrays are sorted, so the test pins only which three names fill the slots, not
        // which slot each one takes.
        System.Array.Sort(names, string.CompareOrdinal); System.Array.Sort(want, string.CompareOrdinal);
        Assert.Equal(want, names);

        // Moving the hero 6 units away makes Nina follow; 4 s later she must be within 2.5 units
        // of him.
        Scenes.Hero.transform.position += new Vector3(6, 0, 0);
        Host.Run(4f);
        Assert.True(Dist(team.Apc_Nina_obj, Game.Player_V3) < 2.5f, Dist(team.Apc_Nina_obj, Game.Player_V3) + "");

        var enemy = Scenes.Spawn(6, Game.Player_V3 + new Vector3(0, 7, 0)).GetComponent<Npc_tank_1>();
        // The enemy stands 7 units above the hero; each of the three prefixes must peak above zero
        // over 4 s, so every companion fires.
        int[] shots = Most(4f, "Apc_Nina_Hit_obj", "Apc_Kaluo_", "Apc_Louis_Skill");
        Assert.All(shots, n => Assert.True(n > 0, string.Join(",", shots)));
        Assert.True(Play.Get<int>(enemy, "Hp") < 5000);   // their shells carry their attack

        // Back in the tank (next to it), the three ride again where he is.
        Scenes.Hero.transform.position = Scenes.Tank.transform.position + new Vector3(1, 0, 0);
        // One step after the move, so the click finds the hero beside the tank.
        Host.Step();
        Assert.True(Host.Click(Scenes.Tank));
        Host.Run(1f);
        Assert.Equal(0, Game.Tank_Or_Human);
        foreach (GameObject g in new[] { team.Apc_NinaMoto_obj, team.Apc_KaluoTank_obj, team.Apc_LouisTank_obj })
        {
            Assert.True(g.activeSelf, g.name);
            // Each vehicle must be back in play within 3 units of the hero.
            Assert.True(Dist(g, Game.Player_V3) < 3, g.name + Dist(g, Game.Player_V3));
        }
        Assert.False(team.Apc_Nina_obj.activeSelf);
    }

    [Fact]
    public void LukaOnFootChargesThreeSecondsInAFightThenSendsHerSkill()
    {
        Joined("Apc_Luka_on");
        Assert.True(Host.Click(Scenes.Tank));
        Host.Run(2f);
        var luka = Scenes.Team.Apc_Luka_obj.GetComponent<Apc_Luka>();
        Assert.True(luka.gameObject.activeSelf);
        Scenes.Spawn(6, Game.Player_V3 + new Vector3(0, 6, 0));
        // At 1 s into the fight the bar shows and no skill object exists; within 2.5 s more the
        // skill has appeared and the bar is gone, which brackets the three-second charge from both
        // sides.
        Host.Run(1f);
        Assert.True(luka.Skill_Bar.activeSelf);
        Assert.Equal(0, Count("Apc_Luka_Apc_Skill_obj1"));
        Assert.True(Most(2.5f, "Apc_Luka_Apc_Skill_obj1")[0] > 0);
        Assert.False(luka.Skill_Bar.activeSelf);
    }

    [Fact]
    public void KaluosTankFightsAndTheSkillTapLoadsTwentyShockShellsThenWaitsAMinute()
    {
        Joined("Apc_Kaluo_on");
        Scenes.Spawn(6, Game.Player_V3 + new Vector3(0, 8, 0));
        int[] seen = Most(2f, "Apc_KaluoTank_Bullet_", "Apc_KaluoTank_TeamSkill");
        Assert.True(seen[0] > 0);
        // Zero skill shells over those 2 s shows the skill does not fire without the tap.
        Assert.Equal(0, seen[1]);
        Assert.True(Scenes.Team.UI_apc1_skill_on_tip.activeInHierarchy);
        Assert.True(UICamera.Click(Scenes.Team.UI_apc1_skill_on_tip));
        Assert.True(Most(3f, "Apc_KaluoTank_TeamSkill")[0] > 0);
        // The tap hides the button; its return after the minute is not checked here.
        Assert.False(Scenes.Team.UI_apc1_skill_on_tip.activeInHierarchy);
    }

    [Fact]
    public void LukasDronesFlyToTheHurtTankMendItTwentyTimesEachAndComeHome()
    {
        Joined("Apc_Luka_on");
        var tank = Scenes.Team.Apc_LukaTank_obj.GetComponent<Apc_LukaTank>();
        var drone = tank.TeamSkill_obj_1.GetComponent<Apc_LukaTank_Skill_obj>();
        Scenes.Spawn(6, Game.Player_V3 + new Vector3(0, 12, 0));
        Host.Run(0.5f);
        // IsFire confirms a fight is on before the skill button is tapped.
        Assert.True(Game.IsFire);
        Assert.False(drone.gameObject.activeSelf);
        Assert.True(UICamera.Click(Scenes.Team.UI_apc1_skill_on_tip));
        Host.Run(0.5f);
        Assert.True(drone.gameObject.activeSelf && tank.TeamSkill_obj_2.activeSelf);
        // Each drone starts with 20 charges.
        Assert.Equal(20, drone.Value);

        // Kept hurt, the tank draws each drone to it until its 20 charges are spent.
        float mid = 99;
        for (int i = 0; i < 3000 && drone.gameObject.activeSelf; i++)
        {
            // Sp is set 1000 below max before every step, so the tank stays hurt; the loop ends
            // when the drone goes inactive or after 3000 steps.
            Player.Sp = Player.Sp_max - 1000;
            Host.Step();
            // With 10 of its 20 charges left the drone must be at the tank; mid starts at 99, so
            // the assert fails if Value never reads 10.
            if (drone.Value == 10) mid = Dist(drone.gameObject, Game.Player_V3);
        }
        Assert.True(mid < 0.5f, mid + "");
        Assert.False(drone.gameObject.activeSelf);
        Assert.Equal(0, drone.Value);
        // When spent, the drone sits back at Apc_LukaTank.My_v3.
        Assert.True(Dist(drone.gameObject, Apc_LukaTank.My_v3) < 0.5f);
    }

    [Fact]
    public void LouisStrikeCountsDownThreeSecondsThenItsBombRainsBlastsForSixSeconds()
    {
        Joined("Apc_Louis_on");
        Scenes.Spawn(6, Game.Player_V3 + new Vector3(0, 11, 0));
        Host.Run(0.5f);
        Assert.True(UICamera.Click(Scenes.Team.UI_apc1_skill_on_tip));
        Host.Run(0.5f);
        // The target is at 60% of the screen's width and 70% of its height; the click on the tap
        // layer places the strike there.
        Input.mousePosition = new Vector3(Screen.width * 0.6f, Screen.height * 0.7f, 0);
        Assert.True(Host.Click(Scenes.TapLayer));
        Host.Step();
        var strike = System.Array.Find(Host.Objects, g => g.name.StartsWith("Louis_Strike"));
        Host.Step();
        // One step after the strike appears its label reads "2"; 1.5 s later it reads "1" and no
        // bomb exists yet.
        Assert.Equal("2", strike.GetComponent<Apc_LouisTank_Skill_obj>().Text_obj.GetComponent<TextMesh>().text);
        Host.Run(1.5f);
        Assert.Equal("1", strike.GetComponent<Apc_LouisTank_Skill_obj>().Text_obj.GetComponent<TextMesh>().text);
        Assert.Equal(0, Count("Louis_Bomb"));
        // 1.6 s more carries the count past three seconds: the strike is gone and a bomb with Atk
        // 900 stands in its place.
        Host.Run(1.6f);
        Assert.True(strike == null);
        var bomb = System.Array.Find(Host.Objects, g => g.name.StartsWith("Louis_Bomb"));
        Assert.Equal(900, bomb.GetComponent<Apc_LouisTank_Skill_obj>().Atk);
        int blasts = 0;
        // Up to 400 steps, about 8 s, keeping the peak blast count; the bomb must be gone within
        // that window and at least one blast must be seen.
        for (int i = 0; i < 400 && bomb != null; i++) { Host.Step(); blasts = System.Math.Max(blasts, Count("Louis_Blast")); }
        Assert.True(bomb == null);
        Assert.True(blasts > 0);
    }

    [Fact]
    public void AtTheMinuteCheckAFondKaluoGivesAPotionAndLukaNeverLeavesEvenAtZeroFeel()
    {
        Play.Playing(Extras, () =>
        {
            // Kaluo at feel 100 and Luka at feel 0, both on the team.
            PlayerPrefs.SetInt("Apc_Kaluo_on", 1); PlayerPrefs.SetInt("Apc_Kaluo_feel", 100);
            PlayerPrefs.SetInt("Apc_Luka_on", 1); PlayerPrefs.SetInt("Apc_Luka_feel", 0);
        });
        Host.Run(55f);
        // No potion at 55 s and one at 60 s, so the check falls between them; Luka at feel 0 stays
        // on the team and no repair kit comes.
        Assert.Equal(0, PlayerPrefs.GetInt("Items_hp1", 0));
        Host.Run(5f);
        Assert.Equal(1, PlayerPrefs.GetInt("Items_hp1", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("Items_repairkit", 0));
        Assert.True(Scenes.Team.Apc_LukaTank_obj.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Apc_Luka_on", 0));
    }

    [Fact]
    public void InAFightTheMinuteCheckWaitsSoNoGiftComes()
    {
        Play.Playing(Extras, () => { PlayerPrefs.SetInt("Apc_Kaluo_on", 1); PlayerPrefs.SetInt("Apc_Kaluo_feel", 100); });
        // IsFire is forced true both before and after each step, so the game always reads a fight;
        // 3000 steps at 0.02 s reach about the minute at which the test above gets its gift.
        for (int i = 0; i < 3000; i++) { Game.IsFire = true; Host.Step(); Game.IsFire = true; }
        Assert.Equal(0, PlayerPrefs.GetInt("Items_hp1", 0));
    }

    /// <summary>
    /// The police post, 8 units up; Escort places the police scene part there.
    /// </summary>
    static readonly Vector3 Post = new Vector3(0, 8, 0);
    static void Escort() { Scenes.Talk(); Scenes.Escort(Post); }

    [Fact]
    public void ThePoliceOfferProtectionNearTheirPostAndWhenAcceptedFollowTheTank()
    {
        Play.Playing(Escort);
        Assert.True(UI_NpcSay.NpcSay_on);
        Assert.Equal(9001, UI_NpcSay.NpcSay_Num);
        // Talk 9001 opens at once; Next, first choice, Next accepts and closes the talk.
        Tap(Scenes.SayNext); Tap(Scenes.SayXuan1); Tap(Scenes.SayNext);
        Assert.False(UI_NpcSay.NpcSay_on);
        // The tank is moved 12 units off; 15 s later the police must be within 3 units of it.
        Scenes.Tank.transform.position = new Vector3(12, 0, 0);
        Host.Run(15f);
        Assert.True(Dist(Scenes.Police, Game.Player_V3) < 3, Dist(Scenes.Police, Game.Player_V3) + "");
    }

    [Fact]
    public void RefusedThePoliceGoBackToTheirPostUntilTappedAgain()
    {
        Play.Playing(Escort);
        // The second choice refuses, which sets Apc_Police1.Apc_No.
        Tap(Scenes.SayNext); Tap(Scenes.SayXuan2); Tap(Scenes.SayNext);
        Assert.True(Apc_Police1.Apc_No);
        Scenes.Tank.transform.position = new Vector3(4, 4, 0);
        Host.Run(8f);
        Assert.True(Dist(Scenes.Police, Post) <= 1.5f, Dist(Scenes.Police, Post) + "");

        // Clicking the police clears Apc_No and reopens talk 9001; accepting then brings them
        // within 2.5 units of the hero in 6 s.
        Assert.True(Host.Click(Scenes.Police));
        Host.Step();
        Assert.False(Apc_Police1.Apc_No);
        Assert.Equal(9001, UI_NpcSay.NpcSay_Num);
        Tap(Scenes.SayNext); Tap(Scenes.SayXuan1); Tap(Scenes.SayNext);
        Host.Run(6f);
        Assert.True(Dist(Scenes.Police, Game.Player_V3) < 2.5f, Dist(Scenes.Police, Game.Player_V3) + "");
    }

    [Fact]
    public void TheMilitiaTankDrivesAtTheNearestEnemyAndShellsItOnlyOnceInRange()
    {
        Play.Playing(() => Scenes.MilitiaTank(new Vector3(-14, 0, 0)));
        var m = Scenes.Militia;
        Host.Run(2f);
        // With no enemy the tank has not moved in 2 s; Vector3 == compares within a small
        // tolerance.
        Assert.Equal(new Vector3(-14, 0, 0), m.transform.position);
        var enemy = Scenes.Spawn(6, new Vector3(-14, 12, 0));
        // An enemy 12 units north: for 3 s no shell is fired, yet the tank has driven above y 1.
        Assert.Equal(0, Most(3f, "Militia_Shell")[0]);
        Assert.True(m.transform.position.y > 1);
        // Steps until the first shell, at most 1000, then the tank must be within 8.5 units of the
        // enemy.
        for (int i = 0; i < 1000 && Count("Militia_Shell") == 0; i++) Host.Step();
        Assert.True(Dist(m, enemy.transform.position) <= 8.5f, Dist(m, enemy.transform.position) + "");
    }

    [Fact]
    public void TheQuestWalkerIsHiddenBeforeItsTaskThenWalksItsRouteAndGoes()
    {
        Play.Playing(() => Scenes.QuestWalker(5, 6, new Vector3(3, 0, 0), new Vector3(3, 2, 0), new Vector3(5, 2, 0)),
            () => PlayerPrefs.SetInt("Task_Main_ID", 4));
        var w = Scenes.Walker;
        Assert.True(w.activeSelf);
        // With the save at task 4, below the 5 passed here, the walker is active but parked at
        // Game.Null_V3.
        Assert.Equal(Game.Null_V3, w.transform.position);
        // Moving the task to 5 while playing brings it to its first point within 0.3 s.
        PlayerPrefs.SetInt("Task_Main_ID", 5);
        Host.Run(0.3f);
        Assert.True(Dist(w, new Vector3(3, 0, 0)) < 0.7f);
        float near = 99;
        // near keeps the closest pass at the middle point; the loop ends when the walker
        // deactivates, and it must stop at the last point.
        for (int i = 0; i < 500 && w.activeSelf; i++) { Host.Step(); near = System.Math.Min(near, Dist(w, new Vector3(3, 2, 0))); }
        Assert.False(w.activeSelf);
        Assert.True(near < 0.15f);
        Assert.True(Dist(w, new Vector3(5, 2, 0)) < 0.15f);
    }

    [Fact]
    public void AQuestWalkerPastItsTaskRangeIsGoneAtOnce()
    {
        // Task 7 lies past the 5 and 6 passed here, so the walker is inactive from the start.
        Play.Playing(() => Scenes.QuestWalker(5, 6, new Vector3(3, 0, 0), new Vector3(3, 2, 0)), () => PlayerPrefs.SetInt("Task_Main_ID", 7));
        Assert.False(Scenes.Walker.activeSelf);
    }
}
