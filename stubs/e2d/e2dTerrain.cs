// Replacement for the 2D terrain editor asset that e2dTerrainColliderMesh extends: own code, written
// from what e2dTerrainColliderMesh calls. A terrain is a curve of points; its fill shape is the curve
// closed down to y = 0, and its collider lives on a child object.
using System.Collections.Generic;
using UnityEngine;

public static class e2dConstants
{
    public const string COLLIDER_MESH_NAME = "_collider";
}

public class e2dTerrain : MonoBehaviour
{
    public List<Vector2> TerrainCurve = new List<Vector2>();
    public string TerrainColliderTag = "Untagged";

    public e2dTerrainFillMesh FillMesh
    {
        get { return new e2dTerrainFillMesh(this); }
    }

    /// <summary>
    /// True when two segments of the curve that are not neighbours cross each other.
    /// </summary>
    public bool CurveIntercrossing
    {
        get
        {
            for (int i = 0; i + 1 < TerrainCurve.Count; i++)
            {
                for (int j = i + 2; j + 1 < TerrainCurve.Count; j++)
                {
                    if (Crosses(TerrainCurve[i], TerrainCurve[i + 1], TerrainCurve[j], TerrainCurve[j + 1]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    private static bool Crosses(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
    {
        return Side(a, b, c) * Side(a, b, d) < 0f && Side(c, d, a) * Side(c, d, b) < 0f;
    }

    private static float Side(Vector2 a, Vector2 b, Vector2 p)
    {
        return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
    }
}

public class e2dTerrainMesh
{
    public e2dTerrainMesh(e2dTerrain terrain)
    {
        Terrain = terrain;
    }

    public e2dTerrain Terrain { get; private set; }

    public List<Vector2> TerrainCurve
    {
        get { return Terrain.TerrainCurve; }
    }

    public Transform transform
    {
        get { return Terrain.transform; }
    }

    /// <summary>
    /// Makes the collider child object when it is missing.
    /// </summary>
    protected void EnsureMeshObjectsExist()
    {
        if (transform.FindChild(e2dConstants.COLLIDER_MESH_NAME) == null)
        {
            new GameObject(e2dConstants.COLLIDER_MESH_NAME).transform.SetParent(transform);
        }
    }

    /// <summary>
    /// Makes the collider child object and its colliders when they are missing.
    /// </summary>
    protected void EnsureMeshComponentsExist()
    {
        EnsureMeshObjectsExist();
        GameObject go = transform.FindChild(e2dConstants.COLLIDER_MESH_NAME).gameObject;
        if (!go.GetComponent<MeshCollider>())
        {
            go.AddComponent<MeshCollider>();
        }
        if (!go.GetComponent<PolygonCollider2D>())
        {
            go.AddComponent<PolygonCollider2D>();
        }
    }

    protected void ResetMeshObjectsTransforms()
    {
        Transform child = transform.FindChild(e2dConstants.COLLIDER_MESH_NAME);
        child.localPosition = new Vector3(0f, 0f, 0f);
        child.localScale = new Vector3(1f, 1f, 1f);
    }
}

public class e2dTerrainFillMesh : e2dTerrainMesh
{
    public e2dTerrainFillMesh(e2dTerrain terrain)
        : base(terrain)
    {
    }

    /// <summary>
    /// The curve's points, closed by the two points straight below its ends on y = 0.
    /// </summary>
    public List<Vector2> GetShapePolygon()
    {
        List<Vector2> polygon = new List<Vector2>(TerrainCurve);
        polygon.Add(new Vector2(TerrainCurve[TerrainCurve.Count - 1].x, 0f));
        polygon.Add(new Vector2(TerrainCurve[0].x, 0f));
        return polygon;
    }
}
