// Scene parts for saving and continuing: the settings page's manual save button, the dream town's spawn point.
using UnityEngine;

public static partial class Scenes
{
    public static GameObject SaveButton;

    public static void TitleSave()
    {
        SaveButton = Obj("Button_Save", Hud, typeof(UIButton), typeof(UI_2Jdk_AboutApp));
        SaveButton.GetComponent<UI_2Jdk_AboutApp>().Num = 2;
        var dream = Obj("梦境", null);
        dream.transform.position = new Vector3(100, 0, 0);
        Obj("OutDian_176", dream);
    }
}
