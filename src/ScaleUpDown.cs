/*
 * Pulses the object's uniform scale between targetScale and targetScale + length, driven by game
 * time. With the defaults the scale goes from 1 to 1.1 over one second and then back.
 */
using UnityEngine;

public class ScaleUpDown : MonoBehaviour {

    private float scalingTime;
    public float length = 0.1f;
    public float scalingSpeed = 0.1f;
    public float targetScale = 1f;

    private void Update()
    {
        scalingTime = Time.time * scalingSpeed;
        transform.localScale = new Vector3(
            Mathf.PingPong(scalingTime, length) + targetScale,
            Mathf.PingPong(scalingTime, length) + targetScale,
            Mathf.PingPong(scalingTime, length) + targetScale
        );
    }
}
