/*
 * Handles a panel button click and can start the tank championship. OnClick opens UI 1000 when
 * Game.User_Num is 2; otherwise it uses thisNum to open or close the UI_fire panel. It then always
 * calls Game.Game_AllReTurn. Other code raises the static OpenGame_FrogRace_on flag, and
 * LateUpdate consumes it once to run OpenGame_FrogRace. That method opens UI_fire page 2, resets
 * the race timer and round, and clears player auto, lock and tip state.
 */
using UnityEngine;

/// <summary>
/// 打开界面按钮
/// </summary>
public class UI_open : MonoBehaviour
{
    public static bool OpenGame_FrogRace_on = false;

    public int thisNum;

    void Start()
    {
        // Resetting in Start drops any request raised before this object started.
        OpenGame_FrogRace_on = false;
    }

    private void LateUpdate()
    {
        if (OpenGame_FrogRace_on)
        {
            OpenGame_FrogRace_on = false;
            OpenGame_FrogRace();
        }
    }

    void OnClick()
    {
        switch (Game.User_Num)
        {
            case 2: UI_All.OpenOrClose_UI(1000, true); break;
            default:

                switch (thisNum)
                {
                    case 0: UI_fire.UI_open = true; UI_fire.UI_Num = 0; break;

                    case 1:
                        // thisNum 1 closes the panel and, while a game is running, also sets
                        // Game.ToOutDian_Off.
                        UI_fire.UI_open = false;
                        if (Game.InTown)
                            Game.InTown = false;

                        if (Game.PlayGame_on)
                        {
                            Game.InTown = false;
                            Game.OutDian_on = false;
                            Game.ToOutDian_Off = true;
                        }
                        break;
                }
                break;
        }


        Game.Game_AllReTurn();
    }

    //开启战车锦标赛
    void OpenGame_FrogRace()
    {
        UI_fire.UI_open = true;
        UI_fire.UI_Num = 2;
        Game.PlayGame_on = true;

        //开始战车锦标赛

        PlayGame_FrogRace.ReStart_on_timer = 10.0f;
        PlayGame_FrogRace.ReStart_on = true;
        PlayGame_FrogRace.Round = 0;

        Player.Lock_Tag_UI_on = false;//关闭锁定判断

        UI_fire.tip_on = false; UI_fire.tip_timer = 8.0f;//关闭提示

        Game.Boss_on = false;

        //让Player锁定不到战车
        Game.Near_ToNpc = 100000000;
        Game.Near_NpcV3 = Game.Null_V3;
        Game.Near_NpcName = string.Empty;

        Player.Autoing = false;
        Player_1.Autoing = false;
        Player_2.Autoing = false;

        Game.Stop = false;
        Game.Game_AllReTurn();
    }
}
