/*
 * Spawns mines, dust, barriers and stick clusters from child spawner points arranged in a ring
 * around this object. Start measures the ring radius from the children, and UpdateSpawners
 * rebuilds the ring and starts a repeating SpawnManager or ControlledSpawnManager. Each tick of
 * either manager spins the ring one step and spawns one object per child. The mode flags
 * spawnBigMines, pipes, barriers and dark decide which repeating invokes PauseInvokes cancels and
 * UnPauseInvokes restarts, while SpawnBarrier and SpawnWeb start their own side loops. All timing
 * goes through Unity's string-named Invoke calls, so method names must match those strings.
 */
using UnityEngine;

public class NewSpawn : MonoBehaviour
{
	public GameObject Dust;
	public GameObject mine1;
	public GameObject mineBig1;
	public GameObject barrier;
	public GameObject stick;
	public GameObject universalParent;
	
	public float ratio;
	public float spinSpeed;
	public GameObject Spawner;
	/// <summary>
	/// Vertical distance from this object to a child, set in Start from the last child enumerated.
	/// It is the radius of the spawner ring and stays 0 if there are no children.
	/// </summary>
	private float _range;
	public int spawnNumPoints;
	
	/// <summary>
	/// Set true at the start of each ControlledSpawnManager tick and cleared by the first spawn, so
	/// each tick yields one dust and mines for every other child.
	/// </summary>
	private bool spawnGemController = true;
	
	public levelManager myLevelManager;
	public float _TopNumRandom;
	public float _BotNumRandom = 1;
	private int _startTime;
	private int _timeSpent;
	private bool _firstSpawn = true;
	public bool isOnEvent;
	public bool spawnBigMines;
	public bool pipes;
	public bool barriers;
	public bool dark;
	private float _rate;
	private int _changeAmountCounter;
	
	// Use this for initialization
	public virtual  void  Start () 
	{
		 foreach(Transform child in transform)
		{
			_range = Mathf.Abs(transform.position.y - child.position.y);
		}
		
		// In the menu scene the ring is rebuilt right away and then every 20 seconds.
		if(Application.loadedLevelName == "menu")
			InvokeRepeating("UpdateSpawners", 0,20);
		
		_startTime = Mathf.CeilToInt(Time.time);
		
	}
	
	public virtual  void  UpdateSpawningFactor () 
	{
		// Each call shortens the SpawnManager period by 0.05 s, so 1.0 becomes 0.95, and leaves a
		// single spawn point.
		ratio -= 0.05f;
		spinSpeed = 150;
		spawnNumPoints = 1;
	}

	public virtual  void  ResetInvokes () 
	{
		// SpawnManager is restarted only when the level manager is not on an event.
		if(!myLevelManager.iAmOnEvent)
		{
			Debug.Log("resetuje spawnienie");
			InvokeRepeating("SpawnManager", ratio,ratio);
		}
			
	}

	public virtual  void  PauseInvokes () 
	{
		CancelInvoke("SpawnManager");
		CancelInvoke("ControlledSpawnManager");
		
		Debug.Log("spazowane spawnic pipes");
		
		if(pipes)
		{
			CancelInvoke("SpawnSticks");
			Debug.Log("kocnze spawnic pipes");
			
		}
		if(barriers)
			CancelInvoke("SpawnBarrierRoutine");
		
		
		
	
			if(spawnBigMines || dark || pipes)
				CancelInvoke("ControlledSpawnManager");
	}
	
	public virtual  void  UnPauseInvokes () 
	{
		
		Debug.Log("spawnie dalej");
		// Plain SpawnManager resumes only when no mode flag is set. With barriers alone, neither
		// spawn manager restarts.
		if(!pipes && !barriers && ! spawnBigMines && !dark)
			InvokeRepeating("SpawnManager", ratio, ratio);
			if(pipes)
		InvokeRepeating("SpawnSticks",1.5f, 1.5f);
		
		if(barriers)
			InvokeRepeating("SpawnBarrierRoutine",1.5f, 1.5f);
		
		// Controlled modes resume at the _rate stored by the last UpdateSpawners(amount, rate)
		// call.
		if(spawnBigMines || dark || pipes)
				InvokeRepeating("ControlledSpawnManager", _rate,_rate);
	}

	public virtual  void  RotationLoop () 
	{
		// Turns the ring about its parent's position around the forward axis by spinSpeed plus a
		// random -160 to 160 degrees. With spinSpeed 150, the step falls between -10 and 310
		// degrees.
		gameObject.transform.RotateAround(transform.parent.position,transform.forward, spinSpeed + Random.Range(-160,160));
	}
	
	public virtual  Vector3  RotatePointAroundPivot ( Vector3 point, Vector3 pivot, Vector3 angles  ) 
	{
		Vector3 dir = point - pivot; // get point direction relative to pivot
		dir = Quaternion.Euler(angles) * dir; // rotate it
		point = dir + pivot; // calculate rotated point
		return point; // return it
	}
	
	public virtual  void  UpdateSpawners () 
	{
		
		Debug.Log("Updejtuje spawnery dzifkkki !!!!!");
		spawnBigMines = false;
		pipes = false;
		barriers = false;
		dark = false;
		UpdateSpawningFactor();
		ClearChildren();
		// Points are spaced evenly on a circle of radius _range. With 4 points the angles are 0,
		// 90, 180 and 270 degrees, and the first lies at (0, _range) because x uses sine and y
		// uses cosine. Each point is then turned by this object's rotation.
		for (int i = 0; i < spawnNumPoints; i++)
		{
			float tao = i * 1.0f / spawnNumPoints;
			float angle =  tao * Mathf.PI * 2;
		
			float x = Mathf.Sin(angle) * _range;
			float y = Mathf.Cos(angle) * _range;	
	
			Vector3 pos = new Vector3(x, y ,0) + transform.position;
			pos = RotatePointAroundPivot(pos, transform.position, transform.eulerAngles);
			
				GameObject spawner = Instantiate(Spawner, pos, transform.rotation) as GameObject;
			spawner.transform.parent = transform;
		}
		InvokeRepeating("SpawnManager", ratio,ratio);
		
	}
	
	/// <summary>
	/// Builds the same ring layout with the given count but keeps the mode flags, and drives
	/// ControlledSpawnManager every rate seconds.
	/// </summary>
	public virtual  void  UpdateSpawners ( int amount , float rate  ) 
	{
		 ClearChildren();
		_rate = rate;
			
		for (int i = 0; i < amount; i++)
		{
			float tao = i * 1.0f / amount;
			float angle =  tao * Mathf.PI * 2;
		
			float x = Mathf.Sin(angle) * _range;
			float y = Mathf.Cos(angle) * _range;	
	
			Vector3 pos = new Vector3(x, y ,0) + transform.position;
			pos = RotatePointAroundPivot(pos, transform.position, transform.eulerAngles);
			
			GameObject spawner = Instantiate(Spawner, pos, transform.rotation) as GameObject;
			spawner.transform.parent = transform;
		}
		InvokeRepeating("ControlledSpawnManager", _rate,_rate);
	}
	
	
	public virtual  void  ClearChildren () 
	{
		// Both spawn loops are stopped before the old spawner points are destroyed, so neither
		// keeps firing for the old layout.
		CancelInvoke("SpawnManager");
		CancelInvoke("ControlledSpawnManager");
		
		foreach(Transform child in transform)
		{
			Destroy(child.gameObject);
			Debug.Log("czyscze "+child.gameObject.name);
		}
		
	}
	
	public virtual  void  SpawnDust ( Vector3 pos , Quaternion rot  ) 
	{
		
		// Random.Range over ints excludes 10, so i is 0 to 9 and i % 9 == 1 only for i = 1. That
		// gives one dust in ten, otherwise a mine. Big mines appear at this object's position
		// rather than the child's.
		int i =  Random.Range(0,10);
		
		if(i % 9 == 1)
			Instantiate(Dust, pos, Dust.transform.rotation);
		
		else
			if(spawnBigMines)
			Instantiate(mineBig1, transform.position,rot);
		else
			Instantiate(mine1, pos, rot);
	}
	
	public virtual  void  SpawnBarrier () 
	{
		Debug.Log("spawnie barierrry");
		// Barriers repeat every 1.5 s after a 1 s delay until StopSpawningBarrier; UnPauseInvokes
		// restarts them with a 1.5 s delay.
		InvokeRepeating("SpawnBarrierRoutine", 1f, 1.5f);
		barriers = true;
	}
	

	public virtual  void  StopSpawningBarrier () 
	{
		CancelInvoke("SpawnBarrierRoutine");
		barriers = false;
	}
	private void  SpawnBarrierRoutine () 
	{
		Instantiate(barrier, transform.position, transform.rotation);
	}
	
	
	
	public virtual  void  SpawnManager () 
	{
		RotationLoop();
		foreach(Transform child in transform)
		{
			SpawnDust(child.position, child.rotation);
		}
		
	}
	
	
	public virtual  void  ControlleddSpawnDust ( Vector3 pos , Quaternion rot  ) 
	{
		
		if(spawnGemController)
		{
			Instantiate(Dust, pos, Dust.transform.rotation);
			spawnGemController = false;
		}
		else 
			if(spawnBigMines)
		Instantiate(mineBig1, transform.position,rot);
		else
		Instantiate(mine1, pos, rot);
	}
	

	public virtual  void  ControlledSpawnManager () 
	{
		RotationLoop();
		spawnGemController = true;
		
		foreach(Transform child in transform)
		{
			ControlleddSpawnDust(child.position, child.rotation);
		}
	}
	
	public virtual  void  SpawnWeb () 
	{
		
		
		Debug.Log("spawnie ppsipsiipspisip");
		InvokeRepeating("SpawnSticks", 1f, 1.5f);
		pipes = true;
	}
	
	public virtual  void  EndSpawnWeb () 
	{
		CancelInvoke("SpawnSticks");
		pipes = false;
	}
	
	private void  SpawnSticks () 
	{
		
		// Each cluster gets a fresh container object as the shared parent of its sticks.
		GameObject universal = Instantiate(universalParent, transform.position, transform.rotation) as GameObject;
		
		int col1 = 0;
		int spin = 0;
		// The loop bound is redrawn on each check and is 2 or 3, so a cluster has two or three
		// sticks.
		for(int i = 0; i < Random.Range(2, 4); i++)
		{
			GameObject st = Instantiate(stick, transform.position, transform.rotation) as GameObject;
			st.transform.parent = universal.transform;
			// Each stick sits 15 units further along local z than the previous one. Its z angle
			// adds 40 to 89 degrees to the last, so 60 might be followed by 60 + 75 = 135.
			st.transform.localPosition = new Vector3( st.transform.localPosition.x,st.transform.localPosition.y,st.transform.localPosition.z + col1);
			spin += Random.Range(40,90);
			st.transform.localEulerAngles = new Vector3(st.transform.localEulerAngles.x,st.transform.localEulerAngles.y,spin);
			col1 += 15;
		}
		
		
		
		
	}
	
	
	public virtual  void  ChangePace () 
	{
		
	}

}
