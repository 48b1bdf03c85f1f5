using UnityEngine;

/// <summary>
/// Attached to each tab button. Num is the slot index, 0 to 7, matching Tag_button.
/// </summary>
public class UI_dk_town_Tag : MonoBehaviour
{
	public int Num;
    // Use this for initialization
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
    
    }

     /// <summary>
     /// Sets selection, bubble and reset flags together; UI_dk_town.LateUpdate consumes them on the
     /// next frame.
     /// </summary>
     void OnClick()
    {
		UI_dk_town.Tag_Num = Num;
		UI_dk_town.Npc_on = true;
		UI_dk_town.Refresh = true;
    }
}
