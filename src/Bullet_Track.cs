using UnityEngine;

//跟踪子弹：与Bullet_Fly或Bullet_Throw放在同一个子弹上，只负责转向目标
public class Bullet_Track : MonoBehaviour {

	public string TagID_Name; //发射者的名字，发射者不在了子弹也消失
	public Vector3 LockTag_V3; //锁定的位置，没设定时按NpcStart_ID追
	public float speed_Start; //出膛速度，0时沿用子弹自己的速度
	public int Rot_temp; //出膛时往哪边弯，0左1右
	public int NpcStart_ID; //1~3追车队，其他追玩家
	public float Rot_speed = 180; //每秒转向角度
	public float Curve_timer = 0.3f; //出膛后先弯出去的时间

	private float timer;
	private float speed;
	private Vector3 Tag_V3;

	void FixedUpdate () {
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		// Bullet_Fly/Bullet_Throw set the launch velocity in Start, so the speed is taken on the first step.
		if (speed == 0) { speed = speed_Start > 0 ? speed_Start : body.velocity.magnitude; }
		if (TagID_Name != null && TagID_Name != string.Empty && GameObject.Find(TagID_Name) == null)
		{ Destroy(gameObject); return; }

		timer += Time.deltaTime;
		float z = transform.localEulerAngles.z;
		if (timer < Curve_timer) {
			z += (Rot_temp == 0 ? 1 : -1) * Rot_speed * Time.deltaTime;
		} else {
			Tag_V3 = LockTag_V3;
			if (LockTag_V3 == Vector3.zero) {
				// Same choice as the enemies' Tag_Apc_ID: a missing escort (Null_V3) falls back to the player.
				switch (NpcStart_ID) {
				case 1: Tag_V3 = Game.Apc1_V3; break;
				case 2: Tag_V3 = Game.Apc2_V3; break;
				case 3: Tag_V3 = Game.Apc3_V3; break;
				default: Tag_V3 = Game.Player_V3; break;
				}
				if (Tag_V3 == Game.Null_V3) { Tag_V3 = Game.Player_V3; }
			}
			float Tag_rot_z = Mathf.Atan2(Tag_V3.y - transform.position.y, Tag_V3.x - transform.position.x) * Mathf.Rad2Deg - 90;
			// It turns harder the longer it flies, so it closes in instead of circling its target.
			z = Mathf.MoveTowardsAngle(z, Tag_rot_z, Rot_speed * (1 + 2 * timer) * Time.deltaTime);
		}
		transform.localEulerAngles = new Vector3(0, 0, z);
		body.velocity = transform.up * speed;
	}
}
