using UnityEngine;
using System.Collections;

public class CameraManager : MonoBehaviour {

    public GameObject playerHolder;
    public Vector3 offset;

    //taking the camera out of the truck it sits under
    public void SetCameraParentToNull()
    {
        transform.parent = null;
    }

    public void StartCamRoutine()
    {
        StartCoroutine(followTruck());
    }

    //following the selected truck every frame
    IEnumerator followTruck()
    {
        Transform truck = playerHolder.transform.GetChild(TruckSwitchManager.SELECTED_TRUCK);
        while (true)
        {
            transform.position = truck.position + offset;
            yield return null;
        }
    }
}
