/*
 * Each physics step grows the x and y scale by 15 units per second, and the object is destroyed
 * about one second after its first step.
 */
using UnityEngine;

public class Effect_Chongji : MonoBehaviour
{
    void Start()
    {
    }
    private void Update()
    {

    }
    void FixedUpdate()
    {
        transform.localScale = new Vector3(transform.localScale.x + Time.deltaTime * 15, transform.localScale.y + Time.deltaTime * 15, 1);
        Destroy(this.gameObject, 1f);
    }
}
