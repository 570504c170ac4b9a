using UnityEngine;
using UnityEngine.UI;

public class RefreshLevelNoOnStart : MonoBehaviour {


    private Text Label;

    public string LevelPrefix = "Level ";

    // Use this for initialization
    void Start () {
        // A missing key reads as 0, giving "Level 0". The label is set only once, at Start.
        int levelValueValue = PlayerPrefs.GetInt("SelectedLevel");
        Label = gameObject.GetComponent<Text>();
        Label.text = LevelPrefix + levelValueValue.ToString();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
