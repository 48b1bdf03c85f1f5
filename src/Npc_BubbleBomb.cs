/*
 * A bomb that, once touched by the player, an escort vehicle or any of their shots, plays its
 * animation at triple speed and half a second later spawns two effects and removes itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Npc_BubbleBomb : MonoBehaviour {
    public Animator Npc_an;
    public GameObject Effect_baozha;
    public GameObject Effect_dead;
    private float timer;
    private bool on;
	// Use this for initialization
	void Start ()
    {
        timer = 0;
        Npc_an.speed = 1;
        on = false;

    }
	
	// Update is called once per frame
	void LateUpdate ()
    {
        if (!UI_fire.UI_open)
        {
            if (on)
            {
                timer += Time.deltaTime;
                // The countdown advances only while the UI is closed.
                if (timer >= 0.5f)
                {
                    timer = 0;
                    Instantiate(Effect_baozha, transform.position, transform.rotation);
                    Instantiate(Effect_dead, transform.position, transform.rotation);
                    Destroy(gameObject);
                }
            }


        }
    }

    /// <summary>
    /// Later contacts do not restart the countdown, because on stays true and timer is not reset
    /// here.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player")|| other.CompareTag("Apc") || other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit") || other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit"))//被子弹击中
        {
            Npc_an.speed = 3;
            on = true;
        }
    }

}
