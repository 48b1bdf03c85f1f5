/*
 * Launches a thrown object that, once half its lifetime has passed, flips its Box_tab collider's
 * trigger state once, then explodes and destroys itself when Dead_timer elapses, counting frame
 * time in LateUpdate.
 */
using UnityEngine;

public class Bullet_Throw : MonoBehaviour {
	
	public string Name; //子彈是給誰發射的
	public float speed; //子彈的飛行速度
	public GameObject Effect_baozha; //爆炸動畫
	public int Atk_Num; //子彈攻擊力數值
	public float Dead_timer; //子彈爆炸時間
	private float timer;
	public bool Boom_on;

	private bool Hit_on; //是否有物體碰觸到子彈

	public Collider2D Box_tab;
	private bool Box_tab_on;

	
	void Start () {
		//子彈一開始發射出去時所做的事
		this.GetComponent<Rigidbody2D>().velocity = this.transform.up * speed;
		Hit_on = false;
	}

	void LateUpdate () {
		// Hit_on set at expiry stops the ticking before the deferred Destroy runs.
		if (!Hit_on){
			timer += Time.deltaTime;
			//若子彈的碰撞體在時間一半的時候還不等用的話，會將碰撞體變為Trigger等用，
			//碰撞體等用之後，若又被設定為Trigger在爆炸物體持續時間為一半的時候就會恢復碰撞體的判定
			if (timer >= Dead_timer/2 && Box_tab != null) {
				// Box_tab_on is set by whichever branch runs first, so the second check is skipped
				// and the trigger flips only once.
				if (Box_tab.isTrigger == false && Box_tab_on == false) {
					Box_tab.isTrigger = true;
					Box_tab_on = true;
				}
				if (Box_tab.isTrigger == true && Box_tab_on == false) {
					Box_tab.isTrigger = false;
					Box_tab_on = true;
				}
			}

			//爆炸物體時間一到，會產生爆炸特效與摧毀爆炸物體
			if (timer >= Dead_timer) {
				timer = 0;
				if (Effect_baozha != null)
				{Instantiate (Effect_baozha, this.transform.position, this.transform.rotation);}
				Hit_on = true;
				Destroy(this.gameObject);
			}
		}
	}

	//當子彈碰到某個物體，應該要做的事情
	void OnTriggerEnter2D (Collider2D other)	{
	}
	
}
