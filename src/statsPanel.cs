/*
 * Holds one stats panel's sliders, price label and buy button, which ShopManager fills for the
 * selected ship. It logs its local position at start.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class statsPanel : MonoBehaviour
{
	public Slider sliderAgility ;
	public Slider sliderPower ;
	public Slider sliderSpeed ;
	public Slider sliderWeigth ;
	public Text priceLabel ;
	public Button buyButton ;
	public Transform myParent ;
	
	public virtual void Start()
	{
		Debug.Log(	this.transform.localPosition);
	}
	
	/// <summary>
	/// Searches only the direct children and returns the Slider of the first one named "Slider", or
	/// null if none matches.
	/// </summary>
	private Slider GetSliderFromChild(Transform parent)
	{
		foreach (Transform child in parent)
		{
			if (child.name == "Slider")
			{
				return child.gameObject.GetComponent<Slider>();
			}
		}
		return null;
	}
}
