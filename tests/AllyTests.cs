/*
 * Each test builds a playing scene with Play.Playing, either directly or through Joined for a
 * companion already saved on the team, advances time with Host.Run and Host.Step, drives talks and
 * buttons through UI_NpcSay statics and clicks, and asserts on game statics and PlayerPrefs. Count
 * and Most find live objects in Host.Objects by name prefix, and Dist measures only x and y. Saved
 * keys such as Apc_Nina_on, the feel values and Gold are both set up in the save lambdas and
 * checked as the results.
 */
using UnityEngine;
using Xunit;

// The allies: companions, the pet dog, the other field allies, the hunter rank.
public class AllyTests
{
    static void Extras() { Scenes.Talk(); Scenes.Allies(); }
    /// <summary>
    /// Opens talk num by setting UI_NpcSay's statics directly, then steps once.
    /// </summary>
    static void Talk(int num) { UI_NpcSay.NpcSay_on = true; UI_NpcSay.NpcSay_Num = num; Host.Step(); }
    static void Tap(GameObject b) { Assert.True(UICamera.Click(b)); Host.Step(); Host.Step(); }
    static float Dist(GameObject a, Vector3 b) { Vector3 d = a.transform.position - b; return Mathf.Sqrt(d.x * d.x + d.y * d.y); }
    /// <summary>
    /// Peak count of objects with the prefix over the given seconds, one step per 0.02 s of the
    /// loop.
    /// </summary>
    static int Most(string name, float seconds)
    {
        int most = 0;
        for (float t = 0; t < seconds; t += 0.02f) { Host.Step(); most = System.Math.Max(most, Count(name)); }
        return most;
    }
    static int Count(string name) => System.Array.FindAll(Host.Objects, g => g.name.StartsWith(name)).Length;

    [Fact]
    public void NinaJoinsFromHerTalkTakesSlotOneFollowsFightsAndRetreatsAtZeroHp()
    {
        // The save marks Boss_Apostle9 killed before talk 9011 is opened.
        Play.Playing(Extras, () => PlayerPrefs.SetInt("Boss_Apostle9_Kill", 1));
        Talk(9011);
        // Next, Next, first choice: she joins and Apc_Nina_on becomes 1.
        Tap(Scenes.SayNext); Tap(Scenes.SayNext); Tap(Scenes.SayXuan1);
        Assert.Equal(1, PlayerPrefs.GetInt("Apc_Nina_on", 0));
        Host.Run(1f);
        var moto = Scenes.Team.Apc_NinaMoto_obj;
        Assert.True(moto.activeSelf);
        Assert.Equal("尼娜", Game.Apc1_name);
        // Slot one's position, Game.Apc1_V3, follows her motorbike.
        Assert.Equal(moto.transform.position, Game.Apc1_V3);

        Scenes.Tank.transform.position += new Vector3(8, 0, 0);
        // far is taken right after the tank moves 8 units; in 3 s she must close at least 2 of
        // that gap.
        float far = Dist(moto, Scenes.Tank.transform.position);
        Host.Run(3f);
        Assert.True(Dist(moto, Game.Player_V3) < far - 2, Dist(moto, Game.Player_V3) + " " + far);

        var ant = Scenes.Spawn(1, Game.Player_V3 + new Vector3(0, 6, 0));
        int shells = 0;
        // Steps until the ant loses its "Npc" tag or 100 steps pass, keeping the peak count of her
        // bullets; losing the tag is the test's sign that the ant was killed.
        for (int i = 0; i < 100 && ant.CompareTag("Npc"); i++) { Host.Step(); shells = System.Math.Max(shells, Count("Apc_NinaMoto_Bullet")); }
        Assert.True(shells > 0);
        Assert.NotEqual("Npc", ant.tag);

        // Enemy shells wear her down: at Hp 0 she leaves the team, frees the slot and likes you less.
        var shell = Scenes.Bullet("Npc_Shell", "Npc", "Zhupao", "Npc_Zhupao_Hit");
        shell.GetComponent<Bullet_Fly>().Atk_Num = 100000;
        // Each shell carries attack 100000, so a few suffice; up to 30 are dropped on her, 3 steps
        // apart, until she is inactive.
        for (int i = 0; i < 30 && moto.activeSelf; i++) { Object.Instantiate(shell, moto.transform.position, Quaternion.identity); Play.Steps(3); }
        Assert.False(moto.activeSelf);
        Host.Run(0.5f);
        // Her leaving clears slot one to Null_V3, sets Apc_Nina_on to 0, leaves her feel at 75 and
        // saves the bike's Hp as 18000.
        Assert.Equal(Game.Null_V3, Game.Apc1_V3);
        Assert.Equal(0, PlayerPrefs.GetInt("Apc_Nina_on", 1));
        Assert.Equal(75, PlayerPrefs.GetInt("Apc_Nina_feel", 0));
        Assert.Equal(18000, PlayerPrefs.GetInt("Apc_NinaMoto_Hp", 0));
    }

    // A continued game with a companion saved on the team.
    static void Joined(string on) { Play.Playing(Extras, () => PlayerPrefs.SetInt(on, 1)); Host.Run(1f); }

    [Fact]
    public void LouisStrikeWaitsForTheTappedPointThenCoolsDown()
    {
        Joined("Apc_Louis_on");
        Assert.True(Scenes.Team.Apc_LouisTank_obj.activeSelf);
        Scenes.Spawn(1, Game.Player_V3 + new Vector3(0, 10, 0));
        Host.Run(0.5f);
        Assert.True(Game.IsFire);

        // The skill tap waits for a target: TagSkill_on is set and no strike exists yet.
        Assert.True(UICamera.Click(Scenes.Team.UI_apc1_skill_on_tip));
        Host.Run(0.5f);
        Assert.True(UI_button_move.TagSkill_on);
        Assert.Equal(0, Count("Louis_Strike"));
        // The tap at 75% of the screen must place the strike at that world point with z set to 0,
        // and target mode ends.
        Input.mousePosition = new Vector3(Screen.width * 0.75f, Screen.height * 0.75f, 0);
        Vector3 at = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Assert.True(Host.Click(Scenes.TapLayer));
        Host.Step();
        var strike = System.Array.Find(Host.Objects, g => g.name.StartsWith("Louis_Strike"));
        Assert.Equal(new Vector3(at.x, at.y, 0), strike.transform.position);
        Assert.False(UI_button_move.TagSkill_on);

        // A second call inside the 60 s cooldown finds no skill button and is refused if asked.
        Host.Run(0.5f);
        Assert.False(Scenes.Team.UI_apc1_skill_on_tip.activeInHierarchy);
        // Forcing UI_apc1_skill_on inside the cooldown does not reopen target mode, and
        // UI_apc1_skill_can stays false.
        Game_Team.UI_apc1_skill_on = true;
        Host.Run(0.5f);
        Assert.False(UI_button_move.TagSkill_on);
        Assert.False(Game_Team.UI_apc1_skill_can);
    }

    [Fact]
    public void OwnedPetIsNamedInTheRenameWindowLevelsGoesToTheCallAndComesWhenTapped()
    {
        Play.Playing(Extras, () => { PlayerPrefs.SetInt("User_Pet_Num", 1); PlayerPrefs.SetInt("Pet_Exp", 1600); });
        var dog = Scenes.Team.GetComponent<Game_Pet>().Pet_obj;
        var rename = Scenes.ReNameWindow.GetComponent<UI_3Jdk_ReName>();
        Assert.False(dog.activeSelf);
        Assert.True(Host.Click(Scenes.Tank));
        // Three steps after the click, User_Num is 1 and the dog stands at the hero with the
        // rename panel open.
        Play.Steps(3);
        Assert.Equal(1, Game.User_Num);
        Assert.True(dog.activeSelf);
        Assert.True(Dist(dog, Game.Player_V3) < 0.5f);
        Assert.True(rename.Panel.activeSelf);
        rename.Input_name.value = "小黑";
        // The typed name is saved when OK is tapped; Pet_Exp falls from 1600 to 100 as Pet_Lv
        // reaches 2.
        Tap(Scenes.ReNameOk);
        Assert.Equal("小黑", PlayerPrefs.GetString("Pet_Name", ""));
        Assert.False(rename.Panel.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("Pet_Lv", 0));
        Assert.Equal(100, PlayerPrefs.GetInt("Pet_Exp", 0));

        // Left behind, it runs to the spot that calls it; tapped, it comes back to the hero.
        Vector3 call = dog.transform.position + new Vector3(4, 0, 0);
        Scenes.CallPet.transform.position = call;
        Scenes.Hero.transform.position += new Vector3(0, -6, 0);
        // The hero moves 6 units down, leaving the dog behind; up to 1000 steps let it reach
        // within 0.3 of the call spot.
        for (int i = 0; i < 1000 && Dist(dog, call) > 0.3f; i++) Host.Step();
        Assert.True(Dist(dog, call) < 0.5f, Dist(dog, call) + "");
        Assert.True(Host.Click(dog));
        Host.Run(9f);
        Assert.True(Dist(dog, Game.Player_V3) < 0.8f, Dist(dog, Game.Player_V3) + "");
    }

    [Fact]
    public void AKillThatLevelsAGoodHunterGivesRankNameAndTitleOnTheStatsPage()
    {
        // Hunter_Lv 3 with 899 exp and GaE 70; before any kill the power name reads "--".
        Play.Playing(() => { Scenes.MenuPages(); }, () => { PlayerPrefs.SetInt("Hunter_Lv", 3); PlayerPrefs.SetInt("Hunter_exp", 899); PlayerPrefs.SetInt("Hunter_GaE", 70); });
        Assert.Equal("--", Game_Hunter.Hunter_power_name);
        Assert.Equal("正义的骑士", Game_Hunter.Hunter_name);
        Scenes.Spawn(1, Game.Player_V3 + new Vector3(0, 9, 0));
        // Steps until the first hunter kill, then half a second; the kill lifts the level from 3
        // to 4 and sets title 201, which changes both names.
        for (int i = 0; i < 2000 && Player_1.Hunter_KillNum == 0; i++) Host.Step();
        Host.Run(0.5f);
        Assert.Equal(4, Game_Hunter.Hunter_lv);
        Assert.Equal(201, Player_1.Title_ID);
        Assert.Equal("正义的荒野骑士", Game_Hunter.Hunter_name);
        Assert.Equal("下等蝼蚁", Game_Hunter.Hunter_power_name);

        // Opens menu page 6 through its statics; two steps fill the labels checked below.
        UI_fire.UI_open = true; UI_2Jdk.on = true; UI_2Jdk.UI_2jdk_Num = 6;
        Host.Step(); Host.Step();
        var page = Scenes.Menu2Jdk.Panel_Human.GetComponent<UI_2Jdk_Human>();
        Assert.Equal("正义的荒野骑士", page.Label_Hunter_name.text);
        Assert.Equal("Lv.4", page.Label_Hunter_lv.text);
        Assert.Equal("1", page.Label_Hunter_kill.text);
        Assert.Equal("下等蝼蚁", page.Label_Hunter_power.text);
        Assert.Equal(140, page.Tip_GaE.transform.localPosition.x);
    }

    [Fact]
    public void NinasFeelChangeLeavesLukasAloneAndAtLowFeelSheLeavesAtTheMinuteCheck()
    {
        Joined("Apc_Nina_on");
        // Taking 30 from Nina leaves her at 50, so she stood at 80, and Luka stays at 100.
        Game_Team.Feel("尼娜", -30);
        Assert.Equal(50, PlayerPrefs.GetInt("Apc_Nina_feel", 0));
        Assert.Equal(100, PlayerPrefs.GetInt("Apc_Luka_feel", 0));
        // Taking 200 from Luka stops at 0 rather than going negative; Nina is unchanged.
        Game_Team.Feel("卢卡", -200);
        Assert.Equal(0, Game_Team.Apc_Luka_feel);
        Assert.Equal(50, Game_Team.Apc_Nina_feel);

        // Taking 45 more leaves Nina at 5; she stays on until the minute check, then leaves and
        // frees slot one.
        Game_Team.Feel("尼娜", -45);
        Assert.True(Scenes.Team.Apc_NinaMoto_obj.activeSelf);
        Host.Run(60f);
        Assert.False(Scenes.Team.Apc_NinaMoto_obj.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Apc_Nina_on", 1));
        Assert.Equal(Game.Null_V3, Game.Apc1_V3);
    }

    [Fact]
    public void LukasRepairTankMendsThePlayersArmour()
    {
        Joined("Apc_Luka_on");
        Assert.True(Scenes.Team.Apc_LukaTank_obj.activeSelf);
        Player.Sp = Player.Sp_max - 300;
        Host.Run(6f);
        // Starting 300 below max, at least 15 must be restored within 6 s.
        Assert.True(Player.Sp >= Player.Sp_max - 285, Player.Sp + "/" + Player.Sp_max);
    }

    [Fact]
    public void TheThiefOnFootEitherGivesThePoorOrRobsTheRichThenVanishes()
    {
        Play.Playing(() => { Extras(); Scenes.FieldAllies(); }, () => { PlayerPrefs.SetInt("User_Num", 1); PlayerPrefs.SetInt("Gold", 50000); });
        var thief = Scenes.Thief;
        // The thief is moved onto the hero and then 3 units away on alternate steps until Gold
        // changes, at most 40 times.
        for (int i = 0; i < 40 && PlayerPrefs.GetInt("Gold", 0) == 50000; i++)
        {
            thief.transform.position = Game.Player_V3; Host.Step();
            thief.transform.position = Game.Player_V3 + new Vector3(3, 0, 0); Host.Step();
        }
        // At 50000 gold exactly 500 is taken; a further touch takes no more, and 8 s later the
        // thief is gone.
        Assert.Equal(49500, PlayerPrefs.GetInt("Gold", 0));
        thief.transform.position = Game.Player_V3; Host.Step();
        Assert.Equal(49500, PlayerPrefs.GetInt("Gold", 0));
        Host.Run(8f);
        Assert.True(thief == null);
    }

    [Fact]
    public void TheTurretFiresOnlyAtAnEnemyInItsRangeAndTheMineBlowsUnderAnEnemyNotThePlayer()
    {
        Play.Playing(() => { Extras(); Scenes.FieldAllies(); });
        Scenes.Turret.transform.position = Game.Player_V3 + new Vector3(-3, 0, 0);
        Scenes.Mine.transform.position = Game.Player_V3;
        // The turret is 3 units left of the hero and the mine under him; with no enemy, no turret
        // shell is fired and the player's tank does not set off the mine.
        Assert.Equal(0, Most("Turret_Shell", 2f));
        Assert.True(Scenes.Mine != null);

        var ant = Scenes.Spawn(1, Game.Player_V3 + new Vector3(-3, 12, 0));
        // An ant 12 units up is out of the turret's reach although the fight has begun; moved to 5
        // units above the turret, it draws shells.
        Assert.Equal(0, Most("Turret_Shell", 1f));
        Assert.True(Game.IsFire);
        ant.transform.position = Scenes.Turret.transform.position + new Vector3(0, 5, 0);
        Assert.True(Most("Turret_Shell", 1.5f) > 0);

        Scenes.Turret.SetActive(false);
        Scenes.Mine.transform.position += new Vector3(0, -40, 0);   // out of the tank's fire
        var ant2 = Scenes.Spawn(1, Scenes.Mine.transform.position);
        Host.Run(1f);
        Assert.True(Scenes.Mine != null);
        // Hp is read after one second, before the blast, so the drop checked below comes from the
        // blast.
        int hp = Play.Get<int>(ant2.GetComponent<Npc_ant_1>(), "Hp");
        // The peak is exactly one blast, and the mine is gone afterwards.
        Assert.Equal(1, Most("Mine_baozha", 1f));
        Assert.True(Scenes.Mine == null);
        Assert.InRange(hp - Play.Get<int>(ant2.GetComponent<Npc_ant_1>(), "Hp"), 300, 600);   // the blast's own attack
    }
}
