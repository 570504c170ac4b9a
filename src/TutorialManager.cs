/*
 * Runs a sequence of tutorial steps, each with a help object, an optional control object and an
 * optional object to show on completion. Start hides all of them and schedules the first step,
 * which appears after its Delay. Reporting the current index as completed hides its help, shows
 * its completion object and schedules the next step. Reporting the last index ends the tutorial:
 * the UI parent is destroyed and every control object is left active.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialHelp
{
    public GameObject HelpGO;
    public GameObject ControlGO;
    public GameObject GoOnCompletion;
    public float Delay;
}


public class TutorialManager : MonoBehaviour
{

    public TutorialHelp[] Tutorial;

    /// <summary>
    /// Index of the step that is scheduled or shown. It moves past the end once the last step is
    /// completed.
    /// </summary>
    public int CurrentHelpToShowShownIndex;

    public GameObject TutorialUIParent;
    // Use this for initialization
    void Start()
    {
        CurrentHelpToShowShownIndex = 0;
        TutorialUIParent.gameObject.SetActive(true);
        for (int i = 0; i < Tutorial.Length; i++)
        {
            Tutorial[i].HelpGO.SetActive(false);
            if (Tutorial[i].GoOnCompletion != null)
            {
                Tutorial[i].GoOnCompletion.SetActive(false);
            }
            if (Tutorial[i].ControlGO != null)
            {
                Tutorial[i].ControlGO.SetActive(false);
            }
        }
        ScheduleHelpWithIndex(CurrentHelpToShowShownIndex);
    }

    public void ScheduleHelpWithIndex(int ind)
    {
        if (ind >= Tutorial.Length)
        {
            return;
        }
        CurrentHelpToShowShownIndex = ind;
        // Invoke calls ShowHelp by name with no argument, so ShowHelp reads
        // CurrentHelpToShowShownIndex at the moment it fires.
        Invoke("ShowHelp", Tutorial[CurrentHelpToShowShownIndex].Delay);
    }

    public void ShowHelp()
    {
        Tutorial[CurrentHelpToShowShownIndex].HelpGO.SetActive(true);
        if (Tutorial[CurrentHelpToShowShownIndex].ControlGO != null)
        {
            Tutorial[CurrentHelpToShowShownIndex].ControlGO.SetActive(true);
        }

    }

    public void TutorialHelpDidCompleted(int ind)
    {
        // AllHelpDone destroys this component, but Destroy takes effect at the end of the frame,
        // so the code below still hides the last help. The index then equals Tutorial.Length, and
        // the schedule call returns without doing anything.
        if (ind == Tutorial.Length - 1)
        {
            AllHelpDone();
        }
        if (CurrentHelpToShowShownIndex == ind)
        {
            Tutorial[CurrentHelpToShowShownIndex].HelpGO.SetActive(false);
            if (Tutorial[CurrentHelpToShowShownIndex].GoOnCompletion != null)
            {
                Tutorial[CurrentHelpToShowShownIndex].GoOnCompletion.SetActive(true);
            }
            CurrentHelpToShowShownIndex++;
            ScheduleHelpWithIndex(CurrentHelpToShowShownIndex);
        }
    }

    public void AllHelpDone()
    {
        Destroy(TutorialUIParent);
        // Control objects stay active after the tutorial, so the player keeps every control.
        for (int i = 0; i < Tutorial.Length; i++)
        {
            if (Tutorial[i].ControlGO != null)
            {
                Tutorial[i].ControlGO.SetActive(true);
            }
        }
        Destroy(this);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
