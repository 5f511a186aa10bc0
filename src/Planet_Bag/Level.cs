using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = " New Level")]
//Used for creating Scriptable object levels in assets folder
public class Level : ScriptableObject
{
	public int Stage_Number;
	public int Number_of_Balls;
	public int Diffculty;

	//Positions of planets, enemies, coins and cans
	public List<Vector3> Moons = new List<Vector3>();
	public List<Vector3> Obstacles = new List<Vector3>();
	public List<Vector3> Collectable_Coins = new List<Vector3>();
	public List<Vector3> Collectable_Cans = new List<Vector3>();

	//Enemies around each planet, type of each enemy and whether it is a trigger
	public List<int> Moon_Type = new List<int>();
	public List<int> Obstacle_Type = new List<int>();
	public List<bool> EnemyTrigger = new List<bool>();
}
