/*
 * Builds a scrolling list of equipment buttons. When Retrun_on is set and the menu state matches,
 * LateUpdate clears the flag and picks a category from UI_2Jdk.UI_ZB_Num, 1 to 6. For that
 * category it always adds buttons for IDs 2 and 1, and adds IDs 3 to 7 only when the matching
 * PlayerPrefs "_Have" key is 1. ZBliebiao_on keeps each ID from being added twice until
 * UI_2Jdk_ZBliebiao_button destroys its entry and resets the flag. Start copies the inspector
 * references into statics, so it must run before any AddZB_button call.
 */
using UnityEngine;

public class UI_2Jdk_ZBliebiao : MonoBehaviour {

	/// <summary>
	/// One character per ID, set to '1' while a button for that ID is in the list. The ID is used
	/// directly as the index, so it must be below the string length or Substring throws. Flags are
	/// not split by Type, so the same ID in different categories shares one character.
	/// </summary>
	public static string ZBliebiao_on="000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000";
	
	/// <summary>
	/// Setting this requests one rebuild; LateUpdate clears it at once, so each request adds
	/// buttons only once.
	/// </summary>
	public static bool Retrun_on=false;
	public static GameObject Grid_Tag;public GameObject Grid_Tag_obj;
	public static UIGrid Grid_Tag2;public UIGrid Grid_Tag_obj2;
	
	public static GameObject ZB1_button;public GameObject ZB1_button_obj;
	public static GameObject ZB2_button;public GameObject ZB2_button_obj;
	
	public UIScrollView ScrollView_obj;
	public static UIScrollView ScrollView;
	
	/// <summary>
	/// The statics let the static AddZB_button reach scene objects; if several instances run Start,
	/// the last one's references are kept.
	/// </summary>
	void Start () {
		Grid_Tag=Grid_Tag_obj;
		Grid_Tag2=Grid_Tag_obj2;
		
		ZB1_button=ZB1_button_obj;
		ZB2_button=ZB2_button_obj;
		
		ScrollView=ScrollView_obj;
	}
	
	/// <summary>
	/// Adds one button under Grid_Tag for ZB_Num_ID unless its flag is already '1'. Types 1 to 3
	/// clone ZB1_button and types above 3 clone ZB2_button. The prefab's Num is set before
	/// AddChild, so the clone carries the ID. For obj_y 3 the clone sits at (3,3,0) for Type 1 and
	/// at (0,3,0) for Type 5.
	/// </summary>
	public static void AddZB_button(int Type,int ZB_Num_ID,float obj_y)
	{
		if(ZBliebiao_on.Substring(ZB_Num_ID,1)=="0")
		{
			// Remove followed by Insert replaces a single character and keeps the string length
			// unchanged.
			ZBliebiao_on=ZBliebiao_on.Remove(ZB_Num_ID,1);ZBliebiao_on=ZBliebiao_on.Insert(ZB_Num_ID,"1");
			if(Type<=3)
			{
				ZB1_button.GetComponent<UI_2Jdk_ZBliebiao_button>().Num=ZB_Num_ID;
				GameObject newButtonObj=NGUITools.AddChild(Grid_Tag,ZB1_button);
				Transform newButton=newButtonObj.transform;
				newButton.localPosition=new Vector3(obj_y,obj_y,0);
			}
			if(Type>3)
			{
				ZB2_button.GetComponent<UI_2Jdk_ZBliebiao_button>().Num=ZB_Num_ID;
				GameObject newButtonObj=NGUITools.AddChild(Grid_Tag,ZB2_button);
				Transform newButton=newButtonObj.transform;
				newButton.localPosition=new Vector3(0,obj_y,0);
			}
			// Runs after every added button: it enables the grid component and resets the scroll
			// view to its start position.
			Grid_Tag2.enabled=true;ScrollView.ResetPosition();
		}
	}
	
	void LateUpdate () {
		// All three conditions must hold; UI_2jdk_Num 2 selects this list.
		if(UI_fire.UI_open==true&&Retrun_on==true&&UI_2Jdk.UI_2jdk_Num==2)
		{
			Retrun_on=false;
			switch(UI_2Jdk.UI_ZB_Num)
			{
				case 1:	
				// IDs 2 and 1 are added whatever PlayerPrefs holds; ID 2 goes first with obj_y 0.
				AddZB_button(1,2,0);AddZB_button(1,1,1);
				if(PlayerPrefs.GetInt("Zhupao3_Have",0)==1){AddZB_button(1,3,3);}
				if(PlayerPrefs.GetInt("Zhupao4_Have",0)==1){AddZB_button(1,4,4);}
				if(PlayerPrefs.GetInt("Zhupao5_Have",0)==1){AddZB_button(1,5,5);}
				if(PlayerPrefs.GetInt("Zhupao6_Have",0)==1){AddZB_button(1,6,6);}
				if(PlayerPrefs.GetInt("Zhupao7_Have",0)==1){AddZB_button(1,7,7);}
					break;
				case 2:	
				AddZB_button(2,2,0);AddZB_button(2,1,1);
				if(PlayerPrefs.GetInt("Fupao3_Have",0)==1){AddZB_button(2,3,3);}
				if(PlayerPrefs.GetInt("Fupao4_Have",0)==1){AddZB_button(2,4,4);}
				if(PlayerPrefs.GetInt("Fupao5_Have",0)==1){AddZB_button(2,5,5);}
				if(PlayerPrefs.GetInt("Fupao6_Have",0)==1){AddZB_button(2,6,6);}
				if(PlayerPrefs.GetInt("Fupao7_Have",0)==1){AddZB_button(2,7,7);}
					break;
				case 3:	
				AddZB_button(3,2,0);AddZB_button(3,1,1);
				if(PlayerPrefs.GetInt("Se3_Have",0)==1){AddZB_button(3,3,3);}
				if(PlayerPrefs.GetInt("Se4_Have",0)==1){AddZB_button(3,4,4);}
				if(PlayerPrefs.GetInt("Se5_Have",0)==1){AddZB_button(3,5,5);}
				if(PlayerPrefs.GetInt("Se6_Have",0)==1){AddZB_button(3,6,6);}
				if(PlayerPrefs.GetInt("Se7_Have",0)==1){AddZB_button(3,7,7);}
					break;
				case 4:	
				AddZB_button(4,2,0);AddZB_button(4,1,1);
				if(PlayerPrefs.GetInt("Cpu3_Have",0)==1){AddZB_button(4,3,3);}
				if(PlayerPrefs.GetInt("Cpu4_Have",0)==1){AddZB_button(4,4,4);}
				if(PlayerPrefs.GetInt("Cpu5_Have",0)==1){AddZB_button(4,5,5);}
				if(PlayerPrefs.GetInt("Cpu6_Have",0)==1){AddZB_button(4,6,6);}
				if(PlayerPrefs.GetInt("Cpu7_Have",0)==1){AddZB_button(4,7,7);}
					break;
				case 5:	
				AddZB_button(5,2,0);AddZB_button(5,1,1);
				if(PlayerPrefs.GetInt("Power3_Have",0)==1){AddZB_button(5,3,3);}
				if(PlayerPrefs.GetInt("Power4_Have",0)==1){AddZB_button(5,4,4);}
				if(PlayerPrefs.GetInt("Power5_Have",0)==1){AddZB_button(5,5,5);}
				if(PlayerPrefs.GetInt("Power6_Have",0)==1){AddZB_button(5,6,6);}
				if(PlayerPrefs.GetInt("Power7_Have",0)==1){AddZB_button(5,7,7);}
					break;
				case 6:	
				AddZB_button(6,2,0);AddZB_button(6,1,1);
				if(PlayerPrefs.GetInt("Chassis3_Have",0)==1){AddZB_button(6,3,3);}
				if(PlayerPrefs.GetInt("Chassis4_Have",0)==1){AddZB_button(6,4,4);}
				if(PlayerPrefs.GetInt("Chassis5_Have",0)==1){AddZB_button(6,5,5);}
				if(PlayerPrefs.GetInt("Chassis6_Have",0)==1){AddZB_button(6,6,6);}
				if(PlayerPrefs.GetInt("Chassis7_Have",0)==1){AddZB_button(6,7,7);}
					break;
			}
		}
	}
}
