/*
 * Runs three pages of an NGUI game menu: the settings and about page, the town teleport list, and
 * the prize exchange shop. Each script checks shared static flags in LateUpdate, such as
 * UI_fire.UI_open, UI_2Jdk.UI_2jdk_Num and UI_fire.UI_Num. While its page is open, it refreshes
 * labels, button states and tween positions every frame. Clicks write back to those statics and to
 * PlayerPrefs, and the next LateUpdate shows the new state, so the scripts never call each other
 * directly. The shop clones one row per unowned prize from a template, each row fills itself from
 * PlayerPrefs, and the row's use button spends 100 exchange tickets to mark the prize as owned.
 */
using System;
using UnityEngine;

/// <summary>
/// One component sits on each widget of the about page. Num says which widget this instance is. The
/// same value picks both what LateUpdate does to the widget every frame and what OnClick does, so
/// two widgets sharing a Num behave identically.
/// </summary>
public class UI_2Jdk_AboutApp : MonoBehaviour
{

    /// <summary>
    /// Only filled by the instance whose Num is 0, with the story line, current and tank map, play
    /// time, manual save time and date.
    /// </summary>
    public UILabel label_text1;
    /// <summary>
    /// Also filled only when Num is 0, with the BGM note, current control scheme, video score and
    /// the author's message.
    /// </summary>
    public UILabel label_text2;
    /// <summary>
    /// Not referenced by the methods here.
    /// </summary>
    public UILabel label_button;
    public int Num;
    /// <summary>
    /// Text for the current control scheme, assigned further down in LateUpdate. The label built
    /// above reads it before that assignment, so it shows the value set on the previous frame and
    /// starts empty on the first one.
    /// </summary>
    private string keycode_string;

    private void LateUpdate()
    {
        // 99 is the page index this panel answers to; on any other page or with the UI closed, no
        // label or toggle here changes.
        if (UI_fire.UI_open == true && UI_2Jdk.UI_2jdk_Num == 99)
        {
            //文字信息
            if (Num == 0)
            {
                // Seconds are split as hours = t/3600 (not wrapped at 24), minutes = t/60 mod 60,
                // seconds = t mod 60, each padded to two digits. For example, Game_timer 3725.4
                // gives 01:02:05. The clamps hold minutes and seconds in 0..59.
                label_text1.text = UI_All.Color_White + "故事线：" + UI_All.Color_Yellow + " 红狼与尼娜相遇之时..\n" + UI_All.Color_White + "当前地图：" + UI_All.Color_Yellow + UI_fire.Town_name + UI_All.Color_White
                    + "\n战车停放地图：" + UI_All.Color_Yellow + PlayerPrefs.GetString("save_Tank_mapName", "-")
                    + UI_All.Color_White + "\n游戏时间：" + UI_All.Color_Yellow + ((int)(Game.Game_timer / 3600)).ToString("00") + ":" + Mathf.Clamp((int)(Game.Game_timer / 60 % 60), 0, 59).ToString("00") + ":" + Mathf.Clamp((int)(Game.Game_timer % 60), 0, 59).ToString("00")
                    + UI_All.Color_White + "\n手动存档时间：" + UI_All.Color_Yellow + ((int)(Game.Save_timer / 3600)).ToString("00") + ":" + Mathf.Clamp((int)(Game.Save_timer / 60 % 60), 0, 59).ToString("00") + ":" + Mathf.Clamp((int)(Game.Save_timer % 60), 0, 59).ToString("00")
                    + "\n" + Game.Game_date;

                // The video score comes straight from the PlayerPrefs key "Ad_videoScore" and
                // defaults to 0 when the key is missing.
                label_text2.text = UI_All.Color_White + "BGM：" + UI_All.Color_Blue + " 重装机兵FC初代，无可替代啊！" + UI_All.Color_White + "\n战车操作：" + UI_All.Color_Blue + this.keycode_string + UI_All.Color_White + "\n当前视频积分：" + UI_All.Color_Blue + PlayerPrefs.GetInt("Ad_videoScore", 0) +
                                    UI_All.Color_White + "\n\n作者留言：" + UI_All.Color_Blue + "\n纯个人制作，进度缓慢，BUG会挺多的..觉得还能玩，并想支持作者的可以按左下的打赏按钮点点广告，也可以去论坛贴吧多灌灌水,分享埋藏物地点基本是可以直接老司机的，谢谢各位啦。" +
                                    "\n当前正版仅发布在AppStore、TapTap、GooglePlay，希望大家支持，别去其他地方下了。" +
                                    "\n这游戏也越来越难填了，各种跪，心太累，大家就随便玩着吧，作者还要上班，求个好评支持一下哈\\(^v^ )☆";
            }
            //键位设置点击
            if (Game.KeyCode_Num == 0)
            {
                // Num 5 and 6 are a pair of toggle widgets. For each scheme one tweens forward and
                // the other in reverse, so the pair always shows opposite states. Clicking 5 sets
                // scheme 1, and the next frame swaps them.
                this.keycode_string = "点击移动";
                if (Num == 5) GetComponent<TweenPosition>().PlayForward();
                if (Num == 6) GetComponent<TweenPosition>().PlayReverse();
            }
            // Scheme 1 is the mirror case. Any KeyCode_Num other than 0 or 1 leaves keycode_string
            // and both toggles as they were.
            if (Game.KeyCode_Num == 1)
            {
                this.keycode_string = "摇杆移动";
                if (Num == 5) GetComponent<TweenPosition>().PlayReverse();
                if (Num == 6) GetComponent<TweenPosition>().PlayForward();
            }
            //背景音乐
            if (UI_fire.BGM_Open == 1)
            {
                // Widgets 7 and 8 mirror BGM_Open in the same paired way. Clicking 7 sets it to 0
                // and clicking 8 sets it to 1, which flips which one is forward.
                if (Num == 7) GetComponent<TweenPosition>().PlayForward();
                if (Num == 8) GetComponent<TweenPosition>().PlayReverse();
            }
            if (UI_fire.BGM_Open == 0)
            {
                if (Num == 7) GetComponent<TweenPosition>().PlayReverse();
                if (Num == 8) GetComponent<TweenPosition>().PlayForward();
            }
            //震动设置
            if (UI_fire.ZhenDong_Open == 1)
            {
                // Widgets 9 and 10 follow ZhenDong_Open with the same pairing; OnClick cases 9 and
                // 10 write 0 and 1.
                if (Num == 9) GetComponent<TweenPosition>().PlayForward();
                if (Num == 10) GetComponent<TweenPosition>().PlayReverse();
            }
            if (UI_fire.ZhenDong_Open == 0)
            {
                if (Num == 9) GetComponent<TweenPosition>().PlayReverse();
                if (Num == 10) GetComponent<TweenPosition>().PlayForward();

            }
            // Widget 3 is tweened back and has its button disabled on every frame the page is
            // open, so its click case has no effect while this runs.
            if (Num == 3)
            {
                base.GetComponent<TweenPosition>().PlayReverse();
                base.GetComponent<UIButton>().isEnabled = false;
            }
            // Widget 4 is tweened forward every frame; its click saves and leaves the game.
            if (Num == 4)
            {
                base.GetComponent<TweenPosition>().PlayForward();
            }

        }
    }
    //点击
    private void OnClick()
    {
        // Num picks the action; the comments above each group name its purpose.
        switch (this.Num)
        {
            case 0:
                // Only raises a static flag; whatever acts on UI_button_ads.on does the rest.
                UI_button_ads.on = true;
                break;
            //攻略&评论
            case 1:
                // Shows a tip, then opens an external page in the system browser.
                UI_All.Tip("攻略&评论");
                Application.OpenURL("https://game-guide.example/app/00000");
                break;
            case 2:
                // Manual save. Game_AllReTurn runs first, then PlayerPrefs are flushed, then the
                // current play time is stored as the save time. Game.Save_timer is read back from
                // PlayerPrefs so the manual save time label shows it on the next frame.
                Game.Game_AllReTurn();
                PlayerPrefs.Save();
                PlayerPrefs.SetFloat("Save_timer", Game.Game_timer);
                Game.Save_timer = PlayerPrefs.GetFloat("Save_timer", 0);
                break;
            case 3:
                // Only sets a static purchase flag for AppStore_obj to act on.
                AppStore_obj.iOS_Buy_on = true;
                break;
            case 4:
                // Same save steps as case 2, then the exit flag is raised and both the fire UI and
                // the UI_2Jdk panel are closed.
                Game.Game_AllReTurn();
                PlayerPrefs.Save();
                PlayerPrefs.SetFloat("Save_timer", Game.Game_timer);
                Game.Save_timer = PlayerPrefs.GetFloat("Save_timer", 0);
                UI_fire.Game_Out_on = true;
                UI_fire.UI_open = false;
                UI_2Jdk.on = false;
                break;
            //键位设置
            case 5:
                // Only the static changes here; the tweens and scheme text follow on the next
                // LateUpdate.
                Game.KeyCode_Num = 1;
                break;
            case 6:
                Game.KeyCode_Num = 0;
                break;
            //背景音乐
            case 7:
                // The setting is kept both in the static that LateUpdate reads and in PlayerPrefs
                // under "BGM_Open". Game_AllReTurn is called after both are updated.
                UI_fire.BGM_Open = 0;
                PlayerPrefs.SetInt("BGM_Open", 0);
                Game.Game_AllReTurn();
                break;
            case 8:
                UI_fire.BGM_Open = 1;
                PlayerPrefs.SetInt("BGM_Open", 1);
                Game.Game_AllReTurn();
                break;
            //震动设置
            case 9:
                // Vibration is stored the same way under "ZhenDong_Open", with no Game_AllReTurn
                // call.
                UI_fire.ZhenDong_Open = 0;
                PlayerPrefs.SetInt("ZhenDong_Open", 0);
                break;
            case 10:
                UI_fire.ZhenDong_Open = 1;
                PlayerPrefs.SetInt("ZhenDong_Open", 1);
                break;
            //开发日志
            case 11:
                // Shows a tip, then opens an external page in the browser.
                UI_All.Tip("开发日志");
                Application.OpenURL("https://devlog.example/space/00000");
                break;
            case 12:
                // Shows the player group tip, then opens an external page in the browser.
                UI_All.Tip("官方玩家QQ交流群:000000000");
                Application.OpenURL("https://player-group.example/join?idkey=GROUP_IDKEY_PLACEHOLDER");
                break;
            // Unlisted Num values, including 3 while its button is disabled, do nothing.
            default:
                break;
        }
    }
}

/// <summary>
/// One component per teleport button. Num 1 to 9 each stand for one town, with a matching
/// Game.Town_Save_* flag and a fixed set of scene arguments. A button is only clickable when its
/// town flag is 1 and the teleport item count in PlayerPrefs is above 0.
/// </summary>
public class UI_2Jdk_Chuanzhen_button : MonoBehaviour
{

    public int Num;
    public UILabel label_name;
    public UILabel label_need;

    private void LateUpdate()
    {
        // Page 1 of the UI_2Jdk panel is the teleport list; the buttons only refresh while it is
        // open.
        if (UI_fire.UI_open == true && UI_2Jdk.UI_2jdk_Num == 1)
        {
            switch (this.Num)
            {
                case 1:
                    // With the town flag at 1 and, for example, 3 teleport items, the button is
                    // enabled with a white label. With 0 items it is disabled and greyed to 0.4.
                    // With the flag at 0 the label is blanked and the button disabled. Any other
                    // flag value leaves the button as it was. Cases 2 to 9 repeat this pattern for
                    // their own towns.
                    if (Game.Town_Save_Lado == 1)
                    {
                        this.label_name.text = "拉多镇";
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) > 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = true;
                            this.label_name.color = new Color(1f, 1f, 1f);
                        }
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) <= 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = false;
                            this.label_name.color = new Color(0.4f, 0.4f, 0.4f);
                        }
                    }
                    if (Game.Town_Save_Lado == 0)
                    {
                        this.label_name.text = string.Empty;
                        base.GetComponent<UIButton>().isEnabled = false;
                    }
                    break;
                case 2:
                    if (Game.Town_Save_Beaubourg == 1)
                    {
                        this.label_name.text = "波布镇";
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) > 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = true;
                            this.label_name.color = new Color(1f, 1f, 1f);
                        }
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) <= 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = false;
                            this.label_name.color = new Color(0.4f, 0.4f, 0.4f);
                        }
                    }
                    if (Game.Town_Save_Beaubourg == 0)
                    {
                        this.label_name.text = string.Empty;
                        base.GetComponent<UIButton>().isEnabled = false;
                    }
                    break;
                case 3:
                    if (Game.Town_Save_MacaVillage == 1)
                    {
                        this.label_name.text = "玛卡村落";
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) > 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = true;
                            this.label_name.color = new Color(1f, 1f, 1f);
                        }
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) <= 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = false;
                            this.label_name.color = new Color(0.4f, 0.4f, 0.4f);
                        }
                    }
                    if (Game.Town_Save_MacaVillage == 0)
                    {
                        this.label_name.text = string.Empty;
                        base.GetComponent<UIButton>().isEnabled = false;
                    }
                    break;
                case 4:
                    if (Game.Town_Save_Aola == 1)
                    {
                        this.label_name.text = "奥拉镇";
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) > 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = true;
                            this.label_name.color = new Color(1f, 1f, 1f);
                        }
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) <= 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = false;
                            this.label_name.color = new Color(0.4f, 0.4f, 0.4f);
                        }
                    }
                    if (Game.Town_Save_Aola == 0)
                    {
                        this.label_name.text = string.Empty;
                        base.GetComponent<UIButton>().isEnabled = false;
                    }
                    break;
                case 5:
                    if (Game.Town_Save_Rock == 1)
                    {
                        this.label_name.text = "洛克码头";
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) > 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = true;
                            this.label_name.color = new Color(1f, 1f, 1f);
                        }
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) <= 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = false;
                            this.label_name.color = new Color(0.4f, 0.4f, 0.4f);
                        }
                    }
                    if (Game.Town_Save_Rock == 0)
                    {
                        this.label_name.text = string.Empty;
                        base.GetComponent<UIButton>().isEnabled = false;
                    }
                    break;
                case 6:
                    if (Game.Town_Save_Fog == 1)
                    {
                        this.label_name.text = "迷雾城镇";
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) > 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = true;
                            this.label_name.color = new Color(1f, 1f, 1f);
                        }
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) <= 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = false;
                            this.label_name.color = new Color(0.4f, 0.4f, 0.4f);
                        }
                    }
                    if (Game.Town_Save_Fog == 0)
                    {
                        this.label_name.text = string.Empty;
                        base.GetComponent<UIButton>().isEnabled = false;
                    }
                    break;
                case 7:
                    if (Game.Town_Save_UR == 1)
                    {
                        this.label_name.text = "乌尔都市";
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) > 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = true;
                            this.label_name.color = new Color(1f, 1f, 1f);
                        }
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) <= 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = false;
                            this.label_name.color = new Color(0.4f, 0.4f, 0.4f);
                        }
                    }
                    if (Game.Town_Save_UR == 0)
                    {
                        this.label_name.text = string.Empty;
                        base.GetComponent<UIButton>().isEnabled = false;
                    }
                    break;
                case 8:
                    if (Game.Town_Save_Train == 1)
                    {
                        this.label_name.text = "列车中心";
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) > 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = true;
                            this.label_name.color = new Color(1f, 1f, 1f);
                        }
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) <= 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = false;
                            this.label_name.color = new Color(0.4f, 0.4f, 0.4f);
                        }
                    }
                    if (Game.Town_Save_Train == 0)
                    {
                        this.label_name.text = string.Empty;
                        base.GetComponent<UIButton>().isEnabled = false;
                    }
                    break;
                case 9:
                    if (Game.Town_Save_Garbage == 1)
                    {
                        this.label_name.text = "废水之都";
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) > 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = true;
                            this.label_name.color = new Color(1f, 1f, 1f);
                        }
                        if (PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) <= 0)
                        {
                            base.GetComponent<UIButton>().isEnabled = false;
                            this.label_name.color = new Color(0.4f, 0.4f, 0.4f);
                        }
                    }
                    if (Game.Town_Save_Garbage == 0)
                    {
                        this.label_name.text = string.Empty;
                        base.GetComponent<UIButton>().isEnabled = false;
                    }
                    break;
                default:
                    break;
            }
            // Num above 9 always shows as blank and disabled. Num 0 or below hits the default case
            // and keeps whatever state the button had.
            if (Num > 9)
            {
                this.label_name.text = string.Empty;
                base.GetComponent<UIButton>().isEnabled = false;
            }
            // The cost line shows the item name and count in full-width brackets, for example
            // "name （2）", and both default to empty or 0 when unset.
            this.label_need.text = PlayerPrefs.GetString("Items_chuanzhenNeed_name", string.Empty) + " （" + PlayerPrefs.GetInt("Items_chuanzhenNeed", 0) + "）";
        }
    }
    //点击
    private void OnClick()
    {
        // Both IDs are cleared before any scene request, so the arrival does not reuse values left
        // from an earlier station or transfer.
        Game.TrainStation_ID = 0;
        Game.Transfer_ID = 0;
        switch (this.Num)
        {
            case 1:
                // Each case passes its own fixed argument set to Game_ToScene.ToScene, and all
                // nine pass 0 and 1 as the last two.
                Game_ToScene.ToScene(0, 0, 0, 1);
                break;
            case 2:
                Game_ToScene.ToScene(7, 15, 0, 1);
                break;
            case 3:
                Game_ToScene.ToScene(8, 26, 0, 1);
                break;
            case 4:
                Game_ToScene.ToScene(13, 29, 0, 1);
                break;
            case 5:
                Game_ToScene.ToScene(27, 66, 0, 1);
                break;
            case 6:
                Game_ToScene.ToScene(54, 114, 0, 1);
                break;
            case 7:
                Game_ToScene.ToScene(60, 127, 0, 1);
                break;
            case 8:
                Game_ToScene.ToScene(71, 149, 0, 1);
                break;
            case 9:
                Game_ToScene.ToScene(80, 167, 0, 1);
                break;
            default:
                break;
        }
        //扣除传送需求道具
        Game_Items.Get_Items("Items_chuanzhenNeed", -1, false);
        // Closing the UI stops this LateUpdate from refreshing until it is opened again.
        UI_fire.UI_open = false;
    }
}

//道具奖励兑换
public class UI_2Jdk_GameExchange : MonoBehaviour
{

    /// <summary>
    /// Each inspector reference is copied into a static in Start, so the static
    /// AddGameExchange_button can reach it without an instance. Start has to run before any row is
    /// added.
    /// </summary>
    public GameObject Grid_Tag_obj;
    public static GameObject Grid_Tag;
    public UIGrid Grid_Tag_obj2;
    public static UIGrid Grid_Tag2;
    public GameObject GameExchange_button_obj;
    public static GameObject GameExchange_button;
    /// <summary>
    /// One-shot guard, so the shop list is built only once after Start has reset it; nothing here
    /// sets it back to false later.
    /// </summary>
    public static bool on = false;
    public UIScrollView ScrollView_obj;
    public static UIScrollView ScrollView;

    private void Start()
    {
        Grid_Tag = Grid_Tag_obj;
        Grid_Tag2 = Grid_Tag_obj2;
        GameExchange_button = GameExchange_button_obj;
        //道具界面的拖动
        ScrollView = ScrollView_obj;
        UI_2Jdk_GameExchange.on = false;
    }

    /// <summary>
    /// Adds one shop row. The prize ID is written onto the template's button script before cloning,
    /// so the new child under Grid_Tag starts with that Num. The grid is then enabled and the
    /// scroll view reset so the list and its drag bar take in the new row.
    /// </summary>
    public static void AddGameExchange_button(int GameExchange_Num_ID, float obj_y)
    {
        //添加UI_2Jdk_GameExchange_button
        UI_2Jdk_GameExchange.GameExchange_button.GetComponent<UI_2Jdk_GameExchange_button>().Num = GameExchange_Num_ID;
        // NGUITools.AddChild instantiates the template under Grid_Tag; the template itself stays
        // untouched apart from the Num written just above.
        GameObject obj = NGUITools.AddChild(UI_2Jdk_GameExchange.Grid_Tag, UI_2Jdk_GameExchange.GameExchange_button);
        Transform n_Transform = obj.transform;
        n_Transform.localPosition = new Vector3(obj_y, obj_y, 0f);
        UI_2Jdk_GameExchange.Grid_Tag2.enabled = true;
        //刷新拖动条
        ScrollView.ResetPosition();
    }

    private void LateUpdate()
    {
        // Runs once when the UI is open on UI_Num 1 and the guard is still false. The guard is set
        // before any row is added.
        if (UI_fire.UI_open == true && UI_2Jdk_GameExchange.on == false && UI_fire.UI_Num == 1)
        {
            UI_2Jdk_GameExchange.on = true;
            // A row is added only for prizes whose owned flag is still 0, using IDs 107, 207, 307,
            // 407, 507 and 607. A player who owns all six gets an empty list.
            if (PlayerPrefs.GetInt("Zhupao7_Have", 0) == 0)
            {
                UI_2Jdk_GameExchange.AddGameExchange_button(107, 1f);
            }
            if (PlayerPrefs.GetInt("Fupao7_Have", 0) == 0)
            {
                UI_2Jdk_GameExchange.AddGameExchange_button(207, 1f);
            }
            if (PlayerPrefs.GetInt("Se7_Have", 0) == 0)
            {
                UI_2Jdk_GameExchange.AddGameExchange_button(307, 1f);
            }
            if (PlayerPrefs.GetInt("Cpu7_Have", 0) == 0)
            {
                UI_2Jdk_GameExchange.AddGameExchange_button(407, 1f);
            }
            if (PlayerPrefs.GetInt("Power7_Have", 0) == 0)
            {
                UI_2Jdk_GameExchange.AddGameExchange_button(507, 1f);
            }
            if (PlayerPrefs.GetInt("Chassis7_Have", 0) == 0)
            {
                UI_2Jdk_GameExchange.AddGameExchange_button(607, 1f);
            }
        }
    }
}

/// <summary>
/// Script for one shop row. Every frame while the UI is open, it fills the icon, name, price and
/// description for its Num, passes the Num on to its use button, and destroys itself once the
/// matching owned flag is 1. The other five cases follow the same steps with their own keys.
/// </summary>
public class UI_2Jdk_GameExchange_button : MonoBehaviour
{

    public int Num;
    public UISprite icon;
    public UILabel label_Name;
    public UILabel label_Jiage;
    public UILabel label_Miaoshu;
    public UIButton Button_Use;

    private void Start()
    {
    }

    private void LateUpdate()
    {
        if (UI_fire.UI_open == true)
        {
            switch (this.Num)
            {
                case 107:
                    this.icon.spriteName = "Items_Zhupao7";
                    this.label_Name.text = PlayerPrefs.GetString("Zhupao7_Name", string.Empty);
                    // The price text is always 100 followed by the ticket item's stored name,
                    // matching the 100 tickets the use button takes.
                    this.label_Jiage.text = 100 + " " + PlayerPrefs.GetString("Items_GameExchange_name", string.Empty);
                    this.label_Miaoshu.text = "攻击可以破坏目标部分机能";
                    // The use button reads the prize to buy from its own Num, so the row copies
                    // its ID onto it every frame.
                    this.Button_Use.GetComponent<UI_2Jdk_GameExchange_button_use>().Num = Num;
                    if (PlayerPrefs.GetInt("Zhupao7_Have", 0) == 1)
                    {
                        // This is how a bought prize vanishes from the list: the use button sets
                        // the flag, and the row removes itself on its next LateUpdate.
                        UnityEngine.Object.Destroy(base.gameObject);
                    }
                    break;
                case 207:
                    this.icon.spriteName = "Items_Fupao7";
                    this.label_Name.text = PlayerPrefs.GetString("Fupao7_Name", string.Empty);
                    this.label_Jiage.text = 100 + " " + PlayerPrefs.GetString("Items_GameExchange_name", string.Empty);
                    this.label_Miaoshu.text = "拥有独立AI的浮游攻击机体";
                    this.Button_Use.GetComponent<UI_2Jdk_GameExchange_button_use>().Num = Num;
                    if (PlayerPrefs.GetInt("Fupao7_Have", 0) == 1)
                    {
                        UnityEngine.Object.Destroy(base.gameObject);
                    }
                    break;
                case 307:
                    this.icon.spriteName = "Items_Se7";
                    this.label_Name.text = PlayerPrefs.GetString("Se7_Name", string.Empty);
                    this.label_Jiage.text = 100 + " " + PlayerPrefs.GetString("Items_GameExchange_name", string.Empty);
                    this.label_Miaoshu.text = "装载捕获电网的导弹装置";
                    this.Button_Use.GetComponent<UI_2Jdk_GameExchange_button_use>().Num = Num;
                    if (PlayerPrefs.GetInt("Se7_Have", 0) == 1)
                    {
                        UnityEngine.Object.Destroy(base.gameObject);
                    }
                    break;
                case 407:
                    this.icon.spriteName = "Items_Cpu7";
                    this.label_Name.text = PlayerPrefs.GetString("Cpu7_Name", string.Empty);
                    this.label_Jiage.text = 100 + " " + PlayerPrefs.GetString("Items_GameExchange_name", string.Empty);
                    this.label_Miaoshu.text = "拥有抵挡短暂炮击的防御系统";
                    this.Button_Use.GetComponent<UI_2Jdk_GameExchange_button_use>().Num = Num;
                    if (PlayerPrefs.GetInt("Cpu7_Have", 0) == 1)
                    {
                        UnityEngine.Object.Destroy(base.gameObject);
                    }
                    break;
                case 507:
                    this.icon.spriteName = "Items_Power7";
                    this.label_Name.text = PlayerPrefs.GetString("Power7_Name", string.Empty);
                    this.label_Jiage.text = 100 + " " + PlayerPrefs.GetString("Items_GameExchange_name", string.Empty);
                    this.label_Miaoshu.text = "特殊材质制成，免疫引擎破坏攻击";
                    this.Button_Use.GetComponent<UI_2Jdk_GameExchange_button_use>().Num = Num;
                    if (PlayerPrefs.GetInt("Power7_Have", 0) == 1)
                    {
                        UnityEngine.Object.Destroy(base.gameObject);
                    }
                    break;
                case 607:
                    this.icon.spriteName = "Items_Chassis7";
                    this.label_Name.text = PlayerPrefs.GetString("Chassis7_Name", string.Empty);
                    this.label_Jiage.text = 100 + " " + PlayerPrefs.GetString("Items_GameExchange_name", string.Empty);
                    this.label_Miaoshu.text = "特殊材质制成，免疫破甲攻击";
                    this.Button_Use.GetComponent<UI_2Jdk_GameExchange_button_use>().Num = Num;
                    if (PlayerPrefs.GetInt("Chassis7_Have", 0) == 1)
                    {
                        UnityEngine.Object.Destroy(base.gameObject);
                    }
                    break;
                default:
                    // A row with an ID not in the list removes itself straight away.
                    UnityEngine.Object.Destroy(base.gameObject);
                    break;
            }
        }
    }
}


//兑换奖品
public class UI_2Jdk_GameExchange_button_use : MonoBehaviour
{

    /// <summary>
    /// Set every frame by the parent row, so it always matches the row's prize ID.
    /// </summary>
    public int Num;

    private void Start()
    {
    }
    private void Update()
    {
    }

    private void OnClick()
    {
        // User_Num 1 only shows a tip and exchanges nothing. Only 0 goes on to the exchange, and
        // any other value does nothing.
        if (Game.User_Num == 1)
        {
            UI_All.Tip("找不到战车的话可以去求助哦...");
        }
        if (Game.User_Num == 0)
        {
            // The grid is re-enabled and the scroll view reset before the purchase, the same
            // refresh a newly added row gets.
            UI_2Jdk_GameExchange.Grid_Tag2.enabled = true;
            UI_2Jdk_GameExchange.ScrollView.ResetPosition();
            switch (this.Num)
            {
                case 107:
                    //充足才可以使用
                    if (PlayerPrefs.GetInt("Zhupao7_Have", 0) == 0 && PlayerPrefs.GetInt("Items_GameExchange", 0) >= 100)
                    {
                        // Tickets are taken off through Game_Items, then the owned flag is saved.
                        // For example, 250 tickets become 150 and "Zhupao7_Have" becomes 1, after
                        // which Game_AllReTurn runs, the success flag is raised and the prize name
                        // is shown.
                        Game_Items.Get_Items("Items_GameExchange", -100, false);
                        PlayerPrefs.SetInt("Zhupao7_Have", 1);
                        Game.Game_AllReTurn();
                        UI_fire.Say_right_on = true;
                        UI_All.Tip("获得 " + PlayerPrefs.GetString("Zhupao7_Name", string.Empty));
                    }
                    // This is checked after the purchase block, but a purchase just made has
                    // already set the owned flag to 1, so it only fires when nothing was bought.
                    // With 99 tickets, the error flag is raised and a shortage tip is shown.
                    if (PlayerPrefs.GetInt("Zhupao7_Have", 0) == 0 && PlayerPrefs.GetInt("Items_GameExchange", 0) < 100)
                    {
                        UI_fire.Say_error_on = true;
                        UI_All.Tip("奖品兑换券不足");
                    }
                    break;
                case 207:
                    //充足才可以使用
                    if (PlayerPrefs.GetInt("Fupao7_Have", 0) == 0 && PlayerPrefs.GetInt("Items_GameExchange", 0) >= 100)
                    {
                        // Same steps for prize 207, using its own owned flag and name keys.
                        Game_Items.Get_Items("Items_GameExchange", -100, false);
                        PlayerPrefs.SetInt("Fupao7_Have", 1);
                        Game.Game_AllReTurn();
                        UI_fire.Say_right_on = true;
                        UI_All.Tip("获得 " + PlayerPrefs.GetString("Fupao7_Name", string.Empty));
                    }
                    // The shortage branch for 207 follows the same rule as for 107.
                    if (PlayerPrefs.GetInt("Fupao7_Have", 0) == 0 && PlayerPrefs.GetInt("Items_GameExchange", 0) < 100)
                    {
                        UI_fire.Say_error_on = true;
                        UI_All.Tip("奖品兑换券不足");
                    }
                    break;
                case 307:
                    //充足才可以使用
                    if (PlayerPrefs.GetInt("Se7_Have", 0) == 0 && PlayerPrefs.GetInt("Items_GameExchange", 0) >= 100)
                    {
                        // Prize 307 spends the same 100 tickets and sets "Se7_Have".
                        Game_Items.Get_Items("Items_GameExchange", -100, false);
                        PlayerPrefs.SetInt("Se7_Have", 1);
                        Game.Game_AllReTurn();
                        UI_fire.Say_right_on = true;
                        UI_All.Tip("获得 " + PlayerPrefs.GetString("Se7_Name", string.Empty));
                    }
                    if (PlayerPrefs.GetInt("Se7_Have", 0) == 0 && PlayerPrefs.GetInt("Items_GameExchange", 0) < 100)
                    {
                        UI_fire.Say_error_on = true;
                        UI_All.Tip("奖品兑换券不足");
                    }
                    break;
                case 407:
                    //充足才可以使用
                    if (PlayerPrefs.GetInt("Cpu7_Have", 0) == 0 && PlayerPrefs.GetInt("Items_GameExchange", 0) >= 100)
                    {
                        // Prize 407 spends the same 100 tickets and sets "Cpu7_Have".
                        Game_Items.Get_Items("Items_GameExchange", -100, false);
                        PlayerPrefs.SetInt("Cpu7_Have", 1);
                        Game.Game_AllReTurn();
                        UI_fire.Say_right_on = true;
                        UI_All.Tip("获得 " + PlayerPrefs.GetString("Cpu7_Name", string.Empty));
                    }
                    if (PlayerPrefs.GetInt("Cpu7_Have", 0) == 0 && PlayerPrefs.GetInt("Items_GameExchange", 0) < 100)
                    {
                        UI_fire.Say_error_on = true;
                        UI_All.Tip("奖品兑换券不足");
                    }
                    break;
                case 507:
                    //充足才可以使用
                    if (PlayerPrefs.GetInt("Power7_Have", 0) == 0 && PlayerPrefs.GetInt("Items_GameExchange", 0) >= 100)
                    {
                        // Prize 507 spends the same 100 tickets and sets "Power7_Have".
                        Game_Items.Get_Items("Items_GameExchange", -100, false);
                        PlayerPrefs.SetInt("Power7_Have", 1);
                        Game.Game_AllReTurn();
                        UI_fire.Say_right_on = true;
                        UI_All.Tip("获得 " + PlayerPrefs.GetString("Power7_Name", string.Empty));
                    }
                    if (PlayerPrefs.GetInt("Power7_Have", 0) == 0 && PlayerPrefs.GetInt("Items_GameExchange", 0) < 100)
                    {
                        UI_fire.Say_error_on = true;
                        UI_All.Tip("奖品兑换券不足");
                    }
                    break;
                case 607:
                    //充足才可以使用
                    if (PlayerPrefs.GetInt("Chassis7_Have", 0) == 0 && PlayerPrefs.GetInt("Items_GameExchange", 0) >= 100)
                    {
                        // Prize 607 spends the same 100 tickets and sets "Chassis7_Have".
                        Game_Items.Get_Items("Items_GameExchange", -100, false);
                        PlayerPrefs.SetInt("Chassis7_Have", 1);
                        Game.Game_AllReTurn();
                        UI_fire.Say_right_on = true;
                        UI_All.Tip("获得 " + PlayerPrefs.GetString("Chassis7_Name", string.Empty));
                    }
                    if (PlayerPrefs.GetInt("Chassis7_Have", 0) == 0 && PlayerPrefs.GetInt("Items_GameExchange", 0) < 100)
                    {
                        UI_fire.Say_error_on = true;
                        UI_All.Tip("奖品兑换券不足");
                    }
                    break;
                // An unlisted Num changes nothing apart from the grid and scroll refresh already
                // done above.
                default:
                    break;
            }
        }
    }
}
