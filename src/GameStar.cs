/*
 * Drains three star sprites one after another as level time passes, reading the thresholds and
 * used time from the shared GameManager every frame. The state field picks the draining sprite:
 * star3 until the three-star time, star2 until the two-star time, star1 until timeout; state 4
 * stops all updates.
 */
using UnityEngine;

public class GameStar : MonoBehaviour {

	
	public  UISprite star1;
	public  UISprite star2;
	public  UISprite star3;
	
	
	private GameManager gameManager;
    private int state = 1;      //星星的状态

    // Use this for initialization
    void Start () {
		gameManager = GameManager.sharedInstance;
    }
	
	// Update is called once per frame
	void Update () {

        float n = gameManager.levelStarTime.threeStarTime ;
        float t = gameManager.levelStarTime.twoStarTime;
        float h = gameManager.levelStarTime.timeOutTime;
        if (state == 1)
        {
            star3.fillAmount = (n - gameManager.usedTime) / n;
            // The fill can drop below zero on the frame the threshold is crossed, so it is clamped
            // before moving to the next star.
            if (star3.fillAmount <= 0)
            {
                star3.fillAmount = 0;
                state = 2;
            }
        }
        else if (state == 2)
        {
            // Equals (t - usedTime) / (t - n); with n = 30, t = 60 and usedTime = 45 this gives 15
            // / 30 = 0.5.
            star2.fillAmount = (t - n - (gameManager.usedTime - n)) / (t - n);
            if (star2.fillAmount <= 0)
            {
                star2.fillAmount = 0;
                state = 3;
            }
        }
        else if (state == 3)
        {
            star1.fillAmount = (h - t - (gameManager.usedTime - t)) / (h - t);
            if (star1.fillAmount <= 0)
            {
                star1.fillAmount = 0;
                state = 4;
            }
        }
	}
}
