/*
 * Shows the update text held by AdInitializer and closes itself on either button, restoring normal
 * time scale. The update button reuses AdInitializer's rate-us action.
 */
using UnityEngine;
using UnityEngine.UI;
public class UpdateDialogueHandler : MonoBehaviour
{
    public Text UpdateText;
    // Use this for initialization
    void Start()
    {
        UpdateText.text = AdInitializer.UpdateDialogueText;

    }

    public void Done()
    {
        Time.timeScale = 1;
        Destroy(gameObject);
    }



    public void NotNowButtonPressed()
    {
        Done();
    }
    public void UpdateButtonPress()
    {
        AdInitializer.RateUsButtonPress();
        Done();
    }


    void Update()
    {

    }
}
