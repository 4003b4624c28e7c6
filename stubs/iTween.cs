// Stand-in for iTween, the tweening library, written from its callers: Hash, and MoveTo of y over
// game time with the two back eases that the game uses, run by the engine stand-in's frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInBack,
        easeOutBack
    }

    public enum LoopType
    {
        none
    }

    float startY;
    float endY;
    float duration;
    float elapsed;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    // A later MoveTo of the same object takes over from the earlier one.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.startY = target.transform.position.y;
        tween.endY = (float)args["y"];
        tween.duration = (float)args["time"];
        tween.ease = (EaseType)args["easeType"];
        tween.elapsed = 0;
    }

    void Update()
    {
        if (elapsed >= duration)
        {
            return;
        }
        elapsed = Math.Min(elapsed + Time.deltaTime, duration);
        float t = elapsed / duration;
        const float s = 1.70158f;
        float eased = ease == EaseType.easeInBack ? t * t * ((s + 1) * t - s) : (t - 1) * (t - 1) * ((s + 1) * (t - 1) + s) + 1;
        Vector3 position = transform.position;
        position.y = elapsed >= duration ? endY : startY + (endY - startY) * eased;
        transform.position = position;
    }
}
