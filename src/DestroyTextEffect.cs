/*
 * Destroys the object two levels above this one five seconds after this component wakes.
 */
using UnityEngine;

[System.Serializable]
public class DestroyTextEffect : MonoBehaviour
{
	
	public virtual void Awake()
	{
		Destroy(this.transform.parent.parent.gameObject, 5);
	}
}
