// The "playing" scene.
using UnityEngine;

public static partial class Scenes
{
    static void Playing()
    {
        Host.Build(() =>
        {
            Obj("Game", null, typeof(Game));
        });
    }
}
