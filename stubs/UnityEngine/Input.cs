// Stand-in for Unity's Input and KeyCode: reads the state the host sets in UnityEngine.StandIn.InputState.
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    // Input as the host sets it for the current frame (mouse button 0 only).
    public static class InputState
    {
        public static Vector3 MousePosition { get; set; }
        public static bool MouseHeld { get; set; }
        public static bool MouseDown { get; set; }
        public static bool MouseUp { get; set; }
        public static HashSet<KeyCode> KeysDown { get; set; } = new HashSet<KeyCode>();
        public static HashSet<KeyCode> KeysHeld { get; set; } = new HashSet<KeyCode>();
    }
}

namespace UnityEngine
{
    using UnityEngine.StandIn;

    public enum KeyCode
    {
        None = 0,
        A = 97,
        M = 109,
        Q = 113,
        T = 116,
        X = 120,
    }

    public class Input
    {
        public static Vector3 mousePosition => InputState.MousePosition;

        public static bool GetKey(KeyCode key) => InputState.KeysHeld.Contains(key);
        public static bool GetKeyDown(KeyCode key) => InputState.KeysDown.Contains(key);

        public static bool GetMouseButton(int button) => button == 0 && InputState.MouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && InputState.MouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && InputState.MouseUp;
    }
}
