/*
 * After Delay seconds, sets an Animator bool to value, then after Duration more seconds sets it to
 * the opposite.
 */
using UnityEngine;

public class SetState : MonoBehaviour {


    public Animator Anim;
    public float Delay;
    public float Duration = 3.0f;
    public string boolStateName = "LookLeft";

    public bool value = true;
    // Use this for initialization
    void Start() {
        Invoke("Perform", Delay);
    }

    void Perform()
    {
        Anim.SetBool(boolStateName, value);
        // A negative Duration leaves the bool set and never flips it back.
        if (Duration >= 0f)
        {
            Invoke("TurnOff", Duration);
        }
    }

    void TurnOff()
    {
        Anim.SetBool(boolStateName, !value);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
