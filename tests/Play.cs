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
        FreshStatics();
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

    // A new launch of the game: every static field of the game's scripts back to its value before any ran.
    static System.Collections.Generic.List<(FieldInfo f, object v)> statics;
    static void FreshStatics()
    {
        if (statics == null)
        {
            statics = new System.Collections.Generic.List<(FieldInfo, object)>();
            foreach (Type t in typeof(Game).Assembly.GetTypes())
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                    if (!f.IsLiteral && !f.IsInitOnly) statics.Add((f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null)));
            }
        }
        foreach (var (f, v) in statics) f.SetValue(null, v is Array a ? a.Clone() : v);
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
