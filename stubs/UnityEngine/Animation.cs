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

        /// <summary>An animation of the scene's controllers: it runs Length seconds, then the animator goes to State (else
        /// back to its default state "") and the animation event Event (if any) is sent to the behaviours on its object;
        /// Playing (if any) is told true as it starts and false as it ends (what else it animates, e.g. the buttons it covers).</summary>
        public class Clip { public float Length = 1f; public string Event; public string State; public System.Action<bool> Playing; }
        /// <summary>Set by the start: the animations that a trigger, a bool set to true (a bool set to false: "!name") or a
        /// state played by name runs.</summary>
        public static Dictionary<string, Clip> Clips = new Dictionary<string, Clip>();

        public void SetInteger(string name, int value) => Integers[name] = value;
        public void SetBool(string name, bool value) { Bools[name] = value; Run(value ? name : "!" + name); }
        public void SetTrigger(string name) { Triggers.Add(name); Run(name); }

        // No state is known by hash: hash 0 (the only one used) names the state "".
        public void Play(int stateNameHash) => CurrentState = stateNameHash == 0 ? "" : stateNameHash.ToString();
        public void Play(string stateName) { CurrentState = stateName; Run(stateName); }
        public void Play(string stateName, int layer) => Play(stateName);
        public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);

        void Run(string name)
        {
            if (!Clips.TryGetValue(name, out var clip)) return;
            string state = CurrentState;
            float end = StandIn.Engine.Now + clip.Length;
            clip.Playing?.Invoke(true);
            System.Action check = null;
            check = () =>
            {
                if (StandIn.Engine.Now + 1e-4f < end) { StandIn.Engine.Post(check); return; }
                if (CurrentState == state) CurrentState = clip.State ?? "";
                clip.Playing?.Invoke(false);
                if (clip.Event != null)
                    foreach (var mb in gameObject.GetComponents<MonoBehaviour>()) StandIn.Engine.Send(mb, clip.Event);
            };
            StandIn.Engine.Post(check);
        }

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
