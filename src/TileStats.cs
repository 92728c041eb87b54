/*
 * Holds a tile's name, price and texture. ShopManager also uses the name as the PlayerPrefs
 * ownership key.
 */
using UnityEngine;

[System.Serializable]
public class TileStats : MonoBehaviour
{

	public string tileName ;
	public int price ;
	public Texture myTexture ;

	
}
