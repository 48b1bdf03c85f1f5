/*
 * Each late frame, unless the UI_fire panel is open, copies Tag's rotation onto this object, and
 * its position too when Num is 0.
 */
using UnityEngine;

/// <summary>
/// 本坐标等于Tag坐标
/// </summary>
public class V3_Rot_toTag : MonoBehaviour
{
    public GameObject Tag;
    public int Num;

    void Start()
    {

    }

    void LateUpdate()
    {
        if (!UI_fire.UI_open && Tag != null)
        {
            if (Num == 0)
                this.transform.position = Tag.transform.position;
            this.transform.rotation = Tag.transform.rotation;
        }
    }
}
