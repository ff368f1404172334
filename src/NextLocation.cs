/*
 * Scrolls the "Locations" object sideways by dX per location and keeps the arrows and background
 * tints in line. A location index comes from the x offset as round(|x| / |dX|). OnTap steps once
 * and renames the first child "LocationN" so Locations.Update reads the new number, while
 * OnTapExtra jumps straight to the saved current level. The child moves opposite to its parent so
 * it stays fixed on screen. Update tints both backgrounds from the child's name and eases toward
 * endPoint, where 100000 marks no move in progress.
 */
using System;
using UnityEngine;

public class NextLocation : MonoBehaviour
{	
	private float dX = 372.6571f;
	private float endPoint = 100000;
	
	private void Start()
	{
		// The tint table holds back colours at 0–9 and front colours at 10–19, one per location.
		// At x = -745.3 the index is 2.
		GameObject.Find("BackgroundBack").GetComponent<OTSprite>().tintColor = Score.Instance.tintColors[(Mathf.Abs(Mathf.RoundToInt((GameObject.Find("Locations").transform.localPosition.x/Mathf.Abs(dX)))))];
		
		GameObject.Find("Background").GetComponent<OTSprite>().tintColor = Score.Instance.tintColors[(Mathf.Abs(Mathf.RoundToInt((GameObject.Find("Locations").transform.localPosition.x/Mathf.Abs(dX)))))+10];
		
		// The prev instance steps with a negated dX, so the subtraction in its OnTap moves
		// Locations right.
		if(gameObject.name.Contains("prev"))	dX=-dX;
		
		if(GameObject.Find("Locations").transform.localPosition.x>-1)
		{
			GameObject.Find("prevLocation").GetComponent<OTSprite>().alpha =0;
		}
		else if((-GameObject.Find("Locations").transform.localPosition.x)>Mathf.Abs(dX)*9-1)
		{
			GameObject.Find("nextLocation").GetComponent<OTSprite>().alpha =0;
		}
		else
		{
			GameObject.Find("prevLocation").GetComponent<OTSprite>().alpha =1;
			GameObject.Find("nextLocation").GetComponent<OTSprite>().alpha =1;
		}
	}

	private void EndMove()
	{
		endPoint=100000;
	}
	
	public void OnTapExtra()
	{
		// Current level 23 gives a step of (23-1)/10 = 2, so x = -745.3.
		GameObject.Find("Locations").transform.localPosition = -new Vector3(dX*((Score.Instance._json["currentLevel"].AsInt-1)/10),0,0);
		GameObject.Find("Locations").transform.GetChild(0).transform.localPosition = -GameObject.Find("Locations").transform.localPosition;
		
				if(GameObject.Find("Locations").transform.localPosition.x>-1)
		{
			GameObject.Find("prevLocation").GetComponent<OTSprite>().alpha =0;
		}
		else if((-GameObject.Find("Locations").transform.localPosition.x)>Mathf.Abs(dX)*9-1)
		{
			GameObject.Find("nextLocation").GetComponent<OTSprite>().alpha =0;
			GameObject.Find("prevLocation").GetComponent<OTSprite>().alpha =1;
		}
		else
		{
			GameObject.Find("prevLocation").GetComponent<OTSprite>().alpha =1;
			GameObject.Find("nextLocation").GetComponent<OTSprite>().alpha =1;
		}
	}
	
	public void OnTap()
	{
		for(Int32 i=0;i<GameObject.FindGameObjectsWithTag("popup").Length;i++)
		{
			// Destroy takes effect at the end of the frame, so the repeated search still returns
			// every popup while the loop runs.
			Destroy(GameObject.FindGameObjectsWithTag("popup")[i]);
		}
		
		
		GameObject.Find("Locations").transform.localPosition -= new Vector3(dX,0,0);
		GameObject.Find("Locations").transform.GetChild(0).name = "Location"+(Mathf.Abs(Mathf.RoundToInt((GameObject.Find("Locations").transform.localPosition.x/Mathf.Abs(dX))))+1);
		
		GameObject.Find("Locations").transform.GetChild(0).transform.localPosition = -GameObject.Find("Locations").transform.localPosition;

		if(GameObject.Find("Locations").transform.localPosition.x>-1)
		{
			GameObject.Find("prevLocation").GetComponent<OTSprite>().alpha =0;
		}
		else if((-GameObject.Find("Locations").transform.localPosition.x)>Mathf.Abs(dX)*9-1)
		{
			GameObject.Find("nextLocation").GetComponent<OTSprite>().alpha =0;
		}
		else
		{
			GameObject.Find("prevLocation").GetComponent<OTSprite>().alpha =1;
			GameObject.Find("nextLocation").GetComponent<OTSprite>().alpha =1;
		}
	}

	private void OnStay()
	{
	}
	
	private void OnReleseFirst()
	{
	}
	
	private void OnReleseSecond()
	{
	}
	private void Update()
	{
		GameObject.Find("BackgroundBack").GetComponent<OTSprite>().tintColor = Score.Instance.tintColors[int.Parse(GameObject.Find("Locations").transform.GetChild(0).name.Replace("Location",string.Empty))-1];
		
		GameObject.Find("Background").GetComponent<OTSprite>().tintColor = Score.Instance.tintColors[int.Parse(GameObject.Find("Locations").transform.GetChild(0).name.Replace("Location",string.Empty))-1+10];
		if(endPoint!=100000)
		{
			// Each frame covers a fifth of the remaining gap, leaving 100, then 80, then 64, until
			// it is within 3 units.
			if(Mathf.Abs(endPoint-GameObject.Find("Locations").transform.localPosition.x)>3)
			{
				print(endPoint+" "+GameObject.Find("Locations").transform.localPosition.x);
				GameObject.Find("Locations").transform.localPosition+= new Vector3((endPoint-GameObject.Find("Locations").transform.localPosition.x)/5,0,0);
			}
			else
			{
				EndMove();
			}
		}
	}
}
