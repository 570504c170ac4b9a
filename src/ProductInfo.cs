using System;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sells one product for in-game coins or diamonds, with balances and owned counts kept in
/// PlayerPrefs. Init loads the owned count from the key "Product" plus the id and draws the bound
/// ProductUI. Each Try method checks its currency flag, the balance and CanPurchase, then deducts
/// the price and calls UpdatePurchase. UpdatePurchase adds the pack amount, redraws the UI and
/// saves.
/// </summary>
[Serializable]
public class ProductInfo
{
    /// <summary>
    /// Bound at runtime by the store screen and kept out of XML and the inspector. RefreshUI does
    /// nothing while it is null.
    /// </summary>
    [HideInInspector]
    [XmlIgnore]
    public ProductUI Product;

    public int ProductId;
    public string ProductName;
    /// <summary>
    /// Units added to PurchasedCount for each purchase or gift; it is also shown as the amount
    /// label.
    /// </summary>
    public int AmmountToAddWhenPurchased = 1;
    public bool Consumeable;
    public int PurchasedCount;

    public bool PurchaseWithCoins;
    public bool PurchaseWithDiamonds;
    public int PriceInCoins;
    public int PriceInDiamonds;

    public void Init()
    {
        RefreshPurchasedCount();
        
        RefreshUI();
    }

    public void RefreshPurchasedCount()
    {
        String name = "Product" + ProductId;
        PurchasedCount = PlayerPrefs.GetInt(name);
        
    }


    /// <summary>
    /// Returns false with nothing changed when coin purchase is off, the price exceeds TotalCoins,
    /// or a non-consumable is already owned. Example: price 100 with 250 coins leaves 150.
    /// </summary>
    public bool TryPurchaseWithCoins()
    {
        int totalCoins = PlayerPrefs.GetInt("TotalCoins");
        Debug.Log("Trying To Purchase "+ProductId+" Price  "+PriceInCoins+" Total Coins "+totalCoins);
        if (PurchaseWithCoins == false)
        {
            Debug.Log("Out 1");
            return false;
        }
        
        if (PriceInCoins > totalCoins)
        {
            Debug.Log("Out 2");
            return false;
        }
        if (CanPurchase() == false)
        {
            Debug.Log("Out 3");
            return false;
        }
        UpdatePurchase();
        // The coin purchase is reported to the rating singleton, which must already exist.
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PriceInCoins);
        RatingSystem.Instance.EventDidOccur("AnyCoinPurchase");
        return true;

    }

    /// <summary>
    /// Makes the same checks against TotalDiamonds. Here the balance is deducted before the product
    /// is recorded, and no rating event is raised.
    /// </summary>
    public bool TryPurchaseWithDiamonds()
    {
        int totalDiamonds = PlayerPrefs.GetInt("TotalDiamonds");
        Debug.Log("Trying To Purchase " + ProductId + " Price  " + PriceInDiamonds + " Total Diamonds " + totalDiamonds);

        if (PurchaseWithDiamonds == false)
        {
            Debug.Log("Out 1");
            return false;
        }

        if (PriceInDiamonds > totalDiamonds)
        {
            Debug.Log("Out 2");
            return false;
        }
        if (CanPurchase() == false)
        {
            Debug.Log("Out 3");
            return false;
        }
        
        PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - PriceInDiamonds);
        UpdatePurchase();
        return true;


    }


    /// <summary>
    /// Gifts also call this method, so it skips price and ownership checks, and callers check
    /// CanPurchase first.
    /// </summary>
    public void UpdatePurchase()
    {
        String name = "Product" + ProductId;
        PurchasedCount += AmmountToAddWhenPurchased;
        RefreshUI();
        PlayerPrefs.SetInt(name, PurchasedCount);
        Debug.Log("Updating Product " + name+PlayerPrefs.GetInt(name));



    }


    /// <summary>
    /// Rebuilds the labels and buttons from the current fields. An owned non-consumable sets
    /// allowPurchase to false, which hides both purchase buttons and their prices.
    /// </summary>
    public void RefreshUI()
    {
        if (Product == null)
        {
            return;
        }
        Product.Name.text = ProductName;
        Product.Ammount.text = AmmountToAddWhenPurchased + "";
        String debug = String.Empty;
        bool allowPurchase = true;
        if (Consumeable)
        {
            debug += " Consumeable ";
            Product.ConsumablePurchasedCount.text = PurchasedCount + "";
          
            if(Product.NonConsumableLockedImage!=null){
                Product.NonConsumableLockedImage.SetActive(false);
            }
            
            if (Product.NonConsumablePurchasedImage != null)
            {
                Product.NonConsumablePurchasedImage.SetActive(false);
            }
        }
        else
        {
            debug += " Non-Consumeable ";

            if (Product.ConsumablePurchasedCount != null)
            {
                Product.ConsumablePurchasedCount.gameObject.SetActive(false);
            }
            // When the product is unowned, only the purchased image is hidden, and the locked
            // image keeps the state the prefab gave it.
            if (PurchasedCount != 0)
            {
                allowPurchase = false;
                Product.NonConsumableLockedImage.SetActive(false);
                Product.NonConsumablePurchasedImage.SetActive(true);
            }
            else
            {
                Product.NonConsumablePurchasedImage.SetActive(false);
            }

        }
        if (PurchaseWithCoins || PurchaseWithDiamonds)
        {
            if (allowPurchase)
                debug += " Purchase with ";
        }


        if (PurchaseWithCoins && allowPurchase)
        {
                debug += " Coins ";
                Product.CoinPurchaseButton.gameObject.SetActive(true);
                Product.PriceInCoins.text = PriceInCoins + "";

        }
        else
        {
            Product.CoinPurchaseButton.gameObject.SetActive(false);
            if (Product.PriceInCoins != null)
            {
                Product.PriceInCoins.gameObject.SetActive(false);
            }
        }


        if (PurchaseWithDiamonds && allowPurchase)
        {
                debug += " Diamonds ";
                Product.DiamondPurchaseButton.gameObject.SetActive(true);
                Product.PriceInDiamonds.text = PriceInDiamonds + "";

           

        }
        else
        {
            Product.DiamondPurchaseButton.gameObject.SetActive(false);
            if (Product.PriceInDiamonds != null)
            {
                Product.PriceInDiamonds.gameObject.SetActive(false);
            }
        }
        // Example: a consumable sold only for coins shows " Consumeable  Purchase with  Coins ".
        Product.DebugStat.text = debug;
    }

    /// <summary>
    /// Refuses only a non-consumable with a nonzero owned count; consumables can always be bought
    /// again.
    /// </summary>
    public bool CanPurchase()
    {
        if (Consumeable == false)
        {
            if (PurchasedCount != 0)
            {
                Debug.Log("Non-Consumable Already Purchased, Cannot Purchase More");
                return false;
            }
        }

        
        return true;
    }


}
