/*
 * Global-namespace Debug class that forwards to UnityEngine.Debug. In global-namespace code that
 * has using UnityEngine, an unqualified Debug binds to this class. Members of the enclosing
 * namespace are looked up before names imported by using directives.
 */
using UnityEngine;

public static class Debug
{
    public static void Break()
    {
        // Each forwarder is gated by isEnable, which always returns true, so every call reaches
        // Unity.
        if (isEnable)
            UnityEngine.Debug.Break();
    }

    public static void Log(object message)
    {
        if (isEnable)
            UnityEngine.Debug.Log(message);
    }

    public static void Log(object message, UnityEngine.Object context)
    {
        if (isEnable)
            UnityEngine.Debug.Log(message, context);
    }

    public static void LogWarning(object message)
    {
        if (isEnable)
            UnityEngine.Debug.LogWarning(message);
    }

    public static void LogWarning(object message, UnityEngine.Object context)
    {
        if (isEnable)
            UnityEngine.Debug.LogWarning(message, context);
    }

    public static void LogError(object message)
    {
        if (isEnable)
            UnityEngine.Debug.LogError(message);
    }

    public static void LogError(object message, UnityEngine.Object context)
    {
        if (isEnable)
            UnityEngine.Debug.LogError(message, context);
    }

    public static void DrawLine(Vector3 start, Vector3 end, Color color)
    {
        if (isEnable)
            UnityEngine.Debug.DrawLine(start, end, color);
    }

    public static void LogException(System.Exception exception)
    {
        // Unlike the other forwarders, LogException does not check isEnable.
        UnityEngine.Debug.LogException(exception);
    }

    private static bool isEnable
    {
        get
        {
            return true;
        }
    }
}
