/*
 * Runs a level's session: objective intro, pause, time-out, failure and completion.
 * PlayerPositionManager calls showObjectives once the player is placed, and hideObjective then
 * resumes play through Time.timeScale and the static TimeManager.isTimerPaused flag. On completion
 * it pays cash, takes stars from TimeManager, writes stars and the next level's unlock flag to
 * PlayerPrefs and shows an ad. nextLevel advances the static PlayerPositionManager.currentLevel
 * and reloads through the "loading" scene. Time.timeScale is 0.1 behind the pause, time-out and
 * failure menus, 0 during the first-level tutorial, 0.3 after an opponent wins and 1 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour {

    private Kaizen mAdsManager;
    public CymeVoStudio mCymeVo;

    /// <summary>
    /// Only the first GameManager to wake is stored; a later one leaves this unchanged.
    /// </summary>
    public static GameManager instance = null;

    public CameraManager camManager;

    public AudioSource mAudioSource;

    //Buttons------
    public GameObject controlButtons;

    //next WayPoint---
    public GameObject nextWayPointObjective;

    //congratulation texts for the next objective
    public string[] congratText;

    //Sounds-------
    public AudioClip bgMusic;
    public AudioClip levelCompleteSound;
    public AudioClip levelFailedSound;

    //Stars On------

    //Hold The value of stars 
    private int starsRecieved;
    public GameObject[] onStars;
    public TimeManager mTimeManager;

	//variable for banner adverts
    public static int isBannerCalled;
    /// <summary>
    /// Set on level completion; oppnentWon checks it so that an opponent finishing afterwards does
    /// not slow time.
    /// </summary>
    private bool isPlayerReached;

    public bool isObjectiveOK;
    public PlayerPositionManager mPlayerPosManager;

    //Total Cash Earend--------
    public Text cashEarn;
    /// <summary>
    /// Static, so the running total survives scene loads; each payout writes it to the "playerCash"
    /// pref, and TimeManager.setPlayerCash reloads it from there.
    /// </summary>
    public static int PLAYER_CASH;

    //defining the menu
    public GameObject pauseMenu;
    public GameObject levelFailedMenu;
    public GameObject levelCompleteMenu;
    public GameObject timesUp;
    public GameObject objectiveMenu;

    public Text objText;
    public Text nextObjectiveText;

    public GameObject tutorialControls;
	// Use this for initialization
	void Awake () {
        camManager.SetCameraParentToNull();
        if (instance == null)
        {
            instance = this;
        }
        // Restores normal speed, since pause, failure and time-out leave timeScale at 0.1 and
        // restartGame reloads without resetting it.
        Time.timeScale = 1;
        
        pauseMenu.SetActive(false);
        levelFailedMenu.SetActive(false);
        levelCompleteMenu.SetActive(false);
        objectiveMenu.SetActive(false);
        timesUp.SetActive(false);

        isPlayerReached = false;
        mAdsManager = FindObjectOfType<Kaizen>();

	}

    void Start()
    {
        SoundManager.instance.efxSource.Stop();
        SoundManager.instance.StopOtherMusic();
        controlButtons.SetActive(false);
        hideOnStars();

        //playing music
        mAudioSource.clip = bgMusic;
        // GetInt returns 0 for a missing key, so music stays off until "PlayMusic" has been stored
        // as 1.
        if (PlayerPrefs.GetInt("PlayMusic") == 1)
        {
            mAudioSource.Play();
        }

    }

    //showing and hiding the objectives
    public void showObjectives()
    {
        objectiveMenu.SetActive(true);
        // Types the current level's entry from mCymeVo.levelObjectives; the countdown stays paused
        // while this menu is up.
        objectiveSetter(PlayerPositionManager.currentLevel);
        TimeManager.isTimerPaused = true;
        
    }

    public void readForGame()
    {
        // hideObjective sets the scale again and may then freeze it for the tutorial.
        Time.timeScale = 1f;
        hideObjective();
        
    }
    void ShowInit()
    {
        mAdsManager.ShowAds();
    }

    public void hideObjective()
    {
        isObjectiveOK = true;
        objectiveMenu.SetActive(false);
        Time.timeScale = 1f;
        TimeManager.isTimerPaused = false;

        // On level index 0 the tutorial controls appear and time is frozen at 0 until
        // tutorialOkClick sets it back to 1; the pause flag is already cleared, but Time.deltaTime
        // is zero while frozen, so the countdown does not advance.
        if(PlayerPositionManager.currentLevel == 0 && isObjectiveOK == true)
        {
            tutorialControls.SetActive(true);
            Time.timeScale = 0f;
        }
        controlButtons.SetActive(true);
        
    }

    public void tutorialOkClick()
    {
        Time.timeScale = 1f;
    }
    //pauseing the game
    public void pauseGame()
    {

        pauseMenu.SetActive(true);
        // Using 0.1 rather than 0 leaves the scene creeping behind the menu; the countdown is
        // stopped by the static pause flag, not by the time scale.
        Time.timeScale = 0.1f;
        TimeManager.isTimerPaused = true;
        ShowInit();
    }

    //Resuming the game
    public void resumeGame()
    {
        pauseMenu.SetActive(false);
        Time.timeScale = 1f;
        TimeManager.isTimerPaused = false;
    }

    //restart the game
    public void restartGame()
    {
        // currentLevel is unchanged, so the reloaded level scene uses the same level index.
        Application.LoadLevel("loading");
    }

    //when timesUp
    public void timesUpNow()
    {
        // Reached from TimeManager.Update once maxTime reaches zero; nothing here pauses the
        // timer.
        SoundManager.instance.Stop();
        playLevelFailedSounds();
        timesUp.SetActive(true);
        Time.timeScale = 0.1f;
    }
    //When the level is failed
    public void levelFailed()
    {
        SoundManager.instance.Stop();
        playLevelFailedSounds();
        levelFailedMenu.SetActive(true);
        Time.timeScale = 0.1f;
        ShowInit();
    }

    //if an opponent draged to the place
    public void oppnentWon()
    {
        if (isPlayerReached == false)
        {
            // Slows play only while the player has not finished; after levelComplete this call
            // does nothing.
            Time.timeScale = 0.3f;
        }

    }
    //When a level Complete
    public void levelComplete()
    {

        // Order matters: cash is paid first, starsRecieved is assigned from givingStars, and only
        // then does savingStartToPrefs read that field.
        playLevelCompleteSounds();
        SoundManager.instance.Stop();
        levelCompleteMenu.SetActive(true);
        
        //Cash calc
        cashEarned(PlayerPositionManager.currentLevel);
        isPlayerReached = true;

        //stars
        starsRecieved = mTimeManager.givingStars();
        showOnStars(starsRecieved);
        savingStartToPrefs(PlayerPositionManager.currentLevel);

        //unlocking other levels
        unlockLevels(PlayerPositionManager.currentLevel);
        ShowInit();

    }

    public void playLevelCompleteSounds()
    {
        SoundManager.instance.PlaySingleLevelCompletion(levelCompleteSound);
    }
    public void playLevelFailedSounds()
    {
        SoundManager.instance.PlaySingleLevelCompletion(levelFailedSound);

    }
    //turning on the stars
    void showOnStars(int number)
    {
        // Turns on the first number stars; givingStars returns 1 to 3, so onStars needs at least
        // three entries.
        for (int i = 0; i < number; i++)
        {
            onStars[i].SetActive(true);
        }
    }

    void hideOnStars()
    {
        for (int i = 0; i < onStars.Length; i++)
        {
            onStars[i].SetActive(false);
        }
    }

    //saving the stars to prefs
    void savingStartToPrefs(int number)
    {
        // Level indices 0 to 9 map to the keys read by LevelLockManager.gettingStarValues. The
        // latest result overwrites the stored one, and any other index stores nothing.
        switch(number)
        {
            case 0:
                PlayerPrefs.SetInt("levelOneStars", starsRecieved);
                break;
            case 1:
                PlayerPrefs.SetInt("levelTwoStars", starsRecieved);
                break;
            case 2:
                PlayerPrefs.SetInt("levelThreeStars", starsRecieved);
                break;
            case 3:
                PlayerPrefs.SetInt("levelFourStars", starsRecieved);
                break;
            case 4:
                PlayerPrefs.SetInt("levelFiveStars", starsRecieved);
                break;
            case 5:
                PlayerPrefs.SetInt("levelSixStars", starsRecieved);
                break;
            case 6:
                PlayerPrefs.SetInt("levelSevenStars", starsRecieved);
                break;
            case 7:
                PlayerPrefs.SetInt("levelEightStars", starsRecieved);
                break;
            case 8:
                PlayerPrefs.SetInt("levelNineStars", starsRecieved);
                break;
            case 9:
                PlayerPrefs.SetInt("levelTenStars", starsRecieved);
                break;

        }

    }

    //setting the description
    void objectiveSetter(int number)
    {
       // Each case passes its own index on, so indices 0 to 9 start typing the matching objective
       // and any other index does nothing.
       switch (number)
        {
            case 0:
                StartCoroutine(TextRoutine(0));
                break;
            case 1:
                StartCoroutine(TextRoutine(1));
                break;
            case 2:
                StartCoroutine(TextRoutine(2));
                break;
            case 3:
                StartCoroutine(TextRoutine(3));
                break;
            case 4:
                StartCoroutine(TextRoutine(4));
                break;
            case 5:
                StartCoroutine(TextRoutine(5));
                break;
            case 6:
                StartCoroutine(TextRoutine(6));
                break;
            case 7:
                StartCoroutine(TextRoutine(7));
                break;
            case 8:
                StartCoroutine(TextRoutine(8));
                break;
            case 9:
                StartCoroutine(TextRoutine(9));
                break;

        }
        

    }

    IEnumerator TextRoutine(int objectiveNumber)
    {
        // Appends to whatever objText already holds, one character per 0.1 seconds of scaled time;
        // a 30-character objective takes about 3 seconds at timeScale 1.
        char[] text = mCymeVo.levelObjectives [objectiveNumber].ToCharArray();

        for(int i = 0; i < text.Length; i++)
        {
            objText.text += text[i].ToString();
            yield return new WaitForSeconds(0.10f);
        }

    }

    //unlock the levels
    void unlockLevels(int number)
    {
        // Finishing index n sets the key of the next level; for example, index 0 sets "levelTwo".
        // Key spellings, including "levelThere", must match the reads in LevelLockManager.Awake.
        // Index 9 unlocks nothing.
        switch(number)
        {
            case 0:
                
                PlayerPrefs.SetInt("levelTwo", 1);
                break;
            case 1:
                
                PlayerPrefs.SetInt("levelThere", 1);
                break;
            case 2:
                
                PlayerPrefs.SetInt("levelFour", 1);
                break;
            case 3:
                
                PlayerPrefs.SetInt("levelFive", 1);
                break;
            case 4:
                
                PlayerPrefs.SetInt("levelSix", 1);
                break;
            case 5:
                
                PlayerPrefs.SetInt("levelSeven", 1);
                break;
            case 6:
                
                PlayerPrefs.SetInt("levelEight", 1);
                break;
            case 7:
                
                PlayerPrefs.SetInt("levelNine", 1);
                break;
            case 8:
                
                PlayerPrefs.SetInt("levelTen", 1);
                break;

        }
    }

    //calculating the cash
    void cashEarned(int number)
    {
        // The reward is 1000 times (index + 1) for indices 0 to 7, then 10000 and 12000 for
        // indices 8 and 9. The label shows the new total after adding: at index 2 with PLAYER_CASH
        // 500 it reads "Cash Earned 3500", and 3500 is stored.
        switch (number)
        {
            case 0:
                
                cashEarn.text = "Cash Earned "+ (PLAYER_CASH += 1000);
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 1:
                cashEarn.text = "Cash Earned " +(PLAYER_CASH += 2000);
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 2:
                cashEarn.text = "Cash Earned " + (PLAYER_CASH += 3000);
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 3:
                cashEarn.text = "Cash Earned " +(PLAYER_CASH += 4000);
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 4:
                cashEarn.text = "Cash Earned " + (PLAYER_CASH += 5000);
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 5:
                cashEarn.text = "Cash Earned " + (PLAYER_CASH += 6000);
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 6:
                cashEarn.text = "Cash Earned " +(PLAYER_CASH += 7000);
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 7:
                cashEarn.text = "Total Cash" +(PLAYER_CASH += 8000);
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 8:
                cashEarn.text = "Total Cash" +(PLAYER_CASH += 10000);
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 9:
                cashEarn.text = "Total Cash" +(PLAYER_CASH += 12000);
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;

        }
    }

    public void nextLevel()
    {
        // Reloads PLAYER_CASH from prefs, already updated by levelComplete, then advances
        // currentLevel so the loading scene brings up the next level index.
        mTimeManager.setPlayerCash();
        levelCompleteMenu.SetActive(false);
        Time.timeScale = 1f;
        unlockLevels(PlayerPositionManager.currentLevel);
        PlayerPositionManager.currentLevel++;
		Application.LoadLevel ("loading");



    }

    public void backToMain()
    {
        isBannerCalled = 0;
        Application.LoadLevel("startMenu");

    }

    //Sound Management
    public void PlayButtonClickSound()
    {
        SoundManager.instance.PlayButtonClick();
    }

    public void EnableMusic(bool value)
    {
        int num = value == true ? 1 : 0;
        SoundManager.instance.EnableMusic(value);

        // Turning music off only mutes, so the clip keeps its place; turning it on calls Play,
        // which restarts the background clip, and unmutes.
        if (num == 0)
        {

            mAudioSource.mute = true;
        }
        else if (num == 1)
        {
            mAudioSource.Play();
            mAudioSource.mute = false;
        }
        print(num);
    }

    public void EnableSound(bool value)
    {

        SoundManager.instance.EnableSound(value);

    }

    public void SetQualityLevel(int qualityLevel)
    {
        // The second argument also applies the quality changes that are costly to switch.
        QualitySettings.SetQualityLevel(qualityLevel, true);
    }


    //enabling the next Objective from another level to this level
    public void EnableNextObjective()
    {
        StartCoroutine(EnableNextWayPointObjective());
    }

    IEnumerator EnableNextWayPointObjective()
    {
        nextWayPointObjective.SetActive(true);
        // The integer overload of Random.Range excludes the maximum, so any entry can be picked;
        // congratText needs at least one entry.
        int rand = UnityEngine.Random.Range(0, congratText.Length);
        string text = congratText[rand] + " , go to next parking place by following the arrow";
        char[] nextChars = text.ToCharArray();
        for (int i = 0; i < nextChars.Length; i++)
        {
            // Appends to the text already shown, one character per 0.1 seconds of scaled time.
            nextObjectiveText.text += nextChars[i].ToString();
            yield return new WaitForSeconds(0.10f);

        }

    }
        

}
