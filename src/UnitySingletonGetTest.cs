using UnityEngine;

public class UnitySingletonGetTest : MonoBehaviour
{
    // Use this for initialization
	void Start ()
    {
        
	}

    public void GetInstance()
    {
        // Reading Instance creates the singleton object if none exists yet.
        UnitySingleton singleton = UnitySingleton.Instance;
    }

    public void GoToMainMenuButtonPressed()
    {
        MASHApplication.LoadLevel("MainMenu");
    }

	// Update is called once per frame
	void Update ()
    {
	
	}
}
