/*
 * Drives one supply button whose Num picks an action. Num 0 buys everything; odd Num 1, 3, 5 and 7
 * buy one unit of main gun, sub gun, SE or Sp; even Num 2, 4, 6 and 8 fill the same supply. Each
 * frame while UI_fire.UI_open is set, it enables the button only when the stored Gold covers the
 * relevant price from UI_2Jdk_TankSupply and something is missing. A click with Game.User_Num 0
 * passes the negated price to Game.GetCold and updates the supply.
 */
using UnityEngine;

public class UI_2Jdk_TankSupply_button : MonoBehaviour {

	public int Num;
	public UILabel Label_text;
	
	// Update is called once per frame
	void LateUpdate () {
		if(UI_fire.UI_open){
			switch(Num){

				case 0:{
					// Each case holds a pair of complementary tests, so exactly one sets the
					// state; a Num outside 0 to 8 leaves the button unchanged.
					if(UI_2Jdk_TankSupply.Quanjia_all>PlayerPrefs.GetInt("Gold",0)||UI_2Jdk_TankSupply.Quanjia_all<=0){
						this.GetComponent<UIButton>().isEnabled = false;
						Label_text.color = new Color(0.4f,0.4f,0.4f);
						}
					if(UI_2Jdk_TankSupply.Quanjia_all<=PlayerPrefs.GetInt("Gold",0)&&UI_2Jdk_TankSupply.Quanjia_all>0){
						this.GetComponent<UIButton>().isEnabled = true;
						Label_text.color = new Color(1f,1f,1f);
						}
						}break;
				case 1:{
					// Single-unit buttons compare gold with the unit price but require a positive
					// fill-up price, so they turn off once the supply is full.
					if(UI_2Jdk_TankSupply.Danjia_Zhupao>PlayerPrefs.GetInt("Gold",0)||UI_2Jdk_TankSupply.Quanjia_Zhupao<=0){
						this.GetComponent<UIButton>().isEnabled = false;
						Label_text.color = new Color(0.4f,0.4f,0.4f);
						}
					if(UI_2Jdk_TankSupply.Danjia_Zhupao<=PlayerPrefs.GetInt("Gold",0)&&UI_2Jdk_TankSupply.Quanjia_Zhupao>0){
						this.GetComponent<UIButton>().isEnabled = true;
						Label_text.color = new Color(1f,1f,1f);
						}
				}break;

				case 2:{
					if(UI_2Jdk_TankSupply.Quanjia_Zhupao>PlayerPrefs.GetInt("Gold",0)||UI_2Jdk_TankSupply.Quanjia_Zhupao<=0){
						this.GetComponent<UIButton>().isEnabled = false;
						Label_text.color = new Color(0.4f,0.4f,0.4f);
						}
					if(UI_2Jdk_TankSupply.Quanjia_Zhupao<=PlayerPrefs.GetInt("Gold",0)&&UI_2Jdk_TankSupply.Quanjia_Zhupao>0){
						this.GetComponent<UIButton>().isEnabled = true;
						Label_text.color = new Color(1f,1f,1f);
						}
				}break;

				case 3:{
					if(UI_2Jdk_TankSupply.Danjia_Fupao>PlayerPrefs.GetInt("Gold",0)||UI_2Jdk_TankSupply.Quanjia_Fupao<=0){
						this.GetComponent<UIButton>().isEnabled = false;
						Label_text.color = new Color(0.4f,0.4f,0.4f);
						}
					if(UI_2Jdk_TankSupply.Danjia_Fupao<=PlayerPrefs.GetInt("Gold",0)&&UI_2Jdk_TankSupply.Quanjia_Fupao>0){
						this.GetComponent<UIButton>().isEnabled = true;
						Label_text.color = new Color(1f,1f,1f);
						}
				}break;

				case 4:{
					if(UI_2Jdk_TankSupply.Quanjia_Fupao>PlayerPrefs.GetInt("Gold",0)||UI_2Jdk_TankSupply.Quanjia_Fupao<=0){
						this.GetComponent<UIButton>().isEnabled = false;
						Label_text.color = new Color(0.4f,0.4f,0.4f);
						}
					if(UI_2Jdk_TankSupply.Quanjia_Fupao<=PlayerPrefs.GetInt("Gold",0)&&UI_2Jdk_TankSupply.Quanjia_Fupao>0){
						this.GetComponent<UIButton>().isEnabled = true;
						Label_text.color = new Color(1f,1f,1f);
						}
				}break;
					
				case 5:{
					if(UI_2Jdk_TankSupply.Danjia_Se>PlayerPrefs.GetInt("Gold",0)||UI_2Jdk_TankSupply.Quanjia_Se<=0){
						this.GetComponent<UIButton>().isEnabled = false;
						Label_text.color = new Color(0.4f,0.4f,0.4f);
						}
					if(UI_2Jdk_TankSupply.Danjia_Se<=PlayerPrefs.GetInt("Gold",0)&&UI_2Jdk_TankSupply.Quanjia_Se>0){
						this.GetComponent<UIButton>().isEnabled = true;
						Label_text.color = new Color(1f,1f,1f);
						}
				}break;
					
				case 6:{
					if(UI_2Jdk_TankSupply.Quanjia_Se>PlayerPrefs.GetInt("Gold",0)||UI_2Jdk_TankSupply.Quanjia_Se<=0){
						this.GetComponent<UIButton>().isEnabled = false;
						Label_text.color = new Color(0.4f,0.4f,0.4f);
						}
					if(UI_2Jdk_TankSupply.Quanjia_Se<=PlayerPrefs.GetInt("Gold",0)&&UI_2Jdk_TankSupply.Quanjia_Se>0){
						this.GetComponent<UIButton>().isEnabled = true;
						Label_text.color = new Color(1f,1f,1f);
						}
				}break;

				case 7:{
					// The single Sp purchase costs a flat 1 gold, and an integer Gold passes the
					// 0.1 test exactly when it is 1 or more. Quanjia_Sp stays 0 until at least 10
					// Sp are missing, so both Sp buttons stay disabled below that.
					if(0.1>PlayerPrefs.GetInt("Gold",0)||UI_2Jdk_TankSupply.Quanjia_Sp<=0){
						this.GetComponent<UIButton>().isEnabled = false;
						Label_text.color = new Color(0.4f,0.4f,0.4f);
						}
					if(0.1<=PlayerPrefs.GetInt("Gold",0)&&UI_2Jdk_TankSupply.Quanjia_Sp>0){
						this.GetComponent<UIButton>().isEnabled = true;
						Label_text.color = new Color(1f,1f,1f);
						}
				}break;

				case 8:{
					if(UI_2Jdk_TankSupply.Quanjia_Sp>PlayerPrefs.GetInt("Gold",0)||UI_2Jdk_TankSupply.Quanjia_Sp<=0){
						this.GetComponent<UIButton>().isEnabled = false;
						Label_text.color = new Color(0.4f,0.4f,0.4f);
						}
					if(UI_2Jdk_TankSupply.Quanjia_Sp<=PlayerPrefs.GetInt("Gold",0)&&UI_2Jdk_TankSupply.Quanjia_Sp>0){
						this.GetComponent<UIButton>().isEnabled = true;
						Label_text.color = new Color(1f,1f,1f);
						}
				}break;
				}
														}
	}

	void OnClick(){
		switch(Game.User_Num){
		case 0:{
			switch(Num){
				case 0:{
					// Charges the sum of the four fill-up prices, then passes a large count to
					// Save_Bullet for each gun and raises Sp to Sp_max if it is below.
					Game.GetCold(-UI_2Jdk_TankSupply.Quanjia_all);
					Player_Zhupao.Save_Bullet(999999999);
					Player_Fupao.Save_Bullet(999999999);
					Player_SE.Save_Bullet(999999999);
					if(Player.Sp<Player.Sp_max){
						Player.Sp = Player.Sp_max ;
							}
						}break;

				case 1:{
					Player_Zhupao.Save_Bullet(1);
					Game.GetCold(-UI_2Jdk_TankSupply.Danjia_Zhupao);
						}break;
				case 2:{
					Player_Zhupao.Save_Bullet(999999999);
					Game.GetCold(-UI_2Jdk_TankSupply.Quanjia_Zhupao);
						}break;

				case 3:{
					// One sub-gun unit is ten shells, matching the per-10 price in Danjia_Fupao.
					Player_Fupao.Save_Bullet(10);
					Game.GetCold(-UI_2Jdk_TankSupply.Danjia_Fupao);
						}break;
				case 4:{
					Player_Fupao.Save_Bullet(999999999);
					Game.GetCold(-UI_2Jdk_TankSupply.Quanjia_Fupao);
						}break;
				case 5:{
					Player_SE.Save_Bullet(1);
					Game.GetCold(-UI_2Jdk_TankSupply.Danjia_Se);
						}break;
				case 6:{
					Player_SE.Save_Bullet(999999999);
					Game.GetCold(-UI_2Jdk_TankSupply.Quanjia_Se);
						}break;
				case 7:{
					// Adds 10 Sp for a flat charge of 1, the rate shown on the panel as 1 per 10.
					Player.Sp+= 10;
					Game.GetCold(-1);
						}break;
				case 8:{
					Player.Sp = Player.Sp_max;
					Game.GetCold(-UI_2Jdk_TankSupply.Quanjia_Sp);
						}break;
				}
				// Runs after every Num under User_Num 0, including one with no matching case.
				Game.Game_AllReTurn();
						}break;

			// With User_Num 1 only a tip is shown; nothing is bought or charged.
			case 1:{
				UI_All.Tip("这可是好几吨重的……");
					}break;
			}
	}
}
