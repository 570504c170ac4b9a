/*
 * Maps four UI actions to tutorial step indices 0 to 3 and reports each one to TutorialManager.
 * The manager acts on a report only when it matches the step being shown, apart from the last
 * index, which ends the tutorial.
 */
using UnityEngine;

public class TutorialCompleteTests : MonoBehaviour {

    // Use this for initialization

    public TutorialManager Manager;
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void DriveCarPressed ()
    {
        Manager.TutorialHelpDidCompleted(0);
    }
    public void RacePressed()
    {
        Manager.TutorialHelpDidCompleted(1);
    }
    public void BrakePressed()
    {
        Manager.TutorialHelpDidCompleted(2);
    }
    public void ControlCarPressed()
    {
        Manager.TutorialHelpDidCompleted(3);
    }
    public void AllHelpDone ()
    {
        // Removes only this component, not the game object.
        Destroy(this);
    }
}
