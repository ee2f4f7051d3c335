using UnityEngine;

public static class TransformExtension
{
    /// <summary>
    /// Destroys every child; as with any Destroy, they go at the end of the frame.
    /// </summary>
    public static void Clear(this Transform transform)
    {
        foreach (Transform child in transform)
        {
            Object.Destroy(child.gameObject);
        }
    }
}
