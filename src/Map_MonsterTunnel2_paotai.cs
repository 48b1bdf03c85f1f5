/*
 * Drives a turret that follows the player along a horizontal track and fires at them. Start places
 * it at x = -57 when Game.OutDian_Num is 58 and at x = 57 otherwise. Each LateUpdate, while no UI
 * is open, it turns the barrel toward the player, slides the base toward the player's x, and fires
 * on a 0.3 s cadence. Firing only happens while at least one of the nine Map_MonsterTunnel2 ID
 * pairs has its _on flag set and its _out flag clear.
 */
using UnityEngine;
public class Map_MonsterTunnel2_paotai : MonoBehaviour {

    public GameObject Paotai_rot;
    private float Paotai_rot_z;
    public Animator fire_an;
    public GameObject Hitdian;
    public GameObject Bullet_obj;
    private float timer;
    // Use this for initialization
    void Start () {
        if (Game.OutDian_Num == 58)
        {
            transform.position = new Vector3(-57f, transform.position.y, transform.position.z);
        }
        if (Game.OutDian_Num != 58)
        {
            transform.position = new Vector3(57f, transform.position.y, transform.position.z);
        }
    } 
	
	// Update is called once per frame
	void Update () {
	
	}
    void LateUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            // 57.29578 converts radians to degrees. Atan only covers ±90°, so the ±90 below picks
            // the side. Example: turret at (0,0), player at (10,0): dx is -10, atan gives 0,
            // result -90.
            Paotai_rot_z = 57.29578f * Mathf.Atan((this.transform.position.y - Game.Player_V3.y) / (this.transform.position.x - Game.Player_V3.x));
            if (this.transform.position.x - Game.Player_V3.x < 0)
            {
                Paotai_rot_z = Paotai_rot_z - 90f;
            }
            else
            {
                Paotai_rot_z = Paotai_rot_z + 90f;
            }
            // MoveTowardsAngle caps the turn at 80° per second and takes the shorter way round
            // through 0/360.
            Paotai_rot.transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 80f * Time.deltaTime));
            //转向玩家
            transform.position = new Vector3(Mathf.Clamp(Mathf.MoveTowards(transform.position.x, Game.Player_V3.x, Time.deltaTime * 1), -57f, 57f),transform.position.y, transform.position.z);
            if ((Map_MonsterTunnel2.ID_1_on && !Map_MonsterTunnel2.ID_1_out) || (Map_MonsterTunnel2.ID_2_on && !Map_MonsterTunnel2.ID_2_out) || (Map_MonsterTunnel2.ID_3_on && !Map_MonsterTunnel2.ID_3_out) || (Map_MonsterTunnel2.ID_4_on && !Map_MonsterTunnel2.ID_4_out) || (Map_MonsterTunnel2.ID_5_on && !Map_MonsterTunnel2.ID_5_out) || (Map_MonsterTunnel2.ID_6_on && !Map_MonsterTunnel2.ID_6_out) || (Map_MonsterTunnel2.ID_7_on && !Map_MonsterTunnel2.ID_7_out) || (Map_MonsterTunnel2.ID_8_on && !Map_MonsterTunnel2.ID_8_out) || (Map_MonsterTunnel2.ID_9_on && !Map_MonsterTunnel2.ID_9_out))
            {
                // The timer only advances while the condition above holds, so a partial count is
                // kept until firing resumes.
                if ((timer += Time.deltaTime) >= 0.3f)
                {
                    timer = 0;
                    Instantiate(Bullet_obj, Hitdian.transform.position, Hitdian.transform.rotation);
                    fire_an.Play("fire");
                }
            }
        }
    }
}
