using UnityEngine;

public class CymeVoeSuspension : MonoBehaviour {

    public GameObject wheel;
    float number;

    // Update is called once per frame
    void Update()
    {
        number = wheel.transform.localPosition.y + 0.32f;
        transform.localPosition = new Vector3(transform.localPosition.x, number, transform.localPosition.z);
    }
}
