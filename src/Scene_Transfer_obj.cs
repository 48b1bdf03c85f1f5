/*
 * Shows this transfer pad's top marker when it is the selected station and starts the transfer
 * when the player stands on it. The marker is re-checked once per second, so it can lag a
 * selection change by up to a second.
 */
using UnityEngine;
public class Scene_Transfer_obj : MonoBehaviour {
    float ReTurnCD;
    public int MyTransferID;

    public GameObject Transfer_Top_obj;

    // Update is called once per frame
    void LateUpdate() {
        if ((ReTurnCD += Time.deltaTime) >= 1f)
        {
            ReTurnCD = 0;
            if (UI_Scene_Transfer.UseTransferID == MyTransferID)
            {
                Transfer_Top_obj.SetActive(true);
            }
            else
            {
                Transfer_Top_obj.SetActive(false);
            }
        }
}
    void OnTriggerStay2D(Collider2D other)
    {
        // Standing on the pad makes it the station whose destinations the transfer screen lists.
        if (other.CompareTag("Player") && UI_Scene_Transfer.StartTransfer_on == false)
            UI_Scene_Transfer.UseTransferID_temp = MyTransferID;
        // This only fires after UI_Scene_Transfer has copied the selection into UseTransferID.
        // StartTransfer_on then blocks any further starts and records this pad as the origin.
        if (other.CompareTag("Player") && UI_Scene_Transfer.StartTransfer_on == false && UI_Scene_Transfer.UseTransferID == MyTransferID)
        {
            UI_Scene_Transfer.StartTransfer_on = true;
            UI_Scene_Transfer.UseTransferV3 = this.transform.position;
        }
    }
}
