/*
 * A persistent scene-transition overlay: Appear plays an "appear" animation, and 0.3 seconds later
 * DisAppear loads the requested scene, or scene 0 when its location isn't opened yet. isReady
 * blocks overlapping requests until the load.
 */
using UnityEngine;

public class waitScreen : MonoBehaviour {
	
	private int nextLvl;
	public bool isOnScreen;
	private bool isReady=true;
	
	void Awake () {
		// Keeps a single instance across scene loads by removing any newly arrived duplicate.
		if (GameObject.FindGameObjectsWithTag("waitScreen").Length > 1) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}
	
	void Start () {
	}
	
	public void AppearWithDelay(int _nextLvl, float time){
		// The delayed path only checks isReady, so a second call before the delay ends replaces
		// nextLvl.
		if (isReady){
			nextLvl = _nextLvl;
			Invoke("_AppearWithDelay", time);
		}
	}
	
	private void _AppearWithDelay(){
		Appear(nextLvl);
	}
	
	public void Appear(int _nextLvl){
		if (isReady){
			isReady=false;
			nextLvl=_nextLvl;
			animation.Play("appear");
			Invoke("DisAppear",0.3f);
		}
	}
	
	private void LoadLvl(){
		// Location from level, e.g. level 21 gives 3; a locked location loads scene 0.
		if (Mathf.FloorToInt((nextLvl-1f)/10f)+1>Score.Instance._json["locationsOpened"].AsInt){
			Application.LoadLevel(0);
		}
		else{
			Application.LoadLevel(nextLvl);
		}
		// Re-arms both entry points for the next transition.
		isReady=true;
	}
	
	void DisAppear(){
		LoadLvl();
		animation.Play("disappear");
	}
	
	void Update () {
		if (transform.position.y>-360) isOnScreen=true; else isOnScreen=false;
	}
}
