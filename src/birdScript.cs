/*
 * Moves the object endlessly along birdPath1, each pass lasting 35 times timeScale seconds.
 */
using UnityEngine;
public class birdScript : MonoBehaviour
{
	void Start ()
	{
	iTween.MoveTo(gameObject,iTween.Hash("path",iTweenPath.GetPath("birdPath1"),"time",(Time.timeScale*35f),"easetype",iTween.EaseType.easeOutQuad,"looptype","loop"));
	}
	
	void Update ()
	{
	
	}
}
