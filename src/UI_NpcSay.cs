/*
 * Runs a paged NPC dialogue panel. A conversation id (NpcSay_Num) and a step counter (SayNum) pick
 * the portrait sprite, the text and an optional two-way choice, and the same step code also saves
 * quest progress to PlayerPrefs, changes team and pet state, spawns prefabs and starts scene
 * changes. All instances share the three statics. The instance with Num 0 draws the current step
 * in LateUpdate, while instances with other Num values act as buttons whose OnClick moves SayNum.
 * Nothing here sets NpcSay_on to true, so a talk starts when it is set from outside; it ends when
 * a step sets it false, and the next LateUpdate resets the shared state and hides the panel. A
 * step's code runs on every frame while it is current, so one-time effects are guarded by latches
 * or by checking and then moving on a saved value.
 */
using UnityEngine;
public class UI_NpcSay : MonoBehaviour {
	/// <summary>
	/// Once-only latch for the close-down block. It is set when the reset has run, so the reset
	/// runs only on the first idle frame after NpcSay_on turns false. It is cleared on every open
	/// frame, so the end of the next talk resets again.
	/// </summary>
	private bool ReTurn;
	/// <summary>
	/// Role of this instance. With 0 it draws and runs the dialogue script in LateUpdate. With 1 to
	/// 4, OnClick adds 1, 100 or 200 to SayNum, or sets it to 10000, and LateUpdate only works on
	/// this object's UIButton. Any other value makes OnClick change nothing, but LateUpdate still
	/// reaches for a UIButton on this object.
	/// </summary>
	public int Num;
	/// <summary>
	/// Captions of the two choice buttons. A step that offers a choice writes both, and the drawing
	/// instance wipes both on every frame with no choice pending.
	/// </summary>
	public UILabel label_xuan1;
	public UILabel label_xuan2;
	/// <summary>
	/// True while a two-way choice is pending. Only the Num 0 instance acts on it: it hides
	/// Button_Next and shows both choice buttons. The step that handles the answer, or the
	/// close-down, clears it again.
	/// </summary>
	bool Xuan_on;
	/// <summary>
	/// Next and the two choice buttons are swapped every frame from Xuan_on, so a step only sets
	/// the flag and never touches the buttons itself.
	/// </summary>
	public UIButton Button_Next;
	public UIButton Button_Xuan1;
	public UIButton Button_Xuan2;
	/// <summary>
	/// Extra button that only the companion talks 9044, 9045, 9046 and 9051 activate, on the step
	/// where they offer their choice. It is hidden on every frame with no choice pending and at
	/// close-down. Those four talks are the only ones with a step 10000, the value OnClick writes
	/// for Num 4.
	/// </summary>
	public GameObject Button_TabOff;

	/// <summary>
	/// Static flag for an open talk, shared by every instance. Nothing in this class sets it true.
	/// The steps that end a talk set it false, and that hands control to the close-down on the next
	/// frame.
	/// </summary>
	public static bool NpcSay_on=false;
	/// <summary>
	/// Static conversation id for the outer switch. Ids handled here are 0 to 18, 9001 to 9008,
	/// 9010 to 9067, 10000 to 10006, 20001 to 20028 and 100001 to 100057. An id with no case leaves
	/// the panel text as it was, and no step ever closes it.
	/// </summary>
	public static int NpcSay_Num;
	/// <summary>
	/// Static step within the talk. Plain lines count 0, 1, 2 and so on. A choice offered at step k
	/// continues at 100+k for the first button and 200+k for the second. The companion talks also
	/// take 10000. It is zeroed at close-down.
	/// </summary>
	public static int SayNum;
	/// <summary>
	/// Random roll from 0 to 99, taken at each close-down and on the first frame. The line picked
	/// in talk 9022 therefore stays fixed for the whole talk that follows.
	/// </summary>
	int Say_temp;
	public UILabel label_text;
	/// <summary>
	/// Second label for a companion's feel value, shown only for four portraits and under saved
	/// conditions; empty for all others.
	/// </summary>
	public UILabel label_feel;
	/// <summary>
	/// Portrait sprite. Its name is also the key for the feel label. That switch reads the name
	/// before the frame's step writes it, so the feel line follows a portrait change one frame
	/// later.
	/// </summary>
	public UISprite icon;
	/// <summary>
	/// The whole dialogue panel. It is activated on every open frame and deactivated once by the
	/// close-down.
	/// </summary>
	public UIPanel Panel_NpcSay;
	/// <summary>
	/// Click latch. OnClick changes SayNum only while this is false, and then sets it true. This
	/// instance's LateUpdate clears it, so a button moves SayNum at most once per frame.
	/// </summary>
	private bool on;
	/// <summary>
	/// Makes UI_fire.KeyCode_ReTurn_on get raised once per open talk rather than on every frame. It
	/// is set on the first open frame and cleared at close-down.
	/// </summary>
	private bool KeyReTurn;
	/// <summary>
	/// Latch for the item trade on step 101 of talk 100009. It keeps the trade from repeating on
	/// each frame that step is shown, and steps 102 and 202 clear it.
	/// </summary>
	bool GetOn;
	/// <summary>
	/// Prefabs spawned at the world origin with no rotation by some steps. Indices 0, 1, 4, 5, 7,
	/// 8, 9 and 10 are used, so the array needs at least 11 entries.
	/// </summary>
	public GameObject[] Say_obj;
	/// <summary>
	/// Spawn latch. A step that spawns sets it, so the spawn happens once though the step runs
	/// every frame. A later step, or the close-down, clears it so the next spawn can fire.
	/// </summary>
	bool Obj_on;

	// Use this for initialization
	void Start () {
		// No click, spawn or trade is pending when the component starts.
		on = false;
		GetOn = false;
		Obj_on = false;
	}

	/// <summary>
	/// Runs after every Update of the frame, so changes made in Update by other scripts this frame
	/// are already visible here. Button instances only handle their click latch. The Num 0 instance
	/// either draws the open talk's current step or, on the first frame after a talk ends, resets
	/// all shared state.
	/// </summary>
	private void LateUpdate() {
		// Button instances. A click left on true, so the button is disabled and on is cleared; the
		// next check, now true, enables it again in the same call. The button therefore ends every
		// frame enabled and ready for the next click.
		if (Num != 0) {
			if (on) {
                gameObject.GetComponent<UIButton>().isEnabled = false;
                on = false;
			}
			if (!on) {
                gameObject.GetComponent<UIButton>().isEnabled = true;
			}
		}

		// Only Num 0 has a case, so button instances never run the dialogue script.
		switch (Num) {
		case 0:
			{
				// Button layout follows Xuan_on every frame. With no choice pending the captions
				// are also wiped, so old choice text is gone before the next choice writes its
				// own.
				if (!Xuan_on) {
					Button_Next.gameObject.SetActive (true);
					Button_Xuan1.gameObject.SetActive (false);
					Button_Xuan2.gameObject.SetActive (false);
					Button_TabOff.SetActive (false);
					label_xuan1.text = string.Empty;				
					label_xuan2.text = string.Empty;
				}
				// With a choice pending the Next button is hidden, so the talk can go on only
				// through one of the two answers.
				if (Xuan_on) {
					Button_Next.gameObject.SetActive (false);
					Button_Xuan1.gameObject.SetActive (true);
					Button_Xuan2.gameObject.SetActive (true);
				}
				// Close-down, run once per ended talk because ReTurn blocks later idle frames. It
				// also runs on the very first frame, since both flags start false.
				if (NpcSay_on == false && ReTurn == false) {
                    UI_fire.KeyCode_ReTurn_on = true;
					ReTurn = true;

					// Zeroing the id and step makes the next talk start at step 0. If NpcSay_on
					// were set again without choosing an id, talk 0 would play.
					NpcSay_Num = 0;
					SayNum = 0;

					label_text.text = string.Empty;
					label_feel.text = string.Empty;
					label_xuan1.text = string.Empty;
					label_xuan2.text = string.Empty;
					icon.spriteName = "Npc_0";
					// Integer overload with an excluded upper bound, so the roll is 0 to 99.
					Say_temp = Random.Range (0, 100);
					// The latches are cleared here, so a talk that ends with a spawn still set
					// cannot block the first spawn of the next talk.
					Obj_on = false;
					Xuan_on = false;
					Button_TabOff.SetActive (false);
					Panel_NpcSay.gameObject.SetActive (false);
					// The pause is released only if UI_fire.UI_open and UI_2Jdk.on are both clear.
					// UI_2Jdk.on is cleared on every open frame, so only a set made after the last
					// open frame keeps the game stopped here.
					if (!UI_fire.UI_open && !UI_2Jdk.on) {
						Game.Stop = false;
					}
					KeyReTurn = false;
				}

				// Open frame. The current step is redrawn on every frame, not once per click, so
				// each assignment, write and call inside a step repeats until SayNum changes.
				if (NpcSay_on == true) {

					// Re-arms the close-down for when this talk ends.
					ReTurn = false;
					Panel_NpcSay.gameObject.SetActive (true);
					UI_2Jdk.on = false;
					// Pauses only while UI_fire.UI_open, UI_fire.To_on, MainCamera.Look_tag_on and
					// Game.Dead are all clear. The test repeats every frame, so Game.Stop is set
					// as soon as they all clear during the talk.
					if (!UI_fire.UI_open && !UI_fire.To_on && !MainCamera.Look_tag_on && !Game.Dead) {
						Game.Stop = true;
					}
					// Raised on the first open frame only; KeyReTurn stays true until close-down.
					if (KeyReTurn == false) {
						KeyReTurn = true;
                        UI_fire.KeyCode_ReTurn_on = true;
					}

					// Companion feel line, keyed by the portrait the previous frame left. Npc_110,
					// Npc_124 and Npc_126 show it only once the PlayerPrefs key Boss_Apostle9_Kill
					// is 1. Npc_101 shows it once quest 00007 is saved at 9999 or higher. For
					// example, Npc_124 with the key at 0 gives an empty label. The text is two
					// lines with NGUI colour tags around the value.
					switch (icon.spriteName) {
					case "Npc_110":
						if (PlayerPrefs.GetInt ("Boss_Apostle9_Kill", 0) == 1) {
							label_feel.text = "[DADADAFF]好感度[FFBA40FF]" + "\n" +  "【" + Game_Team.Apc_Nina_feel + "】";
						} else {
							label_feel.text = string.Empty;
						}
						break;
					case "Npc_124":
						if (PlayerPrefs.GetInt ("Boss_Apostle9_Kill", 0) == 1) {
							label_feel.text = "[DADADAFF]好感度[FFBA40FF]" + "\n" +  "【" + Game_Team.Apc_Kaluo_feel + "】";
						} else {
							label_feel.text = string.Empty;
						}
						break;
					case "Npc_126":
						if (PlayerPrefs.GetInt ("Boss_Apostle9_Kill", 0) == 1) {
							label_feel.text = "[DADADAFF]好感度[FFBA40FF]" + "\n" +  "【" + Game_Team.Apc_Louis_feel + "】";
						} else {
							label_feel.text = string.Empty;
						}
						break;
					case "Npc_101":
						if (PlayerPrefs.GetInt ("FeederTask_00007_Save", 0) >= 9999) {
							label_feel.text = "[DADADAFF]好感度[FFBA40FF]" + "\n" +  "【" + Game_Team.Apc_Luka_feel + "】";
						} else {
							label_feel.text = string.Empty;
						}
						break;
					default:
						label_feel.text = string.Empty;
						break;
					}
						
					// Outer switch by talk id, inner switch by step. A step that sets NpcSay_on
					// false is drawn for one frame only, because the next frame takes the
					// close-down path and zeroes SayNum, so effects placed on a closing step
					// happen once.
					switch (NpcSay_Num) {
					// Opening pattern shared, with changes, by ids 0 to 18. Step 0 spawns
					// Say_obj[7] once, step 1 clears Obj_on, step 2 spawns a second prefab (index
					// 4 here) and step 3 closes. Without the clear on step 1, the latch left by
					// step 0 would stop step 2 from spawning.
					case 0:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "前方大型生物？";
								// This block runs every frame while step 0 is shown; the latch
								// limits Instantiate to the first of those frames.
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}

								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "巨石漫游者出现了！";
								// Cleared here so that the spawn on the next step can fire; this
								// write also repeats every frame the step is shown, which is
								// harmless.
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_202";
								label_text.text = "巨石漫游者：喔喔哇！！哇！！";
								if (Obj_on == false) {
									Instantiate (Say_obj [4], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						// The break after each inner block keeps the outer switch from falling
						// into the next id.
						break;
					case 1:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "前方大型生物？";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "沙漠巨鳄出现了！";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_203";
								label_text.text = "沙漠巨鳄：喔喔哇！！哇！！";
								if (Obj_on == false) {
									Instantiate (Say_obj [4], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 2:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "前方大型生物？";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "流星蚁出现了！";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_201";
								label_text.text = "流星蚁：喔喔哇！！哇！！";
								if (Obj_on == false) {
									Instantiate (Say_obj [4], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					// Ids 3, 4, 5, 9, 10 and 11 end on Say_obj[5] instead of [4]. Here step 0
					// already names the speaker, so the spawn and the clear sit on steps 0 and 1.
					case 3:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "戈麦斯战车出现了！";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_206";
								label_text.text = "戈麦斯战车：又是来送死的猎人吗？";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_206";
								label_text.text = "戈麦斯战车：轰隆！轰隆！";
								if (Obj_on == false) {
									Instantiate (Say_obj [5], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 4:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "死亡卡车出现了！";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_204";
								label_text.text = "死亡卡车：又是来送死的猎人吗？";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_204";
								label_text.text = "死亡卡车：轰隆！轰隆！";
								if (Obj_on == false) {
									Instantiate (Say_obj [5], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					// Longer variant with three spawns: Say_obj[7] on step 0, [1] on step 2 and
					// [5] on step 4, closing on step 5. The clears on steps 1 and 3 let each
					// following spawn fire.
					case 5:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "巨型炮出现了！！";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_207";
								label_text.text = "巨型炮：警告！警告！";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_207";
								label_text.text = "巨型炮：警告！阻止入侵者！";
								if (Obj_on == false) {
									Instantiate (Say_obj [1], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 3:
								icon.spriteName = "Npc_207";
								label_text.text = "巨型炮：电源启动！超电磁炮启动！";
								Obj_on = false;
								break;
							case 4:
								icon.spriteName = "Npc_207";
								label_text.text = "巨型炮：轰隆！轰隆！";
								if (Obj_on == false) {
									Instantiate (Say_obj [5], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 5:
								NpcSay_on = false;
								break;
							}
						}
						break;
					// Only one spawn, Say_obj[1] on step 0, and no later step clears Obj_on; the
					// close-down clears it.
					case 6:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：无法破坏巨型炮";
								if (Obj_on == false) {
									Instantiate (Say_obj [1], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：重启前赶紧离开吧";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 7:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_208";
								label_text.text = "前方大型生物？";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_208";
								label_text.text = "生化巨蟹出现了！";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_208";
								label_text.text = "生化巨蟹：喔喔哇！！哇！！";
								if (Obj_on == false) {
									Instantiate (Say_obj [4], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					// Step 2 neither spawns nor clears, so the latch freed on step 1 is still free
					// for the Say_obj[5] spawn on step 3.
					case 8:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "巨大侦查者接近了！";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_205";
								label_text.text = "巨大侦查者降低了高度！";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：缺少对空武器！无法攻击！";
								break;
							case 3:
								icon.spriteName = "Npc_205";
								label_text.text = "巨大侦查者：嗞嗞~嗞嗞！";
								if (Obj_on == false) {
									Instantiate (Say_obj [5], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 4:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_209";
								label_text.text = "狂暴坦克出现了！";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_209";
								label_text.text = "狂暴坦克：摧毁目标！";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_209";
								label_text.text = "狂暴坦克：轰隆！轰隆！";
								if (Obj_on == false) {
									Instantiate (Say_obj [5], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					// Same shape as the other fight openings, with the Npc_110 portrait on every
					// step. That portrait also drives the feel label from the second frame on.
					case 10:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_110";
								label_text.text = "愤怒的尼娜出现了！";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_110";
								label_text.text = "愤怒的尼娜：你给我站住！！";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_110";
								label_text.text = "愤怒的尼娜：啊啊啊啊啊啊！！！";
								if (Obj_on == false) {
									Instantiate (Say_obj [5], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 11:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "废墟领主出现了！";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "废墟领主：垃圾！清理！";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = "废墟领主：清理！垃圾！";
								if (Obj_on == false) {
									Instantiate (Say_obj [5], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 12:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_210";
								label_text.text = "前方大型生物？";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_210";
								label_text.text = "嗜血变形虫出现了！";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_210";
								label_text.text = "嗜血变形虫：喔喔哇！！哇！！";
								if (Obj_on == false) {
									Instantiate (Say_obj [4], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 13:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_212";
								label_text.text = "前方大型生物？";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_212";
								label_text.text = "双子鲨出现了！";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_212";
								label_text.text = "双子鲨：喔喔哇！！哇！！";
								if (Obj_on == false) {
									Instantiate (Say_obj [4], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					// Step 0 saves quest 00010 as 1 on every frame it is shown; the repeated write
					// is idempotent. No later step clears Obj_on, so only the opening spawn
					// happens.
					case 14:
						{
							switch (SayNum) {
							case 0:
								PlayerPrefs.SetInt ("FeederTask_00010_Save", 1);
								icon.spriteName = "Npc_0";
								label_text.text = "机动要塞？";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "……";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：第9使徒！";
								break;
							case 3:
								icon.spriteName = "Npc_0";
								label_text.text = "尾部有条攀绳";
								break;
							case 4:
								NpcSay_on = false;
								break;
							}
						}
						break;
					// One spawn on step 0, then one more line, then the close on step 2.
					case 15:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "第9使徒：可恨的人类，要毁灭我吗？";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "第9使徒：人类不得不被消灭！";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					// Step 2 has no spawn. Step 3 spawns two prefabs and removes the companion
					// held in the Apc_Nina fields, but only if Game_Team.Apc_Nina_on is 1. It
					// closes in either case, so without that companion the talk simply ends.
					case 16:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "前方大型生物？";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "变异老鼠出现了！";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = "变异老鼠：吱吱！";
								break;
							case 3:
								// Obj_on was cleared on step 1, so the only thing that can block
								// this step is the Apc_Nina_on test.
								if (Obj_on == false && Game_Team.Apc_Nina_on == 1) {
									Instantiate (Say_obj [4], Vector3.zero, Quaternion.identity);
									Instantiate (Say_obj [9], Vector3.zero, Quaternion.identity);
									Obj_on = true;

									// This block runs once: the same frame sets NpcSay_on false
									// and Apc_Nina_on to 0, so neither the step nor its condition
									// comes back.
									Game_Team.Feel ("尼娜", -5);

									Game_Team.Apc_Nina_on = 0;
									PlayerPrefs.SetInt ("Apc_Nina_on", 0);
									// Both HP values are set to 99999999 in memory and in
									// PlayerPrefs, which keeps the statics and the saved keys
									// equal.
									Apc_Nina.Hp = 99999999;
									PlayerPrefs.SetInt ("Apc_Nina_Hp", 99999999);
									Apc_NinaMoto.Hp = 99999999;
									PlayerPrefs.SetInt ("Apc_NinaMoto_Hp", 99999999);

									// Every step here that adds or removes a companion raises
									// Game_Team.ReTurn and copies Game.Player_V3 into
									// Apc_ComeBack_V3 in the same frame.
									Game_Team.ReTurn = true;
									Game_Team.Apc_ComeBack_V3 = Game.Player_V3;
								}
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 17:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "前方大型生物？";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_217";
								label_text.text = "巨大荒野蠕虫出现了！";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_217";
								label_text.text = "巨大荒野蠕虫：嘶嘶哇！！哇！！";
								if (Obj_on == false) {
									Instantiate (Say_obj [4], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					// Short variant: one spawn on step 0, the clear on step 1, and the close on
					// step 2 with no second spawn.
					case 18:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "掠夺者？";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "掠夺者坦克出现了！";
								Obj_on = false;
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					// First talk with a choice. Xuan_on on step 1 swaps Next for the answer
					// buttons. The first answer gives SayNum 101 and the second gives 201, and
					// Next from either gives 102 or 202, which close.
					case 9001:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_114";
								label_text.text = "波布警察：小心附近的怪物袭击";
								break;
							case 1:
								icon.spriteName = "Npc_114";
								label_text.text = "波布警察：我们将保护你";
								// The caption writes repeat every frame; the drawing code above
								// keeps them only while Xuan_on stays true.
								Xuan_on = true;
								label_xuan1.text = "接受";
								label_xuan2.text = "拒绝";
								break;
							case 101:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：随便你们";
								Xuan_on = false;
								break;
							case 102:
								NpcSay_on = false;
								break;
							case 201:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：走开！";
								Xuan_on = false;
								// Only the second answer sets Apc_Police1.Apc_No; it is reassigned
								// true on each frame step 201 is shown.
								Apc_Police1.Apc_No = true;
								break;
							case 202:
								NpcSay_on = false;
								break;
							}
						}
						break;
					// From here on many talks are plain pages: each step sets a portrait and one
					// line, and the first step with no text closes.
					case 9002:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：我是机械师卢卡";
								break;
							case 1:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：最喜欢玩基械了";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9003:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_102";
								label_text.text = "我的战车坏了，呜呜……";
								break;
							case 1:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：哦哦，我叫伊利亚，是个猎人……呜呜……";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9004:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_103";
								label_text.text = "多洛雷斯：我叫多洛雷斯";
								break;
							case 1:
								icon.spriteName = "Npc_103";
								label_text.text = "多洛雷斯：战士也会开车的好吗";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9005:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_116";
								label_text.text = "耶达：我叫耶达";
								break;
							case 1:
								icon.spriteName = "Npc_116";
								label_text.text = "耶达：信不信我一发炮弹就能将这里改变";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9006:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_132";
								label_text.text = "斑斑：我是这里的管理员，我叫斑斑";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						// Single-line talk: step 0 shows the line and the first Next closes it.
						break;
					case 9007:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_131";
								label_text.text = "塔拉：你好，我叫塔拉";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9008:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：是个扫地机器人，嗯，好嘈";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9010:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：你好，我叫尼娜";
								break;
							case 1:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：想加入我们灰色者吗？";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9011:
						{
							// Join offer only when Game.Boss_Apostle9_Kill is 1,
							// Game_Team.Apc_ComeBack_Max is below 3 and Apc_Nina_on is 0;
							// otherwise the plain greeting in the last else.
							if (Game.Boss_Apostle9_Kill == 1 && Game_Team.Apc_ComeBack_Max < 3 && Game_Team.Apc_Nina_on == 0) {
								// A feel of 0 or below gives the one-line brush-off, whatever the
								// hunter value.
								if (Game_Team.Apc_Nina_feel > 0) {
									// Hunter_GaE picks the reply. 0 and above offers to join; from
									// -20 up to below 0 gives the busy lines; below -20 gives the
									// one-line reply. For example, -5 takes the middle branch and
									// -21 the last.
									if (Game_Hunter.Hunter_GaE >= 0) {
										switch (SayNum) {
										case 0:
											icon.spriteName = "Npc_110";
											label_text.text = "尼娜：嗯……有什么事吗？" + Player.Name;
											break;
										case 1:
											icon.spriteName = "Npc_110";
											label_text.text = "尼娜：需要我帮忙吗？";
											break;
										case 2:
											icon.spriteName = "Npc_0";
											label_text.text = Player.Name + "：……";
											// Choice on step 2. The first answer leads to 102,
											// which adds the companion; the second leads to 202,
											// which only closes.
											Xuan_on = true;
											label_xuan1.text = "好的";
											label_xuan2.text = "离开";
											break;
										// Join. Apc_Nina_on is saved in memory and in PlayerPrefs,
										// and UI_fire.Say_inTeam_on is raised. This closing step
										// runs for one frame, so each effect happens once.
										case 102:
											Game_Team.Apc_Nina_on = 1;
											PlayerPrefs.SetInt ("Apc_Nina_on", 1);

											Game_Team.ReTurn = true;
											Game_Team.Apc_ComeBack_V3 = Game.Player_V3;

											UI_fire.Say_inTeam_on = true;

											Xuan_on = false;
											NpcSay_on = false;
											break;
										case 202:
											Xuan_on = false;
											NpcSay_on = false;
											break;
										}
									} else if (Game_Hunter.Hunter_GaE < 0 && Game_Hunter.Hunter_GaE >= -20) {
										switch (SayNum) {
										case 0:
											icon.spriteName = "Npc_110";
											label_text.text = "尼娜：有什么事吗？";
											break;
										case 1:
											icon.spriteName = "Npc_110";
											label_text.text = "尼娜：下次再说吧，我很忙";
											break;
										case 2:
											NpcSay_on = false;
											break;
										}
									} else {
										switch (SayNum) {
										case 0:
											icon.spriteName = "Npc_110";
											label_text.text = "尼娜：感觉你变了呢";
											break;
										case 1:
											NpcSay_on = false;
											break;
										}
									}
								} else {
									switch (SayNum) {
									case 0:
										icon.spriteName = "Npc_110";
										label_text.text = "尼娜不想搭理你了";
										break;
									case 1:
										NpcSay_on = false;
										break;
									}
								}
							} else {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_110";
									label_text.text = "尼娜：你好，我叫尼娜";
									break;
								case 1:
									icon.spriteName = "Npc_110";
									label_text.text = "尼娜：这里还不错吧……虽然是在地下，但是空气却是好好的呢";
									break;
								case 2:
									NpcSay_on = false;
									break;
								}
							}
						}
						break;
					case 9012:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：不错的摩托车";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9013:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_111";
								label_text.text = "帕鲁：红毛小子，战争可不是你们猎人能玩的游戏";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9014:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：不错的战车";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9015:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_119";
								label_text.text = "莉娜：……（看着我）";
								break;
							case 1:
								icon.spriteName = "Npc_119";
								label_text.text = "莉娜：……（低下头），你好……，我是莉娜";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9016:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_123";
								label_text.text = "迪奇尔：我是迪奇尔！";
								break;
							case 1:
								icon.spriteName = "Npc_123";
								label_text.text = "迪奇尔：嗯嗯（挠头中……），资源紧缺怎么办……";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9017:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_120";
								label_text.text = "雷欧：我叫雷欧，是这里的机械师";
								break;
							case 1:
								icon.spriteName = "Npc_120";
								label_text.text = "雷欧：不好意思啊，最近是没法去工作了……";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9018:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "在睡呢，挺辛苦的样子，就不要打扰了吧";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9019:
						{
							// Quest 00004 chain. With Boss_Amoeba_Kill saved and the quest at 0,
							// step 5 writes 1; at 1 a reminder plays; 100011 writes 2, and 100012
							// or 100014 writes 3; 3 here writes 4, and 4 writes 9999. Each write
							// is on the closing step, so the next branch cannot take over the open
							// talk. Values 2 and 9999 fall through to the join check below.
							if (PlayerPrefs.GetInt ("Boss_Amoeba_Kill", 0) == 1 && PlayerPrefs.GetInt ("FeederTask_00004_Save", 0) == 0) {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：听说你干掉了矿洞那个变形虫？不错嘛";
									break;
								case 1:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：看来关于你的传言是真的啊";
									break;
								case 2:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：难怪尼娜会跑来和我们推荐";
									break;
								case 3:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：不过还是再考验考验你";
									break;
								case 4:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：找个地方，我们打一场吧";
									break;
								case 5:
									PlayerPrefs.SetInt ("FeederTask_00004_Save", 1);
									NpcSay_on = false;
									break;
								}
							} else if (PlayerPrefs.GetInt ("FeederTask_00004_Save", 0) == 1) {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：走啊！";
									break;
								case 1:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：去岛上等我！";
									break;
								case 2:
									NpcSay_on = false;
									break;
								}
							} else if (PlayerPrefs.GetInt ("FeederTask_00004_Save", 1) == 3) {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：痛痛痛……";
									break;
								case 1:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：其实我们这里都是女人比较强……";
									break;
								case 2:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：怎样？";
									break;
								case 3:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：算了，看来你也不打算加入我们的";
									break;
								case 4:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：不过只要不是敌人，我们还是很欢迎你待在这里";
									break;
								case 5:
									PlayerPrefs.SetInt ("FeederTask_00004_Save", 4);
									NpcSay_on = false;
									break;
								}
							} else if (PlayerPrefs.GetInt ("FeederTask_00004_Save", 0) == 4) {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：我们的组织其实并没有什么目的";
									break;
								case 1:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：都是些无家可归的人们";
									break;
								case 2:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：看到同样可怜的人就救回来，没想到就这样发展起来了";
									break;
								case 3:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：哈哈";
									break;
								case 4:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：我要准备出去找点物资了";
									break;
								case 5:
									PlayerPrefs.SetInt ("FeederTask_00004_Save", 9999);
									NpcSay_on = false;
									break;
								}
							} else if (PlayerPrefs.GetInt ("Boss_Apostle9_Kill", 0) == 1 && Game_Team.Apc_ComeBack_Max < 3 && Game_Team.Apc_Kaluo_on == 0) {
								if (Game_Team.Apc_Kaluo_feel > 0) {
									// Same thresholds as talk 9011: 0 and above offers to join,
									// -20 up to below 0 gives the busy lines, and lower gives the
									// one-line reply.
									if (Game_Hunter.Hunter_GaE >= 0) {
										switch (SayNum) {
										case 0:
											icon.spriteName = "Npc_124";
											label_text.text = "卡洛：有什么好玩的事情吗？";
											break;
										case 1:
											icon.spriteName = "Npc_124";
											label_text.text = "卡洛：带上我啊";
											break;
										case 2:
											icon.spriteName = "Npc_0";
											label_text.text = Player.Name + "：……";
											Xuan_on = true;
											label_xuan1.text = "好的";
											label_xuan2.text = "离开";
											break;
										// Join, shaped like step 102 of 9011 but for the
										// Apc_Kaluo_on key.
										case 102:
											Game_Team.Apc_Kaluo_on = 1;
											PlayerPrefs.SetInt ("Apc_Kaluo_on", 1);

											Game_Team.ReTurn = true;
											Game_Team.Apc_ComeBack_V3 = Game.Player_V3;

											UI_fire.Say_inTeam_on = true;

											Xuan_on = false;
											NpcSay_on = false;
											break;
										case 202:
											Xuan_on = false;
											NpcSay_on = false;
											break;
										}
									} else if (Game_Hunter.Hunter_GaE < 0 && Game_Hunter.Hunter_GaE >= -20) {
										switch (SayNum) {
										case 0:
											icon.spriteName = "Npc_124";
											label_text.text = "卡洛：有什么事吗？";
											break;
										case 1:
											icon.spriteName = "Npc_124";
											label_text.text = "卡洛：我才不想和菜鸟出门呢";
											break;
										case 2:
											NpcSay_on = false;
											break;
										}
									} else {
										switch (SayNum) {
										case 0:
											icon.spriteName = "Npc_124";
											label_text.text = "卡洛：这里不欢迎暴戾的人";
											break;
										case 1:
											NpcSay_on = false;
											break;
										}
									}
								} else {
									switch (SayNum) {
									case 0:
										icon.spriteName = "Npc_124";
										label_text.text = "卡洛不想搭理你了";
										break;
									case 1:
										NpcSay_on = false;
										break;
									}
								}
							} else {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：灰色者第二队队长，卡洛";
									break;
								case 1:
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：你不会是来捣乱的吧？";
									break;
								case 2:
									NpcSay_on = false;
									break;
								}
							}
						}
						break;
					case 9020:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_125";
								label_text.text = "亚当博士：你好，我是Doctor~亚当";
								break;
							case 1:
								icon.spriteName = "Npc_125";
								label_text.text = "亚当博士：有些学者喜欢研究如何使生命重生，而我更喜欢使生命永生";
								break;
							case 2:
								icon.spriteName = "Npc_125";
								label_text.text = "亚当博士：钢铁的身躯，超越机械的能力，绝对强大的生命力";
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9021:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_122";
								label_text.text = "小女孩：你看见过我的小熊吗？";
								break;
							case 1:
								icon.spriteName = "Npc_122";
								label_text.text = "小女孩：呜呜……";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9022:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_127";
								// The roll from close-down picks the line: each of 0 to 10 has a
								// fixed line, so each has 1 chance in 100, and 11 to 99 give the
								// default, 89 in 100. A talk that opens right after another keeps
								// the roll taken when the earlier one closed.
								switch (Say_temp) {
							case 0:
								label_text.text = "灰色者士兵：当兵后悔两年，不当兵后悔一辈子呀！";
								break;
							case 1:
								label_text.text = "灰色者士兵：One is the wolf, the wolf is lifelong!";
								break;
							case 2:
								label_text.text = "灰色者士兵：其实莉娜比尼娜好看多了";
								break;
							case 3:
								label_text.text = "灰色者士兵：一！二！三！四！";
								break;
							case 4:
								label_text.text = "灰色者士兵：解放统战联盟总部的装备要远比我们这里强大";
								break;
							case 5:
								label_text.text = "灰色者士兵：到处走走，自然知道的就多了";
								break;
							case 6:
								label_text.text = "灰色者士兵：上次和诺亚机械军团的战斗，真是太可怕了";
								break;
							case 7:
								label_text.text = "灰色者士兵：亚当博士真是个疯狂的人";
								break;
							case 8:
								label_text.text = "灰色者士兵：掠夺者那群懦夫";
								break;
							case 9:
								label_text.text = "灰色者士兵：听说很久以前有着可以毁灭国家的武器，传真机械跟那些比起来算什么";
								break;
							case 10:
								label_text.text = "灰色者士兵：NR战车以前是哪都有的民用型战车，自带AI电脑，所以很容易就被诺亚控制了";
								break;
							default:
								label_text.text = "灰色者士兵：请你别到处乱跑，很危险的";
								break;
								}
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9023:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：控制这边区域线路的电脑";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9024:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：电脑没有启动";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9025:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_128";
								label_text.text = "掠夺者俘虏：滚开！";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9026:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_112";
								label_text.text = "掠夺者俘虏：制造点小小骚动，打乱原有的秩序";
								break;
							case 1:
								icon.spriteName = "Npc_112";
								label_text.text = "掠夺者俘虏：然后一切就变得混乱了";
								break;
							case 2:
								icon.spriteName = "Npc_112";
								label_text.text = "掠夺者俘虏：而我就是混乱的代表，你知道混乱的好处不？";
								break;
							case 3:
								icon.spriteName = "Npc_112";
								label_text.text = "掠夺者俘虏：它能带来公平";
								break;
							case 4:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9027:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_129";
								label_text.text = "小男孩：嗯？我叫小熊";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9028:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：要玩一把吗？";
								// Choice on step 0, so the answers land on 100 and 200 rather than
								// 101 and 201.
								Xuan_on = true;
								label_xuan1.text = "好的";
								label_xuan2.text = "离开";
								break;
							// Logs, raises UI_open.OpenGame_FrogRace_on and closes, all in one
							// frame.
							case 100:
								Debug.Log ("进入游戏");
								Xuan_on = false;
								UI_open.OpenGame_FrogRace_on = true;
								NpcSay_on = false;
								break;
							case 200:
								Xuan_on = false;
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9029:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：啊！啊！救我！";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9030:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：救我！";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：救我！！";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：救！我？哈哈捉到你啦~";
								// These two flags are raised on every frame step 2 is shown. Step
								// 3 then spawns Say_obj[7] once and closes in the same frame.
								Npc_Boss_Amoeba_Girl.On = true;
								ShakeCamera.Zhendong = true;
								break;
							case 3:
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9031:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：可怜的小狗啊";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9032:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：失败者吗？在这荒凉的地方";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "翻看了物品";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：也没留下名字吗";
								break;
							case 3:
								// The tow choice appears only while Game.User_Num is 0; any other
								// value closes at step 3 with no choice.
								if (Game.User_Num == 0) {
									icon.spriteName = "Npc_0";
									label_text.text = "带他离开这里吗？";
									Xuan_on = true;
									label_xuan1.text = "好的";
									label_xuan2.text = "离开";
								} else {
									NpcSay_on = false;
								}
								break;
							// First answer at step 3. If FeederTask_all.Tow_on is already set,
							// only a tip is shown. Otherwise quest 00006 is saved as 2 and
							// UI_fire.Say_closedoor_on and Tow_on are set. Both paths close, so
							// this runs once.
							case 103:
								if (FeederTask_all.Tow_on) {
									UI_All.Tip ("无法牵引多个物体");
								} else if (!FeederTask_all.Tow_on) {
									PlayerPrefs.SetInt ("FeederTask_00006_Save", 2);
									UI_fire.Say_closedoor_on = true;
									FeederTask_all.Tow_on = true;
								}
								NpcSay_on = false;
								break;
							case 203:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9033:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：就安葬在这里吗？";
								Xuan_on = true;
								label_xuan1.text = "好的";
								label_xuan2.text = "离开";
								break;
							// First answer at step 0. Sets
							// Player_Tow.Tombstone_FeederTask_00006_on, ends quest 00006 at 9999
							// and saves 00009 as 1. Xuan_on is left set, and the close-down clears
							// it.
							case 100:
								Player_Tow.Tombstone_FeederTask_00006_on = true;
								PlayerPrefs.SetInt ("FeederTask_00006_Save", 9999);
								PlayerPrefs.SetInt ("FeederTask_00009_Save", 1);
								NpcSay_on = false;
								break;
							case 200:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9034:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "没有名字的墓碑";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9035:
						{
							// Two separate ifs on Game.User_Num; only one matches in a frame. With
							// 0, step 1 saves quest 00009 as 3 and step 2 raises
							// UI_fire.Say_closedoor_on. Otherwise it is a one-line talk.
							if (Game.User_Num == 0) {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_0";
									label_text.text = Player.Name + "：愚蠢……";
									break;
								case 1:
									icon.spriteName = "Npc_0";
									label_text.text = "带上了战车";
									PlayerPrefs.SetInt ("FeederTask_00009_Save", 3);
									break;
								case 2:
									UI_fire.Say_closedoor_on = true;
									NpcSay_on = false;
									break;
								}
							}
							if (Game.User_Num != 0) {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_0";
									label_text.text = Player.Name + "：愚蠢……";
									break;
								case 1:
									NpcSay_on = false;
									break;
								}
							}
						}
						break;
					case 9036:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "第9使徒：上传入侵者信息！";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9037:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_126";
								label_text.text = "金发女战士：快离开这里！";
								break;
							case 1:
								NpcSay_on = false;
								// Quest 00010 goes to 2 only once the saved main task id has
								// reached 30.
								if (PlayerPrefs.GetInt ("Task_Main_ID", 0) >= 30) {
									PlayerPrefs.SetInt ("FeederTask_00010_Save", 2);
								}
								break;
							}
						}
						break;
					case 9038:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_111";
								label_text.text = "男战士：红毛小子,快离开这里！";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9039:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：分头行事吧，小心点";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9040:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_124";
								label_text.text = "卡洛：分头行事吧";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9041:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_126";
								label_text.text = "路易斯：哟呵，那么这边的小麻烦就交给你啦";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9042:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_111";
								label_text.text = "男战士：哼";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9043:
						{
							// Join offer for the Apc_Louis fields, with stricter thresholds: 20
							// and above joins, 0 up to below 20 gives the one-line glare, and
							// negative values give the last reply. For example, 15 takes the
							// middle branch.
							if (Game.Boss_Apostle9_Kill == 1 && Game_Team.Apc_ComeBack_Max < 3 && Game_Team.Apc_Louis_on == 0) {
								if (Game_Team.Apc_Louis_feel > 0) {
									if (Game_Hunter.Hunter_GaE >= 20) {
										switch (SayNum) {
										case 0:
											icon.spriteName = "Npc_126";
											label_text.text = "路易斯：又遇上什么搞不定的事吗？";
											break;
										case 1:
											icon.spriteName = "Npc_126";
											label_text.text = "路易斯：说吧，姐姐帮你";
											break;
										case 2:
											icon.spriteName = "Npc_0";
											label_text.text = Player.Name + "：……";
											Xuan_on = true;
											label_xuan1.text = "好的";
											label_xuan2.text = "离开";
											break;
										// Join, shaped like step 102 of 9011 but for the
										// Apc_Louis_on key.
										case 102:
											Game_Team.Apc_Louis_on = 1;
											PlayerPrefs.SetInt ("Apc_Louis_on", 1);

											Game_Team.ReTurn = true;
											Game_Team.Apc_ComeBack_V3 = Game.Player_V3;

											UI_fire.Say_inTeam_on = true;

											Xuan_on = false;
											NpcSay_on = false;
											break;
										case 202:
											Xuan_on = false;
											NpcSay_on = false;
											break;
										}
									} else if (Game_Hunter.Hunter_GaE >= 0 && Game_Hunter.Hunter_GaE < 20) {
										switch (SayNum) {
										case 0:
											icon.spriteName = "Npc_126";
											label_text.text = "路易斯瞪了你一眼";
											break;
										case 1:
											NpcSay_on = false;
											break;
										}
									} else {
										switch (SayNum) {
										case 0:
											icon.spriteName = "Npc_126";
											label_text.text = "路易斯：看错你了呢，小子";
											break;
										case 1:
											NpcSay_on = false;
											break;
										}
									}
								} else {
									switch (SayNum) {
									case 0:
										icon.spriteName = "Npc_126";
										label_text.text = "路易斯不想搭理你了";
										break;
									case 1:
										NpcSay_on = false;
										break;
									}
								}
							} else {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_126";
									label_text.text = "路易斯：可爱的小子啊，我是灰色者第一队长，路易斯";
									break;
								case 1:
									NpcSay_on = false;
									break;
								}
							}
						}
						break;
					// Talk with a present companion; 9045, 9046 and 9051 have the same shape. Step
					// 1 offers two answers and shows Button_TabOff. 101 only closes. 201 removes
					// the companion, saving Apc_Kaluo_on as 0 and both HP fields as 99999999.
					// 10000 flips Game_Team.Apc_KaluoTank_off.
					case 9044:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_124";
								label_text.text = "卡洛：废话少说，我可是很忙的";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								Xuan_on = true;
								label_xuan1.text = "没事";
								label_xuan2.text = "解散";
								// Activated on every frame of step 1; the drawing code hides it
								// again as soon as Xuan_on is false.
								Button_TabOff.SetActive (true);
								break;
							case 101:
								Xuan_on = false;
								NpcSay_on = false;
								break;
							case 201:
								Game_Team.Apc_Kaluo_on = 0;
								PlayerPrefs.SetInt ("Apc_Kaluo_on", 0);
								Apc_Kaluo.Hp = 99999999;
								PlayerPrefs.SetInt ("Apc_Kaluo_Hp", 99999999);
								Apc_KaluoTank.Hp = 99999999;
								PlayerPrefs.SetInt ("Apc_KaluoTank_Hp", 99999999);

								Game_Team.ReTurn = true;
								Game_Team.Apc_ComeBack_V3 = Game.Player_V3;

								Xuan_on = false;
								NpcSay_on = false;
								break;
							// Toggle. Each if also needs NpcSay_on, which the first one clears, so
							// at most one flip happens. For example, with the flag false, the
							// first if sets it true and closes, and the second if sees NpcSay_on
							// false and leaves it true. Without that test the second if would undo
							// the first.
							case 10000:
								if (Game_Team.Apc_KaluoTank_off == false && NpcSay_on == true) {
									Game_Team.Apc_KaluoTank_off = true;
									NpcSay_on = false;
								}
								if (Game_Team.Apc_KaluoTank_off == true && NpcSay_on == true) {
									Game_Team.Apc_KaluoTank_off = false;
									NpcSay_on = false;
								}

								// The toggle also raises Game_Team.ReTurn with the player
								// position, like joins and removals.
								Game_Team.ReTurn = true;
								Game_Team.Apc_ComeBack_V3 = Game.Player_V3;
								Xuan_on = false;
								break;
							}
						}
						break;
					// Same as 9044 for the Apc_Nina fields and Game_Team.Apc_NinaMoto_off.
					case 9045:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：你想干什么啊？";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								Xuan_on = true;
								label_xuan1.text = "没事";
								label_xuan2.text = "解散";
								Button_TabOff.SetActive (true);
								break;
							case 101:
								Xuan_on = false;
								NpcSay_on = false;
								break;
							case 201:
								Game_Team.Apc_Nina_on = 0;
								PlayerPrefs.SetInt ("Apc_Nina_on", 0);
								Apc_Nina.Hp = 99999999;
								PlayerPrefs.SetInt ("Apc_Nina_Hp", 99999999);
								Apc_NinaMoto.Hp = 99999999;
								PlayerPrefs.SetInt ("Apc_NinaMoto_Hp", 99999999);

								Game_Team.ReTurn = true;
								Game_Team.Apc_ComeBack_V3 = Game.Player_V3;

								Xuan_on = false;
								NpcSay_on = false;
								break;
							case 10000:
								if (Game_Team.Apc_NinaMoto_off == false && NpcSay_on == true) {
									Game_Team.Apc_NinaMoto_off = true;
									NpcSay_on = false;
								}
								if (Game_Team.Apc_NinaMoto_off == true && NpcSay_on == true) {
									Game_Team.Apc_NinaMoto_off = false;
									NpcSay_on = false;
								}

								Game_Team.ReTurn = true;
								Game_Team.Apc_ComeBack_V3 = Game.Player_V3;
								Xuan_on = false;
								break;
							}
						}
						break;
					// Same as 9044 for the Apc_Louis fields and Game_Team.Apc_LouisTank_off.
					case 9046:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_126";
								label_text.text = "路易斯：哟呵，不需要姐姐帮忙了吗？";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								Xuan_on = true;
								label_xuan1.text = "没事";
								label_xuan2.text = "解散";
								Button_TabOff.SetActive (true);
								break;
							case 101:
								Xuan_on = false;
								NpcSay_on = false;
								break;
							case 201:
								Game_Team.Apc_Louis_on = 0;
								PlayerPrefs.SetInt ("Apc_Louis_on", 0);
								Apc_Louis.Hp = 99999999;
								PlayerPrefs.SetInt ("Apc_Louis_Hp", 99999999);
								Apc_LouisTank.Hp = 99999999;
								PlayerPrefs.SetInt ("Apc_LouisTank_Hp", 99999999);

								Game_Team.ReTurn = true;
								Game_Team.Apc_ComeBack_V3 = Game.Player_V3;

								Xuan_on = false;
								NpcSay_on = false;
								break;
							case 10000:
								if (Game_Team.Apc_LouisTank_off == false && NpcSay_on == true) {
									Game_Team.Apc_LouisTank_off = true;
									NpcSay_on = false;
								}
								if (Game_Team.Apc_LouisTank_off == true && NpcSay_on == true) {
									Game_Team.Apc_LouisTank_off = false;
									NpcSay_on = false;
								}

								Game_Team.ReTurn = true;
								Game_Team.Apc_ComeBack_V3 = Game.Player_V3;
								Xuan_on = false;
								break;
							}
						}
						break;
					case 9047:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_135";
								label_text.text = "帕希娅：你好，我叫帕希娅";
								break;
							case 1:
								icon.spriteName = "Npc_135";
								label_text.text = "帕希娅：狗狗是很厉害的呢";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9048:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_136";
								label_text.text = "赫拉博士：连发系统、物理防御力墙、反应力墙、反击装置、融合C……";
								break;
							case 1:
								icon.spriteName = "Npc_136";
								label_text.text = "赫拉博士：哦哦你是赫拉……哦不，我是赫拉，这个巨大兵器的制造者";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9049:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：建造中的巨大战车";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9050:
						{
							// Luka's quest 00007 goes 1 (from 100031), then 2 here, 3 here, then 4
							// (from 9055), then 9999 here. Each branch moves the state on as it
							// closes: the step runs every frame, and the next state's branch must not
							// take over the open talk.
							if (PlayerPrefs.GetInt ("FeederTask_00007_Save", 0) == 1) {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_101";
									label_text.text = "卢卡：！！……你怎么会找到这来的？";
									break;
								case 1:
									icon.spriteName = "Npc_101";
									label_text.text = "卢卡：我赶回来找团长汇报战况";
									break;
								case 2:
									icon.spriteName = "Npc_101";
									label_text.text = "卢卡：又不知道他跑哪里去了……";
									break;
								case 3:
									PlayerPrefs.SetInt ("FeederTask_00007_Save", 2);
									NpcSay_on = false;
									break;
								}
							} else if (PlayerPrefs.GetInt ("FeederTask_00007_Save", 0) == 2) {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_101";
									label_text.text = "卢卡：其实团长一直在找你呢，不过他还没见过你";
									break;
								case 1:
									icon.spriteName = "Npc_101";
									label_text.text = "卢卡：自从在勇士中心听说出现了一个很强的红发猎人，他就很激动了";
									break;
								case 2:
									icon.spriteName = "Npc_0";
									label_text.text = Player.Name + "：……";
									break;
								case 3:
									PlayerPrefs.SetInt ("FeederTask_00007_Save", 3);
									NpcSay_on = false;
									break;
								}
							} else if (PlayerPrefs.GetInt ("FeederTask_00007_Save", 0) == 4) {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_101";
									label_text.text = "卢卡：原来又去那里了啊";
									break;
								case 1:
									icon.spriteName = "Npc_101";
									label_text.text = "卢卡：要不我们去找他吧？";
									break;
								case 2:
									PlayerPrefs.SetInt ("FeederTask_00007_Save", 9999);
									NpcSay_on = false;
									break;
								}
							} else if (PlayerPrefs.GetInt ("FeederTask_00007_Save", 0) >= 9999 && Game_Team.Apc_ComeBack_Max < 3 && Game_Team.Apc_Luka_on == 0) {
								if (Game_Team.Apc_Luka_feel > 0) {
									// A band on both sides. -50 to 50 inclusive joins. Above 50
									// and below 80, or below -50 and above -80, gives the busy
									// lines. 80 or more, or -80 or less, gives the last line. For
									// example, 60 is busy and -80 is last.
									if (Game_Hunter.Hunter_GaE >= -50 && Game_Hunter.Hunter_GaE <= 50) {
										switch (SayNum) {
										case 0:
											icon.spriteName = "Npc_101";
											label_text.text = "卢卡：带我去冒险啊！";
											break;
										case 1:
											icon.spriteName = "Npc_101";
											label_text.text = "卢卡：带我去冒险啊啊！！";
											break;
										case 2:
											icon.spriteName = "Npc_0";
											label_text.text = Player.Name + "：……";
											Xuan_on = true;
											label_xuan1.text = "好的";
											label_xuan2.text = "离开";
											break;
										// Join, shaped like step 102 of 9011 but for the
										// Apc_Luka_on key.
										case 102:
											Game_Team.Apc_Luka_on = 1;
											PlayerPrefs.SetInt ("Apc_Luka_on", 1);

											Game_Team.ReTurn = true;
											Game_Team.Apc_ComeBack_V3 = Game.Player_V3;

											UI_fire.Say_inTeam_on = true;

											Xuan_on = false;
											NpcSay_on = false;
											break;
										case 202:
											Xuan_on = false;
											NpcSay_on = false;
											break;
										}
									} else if (Game_Hunter.Hunter_GaE < -50 && Game_Hunter.Hunter_GaE > -80 || Game_Hunter.Hunter_GaE > 50 && Game_Hunter.Hunter_GaE < 80) {
										switch (SayNum) {
										case 0:
											icon.spriteName = "Npc_101";
											label_text.text = "卢卡：忙着呢……我要去修战车";
											break;
										case 1:
											icon.spriteName = "Npc_101";
											label_text.text = "卢卡躲着你";
											break;
										case 2:
											NpcSay_on = false;
											break;
										}
									} else {
										switch (SayNum) {
										case 0:
											icon.spriteName = "Npc_101";
											label_text.text = "卢卡：感觉你变得极端了呢";
											break;
										case 1:
											NpcSay_on = false;
											break;
										}
									}
								} else {
									switch (SayNum) {
									case 0:
										icon.spriteName = "Npc_101";
										label_text.text = "卢卡默默地摆弄着机械了";
										break;
									case 1:
										NpcSay_on = false;
										break;
									}
								}

							} else {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_101";
									label_text.text = "卢卡：将成为伟大机械师的男人，卢卡！";
									break;
								case 1:
									icon.spriteName = "Npc_101";
									label_text.text = "卢卡：嘻嘻";
									break;
								case 2:
									NpcSay_on = false;
									break;
								}
							}
						}
						break;
					// Same as 9044 for the Apc_Luka fields and Game_Team.Apc_LukaTank_off.
					case 9051:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：啊啊啊……别赶我走啊";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								Xuan_on = true;
								label_xuan1.text = "没事";
								label_xuan2.text = "解散";
								Button_TabOff.SetActive (true);
								break;
							case 101:
								Xuan_on = false;
								NpcSay_on = false;
								break;
							case 201:
								Game_Team.Apc_Luka_on = 0;
								PlayerPrefs.SetInt ("Apc_Luka_on", 0);
								Apc_Luka.Hp = 99999999;
								PlayerPrefs.SetInt ("Apc_Luka_Hp", 99999999);
								Apc_LukaTank.Hp = 99999999;
								PlayerPrefs.SetInt ("Apc_LukaTank_Hp", 99999999);

								Game_Team.ReTurn = true;
								Game_Team.Apc_ComeBack_V3 = Game.Player_V3;

								Xuan_on = false;
								NpcSay_on = false;
								break;
							case 10000:
								if (Game_Team.Apc_LukaTank_off == false && NpcSay_on == true) {
									Game_Team.Apc_LukaTank_off = true;
									NpcSay_on = false;
								}
								if (Game_Team.Apc_LukaTank_off == true && NpcSay_on == true) {
									Game_Team.Apc_LukaTank_off = false;
									NpcSay_on = false;
								}

								Game_Team.ReTurn = true;
								Game_Team.Apc_ComeBack_V3 = Game.Player_V3;
								Xuan_on = false;
								break;
							}
						}
						break;
					case 9052:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_138";
								label_text.text = "裁决者士兵：请安静！";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9053:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "建造用机器人：滴滴……";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9054:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "建造用机器人：滴滴……";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9055:
						{
							// Quest 00007 moves from 3 to 4 only here, on the closing step.
							// Otherwise the text depends on whether any of Apc_Nina_on,
							// Apc_Louis_on or Apc_Kaluo_on is 1.
							if (PlayerPrefs.GetInt ("FeederTask_00007_Save", 0) == 3) {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_137";
									label_text.text = "运输长-莱兰特：团长？刚刚去列车中心呢";
									break;
								case 1:
									icon.spriteName = "Npc_137";
									label_text.text = "运输长-莱兰特：听说运输路线出问题，他就去看了";
									break;
								case 2:
									PlayerPrefs.SetInt ("FeederTask_00007_Save", 4);
									NpcSay_on = false;
									break;
								}
							} else if (Game_Team.Apc_Nina_on == 1 || Game_Team.Apc_Louis_on == 1 || Game_Team.Apc_Kaluo_on == 1) {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_137";
									label_text.text = "运输长-莱兰特：灰色者的来这里干什么？";
									break;
								case 1:
									icon.spriteName = "Npc_137";
									label_text.text = "运输长-莱兰特：哈哈海里不好玩了吗";
									break;
								case 2:
									NpcSay_on = false;
									break;
								}
							} else {
								switch (SayNum) {
								case 0:
									icon.spriteName = "Npc_137";
									label_text.text = "运输长-莱兰特：我是莱兰特，管理这的资源配置";
									break;
								case 1:
									icon.spriteName = "Npc_137";
									label_text.text = "运输长-莱兰特：我们虽然人少，但是战斗力有绝对信心";
									break;
								case 2:
									icon.spriteName = "Npc_137";
									label_text.text = "运输长-莱兰特：区区掠夺者根本不足为惧";
									break;
								case 3:
									NpcSay_on = false;
									break;
								}
							}
						}
						break;
					case 9056:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_139";
								label_text.text = "第10使徒：我是由超级电脑诺亚创造的机械人，编号10";
								break;
							case 1:
								icon.spriteName = "Npc_139";
								label_text.text = "第10使徒：负责监视人类活动，并收集各种信息";
								break;
							case 2:
								icon.spriteName = "Npc_139";
								label_text.text = "第10使徒：人类貌似是将我们称为诺亚使徒";
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9057:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_139";
								label_text.text = "第10使徒：这里曾经是人类的实验室";
								break;
							case 1:
								icon.spriteName = "Npc_139";
								label_text.text = "第10使徒：以前的果实也是黑色的吗？";
								break;
							case 2:
								icon.spriteName = "Npc_139";
								label_text.text = "第10使徒：可惜，就连最高权限的网络里也没留下什么记录了";
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9058:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_139";
								label_text.text = "第10使徒：根据共享信息，是你击败了9号呢，猎人" + Player.Name;
								break;
							case 1:
								icon.spriteName = "Npc_139";
								label_text.text = "第10使徒：放心吧，我不会伤害你的，就算作为Zero的创造物";
								break;
							case 2:
								icon.spriteName = "Npc_139";
								label_text.text = "第10使徒：我们都是具有独立思考能力，智能是在无数的矛盾中进化，而且我并不认同Zero的答案";
								// Quest 00012 is saved on the line before the close: 1 here, 2 in
								// 9059 and 3 in 9060. Each write repeats for as long as that line
								// is shown.
								PlayerPrefs.SetInt ("FeederTask_00012_Save", 1);
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9059:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_139";
								label_text.text = "第10使徒：我们是Zero为了改变世界而制造的，同时也是为了保护自己";
								break;
							case 1:
								icon.spriteName = "Npc_139";
								label_text.text = "第10使徒：毕竟我们都很脆弱";
								PlayerPrefs.SetInt ("FeederTask_00012_Save", 2);
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9060:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_139";
								label_text.text = "第10使徒：使徒的能力是不等的，比如你们击败的9号只是负责改造生物的辅助机械";
								break;
							case 1:
								icon.spriteName = "Npc_139";
								label_text.text = "第10使徒：而我则是负责收集各种信息";
								break;
							case 2:
								icon.spriteName = "Npc_139";
								label_text.text = "第10使徒：被称为监视者";
								PlayerPrefs.SetInt ("FeederTask_00012_Save", 3);
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9061:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_140";
								label_text.text = "希德：我是裁决者团长，希德！";
								break;
							case 1:
								icon.spriteName = "Npc_140";
								label_text.text = "希德：猎人吗？别在这里待太久了，很危险的";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9062:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_140";
								label_text.text = "希德：嗯？卢卡~";
								// Quest 00013 advances across 9062, 9063, 9065, 9066 and 9067,
								// writing 1 to 5, each on one of its talk's lines.
								PlayerPrefs.SetInt ("FeederTask_00013_Save", 1);
								break;
							case 1:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：团长~";
								break;
							case 2:
								icon.spriteName = "Npc_140";
								label_text.text = "希德：你怎么在这？";
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9063:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_140";
								label_text.text = "希德：原本是打算来这里找些补给的，没想到刚下车就被这几个缠上了";
								PlayerPrefs.SetInt ("FeederTask_00013_Save", 2);
								break;
							case 1:
								icon.spriteName = "Npc_140";
								label_text.text = "希德：商会的人也不知道跑哪去了";
								break;
							case 2:
								icon.spriteName = "Npc_140";
								label_text.text = "希德：嗯？大蠕虫？那不是列车吗";
								break;
							case 3:
								icon.spriteName = "Npc_0";
								label_text.text = "……";
								break;
							case 4:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9064:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "流浪者：……";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9065:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_140";
								label_text.text = "希德：你就是卢卡经常提起的红发猎人吗？";
								PlayerPrefs.SetInt ("FeederTask_00013_Save", 3);
								break;
							case 1:
								icon.spriteName = "Npc_140";
								label_text.text = "希德：看你的眼神确实有点强悍……哈哈有趣";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = "……";
								break;
							case 3:
								icon.spriteName = "Npc_140";
								label_text.text = "希德：很久以前也遇到过一个红发的小家伙，他也很强呢……";
								break;
							case 4:
								icon.spriteName = "Npc_140";
								label_text.text = "希德：嗯？……（挠挠头）";
								break;
							case 5:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9066:
						{
							switch (SayNum) {
							case 0:
								// Only the text depends on Apc_Louis_on; both lines save quest
								// 00013 as 4.
								if (Game_Team.Apc_Louis_on == 1) {
									icon.spriteName = "Npc_140";
									label_text.text = "希德：嗯？灰色者的大姐怎么也来了";
								} else {
									icon.spriteName = "Npc_140";
									label_text.text = "希德：不可能吧……那种情况下";
								}
								PlayerPrefs.SetInt ("FeederTask_00013_Save", 4);
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 9067:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "嘀嘀！嘀……（希德的通讯器响了起来）";
								if (Obj_on == false) {
									// Say_obj[10] is the highest index used, so the array must
									// hold at least 11 prefabs.
									Instantiate (Say_obj [10], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_140";
								label_text.text = "希德：……赫拉……嗯嗯呢（通话中）";
								break;
							case 2:
								icon.spriteName = "Npc_140";
								label_text.text = "希德：C装置是吧，我找商会的人问问，博士……（挂断通讯）";
								break;
							case 3:
								icon.spriteName = "Npc_0";
								label_text.text = "沉默中……";
								break;
							case 4:
								icon.spriteName = "Npc_140";
								label_text.text = "希德：你……有看到过一个背着一堆东西的人吗？";
								PlayerPrefs.SetInt ("FeederTask_00013_Save", 5);
								break;
							case 5:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 10000:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：这个地方？";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：曾经来过吗，有种熟悉的感觉";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 10001:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：想不起来了，头好痛……";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：黑色的战车？";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：啊……烦人的生物";
								break;
							case 3:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：先启动副炮自动射击装置吧";
								// Raised on every frame step 3 is shown; the repeated assignment
								// is harmless.
								Player.Fire_fupao_on = true;
								break;
							case 4:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 10002:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：模糊的记忆啊";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 10003:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_117";
								label_text.text = "荒野战狗：汪汪！汪！";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：先迎战吧！";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 10004:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：算了，应该不是这里";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "“你看了看手中的项链”";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								break;
							case 3:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：原来已经过了这么久……";
								break;
							case 4:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：返回城镇补给吧";
								break;
							// Final step. It closes, saves main task 1, sets a batch of Game
							// fields and the UI_fire transition flags, then calls
							// Game.Game_AllReTurn(). As a closing step it runs for one frame, so
							// the transition starts once.
							case 5:
								NpcSay_on = false;
								PlayerPrefs.SetInt ("Task_Main_ID", 1);

								Game.User_Num = 0;
								Game.Town_Save_Lado = 1;
								PlayerPrefs.SetInt ("Town_Save_Lado", 1);
								Game.UI_Town_Num = 0;
								Game.OutDian_Num = 10000;

								Game.InTown = true;
								Game.OutDian_on = false;
								UI_fire.To_on = true;
								UI_fire.ToNextScene_heidi_on = true;
								Game.Game_AllReTurn ();
								break;
							}
						}
						break;
					case 10005:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：前方是巨型防御炮台，据闻已经失控，进入其攻击范围将无法避免战斗！";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 10006:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：空气已经浑浊到这个程度了吗？咳咳……";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20001:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：附近是有蚁巢吧，这大量变异蚂蚁是从哪里出来的？";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20002:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：难道还有更大型的变异蚂蚁？";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20003:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "轰隆！！？！";
								if (Obj_on == false) {
									Instantiate (Say_obj [0], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								// The shake flag is outside the latch, so it is raised on every
								// frame of the step while the spawn happens once. Step 1 clears
								// Obj_on so step 2 can spawn again.
								ShakeCamera.Zhendong = true;
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：什么声音？？";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = "轰隆！！！？！";
								if (Obj_on == false) {
									Instantiate (Say_obj [0], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								ShakeCamera.Zhendong = true;
								break;
							case 3:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：像是从北边传来的";
								break;
							case 4:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20004:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：看来要先教训这些烦人的机械啊";
								break;
							case 1:
								NpcSay_on = false;
								// Main task 8 and TaskKill_gemasixiao 0 are written on the closing
								// step, so once.
								PlayerPrefs.SetInt ("Task_Main_ID", 8);
								PlayerPrefs.SetInt ("TaskKill_gemasixiao", 0);
								break;
							}
						}
						break;
					case 20005:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "卫星地图：嗞嗞..";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = "卫星地图损坏了，看来是刚才战斗中被击中了";
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20006:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：噗！";
								break;
							case 1:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：你的卫星地图也坏了吗？";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								// Choice on step 2. The first answer runs 102 to 105; the second
								// runs 202 and 203.
								Xuan_on = true;
								label_xuan1.text = "是的";
								label_xuan2.text = "没有";
								break;
							case 102:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：没想到还能遇上和我一样衰的人";
								Xuan_on = false;
								break;
							case 103:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：我可以帮你修理哦，不过要给我材料";
								break;
							case 104:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：给我去从重甲坦克那取3个零件回来吧";
								// Main task moves from 9 to 10 only if it is exactly 9, so
								// replaying this talk does not move it. TaskKill_tank_1 is reset
								// to 0 on every frame this line is shown.
								if (PlayerPrefs.GetInt ("Task_Main_ID", 0) == 9) {
									PlayerPrefs.SetInt ("Task_Main_ID", 10);
								}
								PlayerPrefs.SetInt ("TaskKill_tank_1", 0);
								break;
							case 105:
								NpcSay_on = false;
								break;
							case 202:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：哦，真幸运啊";
								Xuan_on = false;
								break;
							case 203:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20007:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：回去找卢卡吧";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20008:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：猎人就是不一样，这么快就收集好了，而且……";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：而且什么？";
								break;
							case 2:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：还笨";
								break;
							case 3:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								break;
							case 4:
								icon.spriteName = "Npc_0";
								label_text.text = "卢卡消失了";
								// Main task moves from 11 to 12 only when it is exactly 11.
								if (PlayerPrefs.GetInt ("Task_Main_ID", 0) == 11) {
									PlayerPrefs.SetInt ("Task_Main_ID", 12);
								}
								break;
							case 5:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20009:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：应该是经过这片树林";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20010:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_114";
								label_text.text = "波布警察：希望你能协助我们除掉在这附近的恐怖巨鳄";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20011:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：回去告诉波布的人们吧";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20012:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_114";
								label_text.text = "波布警察：谢谢你为这里的付出";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								// Both answers run parallel tails, 101 to 106 and 201 to 206,
								// which differ in a few lines, and neither writes progress.
								Xuan_on = true;
								label_xuan1.text = "职责";
								label_xuan2.text = "哼";
								break;
							case 101:
								icon.spriteName = "Npc_114";
								label_text.text = "波布警察：真是个好猎人啊";
								Xuan_on = false;
								break;
							case 102:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：这有机械师吗？";
								break;
							case 103:
								icon.spriteName = "Npc_114";
								label_text.text = "波布警察：你找卢卡？他又去拉多了";
								break;
							case 104:
								icon.spriteName = "Npc_114";
								label_text.text = "波布警察：说是还点东西给遇到的傻瓜猎人";
								break;
							case 105:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								break;
							case 106:
								NpcSay_on = false;
								break;
							case 201:
								icon.spriteName = "Npc_114";
								label_text.text = "波布警察：……";
								Xuan_on = false;
								break;
							case 202:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：这有机械师吗？";
								break;
							case 203:
								icon.spriteName = "Npc_114";
								label_text.text = "波布警察：你找卢卡？他又去拉多了";
								break;
							case 204:
								icon.spriteName = "Npc_114";
								label_text.text = "波布警察：真是个待不住的小子";
								break;
							case 205:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								break;
							case 206:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20013:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：啊啊……别打我";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：快给我修好地图";
								break;
							case 2:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：好啦好啦，知道了";
								break;
							case 3:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：能再拜托你帮个忙吗？";
								break;
							case 4:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								// Choice on step 4, so the answers land on 104 and 204.
								Xuan_on = true;
								label_xuan1.text = "快说";
								label_xuan2.text = "打他";
								break;
							case 104:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：帮我打倒里面的大乌龟";
								Xuan_on = false;
								// Only when the main task is 18: it moves to 19, and the
								// TaskKill_Boss_StoneRover key and the stone-rover timer are
								// zeroed in memory and in PlayerPrefs.
								if (PlayerPrefs.GetInt ("Task_Main_ID", 0) == 18) {
									PlayerPrefs.SetInt ("Task_Main_ID", 19);
									PlayerPrefs.SetInt ("TaskKill_Boss_StoneRover", 0);
									Game.Boss_StoneRover_Timer = 0;
									PlayerPrefs.SetFloat ("Boss_StoneRover_Timer", 0);
								}
								break;
							case 105:
								NpcSay_on = false;
								break;
							case 204:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：啊啊……呜呜……";
								Xuan_on = false;
								break;
							case 205:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20014:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：回去告诉卢卡";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20015:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：呜呜……谢谢你";
								break;
							case 1:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：你就是那个很厉害的红发猎人吧？";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								Xuan_on = true;
								label_xuan1.text = "哼~";
								label_xuan2.text = "你觉得呢？";
								break;
							case 102:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：啊啊！！";
								Xuan_on = false;
								break;
							case 103:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：太好了，果然是你！！";
								break;
							case 104:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：可以带我去冒险吗？？？";
								break;
							case 105:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：滚开！";
								break;
							case 106:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：……呜呜";
								break;
							case 107:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：地图修好了吗？";
								break;
							case 108:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：……给你";
								// Checking for main task 20 means the map item is given once,
								// though the line is shown for many frames. Step 208 repeats this
								// for the other answer.
								if (PlayerPrefs.GetInt ("Task_Main_ID", 0) == 20) {
									PlayerPrefs.SetInt ("Task_Main_ID", 21);
									Game_Items.Get_Items ("Items_Map", 1, true);
								}
								break;
							case 109:
								icon.spriteName = "Npc_0";
								label_text.text = "卢卡离开了";
								break;
							case 110:
								NpcSay_on = false;
								break;
							case 202:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：啊啊！！";
								Xuan_on = false;
								break;
							case 203:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：太好了，果然是你！！";
								break;
							case 204:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：可以带我去冒险吗？？？";
								break;
							case 205:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：滚开！";
								break;
							case 206:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：……呜呜";
								break;
							case 207:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：地图修好了吗？";
								break;
							case 208:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：……给你，再见……";
								if (PlayerPrefs.GetInt ("Task_Main_ID", 0) == 20) {
									PlayerPrefs.SetInt ("Task_Main_ID", 21);
									Game_Items.Get_Items ("Items_Map", 1, true);
								}
								break;
							case 209:
								icon.spriteName = "Npc_0";
								label_text.text = "卢卡离开了";
								break;
							case 210:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20016:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：应该很接近了";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20017:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：去附近走一圈吧";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20018:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "轰隆！！？！";
								if (Obj_on == false) {
									Instantiate (Say_obj [0], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								ShakeCamera.Zhendong = true;
								break;
							case 1:
								label_text.text = Player.Name + "：？！";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：这漫天的导弹群是什么回事";
								if (Obj_on == false) {
									Instantiate (Say_obj [0], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								ShakeCamera.Zhendong = true;
								break;
							case 3:
								// The last step clears the latch itself before closing; the
								// close-down would clear it as well.
								Obj_on = false;
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20019:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：又是巨型炮这种笨重武器吗？";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：看来是电脑短路了啊";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：一直这种无差别轰炸会破坏这片区域的";
								break;
							case 3:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：既然这样，就由我来制止它吧";
								break;
							case 4:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20020:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：哼~威力再强，打不中的武器有什么用";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：继续往前走吧";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20021:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：以前来过这里吧？";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：那个繁华的奥拉城";
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20022:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：这片废墟就是奥拉？";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：发生什么事了";
								break;
							case 3:
								icon.spriteName = "Npc_118";
								label_text.text = "流浪者：几年前这里被掠夺者军团袭击了……";
								break;
							case 4:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：呵呵，看来那时挺热闹啊";
								break;
							case 5:
								icon.spriteName = "Npc_118";
								label_text.text = "流浪者：……";
								break;
							case 6:
								icon.spriteName = "Npc_118";
								label_text.text = "流浪者：这座城现在也就成了我们流浪者的营地了";
								break;
							case 7:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20023:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：站住！";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：哼！掠夺者？";
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20024:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：……好强，你是什么人！";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：掠夺者吗？";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								// Both answers lead into the same eleven-line tail, 102 to 112 or
								// 202 to 212, differing only in the first reply.
								Xuan_on = true;
								label_xuan1.text = "不是！";
								label_xuan2.text = "愚蠢的人！";
								break;
							case 102:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：……";
								Xuan_on = false;
								break;
							case 103:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：那你为什么要破坏巨型炮？";
								Xuan_on = false;
								break;
							case 104:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：那可是用来阻挡掠夺者的……";
								break;
							case 105:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：我只看到一座发疯的炮台！山那边都快被炸成蜂窝了";
								break;
							case 106:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：啊……电脑坏了吗";
								break;
							case 107:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：啊……对不起啊";
								break;
							case 108:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：我们灰色者会去那边道歉的了";
								break;
							case 109:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：正式介绍一下";
								break;
							case 110:
								icon.spriteName = "Npc_110";
								label_text.text = "？？？：我是灰色者第三队队长";
								break;
							case 111:
								icon.spriteName = "Npc_110";
								label_text.text = "？？？：我叫尼娜";
								break;
							case 112:
								NpcSay_on = false;
								break;
							case 202:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：……哈……哈哈";
								Xuan_on = false;
								break;
							case 203:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：那你为什么要破坏巨型炮？";
								Xuan_on = false;
								break;
							case 204:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：那可是用来阻挡掠夺者的……";
								break;
							case 205:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：我只看到一座发疯的炮台！山那边都快被炸成蜂窝了";
								break;
							case 206:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：啊……电脑坏了吗";
								break;
							case 207:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：啊……对不起啊";
								break;
							case 208:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：我们灰色者会去那边道歉的了";
								break;
							case 209:
								icon.spriteName = "Npc_0";
								label_text.text = "？？？：正式介绍一下";
								break;
							case 210:
								icon.spriteName = "Npc_110";
								label_text.text = "？？？：我是灰色者第三队队长";
								break;
							case 211:
								icon.spriteName = "Npc_110";
								label_text.text = "？？？：我叫尼娜";
								break;
							case 212:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20025:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：你那么厉害，要不加入我们吧？";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								// Choice on step 1. 101 leads to 102, which saves main task 31 and
								// closes. 201 to 205 give an explanation and close without saving
								// it.
								Xuan_on = true;
								label_xuan1.text = "好啊";
								label_xuan2.text = "什么组织？";
								break;
							case 101:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：太好了~跟我来吧";
								Xuan_on = false;
								break;
							case 102:
								PlayerPrefs.SetInt ("Task_Main_ID", 31);
								NpcSay_on = false;
								break;
							case 201:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：我们是对抗掠夺者的组织";
								Xuan_on = false;
								break;
							case 202:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：都是一些在战火中无家可归的人们组成的";
								break;
							case 203:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：如同流浪者一般，在战场中游荡";
								break;
							case 204:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：正希望有如你这样的强者出现，能带我们夺回家园呢";
								break;
							case 205:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20026:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：跟着我哦，别走丢了哈";
								break;
							case 1:
								// Talks 20026, 20027 and 20028 save main task 32, 33 and 34 on
								// their closing steps.
								PlayerPrefs.SetInt ("Task_Main_ID", 32);
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20027:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：从这里进去";
								break;
							case 1:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：为了防止入侵，我们在入口处都会做些机关";
								break;
							case 2:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：应该难不倒你的";
								break;
							case 3:
								icon.spriteName = "Npc_0";
								label_text.text = "尼娜离开了";
								break;
							case 4:
								PlayerPrefs.SetInt ("Task_Main_ID", 33);
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 20028:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：喝两杯吗？";
								break;
							case 1:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：哈哈，猎人不喝酒的吗？";
								break;
							case 2:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：你应该也经历过不少战斗吧";
								break;
							case 3:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								break;
							case 4:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：（咕噜……）";
								break;
							case 5:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：（咕噜……咕噜……）";
								break;
							case 6:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：啊哈……额……";
								break;
							case 7:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：看来她有点醉了呢";
								break;
							case 8:
								PlayerPrefs.SetInt ("Task_Main_ID", 34);
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100001:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：呜呜……";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "（微风吹过……）";
								break;
							case 2:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：咦！";
								break;
							case 3:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：太好了！终于有人来了！";
								break;
							case 4:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：你可以帮姐姐修理战车吗？";
								break;
							case 5:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								// Choice on step 5. 105 starts quest 00001 at 1, rewritten every
								// frame it is shown; 205 is the refusal.
								Xuan_on = true;
								label_xuan1.text = "好吧";
								label_xuan2.text = "不理她";
								break;
							case 105:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：啊~太好了！";
								Xuan_on = false;
								PlayerPrefs.SetInt ("FeederTask_00001_Save", 1);
								break;
							case 106:
								NpcSay_on = false;
								break;
							case 205:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：你怎么这样……";
								Xuan_on = false;
								break;
							case 206:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100002:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：啊！啊！修理包！给我的吗？";
								break;
							case 1:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：谢谢你！（张开手抱过来，你本能的瞬间躲开了）";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = "伊利亚修理战车中……";
								break;
							case 3:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：呼~";
								break;
							case 4:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：呜呼~修好啦，哈哈";
								break;
							case 5:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100003:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：你也是猎人？";
								break;
							case 1:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：没见过你耶，灰头灰脸的样子，和我一个水平吧……";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：要不打一场？";
								break;
							case 3:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：嘻嘻~我很强哒";
								break;
							case 4:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：下次吧，要赶着把食物带回去给孩子们呢";
								break;
							case 5:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								break;
							case 6:
								icon.spriteName = "Npc_102";
								label_text.text = "伊利亚：你也快走吧，这里太危险了";
								break;
							case 7:
								icon.spriteName = "Npc_0";
								label_text.text = "伊利亚离开了";
								// Quest 00001 ends at 9999 on the line before the close.
								PlayerPrefs.SetInt ("FeederTask_00001_Save", 9999);
								break;
							case 8:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100004:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_120";
								label_text.text = "雷欧：怎么办啊~~怎么办啊~（很苦恼的样子）";
								break;
							case 1:
								icon.spriteName = "Npc_120";
								label_text.text = "雷欧：物资太紧缺了，别说给大家吃顿饱的，都是没点营养的干粮！";
								break;
							case 2:
								icon.spriteName = "Npc_120";
								label_text.text = "雷欧：孩子也快出世了……怎么办啊~怎么办啊~";
								break;
							case 3:
								icon.spriteName = "Npc_0";
								label_text.text = "……";
								break;
							case 4:
								icon.spriteName = "Npc_120";
								label_text.text = "雷欧：啊！对了！你可以帮我去取点牛奶吗？";
								break;
							case 5:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								Xuan_on = true;
								label_xuan1.text = "接受";
								label_xuan2.text = "拒绝";
								break;
							case 105:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：好吧，哪里还有这种东西？";
								Xuan_on = false;
								// Quest 00005 is saved as 1 on the first answer; 100006 ends it at
								// 9999 on its fifth line.
								PlayerPrefs.SetInt ("FeederTask_00005_Save", 1);
								break;
							case 106:
								icon.spriteName = "Npc_120";
								label_text.text = "雷欧：基地外面有几头尼娜养的奶牛……";
								break;
							case 107:
								icon.spriteName = "Npc_120";
								label_text.text = "雷欧：不过你要小心啊，发起怒来，那可是很危险的";
								break;
							case 108:
								NpcSay_on = false;
								break;
							case 205:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：我很忙";
								Xuan_on = false;
								break;
							case 206:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100005:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_120";
								label_text.text = "雷欧：哎哟，谢谢你啊";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "雷欧接过牛奶忙了起来……";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100006:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_120";
								label_text.text = "雷欧：啊哈，你又来了啊";
								break;
							case 1:
								icon.spriteName = "Npc_120";
								label_text.text = "雷欧：你是从哪来的啊？";
								break;
							case 2:
								icon.spriteName = "Npc_120";
								label_text.text = "雷欧：外面的世界还好吧，我好久没去远点的地方了";
								break;
							case 3:
								icon.spriteName = "Npc_120";
								label_text.text = "雷欧：其实这基地还有很多像我这样的，毕竟外面太危险";
								break;
							case 4:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：在这里待着真的好吗？";
								break;
							case 5:
								icon.spriteName = "Npc_120";
								label_text.text = "雷欧：唉……好想回去拉多";
								PlayerPrefs.SetInt ("FeederTask_00005_Save", 9999);
								break;
							case 6:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100007:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_122";
								label_text.text = "小女孩：可以帮我去找些牛奶吗？";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								Xuan_on = true;
								label_xuan1.text = "接受";
								label_xuan2.text = "拒绝";
								break;
							case 101:
								icon.spriteName = "Npc_122";
								label_text.text = "小女孩：谢谢你哟";
								Xuan_on = false;
								// Quest 00008 is saved as 1 on the first answer; 100008 pays it
								// out.
								PlayerPrefs.SetInt ("FeederTask_00008_Save", 1);
								break;
							case 102:
								NpcSay_on = false;
								break;
							case 201:
								icon.spriteName = "Npc_122";
								label_text.text = "小女孩：讨厌的哥哥";
								Xuan_on = false;
								break;
							case 202:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100008:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_122";
								label_text.text = "小女孩：谢谢大哥哥，这个送给你";
								// The reward runs once: the check for 1 is followed in the same
								// frame by writing 9999, so later frames of this step skip it. It
								// raises Hunter_GaE by 1, calls Game_Team.Feel with 2 for three
								// names and gives one Items_Armoredbag3.
								if (PlayerPrefs.GetInt ("FeederTask_00008_Save", 0) == 1) {
									Game_Hunter.HunterGaE (1);
									Game_Team.Feel ("尼娜", 2);
									Game_Team.Feel ("卡洛", 2);
									Game_Team.Feel ("路易斯", 2);
									Game_Items.Get_Items ("Items_Armoredbag3", 1, true);
									PlayerPrefs.SetInt ("FeederTask_00008_Save", 9999);
								}
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100009:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_122";
								label_text.text = "小女孩：哇，这个布娃娃可以送我吗？";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								Xuan_on = true;
								label_xuan1.text = "好的";
								label_xuan2.text = "拒绝";
								break;
							case 101:
								icon.spriteName = "Npc_122";
								label_text.text = "小女孩：谢谢你哟";
								Xuan_on = false;
								// GetOn guards the trade, since step 101 runs every frame. With
								// Items_muppet at 0 nothing is traded, yet GetOn is still set, so
								// later frames of this talk do not retry. Steps 102 and 202 clear
								// it.
								if (GetOn == false) {
									GetOn = true;
									if (PlayerPrefs.GetInt ("Items_muppet", 0) > 0) {
										Game_Hunter.HunterGaE (1);
										Game_Team.Feel ("尼娜", 2);
										Game_Team.Feel ("卡洛", 2);
										Game_Team.Feel ("路易斯", 2);

										Game_Items.Get_Items ("Items_muppet", -1, false);
										Game_Items.Get_Items ("Items_repairkit", 1, true);
									}
								}
								break;
							case 102:
								NpcSay_on = false;
								GetOn = false;
								break;
							case 201:
								icon.spriteName = "Npc_122";
								label_text.text = "小女孩：讨厌的哥哥";
								Xuan_on = false;
								break;
							case 202:
								NpcSay_on = false;
								GetOn = false;
								break;
							}
						}
						break;
					case 100010:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_124";
								label_text.text = "卡洛：来了啊，那就开始吧";
								break;
							case 1:
								icon.spriteName = "Npc_124";
								label_text.text = "卡洛：灰色者二队长，卡洛!";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100011:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_124";
								label_text.text = "卡洛：切……";
								break;
							case 1:
								// The line depends only on whether Game_Pet.User_Pet_State_Num is
								// 0.
								if (Game_Pet.User_Pet_State_Num == 0) {
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：挺厉害的嘛";
								} else {
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：无耻……居然放狗……";
								}
								break;
							case 2:
								if (Game_Pet.User_Pet_State_Num == 0) {
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：不如就……";
								} else {
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：……";
								}
								break;
							case 3:
								icon.spriteName = "Npc_124";
								label_text.text = "卡洛：？！糟糕，快跑！";
								ShakeCamera.Zhendong = true;
								// Quest 00004 is saved as 2 here; step 4 closes and calls
								// Game.Game_AllReTurn() once.
								PlayerPrefs.SetInt ("FeederTask_00004_Save", 2);
								break;
							case 4:
								NpcSay_on = false;
								Game.Game_AllReTurn ();
								break;
							}
						}
						break;
					case 100012:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_110";
								label_text.text = "愤怒的尼娜出现了！";
								if (Obj_on == false) {
									Instantiate (Say_obj [7], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								icon.spriteName = "Npc_110";
								label_text.text = "愤怒的尼娜：卡洛！" + Player.Name + "！ 你们给我站住！！不可以在这里打架！";
								Obj_on = false;
								break;
							case 2:
								icon.spriteName = "Npc_110";
								label_text.text = "愤怒的尼娜：啊啊啊啊啊啊！！！";
								if (Obj_on == false) {
									Instantiate (Say_obj [5], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 3:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：…………又是这个疯女人";
								// Quest 00004 is saved as 3 and the latch is cleared on the same
								// step.
								PlayerPrefs.SetInt ("FeederTask_00004_Save", 3);
								Obj_on = false;
								break;
							case 4:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100013:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_124";
								label_text.text = "卡洛：……下车啊";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100014:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_124";
								label_text.text = "卡洛：切……";
								break;
							case 1:
								if (Game_Pet.User_Pet_State_Num == 0) {
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：挺厉害的嘛";
								} else {
									icon.spriteName = "Npc_124";
									label_text.text = "卡洛：无耻……居然放狗……";
								}
								break;
							case 2:
								icon.spriteName = "Npc_124";
								label_text.text = "卡洛：不如就加入我们吧，啊...我先走了";
								// Quest 00004 is also saved as 3 here, then step 3 closes and
								// calls Game.Game_AllReTurn() once.
								PlayerPrefs.SetInt ("FeederTask_00004_Save", 3);
								break;
							case 3:
								NpcSay_on = false;
								Game.Game_AllReTurn ();
								break;
							}
						}
						break;
					case 100015:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：哎哎……";
								// Quest 00010 is saved as 3 on the first line.
								PlayerPrefs.SetInt ("FeederTask_00010_Save", 3);
								break;
							case 1:
								icon.spriteName = "Npc_124";
								label_text.text = "卡洛：呼……呼（喘气），路……易斯大姐";
								break;
							case 2:
								icon.spriteName = "Npc_124";
								label_text.text = "卡洛：终于赶到了";
								break;
							case 3:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：怎么你也在这？";
								break;
							case 4:
								icon.spriteName = "Npc_126";
								label_text.text = "金发女战士：你们认识？";
								break;
							case 5:
								icon.spriteName = "Npc_0";
								label_text.text = "被尼娜扯到一旁";
								break;
							case 6:
								icon.spriteName = "Npc_126";
								label_text.text = "金发女战士：哈哈哈哈";
								break;
							case 7:
								icon.spriteName = "Npc_126";
								label_text.text = "金发女战士：你好 " + Player.Name + "，我是路易斯，灰色者第一队长";
								break;
							case 8:
								icon.spriteName = "Npc_126";
								label_text.text = "路易斯：先把这里的事情了结，我们回去再好好聊聊";
								break;
							case 9:
								icon.spriteName = "Npc_126";
								label_text.text = "路易斯：想要击败使徒，先进行内部破坏吧，这边就交给你了，可爱的小子";
								break;
							case 10:
								NpcSay_on = false;
								Game.Game_AllReTurn ();
								break;
							}
						}
						break;
					case 100016:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：你终于出来啦";
								break;
							case 1:
								icon.spriteName = "Npc_124";
								label_text.text = "卡洛：呼……等你好久了，还以为就那样了呢";
								break;
							case 2:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：卡洛！";
								break;
							case 3:
								icon.spriteName = "Npc_126";
								label_text.text = "路易斯：哈哈哈哈";
								break;
							case 4:
								icon.spriteName = "Npc_126";
								label_text.text = "路易斯：开战啦，可爱的小子们";
								break;
							case 5:
								// Talks 100015 to 100020 all end by calling Game.Game_AllReTurn()
								// on the closing step, so once per talk.
								NpcSay_on = false;
								Game.Game_AllReTurn ();
								break;
							}
						}
						break;
					case 100017:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：我们是灰色者，我是尼娜";
								break;
							case 1:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：快离开！这里很危险";
								break;
							case 2:
								NpcSay_on = false;
								Game.Game_AllReTurn ();
								break;
							}
						}
						break;
					case 100018:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：呼呼呼……";
								break;
							case 1:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：幸好有你呢";
								break;
							case 2:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：我要回基地告诉大家这个好消息啦";
								break;
							case 3:
								NpcSay_on = false;
								Game.Game_AllReTurn ();
								break;
							}
						}
						break;
					case 100019:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_126";
								label_text.text = "路易斯：不错嘛，红发少年";
								break;
							case 1:
								icon.spriteName = "Npc_126";
								label_text.text = "路易斯：来基地一起庆祝吧";
								break;
							case 2:
								NpcSay_on = false;
								Game.Game_AllReTurn ();
								break;
							}
						}
						break;
					case 100020:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_124";
								label_text.text = "卡洛：果然，你能成为我们不错的战力呢";
								break;
							case 1:
								icon.spriteName = "Npc_124";
								label_text.text = "卡洛：跟我去灰色者基地，一块喝两杯吧";
								break;
							case 2:
								NpcSay_on = false;
								Game.Game_AllReTurn ();
								break;
							}
						}
						break;
					case 100021:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_124";
								label_text.text = "卡洛：……单挑啊";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100022:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：……";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100023:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_110";
								label_text.text = "尼娜：……啊啊啊啊啊！";
								if (Obj_on == false) {
									// Say_obj[8] is used only here.
									Instantiate (Say_obj [8], Vector3.zero, Quaternion.identity);
									Obj_on = true;
								}
								break;
							case 1:
								// This removal runs once, because the step closes in the same
								// frame and Apc_Nina_on becomes 0.
								Game_Team.Feel ("尼娜", -5);

								Game_Team.Apc_Nina_on = 0;
								PlayerPrefs.SetInt ("Apc_Nina_on", 0);
								Apc_Nina.Hp = 99999999;
								PlayerPrefs.SetInt ("Apc_Nina_Hp", 99999999);
								Apc_NinaMoto.Hp = 99999999;
								PlayerPrefs.SetInt ("Apc_NinaMoto_Hp", 99999999);

								Game_Team.ReTurn = true;
								Game_Team.Apc_ComeBack_V3 = Game.Player_V3;
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100024:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_123";
								label_text.text = "迪奇尔：不知道是不是最近用电多了";
								break;
							case 1:
								icon.spriteName = "Npc_123";
								label_text.text = "迪奇尔：（挠头中……）";
								break;
							case 2:
								icon.spriteName = "Npc_123";
								label_text.text = "迪奇尔：室内电压很不稳定";
								break;
							case 3:
								icon.spriteName = "Npc_123";
								label_text.text = "迪奇尔：你能帮我去看看那个电源吗？";
								break;
							case 4:
								icon.spriteName = "Npc_0";
								label_text.text = Player.Name + "：……";
								Xuan_on = true;
								label_xuan1.text = "好的";
								label_xuan2.text = "拒绝";
								break;
							// Choice on step 4. 104 starts quest 00011 at 1; 204 closes at once
							// with no reply line.
							case 104:
								Xuan_on = false;
								icon.spriteName = "Npc_123";
								label_text.text = "迪奇尔：太好了，从旁边房间可以下去的";
								PlayerPrefs.SetInt ("FeederTask_00011_Save", 1);
								break;
							case 105:
								NpcSay_on = false;
								break;
							case 204:
								Xuan_on = false;
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100025:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_123";
								label_text.text = "迪奇尔：怎样？是电源坏了吗";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100026:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_123";
								label_text.text = "迪奇尔：……哪来的大老鼠";
								break;
							case 1:
								icon.spriteName = "Npc_123";
								label_text.text = "迪奇尔：我去修理一下，谢谢了";
								// Pays out only when quest 00011 is at 2; the same frame writes
								// 9999, so it pays once. It raises Hunter_GaE by 5.
								if (PlayerPrefs.GetInt ("FeederTask_00011_Save", 0) == 2) {
									PlayerPrefs.SetInt ("FeederTask_00011_Save", 9999);
									Game_Hunter.HunterGaE (5);
									Game_Team.Feel ("尼娜", 2);
									Game_Team.Feel ("卡洛", 2);
									Game_Team.Feel ("路易斯", 2);
								}
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100027:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：啊啊啊……居然又遇到你了";
								break;
							case 1:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：果然是缘分啊";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100028:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_114";
								label_text.text = "民兵：求求你帮我牵制一会敌人";
								break;
							case 1:
								icon.spriteName = "Npc_114";
								label_text.text = "民兵：等我修好防御炮";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100029:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_114";
								label_text.text = "民兵：掠夺者经常会攻击这里，防御炮一旦失效就太可怕了";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100030:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_114";
								label_text.text = "民兵：还好这里地势有利防守，不然这里早就被敌人征服了呢";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100031:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：厉....厉害..";
								break;
							case 1:
								icon.spriteName = "Npc_101";
								label_text.text = "卢卡：别走，等我回来";
								// Starts quest 00007 at 1, which the chain in talk 9050 picks up.
								PlayerPrefs.SetInt ("FeederTask_00007_Save", 1);
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = "卢卡离开了";
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100032:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_114";
								label_text.text = "民兵：敌人来了！";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100033:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "陆地舰-指挥：攻击！攻击！";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "陆地舰-指挥：攻击！为了特谬拉大人！";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100034:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_134";
								label_text.text = "陆地舰-特谬拉 ：哟嚯嚯嚯嚯~是麻烦的抵抗者哟";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100035:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_134";
								label_text.text = "陆地舰-特谬拉 ：什么！？你们给我等着！";
								break;
							case 1:
								icon.spriteName = "Npc_134";
								label_text.text = "陆地舰-特谬拉 ：下次会让你们知道我的恐怖！";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100036:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "陆地舰-指挥 ：啊啊啊！撤退！";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100037:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_114";
								label_text.text = "民兵：灰色者吗？？";
								break;
							case 1:
								icon.spriteName = "Npc_114";
								label_text.text = "民兵：没想到这个时候会遇到你们啊";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100038:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_114";
								label_text.text = "民兵：开始撤退了吗？";
								break;
							case 1:
								icon.spriteName = "Npc_114";
								label_text.text = "民兵：看来暂时是安全了呢";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100039:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_114";
								label_text.text = "民兵：怎么又是你？真是及时啊";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100040:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_135";
								label_text.text = "帕希娅：……这狗狗什么情况？！";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "……";
								break;
							case 2:
								icon.spriteName = "Npc_135";
								label_text.text = "帕希娅：真是可怜……";
								break;
							case 3:
								icon.spriteName = "Npc_135";
								label_text.text = "帕希娅：交给我吧，先在这治疗几天";
								// Quest 00009 moves to 4, 5, 6 and 7 across talks 100040 to
								// 100043, each on the line before the close; 100045 ends it at
								// 9999.
								PlayerPrefs.SetInt ("FeederTask_00009_Save", 4);
								break;
							case 4:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100041:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_135";
								label_text.text = "帕希娅：还好都没伤到要害，基本也结疤了";
								break;
							case 1:
								icon.spriteName = "Npc_135";
								label_text.text = "帕希娅：就是长时间没吃东西，身体很虚弱";
								PlayerPrefs.SetInt ("FeederTask_00009_Save", 5);
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100042:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_135";
								label_text.text = "帕希娅：需要一些食物给它补充营养呢，比如外面变形虫的细胞";
								break;
							case 1:
								icon.spriteName = "Npc_135";
								label_text.text = "帕希娅：这种东西出奇的受狗狗们喜爱";
								PlayerPrefs.SetInt ("FeederTask_00009_Save", 6);
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100043:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_135";
								label_text.text = "帕希娅：太好了，这么快就找来了";
								break;
							case 1:
								icon.spriteName = "Npc_135";
								label_text.text = "帕希娅：你过几天再来接它吧";
								PlayerPrefs.SetInt ("FeederTask_00009_Save", 7);
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100044:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_135";
								label_text.text = "帕希娅：不要急，还得好好调理才能恢复呢";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100045:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_135";
								label_text.text = "帕希娅：还以为你忘了呢";
								break;
							case 1:
								icon.spriteName = "Npc_135";
								label_text.text = "帕希娅：它可是很想你";
								break;
							case 2:
								// Pet join, all on the closing step and so once. The quest end is
								// saved, UI_fire.Say_inTeam_on is raised, User_Pet_Num is set to 1
								// in memory and PlayerPrefs, Game_Pet.InTank_on is cleared and
								// both Game_Pet return flags are raised.
								PlayerPrefs.SetInt ("FeederTask_00009_Save", 9999);

								UI_fire.Say_inTeam_on = true;

								Game_Pet.User_Pet_Num = 1;
								PlayerPrefs.SetInt ("User_Pet_Num", Game_Pet.User_Pet_Num);
								Game_Pet.InTank_on = false;
								Game_Pet.ReTurn = true;
								Game_Pet.ReTurn_on = true;
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100046:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "呼呼……呼……";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "杀了你们！";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100047:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "……呼……啊……啊";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "（你陷入了昏迷）";
								break;
							case 2:
								// Game_ToScene.OutDream() is called before the close flag, in the
								// same single frame.
								Game_ToScene.OutDream ();
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100048:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "传真的出现，使生物和物件可以瞬间传送到远方";
								break;
							case 1:
								icon.spriteName = "Npc_0";
								label_text.text = "数十年的研发，使设备变得更加轻便，并获得广泛使用";
								break;
							case 2:
								icon.spriteName = "Npc_0";
								label_text.text = "人类不再需要长途跋涉";
								break;
							case 3:
								icon.spriteName = "Npc_0";
								label_text.text = "从此让世界步入飞跃式的发展";
								break;
							case 4:
								icon.spriteName = "Npc_0";
								label_text.text = "[纪念] 伟大的传真装置发明者-霍特拉蒂";
								break;
							case 5:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100049:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "装载货物用的卡车";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100050:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_0";
								label_text.text = "是否设置人用传真机？";
								Xuan_on = true;
								label_xuan1.text = "设置";
								label_xuan2.text = "离开";
								break;
							// First answer at step 0. Sets Game.InHumanTransfer_on and
							// UI_Scene_Transfer.ReTurn, then closes.
							case 100:
								Game.InHumanTransfer_on = true;
								UI_Scene_Transfer.ReTurn = true;
								Xuan_on = false;
								NpcSay_on = false;
								break;
							case 200:
								Xuan_on = false;
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100051:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_132";
								label_text.text = "斑斑：有空吗？";
								break;
							case 1:
								icon.spriteName = "Npc_132";
								label_text.text = "斑斑：帮我去找些食材吧，小孩子们一会就要来了呢";
								// Talks 100051, 100052, 100053 and 100056 each start one quest
								// (00014, 00015, 00016 and 00017) at 1 on a middle line.
								PlayerPrefs.SetInt ("FeederTask_00014_Save", 1);
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100052:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_132";
								label_text.text = "斑斑：有空吗？";
								break;
							case 1:
								icon.spriteName = "Npc_132";
								label_text.text = "斑斑：帮我去找些食材吧";
								break;
							case 2:
								icon.spriteName = "Npc_132";
								label_text.text = "斑斑：新鲜的食材是很重要的，足够的营养才能好好成长";
								PlayerPrefs.SetInt ("FeederTask_00015_Save", 1);
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100053:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_132";
								label_text.text = "斑斑：你很闲吧？";
								break;
							case 1:
								icon.spriteName = "Npc_132";
								label_text.text = "斑斑：快去帮我去找些食材吧";
								PlayerPrefs.SetInt ("FeederTask_00016_Save", 1);
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100054:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_132";
								label_text.text = "斑斑：嗯！不错哟！";
								break;
							case 1:
								icon.spriteName = "Npc_132";
								label_text.text = "斑斑：这些没营养的东西就送你了";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100055:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_131";
								label_text.text = "塔拉：如果你想帮忙的话，可以去楼下收收蔬菜";
								break;
							case 1:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100056:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_131";
								label_text.text = "塔拉：鱼？";
								break;
							case 1:
								icon.spriteName = "Npc_131";
								label_text.text = "塔拉：去附近海边找找吧，这里的水是干净的";
								break;
							case 2:
								icon.spriteName = "Npc_131";
								label_text.text = "塔拉：如果你需要鱼竿的话，就给我带些材料吧";
								PlayerPrefs.SetInt ("FeederTask_00017_Save", 1);
								break;
							case 3:
								NpcSay_on = false;
								break;
							}
						}
						break;
					case 100057:
						{
							switch (SayNum) {
							case 0:
								icon.spriteName = "Npc_131";
								label_text.text = "塔拉：久等了……";
								break;
							case 1:
								icon.spriteName = "Npc_131";
								label_text.text = "塔拉：勉强能用吧，要是坏了的话就再来找我吧";
								break;
							case 2:
								NpcSay_on = false;
								break;
							}
						}
						break;
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Click handler for the button instances; NGUI sends OnClick to the clicked object.
	/// </summary>
	void OnClick(){
		// Num 1 is Next and adds 1. Num 2 and 3 answer a choice and add 100 or 200 to the asking
		// step; for example, a choice at step 2 gives 102 or 202. Num 4 jumps to 10000. Num 0
		// changes nothing.
		switch (Num) {
		case 1:
			// The on latch blocks a second change until this instance's LateUpdate clears it.
			if (on == false) {
				SayNum += 1;
				on = true;
			}
			break;
		case 2:
			if (on == false) {
				SayNum += 100;
				on = true;
			}
			break;
		case 3:
			if (on == false) {
				SayNum += 200;
				on = true;
			}
			break;
		case 4:
			if (on == false) {
				SayNum = 10000;
				on = true;
			}
			break;
		}
        // These two flags are raised on every click for any Num, even when the latch blocked the
        // SayNum change.
        UI_fire.KeyCode_ReTurn_on = true;
        FeederTask_all.ReTurn = true;
    }
}
