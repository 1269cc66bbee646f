// Stand-in for Unity's Animator, AnimationClip, AudioSource, ParticleSystem and Canvas: data-only, nothing plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Parameters and triggers as last set, for the host to read.
        public Dictionary<string, int> Integers { get; } = new Dictionary<string, int>();
        public Dictionary<string, bool> Bools { get; } = new Dictionary<string, bool>();
        public HashSet<string> Triggers { get; } = new HashSet<string>();

        public float speed { get; set; } = 1f;

        // Name of the state last asked for by Play ("" until then).
        public string CurrentState { get; private set; } = "";

        public void SetInteger(string name, int value) => Integers[name] = value;
        public void SetBool(string name, bool value) => Bools[name] = value;
        public void SetTrigger(string name) => Triggers.Add(name);

        // No state is known by hash: hash 0 (the only one used) names the state "".
        public void Play(int stateNameHash) => CurrentState = stateNameHash == 0 ? "" : stateNameHash.ToString();
        public void Play(string stateName) => CurrentState = stateName;
        public void Play(string stateName, int layer) => CurrentState = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => CurrentState = stateName;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(CurrentState);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        public bool IsName(string name) => (state ?? "") == name;
    }

    public class Motion : Object
    {
    }

    public sealed class AnimationClip : Motion
    {
        public float length { get; set; } = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public sealed class Canvas : Behaviour
    {
    }
}
