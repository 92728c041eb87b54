/*
 * Makes the camera trail target2's position and target's rotation with frame-rate-scaled lerps,
 * and while BrokenScreen(true) is in effect it jitters the camera randomly every frame.
 */
using UnityEngine;

public class CameraSmoothFollow : MonoBehaviour
{
	public Transform target;
	public Transform target2;
	public float delta;
	public bool isCentering;
	public float speed;
	private bool _isBroken;
	
	private Vector3 _centrePos;
	public float _shakeFactor;
	
	// Use this for initialization
	public virtual  void  Start () 
	{
	}
	
	
	// Update is called once per frame 
	public virtual  void  Update () 
	{
		// Position closes twice as fast as rotation: at 60 fps and speed 1 it covers about 3% of
		// the remaining gap per frame.
		transform.position = Vector3.Lerp(transform.position, target2.position,  Time.deltaTime * 2 * speed);
		transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, Time.deltaTime * speed);
		
		if(_isBroken)
		{
			_centrePos = transform.position;
			transform.position = new Vector3(_centrePos.x + Random.Range(-_shakeFactor, _shakeFactor), 
				_centrePos.y + Random.Range(-_shakeFactor, _shakeFactor), _centrePos.z + Random.Range(-_shakeFactor, _shakeFactor));
		}
		
	}
	
	public virtual  void  BrokenScreen ( bool toggle  ) 
	{
		_isBroken = toggle;
	}
}
