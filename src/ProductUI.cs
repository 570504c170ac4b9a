/*
 * Holds the UI references for one product cell. ProductInfo.RefreshUI fills its texts and toggles
 * its images and buttons, and the store screen wires its two buttons and sets its icon.
 */
using UnityEngine;
using UnityEngine.UI;
public class ProductUI : MonoBehaviour
{
    public Text PriceInCoins;
    public Text PriceInDiamonds;

    public Text Name;
    public Text ConsumablePurchasedCount;
    public Text Ammount;
    public Text DebugStat;

    public GameObject NonConsumableLockedImage;
    public Image Icon;
    public GameObject NonConsumablePurchasedImage;
    
    public Button CoinPurchaseButton;
    public Button DiamondPurchaseButton;
	// Use this for initialization
	void Start () {
	
	}

    public void PurchasedWithCoins()
    {
    }
    public void PurchasedWithDiamonds()
    {
    }

	// Update is called once per frame
	void Update () {
	
	}
}
