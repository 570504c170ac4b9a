/*
 * Uses iTween to rotate this object back and forth without end between its current rotation and
 * Rotation. Each swing takes AnimationTime seconds and follows a cubic ease in and out.
 */
using System.Collections;
using UnityEngine;

public class RotationToandFro : MonoBehaviour {

    private Hashtable iTweenArgs;
    public Vector3 Rotation;
    public float AnimationTime;
    // Use this for initialization
    void Start () {
        iTweenArgs = iTween.Hash();

        iTweenArgs.Add("rotation", Rotation);
        iTweenArgs.Add("time", AnimationTime);
        // "islocal" makes Rotation a local Euler target relative to the parent.
        iTweenArgs.Add("islocal", true);
        iTweenArgs.Add("easeType", iTween.EaseType.easeInOutCubic);
            

        iTweenArgs["rotation"] = Rotation;
        iTweenArgs["looptype"] = iTween.LoopType.pingPong;

        iTween.RotateTo(gameObject, iTweenArgs);
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
