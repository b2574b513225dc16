// Stand-in for the engine's audio module (UnityEngine.AudioSource, AudioClip, AudioListener) and
// the UnityEngine.Audio namespace: plain state holders, nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        internal bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        public void Pause()
        {
            playing = false;
        }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}

namespace UnityEngine.Audio
{
    // Only `using UnityEngine.Audio;` lines name this namespace.
    internal static class NamespacePlaceholder
    {
    }
}
