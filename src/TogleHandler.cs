/*
 * Every frame, shows OnOn while the Toggle on this object is on and OnOff while it is off. Either
 * target may be left unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class TogleHandler : MonoBehaviour {

    // Use this for initialization

    public GameObject OnOn;
    public GameObject OnOff;
    public Toggle Tog;
	void Start ()
    {
        // This overwrites any Toggle assigned in the inspector.
        Tog = GetComponent<Toggle>();
	}

    void Update ()
    {
        if (OnOn != null )
        {
            OnOn.SetActive(Tog.isOn);
        }
        if (OnOff != null)
        {
            OnOff.SetActive(!Tog.isOn);
        }
    }
}
