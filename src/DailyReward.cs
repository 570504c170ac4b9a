/*
 * One entry of a daily reward list: Init builds its display card from a prefab, and GiveReward
 * credits coins, diamonds or a product to saved data and returns the message to show.
 */
using UnityEngine;

[System.Serializable]
public class DailyReward
{
	public enum RewardType { Coins, Diamonds, Product }

	public RewardType Reward = RewardType.Coins;
	public int ProductIdToGive;
	public int CoinsToGive;
	public int DiamondsToGive;

	public Sprite Icon;

	[HideInInspector]
	public DailyRewardUI UI;

	/// <summary>
	/// Info is read only for Product rewards; index is zero-based, so index 2 gives the heading Day
	/// 3.
	/// </summary>
	public void Init(ProductInfo Info,int index,GameObject P,GameObject Prefab)
	{
		GameObject g = GameObject.Instantiate(Prefab) as GameObject;
		// Passing false keeps the prefab's local layout instead of preserving its world position
		// under the new parent.
		g.transform.SetParent(P.transform, false);
		UI = g.GetComponent<DailyRewardUI>();

		if(Reward == RewardType.Coins)
		{
			UI.Ammount.text = CoinsToGive.ToString();
			UI.Name.text = "Coins";
		}

		if(Reward == RewardType.Diamonds)
		{
			UI.Ammount.text = DiamondsToGive.ToString();
			UI.Name.text = "Diamonds";
		}

		if(Reward == RewardType.Product)
		{
			UI.Ammount.text = Info.AmmountToAddWhenPurchased.ToString();
			UI.Name.text = Info.ProductName;
		}

		UI.Heading.text = "Day " + (index + 1);
		UI.Icon.sprite = Icon;
	}

	public string GiveReward()
	{
        Debug.Log("Giving Reward 2");

		string temp = string.Empty;
		if(Reward == RewardType.Product)
		{
			// ProductIdToGive is used as an index into the product list, so it must be within that
			// list's range.
			ProductInfo P = MASHGameplaySettings.getProducts()[ProductIdToGive];
			P.UpdatePurchase();

			temp = "Congratulations You Have Recieved " + P.ProductName;
		}

		if(Reward == RewardType.Coins)
		{
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + CoinsToGive);
			temp = "Congratulations You Have Recieved " + CoinsToGive + " Coins";
		}

		if(Reward == RewardType.Diamonds)
		{
			PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") + DiamondsToGive);
            Debug.Log("Giving Reward 3 " + PlayerPrefs.GetInt("TotalDiamonds"));
			temp = "Congratulations You Have Recieved " + DiamondsToGive + " Diamonds";
		}

        Debug.Log(temp);
		return temp;
	}
}
