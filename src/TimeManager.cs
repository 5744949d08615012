/*
 * Runs the level countdown and grades the finish. Awake shows or hides the timer box from the
 * static canCalculateTime and loads the level's limit into the static maxTime. Update counts down
 * while GameManager keeps isTimerPaused false and calls GameManager.timesUpNow at zero.
 * givingStars grades the remaining time, and the cash helpers keep GameManager.PLAYER_CASH in step
 * with PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TimeManager : MonoBehaviour {

    public CymeVoStudio mCymeVo;
    public GameManager mGameManager;
    public Text timeText;
    public GameObject timeBox;

    /// <summary>
    /// Static and shared with GameManager, which sets it true while objectives or the pause menu
    /// show and false when play resumes.
    /// </summary>
    public static bool isTimerPaused = true;

    public static bool canCalculateTime = true;

    public static float maxTime = 120f;

    private string str;

	// Use this for initialization
	void Awake () {
        if(canCalculateTime == false)
        {
            timeBox.SetActive(false);
        }else
        {
            timeBox.SetActive(true);
        }
        maxTime = mCymeVo.levelTimes[PlayerPositionManager.currentLevel];
	}

    void Start()
    {

    }

    //update player cash on each level complition
    public void updatePlayerCash( int cashEarnd)
    {
        GameManager.PLAYER_CASH += cashEarnd;
        PlayerPrefs.SetInt("playerCash", GameManager.PLAYER_CASH);
    }

    public void setPlayerCash()
    {
        GameManager.PLAYER_CASH = PlayerPrefs.GetInt("playerCash");
    }

	// Update is called once per frame
	void Update () {
        if(isTimerPaused == false && canCalculateTime)
        {
            maxTime -= Time.deltaTime;
            timeText.text =  timeFormater(maxTime);
            // Once maxTime reaches zero, this branch runs on every later frame while the timer
            // stays unpaused.
            if(maxTime <= 0)
            {
                mGameManager.timesUpNow();
                timeText.text = "Time's UP";
            }
        }
	}

    public void EnableTimeCalculation(bool value){
        canCalculateTime = value;
    }

    public int givingStars()
    {
        int stars = 0;
        // With a limit of 120, half is 60: 70 seconds left gives 3 stars, 45 gives 2 and 15 gives
        // 1. The 20-second cut-off does not scale with the limit.
        float halfTime = mCymeVo.levelTimes[PlayerPositionManager.currentLevel] / 2f;
        
        if (maxTime > halfTime)
        {
            stars = 3;
        }else if (maxTime <= halfTime && maxTime > 20)
        {
            stars = 2;
        }else 
        {
            stars = 1;
        }
        return stars;
    }

    //change the text to time format 00:00:00
    string timeFormater(float time)
    {
        // For example, 75.4 seconds formats as 00:01:15.
        TimeSpan tSpan = TimeSpan.FromSeconds(time);
        str = string.Format("{0:D2}:{1:D2}:{2:D2}", tSpan.Hours, tSpan.Minutes, tSpan.Seconds);
        return str;
    }

}
