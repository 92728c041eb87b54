/*
 * Grows a tunnel behind a moving transform, one band per segment object, each joining the previous
 * ring to a new one. Update and Turn fly the transform at the rates in _trueOmega, which
 * ChangeRotation, SinusMovement and Spiral rewrite. On a timer CreateAMesh records the pose, and
 * on every (addEvery+1)th call GetPoints samples a ring. MakeTraingles and MakeNormals then fill a
 * mesh on a new prefab instance. StartingTunel must run first, and Combine merges and destroys
 * whatever MeshFilters sit in tmpObjects.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;


[System.Serializable]
public class newProceduralmeshMaking : MonoBehaviour {
	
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
	public Mesh newMesh;
	public MeshFilter mf;
	
	public Vector3 omega ;
	public Vector3 _trueOmega;
	public float speed;
	public Transform parent;
	public iTweenPath myPath;
	
	public float ratio;
	public int turnCounter;
	
	Quaternion qAngle;
	public List<Quaternion> rotations = new List<Quaternion>();
	public List<Vector3> positions = new List<Vector3>();
	public List<Transform> mySegmentsList = new List<Transform>();
	public NewSpawn mySpawner;
	public bool NoTunel;
	bool doSpiral;
	public AudioSource myAudio;
	public int addEvery;
	int _addCounter;
	Vector3 _lastAngle;
	public float omegaZwei;
	public List <MeshFilter> tmpObjects;
	public int combineEvery;
	public int _combineCounter;
	// Use this for initialization
	public virtual void Start () {
		tmpObjects = new List<MeshFilter>();
		_addCounter = addEvery;//<- zmiennica uzywana do zliczania co ktory mesh ma zostac 
		Time.timeScale = 1;
		verts= new List<Vector3>();
		prevVerts = new List<Vector3>();
		NewVerts = new List<Vector3>();
		normals = new List<Vector3>();
		uv = new List<Vector2>();
		tris = new List<int>();
		// The int overload gives -1, 0 or 1, so the ring size shifts once per run by -2, 0 or +2
		// (12 becomes 10, 12 or 14) before any ring exists.
		numPoints += UnityEngine.Random.Range(-1,2)*2;
		StartingTunel();
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(doSpiral)
			transform.Translate(Vector3.right * speed/6 * Time.deltaTime);
		transform.Translate(Vector3.forward * speed * Time.deltaTime);	
		Turn();
		// Pitch creeps up by 0.00005 per second and stops being raised once it reaches 1.2.
		if(myAudio.pitch < 1.2f) myAudio.pitch +=0.00005f*Time.deltaTime;
	}
	public virtual void RotateToAngle(){
	}
	public virtual void Turn () {
		transform.Rotate(Vector3.right* _trueOmega.x * Time.deltaTime);
		transform.Rotate(Vector3.up* _trueOmega.y * Time.deltaTime);
		
	}
	public virtual void StartingTunel(){
		Debug.Log("zaczynam petle");
		// Pre-builds 40 straight steps of 15 units in one frame. It then hands rings to a timer
		// that fires every ratio seconds, and turning to one that fires after 5 seconds and then
		// every 7.
		for (int i = 0; i < 40; i++) {
			transform.Translate(Vector3.forward * 15);
			CreateAMesh();
		}
		mySpawner.spawnNumPoints =1;
		InvokeRepeating("CreateAMesh",0, ratio);
		InvokeRepeating("ChangeRotation",5f, 7f);
		
	}
	
	public virtual void PauseInvokes(){
		CancelInvoke("CreateAMesh");
		CancelInvoke("ChangeRotation");
		
	}
	
	public virtual void UnPauseInvokes()
	{
		InvokeRepeating("CreateAMesh",0, ratio);
		InvokeRepeating("ChangeRotation",5f, 7f);
	}
	
	public virtual void ControlledUpdate()
	{
		transform.Translate(Vector3.forward * speed*1/30);
		transform.Rotate(Vector3.right* _trueOmega.x*1/30);
		transform.Rotate(Vector3.up* _trueOmega.y*1/30);
	}
	public virtual void ChangeRotation(){
		// Each axis flips sign per call with a whole-number magnitude from 0 to 14. A 0 counts as
		// non-negative, so the next value is negative.
		if(_trueOmega.x >=0)
			_trueOmega.x = -1 * UnityEngine.Random.Range(0,15);
		else
			_trueOmega.x = UnityEngine.Random.Range(0,15);
		if(_trueOmega.y >=0)
			_trueOmega.y = -1 * UnityEngine.Random.Range(0,15);
		else
			_trueOmega.y = UnityEngine.Random.Range(0,15);
		
	}
	
	public virtual void ForceChangeRotation() {
		_lastAngle = transform.eulerAngles;
		ChangeRotation();
		
	}
	
	public virtual void ChangeSize()
	{
		range = UnityEngine.Random.Range(10,20);
	}
	
	
	//funkcja wyciaga punkty, ktore pozniej zostaja dodane do siatki
	public virtual void GetPoints () {
		
		
		// Vertices 0 to numPoints-1 of verts are the previous ring and the next numPoints are the
		// new one. On the first call prevVerts is empty, so verts holds a single ring.
		prevVerts.Clear();
		prevVerts.AddRange(NewVerts);
		
		NewVerts.Clear();
		verts.Clear();
		for (int i = 0 ; i < numPoints ; i++) {
			
			// Even spacing on a circle of radius range; with numPoints 4 and range 10 the offsets
			// are (0,10), (10,0), (0,-10) and (-10,0).
			float ratio = i*1f / numPoints;
			float angle = ratio * Mathf.PI * 2;
			float x = Mathf.Sin (angle) * range;
			float y = Mathf.Cos (angle) * range;
			centrePos = transform.position;
			
			
			
			Vector3 newPoint = new Vector3(x,y,0) + centrePos;
			// Turns the circle into the transform's local XY plane, facing along its forward
			// direction.
			newPoint = RotatePointAroundPivot(newPoint,transform.position ,transform.eulerAngles);
			NewVerts.Add (newPoint);
		}
		
		verts.AddRange(prevVerts);
		
		verts.AddRange(NewVerts);
	}
	
	
	public virtual void MakeTraingles () {
		tris.Clear();
		int index; //indeks poczatku danego kwadratu
		index = 0;
		// Runs once per previous-ring vertex, so the first segment, which has no previous ring,
		// gets no triangles. With numPoints 8, i 0 gives (0,9,8) and (0,1,9), and i 7 closes the
		// ring with (7,0,8) and (7,8,15).
		for (int i = 0; i < prevVerts.Count; i++) {
			
			index = i;
			if(i == numPoints -1)
			{
				tris.Add (index);
				tris.Add (0);
				tris.Add ((int)numPoints);
				tris.Add (index);
				tris.Add ((int)numPoints);
				tris.Add((int)(numPoints+index));
				
			}
			else
			{
				tris.Add (index);
				tris.Add ((int)(numPoints+1+index));
				tris.Add ((int)(numPoints+index));
				tris.Add (index);
				tris.Add (1+index);
				tris.Add((int)(numPoints+index+1));
				
			}
		}
		// Vertices are assigned first, because the mesh checks triangle indices against its vertex
		// count.
		newMesh.vertices = verts.ToArray();
		newMesh.triangles = tris.ToArray();
	}
	
	public virtual void MakeNormals()
	{
		normals.Clear();
		uv.Clear();
		for(int i = 0; i < newMesh.vertices.Length;i++)
		{
			normals.Add(-Vector3.forward);
			// Each else pairs with the nearest if. The old ring gets u 0 and the new ring u 1,
			// while v is 1 on even and 0 on odd indices.
			if(i<newMesh.vertices.Length/2)
				if(i%2 ==0)
					uv.Add(new Vector2(0,1));
			else
					uv.Add(new Vector2(0,0));
			else
				if(i%2 ==0)
					uv.Add(new Vector2(1,1));
			else
					uv.Add(new Vector2(1,0));		
		}
		newMesh.normals = normals.ToArray();
		newMesh.uv = uv.ToArray();
	}
	
	public virtual void AddToPath()
	{
		positions.Add(transform.position);
	}
	
	public virtual void AddToRotationPath()
	{
		rotations.Add(transform.rotation);
	}
	public virtual void CreateAMesh(){
		AddToPath();
		AddToRotationPath();
		
		
		
		// Because the counter starts at addEvery, the first call builds. After that, one call in
		// every addEvery+1 builds, for example calls 1, 4 and 7 when addEvery is 2.
		if(_addCounter ==addEvery){
			
			GetPoints();
			
			// Placed at the origin with no rotation because ring vertices are already in world
			// space; every segment is logged in mySegmentsList.
			GameObject	_channelSegment = (GameObject)Instantiate(prefab,new Vector3(0,0,0),Quaternion.identity);		
			mySegmentsList.Add(_channelSegment.transform);
			mf = _channelSegment.GetComponent<MeshFilter>();
			_channelSegment.transform.parent = parent;
			newMesh = new Mesh();
			mf.mesh = newMesh;
			
			MeshRenderer _meshRen = mf.GetComponent<MeshRenderer>();
			
			_meshRen.castShadows = false;
			_meshRen.receiveShadows = false;
			MakeTraingles();
			MakeNormals();
			
			newMesh.Optimize();
			// A hidden segment still has its mesh built and stays in mySegmentsList.
			if(NoTunel) _channelSegment.active = false;
			_addCounter = 0;
		}
		else
			_addCounter++;
		
	}
	public virtual Vector3 RotatePointAroundPivot(Vector3 point,Vector3 pivot,Vector3 angles){
		// Quaternion.Euler rotates the offset about z, then x, then y before it is added back to
		// the pivot.
		Vector3 dir = point - pivot; // get point direction relative to pivot
		dir = Quaternion.Euler(angles) * dir; // rotate it
		point = dir + pivot; // calculate rotated point
		return point;
	}
	
	
	
	public virtual void SinusMovement(bool toogle) 
	{
		if(toogle)
		{
			CancelInvoke("ChangeRotation");
			// Swaps random turning for a 45 degrees per second pitch whose sign flips every 1.5
			// seconds, which gives a zigzag path.
			_trueOmega.x = 45;
			_trueOmega.y = 0;
			InvokeRepeating("ChangeSinusMovement",1,1.5f);
		}
		else
		{
			CancelInvoke("ChangeSinusMovement");
			InvokeRepeating("ChangeRotation",0f, 7f);
		}
	}
	
	void ChangeSinusMovement()
	{
		_trueOmega.x = _trueOmega.x *-1;
	}
	
	
	public virtual void Spiral(bool toogle)
	{
		if(toogle)
		{
			Debug.Log("spiral");
			// Keeps a fixed pitch with no yaw while Update adds sideways drift.
			CancelInvoke("ChangeRotation");
			_trueOmega.x = 45;
			_trueOmega.y = 0;
			doSpiral = true;
			
		}
		else
		{	
			InvokeRepeating("ChangeRotation",0f, 7f);
			doSpiral = false;
		}
	}
	
	public virtual void Combine() {
		
		
		MeshFilter[] meshFilters = tmpObjects.ToArray();
		CombineInstance[] combine = new CombineInstance[meshFilters.Length];
		
		int i = 0;
		while (i < meshFilters.Length) {
			// Baking each mesh with its world matrix keeps the pieces where they were.
			combine[i].mesh = meshFilters[i].sharedMesh;
			combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
			meshFilters[i].gameObject.active = false;
			i++;
		}
		
		GameObject _chan = (GameObject)Instantiate(prefab,new Vector3(0,0,0),Quaternion.identity);
		_chan.transform.parent = parent;
		_chan.transform.GetComponent<MeshFilter>().mesh = new Mesh();
		_chan.transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		// Activated explicitly. Destroy takes effect later in the frame, after CombineMeshes has
		// already copied the sources' geometry.
		_chan.active = true;
		mySegmentsList.Add(_chan.transform);
		
		foreach(MeshFilter m in tmpObjects)
		{
			Destroy(m.gameObject);
		}
		Debug.Log("kliruje");
		tmpObjects.Clear();
		
	}
}
