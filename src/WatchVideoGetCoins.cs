/*
 * Offers a rewarded video for coins and shows its button only when such an ad can play.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class WatchVideoGetCoins : MonoBehaviour
{
    public GameObject UI;
    public bool CanShow;

	void Start () {
	
	}

    public void WatchVideoAndGetCoins()
    {
        AdInitializer.ShowUnityAdIncentivizedGetCoins();
    }
	
	/// <summary>
	/// Polled every frame so the UI follows ad availability.
	/// </summary>
	void LateUpdate ()
    {
	
        if(UI != null)
        {
            CanShow = AdInitializer.CanShowUnityAdIncentivized();
            UI.SetActive(CanShow);
        }
	}
}
