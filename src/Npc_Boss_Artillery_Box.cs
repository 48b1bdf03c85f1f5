/*
 * Shows and slides two box objects while the boss turret is alive and engaged. Their x positions
 * move toward the matching marker objects at 5 units per second. Firing latches on at the first
 * detection, and the boxes are hidden when the boss is dead, or before it has ever engaged.
 */
using UnityEngine;

public class Npc_Boss_Artillery_Box : MonoBehaviour {
    public GameObject box1;
    public GameObject box2;
    public GameObject box1_csys;
    public GameObject box2_csys;
    private bool Firing;
    private void Start() {
        Firing = false;
    }

    private void LateUpdate() {
        if (!UI_fire.UI_open)
        {
            if (Firing == true)
            {
                box1.gameObject.SetActive(true);
                box2.gameObject.SetActive(true);
                box1.transform.localPosition = new Vector3(Mathf.MoveTowards(box1.transform.localPosition.x,
                    box1_csys.transform.localPosition.x, Time.deltaTime * 5), box1.transform.localPosition.y, box1.transform.localPosition.z);
                box2.transform.localPosition = new Vector3(Mathf.MoveTowards(box2.transform.localPosition.x,
                    box2_csys.transform.localPosition.x, Time.deltaTime * 5), box2.transform.localPosition.y, box2.transform.localPosition.z);
            }

            if (!Npc_Boss_Artillery.Dead && Npc_Boss_Artillery.Seeing)
            {
                Firing = true;
            }

            // Firing is never cleared after Start, so once set, only Dead hides the boxes. The
            // activation at the top of this method runs first and is undone here in the same
            // frame.
            if (Npc_Boss_Artillery.Dead || (!Npc_Boss_Artillery.Seeing && !Firing))
            {
                box1.gameObject.SetActive(false);
                box2.gameObject.SetActive(false);
            }
        }
    }
}
