/*
 * Binds the Dropdown on this object to the quality level. Its option index is saved as
 * "QualityLevel" and passed to QualitySettings, and Start restores the saved index, which is 0 if
 * it was never saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualitySettingsDropDown : MonoBehaviour {

    private Dropdown Quality;

    // Use this for initialization
    void Start () {
        Quality = GetComponent<Dropdown>();
        SetInitialValue();
    }

    public void SetInitialValue()
    {
       
        Quality.value = PlayerPrefs.GetInt("QualityLevel");
        SetValue();
    }

    public void SetValue ()
    {
        PlayerPrefs.SetInt("QualityLevel", Quality.value);
        // Passing true also applies settings that are costly to change, such as anti-aliasing.
        QualitySettings.SetQualityLevel(Quality.value, true);
    }

    public void ResetToDefault()
    {
        Quality.value = 1;
        SetValue();
    }

    // Update is called once per frame
    void Update () {
		
	}
}
