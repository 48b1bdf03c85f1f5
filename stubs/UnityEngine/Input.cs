// Stand-in for UnityEngine.Input: keys the host presses (Host.PressKey) are down for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => down.Contains(key);
        // Where the player's pointer is, in screen pixels; the host sets it for a tap on the field.
        public static Vector3 mousePosition { get; set; }

        internal static void Press(KeyCode key) => pressed.Add(key);
        internal static void BeginFrame() { down.UnionWith(pressed); pressed.Clear(); }
        internal static void EndFrame() => down.Clear();
        internal static void Clear() { pressed.Clear(); down.Clear(); }
    }
}
