// Stand-in for the iTween asset: Hash, EaseType, LoopType and RotateTo with the keys
// RotationToandFro passes (rotation, time, islocal, easeType, looptype), done by a small component
// that turns the object's local rotation each frame, ping-pong with cubic easing, the one kind that
// RotationToandFro asks for.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInOutCubic
    }

    public enum LoopType
    {
        pingPong
    }

    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.localEulerAngles;
        tween.to = (Vector3)args["rotation"];
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time > 0 ? elapsed / time : 1f;
        t = Mathf.PingPong(t, 1f);
        t = t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
        transform.localEulerAngles = Vector3.LerpUnclamped(from, to, t);
    }
}
