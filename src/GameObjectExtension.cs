using UnityEngine;

public static class GameObjectExtension
{
    /// <summary>
    /// Moves the object, and its children too when recursive, from one layer to another; objects
    /// on any other layer keep theirs.
    /// </summary>
    public static void SwitchLayer(this GameObject gameObject, int fromLayer, int toLayer, bool recursive)
    {
        if (gameObject.layer == fromLayer)
        {
            gameObject.layer = toLayer;
        }
        if (recursive)
        {
            foreach (Transform child in gameObject.transform)
            {
                child.gameObject.SwitchLayer(fromLayer, toLayer, true);
            }
        }
    }
}
