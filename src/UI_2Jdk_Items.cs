/*
 * Builds the owned-items list on tab 0 of this screen by walking a fixed sequence of item keys and
 * cloning the button prefab under the grid for every key with a positive count in PlayerPrefs that
 * is not yet listed. Items_on holds one flag character per sequence position, '1' for listed and
 * '0' for not, and Items_on_Num is the cursor into it. A pass runs once each time another script
 * sets Retrun_on. Flags survive between passes, so a later pass adds only newly owned items.
 * LateUpdate clears every flag while the screen is shut or on another tab.
 */
using UnityEngine;

public class UI_2Jdk_Items : MonoBehaviour {
	public static string Items_Name =string.Empty;
	public static bool Retrun_on;
	/// <summary>
	/// Flag string indexed by AddButton's cursor. Index 0 is never used because the cursor is
	/// raised before it is read. It must be longer than the number of AddButton calls, or Substring
	/// and Remove throw ArgumentOutOfRangeException.
	/// </summary>
	public static string Items_on="000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000";
	public static int Items_on_Num=0;
	
	/// <summary>
	/// Copies the inspector references into the static fields that AddButton reads.
	/// </summary>
	private void Start(){
		Grid_Tag = Grid_Tag_obj;
		Grid_Tag2 = Grid_Tag_obj2;
		Items_button = Items_button_obj;
		ScrollView = ScrollView_obj       ;
	}
	public static GameObject Grid_Tag;
	public GameObject Grid_Tag_obj;
	public static GameObject Items_button;
	public GameObject Items_button_obj;
	
	
	
	
	
	public static UIGrid Grid_Tag2;
	public UIGrid Grid_Tag_obj2;
	
	
	
	
	
	
	
	public UIScrollView ScrollView_obj;
	public static UIScrollView ScrollView;
	/// <summary>
	/// Raises the cursor first, so the first call in a pass uses flag index 1, the second uses
	/// index 2, and so on. For example, owning Items_zhupaoNeed while flag 1 is '0' sets it to '1'
	/// and adds one button. If the flag is already '1', nothing is added, which keeps repeated
	/// passes from duplicating buttons.
	/// </summary>
	void AddButton(string Items_Name){
		Items_on_Num=Items_on_Num+1;
		if(PlayerPrefs.GetInt(Items_Name,0)>0){


			if(Items_on.Substring(Items_on_Num,1)=="0"){
				Items_on=Items_on.Remove(Items_on_Num,1);
				Items_on =Items_on.Insert(Items_on_Num, "1");//重新生成字符串  

				// The name is written on the prefab before cloning, so the new instance receives
				// it as its serialized field value.
				Items_button.GetComponent<UI_2Jdk_Items_button>().Items_Name=Items_Name;
				GameObject gameObject0=NGUITools.AddChild(Grid_Tag,Items_button);
				Transform child = gameObject0.transform;
				child.localPosition=new Vector3(0,0,0);
						
						
				
				// Runs after every added child, not once per pass, so a pass that adds several
				// buttons enables the grid and resets the scroll view several times.
				Grid_Tag2.enabled=true;
				ScrollView .ResetPosition();
			}
			
		}else{
			// A count of zero or less clears the flag, so if the item is owned again later, a
			// following pass adds its button anew.
			Items_on=Items_on.Remove(Items_on_Num,1);
			Items_on =Items_on.Insert(Items_on_Num, "0");//重新生成字符串  
		}
		
	}
	void LateUpdate(){
		// While this screen is shut or another tab is shown, all flags are cleared every frame, so
		// the next opening rebuilds the whole list.
		if(UI_fire.UI_open && (UI_2Jdk.on==false || UI_2Jdk.UI_2jdk_Num!=0)){//重置列表记录
			Items_on ="000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000";

		}
		
		
		// Clearing Retrun_on first limits each request to a single pass, and resetting the cursor
		// gives every call the same flag index as last time. The call order fixes each item's flag
		// index and its place in the grid, so inserting or reordering calls shifts which flag
		// belongs to which item.
		if(UI_fire.UI_open  && Retrun_on==true && UI_2Jdk.on==true && UI_2Jdk.UI_2jdk_Num==0){
			Retrun_on=false;
			Items_on_Num=0;

			
			
			AddButton("Items_zhupaoNeed");
			AddButton("Items_fupaoNeed");
			AddButton("Items_seNeed");
			AddButton("Items_cpuNeed");
			AddButton("Items_powerNeed");
			AddButton("Items_chassisNeed");
			
			AddButton("Items_wallet1");
			AddButton("Items_wallet2");
			AddButton("Items_wallet3");
			
			AddButton("Items_Armoredbag1");
			AddButton("Items_Armoredbag2");
			AddButton("Items_Armoredbag3");
			
			AddButton("Items_hp1");
			AddButton("Items_hp2");
			AddButton("Items_hp3");
			AddButton("Items_hp4");
			AddButton("Items_hp5");
			AddButton("Items_BulletZhupao");
			AddButton("Items_BulletFupao");
			AddButton("Items_BulletSE");
			
			AddButton("Items_Human_Hp1");
			AddButton("Items_Human_Hp2");
			AddButton("Items_Human_Hp3");
			AddButton("Items_Human_Hp4");
			AddButton("Items_Human_Power");
			
			AddButton("Items_SpecialSkill_1");
			AddButton("Items_SpecialSkill_2");
			AddButton("Items_SpecialSkill_3");
			AddButton("Items_SpecialSkill_4");
			AddButton("Items_SpecialSkill_5");
			AddButton("Items_SpecialSkill_6");
			AddButton("Items_SpecialSkill_7");
			AddButton("Items_SpecialSkill_8");
			AddButton("Items_SpecialSkill_9");
			
			AddButton("Items_chuanzhenNeed");
			AddButton("Items_muppet");
			
			AddButton("Items_repairkit");
			AddButton("Items_Game");
			AddButton("Items_GameCoin");
			AddButton("Items_Goods");
			AddButton("Items_SparePartsKit");
			AddButton("Items_ReturnGaE");
			AddButton("Items_Chest");
			AddButton("Items_BossSeal");
			AddButton("Items_Map");

			AddButton("Items_Key");
			AddButton("Items_Mima");
			AddButton("Items_MemoryFragments");
			AddButton("Items_CombatData");
			AddButton("Items_GameExchange");
			
			
			AddButton("Items_PaintRed");
			AddButton("Items_PaintBlack");
			AddButton("Items_PaintWhite");
			AddButton("Items_PaintBlue");
			AddButton("Items_PaintCamouflage");
			AddButton("Items_PaintGold");
			AddButton("Items_PaintGreen");
			AddButton("Items_PaintGrey");
			AddButton("Items_PaintYellow");
			
			AddButton("Items_CowMilk");
			AddButton("Items_TurtleMeat");
			AddButton("Items_TurtleShell");
			AddButton("Items_FormicAcid");
			AddButton("Items_CrabMeat");
			AddButton("Items_WornTyre");
			AddButton("Items_Coin");
			AddButton("Items_Pebble");
			AddButton("Items_PeristalticCell");
			AddButton("Items_GreenCell");
			AddButton("Items_GlowStones");
			AddButton("Items_Rag");
			AddButton("Items_PureWater");
			AddButton("Items_MuddyWater");
			AddButton("Items_Camouflage");
			AddButton("Items_Olefin");
			AddButton("Items_AirConditioner");
			AddButton("Items_Gasoline");
			AddButton("Items_Radar");
			AddButton("Items_Ornithocopros");
			AddButton("Items_Lead");
			AddButton("Items_Wrench");
			AddButton("Items_OldElectron");
			AddButton("Items_Screw");
			AddButton("Items_Scrap");
			AddButton("Items_CocProve");
			AddButton("Items_MaraudersID");
			AddButton("Items_GodSadBracelet");
			AddButton("Items_ArbiterLock");			
			
			AddButton("Items_Rose");
			AddButton("Items_TigerFood");
			AddButton("Items_StrongHair");			
			AddButton("Items_VariationFish");			
			AddButton("Items_Iron");		
			AddButton("Items_ChomperSeed");
			
			AddButton("Items_Plant_1");	
			AddButton("Items_Plant_2");	
			AddButton("Items_Plant_3");	
			
			AddButton("Items_Bait");	
			AddButton("Items_FishingRod");	

			AddButton("Items_Fish_1");	
			AddButton("Items_Fish_2");	
			AddButton("Items_Fish_3");	
			
			AddButton("Items_StrongAntLegs");	
			AddButton("Items_AStiffTurtleShell");	
			AddButton("Items_ShinyAlligatorSkin");	

			AddButton("Items_MemoryMetal");	
			
			AddButton("Items_PowerfulGenerator");	
			AddButton("Items_SuperalloyTeeth");	
			
			AddButton("Items_GiantCrabPincers");	
			AddButton("Items_BurningCircuitBoard");	
			
			AddButton("Items_UnknownMetal");	
			
		}
		
	}
	
	
}
