/*
 * Turns the object upside down (180° about z) while the shared static Contrary flag is set, and
 * upright otherwise.
 */
using UnityEngine;
public class Scene_Contrary_Obj : MonoBehaviour {
    public static bool Contrary = false;
    void LateUpdate() {
        if (Contrary == true)
        {
            // Local rotation is overwritten every frame, so any other rotation of this object is
            // lost.
            transform.localRotation = Quaternion.Euler(0, 0, 180);
        }
        else
        {
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
	}
     

}
