/*
 * Drives the town menu: each frame while the town screen is open, it labels up to eight tab
 * buttons for the current town, train station or transfer point, disables unused tabs and opens
 * the service panel for the selected tab. UI_dk_town_Tag.OnClick writes the clicked tab's Num into
 * the static Tag_Num and raises Npc_on and Refresh, so the tab buttons reach this component
 * without holding a reference to it. LateUpdate uses up Refresh once to reset buttons, labels and
 * panels, then redraws the chosen town and tab. Each service method opens its panel, shows an NPC
 * name, line and portrait, and spawns that NPC's speech prefab only on the first frame after a
 * click.
 */
using UnityEngine;

public class UI_dk_town : MonoBehaviour
{

    /// <summary>
    /// Static, so it is shared by every instance of this component; Start sets it to false.
    /// </summary>
    public static bool ReTurn;
    /// <summary>
    /// Index of the selected tab, written by UI_dk_town_Tag.OnClick; Start does not reset it, so
    /// the last chosen tab carries over, and it starts at 0, the first tab.
    /// </summary>
    public static int Tag_Num = 0;
    /// <summary>
    /// Set by a tab click and cleared by LateUpdate after one reset pass, so the reset runs once
    /// per click rather than every frame.
    /// </summary>
    public static bool Refresh;
    public UIButton[] Tag_button;
	public UILabel[] Tag_button_label;
	public UIPanel Panel_Hunter;
	public UIPanel Panel_Shop;
	public UIPanel Panel_TankSupply;
	public UIPanel Panel_TankRepair;
	public UIPanel Panel_TankReform;
	public UIPanel Panel_TankItems;
	public UIPanel Panel_Bar;
	public UIPanel Panel_Transfer;
	public UIPanel Panel_Hotel;
	public UIPanel Panel_HumanItems;
	public UIPanel Panel_GameExchange;
	public UIPanel Panel_Train;
	/// <summary>
	/// One-shot flag: a click sets it, and the first service method that runs clears it after
	/// spawning the speech prefab, so the prefab is not cloned again on later frames.
	/// </summary>
	public static bool Npc_on;
	/// <summary>
	/// Indexed by service; each service method instantiates its own entry, so the array needs at
	/// least 11 elements.
	/// </summary>
	public GameObject[] Npc_say;
	public GameObject MC_v3;
	public UILabel Npc_name;
	public UILabel Npc_sayText;
	public UISprite Npc_icon;
	public UILabel Label_town_name;

	int Town_Npc_ID;
    
    // Use this for initialization
    void Start()
    {

        // Clears the shared flags so a reset or speech spawn left over from an earlier use does
        // not fire on the first frame.
        ReTurn = false;
        Refresh = false;
		Npc_on = false;
    }

    /// <summary>
    /// Called every frame while its tab is selected, so the panel and texts are reapplied each
    /// frame; only the Npc_on branch has a one-time effect. The other service methods follow the
    /// same pattern with their own panel, text, prefab index and sprite.
    /// </summary>
    void Hunter()
    {
    
		Panel_Hunter.gameObject.SetActive(true);

		Npc_name.text = "克莱达尔：";

		Npc_sayText.text = "那么多通缉犯在逃，好没安全感啊……";
		if(Npc_on)
		{

			// Clones the speech prefab at MC_v3's position and rotation; clearing Npc_on right
			// after limits this to one clone per click.
			Instantiate(Npc_say[0], MC_v3.transform.position, MC_v3.transform.rotation);
			Npc_on = false;
			
		}
		Npc_icon.spriteName = "Npc_1";


    }

    void Shop()
    {
    
		Panel_Shop.gameObject.SetActive(true);

		Npc_name.text = "伊莎贝拉：";

		Npc_sayText.text = "勇士你回来啦。";
		if(Npc_on)
		{
			
			Instantiate(Npc_say[1], MC_v3.transform.position, MC_v3.transform.rotation);
			Npc_on = false;
			
		}
		Npc_icon.spriteName = "Npc_2";
    }

    void TankSupply()
    {  
    
		Panel_TankSupply.gameObject.SetActive(true);

		Npc_name.text = "罗德拉：";

		Npc_sayText.text = "及时补充弹药，才能好好的战斗哦";
		if(Npc_on)
		{
			
			Instantiate(Npc_say[2], MC_v3.transform.position, MC_v3.transform.rotation);
			Npc_on = false;
			
		}

		Npc_icon.spriteName = "Npc_3";

    }

    void TankRepair()
    {
 
		Panel_TankRepair.gameObject.SetActive(true);
		
		Npc_name.text = "斯达克：";
		
		Npc_sayText.text = "战车是有灵魂的！注意保养啊！";
		if(Npc_on)
		{
			
			Instantiate(Npc_say[3], MC_v3.transform.position, MC_v3.transform.rotation);
			Npc_on = false;
			
		}

		Npc_icon.spriteName = "Npc_4";
    }

    void TankReform()
    {
 
		Panel_TankReform.gameObject.SetActive(true);
		
		Npc_name.text = "哈德卡：";
		
		Npc_sayText.text = "你想改造战车？";
		if(Npc_on)
		{
			
			Instantiate(Npc_say[4], MC_v3.transform.position, MC_v3.transform.rotation);
			Npc_on = false;
			
		}

		Npc_icon.spriteName = "Npc_5";
    }

    void TankItems()
    {
    
		Panel_TankItems.gameObject.SetActive(true);
		
		Npc_name.text = "塔塔：";
		
		Npc_sayText.text = "赶紧来带点必须品！";
		if(Npc_on)
		{
			
			Instantiate(Npc_say[5], MC_v3.transform.position, MC_v3.transform.rotation);
			Npc_on = false;
			
		}
		
		Npc_icon.spriteName = "Npc_6";
    }

    void Hotel()
    {
    
		Panel_Hotel.gameObject.SetActive(true);
		
		Npc_name.text = "阿芝莎：";
		
		Npc_sayText.text = "在外面可就没有那么舒适的环境啦";
		if(Npc_on)
		{
			
			Instantiate(Npc_say[6], MC_v3.transform.position, MC_v3.transform.rotation);
			Npc_on = false;
			
		}
		
		Npc_icon.spriteName = "Npc_7";
    }

    void Bar()
    {
		Panel_Bar.gameObject.SetActive(true);
		
		Npc_name.text = "塞西莉雅：";
		
		Npc_sayText.text = "累了吧？";
		if(Npc_on)
		{
			
			Instantiate(Npc_say[7], MC_v3.transform.position, MC_v3.transform.rotation);
			Npc_on = false;
			
		}
		
		Npc_icon.spriteName = "Npc_8";
    }

    void HumanItems()
    {
    
		Panel_HumanItems.gameObject.SetActive(true);
		
		Npc_name.text = "伊戈尔：";
		
		Npc_sayText.text = "虽然人类无法与战车匹敌，但不一定会输啊";
		if(Npc_on)
		{
			
			Instantiate(Npc_say[8], MC_v3.transform.position, MC_v3.transform.rotation);
			Npc_on = false;
			
		}
		
		Npc_icon.spriteName = "Npc_9";
    }

    void Transfer()
    {
    
		Panel_Transfer.gameObject.SetActive(true);
		
		Npc_name.text = "比恩：";
		
		Npc_sayText.text = "站好！别传剩一半！";
		if(Npc_on)
		{
			
			Instantiate(Npc_say[9], MC_v3.transform.position, MC_v3.transform.rotation);
			Npc_on = false;
			
		}
		
		Npc_icon.spriteName = "Npc_10";
    }
    void GameExchange()
    {
		Panel_GameExchange.gameObject.SetActive(true);
		
		Npc_name.text = "商店机械人：";
		
		Npc_sayText.text = "欢迎光临《HAPPY》连锁游戏商店";
		if(Npc_on)
		{
			
			Instantiate(Npc_say[10], MC_v3.transform.position, MC_v3.transform.rotation);
			Npc_on = false;
			
		}
		
		Npc_icon.spriteName = "Npc_11";
    }
    void Train()
    {
    
		Panel_Train.gameObject.SetActive(true);
		
		Npc_name.text = "嘉莉特：";
		
		Npc_sayText.text = "趁着列车还能运行，多点去看看世界吧";
		if(Npc_on)
		{
			
			// Uses the same prefab index as GameExchange.
			Instantiate(Npc_say[10], MC_v3.transform.position, MC_v3.transform.rotation);
			Npc_on = false;
			
		}
		
		Npc_icon.spriteName = "Npc_12";

    }
	
    // Update is called once per frame
    void LateUpdate()
    {
		// Nothing is refreshed or redrawn unless UI_fire.UI_open is true and UI_Num equals 1.
		if(UI_fire.UI_open && UI_fire.UI_Num == 1)
		{

			// Runs before the town drawing below within the same frame, so the new selection is
			// drawn over a clean slate instead of being hidden by the reset.
			if(Refresh)
			{
				// Re-enables all eight tabs; the town cases below only ever disable buttons, so a
				// click is the only point where a tab disabled for an earlier town becomes usable
				// again.
				Tag_button[0].GetComponent<UIButton>().isEnabled = true;
				Tag_button[1].GetComponent<UIButton>().isEnabled = true;
				Tag_button[2].GetComponent<UIButton>().isEnabled = true;
				Tag_button[3].GetComponent<UIButton>().isEnabled = true;
				Tag_button[4].GetComponent<UIButton>().isEnabled = true;
				Tag_button[5].GetComponent<UIButton>().isEnabled = true;
				Tag_button[6].GetComponent<UIButton>().isEnabled = true;
				Tag_button[7].GetComponent<UIButton>().isEnabled = true;
				
				Label_town_name.text = "";
				Tag_button_label[0].text = "";
				Tag_button_label[1].text = "";
				Tag_button_label[2].text = "";
				Tag_button_label[3].text = "";
				Tag_button_label[4].text = "";
				Tag_button_label[5].text = "";
				Tag_button_label[6].text = "";
				Tag_button_label[7].text = "";
				
				// Temporary portrait; the selected service method sets its own sprite later in
				// this frame if Tag_Num matches a case.
				Npc_icon.spriteName = "Npc_0";

				// Hides every panel so only the panel of the newly chosen service is activated by
				// the code further down.
				Panel_Hunter.gameObject.SetActive(false);
				Panel_Shop.gameObject.SetActive(false);
				Panel_TankSupply.gameObject.SetActive(false);
				Panel_TankRepair.gameObject.SetActive(false);
				Panel_TankReform.gameObject.SetActive(false);
				Panel_TankItems.gameObject.SetActive(false);
				Panel_HumanItems.gameObject.SetActive(false);
				Panel_Bar.gameObject.SetActive(false);
				Panel_Transfer.gameObject.SetActive(false);
				Panel_Hotel.gameObject.SetActive(false);
				Panel_GameExchange.gameObject.SetActive(false);
				Panel_Train.gameObject.SetActive(false);

				// Tab 1 is left disabled and grayed after every reset, and none of the town cases
				// below enable it again.
				Tag_button[1].GetComponent<UIButton>().isEnabled = false;
				Tag_button_label[1].color = new Color(0.4f,0.4f,0.4f);

				// Clears the on flags of the item, hotel and human-item sub-screens when the tab
				// changes.
				UI_2Jdk_TankItems.on = false;
				UI_2Jdk_Hotel.on = false;
				UI_2Jdk_HumanItems.on = false;


				Refresh = false;
			}

			// A nonzero train-station ID replaces the town layout with a single train tab and
			// disables all eight buttons, so Tag_Num stays wherever it was.
			if(Game.TrainStation_ID != 0)
			{

				Label_town_name.text = "货运列车";
				Tag_button_label[0].text = "列车站点";
				Tag_button_label[1].text = "";
				Tag_button_label[2].text = "";
				Tag_button_label[3].text = "";
				Tag_button_label[4].text = "";
				Tag_button_label[5].text = "";
				Tag_button_label[6].text = "";
				Tag_button_label[7].text = "";

				Tag_button[0].GetComponent<UIButton>().isEnabled = false;
				Tag_button[1].GetComponent<UIButton>().isEnabled = false;
				Tag_button[2].GetComponent<UIButton>().isEnabled = false;
				Tag_button[3].GetComponent<UIButton>().isEnabled = false;
				Tag_button[4].GetComponent<UIButton>().isEnabled = false;
				Tag_button[5].GetComponent<UIButton>().isEnabled = false;
				Tag_button[6].GetComponent<UIButton>().isEnabled = false;
				Tag_button[7].GetComponent<UIButton>().isEnabled = false;
				
				// Only Tag_Num 0 opens the train panel; any other value leaves every panel hidden.
				switch(Tag_Num)
				{
				case 0:
					Train();
					break;
				}

			}

			// Checked separately from the train block: if both IDs are nonzero, both blocks run in
			// order, and the transfer labels, written last, are the ones shown.
			if(Game.Transfer_ID != 0)
			{
				
				Label_town_name.text = "人用传真机";
				Tag_button_label[0].text = "传送列表";
				Tag_button_label[1].text = "";
				Tag_button_label[2].text = "";
				Tag_button_label[3].text = "";
				Tag_button_label[4].text = "";
				Tag_button_label[5].text = "";
				Tag_button_label[6].text = "";
				Tag_button_label[7].text = "";

				Tag_button[0].GetComponent<UIButton>().isEnabled = false;
				Tag_button[1].GetComponent<UIButton>().isEnabled = false;
				Tag_button[2].GetComponent<UIButton>().isEnabled = false;
				Tag_button[3].GetComponent<UIButton>().isEnabled = false;
				Tag_button[4].GetComponent<UIButton>().isEnabled = false;
				Tag_button[5].GetComponent<UIButton>().isEnabled = false;
				Tag_button[6].GetComponent<UIButton>().isEnabled = false;
				Tag_button[7].GetComponent<UIButton>().isEnabled = false;
				
				switch(Tag_Num)
				{
				case 0:
					Transfer();
					break;
				}
				
			}

			// The town layout is used only when neither a train station nor a transfer point is
			// active.
			if(Game.TrainStation_ID == 0 && Game.Transfer_ID == 0)
			{

			// Town ids not listed here match no case, leaving the labels and panels as the reset
			// made them.
			switch(Game.UI_Town_Num)
			{
			case 0: //拉多镇

				Label_town_name.text = "拉多镇";
				Tag_button_label[0].text = "勇士中心";
				Tag_button_label[1].text = "神秘商店";
				Tag_button_label[2].text = "战车补给店";
				Tag_button_label[3].text = "战车修理店";
				Tag_button_label[4].text = "战车改造店";
				Tag_button_label[5].text = "战车道具店";
				Tag_button_label[6].text = "旅馆";
				Tag_button_label[7].text = "";

				// Seven services fill tabs 0–6, so only tab 7 is disabled here.
				Tag_button[7].GetComponent<UIButton>().isEnabled = false;

				// Tag_Num 7 matches no case here, so no panel opens and the NPC fields keep the
				// reset values.
				switch(Tag_Num)
				{
				case 0:
					Hunter();
					break;
				case 1:
					Shop();
					break;
				case 2:
					TankSupply();
					break;
				case 3:
					TankRepair();
					break;
				case 4:
					TankReform();
					break;
				case 5:
					TankItems();
					break;
				case 6:
					Hotel();
					break;
				}

				break;

			case 7: //波布镇

				Label_town_name.text = "波布镇";
				Tag_button_label[0].text = "勇士中心";
				Tag_button_label[1].text = "神秘商店";
				Tag_button_label[2].text = "战车补给店";
				Tag_button_label[3].text = "战车修理店";
				Tag_button_label[4].text = "战车改造店";
				Tag_button_label[5].text = "战车道具店";
				Tag_button_label[6].text = "旅馆";
				Tag_button_label[7].text = "";
				
				Tag_button[7].GetComponent<UIButton>().isEnabled = false;

				switch(Tag_Num)
				{
				case 0:
					Hunter();
					break;
				case 1:
					Shop();
					break;
				case 2:
					TankSupply();
					break;
				case 3:
					TankRepair();
					break;
				case 4:
					TankReform();
					break;
				case 5:
					TankItems();
					break;
				case 6:
					Hotel();
					break;
				}
				
				break;

			case 8: //玛卡村落

				Label_town_name.text = "玛卡村落";
				Tag_button_label[0].text = "勇士中心";
				Tag_button_label[1].text = "神秘商店";
				Tag_button_label[2].text = "战车补给店";
				Tag_button_label[3].text = "";
				Tag_button_label[4].text = "";
				Tag_button_label[5].text = "";
				Tag_button_label[6].text = "";
				Tag_button_label[7].text = "";
				
				// This village lists only three services, so tabs 3–7 are disabled. Example: if
				// Tag_Num is 4 from an earlier town, no case below matches and no panel opens.
				Tag_button[3].GetComponent<UIButton>().isEnabled = false;
				Tag_button[4].GetComponent<UIButton>().isEnabled = false;
				Tag_button[5].GetComponent<UIButton>().isEnabled = false;
				Tag_button[6].GetComponent<UIButton>().isEnabled = false;
				Tag_button[7].GetComponent<UIButton>().isEnabled = false;

				switch(Tag_Num)
				{
				case 0:
					Hunter();
					break;
				case 1:
					Shop();
					break;
				case 2:
					TankSupply();
					break;
				}
				
				break;

			case 13: //奥拉镇
				
				Label_town_name.text = "奥拉镇";
				Tag_button_label[0].text = "勇士中心";
				Tag_button_label[1].text = "神秘商店";
				// In this town tab 2 opens the tank item shop instead of tank supply, and tab 3
				// opens the game exchange; the tab index is not tied to one service across towns.
				Tag_button_label[2].text = "战车道具店";
				Tag_button_label[3].text = "游戏商店";
				Tag_button_label[4].text = "";
				Tag_button_label[5].text = "";
				Tag_button_label[6].text = "";
				Tag_button_label[7].text = "";

				Tag_button[4].GetComponent<UIButton>().isEnabled = false;
				Tag_button[5].GetComponent<UIButton>().isEnabled = false;
				Tag_button[6].GetComponent<UIButton>().isEnabled = false;
				Tag_button[7].GetComponent<UIButton>().isEnabled = false;
				
				switch(Tag_Num)
				{
				case 0:
					Hunter();
					break;
				case 1:
					Shop();
					break;
				case 2:
					TankItems();
					break;
				case 3:
					GameExchange();
					break;
				}

				break;

			case 27: //洛克码头
				
				Label_town_name.text = "洛克码头";
				Tag_button_label[0].text = "勇士中心";
				Tag_button_label[1].text = "神秘商店";
				Tag_button_label[2].text = "战车补给店";
				Tag_button_label[3].text = "战车修理店";
				Tag_button_label[4].text = "战车改造店";
				Tag_button_label[5].text = "战车道具店";
				Tag_button_label[6].text = "旅馆";
				Tag_button_label[7].text = "";
				
				Tag_button[7].GetComponent<UIButton>().isEnabled = false;

				switch(Tag_Num)
				{
				case 0:
					Hunter();
					break;
				case 1:
					Shop();
					break;
				case 2:
					TankSupply();
					break;
				case 3:
					TankRepair();
					break;
				case 4:
					TankReform();
					break;
				case 5:
					TankItems();
					break;
				case 6:
					Hotel();
					break;
				}
				
				break;
				
			case 54: //迷雾城镇
				
				Label_town_name.text = "迷雾城镇";
				Tag_button_label[0].text = "勇士中心";
				Tag_button_label[1].text = "神秘商店";
				Tag_button_label[2].text = "战车补给店";
				Tag_button_label[3].text = "战车修理店";
				Tag_button_label[4].text = "战车改造店";
				Tag_button_label[5].text = "战车道具店";
				// Tab 6 here opens the human item shop instead of the hotel, and its label
				// matches.
				Tag_button_label[6].text = "人类道具店";
				Tag_button_label[7].text = "";
				
				Tag_button[7].GetComponent<UIButton>().isEnabled = false;

				switch(Tag_Num)
				{
				case 0:
					Hunter();
					break;
				case 1:
					Shop();
					break;
				case 2:
					TankSupply();
					break;
				case 3:
					TankRepair();
					break;
				case 4:
					TankReform();
					break;
				case 5:
					TankItems();
					break;
				case 6:
					HumanItems();
					break;
				}
				
				break;
				
			case 60: //乌尔都市
				
				Label_town_name.text = "乌尔都市";
				Tag_button_label[0].text = "勇士中心";
				Tag_button_label[1].text = "神秘商店";
				Tag_button_label[2].text = "战车补给店";
				Tag_button_label[3].text = "战车修理店";
				Tag_button_label[4].text = "战车改造店";
				Tag_button_label[5].text = "战车道具店";
				Tag_button_label[6].text = "人类道具店";
				Tag_button_label[7].text = "";
				
				Tag_button[7].GetComponent<UIButton>().isEnabled = false;

				switch(Tag_Num)
				{
				case 0:
					Hunter();
					break;
				case 1:
					Shop();
					break;
				case 2:
					TankSupply();
					break;
				case 3:
					TankRepair();
					break;
				case 4:
					TankReform();
					break;
				case 5:
					TankItems();
					break;
				case 6:
					HumanItems();
					break;
				}
				
				break;
				
			// Tab 4 opens the train panel from inside a town, the same panel a nonzero
			// TrainStation_ID shows on its own.
			case 71: //列车中心
				
				Label_town_name.text = "列车中心";
				Tag_button_label[0].text = "勇士中心";
				Tag_button_label[1].text = "神秘商店";
				Tag_button_label[2].text = "战车补给店";
				Tag_button_label[3].text = "战车修理店";
				Tag_button_label[4].text = "列车站点";
				Tag_button_label[5].text = "";
				Tag_button_label[6].text = "";
				Tag_button_label[7].text = "";
				
				Tag_button[5].GetComponent<UIButton>().isEnabled = false;
				Tag_button[6].GetComponent<UIButton>().isEnabled = false;
				Tag_button[7].GetComponent<UIButton>().isEnabled = false;

				switch(Tag_Num)
				{
				case 0:
					Hunter();
					break;
				case 1:
					Shop();
					break;
				case 2:
					TankSupply();
					break;
				case 3:
					TankRepair();
					break;
				case 4:
					Train();
					break;
				}
				
				break;
				
			case 80: //废水之都
				
				Label_town_name.text = "废水之都";
				Tag_button_label[0].text = "勇士中心";
				Tag_button_label[1].text = "神秘商店";
				Tag_button_label[2].text = "战车补给店";
				Tag_button_label[3].text = "战车修理店";
				Tag_button_label[4].text = "列车站点";
				Tag_button_label[5].text = "";
				Tag_button_label[6].text = "";
				Tag_button_label[7].text = "";
				
				// Same five-tab layout as the train hub above, so tabs 5–7 are disabled.
				Tag_button[5].GetComponent<UIButton>().isEnabled = false;
				Tag_button[6].GetComponent<UIButton>().isEnabled = false;
				Tag_button[7].GetComponent<UIButton>().isEnabled = false;

				switch(Tag_Num)
				{
				case 0:
					Hunter();
					break;
				case 1:
					Shop();
					break;
				case 2:
					TankSupply();
					break;
				case 3:
					TankRepair();
					break;
				case 4:
					Train();
					break;
				}

				break;

			case 92: //藤树村
				
				Label_town_name.text = "藤树村";
				Tag_button_label[0].text = "勇士中心";
				Tag_button_label[1].text = "神秘商店";
				Tag_button_label[2].text = "战车补给店";
				Tag_button_label[3].text = "战车修理店";
				// Tab 4 opens the transfer panel here, while the hub towns use that slot for the
				// train.
				Tag_button_label[4].text = "人用传真机";
				Tag_button_label[5].text = "";
				Tag_button_label[6].text = "";
				Tag_button_label[7].text = "";
				
				Tag_button[5].GetComponent<UIButton>().isEnabled = false;
				Tag_button[6].GetComponent<UIButton>().isEnabled = false;
				Tag_button[7].GetComponent<UIButton>().isEnabled = false;

				switch(Tag_Num)
				{
				case 0:
					Hunter();
					break;
				case 1:
					Shop();
					break;
				case 2:
					TankSupply();
					break;
				case 3:
					TankRepair();
					break;
				case 4:
					Transfer();
					break;
				}
				
				break;
			}
			}
		}

    }
}
