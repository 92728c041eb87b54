/*
 * Drives one shared color through the camera background, the fog and two materials. Start picks a
 * palette target every 8 seconds and runs a 0.1-second tick. Each pick sets _randomCol and raises
 * _notTheColor, and the tick then eases col toward the target and repaints until they match.
 * RemoteChangeLight and BackgroundFluctuationToggle steer _randomCol from outside.
 * StartEpilepsiaLoop swaps the tick for random flashes every 0.05 seconds until EndEpilepsiaLoop
 * restores it.
 */
using System;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Timer = System.Timers.Timer;


[System.Serializable]
public class LightAndEffects : MonoBehaviour
{
	private Color col;
	private Color _randomCol;
	public Camera cam;
	public Light mylight;
	public Material myMaterial;
	public Material gemMaterial;
	public bool InvokeToggle = true;
	
	private bool _fluctuationToggle = true;
	/// <summary>
	/// Raised whenever _randomCol changes; while it is set, ReducedUpdate keeps fading and
	/// repainting.
	/// </summary>
	private bool _notTheColor;
	private Color _fluctuateColor;
	public Color[] myColor;
	
	public void Start()
	{
		 ToggleInvoking();
		InvokeRepeating("ReducedUpdate", 0, 0.1f);
	}
	
	public Color GetRandomColor()
	{
		// The int overload excludes its upper bound, so any palette index can come out; an empty
		// myColor throws.
		return myColor[Random.Range(0, myColor.Length)];
	}

	public void ReducedUpdate()
	{
		if (_notTheColor)
		{
			 ChangeLight();
			 ChangeTileColor();
		}
	}
	
	public void ToggleInvoking()
	{
		if (InvokeToggle)
		{
			InvokeToggle = false;
			// A zero delay picks the first target at once, then a new one every 8 seconds.
			InvokeRepeating("RandomColor", 0, 8);
		}
		else 
		{
			InvokeToggle = true;
			CancelInvoke("RandomColor");
		}
	}
	
	private void RandomColor()
	{
		_notTheColor = true;
		_randomCol=GetRandomColor();
	}
	
	void SetColorAround()
	{
		// Each channel drifts by a random step in [-0.2, 0.21) and is clamped, so r 0.95 plus 0.15
		// gives 1.
		_randomCol.r = Mathf.Clamp(_randomCol.r + Random.Range(-0.2f, 0.21f), 0, 1f);
		_randomCol.g = Mathf.Clamp(_randomCol.g + Random.Range(-0.2f, 0.21f), 0, 1f);
		_randomCol.b = Mathf.Clamp(_randomCol.b + Random.Range(-0.2f, 0.21f), 0, 1f);
		_notTheColor = true;
	}

	public  void ChangeLight()
	{
		if (col != _randomCol)
		{
			if (!_notTheColor) _notTheColor = true;
			// Each call moves col by deltaTime's share of the remaining gap, so with deltaTime
			// 0.02 it covers 2% of the distance per 0.1-second tick.
			col = Color.Lerp(col, _randomCol, Time.deltaTime);
			cam.backgroundColor = col;
			RenderSettings.fogColor = col;
		}
		else _notTheColor = false;
	}
	
	public void BackgroundFluctuationToggle(Color myCol)

	{
		if(_fluctuationToggle)
		InvokeRepeating("SetColorAround", 0, 2);
		else
		CancelInvoke("SetColorAround");
		// Odd calls start the 2-second drift and even calls stop it.
		_fluctuationToggle = !_fluctuationToggle;
		SetColorAround();
		_randomCol = myCol;
	}
	
	private void _camBgCoroutine()
	{
		if (cam.backgroundColor == col)
			cam.backgroundColor= Color.Lerp(cam.backgroundColor,_fluctuateColor,Time.deltaTime*3);
		else
			SetColorAround();	
	}
	
	public void RemoteChangeLight(Color specCol)
	{
		_randomCol = specCol;
		_notTheColor = true;
		InvokeRepeating("FastchangeLight", 0,Time.deltaTime);
	}

	private void FastchangeLight()
	{
		if (col != _randomCol)
		{
			if(!_notTheColor) _notTheColor = true;
			col = Color.Lerp(col, _randomCol, Time.deltaTime* 2);
			cam.backgroundColor = col;
		}
		else
		{
			_notTheColor = false;
			CancelInvoke("FastchangeLight");
				}
	}

	public void ChangeTileColor()
	{
		myMaterial.color = col.linear;
		gemMaterial.color = col;
	}

	public Color InverseColor(Color getCol)
	{
		// Alpha is subtracted too, so (0.2, 0.5, 1, 1) becomes (0.8, 0.5, 0, 0).
		return Color.white - getCol;

	}
	
	public void StartEpilepsiaLoop()
	{
		InvokeRepeating("BruteChangeLight",0,0.05f);
		// Stopping the tick keeps the fade from overwriting the flashes, while the 8-second
		// palette picks keep running.
		CancelInvoke("ReducedUpdate");
	}
	
	public void EndEpilepsiaLoop()
	{
		InvokeRepeating("ReducedUpdate",0,0.1f);
		CancelInvoke("BruteChangeLight");
	}

	private void BruteChangeLight()
	{
		col= new Color(Random.Range(0,1f),Random.Range(0, 1f),Random.Range(0, 1f));
		cam.backgroundColor = col;
		RenderSettings.fogColor = col;
		myMaterial.color = col.linear;
		gemMaterial.color = col;
	}
	private void FullUpdate()
	{
		ChangeLightEpilepsia();
		ChangeTileColor();
	}

	void ChangeLightEpilepsia()
	{
		if (col != _randomCol)
		{
			if (!_notTheColor) _notTheColor = true;
			col = Color.Lerp(col, _randomCol, Time.deltaTime * 3);
			cam.backgroundColor = col;
			RenderSettings.fogColor = col;
		}
		else _notTheColor = false;
	}
	private void RandomColorEpilepsia()
	{
		Debug.Log("zmieniam kolorek");
		_randomCol=new Color(Random.Range(0,1f),Random.Range(0, 1f),Random.Range(0, 1f));
		_notTheColor = true;
		// Dark picks fall back to the palette, so (0.1, 0.1, 0.1), with a magnitude of about 0.17,
		// is replaced.
		if(new Vector3(_randomCol.r,_randomCol.g, _randomCol.b).magnitude >= 0.2f)
		{
			Debug.Log(new Vector3(_randomCol.r,_randomCol.g, _randomCol.b).magnitude);
		}
		else RandomColor();
	}
}
