// Stand-in for the UnityEngine.UI namespace; scripts import it but use none of its types.
namespace UnityEngine.UI { }
