using System.Collections.Generic;
using UnityEngine;

public static class ListExtension
{
    /// <summary>
    /// Shuffles in place with UnityEngine.Random, so a seeded InitState gives the same order.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T item = list[i];
            list[i] = list[j];
            list[j] = item;
        }
    }
}
