using UnityEngine;

/// <summary>
/// Draws the predicted path of a throw.
/// </summary>
public class Trajectory : MonoBehaviour
{
    public Color Color;
    public float MoveTimeOffset;

    public void SetValues(Vector3 start, Vector3 velocity)
    {
    }

    public void Clear()
    {
    }
}
