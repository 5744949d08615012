/*
 * Vehicle selection screen: the arrow buttons cycle an index through 0 to 3, showing the matching
 * vehicle, background and description and hiding the rest. Choosing a vehicle stores its number in
 * the static TruckSwitchManager.SELECTED_TRUCK and loads the scene named levelName.
 */
using UnityEngine;

public class SelectionManager : MonoBehaviour {

    public GameObject[] vehicles;
    public GameObject[] backGrounds;
    public GameObject[] descriptions;
	public string levelName;

    /// <summary>
    /// Starts at 0 and is kept in 0 to 3 by moveLeft and moveRight, so four vehicles are assumed.
    /// </summary>
    int index;

    // Use this for initialization
    void Awake()
    {
        // Restores normal speed in case the previous scene left time slowed or frozen.
        Time.timeScale = 1f;
    }

    void Start()
    {
        SoundManager.instance.PlayOtherMusic();
    }

    //goto back to main
    public void backToMain()
    {
        Application.LoadLevel("StartMenu");
    }

    //selecting a vehicle and moveing to next level;
    public void vehiclesSelection(int num)
    {
        TruckSwitchManager.SELECTED_TRUCK = num;
		Application.LoadLevel (levelName);
    }

    //changing the discriptions
    public void changeDiscription(int number)
    {
        for (int i = 0; i < descriptions.Length; i++)
        {
            if (number == i)
            {
                descriptions[i].SetActive(true);
            }
            else
            {
                descriptions[i].SetActive(false);
            }
        }
    }

    //These function used to hide the vehicles
    void showAndHide(int number)
    {
        // backGrounds must be at least as long as vehicles, since both are indexed by i.
        for (int i = 0; i < vehicles.Length; i++)
        {
            if (number == i)
            {
                vehicles[i].SetActive(true);
                backGrounds[i].SetActive(true);

            }
            else
            {
                vehicles[i].SetActive(false);
                backGrounds[i].SetActive(false);
            }
        }
    }

    //Move left funciton
    public void moveLeft()
    {
        // Wraps around: from 0, left goes to 3; from 3, right goes to 0.
        if(index <= 0)
        {
            index = 3;
        }else
        {
            index--;
        }
        showAndHide(index);
        changeDiscription(index);

    }

    //Mover right Funciton
    public void moveRight()
    {
        if(index >= 3)
        {
            index = 0;
        }else
        {
            index++;
        }
        showAndHide(index);
        changeDiscription(index);
    }

    public void PlayButtonClickSound()
    {
        SoundManager.instance.PlayButtonClick();
    }

	public void ShowRewardedAd(){
		Kaizen.Ads.ShowRewardedVideo ();
	}
}
