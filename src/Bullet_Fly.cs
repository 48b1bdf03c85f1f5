/*
 * Flies a 2D bullet in a straight line, rolls damage values into static Game fields, and destroys
 * the bullet with an explosion and optional spawned objects, either when its timer runs out or
 * after a trigger contact counts as a hit. Start fixes the launch heading and velocity and rolls
 * an opening damage for the owner named in Name. OnTriggerEnter2D and OnTriggerStay2D decide from
 * Name, Pao_Type, Power and Penetrate whether a contact counts; they reroll the owner's Game
 * attack field and set Hit_on. FixedUpdate reads Hit_on on a later physics step to explode the
 * bullet, and LateUpdate strips its collider once Hit_on is set. One bounce off a "Reflex" object
 * reverses the heading and swaps Name and tag to the opposing side.
 */
using UnityEngine;

public class Bullet_Fly : MonoBehaviour {

	public string Name; //子彈的種類
	public string Pao_Type; //發射子彈的火砲種類
	public float speed; //子彈的飛行速度
	public GameObject Effect_baozha; //爆炸動畫
	public int Atk_Num; //子彈攻擊力數值
	public float Dead_timer; //子彈爆炸時間
	/// <summary>
	/// Seconds counted in FixedUpdate while UI_fire.UI_open is false, compared against Dead_timer.
	/// </summary>
	private float timer;
	/// <summary>
	/// With 0, contacts with targets are judged in OnTriggerEnter2D. With 1, they are judged in
	/// OnTriggerStay2D, which sets Hit_on without checking Penetrate, and touching Scene_bian turns
	/// Power_box into a trigger.
	/// </summary>
	public int Power; //子彈是否穿透現有目標
	public Collider2D Power_box;
	/// <summary>
	/// Only 0 lets OnTriggerEnter2D set Hit_on. Any other value lets the bullet pass through
	/// targets, opposing bullets, shields and ground, although damage is still rolled on each
	/// entry.
	/// </summary>
	public int Penetrate; //子彈是否穿透所有目標
	/// <summary>
	/// Only 0 spawns Effect_baozha when the timer expires. A hit always spawns it whatever this
	/// value is.
	/// </summary>
	public int Boom_on;

	private bool Hit_on; //是否有物體碰觸到子彈

	/// <summary>
	/// 1 spawns Bullet_obj at the eight B1_V3 anchors, 2 spawns one copy at the bullet, and any
	/// other value spawns nothing. On Apc bullets a nonzero value also keeps them from hitting the
	/// Player.
	/// </summary>
	public int Bullet_SpecialSkill_Num; //子彈是否有特殊技能
	private bool Reflex_on;//子彈是否已經進行反彈
	/// <summary>
	/// The bounce angle is computed from this launch heading, not from the current rotation.
	/// </summary>
	private float Start_RotZ; //取得子彈出生的角度用

	public GameObject Bullet_obj; //子彈特殊技能發射的物體
	/// <summary>
	/// Eight anchor objects used only by special skill 1. Each spawned copy takes its anchor's
	/// position and rotation.
	/// </summary>
	public GameObject B1_V3_1;
	public GameObject B1_V3_2;
	public GameObject B1_V3_3;
	public GameObject B1_V3_4;
	public GameObject B1_V3_5;
	public GameObject B1_V3_6;
	public GameObject B1_V3_7;
	public GameObject B1_V3_8;


	void Start () {
		// Read before anything turns the bullet, so a later bounce turns relative to the launch
		// heading.
		Start_RotZ = this.transform.localEulerAngles.z;
		// Launches along the local up axis. In this class only a bounce changes this velocity
		// again.
		this.GetComponent<Rigidbody2D>().velocity = this.transform.up * speed;
		Hit_on = false;

		// Rolls the owner's damage into the shared static field at spawn. Random.Range with int
		// arguments excludes the upper bound, so Use_Atk 100 gives Range(90, 110), which is 90
		// through 109. The _Top cannons use the same stats as their ground counterparts.
		switch (Name) { //判斷子彈是誰的

		case ("Player"):
			//判斷玩家的子彈是用哪個火炮發射出來的
			if (Pao_Type == "Zhupao")
			{ Game.Player_Atk = Random.Range((int)(Player_Zhupao.Use_Atk * 0.9), (int)(Player_Zhupao.Use_Atk * 1.1)); }

			if (Pao_Type == "Fupao")
			{ Game.Player_Atk = Random.Range((int)(Player_Fupao.Use_Atk * 0.9), (int)(Player_Fupao.Use_Atk * 1.1)); }

			if (Pao_Type == "Se")
			{ Game.Player_Atk = Random.Range((int)(Player_SE.Use_Atk * 0.9), (int)(Player_SE.Use_Atk * 1.1)); }

			if (Pao_Type == "Zhupao_Top")
			{ Game.Player_Atk = Random.Range((int)(Player_Zhupao.Use_Atk * 0.9), (int)(Player_Zhupao.Use_Atk * 1.1)); }

			if (Pao_Type == "Fupao_Top")
			{ Game.Player_Atk = Random.Range((int)(Player_Fupao.Use_Atk * 0.9), (int)(Player_Fupao.Use_Atk * 1.1)); }

			if (Pao_Type == "Se_Top")
			{ Game.Player_Atk = Random.Range((int)(Player_SE.Use_Atk * 0.9), (int)(Player_SE.Use_Atk * 1.1)); }
			break;
		// Each skill scales Human_Atk. With Human_Atk 100, Skill_1 rolls 20 to 24, Skill_2 rolls
		// 200 to 209, and Skill_3 rolls 500 to 509.
		case ("Player_1")://玩家1的子彈
			//判斷玩家的子彈是用哪個火炮發射出來的
			if (Pao_Type == "Skill_1")
			{ Game.Player_Atk = Random.Range((int)(Player_1.Human_Atk*0.2), (int)(Player_1.Human_Atk*0.25)); }
			if (Pao_Type == "Skill_2")
			{ Game.Player_Atk = Random.Range((int)(Player_1.Human_Atk*2), (int)(Player_1.Human_Atk*2.1)); }
			if (Pao_Type == "Skill_3")
			{ Game.Player_Atk = Random.Range((int)(Player_1.Human_Atk*5), (int)(Player_1.Human_Atk*5.1)); }
			break;
		// Npc and Apc bullets roll from their own Atk_Num at ±10% with the top bound excluded, so
		// Atk_Num 50 gives 45 through 54.
		case ("Npc")://傭兵的子彈
			Game.Npc_Atk = Random.Range ((int)(Atk_Num*0.9), (int)(Atk_Num*1.1));
			break;
		case ("Npc_Top")://傭兵的子彈
			Game.Npc_Atk = Random.Range ((int)(Atk_Num*0.9), (int)(Atk_Num*1.1));
			break;
		case ("Apc")://敵方的子彈
			Game.Apc_Atk = Random.Range ((int)(Atk_Num*0.9), (int)(Atk_Num*1.1));
			break;
		case ("Apc_Top"):// 敵方的地對空子彈
			Game.Apc_Atk = Random.Range ((int)(Atk_Num*0.9), (int)(Atk_Num*1.1));
			break;
		}
		
	}

	void LateUpdate () {
		// A bullet that exists while Game.InTown is true is destroyed at the end of that frame.
		if (Game.InTown) 
		{Destroy(this.gameObject);}

		// Removing the collider after a hit stops further trigger callbacks, so the bullet cannot
		// register another contact before its own Destroy takes effect.
		if (Hit_on) //碰到物體時進行的動作
		{ Destroy(this.GetComponent<Collider2D>());  }
	}
	
	void FixedUpdate () {
		// While the UI is open the timer stops, so the lifetime pauses but the velocity is left
		// alone. Inside FixedUpdate, Time.deltaTime returns the fixed step, so the timer counts
		// physics time.
		if (UI_fire.UI_open == false)
		{
			//子彈物件持續的時間，時間一到就會爆炸與消失
			timer += Time.deltaTime;
			// With Dead_timer 2 and a 0.02 s step, expiry comes after about a hundred steps.
			// Destroy is deferred, so the Instantiate calls below still read this transform.
			if (timer >= Dead_timer) {
				timer = 0;
				Destroy(this.gameObject);
				if(Boom_on==0)
				{Instantiate (Effect_baozha, this.transform.position, this.transform.rotation);}

				// On timeout the same spawns run as on a hit.
				switch (Bullet_SpecialSkill_Num) { //判斷是否有特殊技能
				// Each copy starts at its anchor and faces the way it does, so the eight copies
				// spread out however the anchors are placed.
				case (1): //獸靈怪 可召喚8隻獸靈怪
					Instantiate (Bullet_obj, B1_V3_1.transform.position, B1_V3_1.transform.rotation);
					Instantiate (Bullet_obj, B1_V3_2.transform.position, B1_V3_2.transform.rotation);
					Instantiate (Bullet_obj, B1_V3_3.transform.position, B1_V3_3.transform.rotation);
					Instantiate (Bullet_obj, B1_V3_4.transform.position, B1_V3_4.transform.rotation);
					Instantiate (Bullet_obj, B1_V3_5.transform.position, B1_V3_5.transform.rotation);
					Instantiate (Bullet_obj, B1_V3_6.transform.position, B1_V3_6.transform.rotation);
					Instantiate (Bullet_obj, B1_V3_7.transform.position, B1_V3_7.transform.rotation);
					Instantiate (Bullet_obj, B1_V3_8.transform.position, B1_V3_8.transform.rotation);
					break;
				case (2): //召喚物體1個
					Instantiate (Bullet_obj, this.transform.position, this.transform.rotation);
					break;
				}
			}

			// Hit_on is set in the trigger callbacks, so the explosion happens on the next physics
			// step after contact. The script then stops, so a frame with several physics steps
			// explodes it only once before the Destroy takes effect.
			if (Hit_on) {
				Destroy(this.gameObject);
				this.enabled = false;
				Instantiate (Effect_baozha, this.transform.position, this.transform.rotation);

				switch (Bullet_SpecialSkill_Num) { //判斷是否有特殊技能
				case (1): //獸靈怪 可召喚8隻獸靈怪
					Instantiate (Bullet_obj, B1_V3_1.transform.position, B1_V3_1.transform.rotation);
					Instantiate (Bullet_obj, B1_V3_2.transform.position, B1_V3_2.transform.rotation);
					Instantiate (Bullet_obj, B1_V3_3.transform.position, B1_V3_3.transform.rotation);
					Instantiate (Bullet_obj, B1_V3_4.transform.position, B1_V3_4.transform.rotation);
					Instantiate (Bullet_obj, B1_V3_5.transform.position, B1_V3_5.transform.rotation);
					Instantiate (Bullet_obj, B1_V3_6.transform.position, B1_V3_6.transform.rotation);
					Instantiate (Bullet_obj, B1_V3_7.transform.position, B1_V3_7.transform.rotation);
					Instantiate (Bullet_obj, B1_V3_8.transform.position, B1_V3_8.transform.rotation);
					break;
				case (2): //召喚物體1個
					Instantiate (Bullet_obj, this.transform.position, this.transform.rotation);
					break;
				}
			}
		} 
	}

	//當子彈碰到某個物體，應該要做的事情
	void OnTriggerEnter2D (Collider2D other)	{
		//碰到場景兩側時，穿透型子彈的碰撞體改為Trigger
		if (other.CompareTag ("Scene_bian") && Power == 1)
		{ Power_box.isTrigger = true; }

		//反彈判定
		if (!Reflex_on) {
			// Only objects tagged "Reflex" bounce the bullet. The guard above allows one bounce
			// per bullet.
			if (other.CompareTag ("Reflex")) { //碰到反彈物體
				// Set before turning. The next line points the bullet at the launch angle minus
				// 160 to 199 degrees, which is roughly reversed with up to 20 degrees of spread: a
				// launch angle of 90 gives -109 to -70.
				Reflex_on = true;
				//角度
				this.transform.localEulerAngles = new Vector3(0,0,Start_RotZ-(Random.Range(160,200)));

				// After the bounce the bullet travels at half its launch speed along the new up
				// axis.
				this.GetComponent<Rigidbody2D>().velocity = this.transform.up * (speed/2);


				// A reflected player bullet joins the Npc side. Its tag moves to the Npc_*_Hit
				// family so opposing bullets collide with it, and Atk_Num is rolled from the
				// player's cannon stats because Npc damage is later rerolled from Atk_Num. _Top
				// cannons also become plain Npc here, not Npc_Top.
				if(Name=="Player")
				{
					Name="Npc"; 
					if (Pao_Type == "Zhupao")
					{this.gameObject.tag = "Npc_Zhupao_Hit";Atk_Num = Random.Range ((int)(Player_Zhupao.Use_Atk*0.9), (int)(Player_Zhupao.Use_Atk*1.1));}
					if (Pao_Type == "Fupao")
					{this.gameObject.tag = "Npc_Fupao_Hit";Atk_Num = Random.Range ((int)(Player_Fupao.Use_Atk*0.9), (int)(Player_Fupao.Use_Atk*1.1));}
					if (Pao_Type == "Se")
					{this.gameObject.tag = "Npc_Se_Hit";Atk_Num = Random.Range ((int)(Player_SE.Use_Atk*0.9), (int)(Player_SE.Use_Atk*1.1));}


					if (Pao_Type == "Zhupao_Top")
					{this.gameObject.tag = "Npc_Zhupao_Hit";Atk_Num = Random.Range ((int)(Player_Zhupao.Use_Atk*0.9), (int)(Player_Zhupao.Use_Atk*1.1));}
					if (Pao_Type == "Fupao_Top")
					{this.gameObject.tag = "Npc_Fupao_Hit";Atk_Num = Random.Range ((int)(Player_Fupao.Use_Atk*0.9), (int)(Player_Fupao.Use_Atk*1.1));}
					if (Pao_Type == "Se_Top")
					{this.gameObject.tag = "Npc_Se_Hit";Atk_Num = Random.Range ((int)(Player_SE.Use_Atk*0.9), (int)(Player_SE.Use_Atk*1.1));}
				}
				else if(Name=="Player_1")
				{
					Name="Npc"; 
					if (Pao_Type == "Skill_1")
					{this.gameObject.tag = "Npc_Fupao_Hit";Atk_Num = Random.Range ((int)(Player_1.Human_Atk*0.2), (int)(Player_1.Human_Atk*0.25));}
					if (Pao_Type == "Skill_2")
					{this.gameObject.tag = "Npc_Zhupao_Hit";Atk_Num = Random.Range ((int)(Player_1.Human_Atk*2), (int)(Player_1.Human_Atk*2.1));}
					if (Pao_Type == "Skill_3")
					{this.gameObject.tag = "Npc_Zhupao_Hit";Atk_Num = Random.Range ((int)(Player_1.Human_Atk*5), (int)(Player_1.Human_Atk*5.1));}
				}


				// Each owner is renamed once: an Apc bullet becomes an Npc bullet and stays one.
				else if(Name=="Apc")
				{
					// Enemy bullets keep their Atk_Num. Only their side and tag change.
					Name="Npc"; 
					if (Pao_Type == "Zhupao")
					{this.gameObject.tag = "Npc_Zhupao_Hit";}
					if (Pao_Type == "Fupao")
					{this.gameObject.tag = "Npc_Fupao_Hit";}
					if (Pao_Type == "Se")
					{this.gameObject.tag = "Npc_Se_Hit";}
				}

				else if(Name=="Apc_Top")
				{
					// Apc_Top maps to Npc_Top, so the bullet keeps its exemption from ground hits
					// after the bounce.
					Name="Npc_Top"; 
					if (Pao_Type == "Zhupao")
					{this.gameObject.tag = "Npc_Zhupao_Hit";}
					if (Pao_Type == "Fupao")
					{this.gameObject.tag = "Npc_Fupao_Hit";}
					if (Pao_Type == "Se")
					{this.gameObject.tag = "Npc_Se_Hit";}
				}

				else if(Name=="Npc")
				{
					// Mercenary bullets switch to the enemy side and take the Apc_*_Hit tags.
					Name="Apc";
					if (Pao_Type == "Zhupao")
					{this.gameObject.tag = "Apc_Zhupao_Hit";}
					if (Pao_Type == "Fupao")
					{this.gameObject.tag = "Apc_Fupao_Hit";}
					if (Pao_Type == "Se")
					{this.gameObject.tag = "Apc_Se_Hit";}
				}

				else if(Name=="Npc_Top")
				{
					Name="Apc_Top"; 
					if (Pao_Type == "Zhupao")
					{this.gameObject.tag = "Apc_Zhupao_Hit";}
					if (Pao_Type == "Fupao")
					{this.gameObject.tag = "Apc_Fupao_Hit";}
					if (Pao_Type == "Se")
					{this.gameObject.tag = "Apc_Se_Hit";}
				}
			}
		}

		//傷害判定
		if (!Hit_on) {
			// The switch reads Name after any bounce above, so a bullet reflected in this same
			// call is already judged as its new side. The bounce by itself never sets Hit_on.
			switch (Name) { //判斷子彈是誰的
			case ("Player"): //玩家子彈碰觸到傭兵或敵人時傷害判定的處理
				// Direct hits on targets, for Power 0 only. Player_Atk is rerolled on every entry
				// even when Penetrate is nonzero, so a penetrating bullet rolls fresh damage for
				// each target.
				if ((other.CompareTag ("Npc") && Power == 0) || (other.CompareTag ("Apc") && Power ==0)  ) {
					//判斷玩家的子彈是用哪個火炮發射出來的
					if (Pao_Type == "Zhupao")
					{ Game.Player_Atk = Random.Range((int)(Player_Zhupao.Use_Atk*0.9), (int)(Player_Zhupao.Use_Atk*1.1)); }

					if (Pao_Type == "Fupao")
					{ Game.Player_Atk = Random.Range((int)(Player_Fupao.Use_Atk * 0.9), (int)(Player_Fupao.Use_Atk * 1.1)); }

					if (Pao_Type == "Se")
					{ Game.Player_Atk = Random.Range((int)(Player_SE.Use_Atk * 0.9), (int)(Player_SE.Use_Atk * 1.1)); }

					if (Pao_Type == "Zhupao_Top")
					{ Game.Player_Atk = Random.Range((int)(Player_Zhupao.Use_Atk * 0.9), (int)(Player_Zhupao.Use_Atk * 1.1)); }

					if (Pao_Type == "Fupao_Top")
					{ Game.Player_Atk = Random.Range((int)(Player_Fupao.Use_Atk * 0.9), (int)(Player_Fupao.Use_Atk * 1.1)); }

					if (Pao_Type == "Se_Top")
					{ Game.Player_Atk = Random.Range((int)(Player_SE.Use_Atk * 0.9), (int)(Player_SE.Use_Atk * 1.1)); }

					if (Penetrate == 0) {  Hit_on = true; }
				}
				
				//子彈與其他子彈擊中的處理
				if (other.CompareTag ("Npc_Zhupao_Hit") && Pao_Type == "Zhupao"&& Penetrate == 0) {  Hit_on = true;  }
				if ((other.CompareTag ("Npc_Zhupao_Hit") || other.CompareTag ("Npc_Fupao_Hit") || other.CompareTag ("Npc_Se_Hit")) && Pao_Type == "Fupao" && Penetrate == 0)
				{  Hit_on = true;  }
				if ((other.CompareTag ("Npc_Zhupao_Hit") || other.CompareTag ("Npc_Se_Hit")) && Pao_Type == "Se"&& Penetrate == 0)
				{  Hit_on = true;  }
				
				//雇傭兵或AT地面  與玩家的攻擊子彈會進行碰撞消除
				if (other.CompareTag ("Npc_AThood") || other.CompareTag ("Boss_AThood")) { if (Penetrate == 0) {  Hit_on = true; }  }
				break;

			case ("Player_1"): //玩家1子彈碰觸到傭兵或敵人時傷害判定的處理
				// Same rule as the Player case, scaled from Human_Atk by skill.
				if ((other.CompareTag ("Npc") && Power == 0) || (other.CompareTag ("Apc") && Power ==0)  ) {
					//判斷玩家的子彈是用哪個火炮發射出來的
					if (Pao_Type == "Skill_1")
					{ Game.Player_Atk = Random.Range((int)(Player_1.Human_Atk*0.2), (int)(Player_1.Human_Atk*0.25)); }
					if (Pao_Type == "Skill_2")
					{ Game.Player_Atk = Random.Range((int)(Player_1.Human_Atk*2), (int)(Player_1.Human_Atk*2.1)); }
					if (Pao_Type == "Skill_3")
					{ Game.Player_Atk = Random.Range((int)(Player_1.Human_Atk*5), (int)(Player_1.Human_Atk*5.1)); }
					if (Penetrate == 0) {  Hit_on = true; } 
				}
				
				//子彈與其他子彈擊中的處理
				if (other.CompareTag ("Npc_Zhupao_Hit")) {	if(Pao_Type == "Skill_2"||Pao_Type == "Skill_3"){ if (Penetrate == 0) {  Hit_on = true;  }	}	}
				if ((other.CompareTag ("Npc_Zhupao_Hit") || other.CompareTag ("Npc_Fupao_Hit") || other.CompareTag ("Npc_Se_Hit")) && Pao_Type == "Skill_1" && Penetrate == 0)
				{  Hit_on = true;  }
				if ((other.CompareTag ("Npc_Zhupao_Hit") || other.CompareTag ("Npc_Se_Hit")) && Pao_Type == "Skill_2"&& Penetrate == 0)
				{  Hit_on = true;  }
				
				//雇傭兵或AT地面  與玩家的攻擊子彈會進行碰撞消除
				if (other.CompareTag ("Npc_AThood") || other.CompareTag ("Boss_AThood")) { if (Penetrate == 0) {  Hit_on = true; }  }
				break;

			case ("Npc"): //傭兵的子彈碰觸到玩家或敵人時傷害判定的處理
				// Npc bullets damage both the Player and Apc. The Penetrate check sits inside, so
				// damage is rolled even on penetrating entries.
				if (other.CompareTag ("Player") || other.CompareTag ("Apc")) {
					if (Power == 0) {
						Game.Npc_Atk = Random.Range ((int)(Atk_Num*0.9), (int)(Atk_Num*1.1));
						if (Penetrate == 0) {Hit_on = true; }
					}
				}

				//子彈與其他子彈擊中的處理
				if ((other.CompareTag ("Player_Zhupao_Hit") && Pao_Type == "Zhupao") ||(other.CompareTag ("Apc_Zhupao_Hit") && Pao_Type == "Zhupao"))
				{ if (Penetrate == 0) {Hit_on = true; }  }
				// && binds tighter than ||, so each half pairs one tag group with Fupao. Player_*
				// and Apc_* bullets stop it alike.
				if ((other.CompareTag ("Player_Zhupao_Hit") || other.CompareTag ("Player_Fupao_Hit") || other.CompareTag ("Player_Se_Hit") ) && Pao_Type == "Fupao" || 
				    (other.CompareTag ("Apc_Zhupao_Hit") || other.CompareTag ("Apc_Fupao_Hit") || other.CompareTag ("Apc_Se_Hit")) && Pao_Type == "Fupao")
				{ if (Penetrate == 0) {Hit_on = true; }  }
				if ((other.CompareTag ("Player_Zhupao_Hit") || other.CompareTag ("Player_Se_Hit")) && Pao_Type == "Se" ||
				    (other.CompareTag ("Apc_Zhupao_Hit") || other.CompareTag ("Apc_Se_Hit")) && Pao_Type == "Se")
				{ if (Penetrate == 0) {Hit_on = true; }  }

				//玩家或AT地面  與雇傭兵的攻擊子彈會進行碰撞消除
				if (other.CompareTag ("Player_AThood") || other.CompareTag ("Boss_AThood")) { if (Penetrate == 0) {Hit_on = true; }  }
				break;

			case ("Npc_Top"): //傭兵的子彈碰觸到玩家或敵人時傷害判定的處理
				// Judged exactly like Npc. The _Top names differ only in the ground check below.
				if (other.CompareTag ("Player") || other.CompareTag ("Apc")) {
					if (Power == 0) {
						Game.Npc_Atk = Random.Range ((int)(Atk_Num*0.9), (int)(Atk_Num*1.1));
						if (Penetrate == 0) {Hit_on = true; } 
					}
				}				
				//子彈與其他子彈擊中的處理
				if ((other.CompareTag ("Player_Zhupao_Hit") && Pao_Type == "Zhupao") ||(other.CompareTag ("Apc_Zhupao_Hit") && Pao_Type == "Zhupao"))
				{ if (Penetrate == 0) {Hit_on = true; } }
				if ((other.CompareTag ("Player_Zhupao_Hit") || other.CompareTag ("Player_Fupao_Hit") || other.CompareTag ("Player_Se_Hit") ) && Pao_Type == "Fupao" || 
				    (other.CompareTag ("Apc_Zhupao_Hit") || other.CompareTag ("Apc_Fupao_Hit") || other.CompareTag ("Apc_Se_Hit")) && Pao_Type == "Fupao")
				{ if (Penetrate == 0) {Hit_on = true; } }
				if ((other.CompareTag ("Player_Zhupao_Hit") || other.CompareTag ("Player_Se_Hit")) && Pao_Type == "Se" ||
				    (other.CompareTag ("Apc_Zhupao_Hit") || other.CompareTag ("Apc_Se_Hit")) && Pao_Type == "Se")
				{ if (Penetrate == 0) {Hit_on = true; } }

				//玩家或AT地面  與雇傭兵的攻擊子彈會進行碰撞消除
				if (other.CompareTag ("Player_AThood") || other.CompareTag ("Boss_AThood")) { if (Penetrate == 0) {Hit_on = true; } }

				break;

			case ("Apc"): //敵方的子彈碰觸到玩家或敵人時傷害判定的處理
				// Apc bullets with any special skill pass through the Player without damage or a
				// hit, but they still hit Npc.
				if ((other.CompareTag ("Npc") && Power == 0) || (other.CompareTag ("Player") && Power == 0 && Bullet_SpecialSkill_Num == 0) ) {
					Game.Apc_Atk = Random.Range ((int)(Atk_Num*0.9), (int)(Atk_Num*1.1));
					if (Penetrate == 0) {Hit_on = true; } 
				}
				
				//子彈與其他子彈擊中的處理
				if (other.CompareTag ("Npc_Zhupao_Hit") && Pao_Type == "Zhupao"&& Penetrate == 0) {Hit_on = true; } 
				if ((other.CompareTag ("Npc_Zhupao_Hit") || other.CompareTag ("Npc_Fupao_Hit") || other.CompareTag ("Npc_Se_Hit")) && Pao_Type == "Fupao"&& Penetrate == 0)
				{ Hit_on = true; }
				if ((other.CompareTag ("Npc_Zhupao_Hit") || other.CompareTag ("Npc_Se_Hit")) && Pao_Type == "Se"&& Penetrate == 0)
				{ Hit_on = true; } 

				//雇傭兵或AT地面  與敵人的攻擊子彈會進行碰撞消除
				if (other.CompareTag ("Npc_AThood") || other.CompareTag ("Boss_AThood")) {if (Penetrate == 0) {Hit_on = true; }  }

				break;

			case ("Apc_Top"): //敵方防空炮的子彈碰觸到玩家或敵人時傷害判定的處理
				// Anti-air enemy bullets damage only Npc targets and ignore the Player.
				if (other.CompareTag ("Npc") && Power == 0) {
					Game.Apc_Atk = Random.Range ((int)(Atk_Num*0.9), (int)(Atk_Num*1.1));
					if (Penetrate == 0) {Hit_on = true; }
				}
				
				//子彈與其他子彈擊中的處理
				if (other.CompareTag ("Npc_Zhupao_Hit") && Pao_Type == "Zhupao"&& Penetrate == 0) {Hit_on = true;}
				if ((other.CompareTag ("Npc_Zhupao_Hit") || other.CompareTag ("Npc_Fupao_Hit") || other.CompareTag ("Npc_Se_Hit")) && Pao_Type == "Fupao"&& Penetrate == 0)
				{ Hit_on = true; }
				if ((other.CompareTag ("Npc_Zhupao_Hit") || other.CompareTag ("Npc_Se_Hit")) && Pao_Type == "Se"&& Penetrate == 0)
				{ Hit_on = true; }

				//雇傭兵或AT地面  與敵人的攻擊子彈會進行碰撞消除
				if (other.CompareTag ("Npc_AThood") || other.CompareTag ("Boss_AThood")) {if (Penetrate == 0) {Hit_on = true; }  }

				break;
			}


			//地面判斷，地面要設定為Scene
			if (other.CompareTag ("Scene") && Name != "Apc_Top" && Name != "Npc_Top" && Pao_Type != "Zhupao_Top" && Pao_Type != "Fupao_Top" && Pao_Type != "Se_Top"&& Penetrate == 0)
			{ Hit_on = true; }

		}
	}

	//在子彈範圍內，有物體待在裡面時，應該要做的事情
	void OnTriggerStay2D (Collider2D other)	{
		//碰到場景兩側時，穿透型子彈的碰撞體改為Trigger
		if (other.CompareTag ("Scene_bian") && Power == 1)
		{ Power_box.isTrigger = true; }

		// Stay runs on every physics step while an overlap lasts, so Power 1 bullets are judged
		// here. Hit_on is set whatever Penetrate is, which blocks repeats. Player_1 bullets have
		// no case here, and the ground check below ignores Penetrate.
		if (!Hit_on) {
			switch (Name) { //判斷子彈是誰的
			case ("Player"): //玩家子彈碰觸到傭兵或敵人時傷害判定的處理
				// Same damage roll as on entry, but only for Power 1.
				if ((other.CompareTag ("Npc") && Power == 1) || (other.CompareTag ("Apc") && Power == 1)) {
					//判斷玩家的子彈是用哪個火炮發射出來的
					if (Pao_Type == "Zhupao")
					{ Game.Player_Atk = Random.Range((int)(Player_Zhupao.Use_Atk*0.9), (int)(Player_Zhupao.Use_Atk*1.1)); }
					
					if (Pao_Type == "Fupao")
					{ Game.Player_Atk = Random.Range((int)(Player_Fupao.Use_Atk * 0.9), (int)(Player_Fupao.Use_Atk * 1.1)); }
					
					if (Pao_Type == "Se")
					{ Game.Player_Atk = Random.Range((int)(Player_SE.Use_Atk * 0.9), (int)(Player_SE.Use_Atk * 1.1)); }
					
					if (Pao_Type == "Zhupao_Top")
					{ Game.Player_Atk = Random.Range((int)(Player_Zhupao.Use_Atk * 0.9), (int)(Player_Zhupao.Use_Atk * 1.1)); }
					
					if (Pao_Type == "Fupao_Top")
					{ Game.Player_Atk = Random.Range((int)(Player_Fupao.Use_Atk * 0.9), (int)(Player_Fupao.Use_Atk * 1.1)); }
					
					if (Pao_Type == "Se_Top")
					{ Game.Player_Atk = Random.Range((int)(Player_SE.Use_Atk * 0.9), (int)(Player_SE.Use_Atk * 1.1)); }

					Hit_on = true;
				}
				break;

			case ("Npc"): //傭兵的子彈碰觸到玩家或敵人時傷害判定的處理
				if ((other.CompareTag ("Player") && Power == 1) || (other.CompareTag ("Apc") && Power == 1)) {
					Game.Npc_Atk = Random.Range ((int)(Atk_Num*0.9), (int)(Atk_Num*1.1));
					Hit_on = true;
				}
				break;

			case ("Npc_Top"): //傭兵的子彈碰觸到玩家或敵人時傷害判定的處理
				if ((other.CompareTag ("Player") && Power == 1) || (other.CompareTag ("Apc") && Power == 1)) {
					Game.Npc_Atk = Random.Range ((int)(Atk_Num*0.9), (int)(Atk_Num*1.1));
					Hit_on = true;
				}
				break;

			case ("Apc"): //敵方的子彈碰觸到玩家或敵人時傷害判定的處理
				// The special-skill exemption from hitting the Player applies here too.
				if ((other.CompareTag ("Npc") && Power == 1) || (other.CompareTag ("Player") && Power == 1 && Bullet_SpecialSkill_Num == 0)) {
					Game.Apc_Atk = Random.Range ((int)(Atk_Num*0.9), (int)(Atk_Num*1.1));
					Hit_on = true;
				}
				break;

			case ("Apc_Top"): //敵方防空炮的子彈碰觸到玩家或敵人時傷害判定的處理
				if (other.CompareTag ("Npc") && Power == 1) {
					Game.Apc_Atk = Random.Range ((int)(Atk_Num*0.9), (int)(Atk_Num*1.1));
					Hit_on = true;
				}
				break;
			}

			//地面判斷
			if (other.CompareTag ("Scene") && Name != "Apc_Top" && Name != "Npc_Top" && Pao_Type != "Zhupao_Top" && Pao_Type != "Fupao_Top" && Pao_Type != "Se_Top")
			{ Hit_on = true; }
		}
	}
}
