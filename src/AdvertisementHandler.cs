using System;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Ad shown at an event: NONE shows nothing, IconAd is left to the icon ads, UnityAd is the video
/// shown through the ad service.
/// </summary>
public enum AdvertisementType
{
	NONE,
	IconAd,
	UnityAd
}

/// <summary>
/// The game events AdInitializer shows an ad at.
/// </summary>
public enum AdvertisementEventType
{
	GameStarted,
	StartButtonPress,
	SelectionScreenEntred,
	GamePlayStart,
	GamePaused,
	GameComplete,
	GameFaill,
	GameplayExitDialogue,
	BackToMainMenu,
	MainMenuExitDialogue
}

/// <summary>
/// One ad type with its share of an event; the range is laid out by
/// AdvertisementEvent.RefreshAdvertisementRandomRangeLimits.
/// </summary>
[Serializable]
public class AdvertisementInfo
{
	public AdvertisementType Type;
	public int Percentage;
	public int RandomRangeStart;
	public int RandomRangeEnd;
}

/// <summary>
/// The advertisement settings, read once from Resources/AdvertisementSettings.xml: one
/// AdvertisementEvent per event type, and what AdInitializer hands out to the scenes.
/// </summary>
[XmlRoot("AdvertisementSettings")]
public class AdvertisementHandler
{
	public AdvertisementEvent[] Events;
	public ApplicationBrand Brand;
	public IconAd[] Icons;
	public float DelayPerIconAd = 5f;

	public bool ShowInformationDialogue;
	public string InformationDialogueHeading;
	public string InformationDialogueText;
	public bool ShowPrivacyDialogue;
	public string PrivacyDialogueText;
	public bool ShowUpdateDialogueOnMainMenu;
	public string UpdateDialogueText;

	public string PrivacyPolicyURL;
	public string RateUsURL;
	public string GameId;
	public int CoinsPerIncentivizedVideo;

	static AdvertisementHandler instance;

	public static AdvertisementHandler GetInstance()
	{
		if (instance == null)
		{
			instance = MASHGameplaySettings.LoadSettings<AdvertisementHandler>("AdvertisementSettings");
			for (int i = 0; i < instance.Events.Length; i++)
			{
				instance.Events[i].RefreshAdvertisementRandomRangeLimits();
			}
		}
		return instance;
	}

	/// <summary>
	/// An event with no entry in the settings shows nothing.
	/// </summary>
	public AdvertisementType GetAdTypeToShowAtAdEvent(AdvertisementEventType type)
	{
		for (int i = 0; i < Events.Length; i++)
		{
			if (Events[i].DefinedName == type)
			{
				return Events[i].GetRandomAdTypeShownThisTime();
			}
		}
		return AdvertisementType.NONE;
	}
}
