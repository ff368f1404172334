using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain data record; all fields start null or zero.
/// </summary>
public class Player
{
	public string FirstName;
	public string Name;
	//LEGACY from Gamejolt-FB
	public string FacebookId;
	public Texture ProfilePic;
	public int Score;

	/// <summary>
	/// Stays null until assigned.
	/// </summary>
	public Dictionary<string, string> Data;

	public Player ()
	{
	
	}

	//function kept for possible later extension
	public void setProfilePic (Texture pic)
	{
		ProfilePic = pic;
	}
}
