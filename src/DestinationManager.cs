/*
 * Detects the tagged player reaching the destination and ends the level. A trigger entry switches
 * to the destination camera, shows fireworks, plays the completion sound, freezes the player's
 * rigidbody after one second and calls GameManager.levelComplete after seven. A solid collision
 * calls levelComplete at once.
 */
using UnityEngine;

public class DestinationManager : MonoBehaviour {

    private GameManager mGameManager;

    public GameObject fireWorks;

    private Rigidbody playerRigidbody;

    public GameObject carCamra;

    public GameObject DestinationCamra;

    public string Tag;

    /// <summary>
    /// Set by whichever handler fires first, collision or trigger, so the other cannot complete the
    /// level a second time.
    /// </summary>
    private bool isPlayerReached;

	// Use this for initialization
	void Awake () {
        fireWorks.SetActive(false);
        DestinationCamra.SetActive(false);
	}

    void Start()   
    {
        mGameManager = FindObjectOfType<GameManager>();
    }


    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag(Tag) && !isPlayerReached)
        {
            isPlayerReached = true;
            Debug.Log("inside the CollsionEnter" + col.gameObject.name);
            mGameManager.levelComplete();
        }else
        {
            return;
        }


    }

    void gameComplete()
    {
        mGameManager.levelComplete();
    }

    void showFireWorks()
    {
        DestinationCamra.SetActive(true);
        carCamra.SetActive(false);
        fireWorks.SetActive(true);
        mGameManager.playLevelCompleteSounds();
    }

    void stopTheTruck()
    {
        // A kinematic body is no longer moved by physics; playerRigidbody is only assigned on the
        // trigger path, before this is invoked.
        playerRigidbody.isKinematic = true;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag(Tag) && !isPlayerReached)
        {
            isPlayerReached = true;
            Debug.Log("inside the triggerEnter" + col.gameObject.name);
            showFireWorks();
            playerRigidbody = col.gameObject.transform.GetComponent<Rigidbody>();
            Invoke("stopTheTruck", 1);
            Invoke("gameComplete", 7.0f);
        }else
        {
            return;
            
        }

    }
}
