/*
 * Drives the player ball. While attached, it orbits the attached object at Radius. A tap or space
 * launches it outward along the current radius, and it then moves by offset/Slowness each frame
 * until a "Finish" collision reattaches it or a hazard kills it. Update clears physics velocity,
 * reads input, then calls Ball_Transformation, which chooses orbiting or flight and applies tilt,
 * wave side, shrinking, scoring and difficulty in that order. _centre, offset, _angle, attached
 * and Push are state shared by the input, movement and collision code. Shield, revive and wave
 * timers run as coroutines that count only unpaused seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ball : MonoBehaviour
{
    public float                     RotateSpeed = 0.0001f;                  //Initial rotation speed around the Central object
    public float                     Radius = 3;                             //Initial distance to Central object
    public static Ball               Instance;                               // Script instance

    public bool                      cont_after_pause;
    public bool                      win;
    private Touch                    touch2;
    private Vector3                  oldv;
   
    public float                     ShielCountdown;
    public GameObject                Wave;
    public float                     WaveCountDown;
    /// <summary>
    /// 1 while WaveCount is showing the wave; while set, Adujust_Wave leaves flipped alone so the
    /// wave keeps its side.
    /// </summary>
    public int                       WaveHit;
    /// <summary>
    /// Set when a landing hides the trail, so that Load_Particles restarts the trail's particle
    /// system on the next launch.
    /// </summary>
    private bool                     offfire = false;
    /// <summary>
    /// Static shield flag: 1 while ShieldCountdown runs, letting a "Target" hit remove the target
    /// instead of killing the ball.
    /// </summary>
    public static int                Shileded;
    private Vector3                  FirstP;
    private Vector3                  LastP;
    /// <summary>
    /// True while the ball is in flight, false while it orbits attached.
    /// </summary>
    public bool                      Push = false;

    public float                     rotX = 0.0f;
    public bool                      Swinging = false;
    public bool                      revive = false;
    private Vector3                  cpos;
    public float                     rotY = 0.0f;
    public Vector2 _centre;
    private double                   ScoreCnt = 1;
    public GameObject[]              Sky = new GameObject[2];

    public GameObject                Trail;
    public int                       Tiltspeed = 26;
    public int                       downfall = 1;
    public bool                      IsAlive = true;
    public GameObject                Left;
    public GameObject                Right;
    public float _angle;
    public Vector2 Push_Position;
    private int                      press;
    public Vector2                   Collide_Position;
    /// <summary>
    /// Becomes 1 when more than one finger is down, so the release of that gesture is not read as a
    /// swipe.
    /// </summary>
    public int Touches;

    public bool                      isStart = true;
    /// <summary>
    /// Skips one angle step after reattaching, so the orbit starts exactly at the angle computed
    /// from the landing point.
    /// </summary>
    public bool                      first = true;
    public bool stop = false;
    /// <summary>
    /// Divides offset during flight: with Radius 3 and Slowness 100, the ball moves 0.03 units per
    /// frame.
    /// </summary>
    public float                     Slowness = 100;
    public GameObject                Target;
    private Vector3                  DefaultSize;
    /// <summary>
    /// The object the ball currently orbits; a "Finish" collision replaces it.
    /// </summary>
    public GameObject                attached;
    public Vector3                   StartPos;
    public Text                      GO;
    public bool                      Colided = false;

    private bool                     firstO = true;
    private Vector2                  GroundLimit;
    public GameObject                btn;
    public GameObject                HigherEnd;
    public GameObject                bp;
    public bool                      SD;
    private int                      c;
    private int dscore;
    public GameObject                LowerEnd;
    public Vector2 offset;
    public Text text;
    public float                     SpeedUp;
    public GameObject part;
    public Vector2                   lastpos;
    private SpriteRenderer           sprite; 
    public Vector2                   Location;
    private Vector3 trailscale;
    public float ReviveCount;

    private Touch                    t;
    public Vector2 cLocation;
    public bool                      ReviveSecure = false;
    private Rigidbody2D              rgd;
    private float                    lastYposition;
    private float                    CurrentYposition;
    public bool                      flipped;
    /// <summary>
    /// Awake runs before any Start in the scene, so Instance and the saved default scales are ready
    /// before other scripts use them.
    /// </summary>
    private void Awake()
    {
        //Assigning the static instance to this script
        Instance   = this;
        attached   = Target;
        stop       = false;
        // Saved because Shrink also shrinks the trail; Die and the "Finish" and "can" collisions
        // restore it from here.
        trailscale = Trail.transform.localScale;
        //We just have to be sure the object has no scale transformations performed and we take advantage of this fact 
        //to keep initial scale of the ball because ball is shrinking during the game
        DefaultSize = gameObject.transform.localScale;
    }

    private void Start()
    {
        bp.gameObject.SetActive(false);
        lastYposition = transform.position.y;
        // A starting value only; while the ball is not in flight, GetPosition replaces it with
        // attached's position on every Update.
        _centre       = transform.position;
        Location      = transform.position;
        Trail.transform.position = transform.position;
        sprite = GetComponent<SpriteRenderer>();
        sprite.sprite = GameManager.instance.getSeclectedCharacter().Planet_Sprite;
        rgd = GetComponent<Rigidbody2D>();
    }
    

    private void Update()
    {
        // Clears velocity and spin left by collisions, so the ball's motion comes only from the
        // position changes made below.
        Reset_RigidBody            ();
        GenerateKeyBoard_Wave      ();
        // In GameMode 1, flying more than 20 units above the last obstacle ends the run.
        if (GameManager.instance.GameMode == 1 && this.transform.position.y > LevelManager.instance.LastObstacle.transform.position.y + 20)
        {
            Die();
        }
        
        GetPosition                ();
        if (!UIHandler.instance.gameIsPaused)
        {
            if (Push == true && Input.touchCount>0)
            {
                t = Input.GetTouch(0);
                Swipe(t);
                // Only a held touch (not moved, not ended) steers, and only with the touch control
                // type; Swinging records that this touch was used for steering.
                if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Moved && saveData.Instance.mData.controlType == (int)saveData.control.TOUCH)
                {
                    Swing_Ball(t);
                    Swinging = true;
                }
            }
                if ((Input.GetKeyDown("space")) || (Input.touchCount > 0))
                {
                    //if while pause we have changed the ball game mode we should handle all changes , one of which is coutinue in this mode
                    // and that change we occured at the "continue" method, and we are using the variable "continiue" to detect the changing.
                    if (cont_after_pause == false)
                    {
                        if (Push == false)
                        {
                            if (Trail.gameObject.activeSelf)
                                Trail.gameObject.SetActive(false);
                        
                            if ((Input.touchCount > 0) || (Input.GetKeyDown("space")))
                            {
                                audioManager.Instance.playJumpSound();

                                if (Input.touchCount > 0)
                                {
                                    touch2 = Input.GetTouch(0);
                                }

                                //if we are rotating...just do it. there is no swiping at this moment because we are waiting for the touch
                                if ((touch2.phase == TouchPhase.Ended) || (Input.GetKeyDown("space") && !UIHandler.instance.gameIsPaused && this.transform.position != attached.transform.position))
                                {
                                    if (Touches != 0)
                                        Touches = 0;
                                    if (Swinging == true)
                                        Swinging = false;
                                    else
                                    {
                                        Push = true;
                                        // The launch direction is the current radius vector:
                                        // orbiting at angle 0 with Radius 3 gives offset (3, 0),
                                        // so the ball flies straight right.
                                        offset = (Vector2)transform.position - _centre;
                                        Load_Particles(); 
                                        cLocation = transform.position;
                                    }
                                }
                            }
                        }
                    }

                }
                //if the current continue after pused is equal to true just reset it , because we want to finsh the chaning in this function.
            if (cont_after_pause == true) 
                    cont_after_pause = false;

                Ball_Transformation();
                update_Trail();
                if(GameManager.instance.CurrentLevel != null )
                {
                    // Reaching the last obstacle's height in GameMode 1 wins, as does touching it
                    // in the collision handlers.
                    if (transform.position.y >= LevelManager.instance.LastObstacle.transform.position.y && GameManager.instance.GameMode == 1)
                    {
                        Win();
                    }

                }
        }
    }

    /// <summary>
    /// While orbiting, the centre follows attached every frame, so the ball moves with its object;
    /// during flight Transform_Ball owns _centre.
    /// </summary>
    private void GetPosition()
    {
        if (!Push)
        { _centre = attached.gameObject.transform.position;
        Location  = attached.gameObject.transform.position;
        }


    }

    /// <summary>
    /// Space during flight shows the wave for 3 unpaused seconds on the side flipped selects; an
    /// upward touch swipe uses GenerateTouchWave for 2 seconds.
    /// </summary>
    private void GenerateKeyBoard_Wave()
    {
        if (Input.GetKeyDown("space") && Push == true)
        {
            if (flipped == true) { Wave.GetComponent<SpriteRenderer>().flipY = true; }
            else                 { Wave.GetComponent<SpriteRenderer>().flipY = false; }

            StartCoroutine(WaveCount(3, Wave, this.gameObject));
        }
    }

    private void GenerateTouchWave()
    {
        if (flipped == true) { Wave.GetComponent<SpriteRenderer>().flipY = true; }
        else                 { Wave.GetComponent<SpriteRenderer>().flipY = false; }
        StartCoroutine(WaveCount(2, Wave, this.gameObject));

    }
    private void Reset_RigidBody()
    {
        rgd.velocity        = Vector2.zero;
        rgd.angularVelocity = 0f;

    }

    /// <summary>
    /// Moves offset.x toward the touch's world x at 6 units per second; Transform_Ball divides
    /// offset by Slowness, so the drift sideways builds gradually.
    /// </summary>
    private void Swing_Ball(Touch t)
    {
        if (Camera.main.ScreenToWorldPoint(t.position).x > transform.position.x)
        {
            offset.x += 6 * Time.deltaTime;
            return;
        }

        offset.x -= 6 * Time.deltaTime;

    }

    /// <summary>
    /// Called at launch. If a landing turned the trail off, its particle system is reset and
    /// replayed before the trail is shown again.
    /// </summary>
    private void Load_Particles()
    {
        if (offfire == true)
        {  
            offfire = false;
            Trail.GetComponent<ParticleSystem>().Simulate(0f, true, true);
            Trail.GetComponent<ParticleSystem>().Play();
            Trail.SetActive(true);

        }


        // In GameMode 0, part is switched off and on in the same call, which reruns its disable
        // and enable handling.
        if (GameManager.instance.GameMode == 0)
        {
            LevelManager.instance.pool = true;
            part.SetActive(false);
            part.SetActive(true);
        }
      
    }
    private void Rotate_Ball()
    {
        //The main thing is here:
        //By changing the angle we change the ball position around the 'center'
        //The angle is based on the ball_speed and the current frame time delta (elapsed time since last frame ends).
        //"position = new Vector2( Mathf.Sin(angle), Mathf.Cos(angle)) * Radius;"
        //We just take the obtained values as a vector with a direction and shift it from the central object by some radius.

        if (first == false)
            _angle -= RotateSpeed * Time.deltaTime;
        else first = false;

        offset = new Vector2( Mathf.Cos(_angle),Mathf.Sin(_angle)) * Radius;
        //We multiply our direction by 'Radious' from the central object, but don't forget about central object position too ('Centre')	
        transform.position = _centre + offset;
    }

    /// <summary>
    /// _centre is overwritten with the position before the step, so during flight it holds the
    /// previous frame's position. The step is per frame, not scaled by Time.deltaTime.
    /// </summary>
    private void Transform_Ball()
    {
        _centre = transform.position;
        transform.position += (Vector3)offset / Slowness; 
        CurrentYposition = transform.position.y;

        }

    private void Ball_Transformation()
    {

        if (stop == false && !UIHandler.instance.gameIsPaused)
        {
            if (Push == false)
                Rotate_Ball();
            else
            {

                // Tilt changes offset before the step so that the steering applies this frame.
                if (saveData.Instance.mData.controlType == (int)saveData.control.TILT)
                {
                    TiltControl();
                }
                Transform_Ball();
                // Compares the new y against lastYposition from the previous frame, so it must run
                // before lastYposition is updated below.
                Adujust_Wave();
                lastpos = transform.position;
                lastYposition = transform.position.y;
                if (LevelManager.instance.Mode == 0)
                    Shrink();
                Update_Score();
            }
            update_Diffculty();
            if (gameObject.transform.localScale.x < 0.1 || gameObject.transform.localScale.y < 0.1)
            {
                Die();
                Debug.Log("IN SCALE");

            }
        }
        else
        {
            // While stopped or paused, the ball is held at _centre + offset instead of moving.
            transform.position = _centre + offset;
        }
    }

    private void Adujust_Wave()
    {
        // Flipped means the ball moved down this frame; a wave started then spawns below the ball.
        if (WaveHit == 0)
        {
            if (CurrentYposition >= lastYposition)
            {
                flipped = false;

            }
            else //in this case the ball is going down
            {
                flipped = true;
            }

        }
    }
    /// <summary>
    /// With one finger, records the start and end points, and a release above the start fires a
    /// wave. Any frame with more fingers sets Touches to 1, and the next release only clears it.
    /// </summary>
    private void Swipe(Touch t)
    {
        if (Input.touchCount == 1)
        {
            if (t.phase == TouchPhase.Began && Touches == 0)
            {
                FirstP = t.position;
            }

            if (t.phase == TouchPhase.Ended && Touches == 0)
            {
                LastP = t.position;
            }

            if (t.phase == TouchPhase.Ended && Touches == 0)
            {
                Swinging = false;
                if (LastP.y > FirstP.y)
                {
                        GenerateTouchWave();
                }
            }
            if (t.phase == TouchPhase.Ended && Touches == 1)
            {
                Touches = 0;
                Swinging = false;
                return;
            }
        }
        else
        {
            Touches = 1;

            if (t.phase == TouchPhase.Ended && Touches == 1)
            {
                Touches = 0;
                Swinging = false;
            }
        }

    }
    
    /// <summary>
    /// SpeedUp grows 0.05 per call, so once every 1000 calls ObOffest rises by 5 until it reaches
    /// 30, downfall by 0.5 until 5, and RotateSpeed by 0.2 with no cap.
    /// </summary>
    private void update_Diffculty()
    {
        SpeedUp += 0.05f;
        if (SpeedUp >= 50)
        {
            if (LevelManager.instance.ObOffest < 30)
                LevelManager.instance.ObOffest += 5;
            if (LevelManager.instance.downfall < 5)
                LevelManager.instance.downfall += 0.5f;
            RotateSpeed += 0.2f;
            SpeedUp = 0;
        }

    }
   
    private void update_Trail()
    {
        Trail.transform.position = transform.position;

    }
    /// <summary>
    /// Adds one point per flight frame; ScoreCnt steps down by 0.1 and wraps back to 1 once it
    /// reaches zero or below.
    /// </summary>
    private void Update_Score()
    {
        GameManager.instance.updateCurrentScore(1);

        ScoreCnt -= 0.1;
        if (ScoreCnt <= 0)
        {
            ScoreCnt = 1;

        }

    }
    private void Shrink()
    {
        gameObject.transform.localScale -= new Vector3(0.01f, 0.01f, 0f);
        Trail.transform.localScale      -= new Vector3(0.004f, 0.004f, 0f);
    }


    /// <summary>
    /// Tilting right adds to offset.x: acceleration x 0.5 at 0.016 s per frame adds 0.208, about
    /// 0.002 units of extra sideways movement per frame at Slowness 100.
    /// </summary>
    void TiltControl()
    {
        Vector3 dir = -Input.acceleration;
        offset.x -= (dir.x * Time.deltaTime * Tiltspeed);

    }

    void Die()
    {
        // bp is moved to the ball and switched off and on, so its enable handling replays there.
        bp.transform.position = this.transform.position;
        bp.SetActive(false);
        Trail.SetActive(false);
        bp.SetActive(true);
        LevelManager.instance.firebp = true;
        // Scales are restored before the object is deactivated, so a revived ball starts at full
        // size. Deactivating also stops this object's running coroutines.
        transform.localScale  = DefaultSize;
        Trail.transform.localScale  = trailscale;
        SD = true;
        cLocation = Target.transform.position;
        gameObject.SetActive(false);
        stop   =    true;
        Wave.SetActive(false);
        LevelManager.instance.ballDied();

    }


    private void OnCollisionEnter2D(Collision2D col)
    {
        // Touching the last obstacle in GameMode 1 ends the level; win stops it from firing twice.
        if (GameManager.instance.GameMode == 1 && win == false && LevelManager.instance.LastObstacle != null &&
            col.gameObject == LevelManager.instance.LastObstacle.gameObject)
        {
            Debug.Log("Winner Winner Chicken Dinner");
            win = true;
            LevelManager.instance.endLevel();
            stop = true;
        }

        // "Finish" objects reattach the ball while LevelManager.motion is set; otherwise touching
        // one kills it.
        if (col.gameObject.tag == "Finish")
        {
            if (LevelManager.instance.motion)
            {
                if (offfire == false)
                {
                    offfire = true;
                    Trail.SetActive(false);
                }
                transform.localScale = DefaultSize;
                Trail.transform.localScale = trailscale;
                Collide_Position = transform.position;
                // Touching the object already attached, or the first contact while isStart is
                // true, takes the simpler branch, which keeps _angle.
                if (col.gameObject == attached)
                    isStart = true;
                if (isStart == false)
                {

                    first = true;

                    Push = false;
                    GameManager.instance.updateCurrentScore(1);
                    Colided = true;
                    attached = col.gameObject;
                    if (col.gameObject.GetComponent<Obstacle>().blue)
                        Radius = 3f;
                    else
                    {
                        Radius = 3f;
                    }
                    attached.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    attached.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                    attached.gameObject.transform.GetChild(2).gameObject.SetActive(false);
                    attached.gameObject.transform.GetChild(3).gameObject.SetActive(false);
                    _centre = col.gameObject.transform.position;
                    cLocation = col.gameObject.transform.position;
                    // Continues the orbit from where the ball arrived: lastpos (2, 5) with the
                    // centre at (2, 2) gives atan2(3, 0) = π/2, so the ball sits straight above at
                    // radius 3.
                    _angle = Mathf.Atan2(lastpos.y - _centre.y, lastpos.x - _centre.x);
                    
                }
                else
                {
                    // First landing: the ball attaches without scoring or recomputing the angle,
                    // then clears isStart so later landings take the branch above.
                    Push = false;
                    attached = col.gameObject;
                    if (col.gameObject.GetComponent<Obstacle>().blue)
                        Radius = 3f;
                    else
                    {
                        Radius = 3f;
                    }
                    attached.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    attached.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                    attached.gameObject.transform.GetChild(2).gameObject.SetActive(false);
                    attached.gameObject.transform.GetChild(3).gameObject.SetActive(false);
                    isStart = false;

                }
            }
            else
            {

                Die();

            }
        }

        if (col.gameObject.tag == "can")
        {
            transform.localScale = DefaultSize;
            Trail.transform.localScale = trailscale;
        }
        // Edges and targets kill the ball, but an active shield removes a target instead.
        if (col.gameObject.tag == "Edge"  || col.gameObject.tag == "Target")
        {
            if (col.gameObject.tag == "Target" && Shileded == 1)
            {
                col.gameObject.SetActive(false);
                return;
            }
            Die();
        }

    }

    /// <summary>
    /// Guarded by win so that this method and the collision handlers end the level only once.
    /// </summary>
    void Win()
    {
        if (win== false)
        {
            Debug.Log("Winner Winner Chicken Dinner");
            win = true;
            LevelManager.instance.endLevel();
            stop = true;
        }
    }

    /// <summary>
    /// Applies the same win, "can" and hazard rules as OnCollisionEnter2D to trigger colliders;
    /// "Finish" landings are handled only on collisions.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {                
        if (GameManager.instance.GameMode == 1 && win == false && LevelManager.instance.LastObstacle != null &&
            col.gameObject == LevelManager.instance.LastObstacle.gameObject)
        {
            Win();
        }

        if (col.gameObject.tag == "can")
        {
            transform.localScale = DefaultSize;
            Trail.transform.localScale = trailscale;
        }

        if (col.gameObject.tag == "Edge" || col.gameObject.tag == "Target")
        {
            if (col.gameObject.tag == "Target" && Shileded == 1)
            {
                col.gameObject.SetActive(false);
                return;
            }
            Die();
        }
    }

    /// <summary>
    /// Shows child 0 and sets the static shield flag for countdownValue seconds; seconds spent
    /// paused don't count. Afterwards it clears the flag and shows button again.
    /// </summary>
    public IEnumerator ShieldCountdown(float countdownValue,Button button)
    {
        this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        Shileded = 1;
        ShielCountdown = countdownValue;
        while (ShielCountdown > 0)
        {
            yield return new WaitForSeconds(1.0f);
            if (!UIHandler.instance.gameIsPaused)
            {
                ShielCountdown--;
            }
        }
        Shileded = 0;
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        button.gameObject.SetActive(true);
    }
    /// <summary>
    /// Keeps ReviveSecure true for countdownValue unpaused seconds, as a flag for other code to
    /// read.
    /// </summary>
    public IEnumerator ReviveCountdown(float countdownValue )
    {
        
        ReviveSecure = true;
        
        ReviveCount = countdownValue;
        while (ReviveCount > 0)
        {
            yield return new WaitForSeconds(1.0f);
            if (!UIHandler.instance.gameIsPaused)
            {
                ReviveCount--;
            }

        }
        ReviveSecure = false;


    }
    /// <summary>
    /// Places the wave 4 units above or below the ball according to flipped, and holds WaveHit at 1
    /// so flipped stays fixed. The loop ends early once Push turns false on landing.
    /// </summary>
    public IEnumerator WaveCount(float countdownValue2, GameObject wave, GameObject ball)
    {
        if (flipped == false)
        {
            wave.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y + 4, ball.transform.position.z);
        }
        else
        {
            wave.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y - 4, ball.transform.position.z);
        }
        wave.SetActive(true);
        WaveHit = 1;
        WaveCountDown = countdownValue2;
        while (WaveCountDown > 0 && Push == true)
        {
            wave.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            if (!UIHandler.instance.gameIsPaused)
            {
                WaveCountDown--;
            }
        }
        WaveHit = 0;
        wave.SetActive(false);
    }






}
