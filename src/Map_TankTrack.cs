/*
 * Destroys this object as soon as Game.InTown or UI_fire.UI_open is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_TankTrack : MonoBehaviour
{
    void LateUpdate()
    {
        if (Game.InTown || UI_fire.UI_open)
        {
            Destroy(gameObject);
        }
    }
}
