/*
 * A bullet given a velocity of 20 units per second along its local up axis at Start. It schedules
 * its own destruction with a 3-second delay from LateUpdate, and with a 1-second delay on touching
 * the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_MonsterTunnel_Bullet : MonoBehaviour
{
    public BoxCollider2D box;
    void Start()
    {
        GetComponent<Rigidbody2D>().velocity = transform.up * 20;
    }
    void LateUpdate()
    {
        Destroy(gameObject, 3);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Destroy(gameObject, 1);
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Destroy(gameObject, 1);
        }
    }
}
