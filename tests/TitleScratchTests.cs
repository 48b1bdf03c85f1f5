using UnityEngine;
using Xunit;
public class TitleScratchTests
{
    static void Log(string s) => System.IO.File.AppendAllText("diag.txt", s + "\n");
    [Fact]
    public void Diag()
    {
        Play.Playing(Scenes.TitleSave, () =>
        {
            PlayerPrefs.SetInt("User_Num", 1); PlayerPrefs.SetInt("OutDian_Num", 1);
            PlayerPrefs.SetInt("Town_Num_human", 2); PlayerPrefs.SetInt("OutDian_Num_human", 1);
        });
        Log($"user={Game.User_Num} od={Game.OutDian_Num} town={UI_fire.Town_name} hero={Scenes.Hero.transform.position} tank={Scenes.Tank.transform.position} f={GameObject.Find("OutDian_1")?.transform.position}");
        UI_2Jdk_Hotel.InDream(1);
        Host.Run(1.5f);
        Log($"user={Game.User_Num} od={Game.OutDian_Num} town={UI_fire.Town_name} dream={Scenes.Dream.transform.position} hero={Scenes.Hero.transform.position}");
        Host.Run(60f);
        Log($"saved user={PlayerPrefs.GetInt("User_Num",-1)} od={PlayerPrefs.GetInt("OutDian_Num",-1)} gt={PlayerPrefs.GetFloat("Game_timer",0)}");
        Player_2.Hp = 0;
        for (int i = 0; i < 10; i++) { Host.Run(0.2f);
        Log($"user={Game.User_Num} od={Game.OutDian_Num} town={UI_fire.Town_name} dream={Scenes.Dream.transform.position} hero={Scenes.Hero.transform.position} hp={Player_2.Hp} dead={Player_2.Dead}"); }
    }
}
