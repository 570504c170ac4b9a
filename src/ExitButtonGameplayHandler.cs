/*
 * Gameplay exit confirmation. While open, it slows time to 0.01 and requests an exit ad. No
 * restores time and removes the dialogue. Yes restores time and loads the main menu, named by
 * settings, through the loading scene.
 */
using UnityEngine;

public class ExitButtonGameplayHandler : MonoBehaviour {
	
	public string GameplayExitSceneName;
	
	// Use this for initialization
	void Start () {
		Time.timeScale=0.01f;
		AdInitializer.ShowGameplayExitDialogueAdd ();

		GameplayExitSceneName=MASHGameplaySettings.getMAIN_MENU_NAME();
	}
	
	
	public void ExitGameplayNoPressed(){
		Time.timeScale=1;
		Destroy (this.gameObject);
	}
	
	
	public void ExitGameplayYesPressed(){
		Time.timeScale=1;
		MASHApplication.LoadLevel(GameplayExitSceneName);
		AdInitializer.ShowBackToMainMenuScreenAdd ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
