/*
 * Keeps the first MusicManager to start as the static instance and destroys the object of any
 * later one.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {


    public static MusicManager instance;

	// Use this for initialization
	void Start () {
        if(!instance)
        {
            instance = this;
        }else
        {
            Destroy(gameObject);
        }
	}

}
