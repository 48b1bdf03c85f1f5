// The start: plays Unity's part. Loads the title scene, types the name, starts, and plays the first seconds.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string name = args.Length > 0 ? args[0] : "Hunter";
        Scenes.Install();
        // Playing's build calls Extras last, so it must be set before the scene loads for the
        // start's full map to be built.
        Scenes.Extras = Scenes.StartParts;
        Host.LoadScene("title");
        Host.Run(1f);
        Console.WriteLine("title: " + Host.ActiveScene);
        Scenes.NameInput.value = name;
        Host.Step();
        UICamera.Click(Scenes.ConfirmButton);
        Host.Run(1f);
        Console.WriteLine("name: " + Player.Name);
        UICamera.Click(Scenes.StartButton);
        // Steps until the title scene is left, at most 2000 times, so a start that never switches
        // still ends and prints "title".
        for (int i = 0; i < 2000 && Host.ActiveScene == "title"; i++) Host.Step();
        Console.WriteLine("scene: " + Host.ActiveScene);
        Host.Run(2f);
        Console.WriteLine("at: " + UI_fire.Town_name + " " + Game.Player_V3);

        // A giant ant ahead: drive toward it and let the guns work.
        Scenes.Spawn(1, Game.Player_V3 + new Vector3(0, 9, 0));
        // Tip clones can stay in Host.Objects for several steps; the set prints each TextMesh's
        // text only once.
        var seen = new System.Collections.Generic.HashSet<TextMesh>();
        for (int i = 0; i < 1500; i++)
        {
            // Pushes north toward the ant 9 units ahead for steps 0 to 49, releases at step 50,
            // then leaves the tank still for the remaining 1449 steps.
            if (i < 50) EasyJoystick.HostMove(new Vector2(0, 1)); else if (i == 50) EasyJoystick.HostRelease();
            Host.Step();
            foreach (GameObject o in Host.Objects)
                if (o.name == "Tip(Clone)" && seen.Add(o.GetComponent<TextMesh>())) Console.WriteLine("tip: " + o.GetComponent<TextMesh>().text);
        }
        Console.WriteLine("enemy panel: " + Scenes.Hud.GetComponent<UI_fire>().Npc_Name_label.text + " " + Scenes.Hud.GetComponent<UI_fire>().Npc_Hp_label.text);
        Console.WriteLine("gold: " + PlayerPrefs.GetInt("Gold", 0) + "  exp: " + Player_1.Hunter_exp + "  kills: " + Player.Kill_Num);
    }
}
