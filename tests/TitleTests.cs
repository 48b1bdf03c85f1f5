/*
 * Drives the title, loading, relift and playing scenes by stepping the host and clicking through
 * UICamera, then checks PlayerPrefs, tween factors and static game flags. Each test first sets the
 * saved preferences through Play.Reset or Play.Playing and only then loads a scene, because the
 * scene reads those preferences when it starts. Until polls a condition between fixed steps and
 * fails the test if the condition never holds. StartFromTitle chains loading the title, pressing
 * start and waiting for the scene to change.
 */
using UnityEngine;
using Xunit;

// Title and name entry, loading, death and revive, saving and continuing.
public class TitleTests
{
    /// <summary>
    /// Looked up again on every use, so these see the objects of whichever scene is loaded at that
    /// moment rather than an object held from an earlier scene.
    /// </summary>
    static UI_Start StartUi => GameObject.Find("UI_Start").GetComponent<UI_Start>();
    static UILabel LoadingLabel => GameObject.Find("UI_loading").GetComponent<UI_loading>().Text;

    /// <summary>
    /// Steps in 0.02-second increments until done holds or the time runs out, so 10 seconds is
    /// about 500 steps. The last assert makes a timeout fail the test instead of letting it go on.
    /// </summary>
    static void Until(System.Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.02f) Host.Step();
        Assert.True(done());
    }

    // The player relaunches the game and presses start on the title.
    static void StartFromTitle()
    {
        Host.LoadScene("title");
        Host.Run(0.5f);
        Assert.True(UICamera.Click(Scenes.StartButton));
        // The wait is for the title to be left, not for a given scene, so this returns on relift
        // as well as on playing.
        Until(() => Host.ActiveScene != "title", 10f);
    }

    [Fact]
    public void FirstRunWipesTheSaveAsksTheNameAndStartLoadsAfterFiveSecondsOfWhite()
    {
        // Reset comes first so that Gold is the only saved value the title sees; Name_save stays
        // unset, which the test treats as a first run.
        Play.Reset();
        PlayerPrefs.SetInt("Gold", 500);
        Host.LoadScene("title");
        Host.Run(1.5f);
        // A Gold of 500 reading back as 0 shows the title cleared the save because no name was
        // saved.
        Assert.Equal(0, PlayerPrefs.GetInt("Gold", 0));
        // A tweenFactor of 1 means the name panel has tweened fully in; with the field still
        // empty, confirm refuses the click.
        Assert.Equal(1f, StartUi.Panel_Input_Name.GetComponent<TweenPosition>().tweenFactor);
        Assert.False(UICamera.Click(Scenes.ConfirmButton));

        Scenes.NameInput.value = "阿尔法";
        // One step lets the input's new value reach the confirm button before the click.
        Host.Step();
        Assert.True(UICamera.Click(Scenes.ConfirmButton));
        Host.Run(1.5f);
        Assert.Equal("阿尔法", Player.Name);
        Assert.Equal("阿尔法", PlayerPrefs.GetString("Name", ""));
        Assert.Equal(1, PlayerPrefs.GetInt("Name_save", 0));
        // Once confirmed, the name panel has tweened back out (0) and the start button in (1).
        Assert.Equal(0f, StartUi.Panel_Input_Name.GetComponent<TweenPosition>().tweenFactor);
        Assert.Equal(1f, StartUi.Button_Start.GetComponent<TweenPosition>().tweenFactor);

        Assert.True(UICamera.Click(Scenes.StartButton));
        // At 4.8 s the white sprite is fully opaque, a second start click is refused and playing
        // is not yet requested; by 5.2 s it is, so the request falls between those two times.
        Host.Run(4.8f);
        Assert.Equal(1f, StartUi.Sprite_Baidi.GetComponent<TweenAlpha>().tweenFactor);
        Assert.False(UICamera.Click(Scenes.StartButton));
        Assert.NotEqual("playing", Host.RequestedScene);
        Host.Run(0.4f);
        Assert.Equal("playing", Host.RequestedScene);
    }

    [Fact]
    public void NamedSaveIsKeptAndShowsTheStartButtonAtOnce()
    {
        Play.Reset();
        // Name_save 1 marks a named save, so Gold is kept and the name panel is skipped.
        PlayerPrefs.SetInt("Name_save", 1);
        PlayerPrefs.SetInt("Gold", 500);
        Host.LoadScene("title");
        Host.Run(1.5f);
        Assert.Equal(500, PlayerPrefs.GetInt("Gold", 0));
        Assert.Equal(0f, StartUi.Panel_Input_Name.GetComponent<TweenPosition>().tweenFactor);
        Assert.Equal(1f, StartUi.Button_Start.GetComponent<TweenPosition>().tweenFactor);
    }

    [Fact]
    public void LoadingCountsToOneHundredBeforeThePlayingSceneIsLetIn()
    {
        Play.Reset();
        PlayerPrefs.SetInt("Name_save", 1);
        Host.LoadScene("title");
        Host.Run(0.5f);
        UICamera.Click(Scenes.StartButton);
        Until(() => Host.RequestedScene == "playing", 6f);
        // One percent a frame (the first frame shows two), then the scene is let in.
        UILabel label = LoadingLabel;
        Assert.Equal("[ Loading...2% ]", label.text);
        // The label starts at 2% and rises by one per step. Steps 3 to 100 take 98 more, the title
        // stays active through all of them, and only the step after 100% switches to playing.
        for (int shown = 3; shown <= 100; shown++)
        {
            Assert.Equal("title", Host.ActiveScene);
            Host.Step();
            Assert.Equal("[ Loading..." + shown + "% ]", label.text);
        }
        Assert.Equal("title", Host.ActiveScene);
        Host.Step();
        Assert.Equal("playing", Host.ActiveScene);
    }

    [Theory]
    [InlineData(1, "relift")]
    [InlineData(2, null)]
    public void TitleLoadGoesToReliftAfterADeathAndNowhereOnAnOddFlag(int deadSave, string scene)
    {
        Play.Reset();
        PlayerPrefs.SetInt("Name_save", 1);
        PlayerPrefs.SetInt("Dead_save", deadSave);
        Host.LoadScene("title");
        Host.Step();
        // The loader is started by setting its static flag one step after the title loads, without
        // pressing start.
        UI_loading.on = true;
        Host.Run(3f);
        Assert.False(UI_loading.on);
        Assert.Equal(scene ?? "title", Host.ActiveScene);
    }

    [Fact]
    public void TankDeathTurnsGreyAndTheNextStartRevivesThroughTheShocks()
    {
        // Player_Sp 1 leaves the tank with one point of armour. The test then waits up to 30 s for
        // Game.Dead after Spawn(1) places something three units above the player.
        Play.Playing(save: () => PlayerPrefs.SetInt("Player_Sp", 1));
        Scenes.Spawn(1, Game.Player_V3 + new Vector3(0, 3, 0));
        Until(() => Game.Dead, 30f);
        Assert.True(Player.Dead);
        Assert.Equal(1, PlayerPrefs.GetInt("Dead_save", 0));
        var grey = Scenes.Cam.GetComponent<BlackWhite_Shader>();
        // 1.1 s after the death the camera's BlackWhite_Shader is on at full grey (amount 1).
        Host.Run(1.1f);
        Assert.True(grey.enabled);
        Assert.Equal(1f, grey.grayScaleAmount);

        // Because Dead_save is 1, start leads to relift, and relift is given up to 60 s to hand
        // back to playing.
        StartFromTitle();
        Assert.Equal("relift", Host.ActiveScene);
        Until(() => Host.ActiveScene == "playing", 60f);
        Host.Run(1f);
        // Reading with a default of 1 makes a missing key fail, so 0 shows the flag was written
        // back.
        Assert.Equal(0, PlayerPrefs.GetInt("Dead_save", 1));
        Assert.False(Game.Dead);
        Assert.False(Scenes.Cam.GetComponent<BlackWhite_Shader>().enabled);
        // Sp above 1 and equal to Sp_max shows the revive refilled the armour rather than keeping
        // the saved 1.
        Assert.True(Player.Sp > 1 && Player.Sp == Player.Sp_max);
    }

    [Fact]
    public void HeroDeathOnFootAlsoCountsAndSavesFullHealthForTheRevive()
    {
        // User_Num 1 with Human_Hp 1 starts the game on foot at one hit point.
        Play.Playing(save: () => { PlayerPrefs.SetInt("User_Num", 1); PlayerPrefs.SetInt("Human_Hp", 1); });
        Scenes.Spawn(1, Game.Player_V3 + new Vector3(0, 3, 0));
        Until(() => Game.Dead, 30f);
        Host.Step();
        // On foot Player.Dead stays false, yet Dead_save and GameOver_save are both 1, and
        // Human_Hp is already saved at Human_HpMax for the revive.
        Assert.False(Player.Dead);
        Assert.Equal(1, PlayerPrefs.GetInt("Dead_save", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("GameOver_save", 0));
        Assert.Equal(Player_1.Human_HpMax, PlayerPrefs.GetInt("Human_Hp", 0));
    }

    [Fact]
    public void ReliftRevivesOnTheLuckyShockAndKeepsTheBestCount()
    {
        Play.Reset();
        PlayerPrefs.SetInt("Dead_save", 1);
        Host.LoadScene("relift");
        var relift = GameObject.Find("UI_Relift").GetComponent<UI_Relift>();
        // Play.Get reads UI_Relift's fields by name; Hit is recorded at the moment temp reaches 2.
        Until(() => Play.Get<int>(relift, "temp") == 2, 60f);
        int hits = Play.Get<int>(relift, "Hit");
        // Playing is requested between 7.9 and 8.1 s after that moment. Hit has not changed since,
        // so that is the count stored as HitMax.
        Host.Run(7.9f);
        Assert.NotEqual("playing", Host.RequestedScene);
        Host.Run(0.2f);
        Assert.Equal("playing", Host.RequestedScene);
        Assert.Equal(hits, Play.Get<int>(relift, "Hit"));
        Assert.Equal(hits, PlayerPrefs.GetInt("HitMax", 0));

        // A stored best of 99 survives a second full 10 s relift run, so a lower count does not
        // overwrite it.
        PlayerPrefs.SetInt("HitMax", 99);
        Host.LoadScene("relift");
        Host.Run(10f);
        Assert.Equal(99, PlayerPrefs.GetInt("HitMax", 0));
    }

    // The tank is left in the field, the hero walks on into 藤树村 and saves; start comes back there, in town,
    // with the tank parked where it was left.
    [Fact]
    public void ManualSaveThenSaveAndQuitAndStartComesBackInTownWithTheTankParked()
    {
        // The first delegate adds scene parts and the second writes preferences before play
        // starts; Town_Save_Lado 1 marks 拉多镇 as a known town.
        Play.Playing(() => { Scenes.MenuPages(); Scenes.Services(); Scenes.TitleSave(); }, () => PlayerPrefs.SetInt("Town_Save_Lado", 1));
        Game_ToScene.ToScene(2, 1, 0, 1);  // through a door into the field, in the tank
        Host.Run(2f);
        Assert.Equal(new Vector3(0, 30, 0), Scenes.Tank.transform.position);
        // Clicking the tank and stepping once come before the on-foot door call, so the tank stays
        // at (0, 30, 0).
        Host.Click(Scenes.Tank);
        Host.Step();
        Game_ToScene.ToScene(92, 200, 1, 1);  // on foot through a door into 藤树村
        Host.Run(2f);
        Assert.True(UICamera.Click(Scenes.MenuOpenButton));
        Play.Steps(2);
        Assert.True(UICamera.Click(Scenes.MenuClose));    // out of town
        // The menu is opened and closed once first, and closing it leaves Game.InTown false; the
        // save made on the next visit must still bring the game back in town.
        Assert.False(Game.InTown);
        Assert.True(UICamera.Click(Scenes.MenuOpenButton));
        Host.Step();
        // MenuTabs[99] opens the page whose AboutButtons[2] saves and whose [4] saves and quits.
        // The save copies Game_timer into Save_timer.
        Assert.True(UICamera.Click(Scenes.MenuTabs[99]));
        Play.Steps(3);
        Assert.True(UICamera.Click(Scenes.AboutButtons[2]));
        float saved = Game.Save_timer;
        Assert.True(saved > 0 && saved == Game.Game_timer);
        Assert.True(UICamera.Click(Scenes.AboutButtons[4]));
        Play.Steps(3);
        Assert.Equal("title", Host.ActiveScene);

        Assert.True(UICamera.Click(Scenes.StartButton));
        Until(() => Host.ActiveScene == "playing", 10f);
        Host.Run(1.5f);
        // Continuing restores on-foot mode, the town, InTown and the parked tank. Save_timer
        // equals the value saved before quitting, and Game_timer has not gone back.
        Assert.Equal(1, Game.User_Num);
        Assert.Equal("藤树村", UI_fire.Town_name);
        Assert.True(Game.InTown);
        Assert.Equal(new Vector3(0, 30, 0), Scenes.Tank.transform.position);
        Assert.Equal(saved, Game.Save_timer);
        Assert.True(Game.Game_timer >= saved);
    }

    [Fact]
    public void DreamIsNeverSavedAsThePlaceToContinueAndItsEndReturnsToTheSavedSpawnOnFoot()
    {
        // The preferences place the hero on foot at spawn 1, with human town 2 and human spawn 1.
        Play.Playing(Scenes.TitleSave, () =>
        {
            PlayerPrefs.SetInt("User_Num", 1); PlayerPrefs.SetInt("OutDian_Num", 1);
            PlayerPrefs.SetInt("Town_Num_human", 2); PlayerPrefs.SetInt("OutDian_Num_human", 1);
        });
        Assert.Equal(new Vector3(0, 30, 0), Scenes.Hero.transform.position);
        // InDream(1) moves play to the dream at (100, 0, 0). During 60 s there Game_timer is
        // saved, yet User_Num and OutDian_Num in the preferences stay 1.
        UI_2Jdk_Hotel.InDream(1);
        Host.Run(1.5f);
        Assert.Equal(new Vector3(100, 0, 0), Scenes.Dream.transform.position);
        Host.Run(60f);
        Assert.True(PlayerPrefs.GetFloat("Game_timer", 0) >= 60f);
        Assert.Equal(1, PlayerPrefs.GetInt("User_Num", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("OutDian_Num", 0));

        Player_2.Hp = 0;  // the dream fight is lost: 2 s of slow motion, then back
        Host.Run(2.5f);
        // 2.5 s after the loss the hero is back on foot at (0, 30, 0), and Dead_save stays 0, so
        // losing the dream fight is not a death.
        Assert.Equal(1, Game.User_Num);
        Assert.Equal(new Vector3(0, 30, 0), Scenes.Hero.transform.position);
        Assert.Equal(0, PlayerPrefs.GetInt("Dead_save", 0));
    }
}
