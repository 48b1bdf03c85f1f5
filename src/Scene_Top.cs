/*
 * Fades a group of sprites out while the player stands in this trigger and back in once they
 * leave. on_timer is the alpha, moving at one unit per second between 1 and 0.
 */
using UnityEngine;
public class Scene_Top : MonoBehaviour {
    private bool on;
    private float on_timer;
    public GameObject[] obj;
    int temp;
    // Use this for initialization
    void Start () {
        on = false;
        on_timer = 1f;
	} 

    // Update is called once per frame
    void LateUpdate() {
        if (UI_fire.UI_open == false)
        {
            if (on == true)
            {
                on_timer -= Time.deltaTime * 1f;
            }
            if (on == false)
            {
                on_timer += Time.deltaTime * 1f;
            }
            on_timer = Mathf.Clamp(on_timer, 0, 1f); 
            // Only one sprite in obj is updated per frame, round-robin. With 4 sprites each one
            // gets the current alpha every 4th frame.
            temp = Mathf.Clamp(temp, 0, obj.Length);
            obj[temp].GetComponent<SpriteRenderer>().color = new Color(obj[temp].GetComponent<SpriteRenderer>().color.r, obj[temp].GetComponent<SpriteRenderer>().color.g, obj[temp].GetComponent<SpriteRenderer>().color.b, on_timer);
            temp = temp + 1;
            if (temp >= obj.Length)
            {
                temp = 0;
            }
        }
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            on = true;
        }
    }
    /// <summary>
    /// Stay keeps the fade running even if the Enter event was missed.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            on = true;
        }
    }
    
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            on = false;
        }
    }
}
