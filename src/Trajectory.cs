/*
 * Predicts a throw's path as a row of dots. Awake builds a fixed pool of hidden dots. Update keeps
 * advancing the time offset. SetValues places each dot at its flight time under 2D gravity and
 * shows it, and Clear hides them all until the next call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws the predicted path of a throw.
/// </summary>
public class Trajectory : MonoBehaviour
{
    // Dots DotTime seconds of flight apart; MoveTimeOffset slides them along by one gap a second.
    const int DotCount = 15;
    const float DotTime = 0.1f;

    public Color Color = Color.white;
    public float MoveTimeOffset;

    readonly List<GameObject> _dots = new List<GameObject>();

    void Awake()
    {
        for (int i = 0; i < DotCount; i++)
        {
            GameObject dot = new GameObject("Dot");
            dot.transform.SetParent(transform, false);
            dot.AddComponent<SpriteRenderer>();
            dot.SetActive(false);
            _dots.Add(dot);
        }
    }

    void Update()
    {
        // Wrapping into [0,1) means that after one second each dot lands where the next one was,
        // so the moving pattern loops seamlessly.
        MoveTimeOffset = (MoveTimeOffset + Time.deltaTime) % 1f;
    }

    public void SetValues(Vector3 start, Vector3 velocity)
    {
        for (int i = 0; i < _dots.Count; i++)
        {
            float t = (i + MoveTimeOffset) * DotTime;
            // Constant-acceleration position p = s + v·t + ½·g·t². For example, i = 2 and offset
            // 0.5 give t = 0.25 s, so p = start + 0.25·velocity + 0.03125·gravity.
            _dots[i].transform.position = start + velocity * t + (Vector3)(0.5f * t * t * Physics2D.gravity);
            _dots[i].SetActive(true);
        }
    }

    public void Clear()
    {
        foreach (GameObject dot in _dots)
        {
            dot.SetActive(false);
        }
    }
}
