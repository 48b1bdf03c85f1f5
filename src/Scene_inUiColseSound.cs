/*
 * Mutes this object's AudioSource while UI_fire.UI_open is set and unmutes it otherwise, checked
 * every frame. An object with no AudioSource is skipped.
 */
using UnityEngine;
public class Scene_inUiColseSound : MonoBehaviour {

    // Update is called once per frame
    void LateUpdate () {
        if (UI_fire.UI_open == false)
        { 
            if (GetComponent<AudioSource>() != null)
            {
                GetComponent<AudioSource>().mute = false;
            }
        }
        if (UI_fire.UI_open == true)
        {
            if (GetComponent<AudioSource>() != null)
            {
                GetComponent<AudioSource>().mute = true;
            }
        }
    }
}
