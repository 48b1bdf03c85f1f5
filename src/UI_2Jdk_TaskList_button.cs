/*
 * Controls one entry of the task list. It highlights itself when its Num_ID is the selected
 * UI_2Jdk_TaskList.Num_ID and selects itself on click. It removes its GameObject once UI_2Jdk.on
 * is false or its PlayerPrefs progress under Task_Save reaches 9999.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_2Jdk_TaskList_button : MonoBehaviour {

	public int Num_ID;
	public UILabel label_name;

	public string Task_Save;

	private int Task_max;

	public GameObject all;
	// Update is called once per frame
	void Update () {
		if(UI_2Jdk.on==false){
			Game.Game_AllReTurn();

			// Remove then Insert swaps the single character at position Num_ID of TaskList_on for
			// a '0'; Num_ID must be less than the string's length.
			UI_2Jdk_TaskList.TaskList_on = UI_2Jdk_TaskList.TaskList_on.Remove(Num_ID,1);
			UI_2Jdk_TaskList.TaskList_on = UI_2Jdk_TaskList.TaskList_on.Insert(Num_ID,"0");

			Destroy(all);
				}

	}

	void LateUpdate () {
		if(UI_fire.UI_open&&UI_2Jdk.UI_2jdk_Num==4&&UI_2Jdk.on){


			if(Num_ID!=UI_2Jdk_TaskList.Num_ID){
				label_name.color = new Color(0.4f,0.4f,0.4f);
				this.GetComponent<UIToggle>().value = false;

			}
			if(Num_ID==UI_2Jdk_TaskList.Num_ID){
				label_name.color = new Color(1f,1f,1f);
				this.GetComponent<UIToggle>().value = true;
			}

			if(PlayerPrefs.GetInt(Task_Save,0)>=9999){
				UI_2Jdk_TaskList.Pos_ReTurn = true;
				UI_2Jdk_TaskList.TaskList_on = UI_2Jdk_TaskList.TaskList_on.Remove(Num_ID,1);
				UI_2Jdk_TaskList.TaskList_on = UI_2Jdk_TaskList.TaskList_on.Insert(Num_ID,"0");
				
				Destroy(all);
			}
				}
	}

	void OnClick(){

		UI_2Jdk_TaskList.Num_ID = Num_ID;
		UI_2Jdk_TaskList.Tip_ReTurn();
		Game.Game_AllReTurn();
	}
}
