/*
 * Moves a hazard up and down in local y between Move_min and Move_max at 1 unit per second. At the
 * same time it spins Hit_obj at 20 degrees per second, reversing the spin whenever travel changes
 * direction. Num sets the start: 0 rises first with positive spin, and 1 falls first with negative
 * spin. All motion pauses while UI_fire.UI_open is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_MonsterTunnel_Hit : MonoBehaviour
{
    public int Num;
    public GameObject Hit_obj;
    public float Move_min;
    public float Move_max;
    private float Speed;
    private int Move_on;

    void Start()
    {

        // For a Num other than 0 or 1, Speed stays 0 and LateUpdate neither spins nor moves the
        // object.
        switch (Num)
        {
            case 0:
                Speed = 20;
                break;
            case 1:
                Speed = -20;
                break;
        }
    }
    void Update()
    {

    }

    void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            // The spin uses the Speed left from the previous frame, because the switch below
            // updates it after rotating.
            Hit_obj.transform.Rotate(Vector3.forward * Speed * Time.deltaTime, Space.Self);
            switch (Num)
            {
                case 0://Move_on=0，向上升，1=向下降
                    if (Move_on == 0)
                    {
                        Speed = 20;
                        transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y, Move_max, Time.deltaTime * 1f), transform.localPosition.z);
                        // Reaching the limit flips Move_on, and since the next if tests Move_on
                        // again, the return trip begins in the same frame. With Move_min 0 and
                        // Move_max 2, a Num 0 object starting at 0 turns back after 2 seconds.
                        if (transform.localPosition.y >= Move_max)
                        {
                            Move_on = 1;
                        }
                    }
                    if (Move_on == 1)
                    {
                        Speed = -20;
                        transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y, Move_min, Time.deltaTime * 1f), transform.localPosition.z);
                        if (transform.localPosition.y <= Move_min)
                        {
                            Move_on = 0;
                        }
                    }
                    break;
                case 1://Move_on=0，向下降，1=向上升
                    if (Move_on == 0)
                    {
                        Speed = -20;
                        // Num 1 mirrors case 0, so two objects with opposite Num move and spin in
                        // opposite directions.
                        transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y, Move_min, Time.deltaTime * 1f), transform.localPosition.z);
                        if (transform.localPosition.y <= Move_min)
                        {
                            Move_on = 1;
                        }
                    }
                    if (Move_on == 1)
                    {
                        Speed = 20;
                        transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y, Move_max, Time.deltaTime * 1f), transform.localPosition.z);
                        if (transform.localPosition.y >= Move_max)
                        {
                            Move_on = 0;
                        }
                    }
                    break;
            }
        }
    }
}
