/*
 * Builds a vertical run of moon objects with enemies, coins and cans placed in the gaps between
 * them, saves that layout into GameManager's current level data, and rebuilds a level from that
 * data. Create_Obstacles drives generation: each pass calls Instantiate_Moon to put the next
 * object above the previous one, then Many_Enemy to fill the gap between it and the one before
 * with a pattern chosen from stage. The helpers talk only through LevelManager.instance's Current,
 * Last and Old, which hold the previous position, the newest object and the previous object.
 * Populate_Positions copies what was spawned into parallel lists on CurrentLevel, and Load_Level
 * reads those lists back by shared index to re-instantiate everything.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// A MonoBehaviour whose Start and Update do nothing; all work happens when other code calls
/// Create_Obstacles, Populate_Positions or Load_Level, and each of these expects
/// GameManager.instance and LevelManager.instance to exist.
/// </summary>
public class LevelGenerator : MonoBehaviour
{
    /// <summary>
    /// Number of loop passes in Create_Obstacles, so the number of objects stacked per call; the
    /// pass where i+1 equals level is treated as the last one. With 0 or less nothing is spawned
    /// and only the template children are hidden.
    /// </summary>
    public int level;
    /// <summary>
    /// Scratch coordinates for the current placement in Many_Enemy and One_Enemy; every placement
    /// overwrites them, so they carry nothing from one call to the next.
    /// </summary>
    public float dx, dy, dx2, dy2;
    /// <summary>
    /// Moon clones made by Instantiate_Moon, in spawn order; entry i belongs with MoonType entry i.
    /// </summary>
    List<GameObject> Moons = new List<GameObject>();
    /// <summary>
    /// Every coin cloned by the patterns in Many_Enemy, in spawn order; Populate_Positions saves
    /// their positions.
    /// </summary>
    List<GameObject> Collectable_Coins = new List<GameObject>();
    List<int> EnemyType = new List<int>();
    /// <summary>
    /// Ring count chosen for each moon; it is appended in the same branch that appends to Moons,
    /// which keeps index i of both lists on the same moon, and Populate_Positions depends on that.
    /// </summary>
    List<int> MoonType = new List<int>();
    /// <summary>
    /// Holds both the cans that take a moon's place when stage is above 9 and the cans placed
    /// inside Many_Enemy patterns.
    /// </summary>
    List<GameObject> Collectable_Cans = new List<GameObject>();
    /// <summary>
    /// Drives most choices: moon rings at stages 5 to 7, cans replacing moons above 9, doubled
    /// spacing from 16, and the range of Many_Enemy patterns.
    /// </summary>
    public int stage;
    /// <summary>
    /// Enemies in spawn order; Populate_Positions reads type, position and trigger flag for the
    /// same index i, and Load_Level replaces the list with the enemies it rebuilds.
    /// </summary>
    List<GameObject> Obstacles = new List<GameObject>();

    public GameObject Obst;
    /// <summary>
    /// Most recent coin clone; Load_Level reuses it for every object it instantiates.
    /// </summary>
    public GameObject canins;
    /// <summary>
    /// Prefab for cans; Create_Obstacles overwrites it with its Gas argument before any helper
    /// instantiates from it.
    /// </summary>
    public GameObject Can;
    /// <summary>
    /// Copied from CurrentLevel when one is set, otherwise it keeps its previous value, which
    /// starts at 0; a negative value stops Many_Enemy from running unless GameMode is 0.
    /// </summary>
    private int Diffculty;

    /// <summary>
    /// Vertical distance between stacked objects, read from LevelManager at the start of each
    /// Create_Obstacles call.
    /// </summary>
    private float Obstacle_Offset;
    /// <summary>
    /// The spacing actually passed to Instantiate_Moon: Obstacle_Offset normally, Type2_Offset from
    /// stage 16.
    /// </summary>
    private float Current_Offset;
    /// <summary>
    /// Twice Obstacle_Offset.
    /// </summary>
    private float Type2_Offset;

    /// <summary>
    /// Most recent enemy clone; each pattern reuses it while setting up the enemy just made.
    /// </summary>
    public GameObject insEnemy;
    /// <summary>
    /// Coin prefab, overwritten by Create_Obstacles from its Coin argument.
    /// </summary>
    public GameObject Coins;
    /// <summary>
    /// Most recent can placed by a pattern.
    /// </summary>
    public GameObject can2ins;


    // Start is called before the first frame update
    void Start()
    {

      
        
      
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Stacks level objects upward from obst1, filling each gap with a Many_Enemy pattern, and
    /// appends each stacked object to obs. Left and Right only supply the horizontal bounds through
    /// their BoxCollider2D offsets; Enemy is the enemy prefab, Gas and Coin become the can and coin
    /// prefabs. Most parameters are ref but only read here; obs is the one list the caller gets
    /// back filled. The generator's own lists are never cleared by this method, so a second call
    /// adds to what the first left behind.
    /// </summary>
    public void Create_Obstacles(ref GameObject obst1, ref GameObject Enemy, ref GameObject Left, ref GameObject STarget, ref GameObject Right, ref List<GameObject> obs, ref GameObject Gas, ref GameObject Coin)
    {
        // Both prefab fields must be set before the loop, because Instantiate_Moon reads Can and
        // Many_Enemy reads Can and Coins.
        Can = Gas;
        Coins = Coin;
        Obstacle_Offset = LevelManager.instance.ObOffest;
        // Example: with ObOffest 20 the objects are 20 apart up to stage 15 and 40 apart from
        // stage 16 on.
        Type2_Offset = Obstacle_Offset * 2;

        Current_Offset = Obstacle_Offset;

        if (stage >= 16)
        {
            Current_Offset = Type2_Offset;
        }

        // Without a current level, Diffculty keeps whatever an earlier call or Load_Level stored.
        if (GameManager.instance.CurrentLevel != null)
        {
            Diffculty = GameManager.instance.CurrentLevel.Diffculty;
        }
     


        // LeftPos and RightPos are the world x of each wall collider's centre, transform x plus
        // collider offset x with scale ignored; for example Left at -30 with offset 2 gives -28.
        // The helpers pull these bounds inward by their own margins.
        float LimitX1 = Left.GetComponent<BoxCollider2D>().offset.x;
        float LimitX2 = Right.GetComponent<BoxCollider2D>().offset.x;
        float RightPos= Right.transform.position.x + LimitX2;
        float LeftPos = Left.transform.position.x + LimitX1;
        // Seeds the chain at the template, so the first object lands one spacing above obst1 and
        // each later one one spacing above the object before it.
        LevelManager.instance.Current = obst1.transform.position;
        // Example with obst1 at y 0, spacing 20 and level 3: Instantiate_Moon places objects at y
        // 20, 40 and 60, and a pattern is placed in each gap as it is made.
        for (int i = 0; i < level; i++)
        {
            GameObject moon = null;
           
            // Every pass but the last calls with last false; above stage 9 those passes produce
            // cans instead of moons, so only the final object is a moon.
            if (i+1!=level)
            {
                Instantiate_Moon(ref LeftPos, ref RightPos, ref moon, ref obst1, ref Current_Offset, false);

            }
            else
            {
                Instantiate_Moon(ref LeftPos, ref RightPos, ref moon, ref obst1, ref Current_Offset, true);
            }


            // Patterns are skipped only when Diffculty is negative and GameMode is not 0; with no
            // current level Diffculty is usually 0, so they run.
            if (Diffculty>=0 || GameManager.instance.GameMode==0 )
            {
                // The pattern fills the gap between LevelManager's Old, the object from the
                // previous pass, and Last, the object just placed. On the first pass Old is
                // whatever LevelManager held before this call; if that is null, nothing is placed
                // and Old just moves to the new object.
                Many_Enemy(ref moon, ref Enemy, ref LeftPos, ref RightPos);
            }

            // obs receives whatever Instantiate_Moon produced, which above stage 9 is a can on
            // every pass but the last.
            obs.Add(moon);

            // Makes this object the lower end of the next gap; Many_Enemy already sets the same
            // value, but this line is what moves Old when the difficulty check skipped Many_Enemy.
            LevelManager.instance.Old = moon;
            if (i+1==level)
            {
                // Only in GameMode 1 is the top object recorded as LevelManager's LastObstacle and
                // given the sprite held in LevelManager.sp.
                if (GameManager.instance.GameMode==1)
                {
                    LevelManager.instance.LastObstacle = moon;
                    moon.GetComponent<SpriteRenderer>().sprite=LevelManager.instance.sp;

                }
            }
           
        }
        // Runs after all clones exist, so it changes only the obst1 template and STarget, leaving
        // both with their first four children hidden; each clone already hid its own in
        // Instantiate_Moon. Both objects need at least four children, since Transform.GetChild
        // throws on an index out of range.
        obst1.transform.GetChild(0).gameObject.SetActive(false);
        obst1.transform.GetChild(1).gameObject.SetActive(false);
        obst1.transform.GetChild(2).gameObject.SetActive(false);
        obst1.transform.GetChild(3).gameObject.SetActive(false);
        
        // The same four children are hidden on STarget.
        STarget.transform.GetChild(0).gameObject.SetActive(false);
        STarget.transform.GetChild(1).gameObject.SetActive(false);
        STarget.transform.GetChild(2).gameObject.SetActive(false);
        STarget.transform.GetChild(3).gameObject.SetActive(false);
       
    }

    /// <summary>
    /// Places one object at a random x within the bounds and at Current.y plus off, hands it back
    /// through the ref obs, and advances Current and Last so the next call stacks above it.
    /// LeftPos, RightPos, obst1 and off are passed by ref but only read.
    /// </summary>
    void Instantiate_Moon(ref float LeftPos, ref float RightPos, ref GameObject obs, ref GameObject obst1, ref float off, bool last)
    {
        // Float Random.Range includes both ends, so x falls in [LeftPos+10, RightPos-10]; with
        // LeftPos -28 and RightPos 30 that is [-18, 20].
        float posX = Random.Range(LeftPos + 10, RightPos - 10);


        // Above stage 9, every object but the last is a can cloned from Can; cans get no ring
        // setup and no MoonType entry.
        if (stage>9 && !last)
        {
            obs = Instantiate(Can, new Vector3(posX, LevelManager.instance.Current.y + off, 0f), Quaternion.identity);
            obs.SetActive(true);

        }else
        {
            obs = Instantiate(obst1, new Vector3(posX, LevelManager.instance.Current.y + off, 0f), Quaternion.identity);
            // Gives the first RotateObstacle found on the clone or its children a reference back
            // to the clone itself.
            obs.GetComponentInChildren<RotateObstacle>().Parent = obs;
            int type = 0;
            // Integer Random.Range leaves out its maximum, so this yields -5 to 1; the clamp below
            // turns the negatives into 0, leaving a 1 in 7 chance of one ring at stages 5, 6 and 7
            // and no ring otherwise.
            if (stage > 4 && stage < 8)
            {
                type = Random.Range(-5, 2);
            }
            if (type<0)
            {
                type = 0;
            }
            // MoonType grows only in this branch, and Moons grows only in the matching branch at
            // the end, so the two stay index-aligned.
            MoonType.Add(type);
            // All four rings are hidden first so the switch can enable exactly the first type
            // children; type 0 leaves a bare moon.
            obs.transform.GetChild(0).gameObject.SetActive(false);
            obs.transform.GetChild(1).gameObject.SetActive(false);
            obs.transform.GetChild(2).gameObject.SetActive(false);
            obs.transform.GetChild(3).gameObject.SetActive(false);
            // Type n enables children 0 to n-1, with angles 30, 60, 90 and 120 in that order, so
            // type 3 shows three rings at 30, 60 and 90. Load_Level repeats this table, and any
            // change must be made in both places.
            switch (type)
            {
                case 1:
                    obs.transform.GetChild(0).gameObject.SetActive(true);
                    obs.transform.GetChild(0).gameObject.GetComponent<RotateObstacle>()._angle=30;
                    break;
                case 2:
                    obs.transform.GetChild(0).gameObject.SetActive(true);
                    obs.transform.GetChild(0).gameObject.GetComponent<RotateObstacle>()._angle = 30;
                    obs.transform.GetChild(1).gameObject.SetActive(true);
                    obs.transform.GetChild(1).gameObject.GetComponent<RotateObstacle>()._angle = 60;
                    break;
                case 3:
                    obs.transform.GetChild(0).gameObject.SetActive(true);
                    obs.transform.GetChild(0).gameObject.GetComponent<RotateObstacle>()._angle = 30;
                    obs.transform.GetChild(1).gameObject.SetActive(true);
                    obs.transform.GetChild(1).gameObject.GetComponent<RotateObstacle>()._angle = 60;
                    obs.transform.GetChild(2).gameObject.SetActive(true);
                    obs.transform.GetChild(2).gameObject.GetComponent<RotateObstacle>()._angle = 90;
                    break;
                case 4:
                    obs.transform.GetChild(0).gameObject.SetActive(true);
                    obs.transform.GetChild(0).gameObject.GetComponent<RotateObstacle>()._angle = 30;
                    obs.transform.GetChild(1).gameObject.SetActive(true);
                    obs.transform.GetChild(1).gameObject.GetComponent<RotateObstacle>()._angle = 60;
                    obs.transform.GetChild(2).gameObject.SetActive(true);
                    obs.transform.GetChild(2).gameObject.GetComponent<RotateObstacle>()._angle = 90;
                    obs.transform.GetChild(3).gameObject.SetActive(true);
                    obs.transform.GetChild(3).gameObject.GetComponent<RotateObstacle>()._angle = 120;

                    break;
                default:
                    break;
            }
        }
       


        // Same test as above, so cans go to Collectable_Cans and moons to Moons.
        if (stage>9 && !last)
        {
            Collectable_Cans.Add(obs);
        }else
        {
            Moons.Add(obs);
        }
        // Current sets the height for the next call, and Last becomes the upper end of the gap
        // Many_Enemy fills next.
        LevelManager.instance.Current = obs.transform.position;
        LevelManager.instance.Last = obs;
    }

    /// <summary>
    /// Places a single type-1 enemy halfway between Last and Old at a random x in [LeftPos+10,
    /// RightPos-10], then moves Old to obs; when Old is null it only moves Old.
    /// </summary>
    void One_Enemy(ref GameObject obs, ref GameObject Enemy, ref float  LeftPos, ref float RightPos)
    {

        if (LevelManager.instance.Old != null)
        {
            dx = Random.Range(LeftPos + 10, RightPos - 10);
            // Last.y minus half the difference from Old is the midpoint; with Last at 40 and Old
            // at 20 this is 30.
            dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

            insEnemy = Instantiate(Enemy, new Vector3(dx, dy, 0f), Quaternion.identity);
            insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
            insEnemy.SetActive(true);
            Obstacles.Add(insEnemy);

            
        }
      

        // The object just placed becomes the lower end of the next gap.
        LevelManager.instance.Old = obs;

    }


    /// <summary>
    /// Fills the gap between LevelManager's Last, the newest object, and Old, the previous one,
    /// with a pattern of enemies, coins and cans picked from stage, then moves Old to obs. Every
    /// object spawned is appended to Obstacles, Collectable_Coins or Collectable_Cans, which is
    /// what Populate_Positions later saves. LeftPos and RightPos are passed by ref but only read.
    /// </summary>
    void Many_Enemy(ref GameObject obs, ref GameObject Enemy, ref float LeftPos, ref float RightPos)
    {

        // With no previous object there is no gap to fill, so nothing is placed, but Old is still
        // set at the end.
        if (LevelManager.instance.Old != null)
        {
            // Every case sets dx and dy again before using them, so these first values never reach
            // a spawn.
            dx = Random.Range(LeftPos+3, RightPos-15);
            dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

            // pat ends up as the largest pattern allowed and minPat as the smallest; both stay 0
            // for stages the ranges below don't match, such as 0 or negative stages.
            int pat = 0;
            int minPat = 0;

            // Stage ranges give these inclusive pattern ranges: 4 to 6 gives 0-1, 7 to 9 gives
            // 0-2, 10 gives 0-1, 11 to 13 gives 0-3, 14 to 16 gives 0-7, 17 to 19 gives 10-15, 20
            // to 23 gives 16-18, 24 and 25 give 16-19, and 26 and above give 16-20.
            if (stage>3 && stage<7)
            {
                pat = 1;
            }
            if (stage >= 7 && stage <= 9)
            {
                pat = 2;
            }
            if (stage == 10)
            {
                pat = 1;
            }
            if (stage>10 && stage < 14)
            {
                pat = 3;
            }

            if (stage >= 14 && stage < 17)
            {
                pat = 7;
            }

            if (stage >=17 && stage <=19)
            {
                minPat = 10;
                pat = 15;
            }


            if (stage >19 && stage<24)
            {
                minPat = 16;
                pat =18;
            }
            if (stage >= 24 && stage < 26)
            {
                minPat = 16;
                pat = 19;
            }
            if (stage >= 26)
            {
                minPat = 16;
                pat = 20;
            }

            // Integer Random.Range leaves out its maximum, so adding 1 makes pat inclusive; stage
            // 12 rolls 0 to 3 and stage 22 rolls 16 to 18.
            pat = Random.Range(minPat, pat + 1);

            // These overrides come after the roll, so stages 1 and 2 always get pattern 0 and
            // stage 3 always gets pattern 1.
            if (stage==1)
            {
                pat = 0;
            }
            else if (stage == 3)
            {
                pat = 1;
            }
            else if (stage == 2)
            {
                pat = 0;
            }

            // Rows are placed at fractions of the gap measured down from Last toward Old: /2 is
            // the midpoint, /3 a third of the way down, *3/4 three quarters down. With Last at 40
            // and Old at 20 these give 30, about 33.33 and 25. Coin blocks sit 4 and 6 below the
            // last row set.
            switch (pat)
            {
                case 0:
                    // Pattern 0 is coins only: a 2 by 2 block around the midpoint.
                    dx = Random.Range(LeftPos + 10, RightPos - 10);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

                    canins = Instantiate(Coins, new Vector3(dx, dy, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    // The block's coins are 2 apart on both axes: (dx, dy), (dx+2, dy), (dx, dy-2)
                    // and (dx+2, dy-2).
                    canins = Instantiate(Coins, new Vector3(dx + 2, dy, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 2, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 2, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);
                    break;


                // Pattern 1: one enemy at the midpoint and a coin block beneath it.
                case 1:
                    dx = Random.Range(LeftPos + 10, RightPos - 10);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

                    insEnemy = Instantiate(Enemy, new Vector3(dx, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    // Stages above 5 that reach this pattern, 6 and 10 under the ranges above, get
                    // Enemy_Type 2; stages 3 to 5 get type 1.
                    if (stage>5)
                    {
                        insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 2;
                    }
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    // The coin x is rolled again in [LeftPos+15, RightPos-10], so the block lines
                    // up with the enemy only by chance; its rows sit 4 and 6 below the enemy row.
                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    break;


               
                // Pattern 2: two enemies 3 apart at dx+3 and dx+6 on the midpoint, then a coin
                // block.
                case 2:


                    dx = Random.Range(LeftPos + 10, RightPos - 15);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    // Above stage 5 the enemy becomes type 2 with dirx 1, and its CircleCollider2D
                    // is cached in colider and made a trigger; Populate_Positions records that
                    // flag in EnemyTrigger.
                    if (stage>5)
                    {
                        insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 2;
                        insEnemy.GetComponent<RotateObstacle>().dirx = 1;
                        insEnemy.GetComponent<RotateObstacle>().colider = insEnemy.GetComponent<CircleCollider2D>();
                        insEnemy.GetComponent<RotateObstacle>().colider.isTrigger = true;
                    }



                    // The second enemy gets the same stage check and setup as the first.
                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    if (stage > 5)
                    {
                        insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 2;
                        insEnemy.GetComponent<RotateObstacle>().dirx = 1;
                        insEnemy.GetComponent<RotateObstacle>().colider = insEnemy.GetComponent<CircleCollider2D>();
                        insEnemy.GetComponent<RotateObstacle>().colider.isTrigger = true;
                    }

                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    break;


                // Pattern 3: two type-1 enemies 9 apart at dx+3 and dx+12, then a coin block.
                case 3:


                    dx = Random.Range(LeftPos + 10, RightPos - 15);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 12, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    break;






                // Pattern 4: four enemies 3 apart from dx+3 to dx+12, with no coins; dx runs from
                // LeftPos to RightPos-15, so the rightmost enemy stays at or left of RightPos-3.
                case 4:

                    dx = Random.Range(LeftPos, RightPos - 15);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 9, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 12, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);
                    break;

                // Pattern 5: a lone enemy at dx+3, then three 3 apart at dx+12, dx+15 and dx+18,
                // with dx in [LeftPos+15, RightPos-10].
                case 5:


                    dx = Random.Range(LeftPos + 15, RightPos - 10);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 12, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 15, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 18, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);



                    // The coin x range here starts at LeftPos itself rather than LeftPos+15.
                    dx = Random.Range(LeftPos, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    break;

                // Pattern 6: three enemies 3 apart at dx+3 to dx+9 and one more at dx+18; dx is at
                // most RightPos-20, so the last enemy is at most RightPos-2.
                case 6:

                    dx = Random.Range(LeftPos, RightPos - 20);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 9, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 18, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);



                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    break;

                // Pattern 7: two pairs, at dx+3 and dx+12 and at dx+27 and dx+30, with a 15-unit
                // gap between the pairs; dx is at most RightPos-35, so the last enemy is at most
                // RightPos-5.
                case 7:

                    dx = Random.Range(LeftPos, RightPos - 35);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 12, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 27, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 30, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);



                    break;

                // Pattern 8: two triplets 3 apart, dx+3 to dx+9 and dx+18 to dx+24; dx is at most
                // RightPos-30, keeping the last enemy at most RightPos-6.
                case 8:

                    dx = Random.Range(LeftPos, RightPos - 30);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 9, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 18, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 21, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 24, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    break;

                // Pattern 9: two groups of four enemies 3 apart, dx+3 to dx+12 and dx+21 to dx+30,
                // with a 9-unit gap between them; dx is at most RightPos-38, so the rightmost is
                // at most RightPos-8.
                case 9:

                    dx = Random.Range(LeftPos, RightPos - 38);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 9, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 12, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 21, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 24, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 27, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 30, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);



                    break;


                // Pattern 10 uses three rows; the top one, a third of the way down from Last,
                // repeats pattern 9's eight-enemy layout.
                case 10:


                    dx = Random.Range(LeftPos + 10, RightPos - 15);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 3;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 9, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 12, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 21, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 24, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 27, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 30, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    // The middle row at the midpoint rolls a new dx: an enemy at dx+3, a can at
                    // dx+7 and an enemy at dx+12.
                    dx = Random.Range(LeftPos + 10, RightPos - 15);

                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;



                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    can2ins = Instantiate(Can, new Vector3(dx + 7, dy, 0f), Quaternion.identity);
                    can2ins.SetActive(true);
                    Collectable_Cans.Add(can2ins);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 12, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    // The lowest row, three quarters of the way down, has two enemies at dx+3 and
                    // dx+6; the coin block then hangs 4 and 6 below this row, the nearest to Old.
                    dx = Random.Range(LeftPos + 10, RightPos - 15);

                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) * 3 / 4;



                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    break;


                // Pattern 11: two enemies on the one-third row, a lone can on the midpoint, and a
                // coin block under the three-quarter line with no enemies there.
                case 11:


                    dx = Random.Range(LeftPos + 10, RightPos - 15);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 3;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    dx = Random.Range(LeftPos + 10, RightPos - 15);

                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;



                    can2ins = Instantiate(Can, new Vector3(dx + 7, dy, 0f), Quaternion.identity);
                    can2ins.SetActive(true);
                    Collectable_Cans.Add(can2ins);



                    // dy moves to the three-quarter line before the coins are placed, so the coin
                    // block sits below that line and not below the can.
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) * 3 / 4;

                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    break;


                // Pattern 12: two enemies on the one-third row, a can on the midpoint and two more
                // enemies on the three-quarter row, each row with its own random dx, then a coin
                // block under the lowest row.
                case 12:


                    dx = Random.Range(LeftPos + 10, RightPos - 15);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 3;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    dx = Random.Range(LeftPos + 10, RightPos - 15);

                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;



                    can2ins = Instantiate(Can, new Vector3(dx + 7, dy, 0f), Quaternion.identity);
                    can2ins.SetActive(true);
                    Collectable_Cans.Add(can2ins);

                    dx = Random.Range(LeftPos + 10, RightPos - 15);

                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) * 3 / 4;



                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    break;


                // Pattern 13: rows of three enemies 9 apart, at dx+3, dx+12 and dx+21, on the
                // one-third and three-quarter lines, with a can on the midpoint between them; the
                // top row's dx is at most RightPos-21.
                case 13:

                    dx = Random.Range(LeftPos + 10, RightPos - 21);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 3;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 12, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 21, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    dx = Random.Range(LeftPos + 10, RightPos - 15);

                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;



                    can2ins = Instantiate(Can, new Vector3(dx + 7, dy, 0f), Quaternion.identity);
                    can2ins.SetActive(true);
                    Collectable_Cans.Add(can2ins);


                    dx = Random.Range(LeftPos + 10, RightPos - 15);

                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) * 3 / 4;



                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 12, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 21, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);
                    break;

                // Pattern 14: two enemies on the one-third row, a can on the midpoint, then a
                // longer row on the three-quarter line.
                case 14:


                    dx = Random.Range(LeftPos + 10, RightPos - 15);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 3;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    dx = Random.Range(LeftPos + 10, RightPos - 15);

                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;



                    can2ins = Instantiate(Can, new Vector3(dx + 7, dy, 0f), Quaternion.identity);
                    can2ins.SetActive(true);
                    Collectable_Cans.Add(can2ins);

                    dx = Random.Range(LeftPos + 10, RightPos - 15);

                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) * 3 / 4;



                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);



                    // The lower row ends with two groups of three, dx+3 to dx+9 and dx+24 to
                    // dx+30, 15 units apart.
                    insEnemy = Instantiate(Enemy, new Vector3(dx + 9, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 24, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 27, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 30, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);
                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);
                    break;

                // Pattern 15: six enemies on the one-third row in two groups of three, dx+3 to
                // dx+9 and dx+24 to dx+30, a can offset on the midpoint, and four enemies on the
                // three-quarter row at dx+3, dx+12, dx+27 and dx+30.
                case 15:


                    dx = Random.Range(LeftPos + 10, RightPos - 15);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 3;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 9, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);



                    insEnemy = Instantiate(Enemy, new Vector3(dx + 24, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 27, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 30, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    dx = Random.Range(LeftPos + 10, RightPos - 15);

                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;



                    can2ins = Instantiate(Can, new Vector3(dx + 7, dy, 0f), Quaternion.identity);


                    dx = Random.Range(LeftPos + 10, RightPos - 15);

                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) * 3 / 4;



                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 12, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 27, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 30, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);
                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    break;

                // Pattern 16: one type-3 enemy at dx itself with a can 4 units to its right, x in
                // [LeftPos, RightPos-10], then a coin block.
                case 16:
                    dx = Random.Range(LeftPos , RightPos  - 10);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

                    insEnemy = Instantiate(Enemy, new Vector3(dx , dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 3;

                    can2ins = Instantiate(Can, new Vector3(dx+4, dy, 0f), Quaternion.identity);
                      can2ins.SetActive(true);
                     Collectable_Cans.Add(can2ins);

                    // The enemy's type is set before it is activated and recorded, even though the
                    // can is listed first.
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);



                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                   

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);






                    break;

                // Pattern 17: two type-3 enemies at dx+3 and dx+6 with a can at dx+4 between them;
                // both have their CircleCollider2D cached in colider and made a trigger.
                case 17:


                    dx = Random.Range(LeftPos + 10, RightPos - 15);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 3;
                    insEnemy.GetComponent<RotateObstacle>().colider = insEnemy.GetComponent<CircleCollider2D>();
                    insEnemy.GetComponent<RotateObstacle>().colider.isTrigger = true;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);



                  
                    can2ins = Instantiate(Can, new Vector3(dx + 4, dy, 0f), Quaternion.identity);
                    can2ins.SetActive(true);
                    Collectable_Cans.Add(can2ins);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 3;
                    insEnemy.GetComponent<RotateObstacle>().colider = insEnemy.GetComponent<CircleCollider2D>();
                    insEnemy.GetComponent<RotateObstacle>().colider.isTrigger = true;








                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);
                    // The second enemy is activated and listed only after the coins; since coins
                    // go to a different list, it still comes right after the first enemy in
                    // Obstacles.
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    break;

                // Pattern 18: two type-3 enemies at dx+3 and dx+12 with a can at dx+6 between
                // them, then a coin block.
                case 18:


                    dx = Random.Range(LeftPos + 10, RightPos - 15);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 3;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);



                    insEnemy = Instantiate(Enemy, new Vector3(dx + 12, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 3;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    can2ins = Instantiate(Can, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    can2ins.SetActive(true);
                    Collectable_Cans.Add(can2ins);
                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);
                    break;

                // Pattern 19: ten type-1 enemies every 3 units from dx+3 to dx+30 along the
                // midpoint.
                case 19:

                    dx = Random.Range(LeftPos + 10, RightPos - 15);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);
                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 9, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 12, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 15, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 18, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 21, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 24, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 27, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);


                    insEnemy = Instantiate(Enemy, new Vector3(dx + 30, dy, 0f), Quaternion.identity);
                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 1;
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);






                    // dy moves up to the one-third line but dx is kept, so the can at dx+7 sits
                    // above the enemy row between the enemies at dx+6 and dx+9. With Last at 40
                    // and Old at 20, the can is at about 33.33, the coins at about 29.33 and
                    // 27.33, and the enemy row at 30.
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 3;





                    can2ins = Instantiate(Can, new Vector3(dx + 7, dy, 0f), Quaternion.identity);
                    can2ins.SetActive(true);
                    Collectable_Cans.Add(can2ins);






                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);
                    break;

                // Pattern 20: two type-4 enemies at dx+3 and dx+6, with dirx 1 and -1 and trigger
                // colliders, then a coin block.
                case 20:




                    dx = Random.Range(LeftPos + 10, RightPos - 15);
                    dy = LevelManager.instance.Last.transform.position.y - (LevelManager.instance.Last.transform.position.y - LevelManager.instance.Old.transform.position.y) / 2;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 3, dy, 0f), Quaternion.identity);

                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 4;

                    insEnemy.GetComponent<RotateObstacle>().dirx = 1;
                    insEnemy.GetComponent<RotateObstacle>().colider = insEnemy.GetComponent<CircleCollider2D>();
                    insEnemy.GetComponent<RotateObstacle>().colider.isTrigger = true;

                    insEnemy = Instantiate(Enemy, new Vector3(dx + 6, dy, 0f), Quaternion.identity);
                    insEnemy.SetActive(true);
                    Obstacles.Add(insEnemy);

                    insEnemy.GetComponent<RotateObstacle>().Enemy_Type = 4;

                    insEnemy.GetComponent<RotateObstacle>().dirx = -1;
                    insEnemy.GetComponent<RotateObstacle>().colider = insEnemy.GetComponent<CircleCollider2D>();
                    insEnemy.GetComponent<RotateObstacle>().colider.isTrigger = true;



                    


        






                    dx = Random.Range(LeftPos + 15, RightPos - 10);

                    canins = Instantiate(Coins, new Vector3(dx, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);

                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 4, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);


                    canins = Instantiate(Coins, new Vector3(dx + 2, dy - 6, 0f), Quaternion.identity);
                    canins.SetActive(true);
                    Collectable_Coins.Add(canins);
                    break;


                // Pattern numbers outside 0 to 20 place nothing, but Old still advances below.
                default:
                    break;
            }

        }



        // Runs whether or not anything was placed, so the next call measures its gap from obs.
        LevelManager.instance.Old = obs;

    }

    /// <summary>
    /// Writes the generated layout into GameManager.instance.CurrentLevel, which must be non-null;
    /// call it after generation, because it reads the generator's lists as they stand.
    /// </summary>
    public void Populate_Positions()
    {
        // Logs how many coins were generated.
        Debug.Log("Coins Scale "+Collectable_Coins.Count);
        // Moon_Type, Obstacles, Collectable_Cans, Collectable_Coins and EnemyTrigger are replaced
        // with empty lists. Obstacle_Type and Moons are not created here, so they must already
        // exist, and new entries are appended after whatever they hold.
        GameManager.instance.CurrentLevel.Moon_Type = new List<int>();
        GameManager.instance.CurrentLevel.Moon_Type = new List<int>();
        GameManager.instance.CurrentLevel.Obstacles = new List<Vector3>();

        GameManager.instance.CurrentLevel.Collectable_Cans = new List<Vector3>();

        GameManager.instance.CurrentLevel.Collectable_Coins = new List<Vector3>();
        GameManager.instance.CurrentLevel.EnemyTrigger = new List<bool>();
        Save_Level();

        // Indexes MoonType with the Moons count, which works because the two lists grow together
        // in Instantiate_Moon.
        for (int i = 0; i < Moons.Count; i++)
        {
            GameManager.instance.CurrentLevel.Moon_Type.Add(MoonType[i]);

        }

        // Obstacle_Type, Obstacles and EnemyTrigger are all filled from the generator's Obstacles
        // list in the same order, so index i describes one enemy in all three; Load_Level reads
        // them by that shared index.
        for (int i = 0; i < Obstacles.Count; i++)
        {
            GameManager.instance.CurrentLevel.Obstacle_Type.Add (Obstacles[i].GetComponent<RotateObstacle>().Enemy_Type);

        }
        for (int i = 0; i < Moons.Count; i++)
        {
            // Positions are read when this runs, not when the objects spawned, so anything that
            // has moved since is saved where it is now.
            GameManager.instance.CurrentLevel.Moons.Add(Moons[i].gameObject.transform.position);

        }
        for (int i = 0; i < Obstacles.Count; i++)
        {
            GameManager.instance.CurrentLevel.Obstacles.Add(Obstacles[i].gameObject.transform.position);
            
        }
        for (int i = 0; i < Obstacles.Count; i++)
        {
            // Reads each enemy's collider directly, so enemies whose trigger flag no pattern
            // changed save the prefab's value.
            GameManager.instance.CurrentLevel.EnemyTrigger.Add(Obstacles[i].GetComponent<CircleCollider2D>().isTrigger);

        }
        // Cans from both sources, moon replacements and patterns, are saved together.
        for (int i = 0; i < Collectable_Cans.Count; i++)
        {
            GameManager.instance.CurrentLevel.Collectable_Cans.Add(Collectable_Cans[i].transform.position);
        }

        // One entry per coin, in spawn order.
        for (int i = 0; i < Collectable_Coins.Count; i++)
        {
            GameManager.instance.CurrentLevel.Collectable_Coins.Add(Collectable_Coins[i].transform.position);
        }
    }

    public void Save_Level()
    {
    }

    /// <summary>
    /// Rebuilds a saved level from CurrentLevel with the given prefabs: coins, cans, enemies with
    /// their type and trigger flag, then moons with their rings. Only the Diffculty copy checks
    /// CurrentLevel for null; every loop below reads it directly, so it must be set. Loaded coins
    /// and cans are not added to any list.
    /// </summary>
    public void Load_Level(GameObject coin, GameObject can , GameObject obstacle, GameObject moon)
    {
        if (GameManager.instance.CurrentLevel != null)
        {
            Diffculty = GameManager.instance.CurrentLevel.Diffculty;
        }
        // Obstacles now holds only the enemies loaded here; Moons, MoonType and the coin and can
        // lists keep what they held.
        Obstacles = new List<GameObject>();
        for (int i = 0; i < GameManager.instance.CurrentLevel.Collectable_Coins.Count; i++)
        {
            // Each coin goes to its saved position with no rotation; canins is reused as a scratch
            // reference for every object in this method.
            canins = Instantiate(coin, GameManager.instance.CurrentLevel.Collectable_Coins[i], Quaternion.identity);
            canins.SetActive(true);
           
        }

        for (int i = 0; i < GameManager.instance.CurrentLevel.Collectable_Cans.Count; i++)
        {
            canins = Instantiate(can, GameManager.instance.CurrentLevel.Collectable_Cans[i], Quaternion.identity);
            canins.SetActive(true);

        }

        for (int i = 0; i < GameManager.instance.CurrentLevel.Obstacles.Count; i++)
        {
            canins = Instantiate(obstacle, GameManager.instance.CurrentLevel.Obstacles[i], Quaternion.identity);
            // Reads the type from the same index as the position, so Obstacle_Type must be at
            // least as long as Obstacles.
            canins.GetComponent<RotateObstacle>().Enemy_Type = GameManager.instance.CurrentLevel.Obstacle_Type[i];
            // When EnemyTrigger has no entry at index i, for example because it is shorter than
            // Obstacles, the list indexer throws and the catch makes the collider solid with
            // isTrigger false.
            try 
            {
               

                canins.GetComponent<CircleCollider2D>().isTrigger= GameManager.instance.CurrentLevel.EnemyTrigger[i];
            }
            catch
            {
                
                canins.GetComponent<CircleCollider2D>().isTrigger = false;
            }
            
            canins.SetActive(true);
            Obstacles.Add(canins);

        }
        for (int i = 0; i < GameManager.instance.CurrentLevel.Moons.Count; i++)
        {
            canins = Instantiate(moon, GameManager.instance.CurrentLevel.Moons[i], Quaternion.identity);
            
          
            canins.SetActive(true);
            // All rings are hidden before the saved type turns the first n back on, the same as in
            // Instantiate_Moon.
            canins.transform.GetChild(0).gameObject.SetActive(false);
            canins.transform.GetChild(1).gameObject.SetActive(false);
            canins.transform.GetChild(2).gameObject.SetActive(false);
            canins.transform.GetChild(3).gameObject.SetActive(false);

            int type = 0;
            // A missing Moon_Type entry is logged with its index and the moon stays bare as type
            // 0.
            try {
                type = GameManager.instance.CurrentLevel.Moon_Type[i];
            }
            catch { Debug.Log("Out At" + i); }
             
            // Same ring table as Instantiate_Moon: type n enables children 0 to n-1 at 30, 60, 90
            // and 120 degrees.
            switch (type)
            {
                case 1:
                    canins.transform.GetChild(0).gameObject.SetActive(true);
                    canins.transform.GetChild(0).gameObject.GetComponent<RotateObstacle>()._angle = 30;
                    break;
                case 2:
                    canins.transform.GetChild(0).gameObject.SetActive(true);
                    canins.transform.GetChild(0).gameObject.GetComponent<RotateObstacle>()._angle = 30;
                    canins.transform.GetChild(1).gameObject.SetActive(true);
                    canins.transform.GetChild(1).gameObject.GetComponent<RotateObstacle>()._angle = 60;
                    break;
                case 3:
                    canins.transform.GetChild(0).gameObject.SetActive(true);
                    canins.transform.GetChild(0).gameObject.GetComponent<RotateObstacle>()._angle = 30;
                    canins.transform.GetChild(1).gameObject.SetActive(true);
                    canins.transform.GetChild(1).gameObject.GetComponent<RotateObstacle>()._angle = 60;
                    canins.transform.GetChild(2).gameObject.SetActive(true);
                    canins.transform.GetChild(2).gameObject.GetComponent<RotateObstacle>()._angle = 90;
                    break;
                case 4:
                    canins.transform.GetChild(0).gameObject.SetActive(true);
                    canins.transform.GetChild(0).gameObject.GetComponent<RotateObstacle>()._angle = 30;
                    canins.transform.GetChild(1).gameObject.SetActive(true);
                    canins.transform.GetChild(1).gameObject.GetComponent<RotateObstacle>()._angle = 60;
                    canins.transform.GetChild(2).gameObject.SetActive(true);
                    canins.transform.GetChild(2).gameObject.GetComponent<RotateObstacle>()._angle = 90;
                    canins.transform.GetChild(3).gameObject.SetActive(true);
                    canins.transform.GetChild(3).gameObject.GetComponent<RotateObstacle>()._angle = 120;

                    break;
                default:
                    break;
            }


            // Only the last saved moon, and only in GameMode 1, becomes LastObstacle and gets the
            // sprite held in LevelManager.sp; unlike Create_Obstacles, this path also points
            // Current and Last at it, so a later Instantiate_Moon would stack above it.
            if (i+1==GameManager.instance.CurrentLevel.Moons.Count)
            {

                if (GameManager.instance.GameMode==1)
                {
                    LevelManager.instance.LastObstacle = canins;
                    LevelManager.instance.Current = canins.transform.position;
                    LevelManager.instance.Last = canins;

                    canins.GetComponent<SpriteRenderer>().sprite = LevelManager.instance.sp;
                }
              
            }

        }


    }
}
