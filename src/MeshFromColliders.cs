using UnityEngine;

/// <summary>
/// Builds a mesh from the 2D colliders under it.
/// </summary>
public class MeshFromColliders : MonoBehaviour
{
    public bool BuildMeshContiniously;
}
