using UnityEngine;

/// <summary>
/// Waits until ads are set up before showing the game-start ad.
/// </summary>
public class MainMenuHandler : MonoBehaviour {
	// Use this for initialization
	void Start () {
		TestIconAdShow ();
	}

	public void TestIconAdShow(){
		if (AdInitializer.initialized) {	
			AdInitializer.ShowGameStartedAdd();
		} else {
			// Checks again every second until AdInitializer is initialized.
			Invoke("TestIconAdShow",1f);
		}
	
	}


	public void LoadAdsTestSceneWithLoadingScreen(){
		MASHApplication.LoadLevel ("AdsTestScene");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
