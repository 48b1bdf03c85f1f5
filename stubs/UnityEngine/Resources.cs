// Stand-in for UnityEngine.Resources; there are no loaded assets to free.
namespace UnityEngine
{
    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }
}
