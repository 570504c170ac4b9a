using UnityEngine;

/// <summary>
/// Opens the information dialog one time per request set in AdInitializer, checking every frame.
/// </summary>
public class InformationDialogueCheck : MonoBehaviour {
	
	public GameObject InformationDialogue;
	public GameObject InformationDialogueInstance;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(AdInitializer.WillShowInformationDialogue){
			// The flag is cleared before the dialog is created, so only one dialog is made for
			// each request.
			AdInitializer.WillShowInformationDialogue=false;
			InformationDialogueInstance=Instantiate (InformationDialogue) as GameObject;
		}
	}
}
