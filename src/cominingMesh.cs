/*
 * Every two seconds, starting after two seconds, merges the meshes of all mesh filters under this
 * object into one new mesh on this object's own filter. It hides the source objects and destroys
 * the previous combined mesh.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
[System.Serializable]
public class cominingMesh : MonoBehaviour{
	
	
	
	// Use this for initialization
	public void Start () {
		
		InvokeRepeating("Combine",2,2);
		
	}
	
	
	
	public void Update () {
	
	}
	
	public void Combine(){
		
		MeshFilter[ ] meshFilters = GetComponentsInChildren(typeof(MeshFilter)) as MeshFilter[ ];
		
		CombineInstance[ ] combine = new CombineInstance [meshFilters.Length];for (int i = 0; i < meshFilters.Length; i++) 
		{
			combine[i].mesh = meshFilters[i].sharedMesh;
			combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
			meshFilters[i].gameObject.active=false;
			
		}
		
		
		
		Mesh oldMesh = transform.GetComponent<MeshFilter>().mesh;
		transform.GetComponent<MeshFilter>().mesh = new Mesh();
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		Destroy(oldMesh);
		
		
		// GetComponentsInChildren also returns this object's own filter, so the loop above
		// deactivated this object as well; this turns it back on.
		transform.gameObject.active=true;
		
		
		
	}
}
