// Stand-in for UnityEngine.AudioSource; no sound is played, mute is kept.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool mute;
    }
}
