// Test helpers: each test starts the program as the start does, from a clean save, one scene at a time.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // A fresh host and an empty save; the next scene load builds its scene.
    public static void Reset(int seed = 1)
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(seed);
        Scenes.Extras = null;
        Scenes.Install();
    }

    // The "playing" scene as a continued game (a name saved), run until its first frames are done.
    public static void Playing(Action extras = null, Action save = null)
    {
        Reset();
        PlayerPrefs.SetInt("Name_save", 1);
        PlayerPrefs.SetString("Name", "测试");
        save?.Invoke();
        Scenes.Extras = extras;
        Host.LoadScene("playing");
        Host.Run(1.5f);
    }

    public static void Steps(int n) { for (int i = 0; i < n; i++) Host.Step(); }

    // A private field or property of a game script, read or written as the test needs.
    public static T Get<T>(object o, string name)
    {
        var t = o.GetType();
        var f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        return (T)(f != null ? f.GetValue(o) : t.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(o));
    }
    public static void Set(object o, string name, object v) =>
        o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).SetValue(o, v);
}
