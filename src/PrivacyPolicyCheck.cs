using UnityEngine;

/// <summary>
/// Opens the privacy dialog one time per request set in AdInitializer.
/// </summary>
public class PrivacyPolicyCheck : MonoBehaviour {
	
	public GameObject PrivacyDialogue;
	public GameObject PrivacyDialogueInstance;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(AdInitializer.WillShowPrivacyDialogue){
			// The flag is cleared first, so only one dialog is made for each request.
			AdInitializer.WillShowPrivacyDialogue=false;
			PrivacyDialogueInstance=Instantiate (PrivacyDialogue) as GameObject;
		}
	}
}
