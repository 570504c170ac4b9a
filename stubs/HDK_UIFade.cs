// Stand-in for the HDK_UIFade asset: FadeIn and FadeOut move the alpha of the object's CanvasGroup
// to 1 or 0 over FadeTime seconds.
using UnityEngine;

public class HDK_UIFade : MonoBehaviour
{
    public float FadeTime = 0.5f;
    float target = -1f;

    public void FadeIn()
    {
        target = 1f;
    }

    public void FadeOut()
    {
        target = 0f;
    }

    void Update()
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        if (target < 0f || group == null)
        {
            return;
        }
        float step = FadeTime > 0 ? Time.deltaTime / FadeTime : 1f;
        group.alpha = group.alpha < target ? Mathf.Clamp01(group.alpha + step) : Mathf.Clamp01(group.alpha - step);
        if (group.alpha == target)
        {
            target = -1f;
        }
    }
}
