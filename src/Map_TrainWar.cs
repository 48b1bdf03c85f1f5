/*
 * Runs a turret-defence event. When the saved event timer has run out and Game.OutDian_Num is 153,
 * ReTurn closes the doors, sets both turrets to broken and starts a dialog. LateUpdate then shows
 * repair progress, regenerates turret health once a second and drives a five-wave spawn sequence
 * indexed by WarNpc_TeamNum. Turret health lives in static fields shared with Map_TrainWar_Paotai:
 * it publishes each turret's position in Start and subtracts damage on hits, while this class
 * clamps the values and sets the on/off flags the turrets read. FixedUpdate shortens the wait
 * before the next wave when no Npc-tagged object is left, and raising the static Finish flag
 * during the event saves the result and a two-hour cooldown to PlayerPrefs before ReTurn reopens
 * the doors.
 */
using UnityEngine;

public class Map_TrainWar : MonoBehaviour {

    /// <summary>
    /// Set only by ReTurn when the event starts and cleared when it finishes; it gates all battle
    /// logic in LateUpdate and keeps ReTurn from starting an event that is already running.
    /// </summary>
    private bool On;//该区域是否开启
    /// <summary>
    /// Static, so Start clears it to drop a value left over from an earlier instance.
    /// </summary>
    public static bool Finish = false;//战斗是否结束

    /// <summary>
    /// Please Set parameters Map_setText
    /// </summary>
    private float toPlayer_V3;//玩家到炮塔间的距离
    /// <summary>
    /// Accumulates seconds for the once-per-second distance and repair step in LateUpdate.
    /// </summary>
    private float timer;//计时
    /// <summary>
    /// Random repair amount drawn on each one-second tick, one per turret.
    /// </summary>
    private int ValueUp_temp1;//恢复值
    private int ValueUp_temp2;//恢复值
    /// <summary>
    /// Becomes true only when health reaches 1000 and false only at 0, and values in between leave
    /// it unchanged. A repaired turret therefore keeps firing while damaged until it is destroyed,
    /// and a broken one stays off until fully repaired.
    /// </summary>
    public static bool Paotai1_on;//左炮塔是否可用
    public static bool Paotai2_on;//右炮塔是否可用
    /// <summary>
    /// Health or repair amount in the range 0 to 1000, shown as value * 0.1 percent;
    /// Map_TrainWar_Paotai lowers it on hits and LateUpdate raises and clamps it.
    /// </summary>
    public static int Paotai1_Value;//左血量
    public static int Paotai2_Value;//右血量
    public GameObject Paotai1_Text;//左显示
    public GameObject Paotai2_Text;//右显示
    /// <summary>
    /// Written by Map_TrainWar_Paotai.Start and read here for the player distance and as the target
    /// published to Game.
    /// </summary>
    public static Vector3 Paotai1_v3;//左v3
    public static Vector3 Paotai2_v3;//右v3

    /// <summary>
    /// Please Set parameters Map_openclose
    /// </summary>
    public GameObject door1_obj;
    /// <summary>
    /// The door*_obj pair is active while the area is open and the door*_close pair while the event
    /// runs; ReTurn always switches the two pairs to opposite states.
    /// </summary>
    public GameObject door2_obj;
    public GameObject door1_close;
    public GameObject door2_close;

    /// <summary>
    /// Please Set parameters Map_npc
    /// </summary>
    private float WarNpc_Timer = 0f;//计时
    /// <summary>
    /// False while counting down to the next wave, true while that wave is being spawned.
    /// </summary>
    private bool WarNpc_On = false;//战争开关
    private float WarNpc_Cd = 0f;//发射间隔
    /// <summary>
    /// Wave index 0 to 4. After the last wave it becomes 5, which matches no case, so spawning
    /// stops.
    /// </summary>
    private int WarNpc_TeamNum = 0;//波次
    public GameObject WarNpc_csys;//出生坐标
    /// <summary>
    /// Per-type spawn counts for the current wave, all zeroed when a wave completes.
    /// </summary>
    private int WarNpc_TeamTemp1 = 0;//波次数量
    private int WarNpc_TeamTemp2 = 0;
    private int WarNpc_TeamTemp3 = 0;
    /// <summary>
    /// Only tested for null to detect that no Npc-tagged object remains.
    /// </summary>
    private GameObject Tip_NpcOver_obj;//附近没有任何npc时，立即开始下一波
    private float Tip_NpcOver_timer;

    /// <summary>
    /// ReTurn runs first and decides from the saved timer whether the event starts; the wave state
    /// is reset only here, so each entry into the scene begins again from wave 0.
    /// </summary>
    void Start () {
        ReTurn();

        Finish = false;//战斗是否结束

        /// <summary>
        /// Please Set parameters Map_npc
        /// </summary>
        WarNpc_On = false;//战争开关
        WarNpc_Timer = 0f;
        WarNpc_Cd = 0f;
        WarNpc_TeamNum = 0;
        WarNpc_TeamTemp1 = 0;
        WarNpc_TeamTemp2 = 0;
        WarNpc_TeamTemp3 = 0;

        // Starting at 0 keeps the progress tip hidden until the first one-second tick computes a
        // real distance.
        toPlayer_V3 = 0f;//玩家到炮塔间的距离
    }

    /// <summary>
    /// Called from Start and after the battle finishes. The two branches exclude each other through
    /// Event_TrainWar_Timer: a running cooldown resets the area to its open state, while an expired
    /// one (with On false and OutDian_Num 153) starts the event.
    /// </summary>
    void ReTurn () {
        if (Game.Event_TrainWar_Timer > 0f) {
            On = false;
            // Full health makes LateUpdate switch both turrets on and clear their labels.
            Paotai1_Value = 1000;
            Paotai2_Value = 1000;

            door1_obj.SetActive(true);
            door2_obj.SetActive(true);
            door1_close.SetActive(false);
            door2_close.SetActive(false);

            UI_fire.Tip_War_on = false;
            UI_fire.Tip_War_text = "";
        }

        if (Game.Event_TrainWar_Timer <= 0f && On == false && Game.OutDian_Num == 153) {
            On = true;
            // Both turrets start at 0, so LateUpdate switches them off and they have to regenerate
            // from there.
            Paotai1_Value = 0;
            Paotai2_Value = 0;

            door1_obj.SetActive(false);
            door2_obj.SetActive(false);
            door1_close.SetActive(true);
            door2_close.SetActive(true);

            if (UI_NpcSay.NpcSay_on == false) {//战争
                // Event_TrainWar_Finish is 0 before the first clear, giving dialog 100037; after a
                // clear it is 1 and 100039 is used.
                if (Game.Event_TrainWar_Finish == 0) {//未通关
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 100037;//战争开始
                }
                else {//已经通关，二周目开始
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 100039;//战争开始
                }
            }
        }
    }

    /// <summary>
    /// Runs whether or not the event is active, and only while no UI is open and neither player is
    /// autoing.
    /// </summary>
    void FixedUpdate () {
        if (UI_fire.UI_open == false &&
            Player.Autoing == false && Player_1.Autoing == false) {
            // Checks for remaining NPCs once every 10 seconds; inside FixedUpdate, Time.deltaTime
            // returns the fixed step.
            if ((Tip_NpcOver_timer += Time.deltaTime) >= 10f) {
                Tip_NpcOver_timer = 0f;
                Tip_NpcOver_obj = GameObject.FindWithTag("Npc");
                if (Tip_NpcOver_obj == null) {
                    // 999 is above every wave countdown (10, 120 or 60 seconds), so the next
                    // countdown in LateUpdate ends on its first frame. If a wave is still
                    // spawning, the value waits until that wave completes.
                    WarNpc_Timer = 999f;
                }
            }
        }
    }

    void LateUpdate () {
        if (UI_fire.UI_open == false) {
            // Brings back values that damage or repair pushed out of range, for example -40 to 0
            // or 1006 to 1000, before the state checks below read them.
            Paotai1_Value = Mathf.Clamp(Paotai1_Value, 0, 1000);
            if (Paotai1_Value <= 0) {
                Paotai1_Text.GetComponent<TextMesh>().text = "损坏";
                Paotai1_on = false;
            }
            // This also holds at 0, so on that frame the progress text replaces the broken label
            // set just above.
            if (Paotai1_Value < 1000) {
                // The int times 0.1 gives a double, so 537 is shown as "修复进度：53.7%".
                Paotai1_Text.GetComponent<TextMesh>().text = "修复进度：" + Paotai1_Value * 0.1 + "%";
                // While the turret is below full health its position is published in
                // Game.NpcToTag1_V3, and at full health that field is set to Game.Null_V3.
                Game.NpcToTag1_V3 = Paotai1_v3;
            }
            if (Paotai1_Value >= 1000) {
                Paotai1_Text.GetComponent<TextMesh>().text = "";
                Paotai1_on = true;
                Game.NpcToTag1_V3 = Game.Null_V3;
            }

            Paotai2_Value = Mathf.Clamp(Paotai2_Value, 0, 1000);
            if (Paotai2_Value <= 0) {
                Paotai2_Text.GetComponent<TextMesh>().text = "损坏";
                Paotai2_on = false;
            }
            if (Paotai2_Value < 1000) {
                Paotai2_Text.GetComponent<TextMesh>().text = "修复进度：" + Paotai2_Value * 0.1 + "%";
                Game.NpcToTag2_V3 = Paotai2_v3;
            }
            if (Paotai2_Value >= 1000) {
                Paotai2_Text.GetComponent<TextMesh>().text = "";
                Paotai2_on = true;
                Game.NpcToTag2_V3 = Game.Null_V3;
            }

            ///战场控制
            if (On == true) {
                /// 战场时tip
                if (toPlayer_V3 >= 10f) {
                    // The tip is shown only while the player is 10 units or more from the left
                    // turret, using the distance from the last one-second tick.
                    UI_fire.Tip_War_on = true;
                    UI_fire.Tip_War_text = "炮塔修复进度：[左 " + Paotai1_Value * 0.1 + "%] [右 " + Paotai2_Value * 0.1 + "%]";
                }
                if (toPlayer_V3 < 10f) {
                    UI_fire.Tip_War_on = false;
                    UI_fire.Tip_War_text = "";
                }

                ///每秒计算玩家到炮塔的距离，并恢复炮塔的血量
                if ((timer += Time.deltaTime) >= 1f) {
                    // Distance is measured in the x-y plane only, and to the left turret only.
                    toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - Paotai1_v3.x) * (Game.Player_V3.x - Paotai1_v3.x) +
                                            (Game.Player_V3.y - Paotai1_v3.y) * (Game.Player_V3.y - Paotai1_v3.y));
                    timer = 0f;
                    // The integer Random.Range excludes its maximum, giving -2 to 9 with a mean of
                    // 3.5. A turret at 0 therefore takes about 286 seconds on average to reach
                    // 1000.
                    ValueUp_temp1 = Random.Range(-2, 10);//炮塔恢复
                    ValueUp_temp2 = Random.Range(-2, 10);//炮塔恢复
                    // After the add a value can drop below 0 or pass 1000 by up to 9; the Clamp at
                    // the top of the next LateUpdate corrects it.
                    if (Paotai1_Value < 1000) {
                        Paotai1_Value += ValueUp_temp1;
                    }
                    if (Paotai2_Value < 1000) {
                        Paotai2_Value += ValueUp_temp2;
                    }
                }

                // Each wave first counts down with WarNpc_Timer and then spawns on a 3-second
                // cadence with WarNpc_Cd. When its quotas are met it resets the counters and
                // advances WarNpc_TeamNum.
                switch (WarNpc_TeamNum) {
                    case 0://第一波
                        if (WarNpc_On == false) {
                            ///战争计时
                            if ((WarNpc_Timer += Time.deltaTime) >= 10f) {
                                WarNpc_Timer = 0f;
                                WarNpc_On = true;
                                ///镜头
                                if (Player.Autoing == false &&
                                    Player_1.Autoing == false) {
                                    MainCamera.Look_tag_on = true;
                                    MainCamera.Look_tag_timer = 0f;
                                    MainCamera.Tag_v3 = WarNpc_csys.transform.position;
                                }
                                ///战争开始
                                UI_NpcSay.NpcSay_on = true;
                                UI_NpcSay.NpcSay_Num = 100032;
                                Game.GC_ReTurn();
                            }
                        }

                        if (WarNpc_On == true) {
                            ///战争发射间隔
                            if ((WarNpc_Cd += Time.deltaTime) >= 3f) {
                                WarNpc_Cd = 0f;

                                ///战争
                                if (WarNpc_TeamTemp1 < 12) {
                                    WarNpc_TeamTemp1 += 1;
                                    // The BeHit_InOut flag is set on the object held by Npc_all
                                    // before the spawn call that uses the same type number.
                                    Npc_all.Npc_Predator1.GetComponent<Npc_Predator1>().BeHit_InOut = true;
                                    Npc_all.Npc_Instantiate(11, WarNpc_csys.transform.position);
                                }
                                if (WarNpc_TeamTemp2 < 2) {
                                    WarNpc_TeamTemp2 += 1;
                                    Npc_all.Npc_MarauderTank.GetComponent<Npc_MarauderTank>().BeHit_InOut = true;
                                    Npc_all.Npc_Instantiate(17, WarNpc_csys.transform.position);
                                }
                                // Checked on the same tick as the last spawn, so no empty extra
                                // tick is spent.
                                if (WarNpc_TeamTemp1 >= 12 &&
                                    WarNpc_TeamTemp2 >= 2) {
                                    WarNpc_On = false;
                                    ///数据归零
                                    WarNpc_TeamNum += 1;
                                    WarNpc_TeamTemp1 = 0;
                                    WarNpc_TeamTemp2 = 0;
                                    WarNpc_TeamTemp3 = 0;
                                }
                            }
                        }
                        break;
                    case 1://第二波
                        if (WarNpc_On == false) {
                            ///战争计时
                            if ((WarNpc_Timer += Time.deltaTime) >= 120f) {
                                WarNpc_Timer = 0f;
                                WarNpc_On = true;
                                ///镜头
                                if (Player.Autoing == false &&
                                    Player_1.Autoing == false) {
                                    MainCamera.Look_tag_on = true;
                                    MainCamera.Look_tag_timer = 0f;
                                    MainCamera.Tag_v3 = WarNpc_csys.transform.position;
                                }
                                ///战争开始
                                UI_NpcSay.NpcSay_on = true;
                                UI_NpcSay.NpcSay_Num = 100032;
                                Game.GC_ReTurn();
                            }
                        }

                        if (WarNpc_On == true) {
                            ///战争发射间隔
                            if ((WarNpc_Cd += Time.deltaTime) >= 3f) {
                                WarNpc_Cd = 0f;

                                ///战争
                                if (WarNpc_TeamTemp1 < 8) {
                                    WarNpc_TeamTemp1 += 1;
                                    Npc_all.Npc_Predator1.GetComponent<Npc_Predator1>().BeHit_InOut = true;
                                    Npc_all.Npc_Instantiate(11, WarNpc_csys.transform.position);
                                }
                                if (WarNpc_TeamTemp2 < 2) {
                                    WarNpc_TeamTemp2 += 1;
                                    Npc_all.Npc_MarauderAtcTank.GetComponent<Npc_MarauderAtcTank>().BeHit_InOut = true;
                                    Npc_all.Npc_Instantiate(22, WarNpc_csys.transform.position);
                                }
                                if (WarNpc_TeamTemp1 >= 8 &&
                                    WarNpc_TeamTemp2 >= 2) {
                                    WarNpc_On = false;
                                    ///数据归零
                                    WarNpc_TeamNum += 1;
                                    WarNpc_TeamTemp1 = 0;
                                    WarNpc_TeamTemp2 = 0;
                                    WarNpc_TeamTemp3 = 0;
                                }
                            }
                        }
                        break;
                    case 2://第三波
                        if (WarNpc_On == false) {
                            ///战争计时
                            if ((WarNpc_Timer += Time.deltaTime) >= 120f) {
                                WarNpc_Timer = 0f;
                                WarNpc_On = true;
                                ///镜头
                                if (Player.Autoing == false &&
                                    Player_1.Autoing == false) {
                                    MainCamera.Look_tag_on = true;
                                    MainCamera.Look_tag_timer = 0f;
                                    MainCamera.Tag_v3 = WarNpc_csys.transform.position;
                                }
                                ///战争开始
                                UI_NpcSay.NpcSay_on = true;
                                UI_NpcSay.NpcSay_Num = 100032;
                                Game.GC_ReTurn();
                            }
                        }

                        if (WarNpc_On == true) {
                            ///战争发射间隔
                            if ((WarNpc_Cd += Time.deltaTime) >= 3f) {
                                WarNpc_Cd = 0f;

                                ///战争
                                if (WarNpc_TeamTemp1 < 6) {
                                    WarNpc_TeamTemp1 += 1;
                                    Npc_all.Npc_Predator1.GetComponent<Npc_Predator1>().BeHit_InOut = true;
                                    Npc_all.Npc_Instantiate(11, WarNpc_csys.transform.position);
                                }
                                if (WarNpc_TeamTemp2 < 2) {
                                    WarNpc_TeamTemp2 += 1;
                                    Npc_all.Npc_MarauderAtcTank.GetComponent<Npc_MarauderAtcTank>().BeHit_InOut = true;
                                    Npc_all.Npc_Instantiate(22, WarNpc_csys.transform.position);
                                }

                                // Wave 2 mixes three types (6, 2 and 1) and completes on its 6th
                                // tick.
                                if (WarNpc_TeamTemp3 < 1) {
                                    WarNpc_TeamTemp3 += 1;
                                    Npc_all.Npc_MarauderTank.GetComponent<Npc_MarauderTank>().BeHit_InOut = true;
                                    Npc_all.Npc_Instantiate(17, WarNpc_csys.transform.position);
                                }
                                if (WarNpc_TeamTemp1 >= 6 &&
                                    WarNpc_TeamTemp2 >= 2 &&
                                    WarNpc_TeamTemp3 >= 1) {
                                    WarNpc_On = false;
                                    ///数据归零
                                    WarNpc_TeamNum += 1;
                                    WarNpc_TeamTemp1 = 0;
                                    WarNpc_TeamTemp2 = 0;
                                    WarNpc_TeamTemp3 = 0;
                                }
                            }
                        }
                        break;
                    case 3://第四波
                        if (WarNpc_On == false) {
                            ///战争计时
                            if ((WarNpc_Timer += Time.deltaTime) >= 60f) {
                                WarNpc_Timer = 0f;
                                WarNpc_On = true;
                                ///镜头
                                if (Player.Autoing == false &&
                                    Player_1.Autoing == false) {
                                    MainCamera.Look_tag_on = true;
                                    MainCamera.Look_tag_timer = 0f;
                                    MainCamera.Tag_v3 = WarNpc_csys.transform.position;
                                }
                                ///战争开始
                                UI_NpcSay.NpcSay_on = true;
                                UI_NpcSay.NpcSay_Num = 100032;
                                Game.GC_ReTurn();
                            }
                        }

                        if (WarNpc_On == true) {
                            ///战争发射间隔
                            if ((WarNpc_Cd += Time.deltaTime) >= 3f) {
                                WarNpc_Cd = 0f;

                                ///战争
                                if (WarNpc_TeamTemp1 < 20) {
                                    WarNpc_TeamTemp1 += 1;
                                    Npc_all.Npc_Predator1.GetComponent<Npc_Predator1>().BeHit_InOut = true;
                                    Npc_all.Npc_Instantiate(11, WarNpc_csys.transform.position);
                                }
                                if (WarNpc_TeamTemp1 >= 20) {
                                    WarNpc_On = false;
                                    ///数据归零
                                    WarNpc_TeamNum += 1;
                                    WarNpc_TeamTemp1 = 0;
                                    WarNpc_TeamTemp2 = 0;
                                    WarNpc_TeamTemp3 = 0;
                                }
                            }
                        }
                        break;
                    case 4://第五波
                        // Unlike the earlier waves, the last wave starts without a camera pan or
                        // dialog.
                        if (WarNpc_On == false) {
                            ///战争计时
                            if ((WarNpc_Timer += Time.deltaTime) >= 60f) {
                                WarNpc_Timer = 0f;
                                WarNpc_On = true;
                                Game.GC_ReTurn();
                            }
                        }

                        if (WarNpc_On == true) {
                            ///战争发射间隔
                            if ((WarNpc_Cd += Time.deltaTime) >= 3f) {
                                WarNpc_Cd = 0f;

                                ///战争
                                if (WarNpc_TeamTemp1 < 10) {
                                    WarNpc_TeamTemp1 += 1;
                                    Npc_all.Npc_Predator1.GetComponent<Npc_Predator1>().BeHit_InOut = true;
                                    Npc_all.Npc_Instantiate(11, WarNpc_csys.transform.position);
                                }
                                // A single type 23 NPC is spawned on the first tick, without
                                // setting any BeHit_InOut flag.
                                if (WarNpc_TeamTemp2 < 1) {
                                    WarNpc_TeamTemp2 += 1;

                                    ///炸碉堡
                                    Npc_all.Npc_Instantiate(23, WarNpc_csys.transform.position);
                                }
                                // After this wave WarNpc_TeamNum is 5, so no case matches. On
                                // stays true, however, so repair and the tip keep running until
                                // Finish is raised.
                                if (WarNpc_TeamTemp1 >= 10 &&
                                    WarNpc_TeamTemp2 >= 1) {
                                    WarNpc_On = false;
                                    ///数据归零
                                    WarNpc_TeamNum += 1;
                                    WarNpc_TeamTemp1 = 0;
                                    WarNpc_TeamTemp2 = 0;
                                    WarNpc_TeamTemp3 = 0;
                                }
                            }
                        }
                        break;
                }




            }

            ///Finish的激活方式：战争中，炸弹击中僵尸碉堡时；
            /// 战斗完成
            if (Finish == true && On == true) {
                // Clearing On stops the battle block from the next frame, and clearing Finish
                // keeps this branch from running again.
                Finish = false;
                On = false;

                ///二周目
                Game.Event_TrainWar_Finish = 1;
                // 7200 seconds; both values are saved to PlayerPrefs right away.
                Game.Event_TrainWar_Timer = 60f * 120f;//2小时后开启二周目
                PlayerPrefs.SetInt("Event_TrainWar_Finish", Game.Event_TrainWar_Finish);
                PlayerPrefs.SetFloat("Event_TrainWar_Timer", Game.Event_TrainWar_Timer);

                // Event_TrainWar_Timer is now above 0, so ReTurn takes its reset branch: both
                // turrets go to 1000, the doors reopen and the tip is cleared.
                ReTurn();

                // The congratulation dialog is shown only when no other dialog is open; otherwise
                // it is skipped.
                if (UI_NpcSay.NpcSay_on == false) {//恭喜通关
                    UI_NpcSay.NpcSay_on = true;
                    UI_NpcSay.NpcSay_Num = 100038;
                }
            }
        }
    }
}
