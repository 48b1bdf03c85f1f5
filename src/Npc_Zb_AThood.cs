/*
 * Plays the "AThood" animation whenever a hit or debuff collider from the player, an Apc or an NPC
 * enters its trigger. Hp is copied into Start_Hp at startup.
 */
using UnityEngine;

public class Npc_Zb_AThood : MonoBehaviour {

	public int Hp;
	private int Start_Hp;
	public Animator AThood_an;

	void Start () {
		Start_Hp = Hp;
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.CompareTag ("Player_Zhupao_Hit") || other.CompareTag ("Player_Fupao_Hit") || other.CompareTag ("Player_Se_Hit")) {
			AThood_an.Play ("AThood");
		}
		if (other.CompareTag ("Apc_Zhupao_Hit") || other.CompareTag ("Apc_Fupao_Hit") || other.CompareTag ("Apc_Se_Hit")) {
			AThood_an.Play ("AThood");
		}
		if (other.CompareTag ("Npc_Zhupao_Hit") || other.CompareTag ("Npc_Fupao_Hit") || other.CompareTag ("Npc_Se_Hit")) {
			AThood_an.Play ("AThood");
		}

		// Debuff tags from both sides trigger the same animation as damage hits.
		if (other.CompareTag ("Player_debuff_def") || other.CompareTag("Player_debuff_move") || other.CompareTag("Player_debuff_auto")) {
			AThood_an.Play ("AThood");
		}

		if (other.CompareTag ("Npc_debuff_def") || other.CompareTag("Npc_debuff_move") || other.CompareTag("Npc_debuff_auto")) {
			AThood_an.Play ("AThood");
		}
	}
}
