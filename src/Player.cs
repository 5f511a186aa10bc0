using System.Collections.Generic;
using UnityEngine;

//Saved player data
[System.Serializable]
public class Player
{
	public int Coins;
	public int Exp;
	public int CharecterLevel;
	public int HighScore;
	public int GameScore;
	public int GameCoins;

	//Skin in use
	public string SelectedSkin = "Sun";

	//Available skins
	public List<string> ASkins = new List<string>();

	//Unlocked levels
	public List<int> Levels = new List<int>();

	/// <summary>
	/// Every new save starts with the "Sun" skin owned, matching SelectedSkin, and level 1
	/// unlocked.
	/// </summary>
	public Player()
	{
		ASkins.Add("Sun");
		Levels.Add(1);
	}
}
