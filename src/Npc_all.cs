/*
 * Keeps a table of NPC prefabs in static fields and spawns them by numeric ID. At Start, one scene
 * instance copies the inspector-filled array into the statics. After that, any code can call
 * Npc_Instantiate with an ID and a position to clone the matching prefab with no rotation. The
 * statics are shared, so spawning works only after Start has run. If several instances exist, the
 * last one to start decides which prefabs are used.
 */
using UnityEngine;

public class Npc_all : MonoBehaviour {

	/// <summary>
	/// Each slot stays null until Start fills it, and a null slot makes its spawn case do nothing.
	/// </summary>
	public static GameObject Null_obj,Npc_ant_1,Npc_ant_2,Npc_ant_3,Npc_gemasixiao,
		Npc_Rover1,Npc_tank_1,Npc_tank_2,Npc_tank_3,Npc_tank_4,Npc_tank_5,Npc_Predator1,Npc_paotai_1,
		Npc_Amoeba_1,Npc_dilei,Npc_Amoeba_2,Npc_BubbleBomb,Npc_MarauderTank,Npc_AlarmRobot,Npc_DesertCrocodile,
		Npc_Mouse_1,Npc_SandWorm_1,Npc_MarauderAtcTank,Npc_Boss_MarauderLandShip,Npc_SandWorm_2,
		Npc_DreamGuard_1,Npc_DreamGuard_2,Npc_DreamSoldiers_1,Npc_DreamSoldiers_2,Npc_Chomper;

	/// <summary>
	/// Set in the inspector. It needs at least 30 entries: index 0 for the fallback object and
	/// indexes 1 to 29 for the spawn IDs. With fewer, Start throws at the first missing index and
	/// leaves the later slots null.
	/// </summary>
	public GameObject[] Npc_Obj_temp;

	/// <summary>
	/// The order of these assignments fixes the ID mapping: array slot n is the prefab spawned for
	/// ID n.
	/// </summary>
	void Start () {
		Null_obj=Npc_Obj_temp[0];
		Npc_ant_1=Npc_Obj_temp[1];
		Npc_ant_2=Npc_Obj_temp[2];
		Npc_ant_3=Npc_Obj_temp[3];
		Npc_gemasixiao=Npc_Obj_temp[4];
		Npc_Rover1=Npc_Obj_temp[5];
		Npc_tank_1=Npc_Obj_temp[6];
		Npc_tank_2=Npc_Obj_temp[7];
		Npc_tank_3=Npc_Obj_temp[8];
		Npc_tank_4=Npc_Obj_temp[9];
		Npc_tank_5=Npc_Obj_temp[10];
		Npc_Predator1=Npc_Obj_temp[11];
		Npc_paotai_1=Npc_Obj_temp[12];
		Npc_Amoeba_1=Npc_Obj_temp[13];
		Npc_dilei=Npc_Obj_temp[14];
		Npc_Amoeba_2=Npc_Obj_temp[15];
		Npc_BubbleBomb=Npc_Obj_temp[16];
		Npc_MarauderTank=Npc_Obj_temp[17];
		Npc_AlarmRobot=Npc_Obj_temp[18];
		Npc_DesertCrocodile=Npc_Obj_temp[19];
		Npc_Mouse_1=Npc_Obj_temp[20];
		Npc_SandWorm_1=Npc_Obj_temp[21];
		Npc_MarauderAtcTank=Npc_Obj_temp[22];
		Npc_Boss_MarauderLandShip=Npc_Obj_temp[23];
		Npc_SandWorm_2=Npc_Obj_temp[24];
		Npc_DreamGuard_1=Npc_Obj_temp[25];
		Npc_DreamGuard_2=Npc_Obj_temp[26];
		Npc_DreamSoldiers_1=Npc_Obj_temp[27];
		Npc_DreamSoldiers_2=Npc_Obj_temp[28];
		Npc_Chomper=Npc_Obj_temp[29];
	}
    //NPC_ID 表   1蚂蚁 2大蚂蚁 3分裂蚂蚁(空壳) 4炸弹先生
    ////5流浪者永动机1 6坦克 7坦克2 8坦克3 9坦克4 10坦克5
    ////11捕食者1 12炮台1 13阿米巴虫1 14地雷
    ////15阿米巴虫2(骗子) 16关不了的泡泡炸弹 17变异机器人（普通掠夺者 ） 18警报机器人 19沙漠鳄鱼（普通）
    ////20地鼠 21沙虫1 22掠夺载具（普通）
	////23Boss掠夺农业机器船

	public static void Npc_Instantiate(int Npc_ID,Vector3 Npc_v3){
		// Each case checks its prefab for null before cloning, so an unset slot spawns nothing
		// rather than throwing.
		switch(Npc_ID){
		case 1:
			if (Npc_ant_1!=null)
				Instantiate (Npc_ant_1, Npc_v3, Quaternion.identity);
			break;
		case 2:
			if (Npc_ant_2!=null)
				Instantiate (Npc_ant_2, Npc_v3, Quaternion.identity);
			break;
		case 3:
			if (Npc_ant_3!=null)
				Instantiate (Npc_ant_3, Npc_v3, Quaternion.identity);
			break;
		case 4:
			if (Npc_gemasixiao!=null)
				Instantiate (Npc_gemasixiao, Npc_v3, Quaternion.identity);
			break;
		case 5:
			if (Npc_Rover1!=null)
				Instantiate (Npc_Rover1, Npc_v3, Quaternion.identity);
			break;
		case 6:
			if (Npc_tank_1!=null)
				Instantiate (Npc_tank_1, Npc_v3, Quaternion.identity);
			break;
		case 7:
			if (Npc_tank_2!=null)
				Instantiate (Npc_tank_2, Npc_v3, Quaternion.identity);
			break;
		case 8:
			if (Npc_tank_3!=null)
				Instantiate (Npc_tank_3, Npc_v3, Quaternion.identity);
			break;
		case 9:
			if (Npc_tank_4!=null)
				Instantiate (Npc_tank_4, Npc_v3, Quaternion.identity);
			break;
		case 10:
			if (Npc_tank_5!=null)
				Instantiate (Npc_tank_5, Npc_v3, Quaternion.identity);
			break;
		case 11:
			if (Npc_Predator1!=null){
				Instantiate (Npc_Predator1, Npc_v3, Quaternion.identity);
				// The flag is written on the stored prefab's component, not on the copy just
				// created, so the change stays on the prefab for later calls.
				Npc_Predator1.GetComponent<Npc_Predator1>().BeHit_InOut=false;
			}
			break;
		case 12:
			if (Npc_paotai_1!=null)
				Instantiate (Npc_paotai_1, Npc_v3, Quaternion.identity);
			break;
		case 13:
			if (Npc_Amoeba_1!=null)
				Instantiate (Npc_Amoeba_1, Npc_v3, Quaternion.identity);
			break;
		case 14:
			if (Npc_dilei!=null)
				Instantiate (Npc_dilei, Npc_v3, Quaternion.identity);
			break;
		case 15:
			if (Npc_Amoeba_2!=null)
				Instantiate (Npc_Amoeba_2, Npc_v3, Quaternion.identity);
			break;
		case 16:
			if (Npc_BubbleBomb!=null)
				Instantiate (Npc_BubbleBomb, Npc_v3, Quaternion.identity);
			break;
		case 17:
			if (Npc_MarauderTank!=null){
				Instantiate (Npc_MarauderTank, Npc_v3, Quaternion.identity);
				Npc_MarauderTank.GetComponent<Npc_MarauderTank>().BeHit_InOut=false;
			}
			break;
		case 18:
			if (Npc_AlarmRobot!=null){
				Instantiate (Npc_AlarmRobot, Npc_v3, Quaternion.identity);
				// As in cases 11, 17, 19 and 22, the field is set on the prefab rather than on the
				// new clone.
				Npc_AlarmRobot.GetComponent<Npc_AlarmRobot>().on=false;
			}
			break;
		case 19:
			if (Npc_DesertCrocodile!=null){
				Instantiate (Npc_DesertCrocodile, Npc_v3, Quaternion.identity);
				Npc_DesertCrocodile.GetComponent<Npc_DesertCrocodile>().BeHit_InOut=false;
			}
			break;
		case 20:
			if (Npc_Mouse_1!=null)
				Instantiate (Npc_Mouse_1, Npc_v3, Quaternion.identity);
			break;
		case 21:
			if (Npc_SandWorm_1!=null)
				Instantiate (Npc_SandWorm_1, Npc_v3, Quaternion.identity);
			break;
		case 22:
			if (Npc_MarauderAtcTank!=null){
				Instantiate (Npc_MarauderAtcTank, Npc_v3, Quaternion.identity);
				Npc_MarauderAtcTank.GetComponent<Npc_MarauderAtcTank>().BeHit_InOut=false;
			}
			break;
		case 23:
			if (Npc_Boss_MarauderLandShip!=null){
				// Npc_v3 is ignored here: the boss appears at the position stored on its prefab's
				// own transform, wherever the caller asked for it.
				Instantiate (Npc_Boss_MarauderLandShip, Npc_Boss_MarauderLandShip.transform.position, Quaternion.identity);
			}
			break;
		case 24:
			if (Npc_SandWorm_2!=null){
				Instantiate (Npc_SandWorm_2, Npc_v3, Quaternion.identity);
				Npc_SandWorm_2.GetComponent<Npc_SandWorm_2>().on=false;
			}
			break;
		case 25:
			if (Npc_DreamGuard_1!=null){
				Instantiate (Npc_DreamGuard_1, Npc_v3, Quaternion.identity);
			}
			break;
		case 26:
			if (Npc_DreamGuard_2!=null){
				Instantiate (Npc_DreamGuard_2, Npc_v3, Quaternion.identity);
			}
			break;
		case 27:
			if (Npc_DreamSoldiers_1!=null){
				Instantiate (Npc_DreamSoldiers_1, Npc_v3, Quaternion.identity);
			}
			break;
		case 28:
			if (Npc_DreamSoldiers_2!=null){
				Instantiate (Npc_DreamSoldiers_2, Npc_v3, Quaternion.identity);
			}
			break;
		case 29:
			if (Npc_Chomper!=null){
				// The integer overload of Random.Range excludes its upper bound, so c is 0, 1 or
				// 2. The spawn happens for 1 and 2, about two calls in three.
				int c=Random.Range (0,3);
				if(c!=0){
					Instantiate (Npc_Chomper, Npc_v3, Quaternion.identity);
				}
			}
			break;
		default:
			// Reached for any ID outside 1 to 29, including 0 and negatives, so an unknown ID
			// spawns the fallback object.
			if (Null_obj!=null)
				Instantiate (Null_obj, Npc_v3, Quaternion.identity);
			break;
		}
	}
}
