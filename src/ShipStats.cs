/*
 * Holds per-ship values set on the component; it has no behaviour.
 */
using UnityEngine;

public class ShipStats : MonoBehaviour
{
	public float power;
	public float agility;
	public float speed;
	public float weigth;
	public int price;
	public string shipName;
	public Texture tunelTexture;
}
