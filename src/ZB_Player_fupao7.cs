/*
 * Drives one of two level-7 tanks that trail the player and attack the nearest or locked enemy
 * during auto-combat. LateUpdate decides whether the tank is attacking, schedules a 2-second
 * respawn at the player when it strays or the equipment refreshes, and sets speed; FixedUpdate
 * either follows the player or moves around the target, aims the turret and fires on a cooldown.
 * Num (0 or 1) picks the tank's side, so the pair fan out to opposite angles.
 */
using UnityEngine;


public class ZB_Player_fupao7 : MonoBehaviour
{
    public int Num;
    bool on;
    public Animator top_an;
    public GameObject Bullet_obj;
    float RotV3_z_temp;
    Vector3 Start_Rotv3;
    float toPlayer_V3;
    float Tank_rot_z;
    float Tank_rot_z_temp;
    public GameObject Paotai_rot;
    float Paotai_rot_z;
    int See_Num;
    float toNpc_V3;
    int Rot_temp;
    float Num_temp;
    float Speed;
    public Animator fire_an;
    public GameObject Hitdian;
    float Hit_cd;
    public GameObject an_all;
    bool ReTurn_on;
    float ReTurn_timer;
    public GameObject Penhuo;
    Vector3 Tag_v3 = Game.Null_V3;
    Vector3 Zero_v3 = new Vector3(0, 0, 0);
    /// <summary>
    /// Static and shared by both tanks; a non-null, non-zero value is a position that the first
    /// LateUpdate to see it moves its tank to, then clears.
    /// </summary>
    public static Vector3 Apc_ComeBack_V3;
    void Start()
    {
        on = false;
        Hit_cd = 0f;
        Rot_temp = Num;
        See_Num = 20;
        Speed = 2.5f + Player_Fupao.Use_Lv * 0.2f;
        // Offsets the heading by -5 degrees for Num 0 and +5 otherwise, so the two tanks do not
        // stack.
        if (Num == 0) { Num_temp = -5; } else { Num_temp = 5f; }
        ReTurn();
    }

    void ReTurn()
    {
        if (Game.User_Num == 0)
        {
            Penhuo.gameObject.SetActive(true);
            transform.position = Game.Player_V3;
            // Random.Range with integers excludes the upper bound, so the value written into the
            // quaternion's z component lies between -1 and 0.99, varying the starting rotation.
            RotV3_z_temp = Random.Range(-100, 100);
            Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100f);
            transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Start_Rotv3.z, transform.rotation.w);
        }
    }
    void LateUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.localPosition.x) * (Game.Player_V3.x - transform.localPosition.x) + (Game.Player_V3.y - transform.localPosition.y) * (Game.Player_V3.y - transform.localPosition.y));
            toNpc_V3 = Mathf.Sqrt((Tag_v3.x - transform.localPosition.x) * (Tag_v3.x - transform.localPosition.x) + (Tag_v3.y - transform.localPosition.y) * (Tag_v3.y - transform.localPosition.y));

            // Attacking needs every condition at once, including ammo left and a known nearest
            // enemy; failing any one returns the tank to following.
            if (Game.Dead == false && Game.User_Num == 0 && Player.Autoing == true && Player_Fupao.Use_Bullet > 0 && Player_Fupao.Use_OK == true && Player.Fire_fupao_on == true && Player_Fupao.Fupao_Num == 7 && Game.Near_NpcV3 != Game.Null_V3)
            {
                on = true;
            }
            else
            {
                on = false;
            }

            // Any of these starts a 2-second wait after which ReTurn teleports the tank back to
            // the player; Penhuo stays hidden until then.
            if (Game.InTown == true || toPlayer_V3 >= 40f || ZB_All.ReTurn == true || transform.position == Zero_v3 || Game.Player_V3 == Zero_v3)
            {
                ReTurn_on = true;
                Penhuo.gameObject.SetActive(false);
            }
            if (Apc_ComeBack_V3 != Game.Null_V3 && Apc_ComeBack_V3 != Zero_v3)
            {
                if (Game.User_Num == 0)
                {
                    transform.localPosition = Apc_ComeBack_V3;
                    Apc_ComeBack_V3 = Game.Null_V3;
                }
            }
            if (ReTurn_on == true)
            {
                if ((ReTurn_timer += Time.deltaTime) >= 2f)
                {
                    ReTurn_timer = 0f;
                    ReTurn_on = false;
                    ReTurn();
                }
            }

            if (Player.Autoing == true && Player.Fire_fupao_on == true) { Speed = 2.5f + Player_Fupao.Use_Lv * 0.2f; }
            if (Player.Autoing == false || Player.Fire_fupao_on == false) { Speed = 1.8f; }
        }
    }

    void FixedUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            if (on == false)
            {
                top_an.Play("off");
                if (Game.User_Num == 0)
                {
                    // Following only moves while the tank is more than 1 unit off the player on
                    // either axis, turning at 100 degrees per second.
                    if (transform.localPosition.x > Game.Player_V3.x + 1f || transform.localPosition.y > Game.Player_V3.y + 1f || transform.localPosition.x < Game.Player_V3.x - 1f || transform.localPosition.y < Game.Player_V3.y - 1f)
                    {
                        // Converts the slope to degrees and adds or subtracts 90 by side so local
                        // up points at the player; with the player 3 units to the right this gives
                        // 0 - 90 = -90, facing +x.
                        Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.localPosition.y - Game.Player_V3.y) / (transform.localPosition.x - Game.Player_V3.x));
                        if (transform.localPosition.x - Game.Player_V3.x < 0)
                        {
                            Tank_rot_z_temp -= 90f;
                        }
                        else
                        {
                            Tank_rot_z_temp += 90f;
                        }
                        Tank_rot_z = Tank_rot_z_temp + Num_temp;
                        transform.localEulerAngles = new Vector3(0f, 0f, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100f * Time.deltaTime));
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);

                        Paotai_rot.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Tank_rot_z, 300f * Time.deltaTime));
                    }
                }
            }
            if (on == true)
            {
                top_an.Play("on");
                // A locked target wins when it has a name and a non-zero position; otherwise the
                // nearest enemy is used.
                if (Game.TagLock_NpcName != string.Empty && Game.TagLock_NpcV3 != Game.Zero_V3)
                {
                    Tag_v3 = Game.TagLock_NpcV3;
                }
                else
                {
                    Tag_v3 = Game.Near_NpcV3;
                }
                Tank_rot_z_temp = 57.29578f * Mathf.Atan((transform.position.y - Tag_v3.y) / (transform.position.x - Tag_v3.x));
                if (transform.position.x - Tag_v3.x < 0)
                {
                    Tank_rot_z_temp -= 90f;
                }
                else
                {
                    Tank_rot_z_temp += 90f;
                }

                // See_Num/2 and See_Num/3 are integer divisions, 10 and 6: beyond 10 the tank
                // heads in, between 6 and 10 it veers 60 degrees to its side, and within 6 it
                // moves across the line to the target.
                if (toNpc_V3 > See_Num / 2)
                {
                    Tank_rot_z = Tank_rot_z_temp + Num_temp;
                }
                if (toNpc_V3 <= See_Num / 2 && toNpc_V3 > See_Num / 3)
                {
                    // Only Rot_temp 0 or 1 has a case; any other Num keeps the previous heading in
                    // these bands.
                    switch (Rot_temp)
                    {
                        case 0: Tank_rot_z = Tank_rot_z_temp + 60f; break;
                        case 1: Tank_rot_z = Tank_rot_z_temp - 60f; break;
                    }
                }
                if (toNpc_V3 <= See_Num / 3)
                {
                    switch (Rot_temp)
                    {
                        case 0: Tank_rot_z = Tank_rot_z_temp + 90f; break;
                        case 1: Tank_rot_z = Tank_rot_z_temp - 90f; break;
                    }
                }

                transform.localEulerAngles = new Vector3(0f, 0f, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100f * Time.deltaTime));
                transform.Translate(Vector3.up * Time.deltaTime * Speed);


                // The turret aims straight at the target at 180 degrees per second, independently
                // of the hull's angled course.
                Paotai_rot_z = 57.29578f * Mathf.Atan((transform.position.y - Tag_v3.y) / (transform.position.x - Tag_v3.x));
                if (transform.position.x - Tag_v3.x < 0)
                {
                    Paotai_rot_z -= 90f;
                }
                else
                {
                    Paotai_rot_z += 90f;
                }

                Paotai_rot.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 180f * Time.deltaTime));

                // Hit_cd keeps growing while the target is beyond 20 units, so a shot fires on the
                // first fixed step it comes in range.
                if ((Hit_cd += Time.deltaTime) >= Player_Fupao.Use_HitCD)
                {
                    if (toNpc_V3 <= See_Num)
                    {
                        GameObject obj = Instantiate(Bullet_obj, Hitdian.transform.position, Hitdian.transform.rotation) as GameObject;
                        fire_an.Play("fire");
                        Hit_cd = 0f;
                        Player_Fupao.Save_Bullet(-1);
                    }
                }
            }
        }
    }
}
