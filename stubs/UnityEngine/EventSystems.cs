// Stand-in for the UnityEngine.EventSystems namespace; scripts import it but use none of its types. A namespace is
// seen from another assembly only through a type, so it holds one.
namespace UnityEngine.EventSystems { public class EventSystem : Behaviour { } }
