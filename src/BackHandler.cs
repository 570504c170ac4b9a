using UnityEngine;

public class BackHandler : MonoBehaviour {

    public string BackSceneName = "MainMenu";
	
    // Use this for initialization
	void Start ()
    {
        AdInitializer.ShowBannerView();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Unity also reports the Android back key as Escape, so either one leads to BackSceneName.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("selectionscene Back1 ");
            Application.LoadLevel(BackSceneName);
            Debug.Log("selectionscene Back 2");
        }
	}
}
