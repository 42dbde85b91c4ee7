// Stand-in for Ferr2D's path terrain (Ferr2DT_PathTerrain): the vertex colour is data; ChangeColor applies it to
// the terrain's mesh, kept here as the colour last applied (no mesh is built).
using UnityEngine;

public class Ferr2DT_PathTerrain : MonoBehaviour
{
    public Color vertexColor = Color.white;

    /// <summary>Stand-in only: the vertex colour the mesh was last given by ChangeColor.</summary>
    public Color AppliedColor { get; private set; } = Color.white;

    public void ChangeColor() { AppliedColor = vertexColor; }
}
