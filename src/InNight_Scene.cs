using UnityEngine;

public class InNight_Scene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(Game.InNight_on == false){
			Destroy(gameObject);
		}
	}

	// Update is called once per frame
	void LateUpdate () {
		// With night off, removal waits for UI_fire.tip_on.
		if(Game.InNight_on == false){
			if(UI_fire.tip_on == true){
				Destroy(gameObject);
			}
		}
	}
}
