/*
 * Builds a tunnel out of tube meshes. Each ring has numPoints vertices at radius range around the
 * transform, and every mesh joins the previous ring to the new one. StartingTunel builds two
 * meshes 10 units apart in z. The first one has no previous ring and therefore no triangles.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TunelFragment : MonoBehaviour
{
	public GameObject prefab;
	public float range;
	public float numPoints;
	public List<Vector3> NewVerts;
	public List<Vector3> prevVerts;
	public List<Vector3> verts;
	public List<Vector3> normals;
	public List<Vector2> uv;
	public List<int> tris;
	public Mesh newMesh ;
	public MeshFilter mf;
	public Vector3 centrePos ;
	Quaternion qAngle ;

	public bool NoTunel = false;
	
	public virtual void Start()
	{
		Time.timeScale = 1;
		verts = new List<Vector3>();
		prevVerts = new List<Vector3>();
		NewVerts = new List<Vector3>();
		normals = new List<Vector3>();
		uv = new List<Vector2>();
		tris = new List<int>();
		StartingTunel();
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void StartingTunel()
	{
		CreateAMesh();
		Vector3 newPos = this.transform.position;
		// Moves back 10 units so the second ring ends up behind the first one.
		newPos.z = this.transform.position.z - 10;
		this.transform.position = newPos;
		CreateAMesh();
	}
	
	public virtual void GetPoints()
	{
		prevVerts.Clear();
		prevVerts.AddRange(NewVerts);
		NewVerts.Clear();
		verts.Clear();
		for (int i = 0; i < numPoints; i++)
		{
			// The angle starts at the top. For example, numPoints 4 gives (0, r), (r, 0), (0, -r)
			// and (-r, 0) around the centre.
			float frac = i * 1.0f / numPoints;
			float angle = frac * Mathf.PI * 2;
			float x = Mathf.Sin(angle) * range;
			float y = Mathf.Cos(angle) * range;
			centrePos = this.transform.position;
			Vector3 myPos = new Vector3(x, y, 0) + centrePos;
			// Applies the transform's rotation to the ring around its centre.
			myPos = RotatePointAroundPivot(myPos, this.transform.position, this.transform.eulerAngles);
			NewVerts.Add(myPos);
		}
		// Previous ring first, new ring second, so new-ring indices are offset by numPoints.
		verts.AddRange(prevVerts);
		verts.AddRange(NewVerts);
	}
	
	/// <summary>
	/// Makes two triangles for each quad between previous ring i, i+1 and new ring i, i+1, and the
	/// last quad wraps back to index 0. For numPoints 4 and i = 3 this gives (3,0,4) and (3,4,7).
	/// prevVerts must hold exactly numPoints vertices.
	/// </summary>
	public virtual void MakeTraingles()
	{
		tris.Clear();
		int index = 0;
		for (int i = 0; i < prevVerts.Count; i++)
		{
			index = i;
			if (i == numPoints - 1)
			{
				tris.Add(index);
				tris.Add(0);
				tris.Add((int) numPoints);
				tris.Add(index);
				tris.Add((int) numPoints);
				tris.Add((int) (numPoints + index));
			}
			else
			{
				tris.Add(index);
				tris.Add((int) (numPoints + 1 + index));
				tris.Add((int) (numPoints + index));
				tris.Add(index);
				tris.Add(1 + index);
				tris.Add((int) (numPoints + index + 1));
			}
		}
		newMesh.vertices = verts.ToArray();
		newMesh.triangles = tris.ToArray();
	}
	
	public virtual void MakeNormals()
	{
		normals.Clear();
		uv.Clear();
		// The first half of the vertices (the previous ring) gets u = 0 and the second half gets u
		// = 1. v alternates between 1 and 0 by even or odd index.
		for (int i = 0; i < newMesh.vertices.Length; i++)
		{
			normals.Add(-Vector3.forward);
			if (i < newMesh.vertices.Length / 2)
			{
				if (i % 2 == 0)
				{
					uv.Add(new Vector2(0, 1));
				}
				else
				{
					uv.Add(new Vector2(0, 0));
				}
			}
			else if (i % 2 == 0)
			{
				uv.Add(new Vector2(1, 1));
			}
			else
			{
				uv.Add(new Vector2(1, 0));
			}
		}
		newMesh.normals = normals.ToArray();
		newMesh.uv = uv.ToArray();
	}
	
	public virtual void CreateAMesh()
	{
		GetPoints();
		GameObject go = (GameObject) Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
		mf = go.GetComponent<MeshFilter>();
		go.transform.parent = this.transform;
		newMesh = new Mesh();
		mf.mesh = newMesh;
		// Vertices must be assigned before triangles that index them, and MakeNormals reads the
		// vertices, so it has to run after this.
		MakeTraingles();
		MakeNormals();
		newMesh.Optimize();
	}
	
	public virtual Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Vector3 angles)
	{
		Vector3 dir = point - pivot;
		dir = Quaternion.Euler(angles) * dir;
		point = dir + pivot;
		return point;
	}
}
