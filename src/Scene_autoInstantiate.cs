/*
 * Spawns Obj at this position after timerMax seconds: once when isLoop is false, latched by
 * isLoop_on, and repeatedly when true. FixedUpdate's deltaTime is the fixed step, so timerMax 2
 * with a 0.02 step means 100 steps.
 */
using UnityEngine;
public class Scene_autoInstantiate : MonoBehaviour {
    public GameObject Obj; 
    public float timerMax;
    float timer;
    public bool isLoop;
    bool isLoop_on;
    void FixedUpdate()
    {
        if (Obj != null)
        {
            if (isLoop == false && isLoop_on == false)
            {
                if ((timer += Time.deltaTime) >= timerMax)
                {
                    timer = 0;
                    Instantiate(Obj, transform.position, Quaternion.identity);
                    isLoop_on = true;
                }
            }
            if (isLoop == true)
            {
                if ((timer += Time.deltaTime) >= timerMax)
                {
                    timer = 0;
                    Instantiate(Obj, transform.position, Quaternion.identity);
                }
            }
        }
	}
}
