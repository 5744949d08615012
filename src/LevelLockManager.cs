/*
 * Builds the level-select screen from PlayerPrefs. Awake reads nine unlock flags and ten star
 * counts; Start copies the flags into levelLocks, disables locked buttons, lights the stars and
 * shows an ad. Choosing a level sets the static PlayerPositionManager.currentLevel and
 * TimeManager.canCalculateTime before the "loading" scene loads. The arrow buttons page between
 * three layouts under levelsParent.
 */
using UnityEngine;

public class LevelLockManager : MonoBehaviour {

    public GameObject levelsParent;
    /// <summary>
    /// Index of the visible child of levelsParent, kept between 0 and 2 by the arrow handlers.
    /// </summary>
    private int m_currentLevelLayout;

    //banner
    private Kaizen kaizen;

    //For disabling the btns
    public GameObject rightButton;
    public GameObject leftButton;

    public GameObject[] OnStarsLevelOne;
    public GameObject[] OnStarsLevelTwo;
    public GameObject[] OnStarsLevelThree;
    public GameObject[] OnStarsLevelFour;
    public GameObject[] OnStarsLevelFive;
    public GameObject[] OnStarsLevelSix;
    public GameObject[] OnStarsLevelSeven;
    public GameObject[] OnStarsLevelEight;
    public GameObject[] OnStarsLevelNine;
    public GameObject[] OnStarsLevelTen;

    //For grabing the levels Stars
    int levelOneStars;
    int levelTwoStars;
    int levelThreeStars;
    int levelFourStars;
    int levelFiveStars;
    int levelSixStars;
    int levelSevenStars;
    int levelEightStars;
    int levelNineStars;
    int levelTenStars;

    //getting the level unloked values
    int levelTwo;
    int levelThere;
    int levelFour;
    int levelFive;
    int levelSix;
    int levelSeven;
    int levelEight;
    int levelNine;
    int levelTen;
    
    public GameObject[] buttons;
    /// <summary>
    /// Entry i holds the unlock flag for level i + 2 and drives buttons[i]; the first level has no
    /// entry, so buttons needs at least nine items in that order.
    /// </summary>
    int[] levelLocks = new int[9];


    public GameObject firstLevel;
    int m_levelIndex;

	// Use this for initialization
	void Awake () {
        m_levelIndex = -1;
        m_currentLevelLayout = 0;

        levelTwo = PlayerPrefs.GetInt("levelTwo");
        levelThere = PlayerPrefs.GetInt("levelThere");
        levelFour = PlayerPrefs.GetInt("levelFour");
        levelFive = PlayerPrefs.GetInt("levelFive");
        levelSix = PlayerPrefs.GetInt("levelSix");
        levelSeven = PlayerPrefs.GetInt("levelSeven");
        levelEight = PlayerPrefs.GetInt("levelEight");
        levelNine = PlayerPrefs.GetInt("levelNine");
        levelTen = PlayerPrefs.GetInt("levelTen");

        //getting the level stars from prefs
        gettingStarValues();
        kaizen = FindObjectOfType<Kaizen>();
    }

    void Start()
    {
        SoundManager.instance.PlayOtherMusic();
        

        // Awake has already run, so these fields hold the values read from prefs.
        levelLocks[0] = levelTwo;
        levelLocks[1] = levelThere;
        levelLocks[2] = levelFour;
        levelLocks[3] = levelFive;
        levelLocks[4] = levelSix;
        levelLocks[5] = levelSeven;
        levelLocks[6] = levelEight;
        levelLocks[7] = levelNine;
        levelLocks[8] = levelTen;

        lockUnlock();
        allLevelStars();
        leftButton.SetActive(false);

        rightButton.SetActive(true);
        kaizen.ShowAds();


    }

    void lockUnlock()
    {

        for (int i = 0; i < levelLocks.Length; i++)
        {
            int num = levelLocks[i];
            // A flag of 0, which is also the default for a missing key, leaves the button visible
            // but not clickable. Any other value destroys the button's second child, so each
            // button needs at least two children.
            if (num == 0)
            {
                Debug.Log("value of num is now  " + num);
                buttons[i].transform.GetComponent<UnityEngine.UI.Button>().interactable = false;
            }
            else
            {
                Destroy(buttons[i].transform.GetChild(1).gameObject);
            }
        }
        

    }


    //Set the playerPositions 
    public void setLevel(int levelNumber)
    {
        // Static, so the index survives loading the level scene, where PlayerPositionManager,
        // GameManager and TimeManager read it.
        PlayerPositionManager.currentLevel = levelNumber;
    }

	public void StartLevel(bool enableTimeCalc) {
		
		// Also static; TimeManager.Awake reads it in the level scene to show or hide the timer and
		// to decide whether to count down.
		TimeManager.canCalculateTime = enableTimeCalc;
		Application.LoadLevel ("loading");

	}

    //movein the back via levelselection menu
    public void backToMain()
    {
        Application.LoadLevel("startMenu");
    }

    //geetting the values of stars in each level
    void gettingStarValues()
    {
        levelOneStars = PlayerPrefs.GetInt("levelOneStars");
        Debug.Log( levelOneStars +" This is we get from Prefs for stars");

        levelTwoStars = PlayerPrefs.GetInt("levelTwoStars");
        levelThreeStars = PlayerPrefs.GetInt("levelThreeStars");
        levelFourStars = PlayerPrefs.GetInt("levelFourStars");
        levelFiveStars = PlayerPrefs.GetInt("levelFiveStars");
        levelSixStars = PlayerPrefs.GetInt("levelSixStars");
        levelSevenStars = PlayerPrefs.GetInt("levelSevenStars");
        levelEightStars = PlayerPrefs.GetInt("levelEightStars");
        levelNineStars = PlayerPrefs.GetInt("levelNineStars");
        levelTenStars = PlayerPrefs.GetInt("levelTenStars");

    }

    //using this function we can set the stars on each level
    void allLevelStars()
    {
        //for first level
        starRecieved(OnStarsLevelOne, levelOneStars);
        starRecieved(OnStarsLevelTwo, levelTwoStars);
        starRecieved(OnStarsLevelThree, levelThreeStars);
        starRecieved(OnStarsLevelFour, levelFourStars);
        starRecieved(OnStarsLevelFive, levelFiveStars);
        starRecieved(OnStarsLevelSix, levelSixStars);
        starRecieved(OnStarsLevelSeven, levelSevenStars);
        starRecieved(OnStarsLevelEight, levelEightStars);
        starRecieved(OnStarsLevelNine, levelNineStars);
        starRecieved(OnStarsLevelTen, levelTenStars);

    }

    public void starRecieved(GameObject[] OnStarsArray, int number)
    {
        // Turns on the first number stars; each array must hold at least as many objects as the
        // stored count, which is 1 to 3 after a completion and 0 if the level was never finished.
        for(int i = 0; i < number; i++)
        {
            OnStarsArray[i].SetActive(true);
        }
    }

    public void backToShop()
    {
        Application.LoadLevel("shop");
    }

    void EnableLevelLayoutAtIndex(int index, bool enable){
        // levelsParent needs a child at every index the arrows can reach, 0 to 2.
        levelsParent.transform.GetChild (index).gameObject.SetActive (enable);
    }

    public void RightButtonClicked(){
        EnableLevelLayoutAtIndex (m_currentLevelLayout, false);
        m_currentLevelLayout++;
        leftButton.SetActive (true);
        // Hiding the right arrow on the last layout is what keeps the index from passing 2.
        if (m_currentLevelLayout == 2) {
            rightButton.SetActive (false);
        }
        EnableLevelLayoutAtIndex (m_currentLevelLayout, true);
    }

    public void LeftButtonClicked(){
        EnableLevelLayoutAtIndex (m_currentLevelLayout, false);
        // The guard keeps the index at 0 if this is called on the first layout.
        if (m_currentLevelLayout > 0) {
            m_currentLevelLayout--;
        }
        rightButton.SetActive (true);
        if (m_currentLevelLayout == 0) {
            leftButton.SetActive (false);
        }
        EnableLevelLayoutAtIndex (m_currentLevelLayout, true);
    }

    public void PlayButtonClickSound()
    {
        SoundManager.instance.PlayButtonClick();
    }
}
