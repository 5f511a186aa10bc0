using UnityEngine;

/// <summary>
/// An enemy that either orbits Parent (type 0) or moves linearly: types 2 and 4 move horizontally,
/// and type 3 moves both ways. After a wave hit it drifts away from the ball, then resumes.
/// </summary>
public class RotateObstacle : MonoBehaviour
{

	//Speed and angle of rotation 360 deg made independent of screen
	public static float RotateSpeed = 3f;
	/// <summary>
	/// Angle in radians, increased by RotateSpeed each second. RotateSpeed is static, so it is
	/// shared by all enemies.
	/// </summary>
	public float _angle;

	public float Slowness = 35f;
	public float Radius = 1f;

	//Parent object without movement..
	public GameObject Parent;
	//Left and right boundary
	public GameObject Left, Right;

	//Used for flexible motion
	public int dirx = 1;
	public int diry = 1;

	//Offset between 2 positions..
	public Vector3 offsetT;

	//From start position
	public Vector3 Position;


	// Player
	public GameObject ball;

	//Is player hitting enemy..
	public bool isHit;

	//How long ball will stay hit
	public const float hitAmount = 5F;

	//How long ball will stay hit
	public float Chit;

	//Start position
	public Vector3 strtpos;

	//Centre position of the parent
	public static Vector2 _centre;

	//Enemy Type whether rotating or linear....
	public int Enemy_Type;

	//Offset from parent..
	public Vector2 offset;

	//Colider
	public CircleCollider2D colider;

	//Rigidbody of enemy..In orde to prevent it from sliding..
	public Rigidbody2D rgd;

	// Use this for initialization
	void Start()
	{
		rgd = GetComponent<Rigidbody2D>();
		colider = GetComponent<CircleCollider2D>();
		strtpos = transform.position;
		if (Enemy_Type == 0)
		{
			//Central position of parent..for making it rotate
			_centre = Parent.transform.position;
		}
	}

	// Update is called once per frame
	void Update()
	{
		//if not hit by player..
		if (!isHit)
		{
			//For rotating type enemy
			if (Enemy_Type == 0 && !UIHandler.instance.gameIsPaused)
			{
				// _centre is static and shared, so it is reassigned from this enemy's own Parent
				// right before use.
				_centre = Parent.transform.position;
				// Scaled by deltaTime, so the rate is frame-rate independent. At 3 rad/s a full
				// turn takes about 2.1 s.
				_angle += RotateSpeed * Time.deltaTime;
				offset = new Vector2(Mathf.Cos(_angle), Mathf.Sin(_angle)) * Radius;
				transform.position = _centre + offset;
			}
			// For lenear enemy
			if (Enemy_Type != 0 && !Ball.Instance.stop && !UIHandler.instance.gameIsPaused)
			{
				// For Upper and Lower motion  of enemy...
				if (LevelManager.instance.motion)
				{
					transform.position = new Vector3(transform.position.x, transform.position.y - .1f * LevelManager.instance.downfall, transform.position.z);
					// strtpos falls too, so the vertical patrol range moves down with the enemy.
					strtpos = new Vector3(strtpos.x, strtpos.y - .1f * LevelManager.instance.downfall, strtpos.z);
					if (Enemy_Type == 2 || Enemy_Type == 4)
					{
						Move_Horizontal();
					}
					if (Enemy_Type == 3)
					{
						Move_Horizontal();
						Move_Vertical();
					}
				}
			}

		}
		else
		{
			// Chit starts at 5 and loses 0.05 per frame, so the drift lasts 100 frames. Each frame
			// moves offsetT/30 away from the ball.
			if (Chit > 0)
			{
				Chit -= .05f;
				transform.position += offsetT / 30;
			}
			else
			{
				isHit = false;
			}
		}
	}
	//Selected Horizontal motion
	void Move_Horizontal()
	{
		float leftOffset = Left.GetComponent<BoxCollider2D>().offset.x;
		float rightOffset = Right.GetComponent<BoxCollider2D>().offset.x;
		// The horizontal bounds are set 3 units inside the boundary colliders' centres.
		float endx = (Right.transform.position.x + rightOffset) - 3;
		float startx = (Left.transform.position.x + leftOffset) + 3;

		transform.position = new Vector3(transform.position.x + dirx * .2f, transform.position.y, transform.position.z);
		if (transform.position.x > endx)
		{
			dirx = -1;
		}
		if (transform.position.x < startx)
		{
			dirx = 1;
		}
	}

	//Selected vertical motion
	void Move_Vertical()
	{
		float start = strtpos.y;
		// Patrols 20 units below the start. diry 1 moves down and -1 moves up.
		float end = strtpos.y - 20;

		transform.position = new Vector3(transform.position.x, transform.position.y - diry * .2f, transform.position.z);
		if (transform.position.y < end)
		{
			diry = -1;
		}
		if (transform.position.y > start)
		{
			diry = 1;
		}
	}

	//If collided with parent ..
	void OnCollisionEnter2D(Collision2D col)
	{
		rgd = GetComponent<Rigidbody2D>();
		// Velocity is cleared on every collision so physics cannot push the enemy off its scripted
		// path.
		rgd.velocity = Vector3.zero;

		// Only types 3 and 4 bounce off Target.
		if (col.gameObject.tag == "Target" && (Enemy_Type == 4 || Enemy_Type == 3))
		{
			if (dirx == 1)
			{
				dirx = -1;
			}
			else
			{
				dirx = 1;
			}
			return;
		}

		if (col.gameObject.tag == "Finished")
		{
			// Touching a Finished object turns this into an orbiter around it.
			Enemy_Type = 0;
			Parent = col.gameObject;
		}
	}
	//If entered the finish area or hit by the wave..
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Finished")
		{
			Enemy_Type = 0;
			Parent = col.gameObject;
		}
		// A wave knocks back only non-orbiting enemies.
		if (col.tag == "wave" && Enemy_Type != 0)
		{
			isHit = true;
			Chit = hitAmount;
			offsetT = transform.position - ball.transform.position;
		}
	}
}
