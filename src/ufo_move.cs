/*
 * Moves an object toward random points in an integer rectangle, rerolling the target every 10
 * seconds, and keeps Obj at the same XY position. It moves at Speed for the first 20 seconds and
 * at FlySpeed afterwards, since Fly_on is never cleared. A positive Game.Boss_Ufo_Timer destroys
 * both objects.
 */
using UnityEngine;

public class ufo_move : MonoBehaviour
{
    private bool Fly_on = false;

    public float Speed;
    public float FlySpeed;
    private float Fly_timer;
    public int X_min;
    public int X_max;
    public int Y_min;
    public int Y_max;
    private float move_timer;

    private bool move_on = false;
    private Vector3 tag_v3;
    private float Rot_z;
    public GameObject Obj;

    void Start()
    {

    }
    void Update()
    {

    }

    void LateUpdate()
    {
        if(Game.Boss_Ufo_Timer>0)
        {
            // Destroy takes effect at the end of the frame, so the rest of this LateUpdate,
            // including the write to Obj, still runs.
            Destroy(Obj.gameObject);
            Destroy(gameObject);
        }

        if (!move_on)
        {
            move_on = true;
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
            // Turns at most 300 degrees per second toward the heading, so the path curves.
            transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.eulerAngles.z, Rot_z, 300 * Time.deltaTime));
            if (!Fly_on)
            {
                transform.Translate(Vector3.up * Time.deltaTime * Speed);
            }

            if (Fly_on)
            {
                transform.Translate(Vector3.up * Time.deltaTime * FlySpeed);
            }
        }
        // Copies only x and y, keeping Obj's own z.
        Obj.transform.position = new Vector3(transform.position.x, transform.position.y, Obj.transform.position.z);
        if (move_on)
        {
            // Counts from when the target was picked, whether or not it was reached.
            if ((move_timer += Time.deltaTime) >= 10)
            {
                move_timer = 0;
                move_on = false;
            }
        }

        if (!Fly_on)
        {
            if ((Fly_timer += Time.deltaTime) >= 20)
            {
                Fly_timer = 0;
                Fly_on = true;
            }
        }
    }
}
