// The scenes, built in code as the scene files would hold them: the host loads them by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Registers Load as the host's scene loader, so each scene the host asks for by name is built
    /// by the matching method below.
    /// </summary>
    public static void Install() => Host.SceneLoader = Load;

    public static void Load(string name)
    {
        // Any name other than these three builds nothing and raises no error.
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
        // Passing false keeps the new object's local position, rotation and scale at their
        // defaults, so it sits at its parent's origin rather than keeping a world position.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (Type t in comps) go.AddComponent(t);
        // Fill runs over every component now on the object, including its Transform and any the
        // engine added to satisfy a RequireComponent, not just the requested types.
        foreach (Component c in go.GetComponents<Component>()) Fill(c);
        return go;
    }

    /// <summary>
    /// Unlike Obj, only the one new component is filled; components already on the object are left
    /// as they are.
    /// </summary>
    public static T Add<T>(GameObject go) where T : Component { T c = go.AddComponent<T>(); Fill(c); return c; }

    // A prefab: held out of the scene, cloned by the game.
    public static GameObject Template(string name, params Type[] comps)
    {
        var go = new GameObject(name);
        // Same build as Obj without a parent; the object goes to Host.MakeTemplate before any
        // component is added to it.
        Host.MakeTemplate(go);
        foreach (Type t in comps) go.AddComponent(t);
        foreach (Component c in go.GetComponents<Component>()) Fill(c);
        return go;
    }

    // What a scene file hands a component: each unset public GameObject or engine-component field gets a fresh
    // child named after the field (arrays get Slots of them), carrying the components the game asks of it.
    public static int Slots = 12;
    public static void Fill(Component c)
    {
        // Own runs before the assembly check below, so it also runs for components whose fields
        // are not filled.
        Own(c);
        // Components whose type is defined in the same assembly as GameObject get no fields
        // filled.
        if (c == null || c.GetType().Assembly == typeof(GameObject).Assembly) return;
        // Only public instance fields are considered; properties and non-public fields stay as
        // they are.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (t.IsArray && Fillable(t.GetElementType()))
            {
                var a = (Array)f.GetValue(c);
                // An array that already holds at least one element is kept; only a null or empty
                // array is replaced.
                if (a != null && a.Length > 0) continue;
                a = Array.CreateInstance(t.GetElementType(), Slots);
                // With Slots at 12, a field named Items gets children Items_0 to Items_11, each
                // built by Fresh under that name.
                for (int i = 0; i < Slots; i++) a.SetValue(Fresh(c, f.Name + "_" + i, t.GetElementType()), i);
                f.SetValue(c, a);
            }
            else if (Fillable(t) && (f.GetValue(c) as UnityEngine.Object) == null)
                f.SetValue(c, Fresh(c, f.Name, t));
        }
    }

    /// <summary>
    /// Fields typed as a component from any other assembly are not fillable and stay null.
    /// </summary>
    static bool Fillable(Type t) => t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly);

    static object Fresh(Component owner, string name, Type t)
    {
        var go = new GameObject(name);
        go.transform.SetParent(owner.transform, false);
        // The kit is looked up by the child's full name; for example a field named Light gets a
        // child Light carrying an Animator and an AudioSource, each passed through Quiet.
        if (Kit.TryGetValue(name, out Type[] kit)) foreach (Type k in kit) Quiet(go.AddComponent(k));
        if (t == typeof(GameObject)) return go;
        if (t == typeof(Transform)) return go.transform;
        // Looking first with GetComponent reuses a component of type t that the kit already added
        // instead of adding a second one.
        Component c = go.GetComponent(t) ?? go.AddComponent(t);
        Quiet(c);
        return c;
    }

    // Engine components that the game's scripts ask of their own object.
    static void Own(Component c)
    {
        // Drag is set only on a Rigidbody2D already present on the object when this line runs.
        if (c != null && Drag.TryGetValue(c.GetType().Name, out float d) && c.GetComponent<Rigidbody2D>() is Rigidbody2D rb) rb.drag = d;
        if (c == null || !OwnKit.TryGetValue(c.GetType().Name, out Type[] kit)) return;
        // Each kit type is added only if the object lacks one, so filling the same component twice
        // adds nothing more.
        foreach (Type k in kit) if (c.gameObject.GetComponent(k) == null) Quiet(c.gameObject.AddComponent(k));
    }

    // A tween in a scene file waits for its PlayForward.
    static void Quiet(Component c) { if (c is UITweener tw) tw.enabled = false; }

    /// <summary>
    /// Child name to the component types Fresh adds to a fresh child of that name, written as
    /// space-separated name:Type,Type entries for Table.
    /// </summary>
    static readonly Dictionary<string, Type[]> Kit = Table(
        "Power_heidi:SpriteRenderer tuowei3:TrailRenderer Yun_2_2:SpriteRenderer RWtank_1:SpriteRenderer " +
        "button_Buy7:UIButton Yun_1_1:SpriteRenderer Tip_Relift_bai:TweenAlpha EasyTouch_size:EasyJoystick " +
        "Light:Animator,AudioSource Top_Command_an:Animator Yun_3_1:SpriteRenderer Button_Start:TweenPosition " +
        "BG_top_1:SpriteRenderer Panel_Input_Name:TweenPosition Yun_2_1:SpriteRenderer Sleep_Heidi:TweenAlpha " +
        "base:Rigidbody2D,TweenPosition,UIButton Yun_3_2:SpriteRenderer Text_obj:TextMesh " +
        "Tip_Relift_Line1:TweenAlpha button_Buy4:UIButton Yun_1_2:SpriteRenderer Sprite_Baidi:TweenAlpha " +
        "door_obj:Collider2D Tip_Relift_Line2:TweenAlpha Tag_button:UIButton button_Buy1:UIButton " +
        "Tank_di:SpriteRenderer tuowei4:TrailRenderer Tank_top:SpriteRenderer CdTop:UISprite Time_tip:TextMesh " +
        "Tank_dead_top1:SpriteRenderer button_Buy2:UIButton tuowei1:TrailRenderer " +
        "Skill2_ball_obj:Collider2D,Rigidbody2D BG_2:SpriteRenderer Text_winner:TextMesh " +
        "Tank_dead_top:SpriteRenderer button_Buy5:UIButton Button_Use:UIButton di:TrailRenderer " +
        "tuowei2:TrailRenderer Hit_box:CircleCollider2D Top_Temula_an:Animator RWtank_2:SpriteRenderer " +
        "button_Buy6:UIButton Tip_Relift_Down:TweenPosition Paotai1_Text:TextMesh Tip_Relift_Up:TweenPosition " +
        "Tank_top2:SpriteRenderer obj:SpriteRenderer,TextMesh Tank_dead_top2:SpriteRenderer Effect_Camera:Camera " +
        "button_Buy3:UIButton Paotai2_Text:TextMesh Text_tip:TextMesh Tank_top1:SpriteRenderer " +
        "Tank_dead_di:SpriteRenderer BG_1:SpriteRenderer BG_top_2:SpriteRenderer");
    /// <summary>
    /// Script type name to the component types Own adds to that script's object when missing, in
    /// the same format as Kit.
    /// </summary>
    static readonly Dictionary<string, Type[]> OwnKit = Table(
        "UI_Scene_Lift:UIButton Npc_Chomper:Rigidbody2D Npc_paotai_2:Rigidbody2D Bullet_Throw:Rigidbody2D " +
        "Map_NewGrey_Lift:AudioSource Npc_Boss_RageTank:Rigidbody2D Npc_Boss_Mouse:Rigidbody2D UIViewport:Camera " +
        "Apc_Nina:Rigidbody2D,TrailRenderer Bullet_Fly:Collider2D,Rigidbody2D Scene_door:SpriteRenderer " +
        "Player_2:Rigidbody2D Scene_langan:Collider2D UI_Scene_Transfer:UIButton BeHit_Num_move:TextMesh " +
        "Npc_Kaluo:Rigidbody2D,TrailRenderer UI_2Jdk_Hotel_button:UIButton Apc_dilei:AudioSource " +
        "Npc_Boss_Amoeba:Rigidbody2D Map_FogGame_Plant:CircleCollider2D,SpriteRenderer " +
        "Map_MonsterTunnel_Bullet:Rigidbody2D UI_NpcSay:UIButton Apc_Louis:Rigidbody2D,TrailRenderer " +
        "Apc_Kaluo:TrailRenderer Npc_Boss_Artillery_power:Rigidbody2D Npc_DreamGuard_2:Rigidbody2D " +
        "Bullet_Track:Rigidbody2D Apc_NinaMoto:Rigidbody2D UI_2Jdk_Train:TweenPosition MainCamera:Camera " +
        "UI_2Jdk_TankRepair_button:UIButton Npc_dilei:AudioSource Scene_inUiColseSound:AudioSource " +
        "Npc_paotai_1:Rigidbody2D Lock_tip:SpriteRenderer UI_2Jdk_AboutApp:TweenPosition " +
        "UI_2Jdk_Transfer:TweenPosition UI_2Jdk_Hunter_button:UIButton UI_2Jdk_TankSupply_button:UIButton " +
        "Npc_Boss_StarAnt:Rigidbody2D UI_2Jdk_TaskList_button:UIToggle UI_Start_button:UIButton " +
        "UI_2Jdk_TankReform_button:UIButton Bullte_AddForce:Rigidbody2D UI_PlayGame_FrogRace_button:UIButton " +
        "UI_2Jdk_Items_button:UIButton Npc_Boss_GarbageLord:Rigidbody2D");

    // The drag of the bodies that the scripts move by velocity (dashes, charges, rolls), which ends each move.
    static readonly Dictionary<string, float> Drag = new Dictionary<string, float> { ["Player_2"] = 5, ["Npc_Kaluo"] = 3,
        ["Apc_Kaluo"] = 3, ["Npc_Boss_StarAnt"] = 2, ["Npc_Boss_RageTank"] = 1, ["Npc_DreamGuard_2"] = 3, ["Apc_Nina"] = 3,
        ["Apc_Louis"] = 3, ["Apc_NinaMoto"] = 3 };

    /// <summary>
    /// Later entries with a repeated name replace earlier ones, and an entry without a colon makes
    /// kv[1] throw.
    /// </summary>
    static Dictionary<string, Type[]> Table(string s)
    {
        var d = new Dictionary<string, Type[]>();
        foreach (string e in s.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = e.Split(':');
            // Collider2D becomes CircleCollider2D because the abstract base cannot be added; every
            // other name is looked up in the engine assembly as UnityEngine.Name first, then bare,
            // and a name found in neither leaves null in the array.
            d[kv[0]] = Array.ConvertAll(kv[1].Split(','), n => n == "Collider2D" ? typeof(CircleCollider2D) : Stand.GetType("UnityEngine." + n) ?? Stand.GetType(n));
        }
        return d;
    }
    static Assembly Stand => typeof(GameObject).Assembly;
}
