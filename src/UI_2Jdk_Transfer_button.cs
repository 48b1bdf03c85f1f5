/*
 * On click, when Game.User_Num is 1, it hands Num to UI_2Jdk_Transfer's static click flags. When
 * Game.User_Num is 0, it shows one of two tips instead.
 */
using UnityEngine;

public class UI_2Jdk_Transfer_button : MonoBehaviour {

	public int Num;
	
	void OnClick(){
		if(Game.User_Num==0)
		{
			// Range(0,3) yields 0, 1 or 2, so the first tip shows one time in three.
			int RandomNum=Random.Range(0,3);
			switch(RandomNum)
			{
				case 0:
					UI_All.Tip("有战车哟，还来这干什么？");
					break;
				default:
					UI_All.Tip("战车可不能乘坐呢");
					break;
			}
		}
		if(Game.User_Num==1)
		{
			UI_2Jdk_Transfer.OnClick=true;
			UI_2Jdk_Transfer.OnClick_id=Num;
		}
	}
}
