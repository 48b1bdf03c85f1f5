// Scene parts of the town services: the HUD's menu button, the town menu with its twelve counters, the buy
// window's buttons, the inn's sleep overlay, the train map, the human transfer pad and the lift, and the places
// they lead to.
using System;
using UnityEngine;

public static partial class Scenes
{
    public static UI_dk_town TownMenu;
    public static GameObject MenuButton, MenuClose;
    public static GameObject[] Tabs, HunterButtons, SupplyButtons, RepairButtons, ReformButtons, ItemButtons,
        HumanItemButtons, BedButtons, BuyButtons, LiftButtons;
    public static GameObject TransferFare, TrainTicket, Pad, PadSelect, PadStart;
    public static UI_2Jdk_Transfer TransferRow;
    public static UI_2Jdk_Train TrainRow;
    public static UI_2Jdk_Hotel Inn;
    public static UI_Scene_Transfer PadPanel, PadRow;
    public static Map_InTrain_StartFire TrainRaid;
    public static Map_NewGrey_Lift LiftMachine;
    public static UI_Scene_Lift LiftPanel;

    public static void Services()
    {
        // The menu button on the HUD; the town menu sits in UI_fire's Panel_Town, its close button with it.
        MenuButton = Obj("Button_Menu", Hud, typeof(UIButton), typeof(UI_open));
        GameObject root = Hud.GetComponent<UI_fire>().Panel_Town;
        MenuClose = Obj("Button_Close", root, typeof(UIButton), typeof(UI_open));
        MenuClose.GetComponent<UI_open>().thisNum = 1;

        var m = root.AddComponent<UI_dk_town>();
        m.Panel_Hunter = CounterPanel(root, "Panel_Hunter", typeof(UI_2Jdk_Hunter));
        m.Panel_Shop = CounterPanel(root, "Panel_Shop");
        m.Panel_TankSupply = CounterPanel(root, "Panel_TankSupply", typeof(UI_2Jdk_TankSupply));
        m.Panel_TankRepair = CounterPanel(root, "Panel_TankRepair", typeof(UI_2Jdk_TankRepair));
        m.Panel_TankReform = CounterPanel(root, "Panel_TankReform", typeof(UI_2Jdk_TankReform));
        m.Panel_TankItems = CounterPanel(root, "Panel_TankItems", typeof(UI_2Jdk_TankItems));
        m.Panel_Bar = CounterPanel(root, "Panel_Bar");
        m.Panel_Transfer = CounterPanel(root, "Panel_Transfer");
        m.Panel_Hotel = CounterPanel(root, "Panel_Hotel");
        m.Panel_HumanItems = CounterPanel(root, "Panel_HumanItems", typeof(UI_2Jdk_HumanItems));
        m.Panel_GameExchange = CounterPanel(root, "Panel_GameExchange");
        m.Panel_Train = CounterPanel(root, "Panel_Train");
        m.Npc_say = new GameObject[Slots];
        for (int i = 0; i < Slots; i++) m.Npc_say[i] = Template("Npc_say_" + i);
        Fill(m);
        TownMenu = m;
        Tabs = new GameObject[8];
        for (int i = 0; i < 8; i++) (Tabs[i] = m.Tag_button[i].gameObject).AddComponent<UI_dk_town_Tag>().Num = i;

        HunterButtons = CounterButtons<UI_2Jdk_Hunter_button>(m.Panel_Hunter, 0, 1, 2);
        SupplyButtons = CounterButtons<UI_2Jdk_TankSupply_button>(m.Panel_TankSupply, 0, 1, 2, 3, 4, 5, 6, 7, 8);
        RepairButtons = CounterButtons<UI_2Jdk_TankRepair_button>(m.Panel_TankRepair, 0, 1, 2, 3, 4, 5);
        ReformButtons = CounterButtons<UI_2Jdk_TankReform_button>(m.Panel_TankReform, 0, 1, 2, 3, 4, 5, 6);
        ItemButtons = ShopRows<UI_2Jdk_TankItems_button>(m.Panel_TankItems.GetComponent<UI_2Jdk_TankItems>().button);
        HumanItemButtons = ShopRows<UI_2Jdk_HumanItems_button>(m.Panel_HumanItems.GetComponent<UI_2Jdk_HumanItems>().button);

        // The fare teleporter and the train: row 0 is the heading, rows 1 and 2 slide in for the destinations.
        TransferRow = DestinationRow<UI_2Jdk_Transfer, UI_2Jdk_Transfer_button>(m.Panel_Transfer, 1);
        DestinationRow<UI_2Jdk_Transfer, UI_2Jdk_Transfer_button>(m.Panel_Transfer, 2);
        TransferFare = TransferRow.button_obj;
        TrainRow = DestinationRow<UI_2Jdk_Train, UI_2Jdk_Train_button>(m.Panel_Train, 1);
        DestinationRow<UI_2Jdk_Train, UI_2Jdk_Train_button>(m.Panel_Train, 2);
        TrainTicket = TrainRow.button_obj;

        // The prize exchange: a grid that the list's entries are cloned into.
        var ex = m.Panel_GameExchange.gameObject.AddComponent<UI_2Jdk_GameExchange>();
        ex.Grid_Tag_obj = Obj("Grid", ex.gameObject, typeof(UIGrid));
        ex.Grid_Tag_obj2 = ex.Grid_Tag_obj.GetComponent<UIGrid>();
        ex.GameExchange_button_obj = Template("GameExchange_button", typeof(UI_2Jdk_GameExchange_button));
        ex.GameExchange_button_obj.GetComponent<UI_2Jdk_GameExchange_button>().Button_Use.gameObject.AddComponent<UI_2Jdk_GameExchange_button_use>();
        Fill(ex);

        // The inn: the beds on its panel, the sleep overlay outside the menu so that it plays on after the menu closes.
        Inn = Obj("UI_2Jdk_Hotel", Hud, typeof(UI_2Jdk_Hotel)).GetComponent<UI_2Jdk_Hotel>();
        Inn.Panel_Sleep.gameObject.SetActive(false);
        BedButtons = CounterButtons<UI_2Jdk_Hotel_button>(m.Panel_Hotel, 1, 2, 3, 4, 5);

        // The buy window's buttons: one less, one more, buy, close.
        GameObject buy = Hud.GetComponent<UI_All>().Panel_Buy;
        BuyButtons = new GameObject[4];
        for (int i = 1; i <= 3; i++) (BuyButtons[i - 1] = Obj("Buy_button_" + i, buy, typeof(UIButton), typeof(UI_All_button))).GetComponent<UI_All_button>().Num = i;
        var close = (BuyButtons[3] = Obj("Buy_close", buy, typeof(UIButton), typeof(UI_OpenOrClose))).GetComponent<UI_OpenOrClose>();
        close.Panel_ID = 1; close.Open = false;

        // Places: town number in the comment, spawn points as the travel calls name them.
        TownPlace("废水之都", 100, 167);                    // 80
        TownPlace("列车中心", 120, 149, 150);               // 71
        TownPlace("藤树村", 140, 200, 201);                 // 92
        GameObject alpha = TownPlace("阿尔法商会", 160, 20001, 181); // 88, its station 86
        TownPlace("梦境", 180, 176);                        // 84

        // The train (83): its ride, the raid check and the carriage that turns with the direction of travel.
        GameObject train = TownPlace("货运列车", 80, 174, 175);
        var ride = train.AddComponent<Map_InTrain>();
        ride.Camera_obj = Cam;
        TrainRaid = Obj("InTrain_StartFire", train, typeof(Map_InTrain_StartFire)).GetComponent<Map_InTrain_StartFire>();
        Obj("Train_body", train, typeof(Scene_Contrary_Obj));

        // The human transfer pad (station 1) at 阿尔法商会's arrival point, with its terminal's talk.
        Pad = Obj("Transfer_pad", alpha, typeof(CircleCollider2D), typeof(Scene_Transfer_obj));
        Pad.transform.position = alpha.transform.Find("OutDian_20001").position;
        Pad.GetComponent<CircleCollider2D>().isTrigger = true;
        Pad.GetComponent<CircleCollider2D>().radius = 1;   // as wide as its terminal's talk zone
        Pad.GetComponent<Scene_Transfer_obj>().MyTransferID = 1;
        TalkZone(Pad.transform.position, 100050);
        // The transfer screen: Num 0 runs it, row 1 and its select button sit in lan_obj[1].
        PadPanel = Obj("UI_Scene_Transfer", Hud, typeof(UI_Scene_Transfer)).GetComponent<UI_Scene_Transfer>();
        GameObject screen = PadPanel.UI_Transfer.gameObject;
        foreach (GameObject lan in PadPanel.lan_obj) lan.transform.SetParent(screen.transform, false);
        PadRow = PadWidget(PadPanel.lan_obj[1], 1).GetComponent<UI_Scene_Transfer>();
        PadSelect = PadWidget(PadPanel.lan_obj[1], 11);
        PadStart = PadWidget(screen, 100);
        PadWidget(screen, 101);

        // The lift of the grey building (town 30): its machine, the floor panel and the floors' spawn points.
        GameObject tower = TownPlace("灰色大楼", 200, 70, 71, 72, 73, 74, 75, 300);
        LiftMachine = Obj("Lift", tower, typeof(Map_NewGrey_Lift), typeof(CircleCollider2D)).GetComponent<Map_NewGrey_Lift>();
        LiftMachine.GetComponent<CircleCollider2D>().isTrigger = true;
        LiftPanel = Obj("UI_Scene_Lift", Hud, typeof(UI_Scene_Lift)).GetComponent<UI_Scene_Lift>();
        LiftPanel.UI_inlift.gameObject.SetActive(false);
        LiftButtons = new GameObject[7];
        for (int i = 1; i <= 7; i++)
        {
            int num = i == 7 ? 100 : i;
            var b = Obj("Lift_" + num, LiftPanel.UI_inlift.gameObject, typeof(UI_Scene_Lift));
            b.GetComponent<UI_Scene_Lift>().Num = num;
            LiftButtons[i - 1] = b;
        }
    }

    static UIPanel CounterPanel(GameObject parent, string name, params Type[] comps)
    {
        var all = new Type[comps.Length + 1];
        all[0] = typeof(UIPanel);
        comps.CopyTo(all, 1);
        return Obj(name, parent, all).GetComponent<UIPanel>();
    }

    // A panel's buttons, each with the script and its Num.
    static GameObject[] CounterButtons<T>(UIPanel p, params int[] nums) where T : MonoBehaviour
    {
        var r = new GameObject[nums.Length];
        for (int i = 0; i < nums.Length; i++)
        {
            r[i] = Obj(typeof(T).Name + "_" + nums[i], p.gameObject, typeof(UIButton), typeof(T));
            typeof(T).GetField("Num").SetValue(r[i].GetComponent<T>(), nums[i]);
        }
        return r;
    }

    // A shop's five rows: the row's button gets the shop's button script.
    static GameObject[] ShopRows<T>(UIButton[] buttons) where T : MonoBehaviour
    {
        var r = new GameObject[5];
        for (int i = 0; i < 5; i++) (r[i] = buttons[i].gameObject).AddComponent<T>();
        return r;
    }

    static R DestinationRow<R, B>(UIPanel p, int num) where R : MonoBehaviour where B : MonoBehaviour
    {
        var row = Obj(typeof(R).Name + "_" + num, p.gameObject, typeof(R)).GetComponent<R>();
        typeof(R).GetField("Num").SetValue(row, num);
        var b = (GameObject)typeof(R).GetField("button_obj").GetValue(row);
        b.AddComponent<UIButton>();
        b.AddComponent<B>();
        return row;
    }

    static GameObject PadWidget(GameObject parent, int num)
    {
        var w = Obj("Transfer_" + num, parent, typeof(UI_Scene_Transfer));
        w.GetComponent<UI_Scene_Transfer>().Num = num;
        return w;
    }

    // A place: its name object at (5x, 0), 100 m from the next, with spawn points "OutDian_<n>" a step apart.
    static GameObject TownPlace(string name, float x, params int[] dian)
    {
        var p = Obj(name, null);
        p.transform.position = new Vector3(x * 5, 0, 0);
        for (int i = 0; i < dian.Length; i++) Obj("OutDian_" + dian[i], p).transform.localPosition = new Vector3(i * 3, 0, 0);
        return p;
    }
}
