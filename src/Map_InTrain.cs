/*
 * Runs a train ride between scenes. A caller uses the static InTrain(ID) to save the destination
 * and raise InTrain_on. The next LateUpdate clears travel state, calls Game_ToScene.ToScene with
 * 83 and 175 or 174 depending on the ID, and sets Scene_Contrary_Obj.Contrary. While
 * Game.UI_Town_Num is 83 and the ride is unfinished, it counts 30 seconds of non-combat time with
 * a countdown and turns the camera toward random angles. On arrival it resets the camera and loads
 * the destination for the saved ID. Start restores the ID and Contrary flag from PlayerPrefs so a
 * newly loaded scene keeps them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_InTrain : MonoBehaviour
{
    /// <summary>
    /// Raised by InTrain and cleared by the next LateUpdate, so the scene change into the train
    /// runs once.
    /// </summary>
    public static bool InTrain_on = false;
    public static int InTrain_ToTag_ID = 0;
    /// <summary>
    /// Becomes true on arrival and stops the countdown block; it is cleared again when a new ride
    /// starts.
    /// </summary>
    public static bool ToTagScene = false;
    private float ToTag_timer;
    public GameObject Camera_obj;
    private float TagRot_z;
    private float Rot_z;
    void Start()
    {
        InTrain_ToTag_ID = PlayerPrefs.GetInt("InTrain_ToTag_ID", 0);
        // IDs 2 and 3 set Contrary to true, 1 and 4 to false, and any other ID leaves it
        // unchanged.
        switch (InTrain_ToTag_ID)
        {
            case 1:
                Scene_Contrary_Obj.Contrary = false;
                break;
            case 2:
                Scene_Contrary_Obj.Contrary = true;
                break;
            case 3:
                Scene_Contrary_Obj.Contrary = true;
                break;
            case 4:
                Scene_Contrary_Obj.Contrary = false;
                break;
        }
    }
    void LateUpdate()
    {
        if (InTrain_on)
        {
            InTrain_on = false;
            ToTagScene = false;
            UI_fire.UI_open = false;
            Game.TrainStation_ID = 0;
            // A random whole angle from 0 to 179 degrees, since the integer Range overload
            // excludes 180.
            TagRot_z = Random.Range(0, 180);
            Game.TrainStation_ID = 0;
            Game.Transfer_ID = 0;
            switch (InTrain_ToTag_ID)
            {
                case 1:
                    Game_ToScene.ToScene(83, 175, 0, 1);
                    Scene_Contrary_Obj.Contrary = false;
                    break;
                case 2:
                    Game_ToScene.ToScene(83, 174, 0, 1);
                    Scene_Contrary_Obj.Contrary = true;
                    break;
                case 3:
                    Game_ToScene.ToScene(83, 174, 0, 1);
                    Scene_Contrary_Obj.Contrary = true;
                    break;
                case 4:
                    Game_ToScene.ToScene(83, 175, 0, 1);
                    Scene_Contrary_Obj.Contrary = false;
                    break;
            }
        }
        if (Game.UI_Town_Num == 83 && !ToTagScene)
        {
            if (!Game.IsFire)
            {
                // Time only counts outside combat, so an attack delays arrival; ToTag_timer 5.2
                // shows "00:25".
                ToTag_timer += Time.deltaTime;
                UI_fire.Tip_War_on = true;
                UI_fire.Tip_War_text = "距离到站时间 " + Mathf.Floor((30 - ToTag_timer) / 60f).ToString("00") + ":" + ((30 - ToTag_timer) % 60f).ToString("00");
            }
            if (Game.IsFire)
            {
                UI_fire.Tip_War_on = true;
                UI_fire.Tip_War_text = "受到攻击，到站时间未知";
            }
            if (Camera_obj.transform.rotation.z != TagRot_z)
            {
                // Rot_z moves toward TagRot_z by at most 1.5 degrees per second and is applied as
                // the camera's z angle.
                Rot_z = Mathf.MoveTowardsAngle(Rot_z, TagRot_z, Time.deltaTime * 1.5f);
                Camera_obj.transform.rotation = Quaternion.Euler(Camera_obj.transform.rotation.x, Camera_obj.transform.rotation.y, Rot_z);
            }
            if (Camera_obj.transform.rotation.z == TagRot_z)
            {
                TagRot_z = Random.Range(0, 180);
            }

            // After 30 counted seconds the ride ends, and ToTagScene stops this block from running
            // again.
            if (ToTag_timer >= 30)
            {
                ToTag_timer = 0;
                ToTagScene = true;
                UI_fire.Tip_War_on = false;
                UI_fire.Tip_War_text = string.Empty;
                UI_All.Tip("已抵达目的地");
                Camera_obj.transform.rotation = Quaternion.Euler(Camera_obj.transform.rotation.x, Camera_obj.transform.rotation.y, 0);
                UI_fire.UI_open = false;
                Game.TrainStation_ID = 0;
                Game.Transfer_ID = 0;
                // IDs 1 and 3 lead to the same call, 2 and 4 to their own, and any other ID loads
                // nothing.
                switch (InTrain_ToTag_ID)
                {
                    case 1:
                        Game_ToScene.ToScene(80, 167, 0, 1);
                        break;
                    case 2:
                        Game_ToScene.ToScene(71, 149, 0, 1);
                        break;
                    case 3:
                        Game_ToScene.ToScene(80, 167, 0, 1);
                        break;
                    case 4:
                        Game_ToScene.ToScene(86, 181, 0, 1);
                        break;
                }
            }
        }
    }


    /// <summary>
    /// Entry point for starting a ride; the ID is saved so Start can restore it after the scene
    /// loads.
    /// </summary>
    public static void InTrain(int ID)
    {
        InTrain_on = true;
        InTrain_ToTag_ID = ID;
        PlayerPrefs.SetInt("InTrain_ToTag_ID", InTrain_ToTag_ID);
    }
}
