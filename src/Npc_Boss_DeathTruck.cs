/*
 * Runs a boss vehicle enemy that waits at its spawn point, starts chasing when the player comes
 * within range or hits it, and leaves the chase when the player is out of range or dead.
 * LateUpdate measures distances, switches awareness on or off, recomputes defence and debuffs and
 * handles death. FixedUpdate reads those fields to steer, drive, aim the turret and fire. Trigger
 * callbacks apply damage, debuffs and heals, and mark collisions that start the short reversing
 * burst. Shared state goes through static fields on Game, UI_fire, UI_NpcSay and MainCamera, so
 * instances interact through them.
 */
using UnityEngine;

// 死亡卡车

public class Npc_Boss_DeathTruck : MonoBehaviour
{
	private float timer = 1.0f;
	/// <summary>
	/// True once LateUpdate sees the player beyond Game.SeeOut with no recent hit; FixedUpdate and
	/// trigger handling do nothing while it is set.
	/// </summary>
	private bool SeeOut = true; // 视线外
	private Vector3 Start_v3; // 原位
	private Vector3 Start_Rotv3; // 原位角度
	private float RotV3_z_temp;// 方位角度暂存
	private float toStart_V3; // 与原位距离
	private float toStart_V3_max; // 与原位最远距离
	private bool Seeing; // 是否在视野内
	private float Seeing_timer;
	/// <summary>
	/// Awareness lock: while set, Seeing cannot change, and it clears itself after 3 seconds, so
	/// Seeing changes at most once per 3 s.
	/// </summary>
	private bool Seeing_on;
	private int See_Num; // 视野半径
	private float toPlayer_V3; // 与玩家距离
	private float toTag_V3; // 与目标距离
	private float Tank_rot_z; // 坦克朝向
	private float Tank_rot_z_temp; // 坦克目的地朝向
	public GameObject Paotai_rot; // 炮塔
	private float Paotai_rot_z; // 炮塔朝向
	private float Speed; // 坦克速度
	/// <summary>
	/// Reversing burst: while set, Speed is -1.2, so Translate along up moves the truck backwards,
	/// for 2 seconds.
	/// </summary>
	private bool Speed_RD; // 赛车模式
	/// <summary>
	/// 0 or 1; picks which side the heading offset goes to when circling or reversing, and flips on
	/// each new collision.
	/// </summary>
	private int Rot_temp; // 转弯模式
	private bool Rot_temp_on; // 转弯暂存
	private bool RD_on; // 减速开关
	private float RD_on_timer; // 减速计时器
	private float RD_on_timer2; // 减速默认计时
	private float RD_timer; // 减速持续计时器
	public GameObject Effect_track; // 履带
	private float Track_timer; // 履带生成计时器
	public Animator fire1_an; // 开火动画
	public GameObject Hitdian; // 开火点
	/// <summary>
	/// Static, so one flag is shared by every instance; a hit keeps the truck in chase mode for 5
	/// seconds regardless of distance.
	/// </summary>
	public static bool BeHit_InOut = false; // 是否被击中
	public GameObject Bullet; // 子弹
	private float Hit_cd; // 发射频率
	private string Name; // 名字
	private int Hp; // 血量
	private int Hp_max; // 最大血量
	private int Def_all_value; // 固定防御数据
	private int Def_all_temp; // 防御数据临时
	private float Def_all; // 总防御
	public Animator Behit_di; // 受击特效（底盘）
	public Animator Behit_top; // 受击特效（装甲）
	private int Behit_crit; // 受击暴击暂存
	private int Behit_atk; // 受击暴击伤害暂存
	private float BeHit_InOut_timer; // 受击追击模式
	private int Debuff_temp; // debuff暂存
	private bool Debuff_move_on; // 移动debuff
	private float Debuff_move_timer; // 移动debuff计时器
	private bool Debuff_auto_on; // 自动武器debuff
	private float Debuff_auto_timer; // 自动武器debuff计时器
	private bool Debuff_def_on; // 防御debuff
	private float Debuff_def_timer; // 防御debuff计时器
	public GameObject Effect_dead; // 死亡效果
	public GameObject Tank_di; // 坦克
	public GameObject Tank_top;
	public GameObject Tank_dead_di; // 坦克（死亡）
	public GameObject Tank_dead_top;
	/// <summary>
	/// Static and shared by all instances, like BeHit_InOut.
	/// </summary>
	public static bool Dead; // 是否死亡
	private float Dead_timer; // 死亡计时器
	private int Exp; // 死亡经验值
	private int Gold; // 死亡金币值
	private bool Out_on; // 离开追击模式后的处理开关
	private float Boss_power;
	private bool NpcSay_on;
	private int MyTag_npc_ID; // 抓捕ID
	
	// 追逐目标
	private int Tag_Apc_ID; // 追逐编号
	private Vector3 Tag_V3; // 追逐位置
	private float Tag_Apc_ID_ReTurn_Timer; // 编号恢复默认计时器
	//
	void Start() {
		Name = "死亡卡车"; // 名字
		Hp_max = 16800; // 最大血量
		Hp = Hp_max; // 血量
		Def_all_value = 1250;
		Def_all = ((float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp)); // 总防御
		Exp = 20000; // 死亡经验值
		Gold = 1500; // 死亡金币值
		See_Num = 20; // 视野半径
		Start_v3 = transform.position;
		RotV3_z_temp = Random.Range(-100, 100);
		// The random value from -1.00 to 0.99 goes straight into the quaternion's z component, not
		// into an Euler angle; the same value is reused whenever the truck is put back at its
		// spawn.
		Start_Rotv3 = new Vector3(transform.rotation.x, transform.rotation.y, RotV3_z_temp / 100);
		transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y
		                                    , Start_Rotv3.z, transform.rotation.w);
		// Int overload, so this is 1 or 2 seconds of contact before the reversing burst starts.
		RD_on_timer2 = Random.Range(1, 3);
		Rot_temp = Random.Range(0, 2);
		SeeOut = true;
		Seeing = false;
		Seeing_on = false;
		Speed_RD = false;
		Rot_temp_on = false;
		RD_on = false;
		BeHit_InOut = false;
		Out_on = false;
		Dead = false;
		NpcSay_on = false;
		// Each spawn takes the next shared counter value, so the object name Npc_N is unique;
		// Game's nearest-target and lock fields compare against this name.
		Game.Tag_npc_ID++;
		MyTag_npc_ID = Game.Tag_npc_ID;
		this.gameObject.name = "Npc_" + MyTag_npc_ID;
		// A random start of 0 to 9 seconds means the first target re-roll comes after 11 to 20
		// seconds.
		Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
	}
	
	// 显示状态
	private void NpcView() {
		UI_fire.ViewNpcStateTip(Name
		                        , Hp
		                        , Hp_max
		                        , Debuff_def_on
		                        , Debuff_move_on
		                        , Debuff_auto_on
		                        , false);
	}
	
	/// <summary>
	/// Runs after the frame's updates: decides awareness and distances for FixedUpdate, then
	/// applies stats, debuffs and death.
	/// </summary>
	void LateUpdate() {
		// 打开UI时无法操作
		if (!UI_fire.UI_open) {
			// The kill sets the respawn timer to 3600, so any living copy present while that timer
			// is positive destroys itself.
			if (Game.Boss_DeathTruck_Timer > 0 && !Dead) {
				Destroy(this.gameObject);
			}
			// 存活状态
			if (!Dead) {
				// 离开视野(重置视线外默认行为)
				if (toPlayer_V3 > Game.SeeOut && !BeHit_InOut) { 
					SeeOut = true;
					// Out of range, distances are refreshed only once per second. toPlayer_V3
					// starts at 0, so the first frame always takes the in-range branch.
					timer += Time.deltaTime; if (timer >= 1.0f) { timer = 0.0f;
						toStart_V3_max = Game.Boss_toStartMax;
						toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x-transform.position.x)*(Game.Player_V3.x-transform.position.x) 
						                         + (Game.Player_V3.y-transform.position.y)*(Game.Player_V3.y-transform.position.y));
						toStart_V3 = Mathf.Sqrt((Start_v3.x-transform.position.x)*(Start_v3.x-transform.position.x) 
						                         + (Start_v3.y-transform.position.y)*(Start_v3.y-transform.position.y));
					}
				} 
				// 进入视野
				if (toPlayer_V3 <= Game.SeeOut || BeHit_InOut) { 
					SeeOut = false;
					toStart_V3_max = Game.Boss_toStartMax;
					toPlayer_V3 = Mathf.Sqrt((Game.Player_V3.x-transform.position.x)*(Game.Player_V3.x-transform.position.x) 
					                         + (Game.Player_V3.y-transform.position.y)*(Game.Player_V3.y-transform.position.y));
					toTag_V3 = Mathf.Sqrt((Tag_V3.x-transform.position.x)*(Tag_V3.x-transform.position.x) 
					                        + (Tag_V3.y-transform.position.y)*(Tag_V3.y-transform.position.y));
					toStart_V3 = Mathf.Sqrt((Start_v3.x-transform.position.x)*(Start_v3.x-transform.position.x) 
					                         + (Start_v3.y-transform.position.y)*(Start_v3.y-transform.position.y));
					// Takes the shared nearest-target slot when at least as close as the recorded
					// distance or already holding it, and keeps its distance and position current.
					if (toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == this.gameObject.name) { 
						Game.Near_NpcName = this.gameObject.name;
						Game.Near_ToNpc = toPlayer_V3;
						Game.Near_NpcV3 = transform.position;
					} 
					if(toPlayer_V3 > Game.Near_ToNpc 
					   && Game.Near_NpcName == this.gameObject.name) { 
						Game.ReTurnNpcV3(this.gameObject.name); 
					}
					// 减速转向
					if (RD_on) {
						// After 1 or 2 seconds of touching an obstacle, start reversing and roll a
						// new delay for next time.
						RD_on_timer += Time.deltaTime; if (RD_on_timer >= RD_on_timer2) { 
							RD_on_timer = 0.0f; Speed_RD = true; RD_on = false; 
							RD_on_timer2 = Random.Range(1, 3);
						}
					}
					if (!Speed_RD) {
						Speed = 0.8f;
					}
					// 赛车模式（加速）
					if (Speed_RD) {
						Speed = -1.2f;
						RD_timer += Time.deltaTime; if (RD_timer >= 2.0f) { 
							RD_timer = 0.0f; Speed_RD = false;
						}
					}
					// 警戒范围
					if ((toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on) 
					    || (BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on)) {
						Seeing = true;
						Seeing_on = true;
					}
					// Awareness turns off only when the player is beyond See_Num and the truck is
					// beyond the leash, or the player is dead, and never during a hit's 5-second
					// window.
					if ((toPlayer_V3 > See_Num && toStart_V3 > toStart_V3_max) 
					    || Game.Dead) {
						if (!Seeing_on && !BeHit_InOut) {
							Seeing = false;
							Seeing_on = true; // 开始警戒计时
						}
					}
					// 被击中转运行战术
					if (BeHit_InOut) {
						BeHit_InOut_timer += Time.deltaTime; if (BeHit_InOut_timer >= 5.0f) { BeHit_InOut_timer = 0.0f; 
							BeHit_InOut = false;
						}
					}
					// 城镇内
					if (Game.InTown) {
						// In town the truck is pinned to its spawn each frame.
						transform.position = Start_v3; 
						transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y
						                                    , Start_Rotv3.z, transform.rotation.w);
					}
					// 警戒状态计时
					if (Seeing_on) { 
						Seeing_timer += Time.deltaTime; if (Seeing_timer >= 3.0f) { Seeing_on = false; Seeing_timer = 0.0f; } 
					}
					// 显示存活外观
					Tank_di.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f); Tank_top.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(0.0f, 0.0f, 0.0f, 0.0f); Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
				}
				// Applied to living and dead trucks alike, so heals from Npc_buff_spup can never
				// push Hp above Hp_max.
				Hp = Mathf.Clamp(Hp, 0, Hp_max); // 血量限制
				// 防御实时计算
				Def_all = ((float)Def_all_temp / ((float)Game.Game_Def + (float)Def_all_temp)); // 总防御
				// Integer thresholds: with 16800 Hp, 8400 and above gives 1.0, 5600 to 8399 gives
				// 1.8, and below 5600 gives 2.6, scaling defence.
				if (Hp >= Hp_max/2) { Boss_power = 1f; }
				if (Hp <  Hp_max/2 && Hp >= Hp_max/3) { Boss_power = 1.8f; }
				if (Hp <  Hp_max/3) { Boss_power = 2.6f; }
				// debuff
				if (Debuff_def_on) { // 防御
					// Armour break halves defence: at power 1, 625/(1250+625) is about 0.33
					// instead of 0.5.
					Def_all_temp = (int)((float)Def_all_value/2.0f*Boss_power);
					Debuff_def_timer += Time.deltaTime; if (Debuff_def_timer >= 5) { Debuff_def_timer = 0; 
						Debuff_def_on = false;
					}
				}
				if (!Debuff_def_on) {
					Def_all_temp = (int)((float)Def_all_value*Boss_power);
				}
				if (Debuff_auto_on) { // 自动武器
					Debuff_auto_timer += Time.deltaTime; if (Debuff_auto_timer >= 3) { Debuff_auto_timer = 0; 
						Debuff_auto_on = false;
					}
				}
				if (Debuff_move_on) {// 移动
					Debuff_move_timer += Time.deltaTime; if (Debuff_move_timer >= 5) { Debuff_move_timer = 0; 
						Debuff_move_on = false;
					}
				}
			}
			// 血量低于0 死亡
			if (Hp <= 0 && !Dead) {
				Game.Boss_on = false;
				Game.Boss_DeathTruck_Timer = 3600.0f;
				UI_fire.Say_Defeat_on = true;
				Game.BulletTime_on = true;
				PlayerPrefs.SetInt("Boss_DeathTruck_Kill", 1);
				Game.Boss_DeathTruck_Kill = 1;
				Player_Chassis.GetWeapon(3, 1);
				PlayerPrefs.SetFloat("Boss_DeathTruck_KillTimerNow", Game.Boss_KillTimer);
				// A stored best of 0 means no previous record, so the first kill always saves;
				// later kills save only if the time is equal or faster.
				if (PlayerPrefs.GetFloat("Boss_DeathTruck_KillTimerBest", 0) 
				    >= Game.Boss_KillTimer 
				    || PlayerPrefs.GetFloat("Boss_DeathTruck_KillTimerBest", 0) == 0) {
					PlayerPrefs.SetFloat("Boss_DeathTruck_KillTimerBest", Game.Boss_KillTimer);
				}
				Game.Boss_KillTimer = 0; // 计时器清0
				Tank_di.GetComponent<SpriteRenderer>().color = new Color(0.0f, 0.0f, 0.0f, 0.0f); Tank_top.GetComponent<SpriteRenderer>().color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
				// 坦克死亡
				Tank_dead_di.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f); Tank_dead_top.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				Game.ReTurnNpcV3(this.gameObject.name); // 瞄准解除
				Instantiate(Effect_dead, transform.position, Effect_dead.transform.rotation); // 产生死亡特效
				ShakeCamera.Zhendong = true; // 震动摄像头
				Game.GetCold(Gold); // 获得金钱
				Game.SaveNpcDead("Boss_DeathTruck", true);//  存储击杀信息
				Game.ExpUp(Exp); // 获得经验值
				// Retagging to Scene lets player bullets stop treating it as a target; it also
				// makes other trucks treat the wreck as an obstacle.
				this.gameObject.tag = "Scene"; // 去掉子弹碰撞
				UI_fire.Tip(UI_fire.Color_White, 
				            "EXP " + Exp
				            + " Gold " + Gold
				            , transform.position, 1); // 显示死亡播报
				// 掉落
				switch (Random.Range(0, 20)) {
				case 0: Game_Items.Get_Items("Items_MemoryMetal", 1, false); break;
				case 1: Game_Items.Get_Items("Items_Gasoline", 1, false); break;
				case 2: Game_Items.Get_Items("Items_Scrap", 1, false); break;
				case 3: Game_Items.Get_Items("Items_Goods", 1, false); break;
				default: switch (Random.Range(0, 5)) {
					case 0: Game_Items.Get_Items("Items_Screw", 1, false); break;
					case 1: Game_Items.Get_Items("Items_Scrap", 1, false); break;
					case 2: Game_Items.Get_Items("Items_Armoredbag1", 1, false); break;
					}
					break;
				}
				NpcView(); // 刷新锁定UI
				Dead = true; // 停止系统运行
				// The wreck stays for Game.Npc_DestroyTimer seconds; Dead stays true, so
				// LateUpdate skips the live logic until then.
				Destroy (this.gameObject, Game.Npc_DestroyTimer); // 删除 （时间）
			}
		}
	}
	
	/// <summary>
	/// Movement only runs while in range (SeeOut false), alive, and with no UI or dialogue open. It
	/// reads Seeing, toPlayer_V3 and toTag_V3 from LateUpdate.
	/// </summary>
	void FixedUpdate() {
		// 打开UI时无法操作 对话时无法操作
		if (!UI_fire.UI_open && !Dead && !UI_NpcSay.NpcSay_on) { if (!SeeOut) {
			// 非视野内 ————— 回归原位
			if (!Seeing && toPlayer_V3 > 30) { 
				// Unaware and more than 30 units from the player: teleport home rather than drive.
				transform.position = Start_v3; 
				transform.rotation = new Quaternion(Start_Rotv3.x, Start_Rotv3.y
				                                    , Start_Rotv3.z, transform.rotation.w);
				// Out_on makes the exit from chase run once, clearing Boss_on and releasing the
				// shared target slot.
				if (!Out_on) {
					Game.Boss_on = false;
					Out_on = true; // 追击模式退出
					Game.ReTurnNpcV3(this.gameObject.name);
				}
			}
			// 视野外 ————— 默认行为
			if (!Seeing && toPlayer_V3 <= 30 || Game.Dead) {
				if (!Out_on) {
					Game.Boss_on = false;
					Out_on = true; // 追击模式退出
					Game.ReTurnNpcV3(this.gameObject.name);
				}
				// Drives home until within a 0.1-unit box around the spawn point.
				if (transform.position.x > Start_v3.x+0.1f || transform.position.y > Start_v3.y+0.1f 
				    || transform.position.x < Start_v3.x-0.1f || transform.position.y < Start_v3.y-0.1f) {
					// 57.29578 converts radians to degrees, and the ±90 makes the truck's up axis
					// point at the goal. Example: spawn 5 units to the right gives atan(0) = 0,
					// then 0 - 90 = -90, so up points along +x.
					Tank_rot_z_temp = 57.29578f*Mathf.Atan((transform.position.y-Start_v3.y)/(transform.position.x-Start_v3.x));
					if (transform.position.x-Start_v3.x < 0) {  Tank_rot_z_temp = Tank_rot_z_temp - 90; } else { Tank_rot_z_temp = Tank_rot_z_temp + 90; }
					if (!Speed_RD) { Tank_rot_z = Tank_rot_z_temp; }
					if (Speed_RD) {
						switch (Rot_temp) {
						case 0: Tank_rot_z = Tank_rot_z_temp + 30;break;
						case 1: Tank_rot_z = Tank_rot_z_temp - 30;break;
						}
					}
					if (!Debuff_move_on) { // 无移动debuff
						transform.localEulerAngles = new Vector3(0.0f, 0.0f, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100.0f * Time.deltaTime));
						transform.Translate(Vector3.up*Time.deltaTime * Speed);
						// Track marks come more often at higher speed: 0.8 gives about 0.166 s,
						// and reversing at -1.2 gives about 0.250 s.
						Track_timer += Time.deltaTime; if (Track_timer >= Mathf.Clamp(0.2f-0.021f*(Speed/0.5f), 0.01f, 3f)) { Track_timer = 0; 
							Instantiate(Effect_track, transform.position, transform.rotation); 
						}
					}
				}
			}
			// 视野内 ————— 追击模式
			if (Seeing && !Game.Dead) {
				Out_on = false;
				// 锁定 ————— 玩家&载具
				switch (Tag_Apc_ID) {
				case 1: if (Game.Apc1_V3 != Game.Null_V3) { Tag_V3 = Game.Apc1_V3; } if (Game.Apc1_V3 == Game.Null_V3) { Tag_Apc_ID = 2; } break;
				case 2: if (Game.Apc2_V3 != Game.Null_V3) { Tag_V3 = Game.Apc2_V3; } if (Game.Apc2_V3 == Game.Null_V3) { Tag_Apc_ID = 3; } break;
				case 3: if (Game.Apc3_V3 != Game.Null_V3) { Tag_V3 = Game.Apc3_V3; } if (Game.Apc3_V3 == Game.Null_V3) { Tag_Apc_ID = 0; } break;
				default: Tag_V3 = Game.Player_V3; break;
				}
				// 追踪目标回复计时
				Tag_Apc_ID_ReTurn_Timer += Time.deltaTime; if (Tag_Apc_ID_ReTurn_Timer >= 20.0f) {
					Tag_Apc_ID_ReTurn_Timer = Random.Range(0, 10);
					Tag_Apc_ID = Random.Range(0, 4);
				}
				// NPC对话
				if (!NpcSay_on) {
					// The boss dialogue and camera pan start once per truck, on the first frame of
					// chase.
					NpcSay_on = true;
					UI_NpcSay.NpcSay_on = true;
					UI_NpcSay.NpcSay_Num = 4;
					MainCamera.Look_tag_on = true;
					MainCamera.Look_tag_timer = 0;
					MainCamera.Tag_v3 = this.gameObject.transform.position;
				}
				
				Game.Boss_on = true;
				// 追击
				Tank_rot_z_temp = 57.29578f*Mathf.Atan((transform.position.y-Tag_V3.y)/(transform.position.x-Tag_V3.x));
				if (transform.position.x-Tag_V3.x < 0) {  Tank_rot_z_temp = Tank_rot_z_temp - 90; } else { Tank_rot_z_temp = Tank_rot_z_temp + 90; }
				// See_Num/2 and See_Num/3 are integer divisions, 10 and 6. Beyond 10 it drives
				// straight at the target, from 7 to 10 it circles at ±90°, and at 6 or less it
				// starts the reversing burst.
				if (!Speed_RD) {
					if (toTag_V3 > See_Num/2) {
						Tank_rot_z = Tank_rot_z_temp;
					}
					if (toTag_V3 <= See_Num/2 && toTag_V3 > See_Num/3) {
						switch (Rot_temp) {
						case 0: Tank_rot_z = Tank_rot_z_temp + 90;break;
						case 1: Tank_rot_z = Tank_rot_z_temp - 90;break;
						}
					}
					if (toTag_V3 <= See_Num/3) {
						Speed_RD = true;
					} 
				}
				// 赛车模式（加速）
				if (Speed_RD) {
					// While reversing it aims 30° off the target line, so backing up moves it away
					// at an angle.
					switch (Rot_temp) {
					case 0: Tank_rot_z = Tank_rot_z_temp + 30; break;
					case 1: Tank_rot_z = Tank_rot_z_temp - 30;break;
					}
				}
				if (!Debuff_move_on) { // 无移动debuff
					transform.localEulerAngles = new Vector3(0.0f, 0.0f, Mathf.MoveTowardsAngle(transform.localEulerAngles.z, Tank_rot_z, 100.0f * Time.deltaTime));
					// Turns at most 100°/s toward the heading, then moves along its own up axis.
					transform.Translate(Vector3.up*Time.deltaTime * Speed);
					Track_timer += Time.deltaTime; if (Track_timer >= Mathf.Clamp(0.2f-0.021f*(Speed/0.5f), 0.01f, 3f)) { Track_timer = 0; 
						Instantiate(Effect_track, transform.position, transform.rotation); 
					}
				}
				
				// 炮塔旋转
				Paotai_rot_z = 57.29578f*Mathf.Atan((transform.position.y-Tag_V3.y)/(transform.position.x-Tag_V3.x));
				// The turret uses the same angle rule as the hull and turns at 120°/s, but only
				// without the auto-weapon debuff.
				if (transform.position.x-Tag_V3.x < 0) {  Paotai_rot_z = Paotai_rot_z - 90; } else { Paotai_rot_z = Paotai_rot_z + 90; }
				if (!Debuff_auto_on) {
					Paotai_rot.transform.rotation = Quaternion.Euler(0,0,Mathf.MoveTowardsAngle(Paotai_rot.transform.eulerAngles.z, Paotai_rot_z, 120 * Time.deltaTime));
				}
				// 开火
				Hit_cd += Time.deltaTime; if (Hit_cd >= 1) {
					Instantiate(Bullet, Hitdian.transform.position, Hitdian.transform.rotation); 
					fire1_an.Play ("fire"); 
					Hit_cd = 0;
				}
			}
		} }
	}
	
	/// <summary>
	/// Ignores everything while dead or out of range, so hits then do no damage.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (!Dead && !SeeOut) { 
			// 减速
			if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc")) {
				RD_on = true;
			}
			// 受击
			if (other.CompareTag("Player_Zhupao_Hit") || other.CompareTag("Player_Fupao_Hit") || other.CompareTag("Player_Se_Hit")) {
				BeHit_InOut = true; // 进入受击战术
				// The roll is 0 to 100; a crit happens when it is at most Game.Crit. Example:
				// Player_Atk 1000, Def_all 0.5, Player_AtkDef 10 give 510 normally and 765 on a
				// crit. Damage is always at least 1.
				Behit_crit = Random.Range(0, 101);
				if (Behit_crit > Game.Crit) {
					Behit_atk = Mathf.Clamp((int)((float)(Game.Player_Atk)*(1.0f-Def_all)+Game.Player_AtkDef), 1, 99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
				}
				if (Behit_crit <= Game.Crit) {
					Behit_atk = Mathf.Clamp((int)((float)(Game.Player_Atk)*1.5*(1.0f-Def_all)+Game.Player_AtkDef*1.5), 1, 99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip(UI_fire.Color_Yellow, "-" + Behit_atk, transform.position, 0);
				}
				Behit_di.Play("Behit_di"); Behit_top.Play("Behit_top"); NpcView();
			}
			if (other.CompareTag("Apc_Zhupao_Hit") || other.CompareTag("Apc_Fupao_Hit") || other.CompareTag("Apc_Se_Hit")) {
				BeHit_InOut = true; // 进入受击战术
				// Vehicle hits have no crit and no flat bonus, only Apc_Atk reduced by defence.
				Behit_atk = Mathf.Clamp((int)((float)(Game.Apc_Atk)*(1.0f-Def_all)), 1, 99999999);
				Hp = Hp - Behit_atk;
				UI_fire.Tip(UI_fire.Color_White, "-" + Behit_atk, transform.position, 0);
				Behit_di.Play("Behit_di"); Behit_top.Play("Behit_top"); NpcView();
			}
			// 临界暴击
			if (other.CompareTag("Player_Zhupao_Hit")) {
				// Main-gun hits roll an extra strike that ignores defence, worth half of
				// Player_Atk. The chance is 1 in 20, or 1 in 10 while the lock UI is on.
				int num = 100;
				if (!Player.Lock_Tag_UI_on) { num = Random.Range(0, 20); };
				if (Player.Lock_Tag_UI_on) { num = Random.Range(0, 10); };
				if (num == 0) {
					Behit_atk = Mathf.Clamp((int)((float)(Game.Player_Atk)*0.5f), 1, 99999999);
					Hp = Hp - Behit_atk;
					UI_fire.Tip(UI_fire.Color_Orange, "-" + Behit_atk, transform.position, 0);
					UI_fire.Tip(UI_fire.Color_Orange, UI_fire.Crit_tip, Game.Player_V3, 0); // Crit提示
				}
				NpcView();
			}
			// debuff上线
			if (other.CompareTag("Player_debuff_def")) {
				// Each debuff projectile has a 1 in 5 chance to apply. A repeat resets the timer
				// (5 s armour, 3 s weapon, 5 s engine) rather than stacking.
				Debuff_temp = Random.Range(0, 5);
				if (Debuff_temp == 0) {
					UI_fire.Tip(UI_fire.Color_Red, "破甲", transform.position, 0); 
					Debuff_def_on = true; Debuff_def_timer = 0;
				}
				NpcView();
			}
			if (other.CompareTag("Player_debuff_auto")) {
				Debuff_temp = Random.Range(0, 5);
				if (Debuff_temp == 0) {
					UI_fire.Tip(UI_fire.Color_Red, "零件损坏", transform.position, 0); 
					Debuff_auto_on = true; Debuff_auto_timer = 0;
				}
				NpcView();
			}
			if (other.CompareTag("Player_debuff_move")) {
				Debuff_temp = Random.Range(0, 5);
				if (Debuff_temp == 0) {
					UI_fire.Tip(UI_fire.Color_Red, "引擎损坏", transform.position, 0); 
					Debuff_move_on = true; Debuff_move_timer = 0;
				}
				NpcView();
			}
			// buff上线
			if (other.CompareTag("Npc_buff_spup")) {
				// The heal is not clamped here; LateUpdate clamps it to Hp_max.
				Hp = Hp + Game.Npc_buff_spup;
				UI_fire.Tip(UI_fire.Color_Green, "+" + Game.Npc_buff_spup, transform.position, 0);
				Behit_di.Play("Behit_di"); Behit_top.Play("Behit_top"); NpcView();
			}
			// 转向
			if (!Rot_temp_on && Rot_temp == 0) { 
				Rot_temp_on = true; 
				Rot_temp = 1;
			}
			if (!Rot_temp_on && Rot_temp == 1) { 
				Rot_temp_on = true; 
				Rot_temp = 0;
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D other) {
		// 减速
		if (other.CompareTag("Scene") || other.CompareTag("Npc") || other.CompareTag("Player") || other.CompareTag("Apc")) {
			// Leaving an obstacle cancels the pending reversing burst and restarts its contact
			// timer.
			RD_on = false; RD_on_timer = 0;
			Rot_temp_on = false; 
		}
	}
	
	void OnTriggerStay2D(Collider2D other) {
		if (!Dead) {
		}
	}
	
	// 鼠标锁定
	void OnMouseDown() {
		// Clicking a living truck while the lock UI is on makes it the player's locked target by
		// name.
		if (!UI_fire.UI_open && Player.Lock_Tag_UI_on && !Dead) { 
			Game.TagLock_NpcName = this.gameObject.name;
		}
	}
}
