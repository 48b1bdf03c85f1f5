/*
 * Arms once a Player- or Apc-tagged collider touches its trigger, then, while UI_fire.UI_open is
 * false, plays "fire" with sound and after 1.5 seconds spawns baozha and destroys itself.
 */
using UnityEngine;

public class Npc_dilei : MonoBehaviour 
{
	public Animator Npc_an;
    public GameObject baozha;
    float timer;
    bool on;
	// Use this for initialization
	void Start () 
	{
        on = false;
        timer = 0;
        GetComponent<AudioSource>().mute = true;
    }
	
	void LateUpdate () 
	{
		if(!UI_fire.UI_open && on == true)
		{
			Npc_an.Play("fire");
            GetComponent<AudioSource>().mute = false;
            // The timer only advances on frames where UI_open is false, so an open UI pauses the
            // 1.5-second countdown.
            if ((timer += Time.deltaTime) >= 1.5f)
            {
                timer = 0;
                Instantiate(baozha, transform.position, transform.rotation);
                Destroy(gameObject);
            }
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (on == false)
		{
			if (other.CompareTag("Player") || other.CompareTag("Apc"))
			{
                on = true;
			}
		}
	}
	
	void OnTriggerStay2D(Collider2D other)
	{
		if (on == false)
		{
			if (other.CompareTag("Player") || other.CompareTag("Apc"))
			{
				on = true;
			}
		}
	}
}
