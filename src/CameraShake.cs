using UnityEngine;

/// <summary>
/// Once enabled, shakes the camera for 0.3 s, puts it back and disables itself.
/// </summary>
public class CameraShake : MonoBehaviour
{
    private Vector3 restPosition;
    private float endTime;

    void OnEnable()
    {
        restPosition = transform.localPosition;
        endTime = Time.time + 0.3f;
    }

    void Update()
    {
        if (Time.time < endTime)
        {
            transform.localPosition = restPosition + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0);
            return;
        }
        transform.localPosition = restPosition;
        enabled = false;
    }
}
