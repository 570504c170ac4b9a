using UnityEngine;

/// <summary>
/// Applies vSync and the target frame rate once, when the scene starts.
/// </summary>
public class FrameRate : MonoBehaviour {

	public vSyncCountType vSync;
	public int TargetFrameRate=60;

	void Start () {
		// The enum is cast straight to the count of vertical blanks, so its underlying values must
		// be valid vSyncCount values.
		QualitySettings.vSyncCount = (int)vSync;
		Application.targetFrameRate = TargetFrameRate;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
