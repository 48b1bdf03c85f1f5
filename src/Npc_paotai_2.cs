/*
 * Runs a two-barrel turret that uses Dead only as a pause flag: LateUpdate sets it while
 * Game.Boss_Artillery_Timer is above zero and clears it otherwise. While not paused, FixedUpdate
 * picks a target among the APCs or the player, turns toward it and fires, with no range or sight
 * check. Targeting and aiming follow the same ID cycling and angle maths as the four-launcher
 * turret.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.XPath;

public class Npc_paotai_2 : MonoBehaviour {
	public GameObject Paotai_rot;
	private float Paotai_rot_z;
	
	public Animator fire1_an;
	public Animator fire2_an;
	public GameObject Hitdian_1;
	public GameObject Hitdian_2;
	public GameObject Bullet;
	private float Hit_cd_1;
	private float Hit_cd_2;
	private bool Dead;
	private int Tag_Apc_ID;
	private Vector3 Tag_V3;
	private float Tag_Apc_ID_ReTurn_Timer;
	
	void Start () {
		// Both cooldowns fire at 5 s, so starting at 3 and 1 gives first shots after 2 s and 4 s,
		// then the barrels alternate with gaps of 2 s and 3 s.
		Hit_cd_1 = 3;
		Hit_cd_2 = 1;
		this.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
		Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range(0,10);
	}

	//LateUpdate
	void LateUpdate () {
		//活祭状态
		if (!UI_fire.UI_open) {
			if(Game.Boss_Artillery_Timer>0){
				Dead = true;
			}
			if(Game.Boss_Artillery_Timer<=0){
				Dead=false;
			}
		}
	}
	
	void FixedUpdate () {
		if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on) {
			switch (Tag_Apc_ID) {
			case 1:
				if (Game.Apc1_V3 != Game.Null_V3) {
					Tag_V3 = Game.Apc1_V3;
				}
				if (Game.Apc1_V3 == Game.Null_V3) {
					Tag_Apc_ID = 2;
				}
				break;
			case 2:
				if (Game.Apc2_V3 != Game.Null_V3) {
					Tag_V3 = Game.Apc2_V3;
				}
				if (Game.Apc2_V3 == Game.Null_V3) {
					Tag_Apc_ID = 3;
				}
				break;
			case 3:
				if (Game.Apc3_V3 != Game.Null_V3) {
					Tag_V3 = Game.Apc3_V3;
				}
				if (Game.Apc3_V3 == Game.Null_V3) {
					Tag_Apc_ID = 0;
				}
				break;
			default:
				Tag_V3 = Game.Player_V3;
				break;
			}

			if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20) {
				Tag_Apc_ID_ReTurn_Timer = UnityEngine.Random.Range (0,10);
				// Every 20 s a new ID from 0 to 3 is drawn; 0 aims at the player.
				Tag_Apc_ID = UnityEngine.Random.Range (0,4);
			}
			
			Paotai_rot_z = 57.29578f * Mathf.Atan ((this.transform.position.y - Tag_V3.y) / (this.transform.position.x - Tag_V3.x));
			
			if (this.transform.position.x - Tag_V3.x < 0) {
				Paotai_rot_z = Paotai_rot_z - 90f;
			} else {
				Paotai_rot_z = Paotai_rot_z + 90f;
			}
			
			Paotai_rot.transform.rotation = Quaternion.Euler (0f, 0f, Mathf.MoveTowardsAngle (Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 300f * Time.deltaTime));
			
			if ((Hit_cd_1 += Time.deltaTime) >= 5) {
				// Each shot is preceded by writing the current target ID onto the prefab's
				// Bullet_Track, so every clone is made while the prefab holds the turret's present
				// choice.
				Bullet.GetComponent<Bullet_Track>().NpcStart_ID = Tag_Apc_ID;
				Instantiate (Bullet, Hitdian_1.transform.position, Hitdian_1.transform.rotation);
				fire1_an.Play ("fire");
				Hit_cd_1 = 0;
			}
			if ((Hit_cd_2 += Time.deltaTime) >= 5) {
				Bullet.GetComponent<Bullet_Track>().NpcStart_ID = Tag_Apc_ID;
				Instantiate (Bullet, Hitdian_2.transform.position, Hitdian_2.transform.rotation);
				fire2_an.Play ("fire");
				Hit_cd_2 = 0;
			}
		}
	}
}
