/*
 * Runs when another trigger collider enters: if that collider's tag is one of the hit tags listed
 * for the side picked by Name, it plays "On" on tip_an and clones Say at Say's own position and
 * rotation.
 */
using UnityEngine;

public class BeHit_FYtip : MonoBehaviour
{
    public string Name;
    public Animator tip_an;
    public GameObject Say;
    private void OnTriggerEnter2D(Collider2D other)
    {
        switch (Name)
        {
            case "Player":

                if (other.tag == "Npc_Zhupao_Hit" || other.tag == "Npc_Fupao_Hit"|| other.tag == "Npc_Se_Hit")
                {
                    tip_an.Play("On");
                    Instantiate(Say, Say.transform.position, Say.transform.rotation);
                }
                break;
            case "Npc":
                // The Npc side reacts to both Player and Apc hit tags; a Name other than Player or
                // Npc does nothing.
                if (other.tag == "Player_Zhupao_Hit" || other.tag == "Player_Fupao_Hit" || other.tag == "Player_Se_Hit"
                    || other.tag == "Apc_Zhupao_Hit" || other.tag == "Apc_Fupao_Hit" || other.tag == "Apc_Se_Hit"
                    )
                {
                    tip_an.Play("On");
                    Instantiate(Say, Say.transform.position, Say.transform.rotation);
                }
                break;
        }
    }
}
