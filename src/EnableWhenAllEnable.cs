/*
 * Each LateUpdate checks that every assigned object in ToCheck is itself active, and once all of
 * them are, activates every object in ToEnable. Null entries are skipped in both lists, so an
 * empty or all-null ToCheck enables the targets at once.
 */
using UnityEngine;

public class EnableWhenAllEnable : MonoBehaviour {

    public GameObject[] ToCheck;
    public GameObject[] ToEnable;

    public bool SelfDestructAfter;
    // Use this for initialization
    void Start() {

    }

    void LateUpdate()
    {
        bool r_AllEnabled = true;
        for (int i = 0; i < ToCheck.Length; i++)
        {
            if (ToCheck[i] != null)
            {
                if (!ToCheck[i].activeSelf)
                {
                    r_AllEnabled = false;
                }
            }
        }
        if (r_AllEnabled)
        {
            for (int i = 0; i < ToEnable.Length; i++)
            {
                if (ToEnable[i] != null)
                {
                    ToEnable[i].SetActive(true);
                }
            }
            // Without SelfDestructAfter the check repeats every frame and keeps setting the
            // targets active while all checked objects are on.
            if (SelfDestructAfter)
            {
                Destroy(gameObject);
            }
        }

    }



}
