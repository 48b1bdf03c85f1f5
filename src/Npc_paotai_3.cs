/*
 * Drives a sweeping rapid-fire turret built from several objects sharing this script: the one with
 * Num 0 rotates and fires, and those with Num 1 are trigger zones. While a Player or Apc tagged
 * collider stays in a zone, the zone sets the on flag of the Npc_paotai_3 on its All object. When
 * idle, the turret sweeps back and forth; when on, it holds its angle and fires, with an overheat
 * pause.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.XPath;

public class Npc_paotai_3 : MonoBehaviour {

	public bool on;
	public int Num; //0是母体
	public GameObject All;
	private Vector3 Paotai_Start_Rot_z;
	
	private float toPlayer_V3;
	private float toTag_V3;

   	public GameObject Paotai_rot;
	private float Paotai_rot_z;
	private float Paotai_ToRot;
	private float Rot_speed;
	private int temp;
	
	public Animator fire_an;
	public GameObject Hitdian;
	public GameObject Bullet;
	private float Hit_cd;

	private float Hit_timer;
	private bool Hot_on;
	private float Hot_timer;

	private float ToRot_z_min;
	private float ToRot_z_max;
	private int ToRot_z_temp;
	private float ToRot_timer;
    
	void Start () {
		if (Num == 0) {
			Paotai_Start_Rot_z = new Vector3 (Paotai_rot.transform.eulerAngles.x, Paotai_rot.transform.eulerAngles.y, Paotai_rot.transform.eulerAngles.z);
			// The sweep spans 60 degrees either side of the start angle; at 10 degrees per second
			// the 120 degree swing takes 12 s, matching the 12 s switch timer.
			ToRot_z_min = Paotai_Start_Rot_z.z - 60;
			ToRot_z_max = Paotai_Start_Rot_z.z + 60;
			Rot_speed = 10;
			temp = UnityEngine.Random.Range(0,2);
			switch (temp) {
			case 0:
				Paotai_ToRot = ToRot_z_min;
				break;
			default: 
				Paotai_ToRot = ToRot_z_max;
				break;
			}
			Paotai_rot.transform.rotation = Quaternion.Euler (0f, 0f, Paotai_ToRot);
			// Starting the timer at 12 makes the first idle step flip to the opposite end at once.
			ToRot_timer = 12;
		}
	}

	void FixedUpdate () {
		if (!UI_fire.UI_open && Num == 0 && !UI_NpcSay.NpcSay_on) {
			if (!on) {
				//转lun
				if (Paotai_ToRot == ToRot_z_min) {
					if ((ToRot_timer += Time.deltaTime) >= 12) {
						ToRot_timer = 0;
						Paotai_ToRot = ToRot_z_max;
					}
				}
				if (Paotai_ToRot == ToRot_z_max) {
					if ((ToRot_timer += Time.deltaTime) >= 12) {
						ToRot_timer = 0;
						Paotai_ToRot = ToRot_z_min;
					}
				}
				Paotai_rot.transform.rotation = Quaternion.Euler (0f, 0f, Mathf.MoveTowardsAngle (Paotai_rot.transform.eulerAngles.z, Paotai_ToRot, Rot_speed * Time.deltaTime));

			}
			//发射
			if (on && !Game.Dead) {
				//Atk
				if ((Hit_cd += Time.deltaTime) >= 0.12 && !Hot_on) {
					Instantiate (Bullet, Hitdian.transform.position, Hitdian.transform.rotation);
					fire_an.Play ("fire");
					Hit_cd = 0;
				}
				//射击时间2s
				if ((Hit_timer += Time.deltaTime) >= 2) {
					Hit_timer = 0;
					on = false;
				}
				//过热
				if (!Hot_on) {
					// After 6 s of firing time the gun overheats for 3 s; both counts advance only
					// while on.
					if ((Hot_timer += Time.deltaTime) >= 6) {
						Hot_timer=0;
						Hot_on = true;
					}
				}
				if (Hot_on) {
					if ((Hot_timer += Time.deltaTime) >= 3) {
						Hot_timer=0;
						Hot_on = false;
					}
				}
			}
		}
	}
	void OnTriggerStay2D (Collider2D other)//碰撞检测底层
	{
		if (Num == 1) {
			if (other.CompareTag ("Player") || other.CompareTag ("Apc")) {
				All.GetComponent<Npc_paotai_3>().on =true;
			}
		}
	}
}
