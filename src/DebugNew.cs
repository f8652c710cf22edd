/*
 * Passes a message straight on to Unity's Debug.Log, adding nothing.
 */
using UnityEngine;

public static class DebugNew
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }
}
