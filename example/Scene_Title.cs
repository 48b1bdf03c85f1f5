// Scene parts for saving and continuing: the dream's place (town 84, spawn point 176), away from the town.
using UnityEngine;

public static partial class Scenes
{
    public static void TitleSave()
    {
        var dream = Obj("梦境", null);
        dream.transform.position = new Vector3(100, 0, 0);
        Obj("OutDian_176", dream);
    }
}
