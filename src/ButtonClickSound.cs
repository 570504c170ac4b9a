/*
 * Plays a click clip whenever the Button, Dropdown, Slider or Toggle on the same object fires its
 * event. Start hooks ProduceSound onto each of these controls that is present. It then adds a new
 * AudioSource routed to the chosen mixer group, and every later click replays the clip on that
 * source.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonClickSound : MonoBehaviour
{

    public AudioClip Clip;
    UnityEngine.Events.UnityAction Action;

    public AudioMixerGroup Mixer;

    public AudioSource Audio;
    // Use this for initialization
    void Start()
    {
        Button b = GetComponent<Button>();
        if (b != null)
        {
            Action += ProduceSound;
            b.onClick.AddListener(Action);
        }
        Dropdown dropDown = GetComponent<Dropdown>();
        if (dropDown != null)
        {
            dropDown.onValueChanged.AddListener(delegate {
                ProduceSound();
            });
        }
        Slider slider =  GetComponent<Slider>();
        if (slider != null)
        {
            slider.onValueChanged.AddListener(delegate {
                ProduceSound();
            });
        }
        Toggle togle = GetComponent<Toggle>();
        if (togle != null)
        {
            togle.onValueChanged.AddListener(delegate {
                ProduceSound();
            });
        }

     

        Audio = gameObject.AddComponent<AudioSource>();
        Audio.clip = Clip;
        // A spatial blend of 0 plays the clip in 2D, so its loudness does not depend on where the
        // listener is.
        Audio.spatialBlend = 0;
        Audio.outputAudioMixerGroup = Mixer;
        Audio.playOnAwake = false;
    }

    /// <summary>
    /// The float and int overloads ignore their argument and only play the clip.
    /// </summary>
    public void ProduceSound(float v)
    {
        ProduceSound();
    }
    public void ProduceSound(int v)
    {
        ProduceSound();
    }
    public void ProduceSound ()
    {
        Audio.Play();
        
    }
    // Update is called once per frame
    void Update()
    {

    }
}
