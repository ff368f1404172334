/*
 * Destroys its own game object timer seconds after Start, using a coroutine.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LopAutoDelete : MonoBehaviour {

	public virtual void Start() {
		StartCoroutine(AutoDestruct());
	}

	public float timer;

	public virtual IEnumerator AutoDestruct() {
		yield return new WaitForSeconds(timer);
		Destroy(gameObject);
	}
}
