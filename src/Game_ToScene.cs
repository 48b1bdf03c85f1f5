/*
 * Moves the player to a town or exit point. ToScene stores the destination in Game and updates the
 * tank and on-foot save slots according to the requested and current modes. It then clears
 * movement, targeting, tip, boss and nearby-NPC state across Player, UI_fire and Game before
 * calling Game.Game_AllReTurn. OutDream restores the saved mode and sends the player to that
 * mode's saved destination. Both static methods use OutDream_obj, which Start copies from the
 * inspector field, so they rely on Start having run first.
 */
using UnityEngine;

public class Game_ToScene : MonoBehaviour {
    public GameObject OutDream_obj_tag;
    public static GameObject OutDream_obj;
    void Start()
    {
        OutDream_obj = OutDream_obj_tag;
    }
	public static void ToScene (int Town_Num,int OutDian_Num,int User_Num,int TownOrScene) {
        //场景指引
        //状态转换
		
        Game.UI_Town_Num = Town_Num;
        Game.OutDian_Num = OutDian_Num;
        //到坦克或到步战
      
            if (User_Num == 0)
            {
                // Asking for tank mode while in the tank updates both slots; while on foot, only
                // the on-foot slot changes.
                if (Game.User_Num == 0)
                {
                    Game.Town_Num_tank= Town_Num;
                    Game.OutDian_Num_tank = OutDian_Num;
                    Game.Town_Num_human = Town_Num;
                    Game.OutDian_Num_human = OutDian_Num;
                }
                if (Game.User_Num == 1)
                {
                    Game.Town_Num_human = Town_Num;
                    Game.OutDian_Num_human = OutDian_Num;
                }
            }
            if (User_Num == 1 && Game.User_Num == 1)
            {
                Game.Town_Num_human = Town_Num;
                Game.OutDian_Num_human = OutDian_Num;
            }
            // Asking to go on foot while in the tank only shows a tip; the state reset below still
            // runs.
            if(User_Num==1&&Game.User_Num==0)
            {
            UI_All.Tip("请下车，否则无法进入");
            }
        
        // To_on is set only for scene moves (nonzero TownOrScene) that do not go through a train
        // station or transfer.
        if (TownOrScene != 0 && Game.TrainStation_ID == 0 && Game.Transfer_ID == 0)
            UI_fire.To_on = true;
        Player.Running = false;
        Game.InTown = true;
        Game.OutDian_on = false;
        UI_fire.ToNextScene_heidi_on = true;
        Player.Lock_Tag_UI_on=false;
        UI_fire.tip_on = false;
        UI_fire.Tip_War_on = false;
        Game.Boss_on = false;
        Game.Nuoa_on = 0;
        UI_fire.tip_timer = 8;
        Game.ReTurnNpcV3(string.Empty);
        Game.Near_ToNpc = 100000000;
        Game.Near_NpcV3 = Game.Null_V3;
        Game.Near_NpcName = string.Empty;
        Player.Autoing = false;
        Player_1.Autoing = false;
        Player_2.Autoing = false;
        UI_2Jdk.on = false;
        UI_3Jdk_Tab_OffOn.on = false;
        Game.Game_AllReTurn();
        // Town 84 also spawns a copy of OutDream_obj under the camera's parent.
        switch(Game.UI_Town_Num)
        {
            case 84:
                Instantiate(OutDream_obj, OutDream_obj.transform.position, Quaternion.identity, UI_fire.Camera_Tag.transform.parent);
                break;

        }
	}

    public static void OutDream()
    {
        Player_2.Dead = false;
        Instantiate(OutDream_obj, OutDream_obj.transform.position, Quaternion.identity, UI_fire.Camera_Tag.transform.parent);
        // A missing key gives 0 (tank); values other than 0 and 1 make no ToScene call.
        Game.User_Num = PlayerPrefs.GetInt("User_Num", 0);
        switch (Game.User_Num)
        {
            case 0:
                ToScene(PlayerPrefs.GetInt("Town_Num_tank", 0), PlayerPrefs.GetInt("OutDian_Num_tank", 0),0,1);
                break;
            case 1:
                ToScene(PlayerPrefs.GetInt("Town_Num_human", 0), PlayerPrefs.GetInt("OutDian_Num_human", 0),1,1);
                break;

        }
    }
}
