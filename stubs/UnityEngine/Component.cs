// Stand-in for UnityEngine.Component and UnityEngine.Behaviour.
// Base classes (namespace UnityEngine): Object (name, ==null fake-null) <- Component (gameObject, transform, tag, name,
// CompareTag, GetComponent<T>...) <- Behaviour (enabled) <- MonoBehaviour. Transform : Component.
// Leaf components derive from Component (Renderer, Rigidbody2D, Collider2D...) or Behaviour (Animator, Camera, AudioSource...).
// Components are created by GameObject.AddComponent<T>() (needs a public or non-public parameterless ctor); never with new.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
    }
    public class Behaviour : Component
    {
        public bool enabled = true;
    }
}
