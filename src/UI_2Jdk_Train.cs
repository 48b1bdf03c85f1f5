/*
 * Shows one destination row of the train ticket panel and carries out a purchase. Each frame while
 * UI_fire.UI_open is set, the row picks a route from Game.TrainStation_ID, or from
 * Game.UI_Town_Num when that ID is 0. It slides in with TweenPosition if its Num is a destination
 * on that route and slides out otherwise. UI_2Jdk_Train_button posts clicks through the static
 * OnClick and OnClick_id, and the matching row consumes them on its next LateUpdate.
 */
using UnityEngine;

public class UI_2Jdk_Train : MonoBehaviour {

	public int Num;

	/// <summary>
	/// Set by UI_2Jdk_Train_button and cleared by the matching row, so each click is acted on once.
	/// </summary>
	public static bool OnClick = false;
	public static int OnClick_id;

	public UILabel label_tagName;
	public UILabel label_num;
	public UILabel label_price;
	public GameObject button_obj;

	/// <summary>
	/// Price_temp is the route's base fare; Price is that fare times Game_Team.Apc_ComeBack_Max +
	/// 1.
	/// </summary>
	private int Price_temp;
	private int Price;
	
	void LateUpdate () {
		if(UI_fire.UI_open){


		if(Game.TrainStation_ID!=0){
			switch(Game.TrainStation_ID){

			case 1:{
				switch(Num){
				case 1:{
					this.GetComponent<TweenPosition>().PlayForward();
					// Setting the button's Num ties its clicks to this row's id, so the OnClick_id
					// test below matches.
					button_obj.GetComponent<UI_2Jdk_Train_button>().Num = 1;
					Price_temp = 700;
					label_tagName.text = "废水之都";
					label_num.text = (Game_Team.Apc_ComeBack_Max+1).ToString();
					// Base fare 700 with Apc_ComeBack_Max at 2 gives 700*3 = 2100.
					Price = Price_temp*(Game_Team.Apc_ComeBack_Max+1);
					label_price.text = Price.ToString();

					// Both tests clear OnClick before acting, so a click with too little gold only
					// shows a tip and must be repeated.
					if(OnClick==true&&OnClick_id==1&&PlayerPrefs.GetInt("Gold",0)<Price){
						OnClick = false;
						UI_All.Tip("金币不足");
					}
					if(OnClick==true&&OnClick_id==1&&PlayerPrefs.GetInt("Gold",0)>=Price){
							OnClick = false;
							UI_All.Tip("路途愉快");
							Game.GetCold(-Price);
							Map_InTrain.InTrain(3);
					}
								}break;


				default:{
					// Rows with Num 0 are never moved; any other row not on this route slides back
					// out.
					if(Num!=0){
						this.GetComponent<TweenPosition>().PlayReverse();
						}
					
							}break;
				}
									}break;
									

				}
							}

			

			// A TrainStation_ID other than 1, or a town other than 71 and 80, matches no case and
			// leaves every row where it is.
			if(Game.TrainStation_ID==0){
				switch(Game.UI_Town_Num){
					case 71:{
						switch(Num){
						case 1:{
							this.GetComponent<TweenPosition>().PlayForward();
							button_obj.GetComponent<UI_2Jdk_Train_button>().Num = 1;
							Price_temp = 500;
							label_tagName.text = "废水之都";
							label_num.text = (Game_Team.Apc_ComeBack_Max+1).ToString();
							Price = Price_temp*(Game_Team.Apc_ComeBack_Max+1);
							label_price.text = Price.ToString();
							
							if(OnClick==true&&OnClick_id==1&&PlayerPrefs.GetInt("Gold",0)<Price){
								OnClick = false;
								UI_All.Tip("金币不足");
							}
							if(OnClick==true&&OnClick_id==1&&PlayerPrefs.GetInt("Gold",0)>=Price){
								OnClick = false;
								UI_All.Tip("路途愉快");
								Game.GetCold(-Price);
								Map_InTrain.InTrain(1);
							}
						}break;
						
						
						default:{
							if(Num!=0){
								this.GetComponent<TweenPosition>().PlayReverse();
							}
							
						}break;
						}

							}break;
					case 80:{
							switch(Num){
							case 1:{
									this.GetComponent<TweenPosition>().PlayForward();
									button_obj.GetComponent<UI_2Jdk_Train_button>().Num = 1;
									Price_temp = 500;
									label_tagName.text = "列车中心";
									label_num.text = (Game_Team.Apc_ComeBack_Max+1).ToString();
									Price = Price_temp*(Game_Team.Apc_ComeBack_Max+1);
									label_price.text = Price.ToString();
									
									if(OnClick==true&&OnClick_id==1&&PlayerPrefs.GetInt("Gold",0)<Price){
										OnClick = false;
										UI_All.Tip("金币不足");
									}
									if(OnClick==true&&OnClick_id==1&&PlayerPrefs.GetInt("Gold",0)>=Price){
										OnClick = false;
										UI_All.Tip("路途愉快");
										Game.GetCold(-Price);
										Map_InTrain.InTrain(2);
									}
								}break;


							// Town 80 offers two destinations, so the second row uses id 2 with a
							// 700 base fare.
							case 2:{
								this.GetComponent<TweenPosition>().PlayForward();
								button_obj.GetComponent<UI_2Jdk_Train_button>().Num = 2;
								Price_temp = 700;
								label_tagName.text = "阿尔法商会";
								label_num.text = (Game_Team.Apc_ComeBack_Max+1).ToString();
								Price = Price_temp*(Game_Team.Apc_ComeBack_Max+1);
								label_price.text = Price.ToString();
								
								if(OnClick==true&&OnClick_id==2&&PlayerPrefs.GetInt("Gold",0)<Price){
									OnClick = false;
									UI_All.Tip("金币不足");
								}
								if(OnClick==true&&OnClick_id==2&&PlayerPrefs.GetInt("Gold",0)>=Price){
									OnClick = false;
									UI_All.Tip("路途愉快");
									Game.GetCold(-Price);
									Map_InTrain.InTrain(4);
								}
							}break;

							default:{
								if(Num!=0){
									this.GetComponent<TweenPosition>().PlayReverse();
									}
							}break;
								}

									}break;
					}
					}
			
		}
	}
}
