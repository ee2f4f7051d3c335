using UnityEngine;

/// <summary>
/// Marks a Vector2 field as a range between Min and Max: x is the low end, y the high end.
/// </summary>
public class MinMaxSliderAttribute : PropertyAttribute
{
    public float Min;
    public float Max;

    public MinMaxSliderAttribute(float min, float max)
    {
        Min = min;
        Max = max;
    }
}
