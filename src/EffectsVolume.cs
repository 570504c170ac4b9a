/*
 * Loads, saves and applies the effects volume. Start copies the "EffectsVolume" preference into
 * the slider. SetValue writes the slider back to that preference and sets the mixer parameter of
 * the same name from it.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class EffectsVolume : MonoBehaviour
{

    public Slider Slide;
    public AudioMixer Mixer;
    // Use this for initialization
    void Start()
    {
        float getSliderValue = 0f;
        getSliderValue = PlayerPrefs.GetFloat("EffectsVolume");
        Debug.Log("Geting Camera Far Setings 2" + getSliderValue);

        if (Slide != null)
        {
            Slide.value = getSliderValue;
        }
        SetValue();

    }
    /// <summary>
    /// The reset stores 0, which is also what a key that was never saved reads as.
    /// </summary>
    public void ResetToDefault()
    {
        Slide.value = 0;
        SetValue();
    }

    public void SetValue()
    {
        float getSliderValue = 0f;
        if (Slide != null)
        {
            getSliderValue = Slide.value;
            Debug.Log("Seting Camera Far Setings " + getSliderValue);
            PlayerPrefs.SetFloat("EffectsVolume", getSliderValue);
        }
        getSliderValue = PlayerPrefs.GetFloat("EffectsVolume");
        Mixer.SetFloat("EffectsVolume", getSliderValue);
    }

}
