// Stand-in for the UnityEngine.EventSystems namespace; scripts import it but use none of its types.
namespace UnityEngine.EventSystems { }
