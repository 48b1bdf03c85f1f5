using UnityEngine;
using Xunit;

public class AllyMoreTests
{
    [Fact]
    public void Probe()
    {
        Play.Playing(() => { Scenes.Talk(); Scenes.Allies(); Scenes.AlliesMore(); });
        Assert.Fail(Game.Player_V3 + " town " + Game.InTown + " tank " + Scenes.Tank.transform.position + " out " + Game.OutDian_Num + " safe " + Game.Safe_on + " task " + PlayerPrefs.GetInt("Task_Main_ID", 0));
    }
}
