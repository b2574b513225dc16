// Stand-in for the engine's video module (UnityEngine.Video): a VideoPlayer that holds its clip and
// whether it plays; nothing is shown.
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
    }

    public class VideoPlayer : Behaviour
    {
        internal bool playing;

        public VideoClip clip { get; set; }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
