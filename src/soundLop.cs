/*
 * Plays audioClipLop once on the attached AudioSource whenever play is called.
 */
using UnityEngine;

public class soundLop : MonoBehaviour {
	
	public AudioClip audioClipLop;

	void Start () {
	

	}
	
	public void play()
	{	print("boom");
		audio.PlayOneShot(audioClipLop);	
	}
	
	void Update () {
	}
	

}
