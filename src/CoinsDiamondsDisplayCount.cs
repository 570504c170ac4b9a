/*
 * Mirrors the saved coin and diamond totals into two optional text labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsDiamondsDisplayCount : MonoBehaviour
{
    public Text CoinsCountDisplay;
    public Text DiamondsCountDisplay;

	// Use this for initialization
    void Start()
    {}
	
	// Update is called once per frame
	void Update ()
    {
        // Stored preferences are read every frame, so the labels reflect changes made by any other
        // code; a missing key shows 0.
        if (CoinsCountDisplay != null)
        {
            CoinsCountDisplay.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        }

        if(DiamondsCountDisplay != null)
        {
            DiamondsCountDisplay.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
        }
	}
}
