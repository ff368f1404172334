/*
 * Spawns a star prefab at this object's position when showStar is called, and gives the spawned
 * starsTransition its start point and a count one less than nStars.
 */
using UnityEngine;


public class StarsInBall : MonoBehaviour {
	public int nStars;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void showStar()
    { 
         
        var p = gameObject.transform.position;
        var star = Resources.Load("otherPrefabs/Star", typeof(GameObject));

        var clone = Instantiate(star, p, Quaternion.identity) as GameObject;
        clone.transform.position = p;
        clone.GetComponent<starsTransition>().xStart = p.x;
        clone.GetComponent<starsTransition>().yStart = p.y;
        // For example, an nStars of 3 gives the spawned star 2.
        clone.GetComponent<starsTransition>().nStars = nStars - 1;
       
    }
}
