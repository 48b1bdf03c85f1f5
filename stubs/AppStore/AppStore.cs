// Stand-in for the app-store billing bridge (AppStore) that AppStore_obj reads. There is no store: every buy request
// ends unpaid (GoOnFail_on). Only a test may record a purchase, with TestSetPurchase.
using UnityEngine;

public class AppStore : MonoBehaviour
{
	public static bool buying;       // a request is waiting for the store's answer
	public static bool BuySuccess;   // paid: AppStore_obj grants product BuyID and clears it
	public static int BuyID;         // product 1..7
	public static bool ReStore;      // restore answered
	public static bool GoOnFail_on;  // purchase failed
	public static bool CheckNet_on;  // network error

	public int ID;  // the product this buy button asks for

	void OnClick() { Buy(ID); }

	// No store answers here: the request fails at once, unpaid.
	public static void Buy(int id)
	{
		BuyID = id;
		buying = false;
		GoOnFail_on = true;
	}

	// For tests only: records a paid purchase of product id, as the store's success answer would.
	public static void TestSetPurchase(int id)
	{
		BuyID = id;
		buying = false;
		BuySuccess = true;
	}
}
