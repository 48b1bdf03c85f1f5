// Stand-in for UnityEngine.MonoBehaviour: the base of scripts; coroutines, Invoke and print. The host calls
// Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy and the trigger messages by name.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Call(this, methodName, null, false));
        public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)Host.Call(this, methodName, value, true));
        public void StopCoroutine(Coroutine routine) => Host.StopRoutines(this, routine);
        public void StopCoroutine(IEnumerator routine) => Host.StopRoutines(this, routine);
        public void StopAllCoroutines() => Host.StopRoutines(this, null);

        public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Host.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => Host.CancelInvokes(this, methodName);
        public bool IsInvoking(string methodName) => Host.IsInvoking(this, methodName);

        /// <summary>
        /// Writes straight to the console in this stub, while Unity's print sends the message to
        /// its log through Debug.Log.
        /// </summary>
        public static void print(object message) => System.Console.WriteLine(message);
    }
}
