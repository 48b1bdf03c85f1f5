/*
 * Pushes its Rigidbody2D along its up axis by Speed on each physics step.
 */
using UnityEngine;

//导弹：每个物理帧向前推一次力
public class Bullte_AddForce : MonoBehaviour {

	public float Speed; //推力，由MissileGroup_obj发射前设定

	void FixedUpdate () {
		GetComponent<Rigidbody2D>().AddForce(transform.up * Speed);
	}
}
