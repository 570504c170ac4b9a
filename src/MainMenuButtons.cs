/*
 * Main menu buttons. Scene changes go through MASHApplication, and the Store and product pages get
 * a back-scene name stored in PlayerPrefs. Other buttons forward to AdInitializer. Start hides the
 * rate-us dialogue and shows it again on some visits, counted by
 * MASHApplication.MainMenuDisplayCount.
 */
using UnityEngine;

public class MainMenuButtons : MonoBehaviour {

	public GameObject RateusDialogue;

	public ApplicationBrand Brand;

	// Use this for initialization
	void Start () {
		if(RateusDialogue==null){
			RateusDialogue = GameObject.Find ("RateUsDialogue");

		}
		// Brand always takes AdInitializer.SelectedBrand at Start, whatever the inspector holds.
		Brand = AdInitializer.SelectedBrand;
		CloseRateUs ();
		bool showratedialogue = false;
		// The count is checked before its increment. At 0 (first display) nothing is shown; at 1
		// the dialogue shows, and then at 3, 6, 9 and so on, while 2, 4 and 5 show nothing.
		if (MASHApplication.MainMenuDisplayCount > 0) {
			if (MASHApplication.MainMenuDisplayCount == 1) {
				showratedialogue=true;
			}else if(MASHApplication.MainMenuDisplayCount %3 ==0){
				showratedialogue=true;				
			}
		}
		if (showratedialogue) {
			if (RateusDialogue != null) {
				RateusDialogue.SetActive(true);
			}		
		}
		MASHApplication.MainMenuDisplayCount++;
	}
	public void ShowGameCompleteAd(){

		AdInitializer.ShowGameCompleteScreenAdd ();

	}
	public void StoreButtonPressed(){
		// Names the scene the Store returns to.
		PlayerPrefs.SetString ("StoreBackScene", "MainMenu");
		MASHApplication.LoadLevel ("Store");
	}
	public void ProductsPurchaseButtonPressed(){
		PlayerPrefs.SetString ("ProductBackScene", "MainMenu");
		MASHApplication.LoadLevel ("ProductPurchase");
	}
	public void StartButtonPressed(){
		MASHApplication.LoadLevel ("LevelSelection");
		AdInitializer.ShowStartButtonPressAdd ();
	}
	
	public void CloseRateUs(){
		if(RateusDialogue==null){
			return;
		}
		RateusDialogue.SetActive (false);
	}
	
	public void MoreAppsButtonClick(){
		AdInitializer.MoreAppsButtonPress ();
	}
	
	public void RateUsButtonClick(){
		AdInitializer.RateUsButtonPress ();
	}
	
	public void PrivacyPolicyButtonPress(){
		AdInitializer.PrivacyPolicyButtonPress ();
	}

	public void MoreAppsCBButtonClick(){
		AdInitializer.ShowCBMoreApps ();
	}

	public void FBButtonClick(){
		AdInitializer.FBButtonClick ();
	}
	public void TwitterButtonClick(){
		AdInitializer.TwitterButtonClick ();
	}
	
	public void GPlusButtonClick(){
		AdInitializer.GPlusButtonClick ();
	}
}
