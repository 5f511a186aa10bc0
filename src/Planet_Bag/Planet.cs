using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop entry asset. The price is kept as text.
/// </summary>
[CreateAssetMenu(fileName = " New Planet")]
//Used for creating Scriptable object Inventory in assets folder
public class Planet : ScriptableObject
{
	public string Planet_Name;
	public string Planet_Price;
	public Sprite Planet_Sprite;
	public int Planet_ID;
}
