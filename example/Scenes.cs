// The scenes, built in code as the scene files would hold them: the host loads them by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    public static void Install() => Host.SceneLoader = Load;

    public static void Load(string name)
    {
        switch (name)
        {
            case "title": Title(); break;
            case "playing": Playing(); break;
            case "relift": Relift(); break;
        }
    }

    // A scene object with the given components, their unset public fields filled.
    public static GameObject Obj(string name, GameObject parent, params Type[] comps)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (Type t in comps) go.AddComponent(t);
        foreach (Component c in go.GetComponents<Component>()) Fill(c);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component { T c = go.AddComponent<T>(); Fill(c); return c; }

    // A prefab: held out of the scene, cloned by the game.
    public static GameObject Template(string name, params Type[] comps)
    {
        var go = new GameObject(name);
        Host.MakeTemplate(go);
        foreach (Type t in comps) go.AddComponent(t);
        foreach (Component c in go.GetComponents<Component>()) Fill(c);
        return go;
    }

    // What a scene file hands a component: each unset public GameObject or engine-component field gets a fresh
    // child named after the field (arrays get Slots of them), carrying the components the game asks of it.
    public static int Slots = 32;
    public static void Fill(Component c)
    {
        if (c == null || c.GetType().Assembly == typeof(GameObject).Assembly) { Own(c); return; }
        Own(c);
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (t.IsArray && Fillable(t.GetElementType()))
            {
                var a = (Array)f.GetValue(c);
                if (a != null && a.Length > 0) continue;
                a = Array.CreateInstance(t.GetElementType(), Slots);
                for (int i = 0; i < Slots; i++) a.SetValue(Fresh(c, f.Name + "_" + i, t.GetElementType()), i);
                f.SetValue(c, a);
            }
            else if (Fillable(t) && (f.GetValue(c) as UnityEngine.Object) == null)
                f.SetValue(c, Fresh(c, f.Name, t));
        }
    }

    static bool Fillable(Type t) => t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly);

    static object Fresh(Component owner, string name, Type t)
    {
        var go = new GameObject(name);
        go.transform.SetParent(owner.transform, false);
        if (Kit.TryGetValue(name, out Type[] kit)) foreach (Type k in kit) Quiet(go.AddComponent(k));
        if (t == typeof(GameObject)) return go;
        if (t == typeof(Transform)) return go.transform;
        Component c = go.GetComponent(t) ?? go.AddComponent(t);
        Quiet(c);
        return c;
    }

    // Engine components that the game's scripts ask of their own object.
    static void Own(Component c)
    {
        if (c == null || !OwnKit.TryGetValue(c.GetType().Name, out Type[] kit)) return;
        foreach (Type k in kit) if (c.gameObject.GetComponent(k) == null) Quiet(c.gameObject.AddComponent(k));
    }

    // A tween in a scene file waits for its PlayForward.
    static void Quiet(Component c) { if (c is UITweener tw) tw.enabled = false; }

    static readonly Dictionary<string, Type[]> Kit = new Dictionary<string, Type[]>();
    static readonly Dictionary<string, Type[]> OwnKit = new Dictionary<string, Type[]>();
}
