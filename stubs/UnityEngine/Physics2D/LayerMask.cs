// Stand-in for UnityEngine.LayerMask: layer names over the project's fixed layer table.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> Layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 },
            { "Level", 8 },
            { "Characters", 9 },
            { "CurrentCharacter", 10 },
            { "Projectiles", 11 }
        };

        public static int NameToLayer(string layerName)
        {
            return Layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }
    }
}
