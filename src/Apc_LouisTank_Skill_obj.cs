/*
 * Runs a timed skill effect chosen by Num: with 1 it counts down about three seconds on a
 * TextMesh, then swaps itself for the Apc_LouisTank_Skill_obj_2 prefab carrying Atk; with 2 it
 * scatters Apc_LouisTank_Skill_obj_2_1 objects around itself for six seconds.
 */
using UnityEngine;

public class Apc_LouisTank_Skill_obj : MonoBehaviour 
{

	/// <summary>
	/// Num 等于 1 炸弹 等于 2 芙絮拉固核弹
	/// </summary>
	public int Num;

	// 时间开始
	void Start () 
	{
		timer1 = 3f;
		timer2 = 0f;
		Cd2 = 0f;
	}
	private float timer1;

	public GameObject Text_obj;
	public GameObject Apc_LouisTank_Skill_obj_2;
	public int Atk;

	private float timer2;
	private float Cd2;
	public GameObject Apc_LouisTank_Skill_obj_2_1;
	private float v3_x_temp;
	private float v3_y_temp;
	private Vector3 v3_temp;
	void Update () 
	{
		switch(Num)
		{
		case 1:
			// 倒计时
			timer1 -= Time.deltaTime;
			
			// 更新倒计时
			Text_obj.GetComponent<TextMesh>().text = Mathf.Clamp((int)timer1 , 0 , 3).ToString();
			
			// Atk is set on the prefab before Instantiate so the clone starts with it; Destroy
			// takes effect at frame end, so the spawn still runs.
			if(timer1 <= 0){	
				
				timer1 = 0;
				// 销毁自己
				Destroy (this.gameObject);
				
				// 释放炸弹
				Apc_LouisTank_Skill_obj_2.GetComponent<Apc_LouisTank_Skill_obj>().Atk = Atk;
				Instantiate(Apc_LouisTank_Skill_obj_2 , this.transform.position , this.transform.rotation);
			}
			break;
		case 2:
			Cd2 += Time.deltaTime;
			if(Cd2 >= 0.4)
			{
				// Restarting from 0–0.39 instead of 0 makes the next spawn come 0.01–0.4 s later.
				Cd2 = Random.Range( 0 , 40 ) / 100f;

				// Integer Random.Range excludes 100, so offsets span -100/24 ≈ -4.17 to 99/24 ≈
				// 4.13 units per axis.
				v3_x_temp = Random.Range( -100 , 100 ) / 24f;
				v3_y_temp = Random.Range( -100 , 100 ) / 24f;
				v3_temp = new Vector3(this.transform.position.x + v3_x_temp , this.transform.position.y + v3_y_temp ,this.transform.position.z );
				Apc_LouisTank_Skill_obj_2_1.GetComponent<Bullet_Box>().Atk_Num = Atk;
				Instantiate(Apc_LouisTank_Skill_obj_2_1 , v3_temp , this.transform.rotation);
			}
			timer2 += Time.deltaTime;
			if(timer2 >= 6f)
			{
				timer2 = 0f;
				Destroy (this.gameObject);
			}
			break;
		}
	}
}
