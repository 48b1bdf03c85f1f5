/*
 * Spawns copies of Bullet_obj at random points around Start_v3_obj, with random scale and speed.
 */
using UnityEngine;
using System;

public class MissileGroup_obj : MonoBehaviour
{
    public GameObject Bullet_obj;
    public GameObject Start_v3_obj;
    float cd;
    float v3_x_temp;
    float v3_y_temp;
    Vector3 v3_temp;
    void Update()
    {
        cd += Time.deltaTime;
        if (cd>=0.2)
        {
            // cd restarts at 0 to 0.29, so the next shot comes within 0.2 seconds; from 0.25 it
            // fires on the next frame.
            cd = UnityEngine.Random.Range(0, 30) / 100f;
            // Range(int, int) excludes the top value, so offsets run from -5 to 4.95 units.
            v3_x_temp = UnityEngine.Random.Range(-100, 100) / 20f;
            v3_y_temp = UnityEngine.Random.Range(-100, 100) / 20f;
            v3_temp = new Vector3(Start_v3_obj.transform.position.x + v3_x_temp, Start_v3_obj.transform.position.y + v3_y_temp, Start_v3_obj.transform.position.z);

            // These values are written to Bullet_obj itself before cloning, so each copy starts
            // with them.
            Bullet_obj.transform.localScale = new Vector3(UnityEngine.Random.Range(6, 10)/10f, UnityEngine.Random.Range(15, 20) / 10f, 1);
            Bullet_obj.GetComponent<Bullte_AddForce>().Speed = UnityEngine.Random.Range(20, 40);
            Instantiate(Bullet_obj, v3_temp, transform.rotation);

        }
    }
}
