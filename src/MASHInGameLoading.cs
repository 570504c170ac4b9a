using UnityEngine;

/// <summary>
/// Loads the scene that was saved by MASHApplication.LoadLevel.
/// </summary>
public class MASHInGameLoading : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.LoadLevel (PlayerPrefs.GetString ("MASHSceneToLoadName"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
