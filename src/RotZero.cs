/*
 * Each LateUpdate resets world rotation to identity unless UI_fire.UI_open is true.
 */
using UnityEngine;

public class RotZero : MonoBehaviour {

	private void LateUpdate()
	{
        if (UI_fire.UI_open == false)
        {
		    transform.rotation = Quaternion.Euler(0, 0, 0);
        }
	}
}
