// The "title" and "relift" scenes.
using UnityEngine;

public static partial class Scenes
{
    public static UIInput NameInput;
    public static GameObject StartButton, ConfirmButton;

    static void Title()
    {
        Host.Build(() =>
        {
            var ui = Obj("UI_Start", null, typeof(UI_Start));
            var start = ui.GetComponent<UI_Start>();
            // Button_Start is set here only because Obj filled UI_Start's unset public fields.
            StartButton = start.Button_Start.gameObject;
            Add<UI_Start_button>(StartButton).Num = 0;
            // The confirm button is made as a child of the name panel, and its script gets Num 1
            // where the start button's gets 0.
            ConfirmButton = Obj("Button_Queding", start.Panel_Input_Name.gameObject, typeof(UIButton));
            var confirm = Add<UI_Start_button>(ConfirmButton);
            confirm.Num = 1;
            NameInput = confirm.Input_name;
            // The loader is given the scene name playing here, and relift in Relift.
            Obj("UI_loading", null, typeof(UI_loading)).GetComponent<UI_loading>().Name = "playing";
        });
    }

    static void Relift()
    {
        Host.Build(() =>
        {
            Obj("UI_Relift", null, typeof(UI_Relift));
            Obj("UI_loading", null, typeof(UI_loading)).GetComponent<UI_loading>().Name = "relift";
        });
    }
}
