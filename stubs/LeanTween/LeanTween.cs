// Stands in for LeanTween (tweening library): tweens that advance with the host's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        // Tweens advance on the host's Stepped event, not in the Update of a LeanTween object as
        // in the library.
        UnityStandIn.Host.Stepped += Advance;
        UnityStandIn.Host.Resetting += cancelAll;
    }

    public static void cancelAll()
    {
        tweens.Clear();
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(gameObject.transform, false, gameObject.transform.localPosition, to, time));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(gameObject.transform, true, gameObject.transform.localScale, to, time));
    }

    static LTDescr Add(LTDescr d)
    {
        tweens.Add(d);
        return d;
    }

    static void Advance()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.trans == null)
            {
                tweens.Remove(d);
                continue;
            }
            d.passed = Math.Min(d.passed + Time.deltaTime, d.time);
            d.Apply();
            if (d.passed >= d.time)
            {
                tweens.Remove(d);
            }
        }
    }
}

public class LTDescr
{
    internal readonly Transform trans;
    internal readonly float time;
    internal float passed;
    readonly bool isScale;
    readonly Vector3 from, to;
    Func<float, float> ease = t => t;

    internal LTDescr(Transform trans, bool isScale, Vector3 from, Vector3 to, float time)
    {
        this.trans = trans;
        this.isScale = isScale;
        this.from = from;
        this.to = to;
        this.time = time;
    }

    public LTDescr setEaseInOutBack()
    {
        ease = t =>
        {
            const float s = 1.70158f * 1.525f;
            t *= 2f;
            if (t < 1f)
            {
                return 0.5f * t * t * ((s + 1f) * t - s);
            }
            t -= 2f;
            return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
        };
        return this;
    }

    internal void Apply()
    {
        Vector3 v = from + (to - from) * ease(time > 0f ? passed / time : 1f);
        if (isScale)
        {
            trans.localScale = v;
        }
        else
        {
            trans.localPosition = v;
        }
    }
}

public static class LeanTweenExt
{
    public static LTDescr LeanMoveLocal(this Transform transform, Vector3 to, float time)
    {
        return LeanTween.moveLocal(transform.gameObject, to, time);
    }
}
