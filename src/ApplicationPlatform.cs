/*
 * Tells callers whether the code is running inside the Unity editor.
 */
using UnityEngine;

public static class ApplicationPlatform
{
    public static bool IsEditor()
    {
        return Application.isEditor;
    }
}
