using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class TankDebugTests
{
    readonly ITestOutputHelper o;
    public TankDebugTests(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Dbg()
    {
        Play.Playing(Scenes.TankParts);
        var TankAt = Scenes.Tank.transform.position;
        GameObject ant = Scenes.Spawn(1, TankAt + new Vector3(0, 1.2f, 0));
        var r = Scenes.Reflector(TankAt + new Vector3(0, 3.4f, 0));
        Host.Step();
        GameObject s = Object.Instantiate(Scenes.Tank.GetComponent<Player>().Bullet_Zhupao, TankAt + new Vector3(0, 2.1f, 0), Quaternion.identity);
        for (int i = 0; i < 25; i++) { Host.Step(); o.WriteLine($"{s.transform.position} {s.tag} {s.GetComponent<Bullet_Fly>().Name} sp {Player.Sp} ant {ant.transform.position} {r.activeInHierarchy} {r.GetComponent<CircleCollider2D>().radius}"); }
    }
}
