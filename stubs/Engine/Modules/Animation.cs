// Stand-in for the engine's animation module (UnityEngine.Animator, RuntimeAnimatorController,
// AnimationClip, AnimatorStateInfo, AnimationCurve, Keyframe). The Animator is a plain state holder
// that records what it is told; AnimationCurve evaluates for real (linear between keys).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float frameRate { get; internal set; } = 60f;
        public float length { get; internal set; } = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
        /// <summary>
        /// Every controller gets one clip fixed at 60 fps and 1 second long, whatever the scene
        /// holds.
        /// </summary>
        public AnimationClip[] animationClips { get; internal set; } = { new AnimationClip() };
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
    }

    public class Animator : Behaviour
    {
        internal readonly HashSet<string> triggers = new HashSet<string>();
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        internal int stateHash;
        internal int playCount;
        internal float normalizedTime;

        public RuntimeAnimatorController runtimeAnimatorController { get; internal set; } = new RuntimeAnimatorController();

        public bool isInitialized => isActiveAndEnabled && runtimeAnimatorController != null;

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            stateHash = stateNameHash;
            this.normalizedTime = normalizedTime;
            playCount++;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // Reflects Play at once, whereas Unity switches state at the next animator update; the
            // layer argument is ignored.
            return new AnimatorStateInfo { fullPathHash = stateHash };
        }
    }

    public struct Keyframe
    {
        internal readonly float time;
        internal readonly float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = (Keyframe[])keys.Clone();
            System.Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time));
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int k = 1; k < keys.Length; k++)
            {
                if (time <= keys[k].time)
                {
                    Keyframe a = keys[k - 1], b = keys[k];
                    float span = b.time - a.time;
                    // Linear: keys (0,0) and (1,1) give 0.25 at time 0.25, where Unity's
                    // tangent-based curve gives about 0.16.
                    return span <= 0f ? b.value : a.value + (b.value - a.value) * (time - a.time) / span;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
