/*
 * Plays a revival sequence. Every two seconds it spawns a say1 copy and raises the shock count,
 * until a random draw of 2 ends the loop. Timed tweens then play, and UI_loading.on is set once.
 * The best shock count is kept in PlayerPrefs under HitMax.
 */
using UnityEngine;

// 又被电梯电了！
public class UI_Relift : MonoBehaviour {
	public UIPanel Tip_Relift;
	public UISprite Tip_Relift_Up,Tip_Relift_Down;
	public UISprite Tip_Relift_Line1,Tip_Relift_Line2,Tip_Relift_bai;
	float Tip_Relift_timer;
	public GameObject say1;
	int temp;
	float temp_timer;
	public UILabel label_hit;
	int Hit;
	string temp_string;
	int HitMax;

	bool on;
	void Start () {
		Tip_Relift_timer = 0;
		Hit = 0;
		label_hit.text  = "啊……新鲜的尸体呀!";
		on = false;
		HitMax = PlayerPrefs.GetInt("HitMax",0);
	}
	
	void LateUpdate () {
		// The suffix is chosen from Hit before the next increment. So the fourth shock shows no
		// suffix, and the fifth is the first to show 嗞嗞！.
		if (Hit > 3 && Hit <= 5) 
		{
			temp_string = "嗞嗞！";
		}
		if (Hit > 5 && Hit <= 7)
		{
			temp_string = "醒不来了么？！";
		}
		if (Hit > 7 && Hit <= 9)
		{
			temp_string = "有点焦的样子..";
		}
		if (Hit > 9)
		{
			temp_string = "加油啊..别轻易放弃啊";
		}
		if (Hit > HitMax)
		{
			HitMax = Hit;
			PlayerPrefs.SetInt("HitMax",HitMax);
		}
		if (temp != 2)
		{
			if ((temp_timer+=Time.deltaTime)>=2)
			{
				// With int arguments Random.Range excludes 3, so each shock has a one-in-three
				// chance of drawing 2 and stopping further shocks. The shock that drew it is still
				// counted.
				temp = Random.Range(0,3);
				temp_timer = 0;
				Instantiate(say1,say1.transform.position,say1.transform.rotation);
				Hit += 1;
				label_hit.text  = "第 " + Hit + " 次电击！" + temp_string;
			}
		}
		if (temp == 2)
		{
			// Timed from the success moment: the lines fade at 2 s, the white sprite at 3 s, the
			// up and down sprites move at 5 s, and loading starts at 8 s. The on flag keeps
			// UI_loading.on from being set again.
			Tip_Relift_timer += Time.deltaTime;
			if (Tip_Relift_timer < 2){label_hit.text ="哈哈哈成功了！好好珍惜吧！";}
			if (Tip_Relift_timer >= 2){label_hit.text ="哈哈哈成功了！好好珍惜吧！";Tip_Relift_Line1.GetComponent<TweenAlpha>().PlayForward();Tip_Relift_Line2.GetComponent<TweenAlpha>().PlayForward();}
			if (Tip_Relift_timer >= 3){label_hit.text ="哈哈哈成功了！好好珍惜吧！";Tip_Relift_bai.GetComponent<TweenAlpha>().PlayForward();}
			if (Tip_Relift_timer >= 5){label_hit.text = string.Empty;Tip_Relift_Up.GetComponent<TweenPosition>().PlayForward();Tip_Relift_Down.GetComponent<TweenPosition>().PlayForward();}
			if (Tip_Relift_timer >= 8){label_hit.text = string.Empty;if (on == false){UI_loading.on=true;on=true;}}
		}
	}
}
