/*
 * Spins the object about its local Z axis at Speed degrees per second unless UI_fire.UI_open is
 * true.
 */
using UnityEngine;

public class RotAte : MonoBehaviour {
    public float Speed;
    // Use this for initialization
    void Start () {
		
	}
	private void LateUpdate()
	{
        if (UI_fire.UI_open == false)
        {
		    transform.Rotate(Vector3.forward * Speed * Time.deltaTime, Space.Self);
        }
	}
}
