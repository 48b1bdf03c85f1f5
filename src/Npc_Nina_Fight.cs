/*
 * Drives a boss NPC that cannot be hurt: it finds the player, chases the player or an APC, fires
 * projectiles at them, and walks back to its spawn point when it disengages. LateUpdate runs first
 * each frame. It works out the distances, claims the shared nearest-NPC slot in Game, sets the
 * detection flags and ticks the fire, detection and dizzy timers. FixedUpdate reads those flags to
 * either return home or steer toward a target. OnTriggerStay2D fires while a Player or Apc
 * collider stays inside, and the trigger and mouse handlers feed hits, dizziness and target
 * locking back in through static Game, UI_fire, UI_NpcSay and MainCamera state.
 */
using UnityEngine;

public class Npc_Nina_Fight : MonoBehaviour {
	
	private	Vector3	Start_v3 ;			//起始坐标
	private Vector3 Start_Rotv3 ;		//起始角度	
	private float RotV3_z_temp ;
	private float toStart_V3 , toStart_V3_max ;		//与起始坐标距离
	private bool Seeing ;			//发现状态
	private float Seeing_timer ;		//发现计时器
	private bool Seeing_on ;		//发现状态成立
	private int	See_Num ;				//视距
	private float	toPlayer_V3 ;			//与玩家距离
	private float Tank_rot_z ;		//坦克Z旋转角度
	private float Speed ;		//移动速度
	
	public	GameObject	Hit_obj ;		//炸弹
	public	GameObject    Hit_obj2;		//炸弹
	
	private	bool	Firing ;			//开火状态
	private	float	Firing_timer;		//开火计时器
	public	GameObject   Hitdian ;	//子弹发射点
	
	private int	Bullet_temp;
	
	private	float	Hit_cd_zhupao;			//炮弹冷却
	
	private	string 	Name	;				//昵称
	private	int	 	Hp ;				//血量
	private	int	 	Hp_max ;			//最大血量
	
	public	Animator	Npc_an; 		//npc动画
	
	private	bool	BeHit_InOut;			//被打脱离战斗状态
	private float	BeHit_InOut_timer;	//脱离战斗状态计时器
	
	private bool	Debuff_dizzy_on	;	//debuff眩晕
	private float		Debuff_dizzy_timer ;	//Debuff眩晕计时器
		
	private bool Out_on;		//脱离战斗状态成立
	private bool Dead;			//NPC是否死亡
	private float Dead_timer ;		//Npc死掉计时器	
	
	private	bool	NpcSay_on;	//npc对话

	private int MyTag_npc_ID ;	//Npc标记ID	
	private int Tag_Apc_ID;		//Apc标记ID
	private Vector3 Tag_V3 ;	//Apc标记V3
	private float Tag_Apc_ID_ReTurn_Timer;	
	
	void Start ()
	{
		//Npc初始数值
		Name = "愤怒的尼娜";		Hp_max = 999999; Hp = Hp_max;	See_Num = 20;
		
		Start_v3 = this.transform.position ;		//Npc起始位置
		// The integer overload gives -100..99, so the divided value runs from -1.00 to 0.99 (50
		// gives 0.5). It is written directly into the quaternion z component, not used as an
		// angle.
		RotV3_z_temp = Random.Range(-100,100);//Npc起始角度
		Start_Rotv3 = new Vector3(transform.rotation.x , transform.rotation.y,RotV3_z_temp/100f ) ;		
		this.transform.rotation = new Quaternion(transform.rotation.x , transform.rotation.y, Start_Rotv3.z , transform.rotation.w ) ;
		Seeing = false;
		Seeing_on = false ;
		Firing = false ;
		BeHit_InOut = false ;
		Out_on = false ;
		Dead = false;
		NpcSay_on = false ;
		// Increments the shared counter, so the third instance spawned becomes "Npc_3". That name
		// is the key for Game's nearest-NPC and locked-target fields.
		Game.Tag_npc_ID ++;
		MyTag_npc_ID = Game.Tag_npc_ID;
		this.gameObject.name = "Npc_" + MyTag_npc_ID ;
		// Int range 0..9, so the first retarget at 20 seconds comes after 11 to 20 seconds of
		// pursuit.
		Tag_Apc_ID_ReTurn_Timer = Random.Range(0,10);
	}
	//鼠标移上的在Npc头上显示状态
	void NpcView ()
	{
		UI_fire.ViewNpcStateTip(Name , Hp ,Hp_max ,false, false , false , Debuff_dizzy_on  );
	}

	void LateUpdate ()
	{
		if (!UI_fire.UI_open)
		{
	if(Game_Team.Apc_Nina_on == 1)
	{
		// Destroy takes effect at the end of the frame, so the rest of this LateUpdate still runs.
		Destroy(this.gameObject);
	}
			
			if(!Dead)
			{
				// Reset every frame, so the leash check only fails beyond 10000 units from spawn.
				toStart_V3_max = 10000 ;
				
				// Because this is forced true, detection triggers on any frame outside the 3
				// second cooldown whatever the player's distance. The branch that clears Seeing
				// also cannot pass.
				BeHit_InOut = true;
				
			//与玩家距离
			toPlayer_V3 = Mathf.Sqrt(( Game.Player_V3.x - this.transform.position.x ) * (Game.Player_V3.x - this.transform.position.x)
			                         +(Game.Player_V3.y - this.transform.position.y )*(Game.Player_V3.y - this.transform.position.y));
				
			//与起始点距离
			toStart_V3 = Mathf.Sqrt(( Start_v3.x - this.transform.position.x ) * (Start_v3.x - this.transform.position.x)
			                        +(Start_v3.y - this.transform.position.y )*(Start_v3.y - this.transform.position.y));
				
			//最近Npc
			if ( toPlayer_V3 <= Game.Near_ToNpc || Game.Near_NpcName == this.gameObject.name)
			{
				// Takes the slot when it is at least as close as the stored best, or already holds
				// it. Its current distance is then written back each frame.
				Game.Near_NpcName = this.gameObject.name;
				Game.Near_ToNpc = toPlayer_V3;
				Game.Near_NpcV3 = this.transform.position;
			}
			if ( toPlayer_V3 > Game.Near_ToNpc && Game.Near_NpcName == this.gameObject.name)
			{
				Game.ReTurnNpcV3(this.gameObject.name);
			}
			
			//速度
			Speed = 1.8f;
			
			//被攻击被发现
			if ( (toPlayer_V3 <= See_Num && toStart_V3 < toStart_V3_max && !Seeing_on)
			    || (BeHit_InOut && toStart_V3 < toStart_V3_max && !Seeing_on) )
			{
				Seeing = true ;
				// Seeing_on doubles as a 3 second cooldown during which these checks are skipped.
				Seeing_on = true ;
			}
			//不被攻击被发现
			if ( (toPlayer_V3 > See_Num || toStart_V3 > toStart_V3_max || Game.Dead) )
			{
				if ( (!Seeing_on && !BeHit_InOut))
				{
					Seeing = false ;
					Seeing_on = true ;	
				}
			}
			//在城镇归位，回复状态
			if (Game.InTown)
			{
				this.transform.position = Start_v3 ;
				this.transform.rotation = new Quaternion (Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w) ;					
			}
			
			//发现计时器
			if (Seeing_on)
			{
				if ((Seeing_timer += Time.deltaTime) >= 3)
				{
					Seeing_on = false ;
					Seeing_timer = 0 ;	
				}
			}
			//血量限制
			Hp = Mathf.Clamp (Hp, 0,Hp_max) ;
			//发射炸弹后计时
			if (Firing)
			{
				// Clearing Firing after 0.3 s limits OnTriggerStay2D to about one shot per 0.3 s.
				if ((Firing_timer += Time.deltaTime) >= 0.3)
				{
					Firing_timer = 0 ;
					Firing = false ;	
				}
			}
			
			//眩晕
			if (Debuff_dizzy_on)
			{
			// Replayed each frame while dizzy. FixedUpdate is skipped for the whole 10 seconds, so
			// the NPC stays still.
			Npc_an.Play ("Dead");		
				if ((Debuff_dizzy_timer += Time.deltaTime) >= 10)
				{
					Debuff_dizzy_timer = 0 ;
					Debuff_dizzy_on = false ;
					Npc_an.Play ("BeHit");
				}
			}
				
			}
			//死掉
			if (Hp <= 0 && !Dead)	
			{
				// Sits outside the !Dead block so it runs once. Setting Dead then stops both
				// updates and all trigger handling.
				Game.ReTurnNpcV3(this.gameObject.name);
				this.gameObject.tag = "Scene" ;
				NpcView();	
				Dead = true;
			}		
		}
	}
	void FixedUpdate ()
	{
		if (!UI_fire.UI_open &&! Dead &&!UI_NpcSay.NpcSay_on &&!Debuff_dizzy_on )
		{
			//不发现&& 与玩家距离大于30
			if (!Seeing && toPlayer_V3 > 30 )
			{
				// Snaps home when it is undetected and more than 30 units away. Out_on makes the
				// Boss_on clear and slot release happen once per disengagement, and it is reset
				// when Seeing resumes.
				this.transform.position = Start_v3 ;
				this.transform.rotation = new Quaternion (Start_Rotv3.x, Start_Rotv3.y, Start_Rotv3.z, transform.rotation.w) ;
				
				if (!Out_on)
				{
					Game.Boss_on = false;
					Out_on = true;
					Game.ReTurnNpcV3(this.gameObject.name);
				}
			}
			//不发现&& 与玩家距离小于30 || 玩家死亡
			if (!Seeing && toPlayer_V3 <= 30 || Game.Dead )
			{
				if (!Out_on)
				{
					Game.Boss_on = false;
					Out_on = true;
					Game.ReTurnNpcV3(this.gameObject.name);
				}
				
				// Home counts as within a 0.2 by 0.2 box around the start point.
				if (this.transform.position.x <= Start_v3.x + 0.1 
				    && this.transform.position.y <= Start_v3.y + 0.1
				    && this.transform.position.x >= Start_v3.x - 0.1 
				    && this.transform.position.y >= Start_v3.y - 0.1)
				{			
					//回原坐标
					Npc_an.Play ("Wait");
				}
				
				
				if (this.transform.position.x > Start_v3.x + 0.1
				    || this.transform.position.y > Start_v3.y + 0.1
				    || this.transform.position.x < Start_v3.x - 0.1
				    || this.transform.position.y < Start_v3.y - 0.1
				  )
				{					
					// 计算角度腿的Z角度
					Tank_rot_z = 57.29578f * Mathf.Atan((this.transform.position.y - Start_v3.y) / (this.transform.position.x - Start_v3.x)) ;
					//根据位置转换角度.
					if (this.transform.position.x - Start_v3.x < 0)  {
						Tank_rot_z = Tank_rot_z - 90 ;
					} else {
						Tank_rot_z = Tank_rot_z + 90 ;
					}
					//角度变化
					this.transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (this.transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime)) ;
					//向巡逻点移动 && 不开火 && 不能NPC对话
					if (!Firing && !UI_NpcSay.NpcSay_on){
						Npc_an.Play ("Run");
						// Moves 1.8 units per second along local up, which the rotation above
						// aims.
						this.transform.Translate (Vector3.up* Time.deltaTime * Speed);}
					
				}
			}
			
			//发现&& 不玩家死亡
			if (Seeing && !Game.Dead )
			{
				Out_on = false;
				//进行选中APC1 ，APC2 ，APC3 
				switch (Tag_Apc_ID)
				{
				case 1:		//选中 APC1
					if (Game.Apc1_V3 != Game.Null_V3)	{  Tag_V3 = Game.Apc1_V3 ;}
					if (Game.Apc1_V3 == Game.Null_V3)	{ Tag_Apc_ID = 2 ; }
					break;
					
				case 2:		//选中  APC2
					if (Game.Apc2_V3 != Game.Null_V3)	{  Tag_V3 = Game.Apc2_V3 ;}
					if (Game.Apc2_V3 == Game.Null_V3)	{ Tag_Apc_ID = 3 ; }
					break;
					
				case 3:	//选择APC3
					if (Game.Apc3_V3 != Game.Null_V3)	{  Tag_V3 = Game.Apc3_V3 ;}
					if (Game.Apc3_V3 == Game.Null_V3)	{ Tag_Apc_ID = 0 ; }
					break;
					
				default:  
					Tag_V3 = Game.Player_V3 ;
					break;
				}
				
//20s 重置Tag_Apc_ID
				if ((Tag_Apc_ID_ReTurn_Timer += Time.deltaTime) >= 20)
				{
					Tag_Apc_ID_ReTurn_Timer = Random.Range(0,10);
					// Exclusive max, so the ID is 0..3. The timer restarts at 0..9, making the
					// next pick 11 to 20 seconds away.
					Tag_Apc_ID = Random.Range(0,4);
				}
				
				//发现对话
				if(!NpcSay_on)
				{
					// This per-instance flag is not reset in this class, so the dialogue opens
					// once. Dialogue 100012 is picked when the saved task value is 2, otherwise
					// 10, and the camera is pointed at the NPC.
					NpcSay_on = true;
					UI_NpcSay.NpcSay_on = true ;
					if (PlayerPrefs.GetInt ("FeederTask_00004_Save", 0) == 2) 
					{
						UI_NpcSay.NpcSay_Num = 100012 ;
					} else {
					UI_NpcSay.NpcSay_Num = 10 ;
					}

					MainCamera.Look_tag_on = true;
					MainCamera.Look_tag_timer = 0;
					MainCamera.Tag_v3 = this.transform.position;
				}
				
				//出现UI
				Game.Boss_on = true;
				// 计算角度腿的Z角度
				Tank_rot_z = 57.29578f * Mathf.Atan((this.transform.position.y - Tag_V3.y) / (this.transform.position.x - Tag_V3.x)) ;
				//根据位置转换角度.
				if (this.transform.position.x - Tag_V3.x < 0)  {
					Tank_rot_z = Tank_rot_z - 90 ;
				} else {
					Tank_rot_z = Tank_rot_z + 90 ;
				}
				//角度变化
				this.transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (this.transform.localEulerAngles.z, Tank_rot_z, 300 * Time.deltaTime)) ;
				//向巡逻点移动 && 不开火 && 不能NPC对话
				if (!Firing && !UI_NpcSay.NpcSay_on){
					Npc_an.Play ("Run");
					this.transform.Translate (Vector3.up* Time.deltaTime * Speed);}
			}
		}
	}
	//发现玩家&&开火
	void OnTriggerStay2D(Collider2D other)
	{
		if (!Dead)	//不死
		{
			// The unbraced inner if is the body of this one. Only one shot is made per Firing
			// window.
			if(other.CompareTag ("Player") || other.CompareTag("Apc")) //发现玩家=>防止死亡
				if (!Game.Dead && !Debuff_dizzy_on && !Firing)
				{Firing = true;
//子弹特效	
					Npc_an.Play ("Hit");
					Bullet_temp = Random.Range(0,10);
					// One roll in ten (a 0 from 0..9) spawns Hit_obj2 instead of Hit_obj.
					if (Bullet_temp == 0)
					{
					Instantiate (Hit_obj2,Hitdian.transform.position ,Hitdian.transform.rotation);			//子弹			
					}else{
					Instantiate (Hit_obj,Hitdian.transform.position ,Hitdian.transform.rotation);			//子弹
					}
				}				
		}
	}
	
	//碰触
	void OnTriggerEnter2D (Collider2D other)
	{
		if(!Dead) //不死
		{
			//玩家进入区域
			if(!other.CompareTag ("Scene") && !other.CompareTag ("Npc") && !other.CompareTag ("Player") && other.CompareTag ("Apc") )
			{
				
			}
			
			//玩家武器碰撞
			if(other.CompareTag ("Player_Zhupao_Hit")||other.CompareTag ("Player_Fupao_Hit")||other.CompareTag ("Player_Se_Hit"))
			{
				// Player and APC weapon hits only show the tip and refresh the status view. Hp is
				// left unchanged.
				UI_fire.Tip (UI_fire.Color_White, "攻击无效",  this.transform.position,0);	
				NpcView();
			}
			//apc武器碰撞
			if(other.CompareTag ("Apc_Zhupao_Hit")||other.CompareTag ("Apc_Fupao_Hit")||other.CompareTag ("Apc_Se_Hit"))
			{
				UI_fire.Tip (UI_fire.Color_White, "攻击无效",  this.transform.position ,0);	
				NpcView();
			}	
			
			//玩家眩晕debuff碰撞
			if(other.CompareTag ("Player_debuff_dizzy"))
			{
				UI_fire.Tip (UI_fire.Color_Red, "昏眩",  this.transform.position ,0);	
				Debuff_dizzy_on = true ;
				// Zeroing the timer means each new dizzy hit restarts the full 10 seconds.
				Debuff_dizzy_timer = 0 ;
				NpcView();
			}		
		}
	}
	
	//玩家离开
	void OnTriggerExit2D (Collider2D other)
	{
		//离开区域
		if(!other.CompareTag ("Scene") && !other.CompareTag ("Npc") && !other.CompareTag ("Player") && other.CompareTag ("Apc") )
		{
			
		}
	}
	
	//点击NPC对话
	void OnMouseDown ()
	{
		if (!UI_fire.UI_open && Player.Lock_Tag_UI_on && !Dead	)
		{			
	 		// Only works while the lock-target UI mode is active. It stores the generated instance
	 		// name.
	 		Game.TagLock_NpcName = this.gameObject.name;
		}
	}
	
}
