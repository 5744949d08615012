// Stand-in for the Kaizen ads manager: it logs each ad asked for, shows none and rewards nothing.
using UnityEngine;

public class Kaizen : MonoBehaviour {

    public void ShowAds()
    {
        Debug.Log("Kaizen: an ad was asked for, none shown");
    }

    public static class Ads {
        public static void ShowRewardedVideo()
        {
            Debug.Log("Kaizen: a rewarded video was asked for, none shown, nothing rewarded");
        }
    }
}
