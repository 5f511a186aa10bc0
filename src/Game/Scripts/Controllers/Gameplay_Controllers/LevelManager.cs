/*
 * Runs one play session in the gameplay scene. Awake zeroes the saved score and coin counters and
 * caches sprites and the target's scale. Start calls startGame to place the starting target, the
 * first obstacle and the first collectables, then either loads a numbered level through
 * LevelGenerator.Load_Level or lets LevelGenerator.Create_Obstacles build the layout. Each frame,
 * Update recycles the ball's attached obstacle above the last one when another script sets pool,
 * scrolls two sky panels and raises difficulty by score. When the ball dies, ballDied picks a
 * video revive screen, a coin revive screen or endLevel, and endLevel decides whether an
 * interstitial ad goes with the end screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public int diffculty = 2;
    /// <summary>
    /// Set in Awake, so other scripts can reach this component only after it has awoken; a later
    /// LevelManager would replace it.
    /// </summary>
    public static LevelManager instance;
    public GameObject LastObstacle, obst1, obst2, STarget, GasCan, Endline;
    public List<GameObject> CoinsL = new List<GameObject>();
    public GameObject BonusScore;
    private GameObject inscoin;

    public GameObject ball;
    public int Mode;
    /// <summary>
    /// obs is passed by ref to Create_Obstacles, so the generator may fill or replace it.
    /// </summary>
    public List<GameObject> obs = new List<GameObject>(), LObstacles;

    public GameObject firstSky, secondSky;
    public GameObject sky1, sky2;
    public GameObject Trail, bp;
    public GameObject mp, Left, Right;
    public GameObject Camera, Coin;
    private GameObject cn;
    public GameObject part;
    /// <summary>
    /// 0 means Scroll_Sky checks the camera against sky1 next, and 1 means it checks against sky2.
    /// Revive_Ball reads it to decide which panel to move under the camera.
    /// </summary>
    public int whichsky = 0;
    /// <summary>
    /// While true, Scroll_Sky lowers bp by 0.1 each frame.
    /// </summary>
    public bool firebp = false;
    public bool pool;
    /// <summary>
    /// Set by other code. Update clears it before calling moons_pool, so each set recycles exactly
    /// one obstacle.
    /// </summary>
    public bool revive;
    private bool first;
    public GameObject Collectable;
    public GameObject Last;
    public GameObject enemies;
    /// <summary>
    /// Set by moons_pool. From then on mp sinks by 0.1 × downfall each frame.
    /// </summary>
    public bool firemp = false;
    public bool done = false;
    public GameObject Col;
    public GameObject EObstacle;
    public GameObject Sky;
    public GameObject Old;
    public GameObject Moon_Particle;
    public int level = 0;
    public GameObject obstacle2;
    /// <summary>
    /// Gates the per-frame sky scrolling in Scroll_Sky. startGame sets it back to true.
    /// </summary>
    public bool motion = true;
    public bool moition = true;
    public float downfall = 1;
    private float ScoreCnt = 1;
    private int which2 = 0;
    public Image FTarget;
    public Sprite spr, m1, m2;
    public Sprite Moon1, Moon2;
    private SpriteRenderer sprite;
    public Sprite sp;
    private float dx, dy;
    public float fadeSpeed = 0.000001f;
    public int TopPosition;
    public GameObject Ball_Particle;
    /// <summary>
    /// Vertical gap between consecutive obstacles. startGame sets it to 26.5.
    /// </summary>
    public float ObOffest;
    public Vector3 oldv;
    public bool bup = false;
    private Vector2 offset;
    /// <summary>
    /// Captured from STarget in Awake and applied to every obstacle that moons_pool recycles, so
    /// all moons keep the target's scale.
    /// </summary>
    public Vector3 ObsScale;
    public bool upgrade = false;
    /// <summary>
    /// ObsCount counts recycled obstacles, and its parity chooses the moon sprite.
    /// </summary>
    public int ObsCount = 0, Switch=0;
    public Vector2 Current;
    /// <summary>
    /// Start position of STarget. The first obstacle is placed relative to it.
    /// </summary>
    public float Xstart = -2.8f, Ystart = -8.1f;
    public List<object> mOffer;

	/// <summary>
	/// Runs before Start, so the score and coin counters are already zero when startGame and the UI
	/// read them.
	/// </summary>
	void Awake()
    {
		Debug.Log("LevelManager awake");
        instance = this;
        firebp = false;
        // sp is the sprite given to the final obstacle in level mode.
        sp = spr;
        firstSky = sky1;
        secondSky = sky2;
        m1 = Moon1;
        m2 = Moon2;
        ObsScale = STarget.transform.localScale;
        saveData.Instance.currentScore = 0;
        GameManager.instance.smallScore = 0;
        saveData.Instance.currentCoins = 0;
        obstacle2 = obst2;

        Col = Collectable;
    }

    void Start()
    {
        // first lets startGame spawn the opening collectables only once per scene load. Later
        // calls to startGame skip them.
        first = true;
        level = 20;
        startGame ();
        LevelGenerator generator = new LevelGenerator();
        // Ten is the default ball count. It is replaced when GameMode 1 has a CurrentLevel.
        generator.level = 10;
        if (GameManager.instance.GameMode == 1)
        {
            if (GameManager.instance.CurrentLevel != null)
            {
                generator.level = GameManager.instance.CurrentLevel.Number_of_Balls;
                generator.stage = GameManager.instance.CurrentLevel.Stage_Number;
                // For stages above 18, obst1 is inactive before Load_Level runs.
                if(generator.stage > 18)
                {
                    obst1.SetActive(false);
                } else {
                    obst1.SetActive(true);
                }
            }
            generator.Load_Level(Col, GasCan, enemies, obst1);
            // The first four children of obst1 and STarget are hidden in level mode.
            obst1.transform.GetChild(0).gameObject.SetActive(false);
            obst1.transform.GetChild(1).gameObject.SetActive(false);
            obst1.transform.GetChild(2).gameObject.SetActive(false);
            obst1.transform.GetChild(3).gameObject.SetActive(false);
            STarget.transform.GetChild(0).gameObject.SetActive(false);
            STarget.transform.GetChild(1).gameObject.SetActive(false);
            STarget.transform.GetChild(2).gameObject.SetActive(false);
            STarget.transform.GetChild(3).gameObject.SetActive(false);
            // If LastObstacle is still null after loading, obst1 becomes the last obstacle. Either
            // way, the last obstacle takes sprite sp with its renderer disabled, and Endline moves
            // to its height and becomes its child, so it follows that obstacle.
            if (LastObstacle == null)
            {
                LastObstacle = obst1;
                obst1.GetComponent<SpriteRenderer>().sprite = sp;
                obst1.GetComponent<SpriteRenderer>().enabled = false;
                Endline.gameObject.SetActive(true);
                Endline.transform.position = new Vector3(Endline.transform.position.x, LastObstacle.transform.position.y, LastObstacle.transform.position.z);
                Endline.transform.parent = LastObstacle.transform;
            } else
            {
                LastObstacle.GetComponent<SpriteRenderer>().sprite = sp;
                LastObstacle.GetComponent<SpriteRenderer>().enabled = false;
                Endline.gameObject.SetActive(true);
                Endline.transform.position = new Vector3(Endline.transform.position.x, LastObstacle.transform.position.y, LastObstacle.transform.position.z);
                Endline.transform.parent = LastObstacle.transform;
            }
        }
        else
        {
            // In endless mode the generator receives these references by ref, so the fields may
            // point to different objects afterwards.
            generator.Create_Obstacles(ref obst1, ref enemies, ref Left, ref STarget, ref Right, ref obs, ref GasCan, ref Col);
        }
        // Refreshes the score label after startGame has reset the score to zero.
        UIHandler.instance.SetScoreText ();
    }

    void Update()
    {
        if (pool)
        {
            pool = false;
            moons_pool();
        }
        // Sky scrolling and difficulty changes pause while the ball is stopped.
        if (!Ball.Instance.stop)
        {
            Scroll_Sky();
            Change_Diffculty();
        }
        // A collision flag is kept only while the ball is in its start state. Otherwise it is
        // cleared every frame.
        if (Ball.Instance.Colided && !Ball.Instance.isStart)
            Ball.Instance.Colided = false;
    }
    /// <summary>
    /// Resets the per-run counters, ball settings, camera and sky to their starting values, then
    /// places the starting target and the first obstacle.
    /// </summary>
    public void startGame()
    {
        diffculty = 2;
        upgrade = false;
        Ball.Instance.WaveHit = 0;
        Switch = 0;
        Ball.Instance.win = false;
        GameManager.instance.updateCurrentScore(0);
        ObOffest = 26.5f;
        ObsCount = 0;
        Ball.Shileded = 0;
        Ball.Instance.Push = false;
        Trail.SetActive(false);
        Ball.Instance.Slowness = 13;
        saveData.Instance.currentCoins=0;
        Mode = 0;
        Camera.transform.position = new Vector3(0.3742414f, -21.74419f, -10f);
        obst1.SetActive(true);
        obst2.SetActive(false);
        STarget.transform.position = new Vector2(Xstart, Ystart);
        float moonX = UnityEngine.Random.Range(Left.transform.position.x + 10, Right.transform.position.x - 10);
        Current = STarget.transform.position;
        // Puts obst1 2 units left of Xstart and ObOffest above the target. With the defaults of
        // -2.8 and -8.1 this gives (-4.8, 18.4).
        obst1.transform.position = new Vector2(Xstart-2, Current.y + ObOffest);
        // dx is random, at least 10 units inside the Left and Right markers.
        dx = UnityEngine.Random.Range(Left.transform.position.x + 10, Right.transform.position.x - 10);
        Old = obst1;
        // dy is the midpoint between the target and obst1. Example: -8.1 - ((-8.1 - 18.4) / 2) =
        // 5.15.
        dy = (STarget.transform.position.y - ((STarget.transform.position.y - obst1.transform.position.y) / 2));
        if (first)
        {
            // Moves the Collectable template to (dx, dy) and spawns four active copies 2 units
            // above, below, right and left of it, forming a plus shape.
            Collectable.transform.position = new Vector3(dx, dy, 0);
            inscoin = Instantiate(Collectable, new Vector3(dx, dy + 2, 0), Quaternion.identity);
            inscoin.SetActive(true);
            inscoin = Instantiate(Collectable, new Vector3(dx, dy - 2, 0), Quaternion.identity);
            inscoin.SetActive(true);
            inscoin = Instantiate(Collectable, new Vector3(dx + 2, dy, 0), Quaternion.identity);
            inscoin.SetActive(true);
            inscoin = Instantiate(Collectable, new Vector3(dx - 2, dy, 0), Quaternion.identity);
            inscoin.SetActive(true);
            first = false;
        }
        downfall = 1f;
        GameManager.instance.smallScore = 0;
        saveData.Instance.currentScore = 0;
        Ball.Instance.SpeedUp = 0;
        Ball.Instance.RotateSpeed = 5;
        Ball.Instance.Slowness = 13f;
        Moon_Particle.SetActive(false);
        motion = true;
        Ball.Instance.isStart = true;
        Sky.transform.position = new Vector3(-0.5668107f, -21.63419f, 1);
    }

    /// <summary>
    /// Puts the ball back into play after a death, resets its trail and swing state, and brings the
    /// camera and the current sky panel to it.
    /// </summary>
    public void Revive_Ball()
	{
        UIHandler.instance.PauseButton.gameObject.SetActive(true);
        Debug.Log("LevelManager ReviveBall");
        Ball.Instance.Trail.SetActive(false);
        Ball.Instance.Swinging = false;
        Ball.Instance.Touches = 0;
        ball.gameObject.SetActive(true);
        // In level mode, a ball found above the last obstacle is put 100 units below it. Otherwise
        // only x is reset to 1.3.
        if (GameManager.instance.GameMode == 1 && ball.transform.position.y > LastObstacle.transform.position.y)
        {
            ball.transform.position = new Vector3(1.3f, LastObstacle.transform.position.y - 100, ball.transform.position.z);
        } else {
            ball.transform.position = new Vector3(1.3f, ball.transform.position.y, ball.transform.position.z);
        }
        Ball.Instance.Slowness = 10;
        Camera.transform.position = new Vector3(Camera.transform.position.x, ball.transform.position.y + 5f, Camera.transform.position.z);
        ball.GetComponent<Ball>().offset = new Vector2(0f, 3f);
        Ball_Particle.SetActive(false);
        // Simulate with restart rewinds the trail particles to time zero before Play, so particles
        // from before the death do not reappear.
        Ball.Instance.Trail.GetComponent<ParticleSystem>().Simulate(0, true, true);
        Ball.Instance.Trail.GetComponent<ParticleSystem>().Play();
        Ball.Instance.Trail.gameObject.transform.position = Ball.Instance.gameObject.transform.position;
        Ball.Instance.Trail.SetActive(true);
        Ball.Instance.stop = false;
        Ball.Instance.Push = true;
        // Moves the sky panel named by whichsky to 5 units below the camera, which sits 5 above
        // the ball.
        if (whichsky == 0)
            sky1.transform.position = new Vector3(sky1.transform.position.x, Camera.transform.position.y - 5f, sky1.transform.position.z);
        else
            sky2.transform.position = new Vector3(sky2.transform.position.x, Camera.transform.position.y - 5f, sky2.transform.position.z);
    }

    /// <summary>
    /// Moves Ball.Instance.attached to a random x, ObOffest above Last, makes it the new Last,
    /// spawns four collectables between the old and the new Last, and reskins the moved obstacle.
    /// Last and Ball.Instance.attached must be set before this is called.
    /// </summary>
    void moons_pool()
    {
        // Saves the old Last position before Last is reassigned, for the midpoint below.
        oldv = Last.transform.position;
        Ball.Instance.cLocation = transform.position;
        float moonX = UnityEngine.Random.Range(Left.transform.position.x + 10, Right.transform.position.x - 10);
        // part goes to where the attached obstacle was before it moves.
        part.transform.position = Ball.Instance.attached.transform.position;
        offset = new Vector2(Ball.Instance.cLocation.x - Ball.Instance.Location.x, Ball.Instance.cLocation.y - Ball.Instance.Location.y);
        Ball.Instance.attached.transform.position = new Vector3(moonX, (Last.transform.position.y + ObOffest), Last.transform.position.z);
        Last = Ball.Instance.attached;
        dx = UnityEngine.Random.Range(Left.transform.position.x + 10, Right.transform.position.x - 10);
        // Midpoint between the new and old Last. Example: old y 18.4 and new y 44.9 give dy =
        // 31.65.
        dy = (Last.transform.position.y - ((Last.transform.position.y - oldv.y) / 2));
        // The four copies form a 2×2 square with (dx, dy) as its top-left corner.
        inscoin = Instantiate(Collectable, new Vector3(dx, dy, 0), Quaternion.identity);
        inscoin.SetActive(true);
        inscoin = Instantiate(Collectable, new Vector3(dx + 2, dy, 0), Quaternion.identity);
        inscoin.SetActive(true);
        inscoin = Instantiate(Collectable, new Vector3(dx, dy - 2, 0), Quaternion.identity);
        inscoin.SetActive(true);
        inscoin = Instantiate(Collectable, new Vector3(dx + 2, dy - 2, 0), Quaternion.identity);
        inscoin.SetActive(true);
        firemp = true;
        ObsCount++;
        Obstacle obstacle = Last.GetComponent<Obstacle>();
        Last.transform.GetChild(0).gameObject.SetActive(false);
        Last.transform.GetChild(1).gameObject.SetActive(false);
        Last.transform.GetChild(2).gameObject.SetActive(false);
        Last.transform.GetChild(3).gameObject.SetActive(false);
        // Integer Random.Range excludes its upper bound, so enemyaround runs from 0 up to
        // current_diff - 1.
        obstacle.enemyaround = UnityEngine.Random.Range(0, obstacle.current_diff);
        Last.transform.localScale = ObsScale;
        sprite = Last.GetComponent<SpriteRenderer>();
        CircleCollider2D colr = Last.GetComponent<CircleCollider2D>();
        // Even counts get Moon2, blue set and difchange cleared. Odd counts get Moon1, blue
        // cleared and difchange set. Both use collider radius 0.5.
        if (ObsCount % 2 == 0)
        {
            sprite.sprite = Moon2;
            obstacle.blue = true;
            obstacle.difchange = false;
            colr.radius =  0.5f;
            Last.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            Last.gameObject.transform.GetChild(1).gameObject.SetActive(false);
            Last.gameObject.transform.GetChild(2).gameObject.SetActive(false);
            Last.gameObject.transform.GetChild(3).gameObject.SetActive(false);
        }
        else
        {
            colr.radius = 0.5f;
            obstacle.difchange = true;
            sprite.sprite = Moon1;
            obstacle.blue = false;
        }
    }

    /// <summary>
    /// Two sky panels 58 units apart leapfrog each other around the camera. Both drift down 0.2 per
    /// frame while play is running. When the camera rises above the panel named by whichsky, the
    /// other panel is put 58 above it and whichsky flips. When the camera is more than 58 below the
    /// upper panel, that panel is moved 58 below the other.
    /// </summary>
    void Scroll_Sky()
    {
        if (!Ball.Instance.stop && !UIHandler.instance.gameIsPaused && motion)
        {
            sky1.transform.position = new Vector3(0, sky1.transform.position.y - 0.2f, sky1.transform.position.z);
            sky2.transform.position = new Vector3(0, sky2.transform.position.y - 0.2f, sky2.transform.position.z);
        }
        // Example: with sky1 at y 0, whichsky 0 and the camera at y 0.5, sky2 goes to y 58 and
        // whichsky becomes 1.
        if (Camera.transform.position.y > sky1.transform.position.y && whichsky==0)
        {
            sky2.transform.position = new Vector3(0, sky1.transform.position.y + 58, sky2.transform.position.z);
            whichsky = 1;
        }

        if (Camera.transform.position.y > sky2.transform.position.y && whichsky == 1)
        {
            sky1.transform.position = new Vector3(0, sky2.transform.position.y + 58, sky1.transform.position.z);
            whichsky = 0;
        }

        if (Camera.transform.position.y + 58 < sky2.transform.position.y && whichsky == 0)
        {
            sky2.transform.position = new Vector3(0, sky1.transform.position.y - 58, sky2.transform.position.z);
        }
        if (Camera.transform.position.y + 58 < sky1.transform.position.y && whichsky == 1)
        {
            sky1.transform.position = new Vector3(0, sky2.transform.position.y - 58, sky1.transform.position.z);
        }

        if (Camera.transform.position.y > sky2.transform.position.y && whichsky == 1)
        {
            sky1.transform.position = new Vector3(0, sky2.transform.position.y + 58, sky1.transform.position.z);
            whichsky = 0;
        }
        if (firebp)
        {
            bp.transform.position = new Vector3(bp.transform.position.x, bp.transform.position.y - 0.1f, bp.transform.position.z);
        }
        if (firemp)
        {
            // downfall scales how fast mp sinks. startGame resets it to 1.
            mp.transform.position = new Vector3(mp.transform.position.x, mp.transform.position.y - 0.1f * downfall, mp.transform.position.z);
        }
    }
    /// <summary>
    /// Difficulty rises from 2 to 3 above a score of 40 and from 3 to 4 above 200. The second check
    /// sees the value the first check just set, so a score of 250 moves difficulty from 2 straight
    /// to 4 in one call.
    /// </summary>
    void Change_Diffculty()
    {
        if(saveData.Instance.currentScore > 40 && diffculty == 2)
        {
            diffculty = 3;
        }
        if (saveData.Instance.currentScore > 200 && diffculty == 3)
        {
            diffculty = 4;
        }
    }

    /// <summary>
    /// Hides the pause and shield buttons, then offers a revive unless the ball won. A video revive
    /// is offered whenever a reward video is ready. A coin revive is offered only when
    /// lastCoinsReviveVideo is a multiple of 3 and the player can afford revivePrice. Otherwise the
    /// level ends.
    /// </summary>
    public void ballDied()
    {
        UIHandler.instance.PauseButton.gameObject.SetActive(false);
        UIHandler.instance.shieldButton.gameObject.SetActive(false);
        if (showAds.Instance.rewardVideoStatus() && !Ball.Instance.win)
        {
            saveData.Instance.CurrentScreen = UIHandler.instance.ReviveScreen.name;
            UIHandler.instance.ReviveScreen.SetActive(true);
        } else if (((saveData.Instance.lastCoinsReviveVideo % 3) == 0) && saveData.Instance.mData.revivePrice <= saveData.Instance.mData.TotalCoins && !Ball.Instance.win)
        {
            // The coin-revive counter goes up on the coin path and the end path but not on the
            // video path. Example: from 0, the coin screen can show, then two deaths end the level
            // (1 and 2), and at 3 the coin screen can show again.
            saveData.Instance.lastCoinsReviveVideo += 1;
            // Builds the prompt that includes the revive price.
            UIHandler.instance.coinsReviveText.text = "继续 " + saveData.Instance.mData.revivePrice + " 硬币？";
            saveData.Instance.CurrentScreen = UIHandler.instance.coinsReviveScreen.name;
            UIHandler.instance.coinsReviveScreen.SetActive(true);
        } else
        {
            saveData.Instance.lastCoinsReviveVideo += 1;
            endLevel();
        }
    }

    /// <summary>
    /// Shows the end screen and possibly an ad. When enough games have been played and a reward
    /// video is ready, a video offer is made and the next one is scheduled 4 games later. Otherwise
    /// an interstitial follows when lastInterAdsPlayedGameNumber is a multiple of
    /// numberLevelsShowInterAd and more than 3 games have been played, and in level mode also
    /// maxLevelReached is above 1. The modulo needs numberLevelsShowInterAd to be nonzero.
    /// </summary>
    public void endLevel()
    {
        if (saveData.Instance.mData.gameNumberForVideoOffer <= saveData.Instance.mData.numberOfPlayedGames && showAds.Instance.rewardVideoStatus())
        {
            string offerItem = GameManager.instance.makeVideoOffer();
            Debug.Log("make video offer, item: " + offerItem);
            //wait four more games before the next video offer
            saveData.Instance.mData.gameNumberForVideoOffer = saveData.Instance.mData.numberOfPlayedGames + 4;
            if (offerItem != null)
            {
                UIHandler.instance.showVideoOffer(offerItem);
            }
            else if (saveData.Instance.lastInterAdsPlayedGameNumber % saveData.Instance.mData.numberLevelsShowInterAd == 0)
            {
                if (GameManager.instance.CurrentLevel != null)
                {
                    if (saveData.Instance.mData.maxLevelReached > 1 && saveData.Instance.mData.numberOfPlayedGames > 3)
                    {
                        saveData.Instance.lastInterAdsPlayedGameNumber += 1;
                        UIHandler.instance.endLevel();
                        showAds.Instance.ShowInter();
                    }
                    else
                    {
                        UIHandler.instance.endLevel();
                    }
                }
                else
                {
                    // When the multiple test passes but 3 or fewer games have been played, the
                    // counter stays where it is, so the next ending tests the same value again.
                    if (saveData.Instance.mData.numberOfPlayedGames > 3)
                    {
                        saveData.Instance.lastInterAdsPlayedGameNumber += 1;
                        UIHandler.instance.endLevel();
                        showAds.Instance.ShowInter();
                    }
                    else
                    {
                        UIHandler.instance.endLevel();
                    }
                }
            }
            else
            {
                UIHandler.instance.endLevel();
            }
        }
        else
        {
            if (saveData.Instance.lastInterAdsPlayedGameNumber % saveData.Instance.mData.numberLevelsShowInterAd == 0)
            {
                if (GameManager.instance.CurrentLevel != null)
                {
                    if (saveData.Instance.mData.maxLevelReached > 1 && saveData.Instance.mData.numberOfPlayedGames > 3)
                    {
                        saveData.Instance.lastInterAdsPlayedGameNumber += 1;
                        UIHandler.instance.endLevel();
                        showAds.Instance.ShowInter();
                    }
                    else
                    {
                        UIHandler.instance.endLevel();
                    }
                }
                else
                {
                    if (saveData.Instance.mData.numberOfPlayedGames > 3)
                    {
                        saveData.Instance.lastInterAdsPlayedGameNumber += 1;
                        UIHandler.instance.endLevel();
                        showAds.Instance.ShowInter();
                    }
                    else
                    {
                        UIHandler.instance.endLevel();
                    }
                }
            }
            else
            {
                UIHandler.instance.endLevel();
                // Example with numberLevelsShowInterAd = 3: a counter of 3 shows an ad and becomes
                // 4, then 4 and 5 each advance without an ad, and 6 shows the next ad.
                saveData.Instance.lastInterAdsPlayedGameNumber += 1;
            }
        }
        // The banner is hidden on every path out of endLevel.
        showAds.Instance.showBannerAd(false);
    }
}
