/*
 * Names each instance Npc_ plus the next value of the shared Game.Tag_npc_ID and makes it the
 * current Game.TagLock_NpcName. It destroys itself once lock UI is off, another instance takes
 * that name, or either player is auto.
 */
using UnityEngine;


public class Lock_tag : MonoBehaviour
{
    private int MyTag_npc_ID;
    
    void Start()
    {
        Game.Tag_npc_ID += 1;
        MyTag_npc_ID = Game.Tag_npc_ID;
        this.gameObject.name = "Npc_" + MyTag_npc_ID;
        Game.TagLock_NpcName = this.gameObject.name;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (Player.Lock_Tag_UI_on == false || Game.TagLock_NpcName != this.gameObject.name|| Player.Autoing == true || Player_1.Autoing == true)
        {
            Destroy(this.gameObject);   
        }
      
    }
}
