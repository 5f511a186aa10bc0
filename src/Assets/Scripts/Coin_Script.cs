/*
 * Drifts coins and cans down by 0.1 × LevelManager.downfall per frame while motion is on, spins
 * them, removes them below Colider, and handles player pickup.
 */
using UnityEngine;

public class Coin_Script : MonoBehaviour {

    public GameObject Colider;
    public Vector3    Position;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (Ball.Instance.stop == false && !UIHandler.instance.gameIsPaused)
        {
            if (LevelManager.instance.motion == true)
            {
                if (Ball.Instance.Push == false)
                {
                    // Both branches apply the same drift, so the ball's flight state doesn't
                    // change the speed.
                    this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - 0.1f * LevelManager.instance.downfall, this.transform.position.z);
                }
                else
                {
                    this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - 0.1f * LevelManager.instance.downfall, this.transform.position.z);
                }
            }
            this.transform.Rotate(0f, 3f, 0f);

            // More than 5 units below Colider, the object is removed unless the ball is attached
            // to it; the object LevelManager.Col refers to is only deactivated.
            if (this.transform.position.y < Colider.transform.position.y - 5
                && this.gameObject != Ball.Instance.attached)
            {
                if (this.gameObject != LevelManager.instance.Col)
                    Destroy(this.gameObject);
                else
                    this.gameObject.SetActive(false);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        
        // A coin adds one collected coin, or two when lockOfDoubleCoins is set; a "can" is only
        // removed here, while Ball restores its own scale.
        if (col.gameObject.tag == "Player" && this.gameObject.tag == "coin")
        {
            audioManager.Instance.playCoinSound();
            // if we have the lock of "doubling coins" should multiply
            if(saveData.Instance.mData.lockOfDoubleCoins)
                 GameManager.instance.increaseCollectedCoins(2);
            else
                GameManager.instance.increaseCollectedCoins(1);

            this.gameObject.SetActive(false);
            if (this.gameObject != LevelManager.instance.Col)
                Destroy(this.gameObject);
        }
        else if (col.gameObject.tag == "Player" && this.gameObject.tag == "can")
        {
            this.gameObject.SetActive(false);
            if (this.gameObject != LevelManager.instance.Col)
                Destroy(this.gameObject);
        }
    }
}
