/*
 * Settles a pending gift request held in static fields. In each LateUpdate, once ApcID is nonzero,
 * it compares the PlayerPrefs count of GiftItemsName with GiftNum and, if there are enough,
 * removes the items and clears the request.
 */
using UnityEngine;

public class Apc_GiftGiving : MonoBehaviour
{
    public static int ApcID = 0;//来源，id需要在Apcshuoshuo_talk设置
    public static string GiftItemsName;//准备给与NPC的物品
    public static int GiftNum = 0;//准备给与的数量
    private bool IsGiftReTurn = false;
    void LateUpdate()
    {
        if(ApcID!=0)
        {
            IsGiftReTurn = false;
            // With too few items the request stays pending and is checked again every frame.
            if (PlayerPrefs.GetInt(GiftItemsName, 0) >= GiftNum)
            {
                Game_Items.Get_Items(GiftItemsName, -GiftNum, false);
                switch (ApcID)
                {
                    case 1://lucy任务赠送
                        switch (GiftItemsName)
                        {
                            case "11"://总统客机飞行
                                IsGiftReTurn = true;//可以多次使用
                                break;
                        }
                        break;
                }
                ApcID = 0;
                GiftItemsName = string.Empty;
                GiftNum = 0;
                // Reusable gifts (ApcID 1, item "11") skip the tip call.
                if(!IsGiftReTurn)
                {
                    UI_All.Tip(string.Empty);
                }
            }
        }
    }
}
