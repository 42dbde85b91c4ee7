// Stand-in for Ferr2D's path terrain (Ferr2DT_PathTerrain): the vertex colour is data; ChangeColor would apply it to
// the terrain's mesh (no mesh is built, so it does nothing).
using UnityEngine;

public class Ferr2DT_PathTerrain : MonoBehaviour
{
    public Color vertexColor = Color.white;

    public void ChangeColor() { }
}
