/*
 * Scene loading goes through the "MASHInGameLoadingAnimated" scene after the target name is stored
 * in PlayerPrefs; the class also holds a static count of main-menu displays.
 */
using UnityEngine;

public class MASHApplication{

	/// <summary>
	/// MainMenuButtons increments this on each main-menu Start; being static, it resets only when
	/// the process restarts.
	/// </summary>
	public static int MainMenuDisplayCount = 0;

	public static void LoadLevel(string name){
		PlayerPrefs.SetString ("MASHSceneToLoadName", name);
		Application.LoadLevel ("MASHInGameLoadingAnimated");
	}

}
