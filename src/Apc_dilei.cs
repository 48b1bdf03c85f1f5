/*
 * Arms a mine when an Npc-tagged collider enters or overlaps it. After 1.5 s of unpaused physics
 * time it spawns baozha and destroys itself. Its sound stays muted until it is armed.
 */
using UnityEngine;

public class Apc_dilei : MonoBehaviour
{
    public Animator Npc_an;

    public GameObject baozha;

    private float timer;

    private bool on;

	// Use this for initialization
	void Start () {

        on = false;

        timer = 0;

        GetComponent<AudioSource>().mute = true;
    }


    private void FixedUpdate()
    {

        if (UI_fire.UI_open == false)
        {
            if (on == true)
            {
                Npc_an.Play("fire");
                GetComponent<AudioSource>().mute = false;

                if ((timer += Time.deltaTime) >= 1.5f)
                {
                    timer = 0;

                    Instantiate(baozha, transform.position, transform.rotation);
                    Destroy(this.gameObject);
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (on == false)
        {
        if (other.CompareTag("Npc"))
        {
                on = true;
        }
        }
    }

    /// <summary>
    /// Catches an NPC that was already overlapping when the mine appeared, which raises no enter
    /// event.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (on == false)
        {
            if (other.CompareTag("Npc"))
            {
                on = true;
            }
        }
    }
}
