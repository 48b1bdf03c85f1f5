/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class ZB_Player_Se7 : MonoBehaviour
{

    void Start()
    {
    }
    void Update()
    {
    }
}
