/*
 * Picks which ad type an event shows by a weighted random draw.
 * RefreshAdvertisementRandomRangeLimits must run first: it lays each entry's percentage out as a
 * consecutive range and sets MaximumPercentage, which GetRandomAdTypeShownThisTime draws against.
 * A skip counter kept in PlayerPrefs can suppress draws.
 */
using System;
using UnityEngine;

[Serializable]
public class AdvertisementEvent
{
	public void RefreshAdvertisementRandomRangeLimits()
	{
		// Percentages 30 and 50 give ranges [0,30) and [30,80), with MaximumPercentage 80.
		int rangeStart = 0;
		for (int i = 0; i < this.Advertisements.Length; i++)
		{
			this.Advertisements[i].RandomRangeStart = rangeStart;
			this.Advertisements[i].RandomRangeEnd = this.Advertisements[i].RandomRangeStart + this.Advertisements[i].Percentage;
			rangeStart = this.Advertisements[i].RandomRangeEnd;
		}
		this.MaximumPercentage = this.Advertisements[this.Advertisements.Length - 1].RandomRangeEnd;
	}

	public bool TestExistenceOfAdvertisement(AdvertisementType type)
	{
		for (int i = 0; i < this.Advertisements.Length; i++)
		{
			if (this.Advertisements[i].Type == type)
			{
				return true;
			}
		}
		return false;
	}

	public AdvertisementType GetRandomAdTypeShownThisTime()
	{
		if (this.SkipCount != 0)
		{
			// The counter is stored per event name, so it persists between sessions.
			string skipCountKey = this.DefinedName.ToString() + "SkipCount";
			int skipCounter = PlayerPrefs.GetInt(skipCountKey);
			skipCounter++;
			// With SkipCount 2, a stored 0 becomes 1 and then 2, both returning NONE; the third
			// call goes past 2, resets to 0 and draws.
			if (skipCounter > this.SkipCount)
			{
				skipCounter = 0;
				Debug.Log("Have To Skip Ad " + (this.SkipCount - skipCounter) + " Times");
			}
			PlayerPrefs.SetInt(skipCountKey, skipCounter);
			if (skipCounter != 0)
			{
				return AdvertisementType.NONE;
			}
		}
		// The integer overload excludes the maximum, so the result falls inside exactly one
		// half-open range.
		int randomNumber = UnityEngine.Random.Range(0, this.MaximumPercentage);
		if (this.Advertisements.Length == 1 && this.Advertisements[0].Type == AdvertisementType.IconAd)
		{
			Debug.Log("Selection Screen None");
			return AdvertisementType.NONE;
		}
		for (int i = 0; i < this.Advertisements.Length; i++)
		{
			Debug.Log("Advertisement " + this.Advertisements[i].Type.ToString());
			if (randomNumber >= this.Advertisements[i].RandomRangeStart && randomNumber < this.Advertisements[i].RandomRangeEnd)
			{
				if (this.Advertisements[i].Type == AdvertisementType.IconAd)
				{
					Debug.Log("Was Selection Icon Ad, Looping Again");
					// Drawing again also re-runs the skip check above.
					return this.GetRandomAdTypeShownThisTime();
				}
				Debug.Log("Random Number Was " + randomNumber + " And Generating Ad " + this.Advertisements[i].Type);
				return this.Advertisements[i].Type;
			}
		}
		return AdvertisementType.NONE;
	}

	public string RawName;

	public AdvertisementEventType DefinedName;

	public AdvertisementInfo[] Advertisements;

	public int MaximumPercentage;

	public int SkipCount;
}
