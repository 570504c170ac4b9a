/*
 * One named event and the occurrence count that triggers a rating prompt.
 */
using UnityEngine;
using System;

[Serializable]
public class RateEvent  {


    public string RateEventName;
    public int RateEventLimit;
}
