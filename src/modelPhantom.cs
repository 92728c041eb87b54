using UnityEngine;

public class modelPhantom : MonoBehaviour
{
	public Transform target;
	public float speed;
	
	// Use this for initialization
	public virtual  void  Start () 
	{
	}
	
	// Update is called once per frame 
	public virtual  void  Update () 
	{
		transform.position = Vector3.Lerp(transform.position, target.position,  Time.deltaTime * 2.7f * speed);
		transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation,  Time.deltaTime * 5 * speed);
	}
}
