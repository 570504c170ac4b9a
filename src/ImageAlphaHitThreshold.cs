using UnityEngine;
using UnityEngine.UI;

public class ImageAlphaHitThreshold : MonoBehaviour {

    private Image theButton;
    public float MinimumThreshold;
	// Use this for initialization
	void Start ()
    {
        theButton = GetComponent<Image>();
        // Clicks on pixels with alpha below MinimumThreshold pass through this image.
        theButton.alphaHitTestMinimumThreshold = MinimumThreshold;
	}
}
