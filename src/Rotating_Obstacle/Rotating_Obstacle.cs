using UnityEngine;

/// <summary>
/// Holds only a Parent reference. Start and Update do nothing.
/// </summary>
public class Rotating_Obstacle : MonoBehaviour
{
	//Parent object without movement..
	public GameObject Parent;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}
}
