/*
 * Runs an inn screen with five bed tiers, each sold by a button that is enabled only while the
 * stored Gold covers the tier's price and no sleep is underway. A click spends the price and calls
 * Hotel with the tier. Hotel rolls an optional dream, advances game time, shortens every boss and
 * event timer, heals the party and pet, and then raises the static Sleeping flag. LateUpdate
 * watches that flag to run the sleep panel: the tip appears at 3 seconds, the player wakes at 8,
 * and everything resets at 10, unless a dream scene takes over at 8.
 */
using UnityEngine;

public class UI_2Jdk_Hotel : MonoBehaviour {

	public UISprite[] icon;
	public UILabel[] label_name;
	public UILabel[] label_jiage;
	public UILabel[] label_tip;

	/// <summary>
	/// Set by Hotel and cleared by the wake-up steps below; while true, every tier button is
	/// disabled and OnClick books nothing.
	/// </summary>
	public static bool Sleeping;
	public UIPanel Panel_Sleep;
	public UISprite Sleep_Heidi;
	public UILabel Label_tip;
	/// <summary>
	/// LateUpdate picks this line when the inn opens, and Hotel overwrites it when a dream is
	/// rolled, so the dream line is the one shown.
	/// </summary>
	public static string tip_text;
	int Tip_Sleeplabel_temp;
	/// <summary>
	/// Seconds since sleeping began; drives the 3, 8 and 10 second steps.
	/// </summary>
	float Tip_Sleep_timer;

	/// <summary>
	/// Tier prices for button Num 1 to 5, which is also the Lv passed to Hotel; set to the same
	/// values in Start and on every opening.
	/// </summary>
	public static int Price_1;
	public static int Price_2;
	public static int Price_3;
	public static int Price_4;
	public static int Price_5;
	public static int Timer;

	/// <summary>
	/// Nonzero when Hotel rolled a dream; at the 8 second mark it sends the player to InDream
	/// instead of a normal wake-up.
	/// </summary>
	public static int Dream_ID;
	/// <summary>
	/// Latch so the inn contents are filled once per opening; cleared when the sleep sequence ends.
	/// </summary>
	public static bool on = false;

	void Start() {
		on = false;

		Sleeping = false;
		Tip_Sleeplabel_temp = 0;
		Tip_Sleep_timer = 0;

		Price_1 = 3500;
		Price_2 = 5700;
		Price_3 = 8000;
		Price_4 = 10000;
		Price_5 = 12000;

		Label_tip.text = string.Empty;
	}

	void LateUpdate () {
		//ＵＩ——旅店
		if(Sleeping) {
			Panel_Sleep.gameObject.SetActive(true);
			Sleep_Heidi.GetComponent<TweenAlpha>().PlayForward();
			Tip_Sleep_timer += Time.deltaTime;
			if(Tip_Sleep_timer >= 3) {
				Label_tip.text = tip_text;
			}
			// From 8 seconds the fade reverses, the UI closes and BGM_Open is read back after
			// Hotel zeroed it; without a dream this block repeats every frame until the 10 second
			// reset.
			if(Tip_Sleep_timer >= 8) {
				Sleep_Heidi.GetComponent<TweenAlpha>().PlayReverse();
				Label_tip.text = string.Empty;
				UI_fire.UI_open = false;
				UI_fire.BGM_Open = PlayerPrefs.GetInt("BGM_Open", 0);
				// A dream ends the sequence here and zeroes the timer, so the 10 second block
				// never runs for it.
				if(Dream_ID != 0) {
					InDream(Dream_ID);
					Dream_ID = 0;
					Tip_Sleep_timer = 0;
					Sleeping = false;
					Panel_Sleep.gameObject.SetActive(false);
					on = false;
					Game.Game_AllReTurn();
				}
				else {
					Game.InTown = false;
				}
			}
			if(Tip_Sleep_timer >= 10) {//备用
				Tip_Sleep_timer = 0;
				Sleeping = false;
				Panel_Sleep.gameObject.SetActive(false);
				on = false;
				Game.Game_AllReTurn();
			}
		}

		// Fills the inn when UI_Num 1 opens; the on latch stops it from refilling each frame while
		// the UI stays open.
		if(UI_fire.UI_open && UI_fire.UI_Num == 1 && !on) {
			on = true;
			Price_1 = 3500;
			Price_2 = 5700;
			Price_3 = 8000;
			Price_4 = 10000;
			Price_5 = 12000;

			// The int Random.Range excludes 10, so the roll is 0 to 9: cases 0 to 3 each have 1
			// chance in 10, and the default takes the other 6. Cases 0 and 3 lower pet LikePower
			// by 1 or 2 as soon as the inn opens.
			Tip_Sleeplabel_temp = Random.Range(0, 10);
			switch(Tip_Sleeplabel_temp) {
				case 0:
					if(Game_Pet.User_Pet_Num != 0) {
						tip_text = "汪！汪！……嗡嗡嗡……";
						Game_Pet.Pet_Value_LikePower--;
					}
					else {
						tip_text = "嗡嗡嗡……";
					}
					break;
				case 1:
					tip_text = "怎么就睡不着呢";
					break;
				case 2:
					tip_text = "明天该去哪里";
					break;
				case 3:
					if(Game_Pet.User_Pet_Num != 0) {
						tip_text = Game_Pet.Pet_Name + "被蚊子围绕着……嗡嗡嗡……";
						Game_Pet.Pet_Value_LikePower -= 2;
					}
					else {
						tip_text = "嗡嗡……嗡嗡嗡……";
					}
					break;
				default:
					tip_text = "安安静静的一晚……";
					break;
			}
			
			icon[0].spriteName = "Items_Bed1";
			label_name[0].text = "冰冷的地铺";
			label_jiage[0].text = Price_1.ToString() + " G";
			label_tip[0].text = "没办法的话，只能将就躺一会了";
			icon[1].spriteName = "Items_Bed2";
			label_name[1].text = "冰冷的铁架床";
			label_jiage[1].text = Price_2.ToString() + " G";
			label_tip[1].text = "还能睡个好觉的样子";
			icon[2].spriteName = "Items_Bed3";
			label_name[2].text = "厚实的软床垫";
			label_jiage[2].text = Price_3.ToString() + " G";
			label_tip[2].text = "看来能舒适的躺了";
			icon[3].spriteName = "Items_Bed4";
			label_name[3].text = "华丽的大床";
			label_jiage[3].text = Price_4.ToString() + " G";
			label_tip[3].text = "相比这满是尘土的世界，有点不习惯";
			icon[4].spriteName = "Items_Bed5";
			label_name[4].text = "奇怪的大床";
			label_jiage[4].text = Price_5.ToString() + " G";
			label_tip[4].text = "？？";
		}
		
	}

	/// <summary>
	/// Sets User_Num to 2 and clears the station and transfer IDs, then changes scene for Scene_ID;
	/// only ID 1 has a destination.
	/// </summary>
	public static void InDream(int Scene_ID) {
		Game.User_Num = 2;
		Game.TrainStation_ID = 0;
		Game.Transfer_ID = 0;
		switch(Scene_ID) {
			case 1:
				Game_ToScene.ToScene(84, 176, 2, 1);
				break;
		}
		// The dream is fought, not a town: its arrival leaves InTown false.
		Game.InTown = false;
	}

	/// <summary>
	/// Applies one night at tier Lv 1 to 5. Callers check gold and Sleeping first. Dream_ID and
	/// tip_text are set before Sleeping turns true, because LateUpdate reads them during the sleep.
	/// </summary>
	public static void Hotel(int Lv) {
		//梦
		Dream_ID = 0;
		int temp;
		// The roll covers Lv*Lv*5 to 99, and a dream needs 91 or more: Lv 1 gets 9 of 95 values,
		// Lv 4 (80 to 99) gets 9 of 20. The dream is kept only if Town_Save_Garbage is 1.
		temp = Random.Range(Lv * Lv * 5, 100);
		if(temp > 90) {
			int temp_2;
			temp_2 = 1;
			switch(temp_2) {
				case 1:
					if(Game.Town_Save_Garbage == 1) {
						tip_text = "[ 那些过去的……记忆 ]";
						Dream_ID = temp_2;
					}
					else {
						Dream_ID = 0;
					}
					break;
			}
		}

		// A Lv outside 1 to 5 keeps the previous Timer.
		switch(Lv) {
			case 1:
				Timer = 900;
				break;
			case 2:
				Timer = 1800;
				break;
			case 3:
				Timer = 2700;
				break;
			case 4:
				Timer = 3600;
				break;
			case 5:
				Timer = 4000;
				break;
		}
		// The same seconds are added to Game_timer and taken from each boss and event timer, as if
		// that time had passed.
		Game.Game_timer += Timer;
		Game.Boss_StarAnt_Timer -= Timer;
		Game.Boss_StoneRover_Timer -= Timer;
		Game.Boss_DesertCrocodile_Timer -= Timer;
		Game.Boss_DeathTruck_Timer -= Timer;
		Game.Boss_MachineCrab_Timer -= Timer;
		Game.Boss_RageTank_Timer -= Timer;
		Game.Boss_GarbageLord_Timer -= Timer;
		Game.Boss_Amoeba_Timer -= Timer;
		Game.Boss_Ufo_Timer -= Timer;
		Game.Boss_GeminiShark_Timer -= Timer;
		Game.Boss_Artillery_Timer -= Timer;
		Game.Boss_Apostle9_eyes_Timer -= Timer;
		Game.Boss_Apostle9_Timer -= Timer;
		Game.Boss_gemasiTank_Timer -= Timer;
		Game.Boss_Mouse_Timer -= Timer;
		Game.Boss_SandWorm_Timer -= Timer;
		Game.Event_TrainWar_Timer -= Timer;

		// Each member regains Lv/5 of their maximum, truncated: Lv 3 with Hp_max 450 adds
		// (int)(0.6*450) = 270. The pet gains Lv*20 action power and a state from 1 to 5.
		Player.Hp += ((int)(((float)Lv / 5f) * Player.Hp_max));
		Player_1.Human_Hp += ((int)(((float)Lv / 5f) * Player_1.Human_HpMax));
		Apc_Nina.Hp += ((int)(((float)Lv / 5f) * Apc_Nina.Hp_max));
		Apc_NinaMoto.Hp += ((int)(((float)Lv / 5f) * Apc_NinaMoto.Hp_max));
		Apc_Louis.Hp += ((int)(((float)Lv / 5f) * Apc_Louis.Hp_max));
		Apc_LouisTank.Hp += ((int)(((float)Lv / 5f) * Apc_LouisTank.Hp_max));
		Apc_Kaluo.Hp += ((int)(((float)Lv / 5f) * Apc_Kaluo.Hp_max));
		Apc_KaluoTank.Hp += ((int)(((float)Lv / 5f) * Apc_KaluoTank.Hp_max));
		Apc_Luka.Hp += ((int)(((float)Lv / 5f) * Apc_Luka.Hp_max));
		Apc_LukaTank.Hp += ((int)(((float)Lv / 5f) * Apc_LukaTank.Hp_max));
		Game_Pet.Pet_Value_ActionPower += ((int)(((float)Lv / 5f) * 100));
		Game_Pet.Pet_State = Random.Range(1, 6);

		FeederTask_all.Temp_Value();

		// The closed UI and the zeroed BGM_Open are undone at the 8 second mark.
		UI_fire.UI_open = false;
		Sleeping = true;
		UI_fire.BGM_Open = 0;
		UI_fire.Say_Sleep_on = true;
		// An ad is requested only on a local network connection and never at tier 5.
		if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork && Lv != 5) {
			Game.Game_OpenADS(0);
		}
		Game.Game_AllReTurn();
	}
}





//ＵＩ——旅店按钮
public class UI_2Jdk_Hotel_button : MonoBehaviour {

	/// <summary>
	/// Tier 1 to 5; it picks the Price field and the Lv passed to Hotel. Any other value leaves the
	/// button untouched.
	/// </summary>
	public int Num;
	public UILabel label_text;

	/// <summary>
	/// While a UI is open, sets this tier's button each frame: the two tests are exact opposites,
	/// so exactly one applies, either enabled with a white label or disabled and greyed at 0.4.
	/// </summary>
	void LateUpdate () {
		if(UI_fire.UI_open) {
			if(UI_2Jdk_Hotel.Sleeping) {
				GetComponent<UIButton>().isEnabled = false;
			}
			switch(Num) {
				case 1:
					if(PlayerPrefs.GetInt("Gold", 0) >= UI_2Jdk_Hotel.Price_1 && !UI_2Jdk_Hotel.Sleeping) {
						GetComponent<UIButton>().isEnabled = true;
						label_text.color = new Color(1, 1, 1);
					}
					if(PlayerPrefs.GetInt("Gold", 0) < UI_2Jdk_Hotel.Price_1 || UI_2Jdk_Hotel.Sleeping) {
						GetComponent<UIButton>().isEnabled = false;
						label_text.color = new Color(0.4f, 0.4f, 0.4f);
					}
					break;
				case 2:
					if(PlayerPrefs.GetInt("Gold", 0) >= UI_2Jdk_Hotel.Price_2 && !UI_2Jdk_Hotel.Sleeping) {
						GetComponent<UIButton>().isEnabled = true;
						label_text.color = new Color(1, 1, 1);
					}
					if(PlayerPrefs.GetInt("Gold", 0) < UI_2Jdk_Hotel.Price_2 || UI_2Jdk_Hotel.Sleeping) {
						GetComponent<UIButton>().isEnabled = false;
						label_text.color = new Color(0.4f, 0.4f, 0.4f);
					}
					break;
				case 3:
					if(PlayerPrefs.GetInt("Gold", 0) >= UI_2Jdk_Hotel.Price_3 && !UI_2Jdk_Hotel.Sleeping) {
						GetComponent<UIButton>().isEnabled = true;
						label_text.color = new Color(1, 1, 1);
					}
					if(PlayerPrefs.GetInt("Gold", 0) < UI_2Jdk_Hotel.Price_3 || UI_2Jdk_Hotel.Sleeping) {
						GetComponent<UIButton>().isEnabled = false;
						label_text.color = new Color(0.4f, 0.4f, 0.4f);
					}
					break;
				case 4:
					if(PlayerPrefs.GetInt("Gold", 0) >= UI_2Jdk_Hotel.Price_4 && !UI_2Jdk_Hotel.Sleeping) {
						GetComponent<UIButton>().isEnabled = true;
						label_text.color = new Color(1, 1, 1);
					}
					if(PlayerPrefs.GetInt("Gold", 0) < UI_2Jdk_Hotel.Price_4 || UI_2Jdk_Hotel.Sleeping) {
						GetComponent<UIButton>().isEnabled = false;
						label_text.color = new Color(0.4f, 0.4f, 0.4f);
					}
					break;
				case 5:
					if(PlayerPrefs.GetInt("Gold", 0) >= UI_2Jdk_Hotel.Price_5 && !UI_2Jdk_Hotel.Sleeping) {
						GetComponent<UIButton>().isEnabled = true;
						label_text.color = new Color(1, 1, 1);
					}
					if(PlayerPrefs.GetInt("Gold", 0) < UI_2Jdk_Hotel.Price_5 || UI_2Jdk_Hotel.Sleeping) {
						GetComponent<UIButton>().isEnabled = false;
						label_text.color = new Color(0.4f, 0.4f, 0.4f);
					}
					break;
			}
		}
	}

	/// <summary>
	/// Repeats the enable test before buying, since Hotel checks no gold itself; the negative price
	/// goes to Game.GetCold before Hotel runs.
	/// </summary>
	void OnClick() {
		switch(Num) {
			case 1:
				if(PlayerPrefs.GetInt("Gold", 0) >= UI_2Jdk_Hotel.Price_1 && !UI_2Jdk_Hotel.Sleeping) {
					Game.GetCold(-UI_2Jdk_Hotel.Price_1);
					UI_2Jdk_Hotel.Hotel(1);
				}
				break;
			case 2:
				if(PlayerPrefs.GetInt("Gold", 0) >= UI_2Jdk_Hotel.Price_2 && !UI_2Jdk_Hotel.Sleeping) {
					Game.GetCold(-UI_2Jdk_Hotel.Price_2);
					UI_2Jdk_Hotel.Hotel(2);
				}
				break;
			case 3:
				if(PlayerPrefs.GetInt("Gold", 0) >= UI_2Jdk_Hotel.Price_3 && !UI_2Jdk_Hotel.Sleeping) {
					Game.GetCold(-UI_2Jdk_Hotel.Price_3);
					UI_2Jdk_Hotel.Hotel(3);
				}
				break;
			case 4:
				if(PlayerPrefs.GetInt("Gold", 0) >= UI_2Jdk_Hotel.Price_4 && !UI_2Jdk_Hotel.Sleeping) {
					Game.GetCold(-UI_2Jdk_Hotel.Price_4);
					UI_2Jdk_Hotel.Hotel(4);
				}
				break;
			case 5:
				if(PlayerPrefs.GetInt("Gold", 0) >= UI_2Jdk_Hotel.Price_5 && !UI_2Jdk_Hotel.Sleeping) {
					Game.GetCold(-UI_2Jdk_Hotel.Price_5);
					UI_2Jdk_Hotel.Hotel(5);
				}
				break;
		}
	}
}
