/*
 * Restores saved objects for the current town from PlayerPrefs once after Start, and again
 * whenever ReTurn is set true. The tombstone is reactivated at its stored X, Y and Z rotation only
 * when FeederTask_00006_Save equals 9999 and its saved map ID matches Game.UI_Town_Num.
 * FeederTask_00009_Save decides whether a dog or a sleeping dog is shown.
 */
using UnityEngine;

public class SpecificObject_all : MonoBehaviour {

	public static bool ReTurn = false;

	public GameObject Tombstone_FeederTask_00006;
	private int Tombstone_FeederTask_00006_MapID;
	private float Tombstone_FeederTask_00006_Rot;
	private float Tombstone_FeederTask_00006_X;
	private float Tombstone_FeederTask_00006_Y;
		
	public GameObject Tombstone_FeederTask_00006_Dog;
	public GameObject Tombstone_FeederTask_00006_Dog_sleep;

	// Use this for initialization
	void Start ()
    {
		ReTurn = true;
	}
	
	// Update is called once per frame
	private void LateUpdate () {
		
		if (ReTurn == true)
		{
			// The flag is cleared first, so each request restores only once; the tombstone is
			// hidden before the check, so a town that doesn't match leaves it off.
			ReTurn = false;
			Tombstone_FeederTask_00006.SetActive (false);
			Tombstone_FeederTask_00006_Dog_sleep.SetActive (false);
			Tombstone_FeederTask_00006_MapID = PlayerPrefs.GetInt ("Tombstone_FeederTask_00006_MapID", 0);
			if (PlayerPrefs.GetInt ("FeederTask_00006_Save", 0) == 9999 && Tombstone_FeederTask_00006_MapID == Game.UI_Town_Num) {			
				Tombstone_FeederTask_00006_Rot = PlayerPrefs.GetFloat("Tombstone_FeederTask_00006_Rot",0);
				Tombstone_FeederTask_00006_X = PlayerPrefs.GetFloat("Tombstone_FeederTask_00006_X",0);
				Tombstone_FeederTask_00006_Y = PlayerPrefs.GetFloat("Tombstone_FeederTask_00006_Y",0);
				Tombstone_FeederTask_00006.SetActive (true);
				Tombstone_FeederTask_00006.transform.position = new Vector3(Tombstone_FeederTask_00006_X,Tombstone_FeederTask_00006_Y,0);
				Tombstone_FeederTask_00006.transform.localEulerAngles = new Vector3(0,0,Tombstone_FeederTask_00006_Rot);
			}
			if (PlayerPrefs.GetInt ("FeederTask_00009_Save", 0) == 1) {
				Tombstone_FeederTask_00006_Dog.SetActive (true);
			}
				// Value 1 shows the awake dog and 2 the sleeping one; the awake dog is never
				// hidden here, so once shown it stays active.
				if (PlayerPrefs.GetInt ("FeederTask_00009_Save", 0) == 2) {
					Tombstone_FeederTask_00006_Dog_sleep.SetActive (true);
				}



		}

		
	}
}
