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
        Play.Playing(Scenes.TankParts, () =>
        {
            PlayerPrefs.SetInt("Town_Save_Lado", 1);
            PlayerPrefs.SetInt("Fupao7_Have", 1); PlayerPrefs.SetInt("Fupao_Num", 7);
            PlayerPrefs.SetInt("Cpu7_Have", 1); PlayerPrefs.SetInt("Cpu_Num", 7);
        });
        var zb = Scenes.Tank.GetComponent<ZB_All>();
        var hood = zb.Player_Cpu7.GetComponent<ZB_Player_Cpu7>().AT_all;
        o.WriteLine($"cpu7 {zb.Player_Cpu7.transform.position} hood {hood.transform.position} {hood.activeInHierarchy} {hood.GetComponent<ZB_Player_Cpu7_obj>() != null} {hood.GetComponent<CircleCollider2D>().radius} {ZB_Player_Cpu7.Hp} cpu {Player_Cpu.Cpu_Num} {Player_Cpu.Use_OK}");
        GameObject t = Scenes.Bullet("Shell", "Npc", "Zhupao", "Npc_Zhupao_Hit");
        var s = Object.Instantiate(t, Scenes.Tank.transform.position + new Vector3(2, 0, 0), Quaternion.Euler(0, 0, 90));
        for (int i = 0; i < 10; i++) { Host.Step(); o.WriteLine($"{s.transform.position} hp {ZB_Player_Cpu7.Hp} sp {Player.Sp} an {hood.GetComponent<ZB_Player_Cpu7_obj>().AThood_an.CurrentState} {s.tag}"); }

        Play.Playing(Scenes.TankParts);
        Host.Click(Scenes.Tank); Play.Steps(2);
        Player_1.Human_Hp = 100;
        var box = Scenes.ItemBox(Scenes.Hero.transform.position + new Vector3(-1.5f, 0, 0));
        for (int i = 0; i < 30; i++) { EasyJoystick.HostMove(new Vector2(1, 0)); Host.Step(); if (i % 5 == 0) o.WriteLine($"hero {Scenes.Hero.transform.position} {Scenes.Hero.tag} box {box?.transform.position} {box?.tag} hp {Player_1.Human_Hp} {Game.Apc_buff_hpup}"); }
    }
}
