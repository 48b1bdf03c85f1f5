/*
 * Drives one projectile: it rolls its damage, spawns explosion and trail effects, and removes
 * itself by timer, hit or town. Name picks which shared static in Game receives the damage roll
 * (Player_Atk, Npc_Atk or Apc_Atk) and which tags count as targets, while BoxOrHit picks the
 * behaviour. FixedUpdate and the trigger callbacks only set Hit_on, and LateUpdate calls Destroy,
 * so removal comes after the cause. All per-frame work pauses while UI_fire.UI_open is true.
 */
using UnityEngine;

public class Bullet_Box : MonoBehaviour {
   	    /// <summary>
   	    /// As used below: 0 explodes in Start, 1 explodes on each qualifying trigger enter, 2 and 4
   	    /// leave a trail every 0.2 s, 0, 2 and 3 expire after Dead_timer, and 3 also ends on its
   	    /// first qualifying hit.
   	    /// </summary>
   	    public int BoxOrHit;						 //碰撞类型 
   	    //0爆炸 2常规伤害地图遍历 1常规伤害地图一次 3常规伤害生物一次 4常规伤害生物遍历
   	    public string Name;							//发射者 	    
   	    public string Pao_Type;         //炮类型
   	    public GameObject Effect_baozha;//爆炸特效
   	    public int Atk_Num;							//普通伤害
   	    public float Dead_timer;			//子弹存在时间
   	    private float timer;				//子弹倒计时 
   	    private float BoxOrHit_2_CD;         //子弹特效生成时间
   	    public GameObject Effect_2_HitBox;   //子弹特效
   	    private bool Hit_on;     //触发子弹
   	    
   	    void Start () {
   	    	
   	    	// Each roll is Random.Range over int bounds at 90% and 110% of the attack, with the
   	    	// max excluded: attack 100 gives 90 to 109, and attack 5 gives bounds 4 and 5, so
   	    	// always 4. An unmatched Name or Pao_Type leaves the static unchanged.
   	    	switch(Name)//计算伤害
   	    	{
   	    		case "Player":
   	    		if(Pao_Type == "Zhupao"){Game.Player_Atk =Random.Range((int)(Player_Zhupao.Use_Atk*0.9),(int)(Player_Zhupao.Use_Atk*1.1));}
   	    		if(Pao_Type == "Fupao"){Game.Player_Atk =Random.Range((int)(Player_Fupao.Use_Atk*0.9),(int)(Player_Fupao.Use_Atk*1.1));}
   	    		if(Pao_Type == "Se"){Game.Player_Atk =Random.Range((int)(Player_SE.Use_Atk*0.9),(int)(Player_SE.Use_Atk*1.1));}
   	    		break;
   	    		case "Npc":
   	    		Game.Npc_Atk = Random.Range((int)(Atk_Num*0.9),(int)(Atk_Num*1.1));
   	    		break;
   	    		
   	    	  case "Apc":
   	    		Game.Apc_Atk = Random.Range((int)(Atk_Num*0.9),(int)(Atk_Num*1.1));
   	    		break;
   	    		}
    			
//0 就地生成爆炸                 
   	    	if (BoxOrHit == 0)
   	    	{
   	    		Instantiate (Effect_baozha, transform.position, Effect_baozha.transform.rotation);//爆炸特效
   	      }
   	      }   	  
   	  void LateUpdate () {
   	    if(UI_fire.UI_open==false){
   	    	
   	    // && binds tighter than ||, so this reads (type not 1 or 4 and in town) or Hit_on. Nothing
   	    // in this class sets Hit_on for types 1 and 4, so this component never destroys those.
   	    if(BoxOrHit != 1 && BoxOrHit != 4 && Game.InTown == true ||Hit_on == true)
   	    {
   	      Destroy (gameObject);   	      
   	    	}}}//UI打开
    	    
   	    void FixedUpdate () {	        	        
   	    if(UI_fire.UI_open==false){
   	    	
   	    if(BoxOrHit == 0 ||BoxOrHit == 2 || BoxOrHit == 3)
   	    {
					// Inside FixedUpdate, Time.deltaTime is the fixed step, so the lifetime
					// advances per physics step and stops while the UI is open.
					if((timer += Time.deltaTime) >= Dead_timer)	
					{
					timer = 0; //时间归零	
					Hit_on = true;     //触发销毁
					}   			
   	      }          
   	    if(BoxOrHit == 2)
   	    {
					if((BoxOrHit_2_CD += Time.deltaTime) >= 0.2f)
					{
						Instantiate (Effect_2_HitBox, transform.position, transform.rotation);//生成子弹特效
						BoxOrHit_2_CD = 0; //1秒5个						
					}   			
   	      } 
   	    // Type 4 shares BoxOrHit_2_CD and the 0.2 s trail with type 2 but has no lifetime check
   	    // above.
   	    if(BoxOrHit == 4)
   	    {
					if((BoxOrHit_2_CD += Time.deltaTime) >= 0.2f)
					{
						Instantiate (Effect_2_HitBox, transform.position, transform.rotation);//生成子弹特效
						BoxOrHit_2_CD = 0; //1秒5个						
					}   			
   	      }  
   	    }
}
   
   	    void OnTriggerEnter2D(Collider2D other)//对象进入触发
			{   
	// The tags a bullet reacts to depend on the shooter: Player bullets react to Npc, Apc and
	// Scene; Npc bullets also react to Npc and Player; Apc bullets also react to Player. Each
	// qualifying enter rerolls the shared damage value, so the latest hit sets it.
	switch(Name)
		{
		    	case "Player":
	    		if(other.CompareTag("Npc")||other.CompareTag("Apc")||other.CompareTag("Scene"))
	    		{
	    		if(Pao_Type == "Zhupao"){Game.Player_Atk =Random.Range((int)(Player_Zhupao.Use_Atk*0.9),(int)(Player_Zhupao.Use_Atk*1.1));}
   	    		if(Pao_Type == "Fupao"){Game.Player_Atk =Random.Range((int)(Player_Fupao.Use_Atk*0.9),(int)(Player_Fupao.Use_Atk*1.1));}
   	    		if(Pao_Type == "Se"){Game.Player_Atk =Random.Range((int)(Player_SE.Use_Atk*0.9),(int)(Player_SE.Use_Atk*1.1));}
//1 就地生成爆炸
   	    				if(BoxOrHit == 1)
   	    					{
   	    				Instantiate (Effect_baozha, transform.position, Effect_baozha.transform.rotation);//爆炸特效
   	    					}
	    		if(BoxOrHit == 3)
	    		{
	    		Hit_on = true;     //触发销毁	
	    		}
	    		}
	    		break;
	    		case "Npc":
	    		if(other.CompareTag("Player")||other.CompareTag("Apc")||other.CompareTag("Npc")||other.CompareTag("Scene"))
	    		{
	    		Game.Npc_Atk = Random.Range((int)(Atk_Num*0.9),(int)(Atk_Num*1.1));
//1 就地生成爆炸
   	    				if(BoxOrHit == 1)
   	    					{
   	    				Instantiate (Effect_baozha, transform.position, Effect_baozha.transform.rotation);//爆炸特效
   	    					}
	    		if(BoxOrHit == 3)
	    		{
	    		Hit_on = true;     //触发销毁	
	    		}
	    		}
	    		break;
	    		case "Apc":
	    		if(other.CompareTag("Npc")||other.CompareTag("Apc")||other.CompareTag("Scene")||other.CompareTag("Player"))
	    		{
	    		Game.Apc_Atk = Random.Range((int)(Atk_Num*0.9),(int)(Atk_Num*1.1));
//1 就地生成爆炸
   	    				if(BoxOrHit == 1)
   	    					{
   	    				Instantiate (Effect_baozha, transform.position, Effect_baozha.transform.rotation);//爆炸特效
   	    					}
	    		if(BoxOrHit == 3)
	    		{
	    		Hit_on = true;     //触发销毁	
	    		}
	    		}	    			    		
	    		break;
	    		
	  }
	
	}//对象进入
 	    /// <summary>
 	    /// Runs every physics step while the bullet overlaps something and rerolls damage each
 	    /// time, but against fewer tags: Player and Apc bullets react only to Npc, and Npc bullets
 	    /// only to Player.
 	    /// </summary>
 	    void OnTriggerStay2D(Collider2D other)
		{
			switch(Name)
		{
		    	case "Player":
	    		if(other.CompareTag("Npc"))
	    		{
	    		if(Pao_Type == "Zhupao"){Game.Player_Atk =Random.Range((int)(Player_Zhupao.Use_Atk*0.9),(int)(Player_Zhupao.Use_Atk*1.1));}
   	    		if(Pao_Type == "Fupao"){Game.Player_Atk =Random.Range((int)(Player_Fupao.Use_Atk*0.9),(int)(Player_Fupao.Use_Atk*1.1));}
   	    		if(Pao_Type == "Se"){Game.Player_Atk =Random.Range((int)(Player_SE.Use_Atk*0.9),(int)(Player_SE.Use_Atk*1.1));}
	    		if(BoxOrHit == 3)
	    		{
	    		Hit_on = true;     //触发销毁	
	    		}
	    							
	    }
	    		break;
	    		case "Npc":
	    		if(other.CompareTag("Player"))
	    		{
	    		Game.Npc_Atk = Random.Range((int)(Atk_Num*0.9),(int)(Atk_Num*1.1));
	    		if(BoxOrHit == 3)
	    		{
	    		Hit_on = true;     //触发销毁	
	    		}
	    		}
	    		break;
	    		case "Apc":
	    		if(other.CompareTag("Npc"))
	    		{
	    		Game.Apc_Atk = Random.Range((int)(Atk_Num*0.9),(int)(Atk_Num*1.1));
	    		if(BoxOrHit == 3)
	    		{
	    		Hit_on = true;     //触发销毁	
	    		}
	    		}	    			    		
	    		break;
	  }
	
	// This check runs after the switch for any Name, so touching Scene ends a type 3 bullet
	// whoever fired it.
	if(other.CompareTag("Scene"))
	    		{
	    		if(BoxOrHit == 3)
	    			{
	    			Hit_on = true;     //触发销毁	
	    			}
	    		}
	}//对象停留
      
}
