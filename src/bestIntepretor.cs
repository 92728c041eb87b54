/*
 * An empty behaviour: adding it to an object changes nothing.
 */
using UnityEngine;

[System.Serializable]
public class bestIntepretor : MonoBehaviour
{
}
