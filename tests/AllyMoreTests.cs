using UnityEngine;
using Xunit;

// More allies: the companions on foot, Kaluo's tank, the team skills' drones and bomb, Game_Team's gifts,
// the police escort, the militia tank and the quest walker.
public class AllyMoreTests
{
    static void Extras() { Scenes.Talk(); Scenes.Allies(); Scenes.AlliesMore(); }
    static void Joined(params string[] on) { Play.Playing(Extras, () => { foreach (string s in on) PlayerPrefs.SetInt(s, 1); }); Host.Run(1f); }
    static void Tap(GameObject b) { Assert.True(UICamera.Click(b)); Host.Step(); Host.Step(); }
    static float Dist(GameObject a, Vector3 b) { Vector3 d = a.transform.position - b; return Mathf.Sqrt(d.x * d.x + d.y * d.y); }
    static int Count(string name) => System.Array.FindAll(Host.Objects, g => g.name.StartsWith(name)).Length;
    // The most clones of each name seen at once while the time runs.
    static int[] Most(float seconds, params string[] names)
    {
        var most = new int[names.Length];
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
        Joined("Apc_Nina_on", "Apc_Kaluo_on", "Apc_Louis_on");
        var team = Scenes.Team;
        Assert.True(Host.Click(Scenes.Tank));
        Host.Run(2f);
        Assert.Equal(1, Game.Tank_Or_Human);
        foreach (GameObject g in new[] { team.Apc_NinaMoto_obj, team.Apc_KaluoTank_obj, team.Apc_LouisTank_obj }) Assert.False(g.activeSelf);
        foreach (GameObject g in new[] { team.Apc_Nina_obj, team.Apc_Kaluo_obj, team.Apc_Louis_obj }) Assert.True(g.activeSelf);
        Assert.Equal(new[] { "尼娜", "卡洛", "路易斯" }, new[] { Game.Apc1_name, Game.Apc2_name, Game.Apc3_name }.OrderBy());

        Scenes.Hero.transform.position += new Vector3(6, 0, 0);
        Host.Run(4f);
        Assert.True(Dist(team.Apc_Nina_obj, Game.Player_V3) < 2.5f, Dist(team.Apc_Nina_obj, Game.Player_V3) + "");

        Scenes.Spawn(6, Game.Player_V3 + new Vector3(0, 7, 0));
        int[] shots = Most(4f, "Apc_Nina_Hit_obj", "Apc_Kaluo_", "Apc_Louis_Skill");
        Assert.All(shots, n => Assert.True(n > 0, string.Join(",", shots)));

        // Back in the tank (next to it), the three ride again where he is.
        Scenes.Hero.transform.position = Scenes.Tank.transform.position + new Vector3(1, 0, 0);
        Host.Step();
        Assert.True(Host.Click(Scenes.Tank));
        Host.Run(1f);
        Assert.Equal(0, Game.Tank_Or_Human);
        foreach (GameObject g in new[] { team.Apc_NinaMoto_obj, team.Apc_KaluoTank_obj, team.Apc_LouisTank_obj })
        {
            Assert.True(g.activeSelf, g.name);
            Assert.True(Dist(g, Game.Player_V3) < 3, g.name + Dist(g, Game.Player_V3));
        }
        Assert.False(team.Apc_Nina_obj.activeSelf);
    }
}

static class Names
{
    public static string[] OrderBy(this string[] a) { var order = new[] { "尼娜", "卡洛", "路易斯", "卢卡" }; System.Array.Sort(a, (x, y) => System.Array.IndexOf(order, x) - System.Array.IndexOf(order, y)); return a; }
}
