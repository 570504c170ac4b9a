using UnityEngine;
using UnityEngine.UI;

public class ImageAlphaHitThreshold : MonoBehaviour {

    private Image theButton;
    public float MinimumThreshold;
	// Use this for initialization
	void Start ()
    {
        theButton = GetComponent<Image>();
        // Clicks on pixels with alpha below 0.5 pass through this image.
        theButton.alphaHitTestMinimumThreshold = 0.5f;
	}
}
