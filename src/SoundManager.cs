/*
 * Plays the game's menu music, button clicks and level completion clips through three
 * AudioSources, kept as one object across scene loads. Awake keeps the first instance in the
 * static instance field and destroys any later copy. The Enable methods store the PlayMusic or
 * PlaySound setting and mute the matching sources, while the Play methods read that setting first,
 * so nothing plays until it has been set to 1.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static SoundManager instance = null;

    //Sources-------
    public AudioSource efxSource;
    public AudioSource musicSource;
    public AudioSource levelCompletionSource;

    //Sounds-------
    public AudioClip buttonClick;
    public AudioClip menuMusic;

	// Use this for initialization
	void Awake () {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }else if (instance != this)
        {
            Destroy(gameObject);
        }
	}

    public void EnableMusic(bool value)
    {
        PlayerPrefs.SetInt("PlayMusic", value == true ? 1 : 0);
        musicSource.mute = !value;
    }

    public void EnableSound(bool value)
    {
        PlayerPrefs.SetInt("PlaySound", value == true ? 1 : 0);
        efxSource.mute = !value;
        // Effects and the level completion clip share the PlaySound setting, so both are muted
        // together.
        levelCompletionSource.mute = !value;
    }

    //the menu music, not restarted when it already plays
    public void PlayOtherMusic()
    {
        if (PlayerPrefs.GetInt("PlayMusic") == 1 && !musicSource.isPlaying)
        {
            musicSource.clip = menuMusic;
            musicSource.Play();
        }
    }

    public void StopOtherMusic()
    {
        musicSource.Stop();
    }

    //stops what else plays, the level completion clip goes on
    public void Stop()
    {
        efxSource.Stop();
        musicSource.Stop();
    }

    public void PlaySingleLevelCompletion(AudioClip clip)
    {
        if (PlayerPrefs.GetInt("PlaySound") == 1)
        {
            levelCompletionSource.clip = clip;
            levelCompletionSource.Play();
        }
    }

    public void PlayButtonClick()
    {
        if (PlayerPrefs.GetInt("PlaySound") == 1)
        {
            efxSource.clip = buttonClick;
            efxSource.Play();
        }
    }
}
