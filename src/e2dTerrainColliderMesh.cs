using UnityEngine;
using System.Collections.Generic;
 
public class e2dTerrainColliderMesh : e2dTerrainMesh {

	public e2dTerrainColliderMesh(e2dTerrain terrain)
		: base(terrain)
	{  
	}

	/// <summary>
	/// Calls EnsureMeshComponentsExist before looking up the named child, so reading this property
	/// can create missing components.
	/// </summary>
	public MeshCollider collider
	{
		get
		{
			EnsureMeshComponentsExist();
			return transform.FindChild(e2dConstants.COLLIDER_MESH_NAME).GetComponent<MeshCollider>();
		}
	}

	/// <summary>
	/// Unlike collider, this does no existence check first, so the named child must already exist.
	/// </summary>
	public GameObject gameObject
	{
		get
		{
			return transform.FindChild(e2dConstants.COLLIDER_MESH_NAME).gameObject;
		}
	}

	public void RebuildMesh()
	{
		// A curve with fewer than two points, or one that crosses itself, gets an emptied collider
		// instead of a rebuilt one.
		if (this.TerrainCurve.Count < 2 || this.Terrain.CurveIntercrossing)
		{
			DestroyMesh();
            return;
		}

		EnsureMeshComponentsExist();

        // Reusing the fill mesh polygon keeps the collider outline matching the filled shape.
        List<Vector2> points = Terrain.FillMesh.GetShapePolygon();

        PolygonCollider2D pc = transform.FindChild(e2dConstants.COLLIDER_MESH_NAME).GetComponent<PolygonCollider2D>();
        pc.SetPath(0, points.ToArray()); 

        // A new material is made on every rebuild.
        PhysicsMaterial2D gibMat = new PhysicsMaterial2D();
        gibMat.friction = 1f;
        gibMat.bounciness = 0.1f;
        pc.sharedMaterial = gibMat;


        pc.gameObject.tag = Terrain.TerrainColliderTag;


		ResetMeshObjectsTransforms();
	}

	/// <summary>
	/// Leaves the child in place and shrinks its path to one point at the origin; the null check
	/// covers a missing PolygonCollider2D.
	/// </summary>
	public void DestroyMesh()
	{
		EnsureMeshObjectsExist();

		PolygonCollider2D pc = transform.FindChild(e2dConstants.COLLIDER_MESH_NAME).GetComponent<PolygonCollider2D>();
		if (pc)
			pc.SetPath(0, new Vector2[] { new Vector2() });
	}

       

} //e2dTerrainColliderMesh
