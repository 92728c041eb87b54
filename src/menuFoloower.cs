/*
 * Moves this object along the points and rotations that the menu mesh maker records, consuming
 * both lists from the front. Two seconds after start it takes its first target point and rotation.
 * Each frame it steps toward the point and eases toward the rotation. Once within 5 units it pulls
 * the next pair and schedules the oldest tunnel segment for destruction six seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class menuFoloower : MonoBehaviour {
	
	public Vector3 target;
	public Quaternion targetRot;
	public Vector3 targetRotPos;
	public int rotationListCounter;
	public int targetListCounter;
	public float delta;
	
	public float speed;
	public float omega;
	
	public menuMeshMaker myRotPath;
	public float _dist,_trueDist;
	public float counter;
	public int r = 1;
	public float acc;
	public int min;
	
	// Use this for initialization
	public void Start ()
	{
		StartCoroutine(Delay());
	}
	
	public  IEnumerator Delay () {
		
		yield return new WaitForSeconds(2);
		UpdateTarget();
		UpdateTargetRot();
		
		
	}
	public  void UpdateTarget(){
		
		target = myRotPath.positions[0];
		
		myRotPath.positions.RemoveAt(0);
	}
	public  void MoveToTarget(){
		
		
		
		_dist = Vector3.Distance(target,transform.position);
		acc =1;
		
		
		// The next point is taken while closer than 5 units; if the positions list is empty by
		// then, reading element 0 throws.
		if(_dist <5)
		{
			
			
			UpdateTarget();
			UpdateTargetRot();
			
		}
		
		
		
		
		transform.position = Vector3.MoveTowards(transform.position,target,Time.deltaTime*speed);
		transform.rotation = Quaternion.Lerp(transform.rotation,targetRot,Time.deltaTime*omega*speed/10*acc);
		
	}
	public  void Update(){
		MoveToTarget();
		
	}
	
	public  void  UpdateTargetRot(){ 
		
		
		targetRot = myRotPath.rotations[1];
		myRotPath.rotations.RemoveAt(0);
		
		StartCoroutine(DeleteTarget());
	}
	public  IEnumerator DeleteTarget(){
		
		yield return new WaitForSeconds(6);
		Destroy(myRotPath.mySegmentsList[0].gameObject);
		myRotPath.mySegmentsList.RemoveAt(0);
		
		
		
	}
}
