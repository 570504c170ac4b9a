/*
 * On the main menu, Escape toggles the exit dialogue, and the exit button creates it through
 * GameExitButtonPressed.
 */
using UnityEngine;

public class MainMenuBackHandler : MonoBehaviour {

	public GameObject ExitDialogue;
	// Use this for initialization
	private GameObject ExitDialogueInstance;

	void Start () {
	
	}

	public void GameExitButtonPressed(){
		UnityEngine.Debug.Log ("Instantiating Exit Dialogue");
		ExitDialogueInstance = Instantiate (ExitDialogue) as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			UnityEngine.Debug.Log("Escape Button Pressed");
			// Destroying the dialogue here skips its own handlers, so time is restored first.
			if(ExitDialogueInstance!=null){
				Time.timeScale=1F;
				Destroy(ExitDialogueInstance);
				UnityEngine.Debug.Log("Destroy Exit Dialogue");
			}else{
				GameExitButtonPressed();
			}
		}
	}
}
