using UnityEngine;

/// <summary>
/// Holds no behaviour; every callback body is left empty.
/// </summary>
public class blackCurtain : MonoBehaviour
{
	
	void Awake ()
	{
	
	}
	
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
