using UnityEngine;

public class UpdateDialogueShowTest : MonoBehaviour
{
    public GameObject UpdateDialogue;
    public GameObject UpdateDialogueInstance;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The flag is cleared before creating the dialog, so it is shown once per request.
        if (AdInitializer.WillShowUpdateDialogueOnMainMenu)
        {
            AdInitializer.WillShowUpdateDialogueOnMainMenu = false;
            UpdateDialogueInstance = GameObject.Instantiate(UpdateDialogue)as GameObject;
        }
    }
}
