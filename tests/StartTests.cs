using UnityEngine;
using Xunit;

// The start (example/): from the title, through loading, into the game and a first kill.
public class StartTests
{
    [Fact]
    public void TitleNameStartLoadsThePlayingSceneAndAKillPays()
    {
        Play.Reset();
        Scenes.Extras = Scenes.StartParts;
        Host.LoadScene("title");
        Host.Run(0.5f);
        Scenes.NameInput.value = "阿尔法";
        Host.Step();
        Assert.True(UICamera.Click(Scenes.ConfirmButton));
        Host.Step();
        Assert.Equal("阿尔法", PlayerPrefs.GetString("Name", ""));
        Assert.True(UICamera.Click(Scenes.StartButton));
        for (int i = 0; i < 1000 && Host.ActiveScene == "title"; i++) Host.Step();
        Assert.Equal("playing", Host.ActiveScene);
        Host.Run(1f);
        Scenes.Spawn(1, Game.Player_V3 + new Vector3(0, 9, 0));
        Host.Run(25f);
        Assert.True(PlayerPrefs.GetInt("Hunter_KillNum", 0) >= 1);
        Assert.True(PlayerPrefs.GetInt("Gold", 0) > 0);
    }
}
