// Stand-in for FMOD Studio 1.x and its Unity integration (FMODUnity): a sound device that plays
// nothing and logs what would play.
using UnityEngine;
using UnityEngine.StandIn;

namespace FMOD
{
    public enum RESULT { OK }
}

namespace FMOD.Studio
{
    public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }

    public class EventInstance
    {
        private readonly string path;

        internal EventInstance(string path) { this.path = path; }

        /// <summary>
        /// Only logs and returns OK, as do stop, release and setValue; FMOD Studio would play,
        /// stop, free or change the event.
        /// </summary>
        public RESULT start()
        {
            Engine.Log("FMOD: start " + path);
            return RESULT.OK;
        }

        public RESULT stop(STOP_MODE mode)
        {
            Engine.Log("FMOD: stop " + path + " (" + mode + ")");
            return RESULT.OK;
        }

        public RESULT release()
        {
            Engine.Log("FMOD: release " + path);
            return RESULT.OK;
        }

        public RESULT getParameter(string name, out ParameterInstance instance)
        {
            instance = new ParameterInstance(path, name);
            return RESULT.OK;
        }
    }

    public class ParameterInstance
    {
        private readonly string path;
        private readonly string name;

        internal ParameterInstance(string path, string name) { this.path = path; this.name = name; }

        public RESULT setValue(float value)
        {
            Engine.Log("FMOD: " + path + " parameter " + name + " = " + value);
            return RESULT.OK;
        }
    }

    public class Bus
    {
        private readonly string path;
        private float volume = 1f;

        internal Bus(string path) { this.path = path; }

        public RESULT setVolume(float volume)
        {
            this.volume = volume;
            Engine.Log("FMOD: " + path + " volume " + this.volume);
            return RESULT.OK;
        }
    }
}

namespace FMODUnity
{
    using FMOD.Studio;

    // Marks a string field as an FMOD event path.
    public class EventRefAttribute : PropertyAttribute
    {
    }

    public static class RuntimeManager
    {
        /// <summary>
        /// Position is ignored and nothing plays; FMODUnity plays the event once at that position.
        /// </summary>
        public static void PlayOneShot(string path, Vector3 position = default(Vector3))
        {
            Engine.Log("FMOD: one-shot " + path);
        }

        public static EventInstance CreateInstance(string path)
        {
            return new EventInstance(path);
        }

        public static Bus GetBus(string path)
        {
            return new Bus(path);
        }
    }
}
