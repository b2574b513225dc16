// The wiring that the engine's scenes hold for UI events: what runs when a slider or an input
// field changes (their On Value Changed / On End Edit lists; a slider runs its own).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class Ui
    {
        static readonly Dictionary<Component, Action> handlers = new Dictionary<Component, Action>();
        public static void OnChange(Component c, Action handler)
        {
            if (c is UnityEngine.UI.Slider slider) slider.changed = handler;
            else handlers[c] = handler;
        }
        public static void Changed(Component c) { if (handlers.TryGetValue(c, out var h)) h(); }
        internal static void Clear() => handlers.Clear();
    }
}
