/*
 * Aims a turret at Game.Near_NpcV3 while combat is on and that NPC is within See_Num, and fires
 * Bullet from Hitdian every Fire_CD seconds. Otherwise the turret turns back to its starting
 * angle, or follows Rot_TagObj's angle when one is set.
 */
using UnityEngine;

public class Apc_autoFire : MonoBehaviour
{
    public float Fire_CD;


    float timer_CD;

    public Animator an_fire;

    public GameObject Bullet;

    public GameObject Hitdian;

    float Paotai_rot_z;

    public float Start_z;


    float See_temp;

    public float See_Num;//区域识别范围


    bool Autoing;

    public float Rot_Speed;


    public GameObject Rot_TagObj;//自家旋转

  
    void Start()
    {
        Start_z=transform.eulerAngles.z;
        // Fire_CD * 100 is a float, so the float Random.Range is used. The first shot waits
        // between 0 and Fire_CD seconds, which staggers turrets placed together.
        timer_CD =(float) Random.Range(0, Fire_CD * 100)/100;

        Autoing = false;

        // A zero or negative speed set in the inspector falls back to 100°/s.
        if (Rot_Speed <= 0)
        {
            Rot_Speed = 100;
        }

    }


    void LateUpdate()
    {
        if (UI_fire.UI_open == false)
        {

            See_temp = Mathf.Sqrt((Game.Near_NpcV3.x - this.transform.position.x) * (Game.Near_NpcV3.x - this.transform.position.x) + (Game.Near_NpcV3.y - this.transform.position.y) * (Game.Near_NpcV3.y - this.transform.position.y));
    
            if (See_temp <= See_Num && Game.IsFire)
        {
            Autoing = true;
        }
            if (See_temp > See_Num || Game.IsFire ==false)
            {
                Autoing = false;
            }

        if (Autoing == true)
        {
            // Converts the slope to degrees, then shifts it by ±90 so local up points at the NPC.
            Paotai_rot_z = 57.29578f * Mathf.Atan((this.transform.position.y - Game.Near_NpcV3.y) / (this.transform.position.x - Game.Near_NpcV3.x));


            if (this.transform.position.x - Game.Near_NpcV3.x < 0)
            {
                Paotai_rot_z = Paotai_rot_z - 90;
            }
            else
            {
                Paotai_rot_z = Paotai_rot_z + 90;
            }

            transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(transform.eulerAngles.z,Paotai_rot_z,Rot_Speed*Time.deltaTime));

                if (Bullet!=null)
            {
                // The cooldown only counts while engaging with a Bullet assigned.
                if ((timer_CD += Time.deltaTime) >= Fire_CD)
                {
                    timer_CD = 0;
                    Instantiate(Bullet, Hitdian.transform.position, Hitdian.transform.rotation);
                        an_fire.Play("fire");
                }
            }
            }
            if (Autoing == false)
            {
                if (Rot_TagObj == null)
                {

                    transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(transform.eulerAngles.z, Start_z, Rot_Speed * Time.deltaTime));
                }

                if (Rot_TagObj != null)
                {
                    transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(transform.eulerAngles.z, Rot_TagObj.transform.eulerAngles.z, Rot_Speed * Time.deltaTime));
                }
            }
        }
    }
}
