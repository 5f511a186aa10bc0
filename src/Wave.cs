using UnityEngine;

public class Wave : MonoBehaviour
{
	//Ball
	public GameObject ball;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Keeps the "wave" trigger 4 units above the ball, or below it when flipped.
		// RotateObstacle reacts to this tag.
		if (!Ball.Instance.flipped)
		{
			transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y + 4, ball.transform.position.z);
		}
		else
		{
			transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y - 4, ball.transform.position.z);

		}


	}

	void OnTriggerEnter2D(Collider2D col)
	{

	}
}
