/*
 * Shows OnLoad only on the first load of each scene, keyed in PlayerPrefs by the loaded scene's
 * name.
 */
using UnityEngine;

public class FirstTimeSceneLoad : MonoBehaviour {

	public GameObject OnLoad;
	
	void Start () {
		string scenename = Application.loadedLevelName;
		if (!PlayerPrefs.HasKey (scenename)) {
			OnLoad.SetActive (true);	
			PlayerPrefs.SetInt(scenename, 1);
		}
		else {
			OnLoad.SetActive (false);

		}
	}

	void Update () {

	}

}
