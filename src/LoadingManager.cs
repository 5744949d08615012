/*
 * Loads the scene named LevelName in the background, mirrors its progress on a slider and allows
 * activation once progress passes 0.8.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingManager : MonoBehaviour {

    public Text loadingText;

    public string LevelName;

    public Slider loadingSlider;

	AsyncOperation asyncOper;

    float num;

	// Use this for initialization
    void Start()
    {
        SoundManager.instance.PlayOtherMusic();
        startLoading();
    }

	public void startLoading() {
		
		StartCoroutine (load());
	
	}

	IEnumerator load() {
		asyncOper = Application.LoadLevelAsync (LevelName);
		asyncOper.allowSceneActivation = false;
		yield return asyncOper;
	}

	void AlmostReady() {

		loadingText.text = "Almost Ready";

	}

	public void ActivateScene() {

		asyncOper.allowSceneActivation = true;
	}


    // Update is called once per frame
    void Update()
    {
        loadingSlider.value = asyncOper.progress;

        // While activation is held back, progress stops at 0.9, so 0.8 can be reached. asyncOper
        // is already set here, because the coroutine started in Start runs to its first yield at
        // once.
        if(asyncOper.progress > 0.8f)
        {
            AlmostReady();
            ActivateScene();
        }


    }
}
