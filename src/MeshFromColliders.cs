using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a mesh from the 2D colliders under it.
/// </summary>
public class MeshFromColliders : MonoBehaviour
{
    public bool BuildMeshContiniously;

    Mesh _mesh;

    void Start()
    {
        _mesh = new Mesh();
        GetComponent<MeshFilter>().mesh = _mesh;
        BuildMesh();
    }

    void Update()
    {
        if (BuildMeshContiniously)
        {
            BuildMesh();
        }
    }

    // The character's colliders are circles: each becomes the square around it, in this
    // object's space, from the parent's colliders down.
    void BuildMesh()
    {
        List<Vector3> vertices = new List<Vector3>();
        List<int> indices = new List<int>();
        foreach (CircleCollider2D circle in transform.parent.GetComponentsInChildren<CircleCollider2D>())
        {
            Vector3 center = circle.transform.position + (Vector3)circle.offset - transform.position;
            float r = circle.radius;
            int first = vertices.Count;
            vertices.Add(center + new Vector3(-r, -r));
            vertices.Add(center + new Vector3(r, -r));
            vertices.Add(center + new Vector3(r, r));
            vertices.Add(center + new Vector3(-r, r));
            indices.AddRange(new[] { first, first + 1, first + 2, first, first + 2, first + 3 });
        }
        _mesh.Clear();
        _mesh.SetVertices(vertices);
        _mesh.SetIndices(indices.ToArray(), MeshTopology.Triangles, 0);
    }
}
