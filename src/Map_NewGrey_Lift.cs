using UnityEngine;
public class Map_NewGrey_Lift : MonoBehaviour {
    public Animator lightbian1,lightbian2;
    // Use this for initialization
    void Start () { 
    } 
	
	// Update is called once per frame
	void Update () {
	
	}
    // Stepping into the lift car opens its floor panel; the car belongs to the grey building (town 30), whose floors
    // the panel maps, whichever floor it is entered from.
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player")) { Game.InLift_on = true; Game.UI_Town_Num = 30; UI_Scene_Lift.ReTurn = true; }
    }
    void LateUpdate()
    {
        if (UI_Scene_Lift.Running == true)
        {
            // Equal floors take this branch.
            if (UI_Scene_Lift.F_num_before >= UI_Scene_Lift.F_num)
            {
                lightbian1.Play("NewGrey_lift_lightbian_on1");
                lightbian2.Play("NewGrey_lift_lightbian_on1");
                // Speed grows with the square of the floor difference. A difference of 2 gives 0.5
                // + 4 * 0.05 = 0.7.
                lightbian1.speed = 0.5f + (UI_Scene_Lift.F_num_before - UI_Scene_Lift.F_num) * (UI_Scene_Lift.F_num_before - UI_Scene_Lift.F_num) * 0.05f;
                lightbian2.speed = 0.5f + (UI_Scene_Lift.F_num_before - UI_Scene_Lift.F_num) * (UI_Scene_Lift.F_num_before - UI_Scene_Lift.F_num) * 0.05f;
            }
            if (UI_Scene_Lift.F_num_before < UI_Scene_Lift.F_num)
            {
                lightbian1.Play("NewGrey_lift_lightbian_on");
                lightbian2.Play("NewGrey_lift_lightbian_on");
                lightbian1.speed = 0.5f + (UI_Scene_Lift.F_num - UI_Scene_Lift.F_num_before) * (UI_Scene_Lift.F_num - UI_Scene_Lift.F_num_before) * 0.05f;
                lightbian2.speed = 0.5f + (UI_Scene_Lift.F_num - UI_Scene_Lift.F_num_before) * (UI_Scene_Lift.F_num - UI_Scene_Lift.F_num_before) * 0.05f;
            }
            GetComponent<AudioSource>().mute = false;
        }
        // While the lift is idle, the lights play the off clip and the sound is muted every frame.
        if (UI_Scene_Lift.Running == false)
        {
            lightbian1.Play("NewGrey_lift_lightbian_off");
            lightbian2.Play("NewGrey_lift_lightbian_off"); 
            GetComponent<AudioSource>().mute = true;
        }
    }
}
