/*
 * Drives a pet that either follows the player or wanders around a home point, with Num choosing
 * between a plain pet (0) and one that comes when clicked (1). LateUpdate caches the XY distance
 * to Game.Player_V3 in toPlayer_V3, and FixedUpdate and OnMouseDown read that cached value to
 * choose between following, wandering and idling. Every heading is built the same way: the
 * arctangent of the offset gives an angle, adding or subtracting 90 turns the sprite's up axis
 * toward the target, and Translate moves along that up axis. Movement, the distance refresh and
 * click handling are skipped while UI_fire.UI_open is set.
 */
using UnityEngine;

public class Apc_Dog : MonoBehaviour
{

    public int Num;
    private float ReTurnCD;
    /// <summary>
    /// Set to 0.5 in Start: half-width of the square around the player inside which a following pet
    /// stops.
    /// </summary>
    private float Juli;//dog/player距离
    bool Come_on = false;
    public GameObject Dog_say;
    /// <summary>
    /// Static call point shared by every instance. A Num 1 pet treats any value other than zero and
    /// Game.Null_V3 as a wander target.
    /// </summary>
    public static Vector3 ApcCallCome_v3;
    private float ApcCallCome_timer;
    private float toPlayer_V3;
    private float Rot_z;
    /// <summary>
    /// Distance within which a Num 0 pet follows the player instead of wandering.
    /// </summary>
    public float See_Num;
    public float Speed;
    public Animator Apc_an;
    private float timer_run;
    private Vector3 run_on_tag;
    /// <summary>
    /// Home point for wandering. It starts at the spawn position and moves to wherever the pet last
    /// stopped beside the player.
    /// </summary>
    private Vector3 Start_v3;
    /// <summary>
    /// One random interval shared by the bark timer and the wander timer, so whichever reaches it
    /// first rerolls it for both.
    /// </summary>
    private float timer_temp;
    private float Say_timer;
    private Vector3 Zero_v3 = new Vector3(0, 0, 0);
    void Start()
    {
        Start_v3 = transform.position;
        Juli = 0.5f;
        // Integer Random.Range excludes the upper bound, so intervals are whole seconds from 3 to
        // 9.
        timer_temp = Random.Range(3, 10);
        Come_on = false;
    }

    void LateUpdate()
    {
        if (!UI_fire.UI_open)
        {
            // The distance is refreshed only every 0.2 seconds, so every reader of toPlayer_V3 may
            // see a value up to that old.
            if ((ReTurnCD += Time.deltaTime) >= 0.2f)
            {
                ReTurnCD = 0;
                // Distance in the XY plane only; z is ignored.
                toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.position.x) * (Game.Player_V3.x - transform.position.x) + (Game.Player_V3.y - transform.position.y) * (Game.Player_V3.y - transform.position.y));
            }
        }
    }

    void FixedUpdate()
    {
        if(!UI_fire.UI_open)
        {
            if (Num == 0)//0普通宠物，1多功能宠物
            {
                if (toPlayer_V3 <= See_Num)
                {
                    // Keeps following while the pet is outside a square of half-width Juli around
                    // the player on either axis. This is a box test, not the circular distance.
                    if (transform.position.x > Game.Player_V3.x + Juli || transform.position.y > Game.Player_V3.y + Juli || transform.position.x < Game.Player_V3.x - Juli || transform.position.y < Game.Player_V3.y - Juli)
                    {
                        // 57.29578 converts radians to degrees. Example: pet at (0,0), player at
                        // (1,0) gives atan(0/-1) = 0; dx < 0, so Rot_z = -90, which turns the up
                        // axis toward +x, and Translate then moves right. When dx is 0 the
                        // division gives an infinity and Atan yields ±90 degrees, which is still a
                        // usable heading.
                        Rot_z = 57.29578f * Mathf.Atan((transform.position.y - Game.Player_V3.y) / (transform.position.x - Game.Player_V3.x));
                        if (transform.position.x - Game.Player_V3.x < 0)
                        {
                            Rot_z = Rot_z - 90;
                        }
                        else
                        {
                            Rot_z = Rot_z + 90;
                        }
                        transform.localEulerAngles = new Vector3(0, 0, Rot_z);
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        Apc_an.Play("Move");
                    }
                    else
                    {
                        // Switches to Wait only once the running clip reaches normalized time 1,
                        // so the current clip finishes first.
                        if (Apc_an.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
                        {
                            Apc_an.Play("Wait");
                        }
                        // Re-anchors the wander home to this spot beside the player, so later
                        // wandering centres on where the pet last stopped.
                        Start_v3 = transform.position;
                    }
                    // While the player is in range, the pet barks at a random interval by spawning
                    // Dog_say and a floating tip, then rerolls the interval.
                    if ((Say_timer += Time.deltaTime) >= timer_temp)
                    {
                        timer_temp = Random.Range(3, 10);
                        Say_timer = 0;
                        Instantiate(Dog_say, transform.position, transform.rotation);
                        UI_fire.Tip(UI_fire.Color_White, "汪！", transform.position, 1);
                    }


                }
                else
                {
                    // Inside a 0.1 square around the wander target the pet idles. The next test is
                    // the exact complement, so exactly one of the two applies.
                    if (transform.position.x <= run_on_tag.x + 0.1 && transform.position.y <= run_on_tag.y + 0.1 && transform.position.x >= run_on_tag.x - 0.1 && transform.position.y >= run_on_tag.y - 0.1)
                    {
                        Apc_an.Play("Wait");
                    }
                    if (transform.position.x > run_on_tag.x + 0.1 || transform.position.y > run_on_tag.y + 0.1 || transform.position.x < run_on_tag.x - 0.1 || transform.position.y < run_on_tag.y - 0.1)
                    {
                        Rot_z = 57.29578f * Mathf.Atan((transform.position.y - run_on_tag.y) / (transform.position.x - run_on_tag.x));
                        if (transform.position.x - run_on_tag.x < 0)
                        {
                            Rot_z = Rot_z - 90;
                        }
                        else
                        {
                            Rot_z = Rot_z + 90;
                        }
                        transform.localEulerAngles = new Vector3(0, 0, Rot_z);
                        Apc_an.Play("Move");
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                    }
                    if ((timer_run += Time.deltaTime) >= timer_temp)
                    {
                        timer_temp = Random.Range(3, 10);
                        timer_run = 0;
                        // The new target is Start_v3 plus an offset from -3 to 2 on each axis
                        // (integer Range excludes 3), and it keeps the home's z.
                        run_on_tag = new Vector3(Start_v3.x + Random.Range(-3, 3), Start_v3.y + Random.Range(-3, 3), Start_v3.z);
                    }
                }
            }
            // A Num 1 pet follows only after being clicked (Come_on) and otherwise wanders or
            // waits. Values of Num other than 0 and 1 make FixedUpdate do nothing.
            if (Num == 1)
            {
                if (Come_on)
                {
                    if (transform.position.x > Game.Player_V3.x + Juli || transform.position.y > Game.Player_V3.y + Juli || transform.position.x < Game.Player_V3.x - Juli || transform.position.y < Game.Player_V3.y - Juli)
                    {
                        Rot_z = 57.29578f * Mathf.Atan((transform.position.y - Game.Player_V3.y) / (transform.position.x - Game.Player_V3.x));
                        if (transform.position.x - Game.Player_V3.x < 0)
                        {
                            Rot_z = Rot_z - 90;
                        }
                        else
                        {
                            Rot_z = Rot_z + 90;
                        }
                        // Unlike the other branches, this turns toward the heading by at most 300
                        // degrees per second instead of snapping, while moving along the current
                        // up axis.
                        transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Rot_z, 300 * Time.deltaTime));
                        transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        Apc_an.Play("Move");
                    }
                    else
                    {
                        // Arrival ends the summon: the pet idles and its wander home becomes this
                        // spot.
                        Come_on = false;
                        Apc_an.Play("Wait");
                        Start_v3 = transform.position;
                    }
                }
                if (!Come_on)
                {
                    // The radius here is a fixed 3, not See_Num. Farther away the pet wanders;
                    // closer, it only plays Wait.
                    if (toPlayer_V3 > 3)
                    {
                        if (transform.position.x <= run_on_tag.x + 0.1 && transform.position.y <= run_on_tag.y + 0.1 && transform.position.x >= run_on_tag.x - 0.1 && transform.position.y >= run_on_tag.y - 0.1)
                        {
                            Apc_an.Play("Wait");
                        }
                        if (transform.position.x > run_on_tag.x + 0.1 || transform.position.y > run_on_tag.y + 0.1 || transform.position.x < run_on_tag.x - 0.1 || transform.position.y < run_on_tag.y - 0.1)
                        {
                            Rot_z = 57.29578f * Mathf.Atan((transform.position.y - run_on_tag.y) / (transform.position.x - run_on_tag.x));
                            if (transform.position.x - run_on_tag.x < 0)
                            {
                                Rot_z = Rot_z - 90;
                            }
                            else
                            {
                                Rot_z = Rot_z + 90;
                            }
                            transform.localEulerAngles = new Vector3(0, 0, Rot_z);
                            Apc_an.Play("Move");
                            transform.Translate(Vector3.up * Time.deltaTime * Speed);
                        }
                        if ((timer_run += Time.deltaTime) >= timer_temp)
                        {
                            timer_temp = Random.Range(3, 10);
                            timer_run = 0;
                            run_on_tag = new Vector3(Start_v3.x + Random.Range(-3, 3), Start_v3.y + Random.Range(-3, 3), Start_v3.z);
                        }
                    }
                    if (toPlayer_V3 <= 3)
                    {
                        Apc_an.Play("Wait");
                    }

                    // A call point overrides the wander target and holds timer_run at 0, so the
                    // random reroll cannot replace it. This runs even when the pet is within 3 and
                    // not moving.
                    if (ApcCallCome_v3 != Zero_v3 && ApcCallCome_v3 != Game.Null_V3)
                    {
                        run_on_tag = ApcCallCome_v3;
                        timer_run = 0;
                        // ApcCallCome_timer is per instance but the reset is static, so the first
                        // Num 1 pet to build up one second clears the call for all of them.
                        // run_on_tag keeps the point until its next reroll.
                        if ((ApcCallCome_timer += Time.deltaTime) >= 1)
                        {
                            ApcCallCome_timer = 0;
                            ApcCallCome_v3 = Game.Null_V3;
                        }

                    }
                }
            }
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (Num == 1)
        {
            if (other.CompareTag("Scene"))
            {
                // 20 is above the largest timer_temp (9), so the next wandering tick rerolls the
                // target at once.
                timer_run = 20;
                Apc_an.Play("Wait");
            }
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {

    }
    void OnTriggerStay2D(Collider2D other)
    {

    }

    /// <summary>
    /// Outside Pet_UseSee_on mode a click barks and summons a Num 1 pet, unless Game.IsFire is set,
    /// which shows a tip at the player instead. In Pet_UseSee_on mode the click barks at both this
    /// pet and Game_Pet.Pet_v3.
    /// </summary>
    void OnMouseDown()
    {
        if (!UI_fire.UI_open)
        {
            if (!Game.Pet_UseSee_on)
            {
                if (!Game.IsFire)
                {
                    UI_fire.Tip(UI_fire.Color_White, "汪！", transform.position, 1);
                    Instantiate(Dog_say, transform.position, transform.rotation);
                    if (Num == 1)
                    {
                        Come_on = true;
                    }
                }
                if (Game.IsFire)
                {
                    UI_fire.Tip(UI_fire.Color_White, "战斗中，不要分心", Game.Player_V3, 1);
                }
            }
            else
            {
                UI_fire.Tip(UI_fire.Color_White, "汪！", transform.position, 1);
                UI_fire.Tip(UI_fire.Color_White, "汪！", Game_Pet.Pet_v3, 1);
                UI_fire.Say_Dog1_on = true;
            }
            // Uses the cached distance: a pet 2 or more units away pulls the camera to it.
            if (toPlayer_V3 >= 2)
            {
                MainCamera.LookAtTag(transform.position);
            }
        }
    }
}
