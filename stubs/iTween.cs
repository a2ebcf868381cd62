// Replacement for iTween, the outside tweening library (not served by a registry): MoveTo moves the
// target's position.y to "y" over "time" seconds with the given ease, then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutBack,
        easeInBack,
    }

    public enum LoopType
    {
        none,
    }

    const float overshoot = 1.70158f;
    float from, to, duration, startedAt;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.from = target.transform.position.y;
        tween.to = (float)args["y"];
        tween.duration = (float)args["time"];
        tween.ease = (EaseType)args["easeType"];
        tween.startedAt = Time.time;
    }

    void Update()
    {
        float t = Math.Min(1f, (Time.time - startedAt) / duration), u = t - 1f;
        float eased = ease == EaseType.easeInBack ? t * t * ((overshoot + 1) * t - overshoot) : u * u * ((overshoot + 1) * u + overshoot) + 1;
        transform.position.y = from + (to - from) * eased;
        if (t >= 1f)
            Destroy(this);
    }
}
