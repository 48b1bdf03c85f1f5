/*
 * Drives one of two turrets, chosen by Num (1 left, 2 right). Start publishes the turret's
 * position to Map_TrainWar. Each LateUpdate copies the matching Paotai*_on flag and, while it is
 * set and Game.Near_NpcV3 holds a target, turns toward the target and fires from two barrels.
 * Trigger hits subtract from the shared health value, which Map_TrainWar clamps and turns into the
 * on/off flag.
 */
using UnityEngine;

public class Map_TrainWar_Paotai : MonoBehaviour {

    /// <summary>
    /// A value other than 1 or 2 means no position is published and On never becomes true.
    /// </summary>
    public int Num;//炮塔编号
    private bool On;//炮塔状态

    public GameObject Hitdian1;//发射点
    public GameObject Hitdian2;//发射点
    private float timer1, timer2;//发射间隔
    public Animator an_fire1, an_fire2;

    public GameObject Bullet_obj;//子弹
    private float Rot_z;

    void Start() {
        // The first barrel starts with its timer full and the second at half, so the two shots
        // alternate, offset by half of the 3-second interval.
        timer1 = 3f;
        timer2 = 1.5f;
        switch (Num) {
            case 1://左
                Map_TrainWar.Paotai1_v3 = transform.position;
                break;
            case 2://右
                Map_TrainWar.Paotai2_v3 = transform.position;
                break;
        }
    }

    void LateUpdate() {
        if (UI_fire.UI_open == false) {
            switch (Num) {
                case 1:
                    On = Map_TrainWar.Paotai1_on;
                    break;
                case 2:
                    On = Map_TrainWar.Paotai2_on;
                    break;
            }

            if (On == true) {
                if (Game.Near_NpcV3 != Game.Null_V3) {
                    ///朝向怪物
                    Rot_z = 57.29578f * Mathf.Atan((transform.position.y - Game.Near_NpcV3.y) / (transform.position.x - Game.Near_NpcV3.x));
                    // Atan alone cannot tell left from right, so the sign of dx chooses the ±90
                    // offset that turns the up axis toward the target.
                    if (transform.position.x - Game.Near_NpcV3.x < 0) {
                        Rot_z = Rot_z - 90;
                    }
                    else {
                        Rot_z = Rot_z + 90;
                    }
                    //炮塔转动
                    transform.rotation = Quaternion.Euler(0, 0, Mathf.MoveTowardsAngle(transform.eulerAngles.z, Rot_z, 100f * Time.deltaTime));


                    /// 发射
                    if (Bullet_obj != null) {
                        ///开火
                        if ((timer1 += Time.deltaTime) >= 3f) {//间隔时间
                            timer1 = 0f;
                            Instantiate(Bullet_obj, Hitdian1.transform.position, Hitdian1.transform.rotation);
                            an_fire1.Play("fire");
                        }
                        if ((timer2 += Time.deltaTime) >= 3f) {//间隔时间
                            timer2 = 0f;
                            Instantiate(Bullet_obj, Hitdian2.transform.position, Hitdian2.transform.rotation);
                            an_fire2.Play("fire");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Not gated by UI_open or On. A value can go below 0 here: 13 hits of 80 take 1000 to -40,
    /// which Map_TrainWar clamps to 0, switching the turret off.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        //子弹
        if (other.CompareTag("Npc_Zhupao_Hit") == true) {
            switch (Num) {
                case 1:
                    Map_TrainWar.Paotai1_Value -= 80;
                    break;
                case 2:
                    Map_TrainWar.Paotai2_Value -= 80;
                    break;
            }
        }
        //子弹
        if (other.CompareTag("Npc_Fupao_Hit") == true) {
            switch (Num) {
                case 1:
                    Map_TrainWar.Paotai1_Value -= 2;
                    break;
                case 2:
                    Map_TrainWar.Paotai2_Value -= 2;
                    break;
            }
        }
        //子弹
        if (other.CompareTag("Npc_Se_Hit") == true) {
            switch (Num) {
                case 1:
                    Map_TrainWar.Paotai1_Value -= 30;
                    break;
                case 2:
                    Map_TrainWar.Paotai2_Value -= 30;
                    break;
            }
        }
    }
}
