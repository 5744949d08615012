using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour {

    void Awake()
    {
    }

	// Use this for initialization
	void Start () {
        SoundManager.instance.EnableMusic(true);
        SoundManager.instance.EnableSound(true);
        SoundManager.instance.PlayOtherMusic();
        // Shows the splash for 4 scaled seconds before loading startMenu.
        Invoke("startGame", 4f);
	}

    void startGame()
    {
		SceneManager.LoadScene ("startMenu");
    }

	// Update is called once per frame
	void Update () {
	}
}
