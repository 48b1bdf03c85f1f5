// Stand-in for UnityEngine.Animator: Play records the state (CurrentState) and when it began; no clips run.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        // Name of the state last played, and the length in seconds one cycle of any state is taken to last.
        public string CurrentState { get; private set; }
        public float stateLength = 1f;
        float stateStart;

        // As in Unity, playing the state already playing does not restart it.
        public void Play(string stateName)
        {
            if (stateName == CurrentState) return;
            CurrentState = stateName;
            stateStart = Time.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
            => new AnimatorStateInfo { normalizedTime = (Time.time - stateStart) * speed / stateLength };
    }
}
