/*
 * Shakes the object while Zhendong is true, jittering its local position and showing Power_heidi
 * at half alpha unless Heidi_off is set. The device also vibrates when UI_fire.ZhenDong_Open is 1.
 * After about one second of unpaused time, the offset is removed and the overlay is hidden.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour {

	public static bool Zhendong = false;
	private Vector3 deltaPos;
	public static bool Heidi_off;

	private float timer = 0;
	public GameObject Power_heidi;

	// Use this for initialization
	void Start () {
		deltaPos = Vector3.zero;
	}
	
	// Update is called once per frame
	private void LateUpdate () {
		if (UI_fire.UI_open == false) {
			if (Zhendong == true) {
				// The last frame's offset is undone before a new one is added, so the jitter never
				// builds up; each offset stays within 1/6 unit of the rest position.
				transform.localPosition -= deltaPos;
				deltaPos = Random.insideUnitSphere / 6;
				transform.localPosition += deltaPos;
				if (Heidi_off == false) {
					Power_heidi.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.5f);
				}
				if (UI_fire.ZhenDong_Open == 1) {
					Handheld.Vibrate ();
				}
				timer += Time.deltaTime;
				if (timer >= 1) {
					transform.localPosition -= deltaPos;
					timer = 0;
					Zhendong = false;
				}
			}
			// This also runs in the frame the shake ends, which clears the offset and Heidi_off
			// and sets the overlay alpha to 0.
			if (Zhendong == false) {
				deltaPos = Vector3.zero;
				Heidi_off = false;
				Power_heidi.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
			}
		}
	}
} 
