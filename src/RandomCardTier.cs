/*
 * Picks one random reward for a tier: a product, a coin amount or a diamond amount, each equally
 * likely before the enable flags apply. A disabled or unavailable pick retries by calling the
 * method again. Coins and diamonds are added straight to the PlayerPrefs totals. Products go
 * through the shared ProductInfo, so CanPurchase keeps an owned non-consumable from being given
 * twice.
 */
using UnityEngine;
using System;

[Serializable]
public class RandomCardTier
{

    public bool GiveProduct = true;
    public bool GiveCoins = true;
    public bool GiveDiamonds = true;
    public int[] ProductIds;
    public int[] Diamonds;
    public int[] Coins;

    public int TierId;

    public void Init()
    {
    }

    public String GiveRandomGift()
    {
        // With every kind switched off, the retries below could never end, so the method exits
        // here first.
        if (GiveProduct == false && GiveCoins == false && GiveDiamonds == false)
        {
            return "No Gift";
        }
        // The int overload of Range excludes the upper bound, so the result is 0, 1 or 2.
        int random = UnityEngine.Random.Range(0, 3);
        string GiftMsg = string.Empty;


        if (random == 0 )
        {
            if (GiveProduct == false)
            {
               return GiveRandomGift();
            }
            int randomProduct = UnityEngine.Random.Range(0, ProductIds.Length);
            int ProductId = ProductIds[randomProduct];
            // ProductIds values are used directly as indexes into the products array.
            ProductInfo Product = MASHGameplaySettings.getProducts()[ProductId];

            if (Product.CanPurchase())
            {
                Product.UpdatePurchase();
                GiftMsg = "Congratulations You Have Recieved " + Product.ProductName;

            }
            else
            {
                // When products are the only enabled kind, retries could run forever once all
                // products are owned. Every listed product is therefore checked first, and the
                // method gives up if none can be granted.
                if (GiveCoins == false && GiveDiamonds == false)
                {
                    bool AnyProductFree = false;
                    for (int i = 0; i < ProductIds.Length; i++)
                    {
                        int tProductId = ProductIds[i];
                        ProductInfo tProduct = MASHGameplaySettings.getProducts()[tProductId];
                        if (tProduct.CanPurchase())
                        {
                            AnyProductFree = true;
                        }
                    }
                    if (AnyProductFree == false)
                    {
                        return "No Gift Left";
                    }
                    else
                    {
                        return GiveRandomGift();
                    }
                    
                }

                return GiveRandomGift();
            }

        }


        if (random == 1)
        {
            if (GiveCoins == false)
            {
                return GiveRandomGift();
            }
            int tCoinsId = UnityEngine.Random.Range(0, Coins.Length);
            int tCoins = Coins[tCoinsId];
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + tCoins);
            GiftMsg = "Congratulations You Have Recieved " + tCoins + " Coins";
        }


        if (random == 2)
        {
            if (GiveDiamonds == false)
            {
                return GiveRandomGift();
            }
            int tDiamondId = UnityEngine.Random.Range(0, Diamonds.Length);
            int tDiamonds = Diamonds[tDiamondId];
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") + tDiamonds);
            GiftMsg = "Congratulations You Have Recieved " + tDiamonds + " Diamonds";
        }
        Debug.Log(GiftMsg);
        return GiftMsg;
    }




}
