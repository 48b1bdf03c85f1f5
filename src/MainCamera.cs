using UnityEngine;

/// <summary>
/// Drives a camera rig. The instance with MC_Num 1 follows the active character and plays a
/// pan-to-target-and-back sequence. Instances with MC_Num 0 or 1 pick an orthographic size from the
/// screen aspect ratio and a zoom step, and instance 1 also lays out the joystick and two UI
/// viewports for that ratio. Much of the state is static, so requests made through the static
/// members reach every instance.
/// </summary>
public class MainCamera : MonoBehaviour {
	/// <summary>
	/// Optional second camera; when assigned, it gets the same orthographic size as this one and
	/// has its BlackWhite_Shader switched together with this camera's.
	/// </summary>
	public GameObject Effect_Camera;
	public GameObject Map_Camera;
	public GameObject FrogRace_Camera;

	/// <summary>
	/// Width divided by height, read once in Start; e.g. 1920x1080 gives about 1.778. Every size
	/// and layout band below is chosen from this value, so a resolution change after Start does not
	/// move the camera into another band.
	/// </summary>
	float XY;
	float X;
	float Y;

	/// <summary>
	/// Scene references for the three selectable characters and the pet. They are copied into the
	/// private fields below only on the MC_Num 1 instance, the one that reads them.
	/// </summary>
	public GameObject Player_0;
	public GameObject Player_1;
	public GameObject Player_2;
	public GameObject Pet;
	GameObject Player_0_obj;
	GameObject Player_1_obj;
	GameObject Player_2_obj;
	GameObject Pet_obj;
	/// <summary>
	/// Position the camera follows this frame; when Game.User_Num is not 0, 1 or 2 it keeps last
	/// frame's value.
	/// </summary>
	Vector3 Tag_player_v3;

	/// <summary>
	/// True while a pan started by LookAtTag is running; the follow code clears it when the pan has
	/// come back to the character.
	/// </summary>
	public static bool Look_tag_on;
	/// <summary>
	/// Set once the camera has snapped onto the character at the start of a pan, so that snap
	/// happens once per sequence.
	/// </summary>
	bool Look_ReTurn;
	/// <summary>
	/// Seconds spent near the target; it only advances once the pan is within one unit of Tag_v3 on
	/// both axes.
	/// </summary>
	public static float Look_tag_timer;
	/// <summary>
	/// False during the outbound leg toward Tag_v3, true during the return leg toward the
	/// character.
	/// </summary>
	bool see_tag_on;
	/// <summary>
	/// World point the pan heads for, set by LookAtTag; only its x and y are read.
	/// </summary>
	public static Vector3 Tag_v3;
	/// <summary>
	/// Helper object that actually travels during a pan: it is rotated to face its goal and moved
	/// along its local up axis, and the camera copies its x and y.
	/// </summary>
	public GameObject look_move_obj;
	/// <summary>
	/// Z rotation in degrees that turns look_move_obj's up axis toward its current goal.
	/// </summary>
	float look_move_rot;

	/// <summary>
	/// Zoom step shared by all instances and saved under the PlayerPrefs key "MC_temp". It scales
	/// the orthographic size by 1 + MC_temp / 4, so -3 gives a quarter of the base size and 3 gives
	/// 1.75 times it.
	/// </summary>
	public static int MC_temp;
	/// <summary>
	/// Role of this instance: 1 follows and lays out controls, 0 or 1 has its orthographic size
	/// set, and any other value skips both.
	/// </summary>
	public int MC_Num;
	/// <summary>
	/// Reapply request read in LateUpdate; being public and static, it can be raised from anywhere
	/// to make the next LateUpdate reapply size and layout.
	/// </summary>
	public static bool ReTurn_on = false;
	/// <summary>
	/// Frame in which a reapply request was taken, so every instance applies it during that frame.
	/// </summary>
	static int ReTurn_frame = -1;

	/// <summary>
	/// Object carrying the EasyJoystick whose offset, zone radius, touch size and dead zone are set
	/// per aspect band.
	/// </summary>
	public GameObject EasyTouch_size;

	void Start ()
	{
		// Raising the shared request makes the first LateUpdate apply the size for the stored zoom
		// step; instances that start in the same frame share that one reapply.
		ReTurn_on = true;
		Look_tag_on = false;
		Look_ReTurn = false;
		see_tag_on = false;

		// Screen size is sampled once here. XY is a float division, so a 1080x1920 portrait screen
		// gives 0.5625.
		X = Screen.width;
		Y = Screen.height;
		XY = X / Y;

		// Only the follow camera caches its targets and loads the saved zoom step; a missing key
		// yields 0, the unscaled size.
		if (MC_Num == 1) {
			Player_0_obj = Player_0;
			Player_1_obj = Player_1;
			Player_2_obj = Player_2;
			Pet_obj = Pet;
			MC_temp = PlayerPrefs.GetInt ("MC_temp",0);
		}
        
		// Lays out joystick and viewports right away; the camera size itself waits for the reapply
		// pass in LateUpdate.
		ReTurnJoystickMap ();
        

        // The grayscale effect starts off on this camera and on Effect_Camera. LateUpdate turns it
        // on while Game.Dead holds, and nothing here turns it off again until Start runs.
        if (GetComponent<BlackWhite_Shader>() != null)
        {
            GetComponent<BlackWhite_Shader>().enabled = false;
        }
        if (Effect_Camera != null && Effect_Camera.GetComponent<BlackWhite_Shader>()!=null)
        {
            Effect_Camera.GetComponent<BlackWhite_Shader>().enabled = false;
        }
	}

	/// <summary>
	/// LateUpdate runs after every Update, so positions changed in Update this frame are already in
	/// place when the camera reads them.
	/// </summary>
	void LateUpdate () 
	{
        // Enables grayscale on every frame while Game.Dead holds; each component is looked up
        // again, and a missing one is skipped.
        if (Game.Dead)
        {
            if (GetComponent<BlackWhite_Shader>() !=null)
            {
                GetComponent<BlackWhite_Shader>().enabled = true;
            }
            if (Effect_Camera != null && Effect_Camera.GetComponent<BlackWhite_Shader>() != null)
            {
                Effect_Camera.GetComponent<BlackWhite_Shader>().enabled = true;
            }
        }
		//追踪
		if (MC_Num == 1) 
		{
			// Picks the follow point: slot 0 or 2 is the matching character, and slot 1 is its
			// character unless Game.Pet_UseSee_on is set, in which case it is the pet.
			switch(Game.User_Num)
			{
			case 0:
				Tag_player_v3 = Player_0_obj.transform.position;
				break;
			case 1:
				if(!Game.Pet_UseSee_on)
				{
					Tag_player_v3 = Player_1_obj.transform.position;
				}
				if(Game.Pet_UseSee_on)
				{
					Tag_player_v3 = Pet_obj.transform.position;
				}
				break;
			case 2:
				Tag_player_v3 = Player_2_obj.transform.position;
				break;
			}
			
			// Normal follow: the camera copies the target's x and y but keeps its own z, and the
			// helper is parked on the camera. Both pan flags are reset so the next LookAtTag
			// starts with a fresh snap and outbound leg.
			if(!Look_tag_on)
			{
				transform.position = new Vector3 (Tag_player_v3.x, Tag_player_v3.y, transform.position.z);
				look_move_obj.transform.position = transform.position;
				see_tag_on = false;
				Look_ReTurn = false;
			}
			
			// Pan sequence: snap to the character once, travel to Tag_v3, wait there, then travel
			// back to the character. The camera copies look_move_obj throughout.
			if(Look_tag_on)
			{
				// On the first pan frame the camera and helper jump to the character, so the
				// outbound leg starts from the character rather than from wherever the helper last
				// stood.
				if(!Look_ReTurn)
				{
					transform.position = new Vector3(Tag_player_v3.x,Tag_player_v3.y,transform.position.z);
					look_move_obj.transform.position = transform.position;
					Look_ReTurn = true;
				}

				if(!see_tag_on)
				{
					// Atan of dy/dx gives the line's angle in radians, and 57.29578 converts it to
					// degrees. The ±90 then turns the helper's up axis, which Translate moves
					// along, toward the goal. Example: helper at (0,0), Tag_v3 at (10,0): atan(0 /
					// -10) is 0, and dx is negative, so the rotation is -90, turning up (0,1) into
					// (1,0). With dx zero the division gives infinity, atan returns ±90, and the
					// result is 0 or 180, pointing straight up or down at the goal.
					look_move_rot = 57.29578f * Mathf.Atan((look_move_obj.transform.position.y - Tag_v3.y)/(look_move_obj.transform.position.x - Tag_v3.x));
					if(look_move_obj.transform.position.x - Tag_v3.x<0)
					{
						look_move_rot -= 90f;
					}else{
						look_move_rot += 90f;
					}
					look_move_obj.transform.localEulerAngles = new Vector3(0,0,look_move_rot);
					
					// Outside a 2x2 unit box around Tag_v3 the helper moves 40 units per second.
					// Inside it, the else-if adds this frame's time to Look_tag_timer. It ends the
					// outbound leg once 2 seconds have passed, or at once if UI_NpcSay.NpcSay_on
					// is false. The left operand runs first, so the timer advances even when the
					// NPC check alone would decide.
					if(look_move_obj.transform.position.x > Tag_v3.x + 1f || look_move_obj.transform.position.y > Tag_v3.y + 1f || look_move_obj.transform.position.x < Tag_v3.x - 1f || look_move_obj.transform.position.y < Tag_v3.y - 1f)
					{
						look_move_obj.transform.Translate(Vector3.up * Time.deltaTime * 40f);
					}else if((Look_tag_timer += Time.deltaTime) >= 2f || !UI_NpcSay.NpcSay_on)
					{
						Look_tag_timer = 0f;
						see_tag_on = true;
					}
					// The camera copies the helper's x and y on every frame of this leg, including
					// the frame the leg ends.
					transform.position = new Vector3(look_move_obj.transform.position.x,look_move_obj.transform.position.y,transform.position.z);
				}
				
				// Return leg: the same aiming math, but toward the live follow point, so a
				// character that moved during the pan is still reached.
				if(see_tag_on)
				{
					look_move_rot = 57.29578f * Mathf.Atan((look_move_obj.transform.position.y - Tag_player_v3.y)/(look_move_obj.transform.position.x - Tag_player_v3.x));
					if(look_move_obj.transform.position.x - Tag_player_v3.x<0)
					{
						look_move_rot -= 90f;
					}else{
						look_move_rot += 90f;
					}
					look_move_obj.transform.localEulerAngles = new Vector3(0,0,look_move_rot);
					
					// The return runs at 60 units per second. Within one unit on both axes the
					// sequence ends, and on the next frame the normal follow branch puts the
					// camera exactly on the character.
					if(look_move_obj.transform.position.x > Tag_player_v3.x + 1f || look_move_obj.transform.position.y > Tag_player_v3.y + 1f || look_move_obj.transform.position.x < Tag_player_v3.x - 1f || look_move_obj.transform.position.y < Tag_player_v3.y - 1f)
					{
						look_move_obj.transform.Translate(Vector3.up * Time.deltaTime * 60f);
					}else{
						Look_tag_on = false;
					}
					transform.position = new Vector3(look_move_obj.transform.position.x,look_move_obj.transform.position.y,transform.position.z);
				}
			}
		}

		// Limits the zoom step by game mode on every instance, every frame: -3 to 3 normally, -3
		// to -1 while Game.HumanFight_on holds, and -3 to -2 when Game.Safe_on is set. Example: a
		// saved 2 becomes -1 in a fight, a factor of 0.75.
		if (Game.Safe_on == false) {
			MC_temp = Mathf.Clamp (MC_temp, -3, 3);
			if (Game.HumanFight_on == true) {
					MC_temp = Mathf.Clamp (MC_temp, -3, -1);
			}
		}
		if (Game.Safe_on == true) {
			MC_temp = Mathf.Clamp (MC_temp, -3, -2);
		}

		if (ReTurn_on || ReTurn_frame == Time.frameCount) {
			ReTurnMainCamera ();
			ReTurnJoystickMap ();
			ReTurn_on = false;
			// Storing the frame after clearing the flag lets instances whose LateUpdate comes
			// later in this frame pass the check above even though ReTurn_on is now false.
			ReTurn_frame = Time.frameCount;
			// Saved only on a reapply, so the stored step is the value clamped for the mode active
			// at that moment.
			PlayerPrefs.SetInt ("MC_temp",MC_temp);
		}
	}

	/// <summary>
	/// Starts a pan toward V3 for the MC_Num 1 camera. Calling it mid-pan restarts the timer and
	/// retargets the outbound leg. It does not reset Look_ReTurn or see_tag_on, so a pan already
	/// returning keeps heading back to the character.
	/// </summary>
	public static void LookAtTag(Vector3 V3)
	{
		Look_tag_on = true;
		Look_tag_timer = 0f;
		Tag_v3 = V3;
	}

	/// <summary>
	/// Sets the orthographic size from a table of aspect-ratio bands, each with a base size
	/// multiplied by 1 + MC_temp / 4. The checks are separate ifs, not else-ifs, so when a ratio
	/// falls in several bands the last matching assignment in source order wins, and a ratio in no
	/// band leaves the size as it was.
	/// </summary>
	void ReTurnMainCamera()
	{
		// Instances with other MC_Num values keep their size, and their Effect_Camera is not
		// synced.
		if (MC_Num == 1 || MC_Num == 0) {
			// Landscape ratios from 1.65 upward all use base 5; e.g. 16:9 (about 1.778) with
			// MC_temp -1 gives 5 × 0.75 = 3.75.
			if (XY >= 1.95) {
				GetComponent<Camera> ().orthographicSize = 5f * (1 + MC_temp / 4f);
			}
			if (XY <= 1.95 && XY >= 1.9) {
				GetComponent<Camera> ().orthographicSize = 5f * (1 + MC_temp / 4f);
			}
			if (XY <= 1.9 && XY >= 1.85) {
				GetComponent<Camera> ().orthographicSize = 5f * (1 + MC_temp / 4f);
			}
			if (XY <= 1.85 && XY >= 1.8) {
				GetComponent<Camera> ().orthographicSize = 5f * (1 + MC_temp / 4f);
			}
			if (XY <= 1.8 && XY >= 1.65) {
				GetComponent<Camera> ().orthographicSize = 5f * (1 + MC_temp / 4f);
			}
			// Tall portrait bands use much larger bases; e.g. 9:16 (0.5625) lands in the 0.55–0.6
			// band, base 14.85, which MC_temp 0 leaves unchanged. Ratios below 0.3 or between 0.4
			// and 0.5 match no band here.
			if (XY <= 0.4 && XY >= 0.3) {
				GetComponent<Camera> ().orthographicSize = 26.83f * (1 + MC_temp / 4f);
			}
			if (XY <= 0.55 && XY >= 0.5) {
				GetComponent<Camera> ().orthographicSize = 17.12f * (1 + MC_temp / 4f);
			}
			if (XY <= 0.6 && XY >= 0.55) {
				GetComponent<Camera> ().orthographicSize = 14.85f * (1 + MC_temp / 4f);
			}
			if (XY <= 0.7 && XY >= 0.65) {
				GetComponent<Camera> ().orthographicSize = 13.3f * (1 + MC_temp / 4f);
			}
			if (XY <= 0.65 && XY >= 0.6) {
				GetComponent<Camera> ().orthographicSize = 14.09f * (1 + MC_temp / 4f);
			}
			// Narrow bands split 1.5–1.65 finely, and shared endpoints match two checks: exactly
			// 1.58 gets 5.55 here, then 5.9 from the next check, and keeps 5.9.
			if (XY <= 1.6 && XY >= 1.58) {
				GetComponent<Camera> ().orthographicSize = 5.55f * (1 + MC_temp / 4f);
			}
			if (XY <= 1.58 && XY >= 1.57) {
				GetComponent<Camera> ().orthographicSize = 5.9f * (1 + MC_temp / 4f);
			}
			if (XY <= 1.57 && XY >= 1.5) {
				GetComponent<Camera> ().orthographicSize = 5.66f * (1 + MC_temp / 4f);
			}
			if (XY <= 1.65 && XY >= 1.6) {
				GetComponent<Camera> ().orthographicSize = 5.39f * (1 + MC_temp / 4f);
			}
			if (XY <= 0.8 && XY >= 0.75) {
				GetComponent<Camera> ().orthographicSize = 11f * (1 + MC_temp / 4f);
			}
			if (XY <= 0.75 && XY >= 0.73) {
				GetComponent<Camera> ().orthographicSize = 11.7f * (1 + MC_temp / 4f);
			}
			if (XY <= 0.73 && XY >= 0.7) {
				GetComponent<Camera> ().orthographicSize = 12.47f * (1 + MC_temp / 4f);
			}
			// This 1.3–1.4 band is overlapped by the narrower bands further down: 1.33 gets 6.67
			// here, then 6.68 from the 1.3–1.35 check, which is the value kept.
			if (XY <= 1.4 && XY >= 1.3) {
				GetComponent<Camera> ().orthographicSize = 6.67f * (1 + MC_temp / 4f);
			}
			if (XY < 1.5 && XY >= 1.45) {
				GetComponent<Camera> ().orthographicSize = 5.95f * (1 + MC_temp / 4f);
			}
			if (XY < 1.45 && XY >= 1.42) {
				GetComponent<Camera> ().orthographicSize = 6.11f * (1 + MC_temp / 4f);
			}
			if (XY < 1.42 && XY >= 1.4) {
				GetComponent<Camera> ().orthographicSize = 6.22f * (1 + MC_temp / 4f);
			}
			if (XY <= 0.84 && XY >= 0.8) {
				GetComponent<Camera> ().orthographicSize = 9.35f * (1 + MC_temp / 4f);
			}
			if (XY <= 0.9 && XY >= 0.84) {
				GetComponent<Camera> ().orthographicSize = 10.32f * (1 + MC_temp / 4f);
			}
			if (XY <= 1f && XY >= 0.9) {
				GetComponent<Camera> ().orthographicSize = 9.11f * (1 + MC_temp / 4f);
			}
			if (XY <= 1.09 && XY >= 1f) {
				GetComponent<Camera> ().orthographicSize = 8.37f * (1 + MC_temp / 4f);
			}
			
			if (XY <= 1.1 && XY >= 1.09) {
				GetComponent<Camera> ().orthographicSize = 8.12f * (1 + MC_temp / 4f);
			}
			
			if (XY <= 1.15 && XY >= 1.1) {
				GetComponent<Camera> ().orthographicSize = 7.88f * (1 + MC_temp / 4f);
			}
			
			if (XY <= 1.18 && XY >= 1.15) {
				GetComponent<Camera> ().orthographicSize = 7.58f * (1 + MC_temp / 4f);
			}
			
			if (XY <= 1.22 && XY >= 1.18) {
				GetComponent<Camera> ().orthographicSize = 7.32f * (1 + MC_temp / 4f);
			}
			
			if (XY <= 1.25 && XY >= 1.22) {
				GetComponent<Camera> ().orthographicSize = 7.17f * (1 + MC_temp / 4f);
			}
			if (XY <= 1.3 && XY >= 1.25) {
				GetComponent<Camera> ().orthographicSize = 6.93f * (1 + MC_temp / 4f);
			}
			
			if (XY <= 1.35 && XY >= 1.3) {
				GetComponent<Camera> ().orthographicSize = 6.68f * (1 + MC_temp / 4f);
			}
			
			if (XY <= 1.4 && XY >= 1.35) {
				GetComponent<Camera> ().orthographicSize = 6.42f * (1 + MC_temp / 4f);
			}
			else {
				Debug.Log ("未设置的分辨率" + XY);
			}
			
			// Runs after every band check, so Effect_Camera gets whatever size this camera ended
			// with, zoom step included.
			if (Effect_Camera != null) {
				Effect_Camera.GetComponent<Camera> ().orthographicSize = GetComponent<Camera> ().orthographicSize;
			}
		}
	}

	/// <summary>
	/// Places the on-screen joystick and sets the two UIViewport sizes for the aspect band, acting
	/// only on the MC_Num 1 instance. As in the size table, each band is a separate if, so the last
	/// matching band's values stand, and a ratio in no band keeps the previous settings. Each band
	/// logs its own label, and several labels can appear in one call.
	/// </summary>
	void ReTurnJoystickMap()
	{
		// Widest landscape band; the narrower landscape bands below lower the joystick's x offset
		// from 80 toward 10 but keep its radius, touch and dead-zone sizes.
		if (XY >= 1.95 && MC_Num == 1) 
		{
			// EasyTouch_size, Map_Camera and FrogRace_Camera are dereferenced without a null check
			// in every band, so they need to be assigned on the MC_Num 1 camera.
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(80f,-10f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 80f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 4.4f;
			Debug.Log("-3");
		}
		if (XY <= 1.95 && XY >= 1.9 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(60f,-10f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 80f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 4.4f;
			Debug.Log("-2");
		}
		if (XY <= 1.9 && XY >= 1.85 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(50f,-10f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 80f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 4.4f;
			Debug.Log("-1");
		}
		if (XY <= 1.85 && XY >= 1.8 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(30f,-10f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 80f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 4.4f;
			Debug.Log("0");
		}
		if (XY <= 1.8 && XY >= 1.65 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(10f,-10f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 82f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 4.4f;
			Debug.Log("1");
		}
		// Portrait bands shrink the joystick, here to zone 34, touch 10 and dead zone 8, push it
		// far down with a -222 y offset, and give the viewports larger sizes.
		if (XY <= 0.4 && XY >= 0.3 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(0,-222);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 34f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 10f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 8f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 80f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 14f;
			Debug.Log("2");
		}
		if (XY <= 0.55 && XY >= 0.5 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(0,-222);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 34f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 10f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 8f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 80f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 14f;
			Debug.Log("3");
		}
		if (XY <= 0.6 && XY >= 0.55 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(0,-222);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 34f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 10f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 8f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 260f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 13.5f;
			Debug.Log("4");
		}
		if (XY <= 0.7 && XY >= 0.65 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(3,-205);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 13f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 10f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 220f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 11.6f;
			Debug.Log("5");
		}
		if (XY <= 0.65 && XY >= 0.6 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(3,-205);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 13f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 10f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 236f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 12.2f;
			Debug.Log("6");
		}
		// The 1.57–1.59 bands and the 1.3–1.4 band set no FrogRace_Camera size, so those ratios
		// keep its earlier value unless another matching band writes it.
		if (XY <= 1.59 && XY >= 1.58 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(5,-58f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 90f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 80f;
			Debug.Log("7");
		}
		if (XY <= 1.58 && XY >= 1.57 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(5,-58f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 90f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 80f;
			Debug.Log("8");
		}
		if (XY <= 1.57 && XY >= 1.5 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(5,-58f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 90f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 95f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 4.85f;
			Debug.Log("9");
		}
		if (XY <= 1.65 && XY >= 1.59 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(5,-58f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 90f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 90f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 4.85f;
			Debug.Log("10");
		}
		if (XY <= 0.8 && XY >= 0.75 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(0,-190f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 46f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 16f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 10f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 191f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 10.2f;
			Debug.Log("11");
		}
		if (XY <= 0.75 && XY >= 0.73 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(0,-190f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 46f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 16f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 10f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 191f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 10.4f;
			Debug.Log("12");
		}
		if (XY <= 0.73 && XY >= 0.7 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(0,-190f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 46f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 16f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 10f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 80f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 10.6f;
			Debug.Log("13");
		}
		// Overlapped by the 1.3–1.35 and 1.35–1.4 bands below, which run later and overwrite it:
		// e.g. 1.33 ends with dead zone 20 rather than 16, and gets FrogRace size 6.
		if (XY <= 1.4 && XY >= 1.3 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(5,-110f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 16f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 108f;
			Debug.Log("14");
		}
		if (XY < 1.5 && XY >= 1.45 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(5,-80f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 16f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 100f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 5.3f;
			Debug.Log("15");
		}
		if (XY < 1.45 && XY >= 1.42 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(5,-90f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 16f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 100f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 5.5f;
			Debug.Log("16");
		}
		if (XY < 1.42 && XY >= 1.4 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(5,-100f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 16f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 80f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 5.6f;
			Debug.Log("17");
		}
		if (XY <= 0.84 && XY >= 0.8 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(2,-174f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 48f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 18f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 16f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 80f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 9.2f;
			Debug.Log("18");
		}
		if (XY <= 0.9 && XY >= 0.84 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(2,-160f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 54f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 18f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 16f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 173f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 9f;
			Debug.Log("19");
		}
		if (XY <= 1f && XY >= 0.9 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(3,-146f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 56f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 18f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 16f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 155f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 8.4f;
			Debug.Log("20");
		}
		
		// Near-square ratios: from 1.0 upward the zone radius returns to 100. The joystick's y
		// offset rises step by step from -214 to -100 as the screen widens toward 1.4.
		if (XY <= 1.09 && XY >= 1f && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(3,-214f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 140f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 7.6f;
			Debug.Log("21");
		}
		
		if (XY <= 1.1 && XY >= 1.09 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(8f,-205f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 36f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 80f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 7f;
			Debug.Log("22");
		}
		
		if (XY <= 1.15 && XY >= 1.1 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(8f,-185f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 36f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 128f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 6.8f;
			Debug.Log("23");
		}
		
		if (XY <= 1.18 && XY >= 1.15 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(5f,-170f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 36f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 128f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 6.6f;
			Debug.Log("24");
		}

		if (XY <= 1.22 && XY >= 1.18 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(5f,-160f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 36f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 118f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 6.4f;
			Debug.Log("25");
		}

		if (XY <= 1.25 && XY >= 1.22 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(3f,-144f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 80f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 6.4f;
			Debug.Log("26");
		}

		if (XY <= 1.3 && XY >= 1.25 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(5f,-130f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 115f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 6.2f;
			Debug.Log("27");
		}

		if (XY <= 1.35 && XY >= 1.3 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(5f,-110f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 108f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 6f;
			Debug.Log("28");
		}
	
		if (XY <= 1.4 && XY >= 1.35 && MC_Num == 1)
		{
			EasyTouch_size.GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(5f,-100f);
			EasyTouch_size.GetComponent<EasyJoystick>().ZoneRadius = 100f;
			EasyTouch_size.GetComponent<EasyJoystick>().TouchSize = 40f;
			EasyTouch_size.GetComponent<EasyJoystick>().deadZone = 20f;
			Map_Camera.GetComponent<UIViewport>().fullSize = 108f;
			FrogRace_Camera.GetComponent<UIViewport>().fullSize = 5.6f;
			Debug.Log("29");
		}
	}
}
