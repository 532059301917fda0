/*
 * Holds one player's names, Facebook id, score, profile texture and extra string data.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerFace {
	public string FirstName;
	public string Name;
	public string FacebookId;
	public Texture ProfilePic;
	public int Score;
	
	public Dictionary<string, string> Data;
	
	public void setProfilePic (Texture pic) {
		ProfilePic = pic;
	}	

}
