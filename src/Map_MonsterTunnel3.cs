using UnityEngine;
public class Map_MonsterTunnel3 : MonoBehaviour {
    public static bool Error;

    public static bool Open = false;
    public static string Answer;
    private int LeftOrRight;
    public int ID_Num;
    public int Obj_Num;
    public int Colse_Num; 
    public Animator door_an,door_an1, door_an2, door_an3,door_an4, door_an5;
    // Use this for initialization
    void Start () {
        Open = false;
        Error = false;
        Answer = string.Empty;
	} 
	
	// Update is called once per frame
	void Update () {
	
	}
}
