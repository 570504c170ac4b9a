/*
 * Locks or unlocks one level-selection entry by setting interactable on whichever Button or Toggle
 * the object carries, and showing the Lock overlay while it is locked.
 */
using UnityEngine;

public class LevelSelectionButton : MonoBehaviour {

public GameObject Lock;
	UnityEngine.UI.Text t;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Either component may be missing and both are handled, but Lock must be assigned.
	/// </summary>
	public void LockButton(){
		if(this.gameObject.GetComponent<UnityEngine.UI.Button>()!=null){
			this.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
		}
		if(this.gameObject.GetComponent<UnityEngine.UI.Toggle>()!=null){
			this.gameObject.GetComponent<UnityEngine.UI.Toggle>().interactable = false;
		}
		Lock.SetActive (true);
	}
	public void UnlockButton(){
		if(this.gameObject.GetComponent<UnityEngine.UI.Button>()!=null){
			this.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
		}
		if(this.gameObject.GetComponent<UnityEngine.UI.Toggle>()!=null){
			this.gameObject.GetComponent<UnityEngine.UI.Toggle>().interactable = true;
		}
		Lock.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
