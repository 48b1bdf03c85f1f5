/*
 * Spawn point that checks its flat distance to Game.Player_V3 once per second. When the player is
 * within 70 units it asks Npc_all to create NPC Npc_ID here and then removes itself.
 */
using UnityEngine;

public class Npc_Instantiate : MonoBehaviour
{
    public int Npc_ID;
    float on_timer;
    float toPlayer_v3;

    // Start is called before the first frame update
    void Start()
    {
       // The huge starting distance keeps the spawn from firing before the first real check, about
       // a second in.
       on_timer = 0; toPlayer_v3 = 100000000;
    }

    void LateUpdate()
    {
        if ((on_timer += Time.deltaTime) >= 1f)
        {
            toPlayer_v3 = Mathf.Sqrt((Game.Player_V3.x - this.transform.position.x) * (Game.Player_V3.x - this.transform.position.x) + (Game.Player_V3.y - this.transform.position.y) * (Game.Player_V3.y - this.transform.position.y));
            on_timer = 0;
        }

        if(toPlayer_v3 <= 70f)
        {
            Npc_all.Npc_Instantiate(Npc_ID, this.transform.position);
            Destroy(this.gameObject);
        }
    }
}
