using UnityEngine;
/// <summary>
/// The mouth of a place: the player (the tank or the hero on foot) who comes through it enters the place, with
/// its town and spawn numbers, where the player is (no fade to a spawn point).
/// </summary>
public class Scene_door_ToScene : MonoBehaviour {
    public int Town_Num;
    public int OutDian_Num;
    public int User_Num;

    void OnTriggerEnter2D(Collider2D other)
    {
        // A player already in the place (leaving by the same mouth) keeps its fight and spawns.
        if (other.CompareTag("Player") && Game.OutDian_Num != OutDian_Num)
        {
            Game_ToScene.ToScene(Town_Num, OutDian_Num, User_Num, 0);
            // The place is fought in, not a town: shells fly and enemies keep their ground.
            Game.InTown = false;
            UI_fire.ToPlace(GameObject.Find("OutDian_" + OutDian_Num));
        }
    }
}
