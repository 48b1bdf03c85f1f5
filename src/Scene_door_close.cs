/*
 * Shows a tip when the player enters the trigger. An empty or missing Text falls back to a fixed
 * message at Start.
 */
using UnityEngine;
public class Scene_door_close : MonoBehaviour {
    public string Text;

    // Use this for initialization
    void Start () {

        if (Text == null || Text == string.Empty)
        {
            Text = "无法脱离";
        } 
	} 

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            UI_All.Tip(Text);
        }
    }
}
