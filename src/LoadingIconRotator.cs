using UnityEngine;

public class LoadingIconRotator : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
    void Update()
    {
        // Turns a fixed 5 degrees clockwise per frame, so the speed follows the frame rate: 300
        // degrees per second at 60 fps.
        transform.Rotate(0, 0, -5);
    }
}
