/*
 * Steers a repair drone: while Value, its remaining charges, is above zero, FixedUpdate picks an
 * ally slot or the player needing repair, flies there and spends one charge per second in range.
 * With no charges it flies back to Apc_LukaTank.My_v3 and deactivates. LateUpdate refreshes the
 * cached distance and hit flash, and hides the drone when town or team flags forbid it.
 */
using UnityEngine;

public class Apc_LukaTank_Skill_obj : MonoBehaviour 
{

	/// <summary>
	/// A slot whose name equals this value is skipped as a target.
	/// </summary>
	private string Name = "卢卡";
	private float ReTurnCD;
	private Vector3 Tag_v3 = Game.Null_V3;

	public int Value;
	private float Speed = 2.5f;
	private float Near_value = 0.3f;//相近的差值

	private float toTag_V3;
	private int Tag_Apc_ID;
	private float Tag_Apc_ID_ReTurn_Timer;

	private bool Repair_on;

	public GameObject Hit_obj;
	private bool Firing;
	private float Fire_timer;
	
	private float Hit_cd;

	public TrailRenderer Trail_obj;
	private float Tank_rot_z;
	private float Tank_rot_z_temp;
	public float Rot_Speed;

	void LateUpdate()
	{
		if(UI_fire.UI_open == false)
		{
			ReTurnCD += Time.deltaTime;
			if(ReTurnCD >= 0.2)
			{
				ReTurnCD = 0;
				// Refreshed only every 0.2 s, so FixedUpdate's range checks can use a distance up
				// to 0.2 s old; z is ignored.
				toTag_V3 = Mathf.Sqrt((Tag_v3.x - this.transform.position.x) * (Tag_v3.x - this.transform.position.x) + (Tag_v3.y - this.transform.position.y) * (Tag_v3.y - this.transform.position.y));
			}

			if(Firing == true)
			{
				Fire_timer += Time.deltaTime;
				if(Fire_timer >= 0.3f)
				{
					Fire_timer = 0;
					Firing = false;
					Hit_obj.SetActive(false);
				}
			}

			if(Game.InTown == true || Game_Team.Apc_Luka_on == 0 || Game_Team.Apc_LukaTank_off == true || Game.Tank_Or_Human == 1 || Game_Team.Now_TankOrHuman == 1)
			{
				Value = 0;
				Trail_obj.enabled = false;
				// The trail is disabled during the snap back to My_v3 so the jump leaves no
				// streak.
				this.transform.localPosition = Apc_LukaTank.My_v3;
				Trail_obj.enabled = true;
				this.gameObject.SetActive(false);
			}
		}
	}

	void FixedUpdate()
	{
		// This return block and the Value > 0 block can both run in one step: with charges but no
		// target the drone heads home while the target search continues.
		if(Value <= 0 || Repair_on == false)
		{
			// 如果自己和天早位置不重合
			if(this.transform.localPosition.x > Apc_LukaTank.My_v3.x + Near_value || this.transform.localPosition.y > Apc_LukaTank.My_v3.y + Near_value || this.transform.localPosition.x < Apc_LukaTank.My_v3.x - Near_value|| this.transform.localPosition.y < Apc_LukaTank.My_v3.y - Near_value)
			{
				// 获得角度，令自己的角度与之一致
				Tank_rot_z_temp = 57.29578f * Mathf.Atan( ( this.transform.localPosition.y - Apc_LukaTank.My_v3.y ) / ( this.transform.localPosition.x - Apc_LukaTank.My_v3.x ) );
				// Atan only yields -90..90 degrees, so the sign of dx picks ±90 to aim the local
				// up axis, which Translate moves along, at the target. Example: target one unit
				// right gives atan(0)=0, dx<0, z=-90, up points along +x.
				if(this.transform.localPosition.x-Apc_LukaTank.My_v3.x < 0)
				{
					Tank_rot_z_temp -= 90;
				}
				else
				{
					Tank_rot_z_temp += 90;
				}
				Tank_rot_z = Tank_rot_z_temp;
				this.transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(this.transform.localEulerAngles.z , Tank_rot_z , Rot_Speed * Time.deltaTime));
					
				// 移动碰方块
				this.transform.Translate(Vector3.up * Time.deltaTime * 1);
			}
			// 如果重合了则说明回到天之位置
			else
			{
				// 如果真回去了，气泡消息显示回收成功
				if(Value <= 0)
				{
					UI_fire.Tip(UI_fire.Color_White, "回收成功", this.transform.position , 2);
					this.gameObject.SetActive(false);
				}
			}
		}

		// 如果值大于0，执行
		if(Value > 0)
		{
			// 给Tag方块赋值
			switch(Tag_Apc_ID)
			{
			// Each failing check advances Tag_Apc_ID one step per physics step, 1→2→3→0, with
			// Repair_on cleared.
			case 1:if(Game.Apc1_V3 != Game.Null_V3 && Game_Team.UI_apc1_hp < Game_Team.UI_apc1_hpMax && Game.Apc1_name != Name && Game_Team.UI_apc1_TankOff == false){Tag_v3 =Game.Apc1_V3; Repair_on = true;} else {Tag_Apc_ID = 2; Repair_on = false;} break;
			case 2:if(Game.Apc2_V3 != Game.Null_V3 && Game_Team.UI_apc2_hp < Game_Team.UI_apc2_hpMax && Game.Apc2_name != Name && Game_Team.UI_apc2_TankOff == false){Tag_v3 =Game.Apc2_V3; Repair_on = true;} else {Tag_Apc_ID = 3; Repair_on = false;} break;
			case 3:if(Game.Apc3_V3 != Game.Null_V3 && Game_Team.UI_apc3_hp < Game_Team.UI_apc3_hpMax && Game.Apc3_name != Name && Game_Team.UI_apc3_TankOff == false){Tag_v3 =Game.Apc3_V3; Repair_on = true;} else {Tag_Apc_ID = 0; Repair_on = false;} break;
			// Slot 0 never advances by itself; without a needy player it idles until the 20 s
			// reroll.
			default: 
				if(Game.User_Num == 0 && Player.Sp < Player.Sp_max)
				{
					Tag_v3 =Game.Player_V3;Repair_on = true;
				}
				else
				{
					Tag_v3 = Game.Null_V3;Repair_on = false;
				}
				break;
			}

			// 计算时间。当20秒后跳转下个方块。
			Tag_Apc_ID_ReTurn_Timer += Time.deltaTime;
			if(Tag_Apc_ID_ReTurn_Timer >= 20)
			{
				// Restarting at an integer 0–9 makes the next reroll come 11–20 s later;
				// Random.Range(0,4) picks slot 0–3.
				Tag_Apc_ID_ReTurn_Timer = Random.Range(0,10);
				Tag_Apc_ID = Random.Range(0,4);
			}
			

			if(Repair_on)
			{
				// 获得角度，令自己的角度与之一致
				Tank_rot_z_temp = 57.29578f * Mathf.Atan( ( this.transform.position.y - Tag_v3.y ) / ( this.transform.position.x - Tag_v3.x ) );
				if(this.transform.position.x-Tag_v3.x < 0)
				{
					Tank_rot_z_temp -= 90;
				}
				else
				{
					Tank_rot_z_temp += 90;
				}
				Tank_rot_z = Tank_rot_z_temp;
				this.transform.localEulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(this.transform.localEulerAngles.z , Tank_rot_z , Rot_Speed * Time.deltaTime));

				if(toTag_V3 > Near_value)
				{
					// 移动碰方块
					this.transform.Translate(Vector3.up * Time.deltaTime * Speed);
				}

				if(toTag_V3 <= Near_value)
				{
					Hit_cd += Time.deltaTime;
					// Hit_cd grows only in range and isn't cleared on leaving, so a later arrival
					// can repair in under a second.
					if(Hit_cd >= 1)
					{
						Hit_cd = 0;
						Game.Apc_buff_spup = 30;

						Hit_obj.SetActive(true);
						Firing = true;
						
						Value = Value - 1;
					}
				}
			}
		}
	}
}
