/*
 * Provides a Log method that takes any arguments and does nothing with them.
 */
using UnityEngine;

public static class DebugPanel {
    public static void Log(params object[] para) {
    }
}
