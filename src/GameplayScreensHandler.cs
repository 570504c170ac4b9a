/*
 * Owns the gameplay overlays (pause, level complete, level failed and random card) and switches
 * between them. A static Instance lets game code call the static complete and fail methods, and
 * the NonStatic wrappers serve UI events. Screens left unassigned are looked up by name, and all
 * three main screens start hidden. Time is slowed to 0.01 while an overlay is up and set back to 1
 * when leaving it. Level unlocking and selection are kept in PlayerPrefs.
 */
using UnityEngine;

public class GameplayScreensHandler : MonoBehaviour {

	public GameObject PauseScreen;
	public GameObject GCScreen;
	public GameObject GFScreen;


	public GameObject RandomCardScreen;

	/// <summary>
	/// Set in Start, so the static methods work only after this component has started.
	/// </summary>
	public static GameplayScreensHandler Instance;
	public bool GiveCardOnLevelComplete;
	
	// Use this for initialization
	void Start () {
		Instance = this;

		if(PauseScreen==null){
			PauseScreen=GameObject.Find("PauseScreen");
		}
		if(GCScreen==null){
			GCScreen=GameObject.Find("GameCompleteScreen");
		}

		if(GFScreen==null){
			GFScreen=GameObject.Find("GameFailScreen");
		}




		if(GCScreen!=null){
			GCScreen.SetActive(false);
		}

		if(PauseScreen!=null){
			PauseScreen.SetActive(false);
		}

		if(GFScreen!=null){
			GFScreen.SetActive(false);
		}

	}
	
	public void PauseButtonPressed(){
		Time.timeScale=0.01F;
		if(!PauseScreen.activeSelf){
			PauseScreen.SetActive(true);
			AdInitializer.ShowGamePausedAdd();
		}
	}
	
	public void ResumeButtonPressed(){
		Time.timeScale=1;
		if(PauseScreen.activeSelf){
			PauseScreen.SetActive(false);
		}
	}
	
	public static void LevelDidCompleted(){
		Time.timeScale=0.01F;

		// With the card option on, the random card screen comes first, and GiftDidGivenNonStatic
		// later hides it and shows the complete screen.
		if(Instance.GiveCardOnLevelComplete){
			Instance.RandomCardScreen.SetActive(true);
		}else{
			ShowLevelCompleteScreen();
		}
	}
	public static void ShowLevelCompleteScreen(){
	
		// The guard keeps repeated calls from unlocking twice or requesting a second ad.
		if(!Instance.GCScreen.activeSelf){
		
			
			int UnlockedLevelsCount=PlayerPrefs.GetInt("UnlockedLevelsCount");
			int SelectedLevel=PlayerPrefs.GetInt("SelectedLevel");
			int TotalLevels=PlayerPrefs.GetInt("TotalLevels");
			
			// Unlocks the next level only when the newest unlocked level is completed. With 3
			// unlocked, level 2 selected and 5 in total, the count becomes 4; replaying level 0
			// changes nothing, and finishing level 4 of 5 never goes past the total.
			if(SelectedLevel+1==UnlockedLevelsCount){
				if(SelectedLevel+1<TotalLevels){
					PlayerPrefs.SetInt("UnlockedLevelsCount",UnlockedLevelsCount+1);
				}
			}
			Instance.GCScreen.SetActive(true);
			AdInitializer.ShowGameCompleteScreenAdd();
		}
	}
	
	public void LevelDidCompletedNonStatic(){
		LevelDidCompleted();
	}

	public void GiftDidGivenNonStatic(){
		UnityEngine.Debug.Log ("Gift Did Given Non Static");
		RandomCardScreen.SetActive (false);
		ShowLevelCompleteScreen ();
	}
	
	public void LevelDidFailedNonStatic(){
		LevelDidFailed();
	}
	
	public static void LevelDidFailed(){
		if(!Instance.GFScreen.activeSelf){
			Instance.GFScreen.SetActive(true);
			Time.timeScale=0.01F;
			AdInitializer.ShowGameFaillScreenAdd();
		}
	}
	
	public void RestartButtonPressed(){
		Time.timeScale=1;
		MASHApplication.LoadLevel("Gameplay");
	}
	
	public void HomeButtonPressed(){
		Time.timeScale=1;
		MASHApplication.LoadLevel("LevelSelection");
		AdInitializer.ShowBackToMainMenuScreenAdd();
	}
	
	public void NextLevelButtonPressed(){
		int level=PlayerPrefs.GetInt("SelectedLevel");
		int totalleves=PlayerPrefs.GetInt("TotalLevels");
		// Advances unless this is the last level: with 5 levels, 3 becomes 4, but 4 stays and is
		// replayed.
		if(level<totalleves-1){
			PlayerPrefs.SetInt("SelectedLevel",level+1);
		}
		RestartButtonPressed();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
