/*
 * Rolls this object around its parent's position by device tilt, scaled by the saved "sens"
 * preference (default 1).
 */
using UnityEngine;

public class rotatonMove : MonoBehaviour
{
	
	public float rotSpeed;
	private float TurnZ;
	private Vector3 dir;
	public GameObject cam;
	public float R;
	public float delta;
	public Transform target;
	public int inversion = 1;
	public float sensitivity;
	public Transform myModel;
	
	public virtual  void  Start () 
	{
		
		
		sensitivity =  PlayerPrefs.GetFloat("sens",1);
	
		
	}
	
	// Update is called once per frame 
	public virtual  void  Update () 
	{
		rotMove();
		
		
	
	}
	
	public virtual  void  rotMove () 
	{
		
		dir.x = Mathf.Clamp(Input.acceleration.x, -0.35f, 0.35f);
			
	
	
	
		// Tilt is clamped to ±0.35, so TurnZ stays within ±1.4. The frame's angle is deltaTime ×
		// sensitivity × TurnZ × 2 × rotSpeed × inversion degrees.
		TurnZ=Mathf.Clamp(4*dir.x,-3f,3f);
		
		
		transform.RotateAround(transform.parent.position,transform.forward, Time.deltaTime *sensitivity*TurnZ*2 * rotSpeed * inversion);
		

		
	}
}
