using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Sits on the start scene's object and is kept across scenes. It hands the advertisement settings
/// to the scenes through its statics and shows the ads the settings give at each game event.
/// </summary>
public class AdInitializer : MonoBehaviour {

	public const string VideoPlacement = "video";
	public const string RewardedVideoPlacement = "rewardedVideo";
	public const string BannerPlacement = "banner";
	public const string MoreAppsPlacement = "moreApps";

	public static bool initialized;
	// Set by DailyRewardsHandler once the daily reward has been checked in this session.
	public static bool DailyRewardCheck;

	public static ApplicationBrand SelectedBrand;
	public static IconAd[] Icons;
	public static float DelayPerIconAd = 5f;

	public static string InformationDialogueHeading;
	public static string InformationDialogueText;
	public static string PrivacyDialogueText;
	public static string UpdateDialogueText;

	// Each dialog check clears its flag when it opens the dialog.
	public static bool WillShowInformationDialogue;
	public static bool WillShowPrivacyDialogue;
	public static bool WillShowUpdateDialogueOnMainMenu;

	void Awake () {
		DontDestroyOnLoad (gameObject);
	}

	void Start () {
		AdvertisementHandler settings = AdvertisementHandler.GetInstance ();
		SelectedBrand = settings.Brand;
		Icons = settings.Icons;
		DelayPerIconAd = settings.DelayPerIconAd;
		InformationDialogueHeading = settings.InformationDialogueHeading;
		InformationDialogueText = settings.InformationDialogueText;
		PrivacyDialogueText = settings.PrivacyDialogueText;
		UpdateDialogueText = settings.UpdateDialogueText;
		WillShowInformationDialogue = settings.ShowInformationDialogue;
		WillShowPrivacyDialogue = settings.ShowPrivacyDialogue;
		WillShowUpdateDialogueOnMainMenu = settings.ShowUpdateDialogueOnMainMenu;
		Advertisement.Initialize (settings.GameId);
	}

	void Update () {
		// The scenes wait for this flag before their first ad.
		if (!initialized && Advertisement.isInitialized) {
			initialized = true;
			Debug.Log ("Ads Initialized");
		}
	}

	/// <summary>
	/// Shows the ad the settings give for this event; NONE shows nothing.
	/// </summary>
	static void ShowAdAtEvent(AdvertisementEventType type){
		AdvertisementType adType = AdvertisementHandler.GetInstance ().GetAdTypeToShowAtAdEvent (type);
		Debug.Log ("Ad At " + type + " Is " + adType);
		if (adType == AdvertisementType.UnityAd && Advertisement.IsReady (VideoPlacement)) {
			Advertisement.Show (VideoPlacement);
		}
	}

	public static void ShowGameStartedAdd(){
		ShowAdAtEvent (AdvertisementEventType.GameStarted);
	}

	public static void ShowStartButtonPressAdd(){
		ShowAdAtEvent (AdvertisementEventType.StartButtonPress);
	}

	public static void ShowSelectionScreenEntredAd(){
		ShowAdAtEvent (AdvertisementEventType.SelectionScreenEntred);
	}

	public static void ShowGamePlayStartAdd(){
		ShowAdAtEvent (AdvertisementEventType.GamePlayStart);
	}

	public static void ShowGamePausedAdd(){
		ShowAdAtEvent (AdvertisementEventType.GamePaused);
	}

	public static void ShowGameCompleteScreenAdd(){
		ShowAdAtEvent (AdvertisementEventType.GameComplete);
	}

	public static void ShowGameFaillScreenAdd(){
		ShowAdAtEvent (AdvertisementEventType.GameFaill);
	}

	public static void ShowGameplayExitDialogueAdd(){
		ShowAdAtEvent (AdvertisementEventType.GameplayExitDialogue);
	}

	public static void ShowBackToMainMenuScreenAdd(){
		ShowAdAtEvent (AdvertisementEventType.BackToMainMenu);
	}

	public static void ShowMainMenuExitDialogueAdd(){
		ShowAdAtEvent (AdvertisementEventType.MainMenuExitDialogue);
	}

	public static void ShowBannerView(){
		Advertisement.Banner.Show (BannerPlacement);
	}

	public static void HideBannerView(){
		Advertisement.Banner.Hide ();
	}

	public static void ShowCBMoreApps(){
		Advertisement.Show (MoreAppsPlacement);
	}

	public static void MoreAppsButtonPress(){
#if UNITY_IOS
		Application.OpenURL (SelectedBrand.MoreAppsURL_iOS);
#else
		Application.OpenURL (SelectedBrand.MoreAppURL_Android);
#endif
	}

	public static void FBButtonClick(){
		Application.OpenURL (SelectedBrand.FB_URL);
	}

	public static void TwitterButtonClick(){
		Application.OpenURL (SelectedBrand.Twitter_URL);
	}

	public static void GPlusButtonClick(){
		Application.OpenURL (SelectedBrand.GPlus_URL);
	}

	public static void RateUsButtonPress(){
		Application.OpenURL (AdvertisementHandler.GetInstance ().RateUsURL);
	}

	public static void PrivacyPolicyButtonPress(){
		Application.OpenURL (AdvertisementHandler.GetInstance ().PrivacyPolicyURL);
	}

	public static bool CanShowUnityAdIncentivized(){
		return Advertisement.IsReady (RewardedVideoPlacement);
	}

	public static void ShowUnityAdIncentivizedGetCoins(){
		ShowOptions options = new ShowOptions ();
		options.resultCallback = IncentivizedAdResult;
		Advertisement.Show (RewardedVideoPlacement, options);
	}

	/// <summary>
	/// Coins are only given for a video watched to the end.
	/// </summary>
	static void IncentivizedAdResult(ShowResult result){
		if (result == ShowResult.Finished) {
			PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") + AdvertisementHandler.GetInstance ().CoinsPerIncentivizedVideo);
		}
	}
}
