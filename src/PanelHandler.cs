/*
 * Swaps UI panels and moves the camera between named viewpoints with HOTween tweens. Start records
 * the home position of the current panel and the waiting position of the next. ShowPanel slides a
 * new panel into the home position while the old one is tweened out and back to the waiting
 * position, then makes the new panel current. MoveCamera tweens the camera to every CameraTravel
 * point whose recorded name matches.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class PanelHandler : MonoBehaviour
{
	
	public GameObject currentPanel;
	public GameObject newPanel;
	
	public Vector3 hidePos;
	public Vector3 raedyPos;
	public Vector3 showedPos;
	
	private bool goToNext;
	
	public Transform myCamera;
	public CameraTravel[] myCameraPoints;
	
	// Use this for initialization
	public virtual  void  Start () 
	{
		showedPos = currentPanel.transform.localPosition;
		raedyPos = newPanel.transform.localPosition;
		
	}
	
	// Update is called once per frame 
	public virtual  void  Update () 
	{
		
	}

	
	public virtual  void  MoveCamera ( string name  ) 
	{
		foreach(CameraTravel go in myCameraPoints)
		{
			if(go.myName == name)
			{
				HOTween.To(myCamera, 2f, "position", go.pos);
				HOTween.To(myCamera, 2f, "rotation", go.rot);
			}
		}
	}
	
	public virtual  void  ShowPanel ( GameObject panel  ) 
	{
		newPanel = panel;
		panel.active = true;
		
				HOTween.To(newPanel.transform, 1f,"localPosition", showedPos);
		
		Sequence mySequence = new Sequence();
		// The sequence holds the old panel's transform, read before currentPanel is reassigned
		// below. That panel moves to hidePos.y (0.5 s), jumps to x -2000, then to the waiting y,
		// then to raedyPos, taking 1.2 s in all.
		mySequence.Append(HOTween.To(currentPanel.transform,0.5f,"localPosition", new Vector3(currentPanel.transform.localPosition.x, hidePos.y, 0)));
		mySequence.Append(HOTween.To(currentPanel.transform,0.1f,"localPosition", new Vector3(-2000, hidePos.y, 0)));
		mySequence.Append(HOTween.To(currentPanel.transform,0.1f,"localPosition", new Vector3(-2000, raedyPos.y, 0)));
		mySequence.Append(HOTween.To(currentPanel.transform,0.5f,"localPosition", raedyPos));
		mySequence.Play();
		
		currentPanel = panel;
	}
	
	private void  MovePanels () 
	{
		newPanel.transform.position = Vector3.MoveTowards(newPanel.transform.position,showedPos,1);
		currentPanel.transform.position = Vector3.MoveTowards(currentPanel.transform.position,hidePos,0);
		
		if(currentPanel.transform.position == hidePos)
			goToNext = true;
		
		if(goToNext)
		{
			currentPanel.transform.position = Vector3.MoveTowards(currentPanel.transform.position,raedyPos,0);
			
			if(currentPanel.transform.position == raedyPos)
			{
				goToNext = false;
				CancelInvoke("MovePanels");
			}
		}
		
		
		
	}
}
