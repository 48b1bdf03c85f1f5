/*
 * Shows a captive NPC that calls for help every 3 seconds. When the public static On flag is true
 * before the first kill, it plays a transform animation for one second and replaces itself with
 * the boss prefab. If the boss has already been killed once, it swaps the boss in on its first
 * LateUpdate. Clicking it opens dialogue only when the player is within 2 units and not
 * auto-fighting.
 */
using UnityEngine;

public class Npc_Boss_Amoeba_Girl : MonoBehaviour {

	public Animator Apn_an;
	/// <summary>
	/// Public static trigger; this class only clears it, and a true value starts the
	/// transformation.
	/// </summary>
	public static bool On = false;
	/// <summary>
	/// Ensures the boss is spawned only once per instance.
	/// </summary>
	private bool On_2 = false;
	public GameObject Boss_Amoeba_Obj;
	private bool Near_on;
	private float toPlayer_V3;
	private float timer;
	private bool Boss_on;
	private float Boss_timer;

	
	// Use this for initialization

	void Start () {
		Apn_an.Play ("Wait");
		On = false;
		On_2 = false;
		Boss_on = false;
		// Before the first kill, the camera pans here and dialogue 9029 opens on spawn.
		if (Game.Boss_Amoeba_Kill == 0) {
			MainCamera.Look_tag_on = true;
			MainCamera.Look_tag_timer = 0f;
			MainCamera.Tag_v3 = transform.position;
			UI_NpcSay.NpcSay_on = true;
			UI_NpcSay.NpcSay_Num = 9029;
		}
	}
	


	void LateUpdate () {
        if(UI_fire.UI_open == false){
            toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x)*(Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y)*(Game.Player_V3.y - transform.position.y));
            if(toPlayer_V3 <= 2f){
                Near_on = true;
            }
            if(toPlayer_V3 >2f){
                Near_on = false;
            }
            if((timer += Time.deltaTime) >= 3f){
                timer = 0f;
                UI_fire.Tip (UI_fire.Color_White, "救救我！",transform.position, 1);
            }
                // The transform animation plays for one second before Boss_on triggers the swap
                // below.
                if (Game.Boss_Amoeba_Kill == 0 && On == true) {
                    Apn_an.Play ("ToEffect");
                    if ((Boss_timer += Time.deltaTime) >= 1f) {
                        On = false;
                        Boss_timer = 0f;
                        Boss_on = true;
                    }
                }
                if (Boss_on == true && On_2 == false) {
                    On_2 = true;
                    // Destroy takes effect at the end of the frame, so the Instantiate that
                    // follows still runs.
                    Destroy (gameObject);
                    if (Boss_Amoeba_Obj != null) {
                        Instantiate (Boss_Amoeba_Obj, transform.position, transform.rotation);
                        MainCamera.MC_temp = 3;
                        MainCamera.ReTurn_on = true;
                    }
                }
                // Once a kill is recorded, the boss replaces this NPC immediately with no
                // animation.
                if (Game.Boss_Amoeba_Kill == 1 && On_2 == false) {
                    On_2 = true;
                    Instantiate (Boss_Amoeba_Obj, transform.position, transform.rotation);

                    Destroy (gameObject);
                }
        }
	}

	void OnMouseDown(){
		if (UI_fire.UI_open == false && Player_1.Debuff_dizzy_on == false && Game.Pet_UseSee_on == false) {
			if (Player.Autoing == false && Player_1.Autoing == false && Near_on == true) {
				UI_NpcSay.NpcSay_on = true;
				UI_NpcSay.NpcSay_Num = 9030;
			}
			if (Player.Autoing == false && Player_1.Autoing == false && Near_on == false) {
				UI_fire.Tip (UI_fire.Color_White, "距离太远",Game.Player_V3, 1);
			}
			if (Player.Autoing == true || Player_1.Autoing == true) {
				UI_fire.Tip (UI_fire.Color_White, "战斗中，不要分心",Game.Player_V3, 1);
			}

		}
	}
}
