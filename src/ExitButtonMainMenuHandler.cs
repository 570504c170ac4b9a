using UnityEngine;

public class ExitButtonMainMenuHandler : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Slows time down almost to a stop while the dialog is open; both buttons set it back to
		// 1.
		Time.timeScale=0.01f;
		AdInitializer.ShowMainMenuExitDialogueAdd ();
		UnityEngine.Debug.Log ("Exit Dialogue");
	}
	
	
	public void ExitGameplayNoPressed(){
		Time.timeScale=1;
		Destroy (this.gameObject);
	}
	
	
	public void ExitGameplayYesPressed(){
		Time.timeScale=1;
		UnityEngine.Debug.Log ("Quting Application");
		Application.Quit ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
