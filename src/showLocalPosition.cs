/*
 * Saves this object's local position at start and logs it.
 */
using UnityEngine;

[System.Serializable]
public class showLocalPosition : MonoBehaviour
{
	public Vector3 myLocalPos ;

	
	public virtual void Start()
	{
		myLocalPos = this.transform.localPosition;
		Debug.Log("pos local " + myLocalPos);
	}
}
