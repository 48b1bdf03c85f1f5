/*
 * Moves an object between random points in the rectangle X_min..X_max by Y_min..Y_max, but only
 * while the player is within Game.SeeOut. The distance to the player is polled once a second while
 * far and every frame while near. While near, a target is picked and steered to, then replaced
 * after a random 1 to 4 seconds.
 */
using UnityEngine;

public class sea_shadow_move : MonoBehaviour
{
    private float toPlayer_V3;
    private float timer = 1;
    public float Speed;
    public int X_min;
    public int X_max;
    public int Y_min;
    public int Y_max;
    private float move_timer;
    private float move_timerMax;
    private bool move_on = false;
    private Vector3 tag_v3;
    private float Rot_z;
    bool SeeOut = true;

    void Start()
    {
        move_timerMax = Random.Range(1, 5);
    }
    void FixedUpdate()
    {

    }

    void LateUpdate()
    {
        // The two tests run in sequence, so if a refresh in the far branch lands within range, the
        // near branch runs in the same frame.
        if (toPlayer_V3 > Game.SeeOut)
        {
            SeeOut = true;
            if ((timer += Time.deltaTime) >= 1)
            {
                timer = 0;
                toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
            }
        }
        if (toPlayer_V3 <= Game.SeeOut)
        {
            SeeOut = false;
            toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
        }

        if (!SeeOut)
        {
            if (!move_on)
            {
                move_on = true;
                // Integer Random.Range excludes the max, so X_max and Y_max themselves are never
                // chosen.
                tag_v3 = new Vector3(Random.Range(X_min, X_max), Random.Range(Y_min, Y_max), 0);
            }


            if (transform.position.x > tag_v3.x + 0.1 || transform.position.y > tag_v3.y + 0.1 || transform.position.x < tag_v3.x - 0.1 || transform.position.y < tag_v3.y - 0.1)
            {
                Rot_z = 57.29578f * Mathf.Atan((transform.position.y - tag_v3.y) / (transform.position.x - tag_v3.x));
                if (transform.position.x - tag_v3.x < 0)
                {
                    Rot_z = Rot_z - 90;
                }
                else
                {
                    Rot_z = Rot_z + 90;
                }
                // 10000 degrees per second makes the turn effectively instant each frame.
                transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.eulerAngles.z, Rot_z, 10000 * Time.deltaTime));
                transform.Translate(Vector3.up * Time.deltaTime * Speed);
            }
            // This timer advances only while near and counts whether or not the target was
            // reached.
            if (move_on)
            {
                if ((move_timer += Time.deltaTime) >= move_timerMax)
                {
                    move_timerMax = Random.Range(1, 5);
                    move_timer = 0;
                    move_on = false;
                }
            }
        }
    }
}
