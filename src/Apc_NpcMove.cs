/*
 * Moves an NPC through the Move_dian waypoints in order while a task ID read from PlayerPrefs lies
 * between minTask_Num and maxTask_Num. Before that range it is parked at Game.Null_V3, and after
 * it the object is deactivated. LateUpdate does all the work and pauses while UI_fire.UI_open is
 * true. It relies on Start having recorded the spawn position, because entering the range puts the
 * NPC back there.
 */
using UnityEngine;

public class Apc_NpcMove : MonoBehaviour  //NPC移动
{

    public int minTask_Num;
    public int maxTask_Num;

    /// <summary>
    /// Set to 1 in Start so the first LateUpdate already passes the 0.2 s check and reads the task
    /// ID.
    /// </summary>
    private float ReTurn_CD;
    private int TagID;

    public GameObject[] Move_dian;  //目标点
    private Vector3 Move_v3;  //目标点
    /// <summary>
    /// Index of the current waypoint; reaching max ends the route.
    /// </summary>
    private int temp;   //行走步数
    private int max; //目标点总数

    private float Rot_z;  //待转向度数

    private bool on;
    private Vector3 Start_v3;

    public GameObject Effect_track;  //创建冲击波
    private float Track_timer;
    public int Outdian_Num;  //轨迹点组序号

    public float Speed;  //移动速度

	void Start ()
    {
        Start_v3 = transform.position;
        max = Move_dian.Length;  //目标点数量
        on = false;
        if (Speed == 0)
            Speed = 1.2f;

        ReTurn_CD = 1;
	}

    void LateUpdate () 
	{
	    if (!UI_fire.UI_open)
	    {
	        //换ID，0.2秒改变一次
	        ReTurn_CD += Time.deltaTime;
	        if (ReTurn_CD >= 0.2)
	        {
	            ReTurn_CD = 0;
	            TagID = PlayerPrefs.GetInt("Task_Main_ID", 0);
	        }

            //有ID区间，不在这范围关掉
            if (TagID > maxTask_Num || temp >= max || (Outdian_Num != 0 && Outdian_Num != Game.OutDian_Num))
            {
                // Also fires once temp reaches max, so finishing the route hides the NPC.
                gameObject.SetActive(false);
            }

            //小于区间，隐藏移动
            if (TagID < minTask_Num && temp < max && on == false)
            {
                on = false;
                transform.position = Game.Null_V3;
            }

            //在区间，显示移动
            if (TagID >= minTask_Num && TagID <= maxTask_Num && on == false && temp <= max)
            {
                on = true;
                transform.position = Start_v3;
            }

            //开始移动；见到点，转换目标；反正导向目标
            if (on == true && temp < max)
            {
                Move_v3 = Move_dian[temp].transform.position;
                // Arrival means within 0.1 on both x and y, a square box rather than a distance.
                if (transform.position.x <= Move_v3.x + 0.1 && transform.position.y <= Move_v3.y + 0.1 && transform.position.x >= Move_v3.x - 0.1 && transform.position.y >= Move_v3.y - 0.1)
                {
                    temp = Mathf.Clamp(temp + 1, 0, max);
                }
                if (!(transform.position.x <= Move_v3.x + 0.1 && transform.position.y <= Move_v3.y + 0.1 && transform.position.x >= Move_v3.x - 0.1 && transform.position.y >= Move_v3.y - 0.1))
                {
                    // 57.29578 converts radians to degrees, and the ±90 aims the local up axis at
                    // the target; for a target straight to the right, Atan(0)=0 and 0-90=-90
                    // points up along +x.
                    Rot_z = 57.29578f * Mathf.Atan((transform.position.y - Move_v3.y) / (transform.position.x - Move_v3.x));
                    if (transform.position.x - Move_v3.x < 0)
                    {
                        Rot_z = Rot_z - 90;
                    }
                    else
                    {
                        Rot_z = Rot_z + 90;
                    }
                    // Turns at most 300 degrees per second, so the NPC curves toward a new
                    // waypoint instead of snapping.
                    transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Rot_z, 300f * Time.deltaTime));
                    transform.Translate(Vector3.up * Time.deltaTime * Speed);

                    if (Effect_track != null)
                    {
                        Track_timer += Time.deltaTime;
                        // The clamp leaves 0.1472 unchanged, so a trail copy spawns about every
                        // 0.15 s.
                        if (Track_timer >= Mathf.Clamp(0.1472f, 0.01f, 3))
                        {
                            Track_timer = 0;
                            Instantiate(Effect_track, transform.position, transform.rotation);
                        }
                    }
                }
            }
        }
    }
}
