/*
 * Drives one button of the bounty-hunter panel: each frame while UI_fire.UI_open is set it redraws
 * the label and enabled state from the static Game boss fields chosen by
 * UI_2Jdk_Hunter.Wanted_Num, and on click it shows a tip, pays a bounty or steps Wanted_Num. Num
 * picks the role: 0 is the action button for the current bounty, 1 steps back and 2 steps forward.
 * Each listed boss moves through three display states read from its Kill, WantedSave and Timer
 * fields: not yet killed, killed but unclaimed, and claimed. OnClick writes shared statics
 * (Wanted_Num, the WantedSave flags, ReTurn) that LateUpdate on every instance reads on the next
 * frame, so the buttons stay in step without referring to one another.
 */
using UnityEngine;

/// <summary>
/// Instances hold no reference to each other; a click on one reaches the others only through the
/// static fields it writes.
/// </summary>
public class UI_2Jdk_Hunter_button : MonoBehaviour
{
    //序列号，第几个button
    public int Num;
    //button字段
    public UILabel label_text;


    //判断点击后多长时间解锁
    private bool on = false;
    //刷新,延时计时器s
    private float timer = 0;

    /// <summary>
    /// LateUpdate runs after every Update in the frame, so it sees any change other scripts made to
    /// the Game boss fields and timers this frame before redrawing. While UI_fire.UI_open is false
    /// nothing is refreshed and the label and button keep what they last showed.
    /// </summary>
    private void LateUpdate()
    {
        
        
        if (UI_fire.UI_open)
        {

            if (on == true)
            {
                // Written before the role branches, so any branch below that sets isEnabled in
                // this same frame takes precedence over it.
                GetComponent<UIButton>().isEnabled = false;
                // Time.deltaTime makes the window independent of frame rate: at 60 fps about 30
                // frames pass before timer reaches 0.5.
                timer += Time.deltaTime;
                if (timer >= 0.5f)
                {
                    // Resetting to 0 rather than subtracting 0.5 drops the overshoot; a frame that
                    // ends at 0.52 starts the next window at 0, not 0.02.
                    timer = 0;
                    on = false;
                }
            }

            // Wanted_Num selects the bounty: 0 to 10 give eleven bosses and 30 one more. Any other
            // value matches no case, so the label and enabled state stay as they were.
            if (Num == 0)
            {
                switch (UI_2Jdk_Hunter.Wanted_Num)
                {
                    //boss1
                    case 0:

                        //打boss获取消息
                        if (Game.Boss_StarAnt_Kill == 0)
                        {
                            // The three checks are separate ifs, not else-ifs, so a later match
                            // overwrites an earlier one in the same frame; Kill 0 with WantedSave
                            // 1 shows the countdown because the third block runs last. If Kill is
                            // neither 0 nor 1 and WantedSave is 0, nothing matches.
                            label_text.text = "听取情报";
                            label_text.color = Color.white;
                            GetComponent<UIButton>().isEnabled = true;

                        }
                        //打boss获取领取奖金
                        if (Game.Boss_StarAnt_Kill == 1 && Game.Boss_StarAnt_WantedSave == 0)
                        {
                            label_text.text = "领奖金";
                            // Gold (red 1, green 0.8, blue 0) marks a bounty that can be claimed;
                            // white is used before the kill and grey after the claim.
                            label_text.color = new Color(1, 0.8f, 0);
                            GetComponent<UIButton>().isEnabled = true;

                        }
                        //领取奖金后删除，等待重生
                        if (Game.Boss_StarAnt_WantedSave == 1)
                        {
                            if (Game.Boss_StarAnt_Timer > 0)
                            {
                                // Minutes come from Timer / 60 % 60 and seconds from Timer % 60,
                                // each floored and padded to two digits: 125.7 gives 2.095 → "02"
                                // and 5.7 → "05", so "02:05". Whole hours are dropped, so 3725
                                // also reads "02:05"; the clamp keeps minutes between 0 and 59.
                                label_text.text = "重生时间: " + Mathf.Clamp(Mathf.Floor(Game.Boss_StarAnt_Timer / 60 % 60), 0, 59).ToString("00") + ":" + Mathf.Floor(Game.Boss_StarAnt_Timer % 60).ToString("00");

                            }

                            if (Game.Boss_StarAnt_Timer <= 0)
                            {
                                // At zero or below the text changes, but the grey colour and
                                // disabled state below still apply, as they do during the
                                // countdown.
                                label_text.text = "赏金首已出现";
                            }

                            // While WantedSave is 1 this block runs last and always leaves the
                            // button disabled; nothing in this class sets WantedSave back to 0.
                            label_text.color = new Color(0.4f, 0.4f, 0.4f);
                            GetComponent<UIButton>().isEnabled = false;

                        }
                        // Each case below repeats this pattern with another boss's Kill,
                        // WantedSave and Timer fields, with the same texts and colours.
                        break;

                    //boss2
                    case 1:

                        //打boss获取消息
                        if (Game.Boss_StoneRover_Kill == 0)
                        {
                            label_text.text = "听取情报";
                            label_text.color = Color.white;
                            GetComponent<UIButton>().isEnabled = true;

                        }
                        //打boss获取领取奖金
                        if (Game.Boss_StoneRover_Kill == 1 && Game.Boss_StoneRover_WantedSave == 0)
                        {
                            label_text.text = "领奖金";
                            label_text.color = new Color(1, 0.8f, 0);
                            GetComponent<UIButton>().isEnabled = true;

                        }

                        //领取奖金后删除，等待重生
                        if (Game.Boss_StoneRover_WantedSave == 1)
                        {
                            if (Game.Boss_StoneRover_Timer > 0)
                            {
                                // Timer 59.9: minutes Floor(0.998) = 0 → "00", seconds Floor(59.9)
                                // = 59 → "59", label ends "00:59".
                                label_text.text = "重生时间: " + Mathf.Clamp(Mathf.Floor(Game.Boss_StoneRover_Timer / 60 % 60), 0, 59).ToString("00") + ":" + Mathf.Floor(Game.Boss_StoneRover_Timer % 60).ToString("00");

                            }

                            if (Game.Boss_StoneRover_Timer <= 0)
                            {
                                label_text.text = "赏金首已出现";
                            }

                            label_text.color = new Color(0.4f, 0.4f, 0.4f);
                            GetComponent<UIButton>().isEnabled = false;

                        }
                        break;

                    //boss3
                    case 2:

                        //打boss获取消息
                        if (Game.Boss_DesertCrocodile_Kill == 0)
                        {
                            label_text.text = "听取情报";
                            label_text.color = Color.white;
                            GetComponent<UIButton>().isEnabled = true;

                        }

                        if (Game.Boss_DesertCrocodile_Kill == 1 && Game.Boss_DesertCrocodile_WantedSave == 0)
                        {
                            label_text.text = "领奖金";
                            label_text.color = new Color(1, 0.8f, 0);
                            GetComponent<UIButton>().isEnabled = true;

                        }

                        if (Game.Boss_DesertCrocodile_WantedSave == 1)
                        {
                            if (Game.Boss_DesertCrocodile_Timer > 0)
                            {
                                // Timer 0.4 is still above zero, so "00:00" is shown for that last
                                // fraction of a second before the next branch takes over.
                                label_text.text = "重生时间: " + Mathf.Clamp(Mathf.Floor(Game.Boss_DesertCrocodile_Timer / 60 % 60), 0, 59).ToString("00") + ":" + Mathf.Floor(Game.Boss_DesertCrocodile_Timer % 60).ToString("00");

                            }
                            if (Game.Boss_DesertCrocodile_Timer <= 0)
                            {

                                label_text.text = "赏金首已出现";
                            }

                            label_text.color = new Color(0.4f, 0.4f, 0.4f);
                            GetComponent<UIButton>().isEnabled = false;

                        }
                        break;

                    //boss4
                    case 3:

                        //打boss获取消息
                        if (Game.Boss_DeathTruck_Kill == 0)
                        {
                            label_text.text = "听取情报";
                            label_text.color = Color.white;
                            GetComponent<UIButton>().isEnabled = true;

                        }

                        if (Game.Boss_DeathTruck_Kill == 1 && Game.Boss_DeathTruck_WantedSave == 0)
                        {
                            label_text.text = "领奖金";
                            label_text.color = new Color(1, 0.8f, 0);

                            GetComponent<UIButton>().isEnabled = true;

                        }
                        if (Game.Boss_DeathTruck_WantedSave == 1)
                        {
                            if (Game.Boss_DeathTruck_Timer > 0)
                            {
                                // Timer 600: 600 / 60 % 60 = 10 and 600 % 60 = 0, giving "10:00".
                                label_text.text = "重生时间: " + Mathf.Clamp(Mathf.Floor(Game.Boss_DeathTruck_Timer / 60 % 60), 0, 59).ToString("00") + ":" + Mathf.Floor(Game.Boss_DeathTruck_Timer % 60).ToString("00");

                            }

                            if (Game.Boss_DeathTruck_Timer <= 0)
                            {
                                label_text.text = "赏金首已出现";
                            }


                            label_text.color = new Color(0.4f, 0.4f, 0.4f);
                            GetComponent<UIButton>().isEnabled = false;

                        }
                        break;

                    //boss5
                    case 4:

                        //打boss获取消息
                        if (Game.Boss_MachineCrab_Kill == 0)
                        {
                            label_text.text = "听取情报";
                            label_text.color = Color.white;
                            GetComponent<UIButton>().isEnabled = true;

                        }
                        if (Game.Boss_MachineCrab_Kill == 1 && Game.Boss_MachineCrab_WantedSave == 0)
                        {
                            label_text.text = "领奖金";
                            label_text.color = new Color(1, 0.8f, 0);
                            GetComponent<UIButton>().isEnabled = true;

                        }
                        if (Game.Boss_MachineCrab_WantedSave == 1)
                        {
                            if (Game.Boss_MachineCrab_Timer > 0)
                            {
                                // Timer 3600: 60 % 60 = 0 and 3600 % 60 = 0, so a full hour
                                // remaining reads "00:00" while the countdown still runs.
                                label_text.text = "重生时间: " + Mathf.Clamp(Mathf.Floor(Game.Boss_MachineCrab_Timer / 60 % 60), 0, 59).ToString("00") + ":" + Mathf.Floor(Game.Boss_MachineCrab_Timer % 60).ToString("00");

                            }
                            if (Game.Boss_MachineCrab_Timer <= 0)
                            {

                                label_text.text = "赏金首已出现";
                            }
                            label_text.color = new Color(0.4f, 0.4f, 0.4f);
                            GetComponent<UIButton>().isEnabled = false;

                        }

                        break;

                    //boss6
                    case 5:

                        //打boss获取消息
                        if (Game.Boss_RageTank_Kill == 0)
                        {
                            label_text.text = "听取情报";
                            label_text.color = Color.white;
                            GetComponent<UIButton>().isEnabled = true;

                        }

                        if (Game.Boss_RageTank_Kill == 1 && Game.Boss_RageTank_WantedSave == 0)
                        {
                            label_text.text = "领奖金";
                            label_text.color = new Color(1, 0.8f, 0);
                            GetComponent<UIButton>().isEnabled = true;

                        }
                        if (Game.Boss_RageTank_WantedSave == 1)
                        {
                            if (Game.Boss_RageTank_Timer > 0)
                            {
                                // Timer 90.5: 1.508 floors to 1 and 30.5 floors to 30, shown as
                                // "01:30".
                                label_text.text = "重生时间: " + Mathf.Clamp(Mathf.Floor(Game.Boss_RageTank_Timer / 60 % 60), 0, 59).ToString("00") + ":" + Mathf.Floor(Game.Boss_RageTank_Timer % 60).ToString("00");

                            }

                            if (Game.Boss_RageTank_Timer <= 0)
                            {
                                label_text.text = "赏金首已出现";
                            }

                            label_text.color = new Color(0.4f, 0.4f, 0.4f);
                            GetComponent<UIButton>().isEnabled = false;

                        }

                        break;

                    //boss7
                    case 6:

                        //打boss获取消息
                        if (Game.Boss_GarbageLord_Kill == 0)
                        {
                            label_text.text = "听取情报";
                            label_text.color = Color.white;
                            GetComponent<UIButton>().isEnabled = true;

                        }

                        if (Game.Boss_GarbageLord_Kill == 1 && Game.Boss_GarbageLord_WantedSave == 0)
                        {
                            label_text.text = "领奖金";
                            label_text.color = new Color(1, 0.8f, 0);
                            GetComponent<UIButton>().isEnabled = true;

                        }
                        if (Game.Boss_GarbageLord_WantedSave == 1)
                        {
                            if (Game.Boss_GarbageLord_Timer > 0)
                            {
                                // Timer 3599: 59.98 floors to 59 and 3599 % 60 = 59, the largest
                                // value this format shows, "59:59".
                                label_text.text = "重生时间: " + Mathf.Clamp(Mathf.Floor(Game.Boss_GarbageLord_Timer / 60 % 60), 0, 59).ToString("00") + ":" + Mathf.Floor(Game.Boss_GarbageLord_Timer % 60).ToString("00");

                            }

                            if (Game.Boss_GarbageLord_Timer <= 0)
                            {
                                label_text.text = "赏金首已出现";
                            }

                            label_text.color = new Color(0.4f, 0.4f, 0.4f);
                            GetComponent<UIButton>().isEnabled = false;

                        }

                        break;

                    //boss8
                    case 7:

                        //打boss获取消息
                        if (Game.Boss_Amoeba_Kill == 0)
                        {
                            label_text.text = "听取情报";
                            label_text.color = Color.white;
                            GetComponent<UIButton>().isEnabled = true;

                        }

                        if (Game.Boss_Amoeba_Kill == 1 && Game.Boss_Amoeba_WantedSave == 0)
                        {
                            label_text.text = "领奖金";
                            label_text.color = new Color(1, 0.8f, 0);
                            GetComponent<UIButton>().isEnabled = true;

                        }
                        if (Game.Boss_Amoeba_WantedSave == 1)
                        {
                            if (Game.Boss_Amoeba_Timer > 0)
                            {
                                // Timer 7.25: minutes 0 and seconds 7, padded by the "00" format
                                // to "00:07".
                                label_text.text = "重生时间: " + Mathf.Clamp(Mathf.Floor(Game.Boss_Amoeba_Timer / 60 % 60), 0, 59).ToString("00") + ":" + Mathf.Floor(Game.Boss_Amoeba_Timer % 60).ToString("00");

                            }

                            if (Game.Boss_Amoeba_Timer <= 0)
                            {
                                label_text.text = "赏金首已出现";
                            }

                            label_text.color = new Color(0.4f, 0.4f, 0.4f);
                            GetComponent<UIButton>().isEnabled = false;

                        }

                        break;

                    //boss9
                    case 8:

                        //打boss获取消息
                        if (Game.Boss_GeminiShark_Kill == 0)
                        {
                            label_text.text = "听取情报";
                            label_text.color = Color.white;
                            GetComponent<UIButton>().isEnabled = true;

                        }
                        if (Game.Boss_GeminiShark_Kill == 1 && Game.Boss_GeminiShark_WantedSave == 0)
                        {
                            label_text.text = "领奖金";
                            label_text.color = new Color(1, 0.8f, 0);
                            GetComponent<UIButton>().isEnabled = true;

                        }
                        if (Game.Boss_GeminiShark_WantedSave == 1)
                        {
                            if (Game.Boss_GeminiShark_Timer > 0)
                            {
                                // Timer 61: 1.0167 floors to 1 and 61 % 60 = 1, so "01:01".
                                label_text.text = "重生时间: " + Mathf.Clamp(Mathf.Floor(Game.Boss_GeminiShark_Timer / 60 % 60), 0, 59).ToString("00") + ":" + Mathf.Floor(Game.Boss_GeminiShark_Timer % 60).ToString("00");

                            }

                            if (Game.Boss_GeminiShark_Timer <= 0)
                            {

                                label_text.text = "赏金首已出现";
                            }


                            label_text.color = new Color(0.4f, 0.4f, 0.4f);
                            GetComponent<UIButton>().isEnabled = false;

                        }

                        break;

                    //boss10
                    case 9:

                        //打boss获取消息
                        if (Game.Boss_SandWorm_Kill == 0)
                        {
                            label_text.text = "听取情报";
                            label_text.color = Color.white;
                            GetComponent<UIButton>().isEnabled = true;

                        }

                        if (Game.Boss_SandWorm_Kill == 1 && Game.Boss_SandWorm_WantedSave == 0)
                        {
                            label_text.text = "领奖金";
                            label_text.color = new Color(1, 0.8f, 0);
                            GetComponent<UIButton>().isEnabled = true;

                        }
                        if (Game.Boss_SandWorm_WantedSave == 1)
                        {
                            if (Game.Boss_SandWorm_Timer > 0)
                            {
                                // Timer 1800: 30 minutes and 0 seconds, "30:00".
                                label_text.text = "重生时间: " + Mathf.Clamp(Mathf.Floor(Game.Boss_SandWorm_Timer / 60 % 60), 0, 59).ToString("00") + ":" + Mathf.Floor(Game.Boss_SandWorm_Timer % 60).ToString("00");

                            }

                            if (Game.Boss_SandWorm_Timer <= 0)
                            {
                                label_text.text = "赏金首已出现";
                            }

                            label_text.color = new Color(0.4f, 0.4f, 0.4f);
                            GetComponent<UIButton>().isEnabled = false;

                        }

                        break;

                    //boss11
                    case 10:

                        //打boss获取消息
                        if (Game.Boss_Ufo_Kill == 0)
                        {
                            label_text.text = "听取情报";
                            label_text.color = Color.white;
                            GetComponent<UIButton>().isEnabled = true;

                        }
                        if (Game.Boss_Ufo_Kill == 1 && Game.Boss_Ufo_WantedSave == 0)
                        {
                            label_text.text = "领奖金";
                            label_text.color = new Color(1, 0.8f, 0);
                            GetComponent<UIButton>().isEnabled = true;

                        }
                        if (Game.Boss_Ufo_WantedSave == 1)
                        {
                            if (Game.Boss_Ufo_Timer > 0)
                            {
                                // Timer 4000: 4000 / 60 = 66.67, and % 60 gives 6.67 → "06"; 4000
                                // % 60 = 40 → "40"; so "06:40", with the hour dropped.
                                label_text.text = "重生时间: " + Mathf.Clamp(Mathf.Floor(Game.Boss_Ufo_Timer / 60 % 60), 0, 59).ToString("00") + ":" + Mathf.Floor(Game.Boss_Ufo_Timer % 60).ToString("00");

                            }

                            if (Game.Boss_Ufo_Timer <= 0)
                            {

                                label_text.text = "赏金首已出现";
                            }
                            label_text.color = new Color(0.4f, 0.4f, 0.4f);
                            GetComponent<UIButton>().isEnabled = false;

                        }
                        break;

                    case 30:

                        //打boss获取消息
                        if (Game.Boss_gemasiTank_Kill == 0)
                        {
                            // Case 30 does not follow on from 0 to 10. The arrows move Wanted_Num
                            // one step at a time, so they reach it only when Wanted_NumMax is at
                            // least 30, passing through indices that match no case.
                            label_text.text = "听取情报";
                            label_text.color = Color.white;
                            GetComponent<UIButton>().isEnabled = true;

                        }
                        if (Game.Boss_gemasiTank_Kill == 1 && Game.Boss_gemasiTank_WantedSave == 0)
                        {
                            label_text.text = "领奖金";
                            label_text.color = new Color(1, 0.8f, 0);
                            GetComponent<UIButton>().isEnabled = true;

                        }
                        if (Game.Boss_gemasiTank_WantedSave == 1)
                        {
                            if (Game.Boss_gemasiTank_Timer > 0)
                            {
                                // Timer 45: minutes Floor(0.75) = 0 and seconds 45, "00:45".
                                label_text.text = "重生时间: " + Mathf.Clamp(Mathf.Floor(Game.Boss_gemasiTank_Timer / 60 % 60), 0, 59).ToString("00") + ":" + Mathf.Floor(Game.Boss_gemasiTank_Timer % 60).ToString("00");

                            }

                            if (Game.Boss_gemasiTank_Timer <= 0)
                            {

                                label_text.text = "赏金首已出现";
                            }
                            label_text.color = new Color(0.4f, 0.4f, 0.4f);
                            GetComponent<UIButton>().isEnabled = false;

                        }
                        break;

                        
                }
            }




            //Num 为 1，按钮 "<<"
            if (Num == 1)
            {
                // The two opposite tests mean exactly one assignment runs each frame, and it
                // overrides the disable written by the lock earlier in this frame.
                if (UI_2Jdk_Hunter.Wanted_Num <= 0)
                {
                    GetComponent<UIButton>().isEnabled = false;
                }
                if (UI_2Jdk_Hunter.Wanted_Num > 0)
                {
                    GetComponent<UIButton>().isEnabled = true;
                }
            }

            //Num 为 2，按钮 ">>"
            if (Num == 2)
            {
                // Mirrors the back arrow against Wanted_NumMax: with Wanted_NumMax 10, index 10
                // disables the button and index 9 enables it.
                if (UI_2Jdk_Hunter.Wanted_Num >= UI_2Jdk_Hunter.Wanted_NumMax)
                {
                    GetComponent<UIButton>().isEnabled = false;
                }
                if (UI_2Jdk_Hunter.Wanted_Num < UI_2Jdk_Hunter.Wanted_NumMax)
                {
                    GetComponent<UIButton>().isEnabled = true;
                }
            }
            
        }
    }





    /// <summary>
    /// NGUI delivers clicks to a method with this name on the clicked object. The Num 0 branch
    /// repeats LateUpdate's Kill and WantedSave tests, so a click acts on the state at the moment
    /// of the click, not on the label last drawn.
    /// </summary>
    private void OnClick()
    {

        //点击boss获取消息或奖金
        if (Num == 0)
        {
            // Same case values as LateUpdate, 0 to 10 and 30; for any other index the action
            // button does nothing here beyond the shared steps at the end.
            switch (UI_2Jdk_Hunter.Wanted_Num)
            {
                //boss 1
                case 0:

                    //点击听取情报
                    if (Game.Boss_StarAnt_Kill == 0)
                    {
                        // Before the kill a click only shows UI_2Jdk_Hunter.Wanted_tip; no Game
                        // field changes.
                        UI_All.Tip(UI_2Jdk_Hunter.Wanted_tip);
                    }
                    //点击领取奖金
                    if (Game.Boss_StarAnt_Kill == 1 && Game.Boss_StarAnt_WantedSave == 0)
                    {
                        // Kill 0 and Kill 1 exclude each other, so one click shows at most one of
                        // the tip and the reward message.
                        UI_All.Tip("感谢 " + Player.Name + " 为世界作出的贡献\n\n获得 " + UI_2Jdk_Hunter.Wanted_gold + "金币");
                        // Pays Wanted_gold through Game.GetCold, using whatever amount
                        // UI_2Jdk_Hunter holds at the time of the click.
                        Game.GetCold(UI_2Jdk_Hunter.Wanted_gold);
                        // Setting WantedSave to 1 makes the claim condition false, so later clicks
                        // pay nothing. LateUpdate sees the in-memory flag on the next frame, and
                        // the PlayerPrefs entry stores the same value under a key spelled like the
                        // field.
                        Game.Boss_StarAnt_WantedSave = 1;
                        PlayerPrefs.SetInt("Boss_StarAnt_WantedSave", 1);
                    }

                    break;

                //boss 2
                case 1:

                    //点击听取情报
                    if (Game.Boss_StoneRover_Kill == 0)
                    {
                        UI_All.Tip(UI_2Jdk_Hunter.Wanted_tip);
                    }
                    //点击领取奖金
                    if (Game.Boss_StoneRover_Kill == 1 && Game.Boss_StoneRover_WantedSave == 0)
                    {
                        UI_All.Tip("感谢 " + Player.Name + " 为世界作出的贡献\n\n获得 " + UI_2Jdk_Hunter.Wanted_gold + "金币");
                        Game.GetCold(UI_2Jdk_Hunter.Wanted_gold);
                        // Flag and PlayerPrefs entry are written together after the payout, so
                        // memory and storage hold the same value.
                        Game.Boss_StoneRover_WantedSave = 1;
                        PlayerPrefs.SetInt("Boss_StoneRover_WantedSave", 1);
                    }

                    break;

                //boss 3
                case 2:

                    //点击听取情报
                    if (Game.Boss_DesertCrocodile_Kill == 0)
                    {
                        UI_All.Tip(UI_2Jdk_Hunter.Wanted_tip);
                    }
                    //点击领取奖金
                    if (Game.Boss_DesertCrocodile_Kill == 1 && Game.Boss_DesertCrocodile_WantedSave == 0)
                    {
                        UI_All.Tip("感谢 " + Player.Name + " 为世界作出的贡献\n\n获得 " + UI_2Jdk_Hunter.Wanted_gold + "金币");
                        Game.GetCold(UI_2Jdk_Hunter.Wanted_gold);
                        Game.Boss_DesertCrocodile_WantedSave = 1;
                        PlayerPrefs.SetInt("Boss_DesertCrocodile_WantedSave", 1);
                    }

                    break;

                //boss 4
                case 3:

                    //点击听取情报
                    if (Game.Boss_DeathTruck_Kill == 0)
                    {
                        UI_All.Tip(UI_2Jdk_Hunter.Wanted_tip);
                    }
                    //点击领取奖金
                    if (Game.Boss_DeathTruck_Kill == 1 && Game.Boss_DeathTruck_WantedSave == 0)
                    {
                        UI_All.Tip("感谢 " + Player.Name + " 为世界作出的贡献\n\n获得 " + UI_2Jdk_Hunter.Wanted_gold + "金币");
                        Game.GetCold(UI_2Jdk_Hunter.Wanted_gold);
                        // If GetCold threw, the two writes below would not run and WantedSave
                        // would stay 0.
                        Game.Boss_DeathTruck_WantedSave = 1;
                        PlayerPrefs.SetInt("Boss_DeathTruck_WantedSave", 1);
                    }

                    break;

                //boss 5
                case 4:

                    //点击听取情报
                    if (Game.Boss_MachineCrab_Kill == 0)
                    {
                        UI_All.Tip(UI_2Jdk_Hunter.Wanted_tip);
                    }
                    //点击领取奖金
                    if (Game.Boss_MachineCrab_Kill == 1 && Game.Boss_MachineCrab_WantedSave == 0)
                    {
                        UI_All.Tip("感谢 " + Player.Name + " 为世界作出的贡献\n\n获得 " + UI_2Jdk_Hunter.Wanted_gold + "金币");
                        Game.GetCold(UI_2Jdk_Hunter.Wanted_gold);
                        Game.Boss_MachineCrab_WantedSave = 1;
                        PlayerPrefs.SetInt("Boss_MachineCrab_WantedSave", 1);
                    }

                    break;

                //boss 6
                case 5:

                    //点击听取情报
                    if (Game.Boss_RageTank_Kill == 0)
                    {
                        UI_All.Tip(UI_2Jdk_Hunter.Wanted_tip);
                    }
                    //点击领取奖金
                    if (Game.Boss_RageTank_Kill == 1 && Game.Boss_RageTank_WantedSave == 0)
                    {
                        UI_All.Tip("感谢 " + Player.Name + " 为世界作出的贡献\n\n获得 " + UI_2Jdk_Hunter.Wanted_gold + "金币");
                        Game.GetCold(UI_2Jdk_Hunter.Wanted_gold);
                        Game.Boss_RageTank_WantedSave = 1;
                        // The reward message and the gold both use Wanted_gold, so the amount
                        // shown always equals the amount paid.
                        PlayerPrefs.SetInt("Boss_RageTank_WantedSave", 1);
                    }

                    break;

                //boss 7
                case 6:
                    //点击听取情报
                    if (Game.Boss_GarbageLord_Kill == 0)
                    {
                        UI_All.Tip(UI_2Jdk_Hunter.Wanted_tip);
                    }
                    

                    //点击领取奖金
                    if (Game.Boss_GarbageLord_Kill == 1 && Game.Boss_GarbageLord_WantedSave == 0)
                    {
                        UI_All.Tip("感谢 " + Player.Name + " 为世界作出的贡献\n\n获得 " + UI_2Jdk_Hunter.Wanted_gold + "金币");
                        Game.GetCold(UI_2Jdk_Hunter.Wanted_gold);
                        Game.Boss_GarbageLord_WantedSave = 1;
                        PlayerPrefs.SetInt("Boss_GarbageLord_WantedSave", 1);
                    }

                    break;

                //boss 8
                case 7:

                    //点击听取情报
                    if (Game.Boss_Amoeba_Kill == 0)
                    {
                        UI_All.Tip(UI_2Jdk_Hunter.Wanted_tip);
                    }
                    //点击领取奖金
                    if (Game.Boss_Amoeba_Kill == 1 && Game.Boss_Amoeba_WantedSave == 0)
                    {
                        UI_All.Tip("感谢 " + Player.Name + " 为世界作出的贡献\n\n获得 " + UI_2Jdk_Hunter.Wanted_gold + "金币");
                        Game.GetCold(UI_2Jdk_Hunter.Wanted_gold);
                        Game.Boss_Amoeba_WantedSave = 1;
                        // The key string is passed literally; a key spelled differently from the
                        // field would be written to a separate PlayerPrefs entry.
                        PlayerPrefs.SetInt("Boss_Amoeba_WantedSave", 1);
                    }

                    break;

                //boss 9
                case 8:

                    //点击听取情报
                    if (Game.Boss_GeminiShark_Kill == 0)
                    {
                        UI_All.Tip(UI_2Jdk_Hunter.Wanted_tip);
                    }

                    //点击领取奖金
                    if (Game.Boss_GeminiShark_Kill == 1 && Game.Boss_GeminiShark_WantedSave == 0)
                    {
                        UI_All.Tip("感谢 " + Player.Name + " 为世界作出的贡献\n\n获得 " + UI_2Jdk_Hunter.Wanted_gold + "金币");
                        Game.GetCold(UI_2Jdk_Hunter.Wanted_gold);
                        Game.Boss_GeminiShark_WantedSave = 1;
                        PlayerPrefs.SetInt("Boss_GeminiShark_WantedSave", 1);
                    }


                    break;

                //boss 10
                case 9:

                    //点击听取情报
                    if (Game.Boss_SandWorm_Kill == 0)
                    {
                        UI_All.Tip(UI_2Jdk_Hunter.Wanted_tip);
                    }
                    //点击领取奖金
                    if (Game.Boss_SandWorm_Kill == 1 && Game.Boss_SandWorm_WantedSave == 0)
                    {
                        UI_All.Tip("感谢 " + Player.Name + " 为世界作出的贡献\n\n获得 " + UI_2Jdk_Hunter.Wanted_gold + "金币");
                        Game.GetCold(UI_2Jdk_Hunter.Wanted_gold);
                        // A click while WantedSave is already 1 skips this block; the only
                        // possible effect is the tip, when Kill is 0.
                        Game.Boss_SandWorm_WantedSave = 1;
                        PlayerPrefs.SetInt("Boss_SandWorm_WantedSave", 1);
                    }

                    break;

                //boss 11
                case 10:

                    //点击听取情报
                    if (Game.Boss_Ufo_Kill == 0)
                    {
                        UI_All.Tip(UI_2Jdk_Hunter.Wanted_tip);
                    }
                    //点击领取奖金
                    if (Game.Boss_Ufo_Kill == 1 && Game.Boss_Ufo_WantedSave == 0)
                    {
                        UI_All.Tip("感谢 " + Player.Name + " 为世界作出的贡献\n\n获得 " + UI_2Jdk_Hunter.Wanted_gold + "金币");
                        Game.GetCold(UI_2Jdk_Hunter.Wanted_gold);
                        Game.Boss_Ufo_WantedSave = 1;
                        PlayerPrefs.SetInt("Boss_Ufo_WantedSave", 1);
                    }

                    break;

                case 30:

                    //点击听取情报
                    if (Game.Boss_gemasiTank_Kill == 0)
                    {
                        UI_All.Tip(UI_2Jdk_Hunter.Wanted_tip);
                    }
                    //点击领取奖金
                    if (Game.Boss_gemasiTank_Kill == 1 && Game.Boss_gemasiTank_WantedSave == 0)
                    {
                        UI_All.Tip("感谢 " + Player.Name + " 为世界作出的贡献\n\n获得 " + UI_2Jdk_Hunter.Wanted_gold + "金币");
                        Game.GetCold(UI_2Jdk_Hunter.Wanted_gold);
                        Game.Boss_gemasiTank_WantedSave = 1;
                        // Same claim sequence as the numbered bosses, stored under the gemasiTank
                        // key.
                        PlayerPrefs.SetInt("Boss_gemasiTank_WantedSave", 1);
                    }

                    break;

                     
            }


        }


        //Num 为 1，按钮 "<<"
        if (Num == 1)
        {
            // The clamp keeps the index within 0 to Wanted_NumMax: from 0 it gives Clamp(-1, 0,
            // max) = 0, so the index stays where it is.
            UI_2Jdk_Hunter.Wanted_Num = Mathf.Clamp(UI_2Jdk_Hunter.Wanted_Num - 1, 0, UI_2Jdk_Hunter.Wanted_NumMax);



        }

        //Num 为 2，按钮 ">>"
        if (Num == 2)
        {
            // At Wanted_NumMax, for example 10, Clamp(11, 0, 10) = 10. LateUpdate's switch picks
            // up the new index on the next frame.
            UI_2Jdk_Hunter.Wanted_Num = Mathf.Clamp(UI_2Jdk_Hunter.Wanted_Num + 1, 0, UI_2Jdk_Hunter.Wanted_NumMax);


        }
        
        // Set on every click, whatever Num is. If on is already set, timer keeps counting from its
        // current value and the 0.5 s window is not restarted.
        on = true;

        // Raised after every click for every role, even when no branch above changed anything;
        // this class only sets it and never clears it.
        UI_2Jdk_Hunter.ReTurn = true;



    }





}
