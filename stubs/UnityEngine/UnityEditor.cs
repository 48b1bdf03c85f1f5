// Stand-in for the UnityEditor namespace; a script imports it but uses none of its types.
namespace UnityEditor { }
