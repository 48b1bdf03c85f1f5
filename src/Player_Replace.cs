/*
 * Shows the player's chosen parts on the vehicle model and moves its hit points to match. Another
 * script sets the static ReTurn flag. On the next LateUpdate the component reads the
 * Player_Replace_* preferences once and clears the flag. For each part group it hides slots 1–7
 * and then shows one slot: either the player's own pick (Player_Zhupao.Zhupao_Num,
 * Player_Fupao.Fupao_Num, Player_SE.Se_Num, Player_Chassis.Chassis_Num) or slot 1 when the
 * matching preference is nonzero. The colour variant picked by Player.Tank_Color_ID is also shown.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Player_Replace : MonoBehaviour
{
	/// <summary>
	/// One-shot request flag shared by every instance. It starts false, so nothing is refreshed
	/// until another script sets it to true. It is cleared at the start of the refresh, so each
	/// request is handled once.
	/// </summary>
	public static bool ReTurn =false;
	/// <summary>
	/// Override values read from PlayerPrefs. Zero means the player's own selection is shown; any
	/// other value forces slot 1 for that group. Replace_Cpu and Replace_Power are read but never
	/// used here.
	/// </summary>
	int Replace_Zhupao;
	int Replace_Fupao;
	int Replace_Se;
	int Replace_Cpu;
	int Replace_Power;
	int Replace_Chassis;
	/// <summary>
	/// Single hit-point objects that are moved onto the marker belonging to the visible part. Only
	/// the position is copied; rotation is left alone.
	/// </summary>
	public GameObject Hitdian_Zhupao_obj;
	public GameObject Hitdian_Fupao_obj_1;
	public GameObject Hitdian_Fupao_obj_2;
	public GameObject Hitdian_Se_obj_1;
	public GameObject Hitdian_Se_obj_2;
	/// <summary>
	/// The part and marker arrays are indexed by slot number. Only indices 1–7 are ever hidden, so
	/// each array needs at least 8 entries. Element 0 is never touched by the hide loop.
	/// </summary>
	public GameObject[]Replace_Zhupao_obj;
	public GameObject[]Replace_HitdianZhupao_obj;
	public GameObject[]Replace_Fupao_obj;
	public GameObject[]Replace_HitdianFupao_obj_1;
	public GameObject[]Replace_HitdianFupao_obj_2;
	public GameObject[]Replace_Se_obj;
	public GameObject[]Replace_HitdianSe_obj_1;
	public GameObject[]Replace_HitdianSe_obj_2;
	/// <summary>
	/// Indexed 0–8, so it needs at least 9 entries.
	/// </summary>
	public GameObject[]SeDefault_Color;
	public GameObject[]Replace_Chassis_Top_obj;
	public GameObject[]Replace_Chassis_Di_obj;
	
	/// <summary>
	/// Runs after every Update in the frame. If Player_SE.Update corrects Se_Num in the same frame,
	/// the corrected value is already in place here.
	/// </summary>
	void LateUpdate ()
	{
		if(ReTurn){
			ReTurn=false;
			// A missing key reads as 0, which means the player's own selection is used.
			Replace_Zhupao=PlayerPrefs.GetInt("Player_Replace_Zhupao",0);
			Replace_Fupao=PlayerPrefs.GetInt("Player_Replace_Fupao",0);
			Replace_Se=PlayerPrefs.GetInt("Player_Replace_Se",0);
			Replace_Cpu=PlayerPrefs.GetInt("Player_Replace_Cpu",0);
			Replace_Power=PlayerPrefs.GetInt("Player_Replace_Power",0);
			Replace_Chassis=PlayerPrefs.GetInt("Player_Replace_Chassis",0);
			// Clears every main-weapon slot first, so that exactly one slot is shown after the
			// branch below.
			if (Replace_Zhupao_obj [1] != null) {
				Replace_Zhupao_obj [1].SetActive (false);
			}
			if (Replace_Zhupao_obj [2] != null) {
				Replace_Zhupao_obj [2].SetActive (false);
			}
			if (Replace_Zhupao_obj [3] != null) {
				Replace_Zhupao_obj [3].SetActive (false);
			}
			if (Replace_Zhupao_obj [4] != null) {
				Replace_Zhupao_obj [4].SetActive (false);
			}
			if (Replace_Zhupao_obj [5] != null) {
				Replace_Zhupao_obj [5].SetActive (false);
			}
			if (Replace_Zhupao_obj [6] != null) {
				Replace_Zhupao_obj [6].SetActive (false);
			}
			if (Replace_Zhupao_obj [7] != null) {
				Replace_Zhupao_obj [7].SetActive (false);
			}
			// Shows the player's selection. For example, Zhupao_Num 4 activates
			// Replace_Zhupao_obj[4] and moves the hit point onto Replace_HitdianZhupao_obj[4]. A
			// null entry skips that step, and the hit point then keeps its previous position.
			if (Replace_Zhupao == 0) {
				if (Replace_Zhupao_obj[Player_Zhupao.Zhupao_Num] != null) {
					Replace_Zhupao_obj [Player_Zhupao.Zhupao_Num].SetActive (true);
				}
				if (Replace_HitdianZhupao_obj[Player_Zhupao.Zhupao_Num] != null) {
					Hitdian_Zhupao_obj.transform.position=Replace_HitdianZhupao_obj [Player_Zhupao.Zhupao_Num].transform.position;
				}
			}
			// Any nonzero override shows slot 1, whatever the player has selected.
			if (Replace_Zhupao !=0) {
				if (Replace_Zhupao_obj[1] != null) {
					Replace_Zhupao_obj [1].SetActive (true);
				}
				if (Replace_HitdianZhupao_obj[1] != null) {
					Hitdian_Zhupao_obj.transform.position=Replace_HitdianZhupao_obj [1].transform.position;
				}
			}

			// Secondary weapon uses the same hide-then-show pattern, but it has two hit points,
			// and each one follows its own marker array.
			if (Replace_Fupao_obj [1] != null) {
				Replace_Fupao_obj [1].SetActive (false);
			}
			if (Replace_Fupao_obj [2] != null) {
				Replace_Fupao_obj [2].SetActive (false);
			}
			if (Replace_Fupao_obj [3] != null) {
				Replace_Fupao_obj [3].SetActive (false);
			}
			if (Replace_Fupao_obj [4] != null) {
				Replace_Fupao_obj [4].SetActive (false);
			}
			if (Replace_Fupao_obj [5] != null) {
				Replace_Fupao_obj [5].SetActive (false);
			}
			if (Replace_Fupao_obj [6] != null) {
				Replace_Fupao_obj [6].SetActive (false);
			}
			if (Replace_Fupao_obj [7] != null) {
				Replace_Fupao_obj [7].SetActive (false);
			}
			// The index comes from Player_SE.Se_Num.
			if (Replace_Fupao == 0) {
				if (Replace_Fupao_obj [Player_Fupao.Fupao_Num] != null) {
					Replace_Fupao_obj [Player_Fupao.Fupao_Num].SetActive (true);
				}
				if (Replace_HitdianFupao_obj_1[Player_Fupao.Fupao_Num] != null) {
					Hitdian_Fupao_obj_1.transform.position=Replace_HitdianFupao_obj_1[Player_Fupao.Fupao_Num].transform.position;
				}
				if (Replace_HitdianFupao_obj_2[Player_Fupao.Fupao_Num] != null) {
					Hitdian_Fupao_obj_2.transform.position=Replace_HitdianFupao_obj_2[Player_Fupao.Fupao_Num].transform.position;
				}
			}
			if (Replace_Fupao != 0) {
				if (Replace_Fupao_obj [1] != null) {
					Replace_Fupao_obj [1].SetActive (true);
				}
				if (Replace_HitdianFupao_obj_1[1] != null) {
					Hitdian_Fupao_obj_1.transform.position=Replace_HitdianFupao_obj_1[1].transform.position;
				}
				if (Replace_HitdianFupao_obj_2[1] != null) {
					Hitdian_Fupao_obj_2.transform.position=Replace_HitdianFupao_obj_2[1].transform.position;
				}
			}

			if (Replace_Se_obj [1] != null) {
				Replace_Se_obj [1].SetActive (false);
			}
			if (Replace_Se_obj [2] != null) {
				Replace_Se_obj [2].SetActive (false);
			}
			if (Replace_Se_obj [3] != null) {
				Replace_Se_obj [3].SetActive (false);
			}
			if (Replace_Se_obj [4] != null) {
				Replace_Se_obj [4].SetActive (false);
			}
			if (Replace_Se_obj [5] != null) {
				Replace_Se_obj [5].SetActive (false);
			}
			if (Replace_Se_obj [6] != null) {
				Replace_Se_obj [6].SetActive (false);
			}
			if (Replace_Se_obj [7] != null) {
				Replace_Se_obj [7].SetActive (false);
			}
			// The slot index comes from Player_SE.Se_Num. Player_SE.Update clamps that value to at
			// least 1, which keeps it inside the range hidden above.
			if (Replace_Se == 0) {
				if (Replace_Se_obj [Player_SE.Se_Num] != null) {
					Replace_Se_obj [Player_SE.Se_Num].SetActive (true);
				}
				if (Replace_HitdianSe_obj_1[Player_SE.Se_Num] != null) {
					Hitdian_Se_obj_1.transform.position=Replace_HitdianSe_obj_1[Player_SE.Se_Num].transform.position;
				}
				if (Replace_HitdianSe_obj_2[Player_SE.Se_Num] != null) {
					Hitdian_Se_obj_2.transform.position=Replace_HitdianSe_obj_2[Player_SE.Se_Num].transform.position;
				}
			}
			if (Replace_Se != 0) {
				if (Replace_Se_obj [1] != null) {
					Replace_Se_obj [1].SetActive (true);
				}
				if (Replace_HitdianSe_obj_1[1] != null) {
					Hitdian_Se_obj_1.transform.position=Replace_HitdianSe_obj_1[1].transform.position;
				}
				if (Replace_HitdianSe_obj_2[1] != null) {
					Hitdian_Se_obj_2.transform.position=Replace_HitdianSe_obj_2[1].transform.position;
				}
			}
		
			// All nine colour variants are hidden before one is shown.
			if (SeDefault_Color [0] != null) {
				SeDefault_Color [0].SetActive (false);
			}
			if (SeDefault_Color [1] != null) {
				SeDefault_Color [1].SetActive (false);
			}
			if (SeDefault_Color [2] != null) {
				SeDefault_Color [2].SetActive (false);
			}
			if (SeDefault_Color [3] != null) {
				SeDefault_Color [3].SetActive (false);
			}
			if (SeDefault_Color [4] != null) {
				SeDefault_Color [4].SetActive (false);
			}
			if (SeDefault_Color [5] != null) {
				SeDefault_Color [5].SetActive (false);
			}
			if (SeDefault_Color [6] != null) {
				SeDefault_Color [6].SetActive (false);
			}
			if (SeDefault_Color [7] != null) {
				SeDefault_Color [7].SetActive (false);
			}
			if (SeDefault_Color [8] != null) {
				SeDefault_Color [8].SetActive (false);
			}
			// Shows the variant at Player.Tank_Color_ID. Unlike the other groups, this step has no
			// null test.
			SeDefault_Color[Player.Tank_Color_ID].SetActive (true);
			
			
			// Chassis has two visual layers, top and bottom. Both are hidden for slots 1–7 and
			// then toggled together.
			if (Replace_Chassis_Top_obj [1] != null) {
				Replace_Chassis_Top_obj [1].SetActive (false);
			}
			if (Replace_Chassis_Top_obj [2] != null) {
				Replace_Chassis_Top_obj [2].SetActive (false);
			}
			if (Replace_Chassis_Top_obj [3] != null) {
				Replace_Chassis_Top_obj [3].SetActive (false);
			}
			if (Replace_Chassis_Top_obj [4] != null) {
				Replace_Chassis_Top_obj [4].SetActive (false);
			}
			if (Replace_Chassis_Top_obj [5] != null) {
				Replace_Chassis_Top_obj [5].SetActive (false);
			}
			if (Replace_Chassis_Top_obj [6] != null) {
				Replace_Chassis_Top_obj [6].SetActive (false);
			}
			if (Replace_Chassis_Top_obj [7] != null) {
				Replace_Chassis_Top_obj [7].SetActive (false);
			}

			if (Replace_Chassis_Di_obj [1] != null) {
				Replace_Chassis_Di_obj [1].SetActive (false);
			}
			if (Replace_Chassis_Di_obj [2] != null) {
				Replace_Chassis_Di_obj [2].SetActive (false);
			}
			if (Replace_Chassis_Di_obj [3] != null) {
				Replace_Chassis_Di_obj [3].SetActive (false);
			}
			if (Replace_Chassis_Di_obj [4] != null) {
				Replace_Chassis_Di_obj [4].SetActive (false);
			}
			if (Replace_Chassis_Di_obj [5] != null) {
				Replace_Chassis_Di_obj [5].SetActive (false);
			}
			if (Replace_Chassis_Di_obj [6] != null) {
				Replace_Chassis_Di_obj [6].SetActive (false);
			}
			if (Replace_Chassis_Di_obj [7] != null) {
				Replace_Chassis_Di_obj [7].SetActive (false);
			}
			// Both layers follow Player_Chassis.Chassis_Num. For example, Chassis_Num 2 shows
			// Top[2] and Di[2].
			if (Replace_Chassis == 0) {
				if (Replace_Chassis_Top_obj[Player_Chassis.Chassis_Num] != null) {
					Replace_Chassis_Top_obj [Player_Chassis.Chassis_Num].SetActive (true);
				}
				if (Replace_Chassis_Di_obj[Player_Chassis.Chassis_Num] != null) {
					Replace_Chassis_Di_obj [Player_Chassis.Chassis_Num].SetActive (true);
				}
			}
			// A nonzero override forces slot 1 for both chassis layers.
			if (Replace_Chassis !=0) {
				if (Replace_Chassis_Top_obj[1] != null) {
					Replace_Chassis_Top_obj [1].SetActive (true);
				}
				if (Replace_Chassis_Di_obj[1] != null) {
					Replace_Chassis_Di_obj [1].SetActive (true);
				}
			}
		}
		
	}
}
