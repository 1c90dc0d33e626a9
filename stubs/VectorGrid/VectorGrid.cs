// Stand-in for the Vector Grid renderer (VectorGrid, VectorGridForce): a plain grid that keeps its
// settings and takes the forces the game adds; nothing is drawn, so a force leaves no trace.
using UnityEngine;

public class VectorGrid : MonoBehaviour
{
    public Color m_ThickLineSpawnColor = Color.white;

    public void AddGridForce(Vector3 position, float force, float radius, Color color, bool hasColor)
    {
    }

    /// <summary>The grid back at rest.</summary>
    public void Reset()
    {
    }

    /// <summary>The grid's springs stop moving.</summary>
    public void Pause()
    {
    }

    public void UnPause()
    {
    }
}

/// <summary>A force that an object applies to its grid each frame while enabled.</summary>
public class VectorGridForce : MonoBehaviour
{
    public VectorGrid m_VectorGrid;
    public Color m_Color = Color.white;
    public float m_ForceScale = 1f;
}
