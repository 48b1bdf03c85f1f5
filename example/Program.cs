// The start: plays Unity's part. Loads the title scene, types the name, starts, and plays the first seconds.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string name = args.Length > 0 ? args[0] : "Hunter";
        Scenes.Install();
        Host.LoadScene("title");
        Host.Run(1f);
        Console.WriteLine("title: " + Host.ActiveScene);
        Scenes.NameInput.value = name;
        Host.Step();
        UICamera.Click(Scenes.ConfirmButton);
        Host.Run(1f);
        Console.WriteLine("name: " + Player.Name);
        UICamera.Click(Scenes.StartButton);
        for (int i = 0; i < 2000 && Host.ActiveScene == "title"; i++) Host.Step();
        Console.WriteLine("scene: " + Host.ActiveScene);
    }
}
