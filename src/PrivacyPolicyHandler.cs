using UnityEngine;

public class PrivacyPolicyHandler : MonoBehaviour {

	public UnityEngine.UI.Text Text;

	// Use this for initialization
	void Start () {
		Text.text = AdInitializer.PrivacyDialogueText;
	}

	public void Done(){
		Time.timeScale=1;
		Destroy (this.gameObject);
	}
	
	/// <summary>
	/// Opens the privacy policy and then closes the dialog, setting time back to normal.
	/// </summary>
	public void PrivacyButtonPress(){
		AdInitializer.PrivacyPolicyButtonPress ();
		Done ();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
