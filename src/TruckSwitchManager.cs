using UnityEngine;

public class TruckSwitchManager : MonoBehaviour {

    public static int SELECTED_TRUCK;

	// showing the selected truck and hiding the others
	void Awake () {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == SELECTED_TRUCK);
        }
	}
}
