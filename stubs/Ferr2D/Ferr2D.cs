// Stand-in for the Ferr2D terrain package: the path and direction lists the level loader fills.
// It builds no mesh.
using System.Collections.Generic;
using UnityEngine;

public enum Ferr2DT_TerrainDirection { Top = 0, Left = 1, Right = 2, Bottom = 3, None = 100 }

public class Ferr2D_Path : MonoBehaviour
{
    public List<Vector2> pathVerts = new List<Vector2>();

    /// <summary>The terrain would rebuild its mesh here; the stand-in draws nothing.</summary>
    public void UpdateDependants(bool fullBuild) { }
}

public class Ferr2DT_PathTerrain : MonoBehaviour
{
    public List<Ferr2DT_TerrainDirection> directionOverrides = new List<Ferr2DT_TerrainDirection>();
}
