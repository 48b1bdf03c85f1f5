/*
 * Makes a barrier solid when Game.User_Num is 0 and passable when it is 1. When passable, the
 * player touching it with Tank_Or_Human 0 switches Tank_Or_Human to 1 and hands their position to
 * Game_Team.
 */
using UnityEngine;
public class Scene_langan : MonoBehaviour {
    // Use this for initialization
    void Start () {
        GetComponent<Collider2D>().isTrigger = true;
    } 	

    // Update is called once per frame
    void LateUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            // Any User_Num other than 0 or 1 keeps the last collider state.
            switch (Game.User_Num)
            {
                case 0:
                    GetComponent<Collider2D>().isTrigger = false;
                    break;
                case 1:
                    GetComponent<Collider2D>().isTrigger = true;
                    break;
            }
        }
    }
	void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Player") && Game.Tank_Or_Human == 0 && Game.User_Num == 1)
        {
            Game.Tank_Or_Human = 1;
            Game_Team.ReTurn = true;
            Game_Team.Apc_ComeBack_V3 = Game.Player_V3;
        }
	}
}
