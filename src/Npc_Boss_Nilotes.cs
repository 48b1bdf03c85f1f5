/*
 * Defines a boss behaviour whose Start and Update hooks have empty bodies.
 */
using UnityEngine;

public class Npc_Boss_Nilotes : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
