/*
 * Runs one object in a tunnel puzzle of up to nine groups: objects with Obj_Num up to 4 act as
 * trigger pads, and objects numbered 5 to 8 act as sliding doors. Start picks a side from
 * Game.OutDian_Num and snaps each door to its open or shut height, with a green or red clip to
 * match. When the player enters a pad, it sets one of its group's two static flags in
 * Map_MonsterTunnel2, chosen by comparing Obj_Num with Colse_Num. LateUpdate reads those shared
 * flags each frame and recolours every pad of the group and slides its doors open or shut, unless
 * UI_fire.UI_open is set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each instance belongs to one group (ID_Num) and plays one role (Obj_Num). Pads and doors never
/// reference each other directly; they coordinate only through the static flags on
/// Map_MonsterTunnel2.
/// </summary>
public class Map_MonsterTunnel2_door : MonoBehaviour {
	/// <summary>
	/// Side selector fixed in Start: 0 when Game.OutDian_Num is 58, otherwise 1. It decides which
	/// door pair begins open and which pair slides shut after a wrong pad.
	/// </summary>
	private int LeftOrRight;
	/// <summary>
	/// Group number from 1 to 9 that chooses which ID_n_on / ID_n_out flag pair this object writes
	/// and reacts to; any other value makes LateUpdate and OnTriggerEnter2D do nothing.
	/// </summary>
	public int ID_Num;
	/// <summary>
	/// Role number: values up to 4 make this a pad that reacts to the player and uses door_an; 5 to
	/// 8 make it a door that Start and LateUpdate place and move; every branch ignores other
	/// values.
	/// </summary>
	public int Obj_Num;
	/// <summary>
	/// Compared with Obj_Num when a pad is entered: if they are equal, the group's out flag is set;
	/// if they differ, its on flag and the error flag are set. Only pads (Obj_Num up to 4) read it.
	/// </summary>
	public int Colse_Num;
	/// <summary>
	/// Animator used only by pads; LateUpdate gives it the land_green or land_red clip.
	/// </summary>
	public Animator door_an;
	/// <summary>
	/// door_an1 to door_an5 are used only by doors (Obj_Num 5 to 8). Each door branch calls Play on
	/// all five with no null check, so a door needs all five assigned.
	/// </summary>
	public Animator door_an1;
	public Animator door_an2;
	public Animator door_an3;
	public Animator door_an4;
	public Animator door_an5;

	/// <summary>
	/// Sets the starting layout once. It picks the side, then puts a door at its open (y ±7) or
	/// shut (y ±2.52) height and gives all five animators the matching colour. Pads pass through
	/// unchanged.
	/// </summary>
	void Start () {
		// Only the exact value 58 selects side 0. The two ifs are complementary, so exactly one
		// assignment runs.
		if (Game.OutDian_Num ==58) {
			LeftOrRight=0;
		}
		if (Game.OutDian_Num !=58) {
			LeftOrRight=1;
		}
		// Side 0 starts doors 5 and 6 open and doors 7 and 8 shut; side 1 swaps the two pairs. For
		// example, door 7 on side 0 sits at y 2.52 in red, but on side 1 it sits at y 7 in green.
		switch (LeftOrRight) {
			case 0:
				// Obj_Num values outside 5 to 8, including every pad, match no case and keep their
				// scene position.
				switch (Obj_Num) {
					case 5:
						// Writes the world position, keeping x and forcing z to -0.5. Upper doors
						// (5 and 7) use positive heights and lower doors (6 and 8) use the
						// mirrored negative ones.
						transform.position = new Vector3(transform.position.x, 7f ,-0.5f);
						door_an1.Play("MonsterTunnel2_door_green");
						door_an2.Play("MonsterTunnel2_door_green");
						door_an3.Play("MonsterTunnel2_door_green");
						door_an4.Play("MonsterTunnel2_door_green");
						door_an5.Play("MonsterTunnel2_door_green");
					break;
					case 6:
						// Door 6 mirrors door 5 below the axis: open at y -7.
						transform.position = new Vector3(transform.position.x, -7f ,-0.5f);
						door_an1.Play("MonsterTunnel2_door_green");
						door_an2.Play("MonsterTunnel2_door_green");
						door_an3.Play("MonsterTunnel2_door_green");
						door_an4.Play("MonsterTunnel2_door_green");
						door_an5.Play("MonsterTunnel2_door_green");
					break;
					case 7:
						// Door 7 starts at the shut upper height 2.52 with red clips; side 1 opens
						// this pair instead.
						transform.position = new Vector3(transform.position.x, 2.52f ,-0.5f);
						door_an1.Play("MonsterTunnel2_door_red");
						door_an2.Play("MonsterTunnel2_door_red");
						door_an3.Play("MonsterTunnel2_door_red");
						door_an4.Play("MonsterTunnel2_door_red");
						door_an5.Play("MonsterTunnel2_door_red");
					break;
					case 8:
						// Door 8 mirrors door 7 at -2.52, shut and red.
						transform.position = new Vector3(transform.position.x, -2.52f ,-0.5f);
						door_an1.Play("MonsterTunnel2_door_red");
						door_an2.Play("MonsterTunnel2_door_red");
						door_an3.Play("MonsterTunnel2_door_red");
						door_an4.Play("MonsterTunnel2_door_red");
						door_an5.Play("MonsterTunnel2_door_red");
					break;
				}
			break;
			case 1:
				// Side 1 inverts the table above, so a door's start state depends on both Obj_Num
				// and the side, not on Obj_Num alone.
				switch (Obj_Num) {
					case 5:
						// Door 5 starts shut here. After a wrong pad, LateUpdate moves only doors
						// 7 and 8 on this side, so door 5 simply stays at 2.52.
						transform.position = new Vector3(transform.position.x, 2.52f ,-0.5f);
						door_an1.Play("MonsterTunnel2_door_red");
						door_an2.Play("MonsterTunnel2_door_red");
						door_an3.Play("MonsterTunnel2_door_red");
						door_an4.Play("MonsterTunnel2_door_red");
						door_an5.Play("MonsterTunnel2_door_red");
					break;
					case 6:
						transform.position = new Vector3(transform.position.x, -2.52f ,-0.5f);
						door_an1.Play("MonsterTunnel2_door_red");
						door_an2.Play("MonsterTunnel2_door_red");
						door_an3.Play("MonsterTunnel2_door_red");
						door_an4.Play("MonsterTunnel2_door_red");
						door_an5.Play("MonsterTunnel2_door_red");
					break;
					case 7:
						// Door 7 starts open at y 7, the same height every door 5 or 7 is driven
						// to when the group's out flag is set.
						transform.position = new Vector3(transform.position.x, 7f ,-0.5f);
						door_an1.Play("MonsterTunnel2_door_green");
						door_an2.Play("MonsterTunnel2_door_green");
						door_an3.Play("MonsterTunnel2_door_green");
						door_an4.Play("MonsterTunnel2_door_green");
						door_an5.Play("MonsterTunnel2_door_green");
					break;
					case 8:
						// Door 8 starts open at -7, mirroring door 7.
						transform.position = new Vector3(transform.position.x, -7f ,-0.5f);
						door_an1.Play("MonsterTunnel2_door_green");
						door_an2.Play("MonsterTunnel2_door_green");
						door_an3.Play("MonsterTunnel2_door_green");
						door_an4.Play("MonsterTunnel2_door_green");
						door_an5.Play("MonsterTunnel2_door_green");
					break;
				}
			break;
		}
	}

	/// <summary>
	/// Per-frame logic lives in LateUpdate; this method has no body.
	/// </summary>
	void Update () {
	}

	/// <summary>
	/// Turns the group's shared flags into visuals each frame. The out flag greens the pads and
	/// slowly opens every door of the group. The on flag without out reddens the pads and quickly
	/// shuts the pair that started open on this side. With both flags false nothing moves, so a
	/// door stays wherever it last stopped.
	/// </summary>
	void LateUpdate () {
		// While UI_fire.UI_open is true the whole update is skipped, so doors freeze mid-slide and
		// resume from that height when the flag clears. Time.deltaTime is not accumulated across
		// the pause.
		if (!UI_fire.UI_open) {
			// The nine cases below differ only in which ID_n_out / ID_n_on pair they read. Each
			// case checks out first, then on guarded by !out, so at most one of the two blocks
			// runs per frame.
			switch (ID_Num) {
				case 1:
					// Success state for group 1: every door in the group, on either side, heads to
					// its open height.
					if (Map_MonsterTunnel2.ID_1_out) {
						// Every pad in the group turns green together, not just the one that was
						// stepped on, because each pad reads the same static flag.
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_green");
						}
						// Unlike the shut branch, this switch ignores LeftOrRight, so doors that
						// started shut also open.
						switch (Obj_Num) {
							case 5:
								// MoveTowards steps y by at most 3 units per second and does not
								// overshoot. From the shut height 2.52 to 7 is 4.48 units. At 60
								// frames per second (about 0.0167 s each) the door moves 0.05 per
								// frame and arrives after about 1.5 s; a door already at 7 stays
								// there.
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 6:
								// Lower door 6 heads to -7 at the same 3 units per second.
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 7:
								// Door 7 shares door 5's open height of 7; which of them started
								// open depends only on the side.
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 8:
								// Door 8 shares door 6's target of -7. A door starting at -2.52
								// covers the same 4.48 units in about 1.5 s.
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
						}
					}
					// Failure state for group 1, entered only while the out flag is still false.
					// If both flags were ever true, the open branch above wins.
					if (Map_MonsterTunnel2.ID_1_on && !Map_MonsterTunnel2.ID_1_out) {
						if (Obj_Num<=4) {
							// Pads in group 1 switch to the red land clip together.
							door_an.Play("MonsterTunnel2_land_red");
						}
						// Only the pair that Start left open on this side is moved. The other pair
						// has no case and keeps its shut height from Start.
						switch (LeftOrRight) {
							case 0:
								switch (Obj_Num) {
									case 5:
										// Shutting runs five times faster than opening, at 15
										// units per second. From 7 to 2.52 (4.48 units) at 60 fps
										// the step is 0.25 per frame, so the door arrives in about
										// 18 frames, roughly 0.3 s.
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 6:
										// Door 6 on side 0 closes from -7 up to -2.52 at the same
										// rate.
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
							// On side 1 the roles swap: doors 7 and 8 started open, so they are
							// the ones closed here.
							case 1:
								switch (Obj_Num) {
									case 7:
										// Door 7 closes from 7 to 2.52, with all five animators
										// switched to red.
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 8:
										// Door 8 closes to -2.52, mirroring door 7.
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
						}
					}
				break;
				case 2:
					// Group 2 repeats group 1 against ID_2_out. A pad affects only objects with
					// the same ID_Num, so pads and doors that work together must share it in the
					// scene.
					if (Map_MonsterTunnel2.ID_2_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_green");
						}
						// As in every group, the open branch covers all four door numbers
						// regardless of side.
						switch (Obj_Num) {
							case 5:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 6:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 7:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 8:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
						}
					}
					// Within this component, only OnTriggerEnter2D sets ID_2_on, and only when a
					// pad's Obj_Num differs from its Colse_Num.
					if (Map_MonsterTunnel2.ID_2_on && !Map_MonsterTunnel2.ID_2_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_red");
						}
						// Side 0 moves only doors 5 and 6; doors 7 and 8 of group 2 match no case
						// and remain shut from Start.
						switch (LeftOrRight) {
							case 0:
								switch (Obj_Num) {
									case 5:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 6:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
							case 1:
								switch (Obj_Num) {
									case 7:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 8:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
						}
					}
				break;
				case 3:
					// Group 3 worked trace: a pad with ID_Num 3, Obj_Num 2 and Colse_Num 2 is
					// entered, which sets ID_3_out. From the next LateUpdate, every group-3 pad
					// plays land_green and every group-3 door slides to ±7.
					if (Map_MonsterTunnel2.ID_3_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_green");
						}
						// Doors 5 and 7 target +7 and doors 6 and 8 target -7, at 3 units per
						// second.
						switch (Obj_Num) {
							case 5:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 6:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 7:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 8:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
						}
					}
					// Group 3 mismatch trace: if that pad had Colse_Num 3, ID_3_on is set instead
					// and the pads go red. On side 0 doors 5 and 6 slide shut; on side 1 doors 7
					// and 8 do.
					if (Map_MonsterTunnel2.ID_3_on && !Map_MonsterTunnel2.ID_3_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_red");
						}
						// The side read here is the value Start fixed, so changing
						// Game.OutDian_Num after Start does not change which pair closes.
						switch (LeftOrRight) {
							case 0:
								switch (Obj_Num) {
									case 5:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 6:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
							case 1:
								switch (Obj_Num) {
									case 7:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 8:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
						}
					}
				break;
				case 4:
					// Group 4: out is checked before on, and the on block requires !out, so a
					// group whose out flag is set never shows the red branch in the same frame.
					if (Map_MonsterTunnel2.ID_4_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_green");
						}
						// Every door (5 to 8) gets the green clip on its five animators on each
						// frame the out flag holds, not only on the first frame.
						switch (Obj_Num) {
							case 5:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 6:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 7:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 8:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
						}
					}
					// Group 4 failure branch. It reruns every frame while ID_4_on stays true, so a
					// door pushed away from the shut height is driven back at 15 units per second.
					if (Map_MonsterTunnel2.ID_4_on && !Map_MonsterTunnel2.ID_4_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_red");
						}
						// Doors 5 and 6 close only when this instance's side is 0; the side-1 pair
						// follows below.
						switch (LeftOrRight) {
							case 0:
								switch (Obj_Num) {
									case 5:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 6:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
							case 1:
								// Doors 7 and 8 close only on side 1; on side 0 Start already left
								// them shut.
								switch (Obj_Num) {
									case 7:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 8:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
						}
					}
				break;
				case 5:
					// Group 5: when ID_5_out and ID_5_on are both false, neither block runs and
					// the group's doors keep their current height. This method never restores the
					// Start layout.
					if (Map_MonsterTunnel2.ID_5_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_green");
						}
						// Only x is kept from the current local position; z is forced to -0.5 on
						// every step.
						switch (Obj_Num) {
							case 5:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 6:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 7:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 8:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
						}
					}
					// Group 5 failure: the red pad clip and the fast close both follow from
					// ID_5_on alone, whichever pad in the group was stepped on.
					if (Map_MonsterTunnel2.ID_5_on && !Map_MonsterTunnel2.ID_5_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_red");
						}
						// Each side case lists two doors. A side-1 door 5 or 6 falls through and
						// keeps its Start height.
						switch (LeftOrRight) {
							case 0:
								switch (Obj_Num) {
									case 5:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 6:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
							case 1:
								switch (Obj_Num) {
									case 7:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 8:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
						}
					}
				break;
				case 6:
					// Group 6: door objects (Obj_Num 5 to 8) never satisfy Obj_Num <= 4, so
					// door_an is never touched on them, and pads never reach the door switches.
					if (Map_MonsterTunnel2.ID_6_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_green");
						}
						// Open targets for group 6 are the same ±7 heights used in every other
						// group.
						switch (Obj_Num) {
							case 5:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 6:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 7:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 8:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
						}
					}
					// Group 6 failure branch. Closing at 15 against opening at 3 means a shut
					// takes about a fifth of the time of an open over the same 4.48 units.
					if (Map_MonsterTunnel2.ID_6_on && !Map_MonsterTunnel2.ID_6_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_red");
						}
						switch (LeftOrRight) {
							case 0:
								switch (Obj_Num) {
									case 5:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 6:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
							case 1:
								switch (Obj_Num) {
									case 7:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 8:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
						}
					}
				break;
				case 7:
					// Group 7 timing at 30 frames per second: deltaTime is about 0.033, so an
					// opening door moves about 0.1 per frame and reaches ±7 from ±2.52 in about 45
					// frames.
					if (Map_MonsterTunnel2.ID_7_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_green");
						}
						// There is no side check here: a group's success opens both pairs, so
						// after a correct pad all four doors of group 7 end at ±7.
						switch (Obj_Num) {
							case 5:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 6:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 7:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 8:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
						}
					}
					// Group 7 at 30 fps: a closing step is about 0.5 per frame, so 4.48 units take
					// about 9 frames.
					if (Map_MonsterTunnel2.ID_7_on && !Map_MonsterTunnel2.ID_7_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_red");
						}
						switch (LeftOrRight) {
							case 0:
								switch (Obj_Num) {
									case 5:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 6:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
							case 1:
								switch (Obj_Num) {
									case 7:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 8:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
						}
					}
				break;
				case 8:
					// Group 8 reads ID_8_out with an unchanged structure. To keep the groups
					// consistent, an edit to one group's block has to be repeated in all nine.
					if (Map_MonsterTunnel2.ID_8_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_green");
						}
						switch (Obj_Num) {
							case 5:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 6:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 7:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 8:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
						}
					}
					// Group 8 failure branch, reached only while ID_8_out is false. The pad's red
					// clip plays even on a side where no door of the group is moved.
					if (Map_MonsterTunnel2.ID_8_on && !Map_MonsterTunnel2.ID_8_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_red");
						}
						// On side 0, only doors 5 and 6 of group 8 move toward ±2.52.
						switch (LeftOrRight) {
							case 0:
								switch (Obj_Num) {
									case 5:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 6:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
							case 1:
								switch (Obj_Num) {
									case 7:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 8:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
						}
					}
				break;
				case 9:
					// Group 9 is the last handled. An ID_Num below 1 or above 9 matches no case,
					// and the object stays inert here.
					if (Map_MonsterTunnel2.ID_9_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_green");
						}
						switch (Obj_Num) {
							case 5:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 6:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 7:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
							case 8:
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-7f,Time.deltaTime *3f),-0.5f);
								door_an1.Play("MonsterTunnel2_door_green");
								door_an2.Play("MonsterTunnel2_door_green");
								door_an3.Play("MonsterTunnel2_door_green");
								door_an4.Play("MonsterTunnel2_door_green");
								door_an5.Play("MonsterTunnel2_door_green");
							break;
						}
					}
					// Group 9 failure branch, with the same speeds and heights as the others: shut
					// doors settle at ±2.52.
					if (Map_MonsterTunnel2.ID_9_on && !Map_MonsterTunnel2.ID_9_out) {
						if (Obj_Num<=4) {
							door_an.Play("MonsterTunnel2_land_red");
						}
						switch (LeftOrRight) {
							case 0:
								switch (Obj_Num) {
									case 5:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 6:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
							case 1:
								switch (Obj_Num) {
									case 7:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
									case 8:
										transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y ,-2.52f,Time.deltaTime *15f),-0.5f);
										door_an1.Play("MonsterTunnel2_door_red");
										door_an2.Play("MonsterTunnel2_door_red");
										door_an3.Play("MonsterTunnel2_door_red");
										door_an4.Play("MonsterTunnel2_door_red");
										door_an5.Play("MonsterTunnel2_door_red");
									break;
								}
							break;
						}
					}
				break;
			}
		}
	}

	/// <summary>
	/// Runs when another 2D collider enters this object's trigger. It is the only place in this
	/// component that sets the shared group flags, and the first qualifying entry into any pad of a
	/// group decides that group's outcome.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other) {
		// Colliders without the Player tag are ignored.
		if (other.CompareTag ("Player")) {
			// Only pads record an outcome; a door, or any object with Obj_Num above 4, ignores the
			// player.
			if (Obj_Num<=4) {
				// Each case mirrors the others with its own ID_n flags; an ID_Num outside 1 to 9
				// records nothing.
				switch (ID_Num) {
					case 1:
						// Once either flag of the group is true, later entries into any pad of
						// group 1 change nothing, so the first pad entered locks the result.
						if (!Map_MonsterTunnel2.ID_1_on && !Map_MonsterTunnel2.ID_1_out) {
							// Match case: for example, Obj_Num 3 with Colse_Num 3 sets ID_1_out,
							// which LateUpdate turns into green pads and opening doors.
							if (Obj_Num==Colse_Num) {
								Map_MonsterTunnel2.ID_1_out=true;
							}
							// The two ifs are complementary, so each accepted entry sets exactly
							// one flag.
							if (Obj_Num!=Colse_Num) {
								// Mismatch case: for example, Obj_Num 1 with Colse_Num 3 sets
								// ID_1_on, which leads LateUpdate to red pads and a closing door
								// pair.
								Map_MonsterTunnel2.ID_1_on=true;
								// Also raises UI_fire's error flag. The flag is set, not toggled,
								// and nothing in this component clears it.
								UI_fire.Say_error_on=true;
							}
						}
					break;
					case 2:
						// Group 2 guard: both flags must still be false.
						if (!Map_MonsterTunnel2.ID_2_on && !Map_MonsterTunnel2.ID_2_out) {
							if (Obj_Num==Colse_Num) {
								Map_MonsterTunnel2.ID_2_out=true;
							}
							if (Obj_Num!=Colse_Num) {
								Map_MonsterTunnel2.ID_2_on=true;
								UI_fire.Say_error_on=true;
							}
						}
					break;
					case 3:
						// Group 3 follows the same first-entry rule with the ID_3 flags.
						if (!Map_MonsterTunnel2.ID_3_on && !Map_MonsterTunnel2.ID_3_out) {
							if (Obj_Num==Colse_Num) {
								Map_MonsterTunnel2.ID_3_out=true;
							}
							if (Obj_Num!=Colse_Num) {
								Map_MonsterTunnel2.ID_3_on=true;
								UI_fire.Say_error_on=true;
							}
						}
					break;
					case 4:
						// Group 4 flags are written once per group and read in LateUpdate by every
						// object with ID_Num 4.
						if (!Map_MonsterTunnel2.ID_4_on && !Map_MonsterTunnel2.ID_4_out) {
							if (Obj_Num==Colse_Num) {
								Map_MonsterTunnel2.ID_4_out=true;
							}
							if (Obj_Num!=Colse_Num) {
								Map_MonsterTunnel2.ID_4_on=true;
								UI_fire.Say_error_on=true;
							}
						}
					break;
					case 5:
						// Group 5: once ID_5_on is true, entering another pad cannot change the
						// result to out.
						if (!Map_MonsterTunnel2.ID_5_on && !Map_MonsterTunnel2.ID_5_out) {
							if (Obj_Num==Colse_Num) {
								Map_MonsterTunnel2.ID_5_out=true;
							}
							if (Obj_Num!=Colse_Num) {
								Map_MonsterTunnel2.ID_5_on=true;
								UI_fire.Say_error_on=true;
							}
						}
					break;
					case 6:
						// Group 6: the comparison uses the pad's own Obj_Num against its own
						// Colse_Num, so each pad carries its answer in its own field values.
						if (!Map_MonsterTunnel2.ID_6_on && !Map_MonsterTunnel2.ID_6_out) {
							if (Obj_Num==Colse_Num) {
								Map_MonsterTunnel2.ID_6_out=true;
							}
							if (Obj_Num!=Colse_Num) {
								Map_MonsterTunnel2.ID_6_on=true;
								UI_fire.Say_error_on=true;
							}
						}
					break;
					case 7:
						if (!Map_MonsterTunnel2.ID_7_on && !Map_MonsterTunnel2.ID_7_out) {
							if (Obj_Num==Colse_Num) {
								Map_MonsterTunnel2.ID_7_out=true;
							}
							if (Obj_Num!=Colse_Num) {
								Map_MonsterTunnel2.ID_7_on=true;
								UI_fire.Say_error_on=true;
							}
						}
					break;
					case 8:
						// Group 8 follows the same first-entry rule; the red or green result
						// depends only on this pad's two numbers.
						if (!Map_MonsterTunnel2.ID_8_on && !Map_MonsterTunnel2.ID_8_out) {
							if (Obj_Num==Colse_Num) {
								Map_MonsterTunnel2.ID_8_out=true;
							}
							if (Obj_Num!=Colse_Num) {
								Map_MonsterTunnel2.ID_8_on=true;
								UI_fire.Say_error_on=true;
							}
						}
					break;
					case 9:
						// Group 9 is the last case; entering a pad with a larger ID_Num records
						// nothing.
						if (!Map_MonsterTunnel2.ID_9_on && !Map_MonsterTunnel2.ID_9_out) {
							if (Obj_Num==Colse_Num) {
								Map_MonsterTunnel2.ID_9_out=true;
							}
							if (Obj_Num!=Colse_Num) {
								Map_MonsterTunnel2.ID_9_on=true;
								// As in every group, a wrong pad raises the error flag alongside
								// its on flag.
								UI_fire.Say_error_on=true;
							}
						}
					break;
				}
			}
		}
	}
}
