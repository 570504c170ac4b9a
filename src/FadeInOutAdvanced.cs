/*
 * Repeats a fade cycle through a sibling HDK_UIFade. After StartDelay the object fades in, then
 * fades out after VisibleDuration, and the next cycle starts FadeDuration later. This repeats
 * until Count cycles have run, and the object can then destroy itself FadeDuration after the last
 * fade-out.
 */
using UnityEngine;

public class FadeInOutAdvanced : MonoBehaviour
{

    CanvasGroup Canvas_Group;
    public float StartDelay = 1;
    public float VisibleDuration = 2;
    public float FadeDuration = 1;

    HDK_UIFade Fade;

    public bool SelfDestructAfter;

    public int Count;
    int currentCount;
    void Start()
    {
        Invoke("FadeInOut", StartDelay);
        Canvas_Group = GetComponent<CanvasGroup>();
        Fade = GetComponent<HDK_UIFade>();
    }


    void FadeOutIn()
    {
        Fade.FadeOut();
        currentCount++;
        if (currentCount >= Count)
        {
            if (SelfDestructAfter)
            {
                Destroy(gameObject, FadeDuration);
            }
        }
        else
        {
            Invoke("FadeInOut",FadeDuration);
        }
    }

    void FadeInOut()
    {
        Fade.FadeIn();
        Invoke("FadeOutIn", VisibleDuration);
    }



    // Update is called once per frame

    void Update()
    {
    }
}
