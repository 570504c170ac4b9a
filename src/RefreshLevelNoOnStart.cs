using UnityEngine;
using UnityEngine.UI;

public class RefreshLevelNoOnStart : MonoBehaviour {


    private Text Label;

    public string LevelPrefix = "Level ";

    // Use this for initialization
    void Start () {
        // SelectedLevel is zero-based and shown plus one, so a missing key gives "Level 1". The label
        // is set only once, at Start.
        int selectedLevel = PlayerPrefs.GetInt("SelectedLevel");
        Label = gameObject.GetComponent<Text>();
        Label.text = LevelPrefix + (selectedLevel + 1).ToString();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
