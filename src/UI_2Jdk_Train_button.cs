/*
 * With Game.User_Num 1, a click posts this Num to UI_2Jdk_Train's static flags; with 0 it shows a
 * random tip.
 */
using UnityEngine;

public class UI_2Jdk_Train_button : MonoBehaviour {

	public int Num;
	void OnClick(){
		if(Game.User_Num==0){
			// Random.Range(0,3) returns 0, 1 or 2, so the first tip appears one time in three.
			int ii = Random.Range(0,3);
			switch(ii){
			case 0:
				UI_All.Tip("有战车哟，还来这干什么？");
				break;
				
			default:
				UI_All.Tip("战车可不能乘坐呢");
				break;
				}
						}
		if(Game.User_Num==1){
			UI_2Jdk_Train.OnClick = true;
			UI_2Jdk_Train.OnClick_id = Num;
				}
	}
}
