using UnityEngine;

public class SocailManager : MonoBehaviour {
    void Start()
    {
        SoundManager.instance.PlayOtherMusic();

        // Restores normal speed, since timeScale stays slowed across scene loads.
        Time.timeScale = 1f;
    }

	// Update is called once per frame
	void Update () {
		
	}

    //move to the aggrigation
    public void openThisLink(string link)
    {
        Application.OpenURL(link);
    }

    //This will lead to the gameLevel
    public void gotoLevel(string levelName)
    {
        // levelName must be a scene included in the build.
        Application.LoadLevel(levelName);
    }

    //Getting the user name
    public void getUserName()
    {
        string param = string.Empty;
        PlayerPrefs.SetString("playerName", param);
    }

    public void quitGame()
    {
        Application.Quit();
    }

    public void PlayButtonClick()
    {
        SoundManager.instance.PlayButtonClick();
    }
}
