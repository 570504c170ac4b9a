/*
 * Runs the daily reward dialogue. Start reads the cooldown hours and the product table from
 * MASHGameplaySettings, builds one cell per configured reward, and then lays the cells out from
 * two PlayerPrefs integers. "NextDailyRewardToShowIndex" counts the rewards already claimed in the
 * current cycle, and "DailyRewardToShowNow" holds the reward that can be claimed now, or -1 when
 * none is due. While none is due, LateUpdate counts down from the stored "LastSavedTime"; at zero
 * it marks the next reward as due and rebuilds the view. Claiming saves the time, advances the
 * cycle, gives the reward and destroys the dialogue.
 */
using UnityEngine;
using System;

public class DailyRewardDialogueHandler : MonoBehaviour {

	public ProductInfo[] Products;
	public DailyReward[] Rewards;
	/// <summary>
	/// Seconds between the saved claim time and RefreshClaim. SecondsElapsed starts from it and
	/// grows by each frame's deltaTime.
	/// </summary>
	float SecondsSinceLastLaunch;
	float HoursToCheckBeforeNextReward;
	float SecondsElapsed;
	public UnityEngine.UI.Text TimeDisplay;

	public GameObject Claim;
	public GameObject NoClaim;

	public GameObject ClaimObjectGlow;

	/// <summary>
	/// Starts at -100, which matches no cell and is not -1, so LateUpdate does not count down
	/// before RefreshClaim has read the real value.
	/// </summary>
	int CurrentDailyRewardToShowIndex = -100;

	public GameObject RewardCellPrefab;
	public GameObject RewardCellsParent;

	// Use this for initialization
	void Start () {
		HoursToCheckBeforeNextReward = MASHGameplaySettings.getHoursToCheckBeforeNextReward();
		Products = MASHGameplaySettings.getProducts();
		for(int i=0;i<Rewards.Length;i++){
			ProductInfo pinfo=null;
			if(Rewards[i].Reward==DailyReward.RewardType.Product){
				// ProductIdToGive indexes the settings' product array directly, so it must be in
				// range; rewards of other types get a null product.
				pinfo=Products[Rewards[i].ProductIdToGive];
			}
			Rewards[i].Init(pinfo,i,RewardCellsParent,RewardCellPrefab);
		}
		RefreshClaim();
	}

	public void RefreshClaim(){
		// A count rather than an index: with 3, cells 0 to 2 show as claimed and
		// indexOfLastClaimedReward ends at 2.
		int previousRewardShown = PlayerPrefs.GetInt ("NextDailyRewardToShowIndex");
		CurrentDailyRewardToShowIndex = PlayerPrefs.GetInt ("DailyRewardToShowNow");
			
		if(CurrentDailyRewardToShowIndex!=-1){
			UnityEngine.Debug.Log("Show Daily Reward On Day"+CurrentDailyRewardToShowIndex);
		}

		// Hidden first; MarkAsClaim turns the glow back on only when a cell matches the due index.
		ClaimObjectGlow.SetActive (false);
		int indexOfLastClaimedReward = -1;
		for(int i=0;i<Rewards.Length;i++)
		{
			if(i<previousRewardShown){
				Rewards[i].UI.MarkAsAlreadyClaimed();
				Rewards[i].UI.Claimed.SetActive(true);
				indexOfLastClaimedReward=i;
			}else{
				Rewards[i].UI.MarkAsToClaimInFuture();
			}
			if(CurrentDailyRewardToShowIndex == i){						
				Rewards[i].UI.MarkAsClaim(ClaimObjectGlow);
			}
		}

		UnityEngine.Debug.Log("All Rewards Before Day Are Claimed"+previousRewardShown);			


		if (CurrentDailyRewardToShowIndex==-1) {
			string PreviousDate = PlayerPrefs.GetString ("LastSavedTime");
			DateTime previousdate = DateTime.Now;		
			// TryParse always overwrites previousdate; on a failed parse it becomes
			// DateTime.MinValue, so the elapsed time is huge and the countdown ends on the next
			// frame.
			DateTime.TryParse(PreviousDate,out previousdate);
			
			DateTime currentdate = System.DateTime.Now;
			var timeSpanDifference = currentdate.Subtract (previousdate);
			SecondsSinceLastLaunch = (float)timeSpanDifference.TotalSeconds;


			SecondsElapsed=SecondsSinceLastLaunch;
			NoClaim.SetActive (true);
			Claim.SetActive (false);
		} else {
			NoClaim.SetActive (false);
			Claim.SetActive (true);		
		}

		float rewardcellSpacing = 0f;

		UnityEngine.UI.HorizontalLayoutGroup horizontalGroup=RewardCellsParent.GetComponent<UnityEngine.UI.HorizontalLayoutGroup>();
		if(horizontalGroup!=null){
			rewardcellSpacing=horizontalGroup.spacing;
		}
		// Distance from one cell's start to the next: the prefab width plus the layout group's
		// spacing, or no spacing when there is no layout group.
		float singleRewardCellwidth=RewardCellPrefab.GetComponent<RectTransform>().rect.width + rewardcellSpacing;

	

		// Slides the strip so the cell after the last claimed one sits near the middle. With a
		// pitch of 120, last claimed 2 and a viewport 600 wide: k=3, xpos = -360 - 60 + 300 =
		// -120.
		indexOfLastClaimedReward++;
		float xpos = (singleRewardCellwidth * indexOfLastClaimedReward)*-1;
		xpos-=(singleRewardCellwidth/2);
		xpos+=(RewardCellsParent.transform.parent.GetComponent<RectTransform>().rect.width /2);
		RewardCellsParent.transform.localPosition = new Vector3 (xpos, RewardCellsParent.transform.localPosition.y, RewardCellsParent.transform.localPosition.z);
	}

	public void UpdateTime () {
		SecondsElapsed += Time.deltaTime;

		TimeSpan elapsedSpan = TimeSpan.FromSeconds(SecondsElapsed);

		// Time left is the cooldown minus the elapsed time. With 24 hours and 23:59:30 elapsed,
		// the display reads 00:00:30.
		TimeSpan timeLeft = TimeSpan.FromHours (HoursToCheckBeforeNextReward);
		timeLeft=timeLeft.Subtract(elapsedSpan);

		double left=timeLeft.TotalSeconds;
		// Once the cooldown has passed, the next cycle index becomes the due reward. RefreshClaim
		// then reads a value other than -1, which shows Claim and stops LateUpdate's countdown.
		if (left <= 0f) {
			int previousRewardShown = PlayerPrefs.GetInt ("NextDailyRewardToShowIndex");
			PlayerPrefs.SetInt ("DailyRewardToShowNow", previousRewardShown);
			RefreshClaim ();
			return;
		}

		
		// Shows the Hours, Minutes and Seconds components of the span, each as two digits.
		string display = string.Format ("{0:D2}:{1:D2}:{2:D2}",
		                                 timeLeft.Hours, 
		                                 timeLeft.Minutes, 
		                                 timeLeft.Seconds);
		
		TimeDisplay.text = display;

	}
	
	// Update is called once per frame
	public void LateUpdate () {
		// The countdown runs only while no reward is due.
		if(CurrentDailyRewardToShowIndex == -1){
			UpdateTime();
		}
	}

	public void CloseButtonPressed(){
		Time.timeScale=1;
		Destroy (this.gameObject);
	}

	public void ClaimDailyReward(){

		DateTime mydate=DateTime.Now;
		// The claim moment becomes the start of the next cooldown, both for this countdown and for
		// DailyRewardsHandler at launch.
		PlayerPrefs.SetString("LastSavedTime",mydate.ToString());


		int NextRewardIndexToShowNext = PlayerPrefs.GetInt ("NextDailyRewardToShowIndex");
		NextRewardIndexToShowNext++;
		// Wraps the cycle: with 7 rewards, 6 becomes 7 and then 0.
		if(NextRewardIndexToShowNext>=Rewards.Length){
			NextRewardIndexToShowNext=0;
		}
		PlayerPrefs.SetInt ("NextDailyRewardToShowIndex",NextRewardIndexToShowNext);
		PlayerPrefs.SetInt ("DailyRewardToShowNow",-1);

		// Uses the index read in RefreshClaim, which names a cell only while the Claim view is
		// shown.
		Rewards [CurrentDailyRewardToShowIndex].GiveReward ();
		Time.timeScale=1;
		Destroy (this.gameObject);
	}

	void Update () {
	
	}
}
