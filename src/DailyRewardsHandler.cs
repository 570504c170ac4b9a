/*
 * Decides at launch whether to open the daily reward dialogue and which reward is due. It destroys
 * itself when settings disable rewards, and does nothing once AdInitializer.DailyRewardCheck is
 * set, which it sets at the end of Start. If no "LastSavedTime" is stored, the cycle starts at
 * reward 0 and the dialogue opens. Otherwise the hours since that time are compared with the
 * cooldown. The dialogue also opens when settings say to always show it, and in that case it opens
 * in countdown mode if nothing is due.
 */
using UnityEngine;
using System;

public class DailyRewardsHandler : MonoBehaviour {
	public GameObject DailyRewardDialoguePrefab;
	private GameObject DailyRewardDialogueInstance;

	float HoursToCheckBeforeNextReward;

	int NextDailyRewardToShowIndex = -1;

	// Use this for initialization
	void Start () {
		if(!MASHGameplaySettings.getDailyRewardsAllowed()){
			Destroy(this.gameObject);
			return;
		}
		if (AdInitializer.DailyRewardCheck) {
			return;		
		}
		HoursToCheckBeforeNextReward = MASHGameplaySettings.getHoursToCheckBeforeNextReward();
		DateTime currentdate = System.DateTime.Now;
		bool ShowDailyRewardDialogue = false;
		if(MASHGameplaySettings.getAlwaysShowDailyRewardOnStart()){
			UnityEngine.Debug.Log("Show DailyReward Dialogue");
			ShowDailyRewardDialogue=true;
		}

		float HoursSinceLastLaunch = 0f;
		string PreviousDate = PlayerPrefs.GetString ("LastSavedTime");
		bool firsttime = false;
		// An empty saved time means no reward has been claimed yet, so the cycle index is reset to
		// 0.
		if (PreviousDate == string.Empty) {		
			UnityEngine.Debug.Log("Show DailyReward Dialogue 2");
			PlayerPrefs.SetInt("NextDailyRewardToShowIndex",0);
			firsttime=true;
			ShowDailyRewardDialogue=true;
		} else {

			DateTime previousdate = DateTime.Now;		
			// On a failed parse TryParse sets DateTime.MinValue, which makes the gap far exceed
			// any cooldown.
			DateTime.TryParse(PreviousDate,out previousdate);
			
			var timeSpanDifference = currentdate.Subtract (previousdate);
			float SecondsSinceLastLaunch = (float)timeSpanDifference.TotalSeconds;

			// For example, 90000 seconds is 1500 minutes, or 25 hours, which is more than a
			// 24-hour cooldown.
			float minutes = SecondsSinceLastLaunch / 60f;
			HoursSinceLastLaunch = minutes / 60f;
			
			if(HoursSinceLastLaunch > HoursToCheckBeforeNextReward){			
				ShowDailyRewardDialogue=true;
				UnityEngine.Debug.Log("Show DailyReward Dialogue 3");
			}
		}
		// Cleared first so that a due index left over from an earlier run is not shown; it is set
		// again only when the cooldown has passed or on the first launch.
		PlayerPrefs.SetInt("DailyRewardToShowNow",-1);		
		if(HoursSinceLastLaunch > HoursToCheckBeforeNextReward || firsttime ){
			int NextRewardIndexToShow = PlayerPrefs.GetInt ("NextDailyRewardToShowIndex");
			PlayerPrefs.SetInt ("DailyRewardToShowNow",NextRewardIndexToShow);
		}

		if(ShowDailyRewardDialogue){
			UnityEngine.Debug.Log("Showing Daily Reward");
			ShowDailyRewardScreen();
		}
		AdInitializer.DailyRewardCheck = true;
		NextDailyRewardToShowIndex = PlayerPrefs.GetInt ("NextDailyRewardToShowIndex");
	}

	public void ShowDailyRewardScreen(){	
		DailyRewardDialogueInstance = Instantiate(DailyRewardDialoguePrefab) as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
