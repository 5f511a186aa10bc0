/*
 * Drives one platform, called a planet in this code, through the scrolling level. Each frame,
 * while the ball is not stopped and the game is not paused, it may refresh the rotating enemies
 * among its first four children. It slides downward when LevelManager's motion is on, and in game
 * mode 0 it recycles itself once it falls more than 5 units below Colider. Recycling moves it to a
 * random x one ObOffest above LevelManager.Last, makes it the new Last and drops a 2 by 2 block of
 * coins halfway between. Once the score passes 1, recycling also alternates it between a blue
 * planet without enemies and a normal one flagged for new enemies.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    //Y position of planet
    public static float py;

    //X position of planet
    public static float px;

    //X direction of Enemy
    public static float dirx = 1;

    //Child object obstacle
    public GameObject part;
    /// <summary>
    /// The difficulty this planet has picked up; Change_Diffculty only ever raises it to
    /// LevelManager.diffculty, and Pool_Moon reads it.
    /// </summary>
    public int current_diff;
    /// <summary>
    /// When true, the next unpaused Update calls Change_Diffculty, which clears it, so enemies are
    /// rerolled once per setting.
    /// </summary>
    public bool difchange;

    //Left and right boundaries
    public GameObject Left, Right;

    //Actual position to all planets
    public Vector3 Position;

    //amount of enemy will appaer
    public int enemyaround;

    //is blue planet
    public bool blue;

    /// <summary>
    /// Holds only the latest coin spawned by Pool_Moon; earlier copies are not tracked here.
    /// </summary>
    GameObject inscoin;

    //Used for rotating enemy
    public float Amp = 1;

    //Either planet is attached or not
    public bool attached = true;
    private int c = 0;
    /// <summary>
    /// Reference point for recycling: the planet is reused once its y is more than 5 below this
    /// object's y.
    /// </summary>
    public GameObject Colider;
    void Start()
    {
        //Made everything empty in start if needed we can increase functions..
    }
    // Update is called once per frame
    void Update()
    {

        // The ball's stop flag and the UI pause each freeze movement, difficulty changes and
        // recycling together.
        if (!Ball.Instance.stop && !UIHandler.instance.gameIsPaused)
        {
            //Function that changes the difficulty of planet..
            if (difchange && !blue)
            {
                    // Skipping blue planets keeps them enemy-free.
                    Change_Diffculty();
            }

            //adding motion if motion present
            if (LevelManager.instance.motion)
            {
                // Moves 0.1 × downfall units per frame, not per second; with downfall 2 that is
                // 0.2 units each frame.
                transform.position = new Vector3(transform.position.x, transform.position.y - 0.1f * LevelManager.instance.downfall, transform.position.z);
            }
            //if planet reaches the bottom of parent then pool..
            if (transform.position.y < Colider.transform.position.y - 5 && gameObject != Ball.Instance.attached
                && GameManager.instance.GameMode == 0)
            {
                // The planet the ball is attached to is never recycled, and only game mode 0
                // recycles; in other modes planets pass below.
                Pool_Moon();
            }
        }
    }

    /// <summary>
    /// Function to move all enemies in horizontal direction
    /// </summary>
    void Move_Horizontal()
    {
        // dirx is static, so a bounce here flips direction for every Obstacle at once.
        transform.position = new Vector3(transform.position.x + dirx * .2f, transform.position.y, transform.position.z);
        if (transform.position.x > Right.transform.position.x)
        {
            dirx = -1;
        }
        if (transform.position.x < Left.transform.position.x)
        {
            dirx = 1;
        }
    }


    /// <summary>
    /// Function to move enemies in sin wave type motion
    /// </summary>
    void Rotate_Sin()
    {
        // y comes from the sine of x times Amp, not as an offset from the current height, so the
        // path is centred on y 0.
        float y = Mathf.Sin(transform.position.x) * Amp;
        transform.position = new Vector3(transform.position.x + dirx * .05f, y, transform.position.z);
        transform.position = new Vector3(transform.position.x + dirx * .05f, transform.position.y, transform.position.z);
        // Bounces 10 units inside the boundaries, the same margin Pool_Moon uses for placement.
        if (transform.position.x > Right.transform.position.x - 10)
        {
            dirx = -1;
        }
        if (transform.position.x < Left.transform.position.x + 10)
        {
            dirx = 1;
        }
    }
    /// <summary>
    /// Function that generates planets in random direction..
    /// </summary>
    void Pool_Moon()
    {
        // The upper bound is exclusive: with current_diff 3 this yields 0, 1 or 2.
        enemyaround = UnityEngine.Random.Range(0, current_diff);

        // Captured before Last is reassigned below; without it posy would be measured against this
        // planet's own height and the coins would sit on it.
        Vector3 lastPosition = LevelManager.instance.Last.transform.position;

        float moonX = UnityEngine.Random.Range(Left.transform.position.x + 10, Right.transform.position.x - 10);
        // Example: Last at y 100 and ObOffest 20 put this planet at y 120, with z copied from
        // Last.
        transform.position = new Vector3(moonX, LevelManager.instance.Last.transform.position.y + LevelManager.instance.ObOffest, LevelManager.instance.Last.transform.position.z);

        LevelManager.instance.Last = gameObject;

        float posx = UnityEngine.Random.Range(Left.transform.position.x + 10, Right.transform.position.x - 10);
        // Midpoint of the gap: continuing the example, 120 - (120 - 100) / 2 = 110.
        float posy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - lastPosition.y) / 2;

        // The four coins form a square with corners at (posx, posy) and (posx + 2, posy - 2), so
        // at y 110 and 108 in the example; posx is a separate random draw from the planet's x.
        inscoin = Instantiate(LevelManager.instance.Col, new Vector3(posx, posy, 0), Quaternion.identity);
        inscoin.SetActive(true);
        inscoin = Instantiate(LevelManager.instance.Col, new Vector3(posx + 2, posy, 0), Quaternion.identity);
        inscoin.SetActive(true);
        inscoin = Instantiate(LevelManager.instance.Col, new Vector3(posx, posy - 2, 0), Quaternion.identity);
        inscoin.SetActive(true);
        inscoin = Instantiate(LevelManager.instance.Col, new Vector3(posx + 2, posy - 2, 0), Quaternion.identity);
        inscoin.SetActive(true);

        // Up to a score of 1, recycled planets keep their sprite, scale and flags.
        if (saveData.Instance.currentScore > 1)
        {
            // ObsCount rises before the parity test, so recycled planets alternate: an even count
            // after the increment gives a blue planet, an odd one a normal planet.
            LevelManager.instance.ObsCount += 1;
            // Last is this planet by now, so these lines change this object.
            LevelManager.instance.Last.transform.localScale = LevelManager.instance.ObsScale;

            SpriteRenderer sp = LevelManager.instance.Last.GetComponent<SpriteRenderer>();
            CircleCollider2D colr = this.gameObject.GetComponent<CircleCollider2D>();
            if (LevelManager.instance.ObsCount % 2 == 0)
            {
                sp.sprite = LevelManager.instance.m2;
                colr.radius = .5f;
                difchange = false;
                blue = true;
                // Hiding all four children leaves blue planets without enemies; returning with
                // difchange false keeps Update from refilling them.
                this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                this.gameObject.transform.GetChild(2).gameObject.SetActive(false);
                this.gameObject.transform.GetChild(3).gameObject.SetActive(false);

                return;
            }
            else
            {
                sp.sprite = LevelManager.instance.m1;
                colr.radius = .5f;
                // Setting difchange makes the next Update roll a new enemy set through
                // Change_Diffculty.
                difchange = true;
                blue = false;

            }
        }
    }
    void Change_Diffculty()
    {
        if (current_diff < LevelManager.instance.diffculty)
        {
            current_diff = LevelManager.instance.diffculty;

        }
        difchange = false;
        //Generated enemy in randmm pattern..
        enemyaround = UnityEngine.Random.Range(1, current_diff);
        // Enemies are reset only while the planet is above the active sky marker, firstSky when
        // whichsky is 0 and secondSky when it is 1; below it the children keep their previous
        // state.
        if ((transform.position.y > LevelManager.instance.firstSky.transform.position.y && LevelManager.instance.whichsky == 0) || (transform.position.y > LevelManager.instance.secondSky.transform.position.y && LevelManager.instance.whichsky == 1))
        {
            // All four are hidden first so that a smaller roll removes enemies left over from an
            // earlier, larger one.
            this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
            this.gameObject.transform.GetChild(2).gameObject.SetActive(false);
            this.gameObject.transform.GetChild(3).gameObject.SetActive(false);

            switch (enemyaround)
            {
                case 1:
                    // The planet holding the ball gets no enemies, since its children were already
                    // hidden above.
                    if (gameObject != Ball.Instance.attached)
                    {
                        this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                        // RotateObstacle passes _angle straight to Mathf.Cos and Mathf.Sin, so
                        // these values are read as radians and set each enemy's starting point on
                        // its orbit.
                        this.gameObject.transform.GetChild(0).gameObject.GetComponent<RotateObstacle>()._angle = 30f;
                    }
                    break;
                case 2:
                    if (gameObject != Ball.Instance.attached)
                    {
                        this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                        this.gameObject.transform.GetChild(0).gameObject.GetComponent<RotateObstacle>()._angle = 30f;
                        this.gameObject.transform.GetChild(1).gameObject.SetActive(true);
                        this.gameObject.transform.GetChild(1).gameObject.GetComponent<RotateObstacle>()._angle = 60f;
                    }
                    break;
                case 3:
                    if (gameObject != Ball.Instance.attached)
                    {
                        this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                        this.gameObject.transform.GetChild(0).gameObject.GetComponent<RotateObstacle>()._angle = 30f;
                        this.gameObject.transform.GetChild(1).gameObject.SetActive(true);
                        this.gameObject.transform.GetChild(1).gameObject.GetComponent<RotateObstacle>()._angle = 60f;
                        this.gameObject.transform.GetChild(2).gameObject.SetActive(true);
                        this.gameObject.transform.GetChild(2).gameObject.GetComponent<RotateObstacle>()._angle = 90f;
                    }
                    break;
                case 4:
                    if (gameObject != Ball.Instance.attached)
                    {
                        this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                        this.gameObject.transform.GetChild(0).gameObject.GetComponent<RotateObstacle>()._angle = 30f;
                        this.gameObject.transform.GetChild(1).gameObject.SetActive(true);
                        this.gameObject.transform.GetChild(1).gameObject.GetComponent<RotateObstacle>()._angle = 60f;
                        this.gameObject.transform.GetChild(2).gameObject.SetActive(true);
                        this.gameObject.transform.GetChild(2).gameObject.GetComponent<RotateObstacle>()._angle = 90f;
                        this.gameObject.transform.GetChild(3).gameObject.SetActive(true);
                        this.gameObject.transform.GetChild(3).gameObject.GetComponent<RotateObstacle>()._angle = 120f;
                    }
                    break;
            }
        }
    }

	private void OnCollisionEnter2D(Collision2D col)
	{
        // Only the first touch by a Player-tagged object has an effect here: it clears Ball.first,
        // and later touches change nothing.
        if(col.gameObject.tag == "Player")
        {
            if (Ball.Instance.first)
            {
                Ball.Instance.first = false;
            }
        }
    }
}
