/*
 * Keeps the in-app purchase panel in step with shared static flags and turns purchase results into
 * rewards and tips. While UI_fire.UI_open is true, LateUpdate refreshes at most once a second, or
 * at once when ReTurn is set. It shows the panel from iOS_Buy_on and locks all seven buttons while
 * AppStore.buying is true. Update polls AppStore's result flags every frame and clears each one it
 * acts on, so each result is handled once.
 */
using UnityEngine;

public class AppStore_obj : MonoBehaviour {
//*******************************************   应用内购买项目   ****************************************************************//
    public static bool iOS_Buy_on = false;
    public UIPanel Panel_iOS_Buy;    //面板
    public UIButton button_Buy1;   //按钮
    public UILabel label_Buy1;    //说明 
    public UIButton button_Buy2;
    public UILabel label_Buy2;
    public UIButton button_Buy3;
    public UILabel label_Buy3;
    public UIButton button_Buy4;
    public UILabel label_Buy4;
    public UIButton button_Buy5;
    public UILabel label_Buy5;
    public UIButton button_Buy6;
    public UILabel label_Buy6;
    public UIButton button_Buy7;
    public UILabel label_Buy7;
    
    /// <summary>
    /// Starts at 1 so the first LateUpdate with the UI open refreshes at once instead of waiting a
    /// full second.
    /// </summary>
    float ReTurnCD = 1.0f;
    public static bool ReTurn = false;
    void LateUpdate()
    {
    if(UI_fire.UI_open==true){            
    // Because || short-circuits, a frame with ReTurn true adds nothing to ReTurnCD; either way the
    // timer is reset to 0 below, so the next timed refresh comes a full second later.
    if (ReTurn == true || (ReTurnCD += Time.deltaTime) >= 1.0f)  //刷新时间必须小于间隔时间1秒
            {
            ReTurn=false; //刷新开关只执行一次
            ReTurnCD = 0; //刷新时间恢复	

//*******************************************   应用内购买界面检测   ****************************************************************//
            if (iOS_Buy_on == true)  //应用内购买界面
            {
                Panel_iOS_Buy.gameObject.SetActive(true);
            }
            if (iOS_Buy_on == false)
            {
                Panel_iOS_Buy.gameObject.SetActive(false);
            }

//*******************************************   应用内购买检测   ****************************************************************//
   if (AppStore.buying == true)
   {
   	// While a purchase is in progress every button is disabled and its label dimmed to 0.4 grey;
   	// they return to enabled and white once AppStore.buying goes false.
   	button_Buy1.GetComponent<UIButton>().isEnabled = false;
   	label_Buy1.color = new Color(0.4f,0.4f,0.4f);
   	button_Buy2.GetComponent<UIButton>().isEnabled = false;
   	label_Buy2.color = new Color(0.4f,0.4f,0.4f);
   	button_Buy3.GetComponent<UIButton>().isEnabled = false;
   	label_Buy3.color = new Color(0.4f,0.4f,0.4f);
   	button_Buy4.GetComponent<UIButton>().isEnabled = false;
   	label_Buy4.color = new Color(0.4f,0.4f,0.4f);
   	button_Buy5.GetComponent<UIButton>().isEnabled = false;
   	label_Buy5.color = new Color(0.4f,0.4f,0.4f);
   	button_Buy6.GetComponent<UIButton>().isEnabled = false;
   	label_Buy6.color = new Color(0.4f,0.4f,0.4f);
   	button_Buy7.GetComponent<UIButton>().isEnabled = false;
   	label_Buy7.color = new Color(0.4f,0.4f,0.4f);
   }
   if (AppStore.buying == false)
   {
   	button_Buy1.GetComponent<UIButton>().isEnabled = true;
   	label_Buy1.color = new Color(1,1,1);
   	button_Buy2.GetComponent<UIButton>().isEnabled = true;
   	label_Buy2.color = new Color(1,1,1);
   	button_Buy3.GetComponent<UIButton>().isEnabled = true;
   	label_Buy3.color = new Color(1,1,1);
   	button_Buy4.GetComponent<UIButton>().isEnabled = true;
   	label_Buy4.color = new Color(1,1,1);
   	button_Buy5.GetComponent<UIButton>().isEnabled = true;
   	label_Buy5.color = new Color(1,1,1);
   	button_Buy6.GetComponent<UIButton>().isEnabled = true;
   	label_Buy6.color = new Color(1,1,1);
   	button_Buy7.GetComponent<UIButton>().isEnabled = true;
   	label_Buy7.color = new Color(1,1,1);
   }              
                
   }//ReTurn
   }//UI_open 
   }
   //*******************************************    应用内购买详细    ******************************************* 

   void Update () {
   if(AppStore.BuySuccess == true)//购买成功
   {
   	// BuyID picks the reward: 1 to 3 pass a gold amount to Game.GetCold and show a tip, 4 to 7 add
   	// items through Game_Items.Get_Items; any other ID grants nothing but still clears the flag
   	// below.
   	switch(AppStore.BuyID)
   	{
   		case 1:
   		Game.GetCold(100000);
   		UI_All.Tip("获得 100000金币");
   		break;
   		case 2:
   		Game.GetCold(300000);
   		UI_All.Tip("获得 300000金币");
   		break;
   		case 3:
   		Game.GetCold(1000000);
   		UI_All.Tip("获得 1000000金币");
   		break;
   		case 4:
   		Game_Items.Get_Items("Items_GameCoin",100,true);
   		break;
   		case 5:
   		Game_Items.Get_Items("Items_GameCoin",12,true);
   		break;
   		case 6:
   		Game_Items.Get_Items("Items_GameCoin",30,true);
   		break;
   		case 7:
   		Game_Items.Get_Items("Items_Goods",100,true);
   		break;
    	}
   	// Clearing BuySuccess is what stops the same reward being granted again next frame;
   	// Game_AllReTurn then runs once per success.
   	AppStore.BuySuccess = false;
    	Game.Game_AllReTurn();
   	
   }
   if(AppStore.ReStore == true)//恢复购买
   {
   	AppStore.ReStore = false;
   	UI_All.Tip("恢复购买记录");
   }   
   if(AppStore.GoOnFail_on == true)//购买失败
   {
   	AppStore.GoOnFail_on = false;
   	UI_All.Tip("购买失败,请重试");
   }   
   if(AppStore.CheckNet_on == true)//网络异常
   {
   	AppStore.CheckNet_on = false;
   	UI_All.Tip("购买失败,网络异常");
   }   
   }
   
   
}//界面UI开关数据
