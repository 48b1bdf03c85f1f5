/*
 * Deducts from ZB_Player_Cpu7.Hp on entering enemy hit triggers and plays the hit animation each
 * time.
 */
using UnityEngine;


public class ZB_Player_Cpu7_obj : MonoBehaviour
{
    public Animator AThood_an;
    void Start()
    {
    }
    void Update()
    {
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Npc_Zhupao_Hit"))
        {
            // Hp may go below zero here; ZB_Player_Cpu7 clamps it to 0 on its next Update.
            ZB_Player_Cpu7.Hp -= 100;
            AThood_an.Play("AThood");
        }
        if (other.CompareTag("Npc_Se_Hit"))
        {
            ZB_Player_Cpu7.Hp -= 50;
            AThood_an.Play("AThood");
        }
        if (other.CompareTag("Npc_Fupao_Hit") || other.CompareTag("Npc_debuff_def") || other.CompareTag("Npc_debuff_move") || other.CompareTag("Npc_debuff_auto"))
        {
            ZB_Player_Cpu7.Hp--;
            AThood_an.Play("AThood");
        }
    }
}
