/*
 * Keeps one of two seaside variants by Num. At OutDian 124 the Num 0 object goes. Otherwise
 * Seaside_on removes Num 1 and its absence removes Num 0. Other Num values always stay.
 */
using UnityEngine;
public class Scene_Seaside : MonoBehaviour {
    public int Num;
    // Use this for initialization
    void Start () {
        if (Game.OutDian_Num == 124)
        {
            if (Num == 0)
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            if (Game.Seaside_on == true && Num == 1)
            {
                Destroy(this.gameObject);
            }
            if (Game.Seaside_on == false && Num == 0)
            {
                Destroy(this.gameObject);
            }
        }
	} 

}
