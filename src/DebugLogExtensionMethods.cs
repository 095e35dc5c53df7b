/*
 * Extension methods that let any UnityEngine.Object log with a format string; the receiver is
 * ignored, and the formatted text goes to the matching Debug method.
 */
using UnityEngine;

public static class DebugLogExtensionMethods
{
    public static void Log(this Object obj, string format, params object[] args)
    {
        Debug.Log(string.Format(format, args));
    }

    public static void LogWarning(this Object obj, string format, params object[] args)
    {
        Debug.LogWarning(string.Format(format, args));
    }

    public static void LogError(this Object obj, string format, params object[] args)
    {
        Debug.LogError(string.Format(format, args));
    }
}
