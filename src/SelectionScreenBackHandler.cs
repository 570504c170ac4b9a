/*
 * Shows the banner and the selection-screen ad on entry. Pressing Escape, which is also the
 * Android back button, returns to the scene named by MainMenuSceneName.
 */
using UnityEngine;

public class SelectionScreenBackHandler : MonoBehaviour {

    public string MainMenuSceneName = "MainMenu";
	// Use this for initialization
	void Start () {
        AdInitializer.ShowBannerView();
        AdInitializer.ShowSelectionScreenEntredAd();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            Debug.Log("selectionscene Back1 ");
            Application.LoadLevel(MainMenuSceneName);
            
            Debug.Log("selectionscene Back 2");

        }
	}
}
