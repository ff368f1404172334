/*
 * Shows the gate and level panel for the location on screen. Awake adjusts the layout for shorter
 * screens. Start names the first child "LocationN" from the saved current level, has NextLocation
 * scroll there and shows any pending small popup. Update parses N back from that child's name
 * every frame, so it follows renames made by NextLocation, and sets the closing overlay, gate
 * frame and gate text from opened locations and earned stars.
 */
using System;
using UnityEngine;

public class Locations : MonoBehaviour
{	
	private int nStars;
	
	private void Awake()
	{
		Score.Instance.debuginfo = string.Empty;
		
		// A height-to-width ratio below 1.6 moves the shelf and bottom menu. For example, 1024/768
		// = 1.33 moves them, while 1920/1080 = 1.78 keeps the scene layout.
		if((float)Screen.height/Screen.width<1.6f)
		{
			GameObject.Find("shelf").transform.localPosition = new Vector3(0f,452f,-5.51f);
			GameObject.Find("botomMenu").transform.localPosition = new Vector3(0f, -26f, -6f);
		}
	}
	
	private void Start()
	{
		Time.timeScale = 1f;
		
		GameObject defGO = transform.GetChild(0).gameObject;
		
		Score.Instance.ReloadFriendsScore();
		// Integer division puts ten levels in each location: currentLevel 23 gives 22/10+1 = 3, so
		// the name is "Location3".
		transform.GetChild(0).gameObject.name = "Location"+((Score.Instance._json["currentLevel"].AsInt-1)/10+1);
		GameObject.Find("nextLocation").GetComponent<NextLocation>().OnTapExtra();
		
		if(Score.Instance.smallPopup!=string.Empty)
		{
			var popPrefab = Instantiate(Resources.Load("PopPrefabs/"+Score.Instance.smallPopup,typeof(GameObject)), new Vector3(0,0,0), Quaternion.identity) as GameObject;
			popPrefab.transform.position = new Vector3(0,0,-155);
			// Only the new-location popup grants 5 candy, and the save happens at once. Clearing
			// smallPopup below stops the popup from showing again on the next Start.
			if(Score.Instance.smallPopup=="PopNewLocationOpened")
			{
				Score.Instance._json["candy"].AsInt+=5;
				Score.Instance.saveOnDevice();
			}
			
			Score.Instance.smallPopup=string.Empty;
		}
		
		Score.Instance.TapOn();
	}
	
	private void saveWithDelay()
	{
		Score.Instance.saveOnDevice();
	}
	
	private void Update()
	{
		Int32 currentLocation = int.Parse(transform.GetChild(0).name.Replace("Location",string.Empty));
		nStars = 0;
		
		// These defaults are restored every frame. Only location 10 overrides them below, so
		// leaving it brings the panel back.
		GameObject.Find("Levels").transform.position = new Vector3(0,7.40436f,0);
		GameObject.Find("MoreLevels").GetComponent<OTSprite>().depth = 105;
		
		// Locations above the opened count get the covering overlay, except location 10, which
		// shows the more-levels panel instead.
		if(Score.Instance._json["locationsOpened"].AsInt<currentLocation && currentLocation<10)
		{
			GameObject.Find("closingLevels").GetComponent<OTSprite>().depth=-23;
			GameObject.Find("closingLevels").GetComponent<OTSprite>().collisionDepth=-23;
			GameObject.Find("closingLevels").GetComponent<BoxCollider>().size = new Vector3(1,1.4f,0.4f);
		}
		else
		{
			GameObject.Find("closingLevels").GetComponent<OTSprite>().depth=200;
			GameObject.Find("closingLevels").GetComponent<OTSprite>().collisionDepth=200;
		}
		
		
		if(currentLocation==1)
		{
			GameObject.Find("GateText").GetComponent<TextMesh>().text =string.Empty;
			GameObject.Find("gate").GetComponent<OTSprite>().frameName= "gateWellcome";
		}
		else if(currentLocation==10)
		{
			GameObject.Find("Levels").transform.position = new Vector3(0,7.40436f,200f);
			GameObject.Find("MoreLevels").GetComponent<OTSprite>().depth = 1;
			
		}
		else
		{
			for(Int32 i=1;i<=10;i++)
			{
				// Sums the stars of the previous location's ten levels: for location 3, i runs 1
				// to 10 and gives levels 11 to 20.
				Int32 currentLevel = i+(currentLocation-2)*10;
				nStars +=Score.Instance._jsonInternal["level"][currentLevel.ToString()]["stars"].AsInt;
			}

			if(nStars==30 || currentLocation<=Score.Instance._json["locationsOpened"].AsInt+1)
			{
				GameObject.Find("GateText").GetComponent<TextMesh>().text =currentLocation.ToString();
				GameObject.Find("gate").GetComponent<OTSprite>().frameName= "gateOpened";
			}
			else if(currentLocation==Score.Instance._json["locationsOpened"].AsInt+2)
			{
				GameObject.Find("GateText").GetComponent<TextMesh>().text =currentLocation.ToString();
				GameObject.Find("gate").GetComponent<OTSprite>().frameName= "gateOpened";
				
				if(GameObject.FindGameObjectsWithTag("popup").Length==0 && Score.Instance._json["currentLevel"].AsInt==10)
				{
				}
		   }
	   else
	   {
		   GameObject.Find("GateText").GetComponent<TextMesh>().text =currentLocation.ToString();
		   GameObject.Find("gate").GetComponent<OTSprite>().frameName= "gateOpened";
	   }
		}
	}
}
