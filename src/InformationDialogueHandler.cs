using UnityEngine;

/// <summary>
/// Fills the dialog from text held in AdInitializer; closing it sets time back to normal.
/// </summary>
public class InformationDialogueHandler : MonoBehaviour {

	public UnityEngine.UI.Text Text;
	public UnityEngine.UI.Text Heading;

	// Use this for initialization
	void Start () {
		Text.text = AdInitializer.InformationDialogueText;
		Heading.text = AdInitializer.InformationDialogueHeading;
	}
	
	public void DoneInformation(){
		Time.timeScale=1;
		Destroy (this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
