/*
 * Runs one boss skill in two roles chosen by Num: role 0 is a box that chases the player and
 * leaves marks, and role 1 is a line stretched from the UFO to that box. The roles share static
 * fields: role 0 writes box_v3 each LateUpdate, and role 1 reads it. Touching a Player or Apc tag
 * sets Game.Npc_Atk to an int from 180 to 219.
 */
using UnityEngine;


public class Npc_Boss_UFO_Aola_Skill3 : MonoBehaviour {
	public static Vector3 box_v3 = new Vector3(0,0,0);
	public int Num;
	public GameObject UFO;
	public static bool Retrun = false;
	float line_z;//直線
	public Collider2D box;//箱等箱碰撞判定区
	bool hit_on;
	float hit_cd;
	int csys_temp;
	float csys_temp_timer;
	public GameObject dankeng;
	float rot_z;
	public static float line_timer;
	public GameObject Sprite_line;
	float RotV3_z_temp;
	Quaternion Rot_z;
	float Speed;

	//碰撞判定
	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "Player" || other.tag == "Apc"){
			Game.Npc_Atk = Random.Range(180,220);

		}
	}

	void LateUpdate(){
		switch(Num){
			case 0:
				//正解v3記憶
				box_v3 = transform.position;

				if(hit_on == true){
					box.enabled = true;
				}
				if(hit_on == false){
					box.enabled = false;
				}
			break;

			case 1:
				//線場合
				//位置
				line_timer += Time.deltaTime;
				// line_timer is static and is not reset here, so the line sprite shows only after
				// 0.2 s have added up in total.
				if(line_timer <= 0.2f){
					Sprite_line.SetActive(false);
				}
				if(line_timer > 0.2f){
					Sprite_line.SetActive(true);
				}

				if(box_v3 != Game.Zero_V3){
				// The 2D distance to the box becomes the y scale; for example, the box at (3,4)
				// and the line at (0,0) give 5.
				line_z = Mathf.Sqrt((box_v3.x - transform.position.x)*(box_v3.x - transform.position.x)
					+(box_v3.y - transform.position.y)*(box_v3.y - transform.position.y));
				transform.position = new Vector3(UFO.transform.position.x,UFO.transform.position.y,transform.position.z);
				//大きさ
				transform.localScale = new Vector3(1,line_z,1);

				//回転
						rot_z = 57.29578f*Mathf.Atan((transform.position.y -box_v3.y)/(transform.position.x -box_v3.x));
				// Atan only returns -90 to 90 degrees, so the ±90 picks the side of the box.
				if(transform.position.x - box_v3.x <0){
					rot_z -= 90;
				}else{
						rot_z += 90;
					}

				transform.localEulerAngles = new Vector3(0,0,rot_z);
				}

			break;
		}
	}

	void FixedUpdate () {
		switch(Num){
		case 0:
			//キャラクターに向かって攻撃
			if((csys_temp_timer += Time.deltaTime) >=1){
				csys_temp_timer = 0;
					csys_temp = Random.Range(-500,500);
			}


			//弾痕
			if(hit_on == true){
				// hit_on flips every 0.1 s, and LateUpdate makes the collider follow it.
				if((hit_cd+=Time.deltaTime)>=0.1f){
					RotV3_z_temp = Random.Range(-100,100);
					Rot_z = new Quaternion(transform.rotation.x,transform.rotation.y,RotV3_z_temp/100f,transform.rotation.w);
					Instantiate(dankeng,transform.position,Rot_z);
					hit_cd = 0;
					hit_on = false;
				}
			}
			if(hit_on == false){
				if((hit_cd+=Time.deltaTime)>=0.1f){
					hit_cd = 0;
					hit_on = true;
				}
			}

			// Retrun moves the box back to the UFO once and then clears itself.
			if(Retrun == true){
				transform.position = new Vector3(UFO.transform.position.x,UFO.transform.position.y,transform.position.z);
				Retrun = false;
			}
			// Speed is set after this move, so the move uses the value from the step before, which
			// is 0 on the first step.
			transform.position = new Vector3(Mathf.MoveTowards(transform.position.x,
			                                                   Game.Player_V3.x + csys_temp/100f,Time.deltaTime*Speed*1.2f),
			                                 Mathf.MoveTowards(transform.position.y,Game.Player_V3.y + csys_temp/100f,Time.deltaTime*Speed*1.2f),
			                                 transform.position.z);
					//speed決める
			switch(Game.User_Num){
				case 0:
					Speed = Player.Move_Speed;
					break;
				case 1:
					Speed = Player_1.Human_MoveSpeed;
					break;
				default:
					Speed = 3;
					break;
			}
			break;

		}
	}
}
