/*
 * Raises this object by the ball's upward movement during flight, keeping it at the ball's height
 * plus the last frame's climb; it never moves down.
 */
using UnityEngine;

public class Capture : MonoBehaviour {

    public GameObject ball;
    private float startY;
    private float endY;
    private float dy;
	
    void Start()
    {
        startY = ball.transform.position.y;
    }

	// Update is called once per frame
	void Update () {
        endY =ball.transform.position.y;
        dy = endY - startY;



       if (Ball.Instance.Push == true && dy > 0 && this.transform.position.y <= ball.transform.position.y + dy )
        {
            this.transform.position = new Vector3(this.transform.position.x, ball.transform.position.y + dy, this.transform.position.z);
        }
        

        startY = ball.transform.position.y;


    }
}
