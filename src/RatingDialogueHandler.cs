/*
 * Drives the rating dialog: it slows game time while open and closes itself on any button. Its
 * Type, set by RatingSystem, decides which reminder cycle each button stops or restarts. Rate also
 * sets the flag that blocks later dialogs.
 */
using UnityEngine;

public class RatingDialogueHandler : MonoBehaviour {
    public RatingDialogueType Type;
	// Use this for initialization
	void Start () {
        // Time is slowed rather than paused, and DoneRating restores it to 1.
        Time.timeScale = 0.1f;
	}
	void OnDestroy()
	{
		print("Script was destroyed");
        // The time scale is restored even when the dialog is destroyed by other means.
        DoneRating();
	}

    public void DoneRating()
    {
        Time.timeScale = 1;
        Destroy(gameObject);
    }


    public void RateButtonPressed()
    {
        AdInitializer.RateUsButtonPress();
        // Destroy is deferred until the end of the frame, so the steps after DoneRating still run.
        DoneRating();
        if (Type == RatingDialogueType.DayBased)
        {
            RatingSystem.Instance.StopDayBasedRatingRemindMeLatter();
        }

        if (Type == RatingDialogueType.LaunchCountBased)
        {
            RatingSystem.Instance.StopLaunchCountRemindMeLatter();
        }
        // Setting this stops later dialogs, event-based, day and launch alike.
        PlayerPrefs.SetInt("RatingSystemDisabled", 1);
    }


    public void NotNowButtonPressed()
    {
        DoneRating();
        if (Type == RatingDialogueType.DayBased)
        {
            RatingSystem.Instance.StopDayBasedRatingRemindMeLatter();
        }

        if (Type == RatingDialogueType.LaunchCountBased)
        {
            RatingSystem.Instance.StopLaunchCountRemindMeLatter();
        }
    }

    public void RemindMeLatterButtonPressed()
    {
        if (Type == RatingDialogueType.LaunchCountBased)
        {
            RatingSystem.Instance.StartLaunchCountRemindMeLatter();
        }

        if (Type == RatingDialogueType.DayBased)
        {
            RatingSystem.Instance.StartDayBasedRatingRemindMeLatter();
        }

        // An event-based prompt restarts both reminder cycles, resetting the launch count and the
        // day timer.
        if (Type == RatingDialogueType.EventBaseds)
        {
            RatingSystem.Instance.StartLaunchCountRemindMeLatter();
            RatingSystem.Instance.StartDayBasedRatingRemindMeLatter();
        }
        DoneRating();
    }


    // Update is called once per frame
    void Update () {
	
	}
}
