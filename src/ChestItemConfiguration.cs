using System;

/// <summary>
/// One chest entry; its chance to win is its Probability over the sum of the chest's.
/// </summary>
[Serializable]
public class ChestItemConfiguration
{
    public ItemConfiguration Item;
    public float Probability = 1f;
}
