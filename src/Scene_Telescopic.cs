/*
 * Runs a rod that extends, waits, retracts and waits again in a loop. A hit box is switched on
 * during extension when the player is near. Telescopic_Obj moves between Telescopic_min and
 * Telescopic_max in local y. The on and off flags select the phase, and one Timer is shared by
 * both end-of-travel waits and the idle start.
 */
using UnityEngine;
public class Scene_Telescopic : MonoBehaviour {
    public GameObject Telescopic_Obj;
    public GameObject HitBox_obj;
    public float Timer_on;
    private float Timer;
    public float on_WaitTimer;
    private bool on;
    private bool off;
    public float on_Speed, off_Speed;
    public int Direction_Num;
    public float Telescopic_min, Telescopic_max;
    private bool Effect_on;
    private float toPlayer_V3;
    // Use this for initialization
    void Start () {
        on = false;
        off = false;
	} 

    // Update is called once per frame
    void LateUpdate () {
        if (UI_fire.UI_open == false)
        {
            // This is the planar distance from the player to this object's local position. Within
            // 6 units the extension phase arms the hit box.
            toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x - transform.localPosition.x) * (Game.Player_V3.x - transform.localPosition.x)+ (Game.Player_V3.y - transform.localPosition.y) * (Game.Player_V3.y - transform.localPosition.y));
            if (toPlayer_V3 <= 6f)
            {
                Effect_on = true;
            }
            if (toPlayer_V3 > 6f)
            {
                Effect_on = false;
            }
            // Only Direction_Num 0 has a case. For any other value the rod is never moved and only
            // the idle timer below runs.
            switch (Direction_Num)
            {
                case 0://上 
                    if (on == true)
                    {
                        if (Effect_on == true)
                        {
                            // The hit box is switched off only in the retract phase, so once armed
                            // it stays on for the rest of the extension.
                            HitBox_obj.SetActive(true);
                        }
                        if (Telescopic_Obj.transform.localPosition.y < Telescopic_max)
                        {
                            Telescopic_Obj.transform.Translate(Vector3.right * Time.deltaTime * on_Speed);
                        }
                    }
                    if (off == true)
                    {
                        HitBox_obj.SetActive(false);
                        if (Telescopic_Obj.transform.localPosition.y > Telescopic_min)
                        {
                            Telescopic_Obj.transform.Translate(Vector3.right * Time.deltaTime * -off_Speed);
                        }
                    }
                    // At the top the shared Timer counts on_WaitTimer seconds and then starts the
                    // retract. At the bottom it counts Timer_on seconds and then starts the
                    // extension.
                    if (Telescopic_Obj.transform.localPosition.y >= Telescopic_max)
                    {
                        if ((Timer += Time.deltaTime) >= on_WaitTimer)
                        {
                            Timer = 0;
                            on = false;
                            off = true;
                        }
                    }

                    if (Telescopic_Obj.transform.localPosition.y <= Telescopic_min)
                    {
                        if ((Timer += Time.deltaTime) >= Timer_on)
                        {
                            Timer = 0;
                            on = true;
                            off = false;
                        }
                    } 
                    // The clamp pins the rod to the limits, so an overshoot of one frame still
                    // meets the >= and <= checks above.
                    Telescopic_Obj.transform.localPosition = new Vector3(Telescopic_Obj.transform.localPosition.x, Mathf.Clamp(Telescopic_Obj.transform.localPosition.y, Telescopic_min, Telescopic_max), Telescopic_Obj.transform.localPosition.z);
                    break;
            }
            if (on == false && off == false)
            {
                // While both flags are false, a rod resting at its minimum has Timer advanced
                // twice per frame (here and in the Timer_on check). Whichever threshold is reached
                // first starts the extension.
                if ((Timer += Time.deltaTime) >= 10f)
                {
                    Timer = 0;
                    on = true;
                }
            }
        }
    
    }
    //收缩移动
}
