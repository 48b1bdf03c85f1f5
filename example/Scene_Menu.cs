// The in-game menu of the "playing" scene: the HUD's menu button, UI_2Jdk with its pages, the item-use window
// and the buttons that close UI_All's windows.
using System;
using UnityEngine;

public static partial class Scenes
{
    public static UI_2Jdk Menu2Jdk;
    public static GameObject MenuOpenButton, MenuCloseButton, ItemsUseWindow, ItemsUseOk, ItemsUseCancel, BuyCloseButton, Tip3CloseButton;
    public static GameObject[] MenuTabs = new GameObject[101];
    public static GameObject[] FaxButtons = new GameObject[10], AboutButtons = new GameObject[13], NoticeButtons = new GameObject[4];

    public static void MenuPages()
    {
        MenuOpenButton = Obj("UI_open", Hud, typeof(UIButton), typeof(UI_open));
        // The HUD's menu panel: its close (closing a page: the open page, then the menu) and a tab a page
        // (UI_All.OpenOrClose_UI 2000 + page; equipment kinds 2011-2016), the tabs in their own group.
        var fire = Hud.GetComponent<UI_fire>();
        MenuCloseButton = MenuCloser(fire.Panel_Menu, 2000);
        fire.Panel_Menu_Tab.transform.SetParent(fire.Panel_Menu.transform, false);
        foreach (int id in new[] { 2000, 2001, 2004, 2005, 2006, 2007, 2099, 2100, 2011, 2012, 2013, 2014, 2015, 2016 })
        {
            var tab = Obj("Tab_" + id, fire.Panel_Menu_Tab, typeof(UIButton), typeof(UI_OpenOrClose));
            tab.GetComponent<UI_OpenOrClose>().Panel_ID = id;
            MenuTabs[id - 2000] = tab;
        }
        var ui = Hud.GetComponent<UI_All>();
        BuyCloseButton = MenuCloser(ui.Panel_Buy, 1);
        Tip3CloseButton = MenuCloser(ui.Panel_3Jdk_Tip, 1000);

        Menu2Jdk = Obj("UI_2Jdk", null, typeof(UI_2Jdk)).GetComponent<UI_2Jdk>();

        // The bag: its list on an object that stays active (it clears its record while the page is shut), the grid on
        // the page, a button prefab for each owned item, and the item-use window with its use and cancel buttons.
        var bag = Obj("UI_2Jdk_Items", Menu2Jdk.gameObject).AddComponent<UI_2Jdk_Items>();
        bag.Grid_Tag_obj = Obj("Grid_Tag_obj", Menu2Jdk.Panel_Items, typeof(UIGrid));
        bag.Grid_Tag_obj2 = bag.Grid_Tag_obj.GetComponent<UIGrid>();
        bag.Items_button_obj = MenuRow("Items_button", typeof(UI_2Jdk_Items_button));
        bag.Items_button_obj.GetComponent<UI_2Jdk_Items_button>().all = bag.Items_button_obj;
        Fill(bag);
        ItemsUseWindow = Obj("UI_3Jdk_ItemsUse", Menu2Jdk.Panel_Items, typeof(UI_3Jdk_ItemsUse));
        var use = ItemsUseWindow.GetComponent<UI_3Jdk_ItemsUse>();
        ItemsUseOk = Obj("Button_Use", use.Panel, typeof(UIButton), typeof(UI_3Jdk_ItemsUse));
        ItemsUseOk.GetComponent<UI_3Jdk_ItemsUse>().Button_ID = 1;
        ItemsUseCancel = Obj("Button_Cancel", use.Panel, typeof(UIButton), typeof(UI_3Jdk_ItemsUse));
        ItemsUseCancel.GetComponent<UI_3Jdk_ItemsUse>().Button_ID = 2;

        // Fax travel: one button a town, 1-9.
        for (int i = 1; i < 10; i++)
        {
            FaxButtons[i] = Obj("Chuanzhen_button_" + i, Menu2Jdk.Panel_Chuanzhen, typeof(UIButton), typeof(UI_2Jdk_Chuanzhen_button));
            FaxButtons[i].GetComponent<UI_2Jdk_Chuanzhen_button>().Num = i;
        }

        // The equipment list: row prefabs (guns, other parts), each with its use button.
        var zb = Menu2Jdk.Panel_ZBliebiao.AddComponent<UI_2Jdk_ZBliebiao>();
        zb.ZB1_button_obj = MenuRow("ZB1_button", typeof(UI_2Jdk_ZBliebiao_button));
        zb.ZB2_button_obj = MenuRow("ZB2_button", typeof(UI_2Jdk_ZBliebiao_button));
        Fill(zb);
        foreach (GameObject r in new[] { zb.ZB1_button_obj, zb.ZB2_button_obj })
            r.GetComponent<UI_2Jdk_ZBliebiao_button>().Button_Use.gameObject.AddComponent<UI_2Jdk_ZBliebiao_button_Use>();

        // The log: a toggle prefab a quest.
        var log = Menu2Jdk.Panel_TaskList.AddComponent<UI_2Jdk_TaskList>();
        log.Task_button_obj = MenuRow("Task_button", typeof(UI_2Jdk_TaskList_button));
        log.Task_button_obj.GetComponent<UI_2Jdk_TaskList_button>().all = log.Task_button_obj;
        Fill(log);

        Add<UI_2Jdk_Human>(Menu2Jdk.Panel_Human);
        Add<UI_2Jdk_Pet>(Menu2Jdk.Panel_Pet);

        // About and settings: the texts (Num 0, also the ad button) and the buttons 1-12.
        for (int i = 0; i < 13; i++)
        {
            AboutButtons[i] = Obj("AboutApp_" + i, Menu2Jdk.Panel_AboutApp, typeof(UIButton), typeof(UI_2Jdk_AboutApp));
            AboutButtons[i].GetComponent<UI_2Jdk_AboutApp>().Num = i;
        }
        for (int i = 1; i < 4; i++)
        {
            NoticeButtons[i] = Obj("Notice_" + i, Menu2Jdk.Panel_Notice, typeof(UIButton), typeof(UI_2Jdk_Notice));
            NoticeButtons[i].GetComponent<UI_2Jdk_Notice>().Num = i;
        }
    }

    static GameObject MenuRow(string name, Type t) => Template(name, typeof(UIButton), t);

    static GameObject MenuCloser(GameObject panel, int id)
    {
        var go = Obj("Button_Close", panel, typeof(UIButton), typeof(UI_OpenOrClose));
        var b = go.GetComponent<UI_OpenOrClose>();
        b.Panel_ID = id; b.Open = false;
        return go;
    }
}
