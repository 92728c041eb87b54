/*
 * Records its object's starting position, rotation and name so PanelHandler can tween the camera
 * here.
 */
using UnityEngine;

public class CameraTravel : MonoBehaviour
{
	
	public Vector3 pos;
	public  Quaternion rot;
	public string myName;
	
	// Use this for initialization
	public virtual  void  Start () 
	{
		pos = transform.position;
		rot = transform.rotation;
		myName = transform.name;
	}
}
