/*
 * Turns Rot_obj toward the player by at most 1 degree per second while no UI is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_tanzhaodeng : MonoBehaviour
{
    public GameObject Rot_obj;
    private float Rot_z;
    void Start()
    {

    }
    void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            // The factor 57.29578 converts radians to degrees. Because Atan only spans -90 to 90,
            // the sign of the x offset picks which way to shift by 90. A player directly to the
            // right gives 0 - 90 = -90.
            Rot_z = (57.29578f * Mathf.Atan((transform.position.y - Game.Player_V3.y) / (transform.position.x - Game.Player_V3.x)));
            if (transform.position.x - Game.Player_V3.x < 0)
            {
                Rot_z = Rot_z - 90;
            }
            else
            {
                Rot_z = Rot_z + 90;
            }
            Rot_obj.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Rot_obj.transform.eulerAngles.z, Rot_z, (1 * Time.deltaTime)));
        }
    }
}
