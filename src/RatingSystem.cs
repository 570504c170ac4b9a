/*
 * Decides when to show a rating dialog and keeps its state in PlayerPrefs across launches. Awake
 * keeps one persistent instance. Start measures the hours since the last launch and since the day
 * timer began, counts the launch, and asks TestLaunchConditions whether the day rule or the launch
 * rule is due. EventDidOccur counts named events and shows the dialog when one reaches its limit.
 * The dialog's buttons call the Start and Stop remind methods, which switch each rule between its
 * first limit and its longer reminder limit.
 */
using UnityEngine;
using System;
public class RatingSystem : MonoBehaviour {



    /// <summary>
    /// Each entry's name is also the PlayerPrefs key of its counter.
    /// </summary>
    public RateEvent[] RatingEvents;
    [HideInInspector]
    public float HoursSinceLastLaunch;
    [HideInInspector]
    public float HoursSinceDayBasedRatingStarted;
    [HideInInspector]
    public int LaunchCount;
    /// <summary>
    /// Days since the day timer started: the first value applies before the first prompt, the
    /// second after remind-me-later.
    /// </summary>
    public int OnLaunchDayLimit = 4;
    public int OnLaunchDayReminder = 6;

    /// <summary>
    /// Launch counts for the same two stages of the launch-count rule.
    /// </summary>
    public int OnLaunchLaunchLimit = 6;
    public int OnLaunchLaunchReminder = 12;

    
    /// <summary>
    /// OR shows the dialog when either rule is due; AND needs both rules to be due.
    /// </summary>
    public ConditionType LaunchConditionType = ConditionType.OR;

    public static RatingSystem Instance;
    public GameObject RatingDialoguePrefab;

    [HideInInspector]
    public GameObject RatingDialogueInstance;

    // Use this for initialization
    public void Start () {

        DateTime Now = DateTime.Now;
        String stored = PlayerPrefs.GetString("LastLaunchTime");
        String dstored = PlayerPrefs.GetString("DayBasedRatingTimeStart");

        Debug.Log("Last Saved Time" + stored);
        // An empty stored time marks a first launch. Only the day timer is started, and both hour
        // fields keep their defaults.
        if (stored == string.Empty)
        {
            Debug.Log("Game Is Launching For The First Time");
            PlayerPrefs.SetString("DayBasedRatingTimeStart",Now.ToString());

        }
        else
        {
            DateTime old;
            // Times are written with DateTime.ToString and read back with TryParse, both using the
            // current culture.
            DateTime.TryParse(stored, out old);
            TimeSpan elapsed = Now.Subtract(old);
            HoursSinceLastLaunch = (float)elapsed.TotalHours;

            DateTime dold;
            DateTime.TryParse(dstored, out dold);
            TimeSpan Delapsed = Now.Subtract(dold);
            HoursSinceDayBasedRatingStarted = (float)Delapsed.TotalHours;
        }
       
    
    
        Debug.Log("Hours Since Last Launch" + HoursSinceLastLaunch );
        Debug.Log("Hours Since HoursSinceDayBasedRatingStarted" +HoursSinceDayBasedRatingStarted );
        // The count includes this launch, so the sixth launch gives 6 and meets the default
        // OnLaunchLaunchLimit.
        PlayerPrefs.SetInt("LaunchedCount", PlayerPrefs.GetInt("LaunchedCount") + 1);
        LaunchCount = PlayerPrefs.GetInt("LaunchedCount");

        // TestLaunchConditions resets the counter or timer of the rule that fired, even when the
        // disabled flag then suppresses the dialog.
        RatingDialogueType Show = TestLaunchConditions();
        if (Show != RatingDialogueType.None && PlayerPrefs.GetInt("RatingSystemDisabled") != 1)
        {
            Debug.Log("Launch Conditions passed");
            ShowRatingUnconditionaly();
            if (RatingDialogueInstance != null)
            {
                // The dialog reads Type only when a button is pressed, so setting it after
                // instantiation is enough.
                RatingDialogueInstance.GetComponent<RatingDialogueHandler>().Type = Show;
            }
        }
        // Saved last, so the next launch measures from this one.
        PlayerPrefs.SetString("LastLaunchTime", Now.ToString());

    }


    public void Awake()
    {
        // A destroyed Unity object also tests false here, so a destroyed instance is replaced.
        if (!Instance) // if variable is null
        {
            Debug.Log("Assigning Gameobject");
            
            // DontDestroyOnLoad works only on root objects, so the object is detached from its
            // parent first.
            gameObject.transform.parent = null;
            // give the variable a reference to THIS object
            Instance = this;
            // set this object not to destroy
            DontDestroyOnLoad(gameObject);

            Debug.Log(""+Instance.gameObject.name);
        }
        else // the variable is already assigned
        {
            Debug.Log("Destroying" +gameObject.name);
            // Duplicates from reloaded scenes are removed at once, which keeps the first instance.
            DestroyImmediate(gameObject);
        }
        Debug.Log("Awake" + Instance.gameObject.name);
    }


    public void ResetDayBasedRatingTimeStart()
    {
        PlayerPrefs.SetString("DayBasedRatingTimeStart",DateTime.Now.ToString());
    }


    public void ResetLaunchCount()
    {
        PlayerPrefs.SetInt("LaunchedCount", 0);
    }

    public void StopDayBasedRatingRemindMeLatter()
    {
        PlayerPrefs.SetInt("DayBasedRatingRemindMeLatterStarted", 0);

    }

    public void StopDayBasedRatingRemindMeLatterAndReset()
    {
        ResetDayBasedRatingTimeStart();
        PlayerPrefs.SetInt("DayBasedRatingRemindMeLatterStarted", 0);

    }

    /// <summary>
    /// Remind-later restarts the day timer and switches the day rule to OnLaunchDayReminder.
    /// </summary>
    public void StartDayBasedRatingRemindMeLatter()
    {
        ResetDayBasedRatingTimeStart();
        PlayerPrefs.SetInt("DayBasedRatingRemindMeLatterStarted", 1);

    }

    public void StopLaunchCountRemindMeLatter()
    {
        PlayerPrefs.SetInt("LaunchCountRemindMeLatterStarted", 0);

    }

    public void StopLaunchCountRemindMeLatterAndReset()
    {
        ResetLaunchCount();
        PlayerPrefs.SetInt("LaunchCountRemindMeLatterStarted", 0);

    }

    /// <summary>
    /// Counting restarts from 0 under OnLaunchLaunchReminder, and the next Start raises it to 1.
    /// </summary>
    public void StartLaunchCountRemindMeLatter()
    {
        ResetLaunchCount();
        PlayerPrefs.SetInt("LaunchCountRemindMeLatterStarted",1);

    }





    /// <summary>
    /// The day limits are compared with the days since the day-based rating started. The reminder
    /// limits apply once the matching remind flag is 1.
    /// </summary>
    public RatingDialogueType TestLaunchConditions()
    {
        RatingDialogueType Show = RatingDialogueType.None;
        bool DayBasedRatingTestResult = false;
        bool LaunchCountBasedTestResult = false;


        int DayBasedRatingRemindMeLatterStarted = PlayerPrefs.GetInt("DayBasedRatingRemindMeLatterStarted");
        // Example with defaults: 100 hours is about 4.17 days. That meets the 4-day limit while no
        // reminder is pending, but not the 6-day reminder.
        if (HoursSinceDayBasedRatingStarted / 24f >= OnLaunchDayLimit && DayBasedRatingRemindMeLatterStarted == 0)
        {
            DayBasedRatingTestResult = true;
        }
        if (HoursSinceDayBasedRatingStarted / 24f >= OnLaunchDayReminder && DayBasedRatingRemindMeLatterStarted == 1)
        {
            DayBasedRatingTestResult = true;
        }

        int LaunchCountRemindMeLatterStarted = PlayerPrefs.GetInt("LaunchCountRemindMeLatterStarted");
        if (LaunchCount >= OnLaunchLaunchLimit && LaunchCountRemindMeLatterStarted == 0)
        {
            LaunchCountBasedTestResult = true;
        }

        if (LaunchCount >= OnLaunchLaunchReminder && LaunchCountRemindMeLatterStarted == 1)
        {
            LaunchCountBasedTestResult = true;
        }

        bool Result = false;

        if (LaunchConditionType == ConditionType.AND)
        {
            if (DayBasedRatingTestResult && LaunchCountBasedTestResult)
            {
                Result = true;
            }
        }

        if (LaunchConditionType == ConditionType.OR)
        {
            if (DayBasedRatingTestResult || LaunchCountBasedTestResult)
            {
                Result = true;
            }
        }

        // If both rules pass, both are reset, and the launch-count type wins because it is
        // assigned last.
        if (Result)
        {
            if (DayBasedRatingTestResult)
            {
                Show = RatingDialogueType.DayBased;
                ResetDayBasedRatingTimeStart();
            }

            if (LaunchCountBasedTestResult)
            {
                Show = RatingDialogueType.LaunchCountBased;
                ResetLaunchCount();    
            }
               
        }

        Debug.Log("");

        Debug.Log("Testing Launch Conditions" + Show);

        return Show;
    }





    void ShowRatingUnconditionaly()
    {

        Debug.Log("Showing Rating ");
        RatingDialogueInstance = GameObject.Instantiate(RatingDialoguePrefab)as GameObject;
    }



    public void ResetEventWithEventName(String eventName)
    {
        PlayerPrefs.SetInt(eventName, 0);
    }


    public void EventDidOccur(String eventName)
    {
        bool EventLimitReached = false;
        for (int i = 0; i < RatingEvents.Length; i++)
        {


            RateEvent Event = RatingEvents[i];

            // The counter is stored under the event name itself, so event names must not clash
            // with other PlayerPrefs keys.
            if (Event.RateEventName.CompareTo(eventName) == 0 )
            {
                int Count = PlayerPrefs.GetInt(eventName);
                Count++;
                PlayerPrefs.SetInt(eventName, Count);

                Debug.Log("Events Occured " + Count + " Total Events To Occor " + Event.RateEventLimit + " Event Name is " + eventName);
                // Example: with a limit of 3, the third call shows the prompt and the counter then
                // returns to 0.
                if (Count >= Event.RateEventLimit)
                {
                    EventLimitReached = true;
                    break;
                }
            }
        }

        // The counter resets even when the disabled flag stops the dialog.
        if (EventLimitReached)
        {
            ResetEventWithEventName(eventName);
            Debug.Log("Showing Event Based Rating Dialogue");

            int RatingSystemDisabled = PlayerPrefs.GetInt("RatingSystemDisabled");
            if (RatingSystemDisabled != 1)
            {
                Debug.Log("Showing Event Based Rating");
                ShowRatingUnconditionaly();
            }
            if (RatingDialogueInstance != null)
            {
                RatingDialogueInstance.GetComponent<RatingDialogueHandler>().Type = RatingDialogueType.EventBaseds;
            }
        }

    }
    // Update is called once per frame
    void Update () {
	
	}
}
