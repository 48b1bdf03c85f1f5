/*
 * Each LateUpdate, if UI_fire.UI_open is true and Game.UI_Town_Num is 92, a panel with Num 1
 * slides in and shows a price. A panel with any other nonzero Num slides out. Clicks arrive
 * through the static OnClick and OnClick_id, which UI_2Jdk_Transfer_button sets and this class
 * clears.
 */
using UnityEngine;

public class UI_2Jdk_Transfer : MonoBehaviour {

	public int Num;
	public static bool OnClick=false;
	public static int OnClick_id;
	public UILabel label_tagName;
	public UILabel label_num;
	public UILabel label_price;
	public GameObject button_obj;
	int Price_temp;
	int Price;
	
	void LateUpdate () {
		if(UI_fire.UI_open==true)
		{
			switch(Game.UI_Town_Num)
			{
			case 92:
				switch(Num)
				{
				case 1:
					GetComponent<TweenPosition>().PlayForward();
					button_obj.GetComponent<UI_2Jdk_Transfer_button>().Num=1;
					Price_temp=1000;
					label_tagName.text="阿尔法商会";
					label_num.text=(Game_Team.Apc_ComeBack_Max+1).ToString();
					// The price scales with the count shown: with Apc_ComeBack_Max 2 it is 1000*3
					// = 3000.
					Price=Price_temp*(Game_Team.Apc_ComeBack_Max+1);
					label_price.text=Price.ToString();
					// Both branches clear OnClick, so one click is charged at most once.
					if(OnClick==true&&OnClick_id==1&&PlayerPrefs.GetInt("Gold",0)<Price)
					{
						OnClick=false;UI_All.Tip("金币不足");
					}
					if(OnClick==true&&OnClick_id==1&&PlayerPrefs.GetInt("Gold",0)>=Price)
					{
						OnClick=false;
						UI_All.Tip("乘客请站好指定位置，准备传送");
						Game.GetCold(-Price);
						Game_ToScene.ToScene(88,20001,1,1);
						UI_fire.UI_open=false;
						UI_fire.Say_Transport_on=true;UI_fire.Say_Chongdian1_on=true;
					}
					break;
				case 0:
					break;
				default:
					GetComponent<TweenPosition>().PlayReverse();
					break;
				}
				break;
			}
		}
	}
	
}
