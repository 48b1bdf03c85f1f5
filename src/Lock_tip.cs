/*
 * Every LateUpdate, shows or hides one lock marker, with Num choosing the kind. It is shown only
 * while Player.Lock_Tag_UI_on is true and Player.Dead is false, and otherwise parked at
 * Game.Null_V3 or made transparent.
 */
using UnityEngine;

public class Lock_tip : MonoBehaviour
{
    public int Num;
    void Start()
    {
    }

    // Update is called once per frame
    void LateUpdate()
    {
        switch (Num)
        {
            case 0:
                if (Player.Lock_Tag_UI_on == true&& Player.Dead == false)
                {

                    // Game.Null_V3 acts as the no-target value here, so the marker follows the
                    // locked NPC only when both a name and a position are set.
                    if (Game.TagLock_NpcName != "" && Game.TagLock_NpcV3 != Game.Null_V3)
                    {
                        // z is forced to 0 so the marker stays on the local plane.
                        transform.localPosition = new Vector3(Game.TagLock_NpcV3.x, Game.TagLock_NpcV3.y, 0);
                    }
                    else
                    {
                        transform.localPosition = Game.Null_V3;
                    }
                }
                if (Player.Lock_Tag_UI_on == false|| Player.Dead == true)
                {
                    transform.localPosition = Game.Null_V3;
                    
                }
                break;
            // Num 1 follows Game.Player_V3 rather than the locked target.
            case 1:
                if (Player.Lock_Tag_UI_on == true && Player.Dead == false)
                {
                    transform.localPosition = Game.Player_V3;
                }
                if (Player.Lock_Tag_UI_on == false || Player.Dead == true)
                {
                    transform.localPosition = Game.Null_V3;
                    
                }
                break;
            // Num 2 never moves; it only sets red alpha to 0.7 when shown and 0 when hidden. Any
            // Num other than 0 to 2 does nothing.
            case 2:
                if (Player.Lock_Tag_UI_on == true && Player.Dead == false)
                {
                    GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0.7f);
                }
                if (Player.Lock_Tag_UI_on == false|| Player.Dead == true)
                {
                    GetComponent<SpriteRenderer>().color = new Color(1,0,0,0);
                }
                break;
        }
    }
}
