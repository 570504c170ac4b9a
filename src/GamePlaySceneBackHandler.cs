/*
 * On gameplay start it hides the banner and requests the start ad. Escape then toggles the exit
 * dialogue, creating it from the prefab or destroying the open one.
 */
using UnityEngine;

public class GamePlaySceneBackHandler : MonoBehaviour {
	
	public GameObject ExitDialogue;
	private GameObject ExitDialogueInstance;
	// Use this for initialization
	void Start () {
		AdInitializer.HideBannerView ();
		AdInitializer.ShowGamePlayStartAdd ();
	}

	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown (KeyCode.Escape)) {
			UnityEngine.Debug.Log("Escape Button Pressed");
			if(ExitDialogueInstance!=null){
				// The time scale is restored here because destroying the dialogue directly skips
				// its own No handler, which would otherwise reset it.
				Time.timeScale=1F;
				Destroy(ExitDialogueInstance);
				UnityEngine.Debug.Log("Destroy Exit Dialogue");
			}else{
				UnityEngine.Debug.Log("Instantiating Exit Dialogue");
				ExitDialogueInstance =Instantiate(ExitDialogue) as GameObject;				
			}
		}
		
	}
}
