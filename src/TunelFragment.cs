/// <summary>
/// Builds a tube out of strip meshes. Each CreateAMesh computes a ring of numPoints points of
/// radius range around this transform, turned by its rotation, and joins it to the previous ring in
/// a new mesh on a fresh prefab instance parented here. The lists and mesh are shared fields, so
/// GetPoints must run before MakeTraingles and that before MakeNormals. StartingTunel makes a
/// ring-only mesh, steps back 10 units in z and makes a joined one.
/// </summary>
[System.Serializable]
public class TunelFragment : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject prefab;
	public float range;
	public float numPoints;
	public System.Collections.Generic.List<UnityEngine.Vector3> NewVerts;
	public System.Collections.Generic.List<UnityEngine.Vector3> prevVerts;
	public System.Collections.Generic.List<UnityEngine.Vector3> verts;
	public System.Collections.Generic.List<UnityEngine.Vector3> normals;
	public System.Collections.Generic.List<UnityEngine.Vector2> uv;
	public System.Collections.Generic.List<int> tris;
	public UnityEngine.Mesh newMesh;
	public UnityEngine.MeshFilter mf;
	public UnityEngine.Vector3 centrePos;
	private UnityEngine.Quaternion qAngle;
	public bool NoTunel;
	public virtual void  Start()
	{
		UnityEngine.Time.timeScale = 1f;
		verts = new System.Collections.Generic.List<UnityEngine.Vector3>();
		prevVerts = new System.Collections.Generic.List<UnityEngine.Vector3>();
		NewVerts = new System.Collections.Generic.List<UnityEngine.Vector3>();
		normals = new System.Collections.Generic.List<UnityEngine.Vector3>();
		uv = new System.Collections.Generic.List<UnityEngine.Vector2>();
		tris = new System.Collections.Generic.List<int>();
		StartingTunel();
	}
	
	public virtual void  Update()
	{
	}
	
	public virtual void  StartingTunel()
	{
		CreateAMesh();
		UnityEngine.Vector3 newPosition = transform.position;
		newPosition.z -= 10;
		transform.position = newPosition;
		CreateAMesh();
	}
	
	public virtual void  GetPoints()
	{
		// The last new ring becomes the back ring; verts then holds the back ring at indices 0 to
		// numPoints-1 and the new ring after it.
		prevVerts.Clear();
		prevVerts.AddRange(NewVerts);
		NewVerts.Clear();
		
		verts.Clear();
		float _voffset;
		float _hoffset;
		float _V;
		for (int i = 0; i < numPoints; i++) {
			_V = (i*1f) / numPoints;
			_voffset = _V * UnityEngine.Mathf.PI * 2;
			

			// With numPoints 4 and range 2, i = 1 gives angle π/2, so x = sin × 2 = 2 and y = cos
			// × 2 = 0.
			_hoffset = UnityEngine.Mathf.Cos(_voffset) * range;
			_voffset = UnityEngine.Mathf.Sin(_voffset) * range;
			

			centrePos = transform.position;
			UnityEngine.Vector3 point = new UnityEngine.Vector3(_voffset, _hoffset, 0f);
			point += centrePos;
			point = RotatePointAroundPivot(point, transform.position, transform.eulerAngles);
			NewVerts.Add(point);
		}
		verts.AddRange(prevVerts);
		verts.AddRange(NewVerts);
	}
	
	public virtual void  MakeTraingles()
	{
		tris.Clear();
		int vert_count;
		// Each vertex of the back ring gets two triangles joining it to its neighbour on both
		// rings. With a single ring there is no back ring, so no triangles are made.
		for (int i = 0; i < (verts.Count - numPoints); i++) {
			vert_count = i;
			// The last vertex wraps to index 0 on its ring; with numPoints 4, i = 3 gives (3, 0,
			// 4) and (3, 4, 7), while i = 1 gives (1, 6, 5) and (1, 2, 6).
			if (i == (numPoints - 1)) {
				
				tris.Add(vert_count);
				tris.Add(0);
				tris.Add((int)numPoints);

				
				tris.Add(vert_count);
				tris.Add((int)numPoints);
				tris.Add((int)(numPoints + vert_count));
			} else {
				tris.Add(vert_count);
				tris.Add((int)(numPoints + 1 + vert_count));
				tris.Add((int)(numPoints + vert_count));
				
				tris.Add(vert_count);
				tris.Add(1 + vert_count);
				tris.Add((int)(numPoints + vert_count + 1));
			}
		}
		
		// Vertices are set before triangles so that the indices are in range when the triangles
		// are assigned.
		newMesh.vertices = verts.ToArray();
		newMesh.triangles = tris.ToArray();
	}
	
	public virtual void  MakeNormals()
	{
		normals.Clear();
		uv.Clear();
		for (int i = 0; i < newMesh.vertices.Length; i++) {
			normals.Add(-UnityEngine.Vector3.forward);
			
			// Back-ring vertices get u 0 and new-ring ones u 1, v alternates 1, 0 by index, and
			// every normal points along -z.
			if (i < (newMesh.vertices.Length / 2)) if((i % 2)==0)uv.Add(new UnityEngine.Vector2(0,1));
			else uv.Add(new UnityEngine.Vector2(0,0));
			else if((i % 2)==0) uv.Add(new UnityEngine.Vector2(1,1));
			else uv.Add(new UnityEngine.Vector2(1,0));
			
		}
		
		newMesh.normals = normals.ToArray();
		newMesh.uv = uv.ToArray();
	}
	
	public virtual void  CreateAMesh()
	{
		GetPoints();
		UnityEngine.GameObject newMeshGO = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.prefab, new UnityEngine.Vector3(0f, 0f, 0f), UnityEngine.Quaternion.identity);
		mf = (UnityEngine.MeshFilter)newMeshGO.GetComponent(typeof(UnityEngine.MeshFilter));
		newMeshGO.transform.parent = this.transform;
		newMesh = new UnityEngine.Mesh();
		mf.mesh = newMesh;
		MakeTraingles();
		MakeNormals();
		newMesh.Optimize();
	}
	
	public virtual UnityEngine.Vector3 RotatePointAroundPivot(UnityEngine.Vector3 point, UnityEngine.Vector3 pivot, UnityEngine.Vector3 angles)
	{
		UnityEngine.Vector3 dir = point - pivot; // get point direction relative to pivot
		dir = UnityEngine.Quaternion.Euler(angles) * dir; // rotate it
		point = dir + pivot; // calculate rotated point
		return point; // return it
	}
}
