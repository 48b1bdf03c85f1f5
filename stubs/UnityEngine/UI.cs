// Stand-in for the UnityEngine.UI namespace; scripts import it but use none of its types. A namespace is seen
// from another assembly only through a type, so it holds one: the uGUI text widget.
namespace UnityEngine.UI { public class Text : Behaviour { public string text; } }
