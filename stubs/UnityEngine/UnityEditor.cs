// Stand-in for the UnityEditor namespace; a script imports it but uses none of its types. A namespace is seen from
// another assembly only through a type, so it holds one.
namespace UnityEditor { public static class EditorApplication { public static bool isPlaying; } }
