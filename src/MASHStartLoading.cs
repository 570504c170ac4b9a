using UnityEngine;

/// <summary>
/// Loads the first scene once the intro animation has had time to play.
/// </summary>
public class MASHStartLoading : MonoBehaviour {

	public string SceneToLoad="MainMenu";
	public float AnimationTime = 1f;
	// Use this for initialization
	
	
	void Start () {
		// The extra 0.2 seconds lets the last frame of the animation show before the load starts.
		Invoke ("StartLoading", AnimationTime + 0.2f);
	}
	
	private void StartLoading(){
		Application.LoadLevel (SceneToLoad);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
