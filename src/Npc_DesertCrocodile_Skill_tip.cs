/*
 * Sets Skill_on_return on the linked Npc_DesertCrocodile while this trigger overlaps colliders
 * tagged Scene, and clears it on exit, which stops dilei drops during that enemy's skill phase.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Npc_DesertCrocodile_Skill_tip : MonoBehaviour {
	
	public GameObject Tag_obj;
	
	void OnTriggerEnter2D(Collider2D other) {
	   if(other.CompareTag("Scene")){
		  Tag_obj.GetComponent<Npc_DesertCrocodile>().Skill_on_return = true;
	   }
    }
	
	void OnTriggerExit2D(Collider2D other) {
	   if(other.CompareTag("Scene")){
		  Tag_obj.GetComponent<Npc_DesertCrocodile>().Skill_on_return = false;
	   }
    }
	
	void OnTriggerStay2D(Collider2D other) {
	   if(other.CompareTag("Scene")){
		  Tag_obj.GetComponent<Npc_DesertCrocodile>().Skill_on_return = true;
	   }    
    }
}
