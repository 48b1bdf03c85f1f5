using UnityEngine;

/// <summary>
/// Scrolls this object along x or y toward ToCsys and snaps it back to StartCsys on arrival, so the
/// motion loops. The static Slow and Stop flags apply to every instance.
/// </summary>
public class Scene_loopMap : MonoBehaviour {
    public float ToCsys;
    public float StartCsys;
    public float Speed;
    float Speed_temp;
    public bool Rot_x,Rot_y;
    public static bool Slow = false;
    public static bool Stop = false;
    void FixedUpdate()
    {

        if (Slow == true)
        {
            Speed_temp = Speed / 10f;
        }
        // Stop is checked after Slow, so it wins when both are set. Slow alone divides by 10:
        // Speed 5 becomes 0.5.
        if (Stop == true)
        {
            Speed_temp = 0;
        }
        if (Slow == false && Stop == false)
        {
            Speed_temp = Speed;
        }
        if (Rot_x == true)
        {
            if (transform.localPosition.x != ToCsys)
            {
                transform.localPosition = new Vector3(Mathf.MoveTowards(transform.localPosition.x, ToCsys, Time.deltaTime * Speed_temp), transform.localPosition.y, transform.localPosition.z);
            }
            // The exact equality works because MoveTowards returns the target itself once it is
            // within one step.
            if (transform.localPosition.x == ToCsys)
            {
                transform.localPosition = new Vector3(StartCsys, transform.localPosition.y, transform.localPosition.z);
            }
        } 
        // Both axis flags use the same ToCsys and StartCsys.
        if (Rot_y == true)
        {
            if (transform.localPosition.y != ToCsys)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y, ToCsys, Time.deltaTime * Speed_temp), transform.localPosition.z);
            }
            if (transform.localPosition.y == ToCsys)
            {
                transform.localPosition = new Vector3(transform.localPosition.x,StartCsys, transform.localPosition.z);
            }
        }
    }
}
