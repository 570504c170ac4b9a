/*
 * Fades a CanvasGroup in and out without end. Start begins with a fade-out, and Update moves alpha
 * by deltaTime times TimeScale, reversing direction at 0 or 1.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour {
    bool TextIn;
    bool TextOut;
    CanvasGroup Canvas_Group;
    /// <summary>
    /// With the default 0.5, one full fade between 0 and 1 takes about two seconds.
    /// </summary>
    public float TimeScale = 0.5f;
    // Use this for initialization
    void Start () {

       
        Canvas_Group = GetComponent<CanvasGroup>();
        FadeOut();
    }

    public void FadeIn()
    {
        TextIn = true;
        TextOut = false;
    }
    public void FadeOut()
    {
        TextOut = true;
        TextIn = false;
    }
    // Update is called once per frame

    void Update()
    {

        if (TextIn == true)
        {
            Canvas_Group.alpha += Time.deltaTime* TimeScale;
            if (Canvas_Group.alpha >= 1)
            {
                // Switching direction here lets the fade-out block below start in this same frame.
                FadeOut();

            }
        }
        if (TextOut == true)
        {
            Canvas_Group.alpha -= Time.deltaTime*TimeScale;
            if (Canvas_Group.alpha <= 0)
            {
                FadeIn();
            }
        }
      
    }
}
