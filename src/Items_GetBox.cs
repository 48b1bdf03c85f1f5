/*
 * Makes a pickup box that, when touched by a "Player"-tagged collider while the current user is 1
 * or 2, sets the shared Game.Apc_buff_hpup value from that user's max HP. The next LateUpdate
 * untags the box, spawns the optional effect and destroys it.
 */
using UnityEngine;

public class Items_GetBox : MonoBehaviour {
	public int Num;//这个宝箱的哪种类型
	bool on;//是否能获得宝箱的bool
	public GameObject Effect_obj;//获得宝箱时生成的特效物体

    void Start() {
		GetValue();//先运行更新玩家身上宝箱数量
	}

    void LateUpdate() {
		if(on){//如果人碰到了宝箱，
			gameObject.tag="Untagged";
			if(Effect_obj != null){//如果生成物体不为空，则生成
				Instantiate(Effect_obj,transform.position,transform.rotation);
			}
			Destroy(gameObject);
		}
    }

	void GetValue(){
		switch(Num){
		case 1:
			gameObject.tag="Apc_buff_hpup";
			switch(Game.User_Num){
			case 1:
				// The cast truncates toward zero, so a Human_HpMax of 100 gives 100/3f = 33.33 and
				// a buff of 33.
				Game.Apc_buff_hpup=(int)(Player_1.Human_HpMax/3f);
				break;
			case 2:
				Game.Apc_buff_hpup=(int)(Player_2.HpMax/3f);
				break;
			}
			break;
		case 2:

			break;
		}
	}

	void OnTriggerEnter2D (Collider2D other) {
		// The !on check stops a second contact in the same frame from running the pickup twice
		// before LateUpdate destroys the box.
		if(other.CompareTag ("Player")&&!on){
			switch(Num){
			case 1:
				if(Game.User_Num==1||Game.User_Num==2){
					GetValue();//更新玩家身上宝箱数量
					on=true;
				}
				break;
			}
		}
	}
}
