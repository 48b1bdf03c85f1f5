// The dialogue panel of the "playing" scene and the talk zones a scene file places.
using UnityEngine;

public static partial class Scenes
{
    public static UI_NpcSay Say;
    public static GameObject SayNext, SayXuan1, SayXuan2, SayTabOff;

    // UI_NpcSay: the controller (Num 0) and its buttons Next, choice one, choice two and TabOff (Num 1-4),
    // the buttons under the panel so that they hide with it. The step effects are prefabs.
    public static void Talk()
    {
        var root = Obj("UI_NpcSay", null);
        var say = root.AddComponent<UI_NpcSay>();
        say.Say_obj = new GameObject[Slots];
        for (int i = 0; i < Slots; i++) say.Say_obj[i] = Template("Say_obj_" + i);
        Fill(say);
        Say = say;
        SayNext = TalkButton(say, say.Button_Next.gameObject, 1);
        SayXuan1 = TalkButton(say, say.Button_Xuan1.gameObject, 2);
        SayXuan2 = TalkButton(say, say.Button_Xuan2.gameObject, 3);
        SayTabOff = TalkButton(say, say.Button_TabOff, 4);
    }

    static GameObject TalkButton(UI_NpcSay say, GameObject b, int num)
    {
        b.transform.SetParent(say.Panel_NpcSay.transform, false);
        if (b.GetComponent<UIButton>() == null) b.AddComponent<UIButton>();
        b.AddComponent<UI_NpcSay>().Num = num;
        return b;
    }

    // A talk zone as a scene file places it: a trigger the player drives into, with its inspector values.
    public static NpcSay_on TalkZone(Vector3 at, int num, int task = 0, int feeder = 0, string save = null, int outDian = 0)
    {
        var go = Obj("NpcSay_on_" + num, null, typeof(CircleCollider2D), typeof(NpcSay_on));
        var c = go.GetComponent<CircleCollider2D>();
        c.isTrigger = true;
        c.radius = 1;
        go.transform.position = at;
        var z = go.GetComponent<NpcSay_on>();
        z.NpcSay_Num = num; z.Task_ID = task; z.FeederTask_ID = feeder; z.FeederTask_Save = save; z.OutDian = outDian;
        return z;
    }
}
