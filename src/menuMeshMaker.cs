/*
 * Builds a tunnel out of ring segments while this object flies forward and turns. Each CreateAMesh
 * call samples a circle of numPoints points around the current position and orientation. It
 * stitches that ring to the previous one into a fresh mesh on a new prefab instance. It also
 * appends the position, rotation and segment transform to the public lists the follower consumes.
 * Start pre-builds 20 segments, then repeats segment creation every ratio seconds and course
 * changes on a timer.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class menuMeshMaker : MonoBehaviour {

	public GameObject prefab;
	public Vector3 centrePos;
	public float range;
	public float numPoints;
	
	public List<Vector3> NewVerts;
	public List<Vector3> prevVerts;
	
	public List<Vector3> verts;
	public List<Vector3> normals;
	public List<Vector2> uv;
	public List<int> tris;
	
	public  Mesh newMesh;
	public MeshFilter mf;
	
	public Vector3 omega; 
	Vector3 _trueOmega;
	public float speed;
	public Transform parent;
	public iTweenPath myPath;
	public float ratio;
	public int turnCounter=0;
	
	Quaternion qAngle;
	
	//for menu
	
	public List<Quaternion> rotations = new List<Quaternion>();
	public List<Vector3> positions = new List<Vector3>();
	public List<Transform> mySegmentsList = new List<Transform>();
	public NewSpawn mySpawner;
	public bool NoTunel=true;
	
	Vector2 _desiredAngle;
	
	
	//for menu
	
	public void Start () {
		
		Time.timeScale=1;
		
		verts = new List<Vector3>();
		prevVerts = new List<Vector3>();
		NewVerts = new List<Vector3>();
		normals = new List<Vector3>();
		uv = new List<Vector2>();
		tris = new List<int>();
		
		StartingTunel();
	}
	
	void RotateToAngle(){
	}
	
	
	public void Update () {
		
		
		transform.Translate(Vector3.forward * speed * Time.deltaTime);	
		transform.Rotate(Vector3.right * _trueOmega.x * Time.deltaTime);
		transform.Rotate(Vector3.up * _trueOmega.y * Time.deltaTime);
		
	}
	public void StartingTunel(){
		Debug.Log("zaczynam petle");
		// Each of the 20 steps jumps 30 units forward and, from step 6 on, adds a fixed 5-degree
		// pitch and yaw. Steps 0, 5, 10 and 15 pick a new turn rate, and every third step spawns.
		for(int i =0;i<20;i++){
			transform.Translate(Vector3.forward * 30);
			
			if(i>5){
				transform.Rotate(Vector3.right *5);
				transform.Rotate(Vector3.up *5);
			}
			
			if(i%5==0)
				ChangeRotation();
			CreateAMesh();
			if(i%3==0)
				mySpawner.SpawnManager();
			
			
			
		}
		mySpawner.spawnNumPoints=1;
		InvokeRepeating("CreateAMesh",0f,ratio);
		InvokeRepeating("ChangeRotation",5,10);
		
		
	}
	public void PauseInvokes(){
		CancelInvoke("CreateAMesh");
		CancelInvoke("ChangeRotation");
		
	}
	public void UnPauseInvokes(){
		
		InvokeRepeating("CreateAMesh",0,ratio);
		InvokeRepeating("ChangeRotation",5,20);
		
	}
	public void ControlledUpdate () {
		
		
		transform.Translate(Vector3.forward * speed*1/30);	
		transform.Rotate(Vector3.right * _trueOmega.x*1/30);
		transform.Rotate(Vector3.up * _trueOmega.y*1/30);
		
		
	}
	
	
	public void ChangeRotation(){
		if(turnCounter>3){
			
			// The integer RandomRange excludes its upper bound, so each axis gets -1, 0 or 1 times
			// omega. Every fifth call uses full omega and the four before it use a third.
			_trueOmega.x = Random.RandomRange(-1,2)*omega.x;
			_trueOmega.y = Random.RandomRange(-1,2)*omega.y;
			
			turnCounter = 0;
		}
		else
		{
			
			_trueOmega.x = Random.RandomRange(-1,2)*omega.x/3;
			_trueOmega.y = Random.RandomRange(-1,2)*omega.y/3;
			turnCounter ++;
		}
		
	}
	
	
	public void ChangeSize(){
		
		range = Random.Range(10,20);
		
		
		
	}
	
	public void GetPoints(){
		
		// The last ring moves into prevVerts, so verts holds the previous ring first and the new
		// ring after it. On the very first call prevVerts is empty and verts holds one ring.
		prevVerts.Clear();
		prevVerts.AddRange(NewVerts);
		NewVerts.Clear();  
		
		verts.Clear();
		
		for(int i = 0; i< numPoints;i++){
			
			float fi = (i*1.0f/ numPoints);
			float angle = fi * Mathf.PI * 2;
			float x = Mathf.Sin(angle)* range;
			float y = Mathf.Cos(angle)* range;
			
			
			
			centrePos = transform.position;
			
			// Point i sits at angle 2πi/numPoints. With numPoints 4 and range 10 the offsets are
			// (0,10), (10,0), (0,-10) and (-10,0), before being rotated by the object's Euler
			// angles about its position.
			Vector3 temp = new Vector3(x,y,0)+centrePos;
			
			temp = RotatePointAroundPivot(temp,transform.position,transform.eulerAngles);
			
			
			NewVerts.Add (temp);
			
			
			
		}
		
		
		verts.AddRange(prevVerts);
		verts.AddRange(NewVerts);
		
	}
	
	
	public void MakeTraingles(){ 
		
		tris.Clear();
		
		int temp =0;
		// Each previous-ring point gets two triangles joining it and its neighbour to the matching
		// new-ring indices, offset by numPoints. The last point wraps to 0 and numPoints to close
		// the ring. An empty prevVerts adds no triangles.
		for(int i= 0; i < prevVerts.Count;i++){
			
			
			
			temp = i;
			
			if(i == numPoints-1){
				
				tris.Add(temp);
				tris.Add(0);
				tris.Add(((int)numPoints));
				tris.Add(temp);
				tris.Add(((int)numPoints));
				tris.Add(((int)numPoints+temp));
				
				
			}
			else 
			{
				tris.Add(temp);
				
				tris.Add(((int)numPoints+1+temp));
				tris.Add(((int)numPoints+temp));
				
				
				tris.Add(temp);
				tris.Add(1+temp);
				tris.Add(((int)numPoints+temp+1));
			}
			
			
		}
		newMesh.vertices = verts.ToArray();
		newMesh.triangles = tris.ToArray();
		
		
	}
	
	public void MakeNormals(){
		normals.Clear();
		uv.Clear();
		// Every normal is -forward. The first half of the vertices (the previous ring) gets u=0
		// and the second half u=1, with v alternating 1 and 0 by index parity.
		for(int i= 0; i < newMesh.vertices.Length;i++){
			
			normals.Add (-Vector3.forward);
			if(i<newMesh.vertices.Length/2){
				
				if(i%2==0)
					uv.Add(new Vector2(0,1));
				else uv.Add(new Vector2(0,0));
				
			}
			else {
				
				if(i%2==0)
					uv.Add(new Vector2(1,1));
				else uv.Add(new Vector2(1,0));
				
				
				
			}
			
		}
		
		newMesh.normals = normals.ToArray();
		newMesh.uv = uv.ToArray();
		
	}
	
	public void AddToPath(){
		positions.Add(transform.position);
		
	}
	
	public void AddToRotationPath(){
		
		rotations.Add (transform.rotation);
		
	}
	
	public void CreateAMesh(){
		GetPoints();
		
		// Placed at the origin with identity rotation, since GetPoints already produced
		// world-space coordinates.
		GameObject go = Instantiate(prefab,new Vector3(0,0,0),Quaternion.identity) as GameObject;
		
		AddToPath();
		AddToRotationPath();
		
		mySegmentsList.Add(go.transform);
		
		////for the  menu
		
		
		
		mf = go.GetComponent<MeshFilter>();
		go.transform.parent =  parent;
		
		newMesh = new Mesh();
		mf.mesh = newMesh;
		
		MakeTraingles();
		MakeNormals();
		
		
		newMesh.Optimize();
		// With NoTunel set, each segment is still built and recorded, but its object is
		// deactivated.
		if(NoTunel)
			go.active=false;
		
	}
	
	public Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot,Vector3 angles)
	{
		
		
		
		Vector3 dir = point - pivot; 
		dir = Quaternion.Euler(angles) * dir; 
		point = dir + pivot; 
		return point; 
	}
	
	
}
