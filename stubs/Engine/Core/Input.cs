// Stand-in for the engine's input: keys, buttons, axes and touches as the console player feeds them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Members take consecutive values from zero here, so an int cast does not give Unity's key
    /// codes; in Unity, for example, KeyCode.A is 97 and Space is 32.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        Mouse0, Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>(), once = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
        static readonly List<Touch> pendingTouches = new List<Touch>();
        static readonly Dictionary<int, Vector2> lastTouch = new Dictionary<int, Vector2>();
        static Touch[] frameTouches = new Touch[0];

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); pendingDown.Clear(); pendingUp.Clear(); once.Clear();
            axes.Clear(); buttons.Clear(); pendingTouches.Clear(); lastTouch.Clear(); frameTouches = new Touch[0];
        }

        /// <summary>Parses a key name as the engine's string overloads and the player's commands take it.</summary>
        public static KeyCode ParseKey(string name)
        {
            name = name.Trim();
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            var squeezed = name.Replace(" ", "");
            if (squeezed.Equals("ctrl", StringComparison.OrdinalIgnoreCase) || squeezed.Equals("leftctrl", StringComparison.OrdinalIgnoreCase)) return KeyCode.LeftControl;
            if (squeezed.Equals("shift", StringComparison.OrdinalIgnoreCase) || squeezed.Equals("leftshift", StringComparison.OrdinalIgnoreCase)) return KeyCode.LeftShift;
            if (squeezed.Equals("esc", StringComparison.OrdinalIgnoreCase)) return KeyCode.Escape;
            // Other names must spell a KeyCode member, with case ignored and spaces dropped, so
            // Unity's names such as "up" or "right ctrl" throw here, though Unity accepts them.
            if (Enum.TryParse(squeezed, true, out KeyCode k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        // Feeding, by the console player: a key pressed for the next frame, or held until released.
        public static void PressKey(KeyCode k) { pendingDown.Add(k); once.Add(k); }
        public static void HoldKey(KeyCode k) => pendingDown.Add(k);
        public static void ReleaseKey(KeyCode k) => pendingUp.Add(k);
        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void SetButton(string name, bool pressed) => buttons[name] = pressed;
        public static void AddTouch(int id, TouchPhase phase, float x, float y, int taps)
        {
            var pos = new Vector2(x, y);
            var delta = lastTouch.TryGetValue(id, out var last) && phase != TouchPhase.Began ? pos - last : Vector2.zero;
            if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) lastTouch.Remove(id); else lastTouch[id] = pos;
            pendingTouches.Add(new Touch { fingerId = id, phase = phase, position = pos, deltaPosition = delta, tapCount = taps });
        }

        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            foreach (var k in pendingDown) { if (!held.Contains(k)) down.Add(k); held.Add(k); }
            foreach (var k in pendingUp) { if (held.Remove(k)) up.Add(k); }
            pendingDown.Clear(); pendingUp.Clear();
            frameTouches = pendingTouches.ToArray();
            pendingTouches.Clear();
        }

        internal static void EndFrame()
        {
            foreach (var k in once) pendingUp.Add(k);
            once.Clear();
        }

        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyDown(string name) => down.Contains(ParseKey(name));
        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKey(string name) => held.Contains(ParseKey(name));
        /// <summary>
        /// An undefined name gives false here, and GetAxis gives 0, unlike Unity, which throws an
        /// ArgumentException for a button or axis that is not set up.
        /// </summary>
        public static bool GetButton(string name) => buttons.TryGetValue(name, out var b) && b;
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
        public static int touchCount => frameTouches.Length;
        public static Touch GetTouch(int index) => frameTouches[index];
    }
}
