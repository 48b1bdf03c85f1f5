using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class JmapDebugTests
{
    readonly ITestOutputHelper o;
    public JmapDebugTests(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Dbg() { string log = ""; Dbg2(ref log); }
    void Dbg2(ref string log)
    {
        Play.Playing(Scenes.Travel);
        log += ("tank " + Scenes.Tank.transform.position + " tag " + Scenes.Tank.tag + " speed " + Play.Get<float>(Scenes.Tank.GetComponent<Player>(), "Move_Speed")) + "\n";
        for (int i = 0; i < 40; i++) { EasyJoystick.HostMove(Vector2.up); Host.Step(); }
        log += ("tank " + Scenes.Tank.transform.position) + "\n";
        Play.Playing(Scenes.FogIsland, () => { PlayerPrefs.SetInt("User_Num", 1); PlayerPrefs.SetInt("Items_Bait", 1); PlayerPrefs.SetInt("Items_FishingRod", 1); });
        log += ("hero " + Scenes.Hero.transform.position + " tag " + Scenes.Hero.tag + " " + Game.User_Num) + "\n";
        for (int i = 0; i < 50; i++) { EasyJoystick.HostMove(Vector2.up); Host.Step(); }
        log += "hero " + Scenes.Hero.transform.position;
        var f = Scenes.Fishing.GetComponent<Map_FogGame_Fishing>();
        log += " get " + Play.Get<bool>(f, "Get_on") + " can " + Play.Get<bool>(f, "Can_on") + " fire " + Game.IsFire + " text " + UI_fire.Tip_War_text + " r " + Scenes.Hero.GetComponent<CircleCollider2D>().radius;
        Assert.Fail(log);
    }
}
