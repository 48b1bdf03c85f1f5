/*
 * Drives one menu panel with several sub-pages. Each LateUpdate either hides everything when on is
 * false, or shows the main panel plus the page chosen by UI_2jdk_Num and sets the title label to
 * match. Return asks for a one-off reset that hides every page and the map camera. Opening the
 * menu pauses the game through Game.Stop unless an NPC dialogue is open. Closing it unpauses only
 * when neither UI_fire nor the NPC dialogue is open.
 */
using UnityEngine;

public class UI_2Jdk : MonoBehaviour {

	public static bool on = false;
    public static bool Return;
    public UIPanel Panel_2jdk;
	/// <summary>
	/// Selects the page: 0 Panel_Items, 1 Panel_Chuanzhen, 2 Panel_ZBliebiao, 4 Panel_TaskList, 5
	/// Panel_map with its camera, 6 Panel_Human, 7 Panel_Pet, 99 Panel_AboutApp and 100
	/// Panel_Notice. 3 or any other value shows only the main panel and leaves the title as it was.
	/// </summary>
	public static int UI_2jdk_Num;
	/// <summary>
	/// Equipment slot for page 2: values 1 to 6 choose whose Use_Name becomes the title, and any
	/// other value leaves the title unchanged while the list still opens.
	/// </summary>
	public static int UI_ZB_Num;
	public GameObject Panel_Items;
	public GameObject Panel_Chuanzhen;
    public GameObject Panel_ZBliebiao;
    public GameObject Panel_AboutApp;
	public GameObject Panel_TaskList;
    public GameObject Panel_map;
    public GameObject Panel_Human;
    public GameObject Panel_Pet;
	public GameObject Panel_Notice;
    public GameObject Camera_map;
	public UILabel label_2jdk_name;

	// Use this for initialization
	void Start () {
        Camera_map.SetActive(false);
        Return = true;
        // For example, a saved version that differs from Game.AppVersionID with Game_timer at 3600
        // or more opens page 100 and sets the Retrun_on flags of the item and equipment list
        // scripts. A first run has Game_timer at 0, so the notice stays closed.
        if (PlayerPrefs.GetString("AppVersionID", "") != Game.AppVersionID&& PlayerPrefs.GetFloat("Game_timer",0) >=3600)
        {
            on = true;
            UI_2jdk_Num = 100;
            UI_ZB_Num = 0;
            UI_2Jdk_Items.Retrun_on = true;
            UI_2Jdk_ZBliebiao.Retrun_on = true;
            Return = true;
        }

    }

    private void LateUpdate()
    {
        // Hides every page and the map camera once; the on branches below run in the same frame
        // and reapply the current state right away.
        if (Return == true) {
            Panel_2jdk.gameObject.SetActive(false);
            Panel_Items.SetActive (false);
            Panel_Chuanzhen.SetActive (false);
            Panel_ZBliebiao.SetActive (false);
            Panel_AboutApp.SetActive (false);
			Panel_TaskList.SetActive (false);
            Panel_map.SetActive(false);
            Panel_Human.SetActive(false);
            Panel_Pet.SetActive(false);
			Panel_Notice.SetActive (false);
			Return = false;
            Camera_map.SetActive(false);


        }
        // This repeats every frame while the menu is closed, so any page switched on elsewhere is
        // hidden again.
        if (on == false) {
            Panel_2jdk.gameObject.SetActive(false);
            Panel_Items.SetActive (false);
			Panel_Chuanzhen.SetActive (false);
            Panel_ZBliebiao.SetActive (false);
            Panel_AboutApp.SetActive (false);
			Panel_TaskList.SetActive (false);
            Panel_map.SetActive(false);
            Panel_Human.SetActive(false);
            Panel_Pet.SetActive(false);
			Panel_Notice.SetActive (false);
            // The game is unpaused only when no other pausing UI is open, so closing this menu
            // doesn't override those.
            if (UI_fire.UI_open == false && UI_NpcSay.NpcSay_on == false)
            {
                Game.Stop = false;
            }
            Camera_map.SetActive(false);
        }

        // Nothing in this branch hides pages, so changing UI_2jdk_Num while the menu is open
        // leaves the previous page active until Return is set or the menu closes.
        if (on == true) {
            Panel_2jdk.gameObject.SetActive(true);
            if (UI_NpcSay.NpcSay_on == false)
            {
                Game.Stop = true;
            }
            switch (UI_2jdk_Num) {
            case 0:
                label_2jdk_name.text = "物品仓库";
                Panel_Items.SetActive (true);
                break;
            case 1:
                label_2jdk_name.text = "传真系统";
                Panel_Chuanzhen.SetActive (true);
                break;
            case 2:
                // Each Use_Name is read every frame, so the title follows changes to the equipped
                // item while the list is open.
                switch (UI_ZB_Num) {
                case 1:
                    label_2jdk_name.text = Player_Zhupao.Use_Name;
                    break;
                case 2:
                    label_2jdk_name.text = Player_Fupao.Use_Name;
                    break;
                case 3:
                    label_2jdk_name.text = Player_SE.Use_Name;
                    break;
                case 4:
                    label_2jdk_name.text = Player_Cpu.Use_Name;

                    break;
                case 5:
                    label_2jdk_name.text = Player_Power.Use_Name;

                    break;
                case 6:
                    label_2jdk_name.text = Player_Chassis.Use_Name;
                    break;
                }
                Panel_ZBliebiao.SetActive (true);
                break;
            case 4:
                label_2jdk_name.text = "冒险日志";
                Panel_TaskList.SetActive (true);
                break;
            case 5:
                label_2jdk_name.text = "卫星地图";
                Panel_map.SetActive(true);
                // The map camera belongs only to page 5; both the reset branch and the closed
                // branch switch it off.
                Camera_map.SetActive(true);

                break;
            case 6:
                label_2jdk_name.text = "角色属性";
                Panel_Human.SetActive(true);
                break;
             case 7:
                label_2jdk_name.text = "战宠属性";
                Panel_Pet.SetActive(true);
                break;
            case 99:
                label_2jdk_name.text = "关于游戏";
                Panel_AboutApp.SetActive(true);
                break;
            case 100:
                label_2jdk_name.text = "公告";
                Panel_Notice.SetActive(true);
                break;
            }
        }
    }
}
