/*
 * Moves a pair of door panels to their open heights while colliders tagged on_TagName and
 * off_TagName have both been seen in this trigger. Otherwise it lowers them to their closed
 * heights. The tag flags are set only by OnTriggerStay2D and cleared every 3 seconds, so the door
 * stays open only while both tags keep being reported. Closing runs at a third of the opening
 * speed; with Speed 3 the panels rise at 3 and fall at 1 unit per second.
 */
using UnityEngine;
public class Scene_door_ByTagObj : MonoBehaviour {
    public string on_TagName;
     bool on_TagName_on;
    public string off_TagName;
     bool off_TagName_on;
    bool on;
    float ReCheck_timer;
    public GameObject Door_obj_1;
    public float Door_obj_1_Y_on, Door_obj_1_Y_off;
    public GameObject Door_obj_2;
    public float Door_obj_2_Y_on, Door_obj_2_Y_off;
    public float Speed;  
    // Use this for initialization
    void Start()
    {  
        on = false;
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag(on_TagName))
        {
            on_TagName_on = true;
        }
        if (other.CompareTag(off_TagName))
        {
            off_TagName_on = true;
        }
    }

    void LateUpdate()
    {
        // The reset also drops on. If both tags are still inside, the next stay event sets the
        // flags again and the door reopens after a gap of about one physics step.
        if ((ReCheck_timer += Time.deltaTime) >= 3f)
        {
            ReCheck_timer = 0;
            on = false;
            on_TagName_on = false;
            off_TagName_on = false;
        }
        // Once on is set, it stays true until the next 3-second reset even if a tag leaves.
        if (on_TagName_on == true && off_TagName_on == true)
        {
            on = true;
        } 
        if (on == true)
        {
            if (Door_obj_1.transform.localPosition.y != Door_obj_1_Y_on)
            {
                Door_obj_1.transform.localPosition = new Vector3(Door_obj_1.transform.localPosition.x, Mathf.MoveTowards(Door_obj_1.transform.localPosition.y, Door_obj_1_Y_on, Speed * Time.deltaTime), Door_obj_1.transform.localPosition.z);
            }
            if (Door_obj_2.transform.localPosition.y != Door_obj_2_Y_on)
            {
                Door_obj_2.transform.localPosition = new Vector3(Door_obj_2.transform.localPosition.x, Mathf.MoveTowards(Door_obj_2.transform.localPosition.y, Door_obj_2_Y_on, Speed * Time.deltaTime), Door_obj_2.transform.localPosition.z);
            }
        }  
        if (on == false)
        {
            if (Door_obj_1.transform.localPosition.y != Door_obj_1_Y_off)
            {
                Door_obj_1.transform.localPosition = new Vector3(Door_obj_1.transform.localPosition.x, Mathf.MoveTowards(Door_obj_1.transform.localPosition.y, Door_obj_1_Y_off, Speed/3f * Time.deltaTime), Door_obj_1.transform.localPosition.z);
            }
            if (Door_obj_2.transform.localPosition.y != Door_obj_2_Y_off)
            {
                Door_obj_2.transform.localPosition = new Vector3(Door_obj_2.transform.localPosition.x, Mathf.MoveTowards(Door_obj_2.transform.localPosition.y, Door_obj_2_Y_off, Speed / 3f * Time.deltaTime), Door_obj_2.transform.localPosition.z);
            }
        } 
    }
}
