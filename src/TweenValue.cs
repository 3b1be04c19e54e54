/*
 * A tween that sends a number moving from "from" to "to" to the named method on target, by
 * SendMessage, each frame it samples. Begin sets only the end value, so from, target and
 * customFunction keep whatever was set before.
 */
using UnityEngine;

public class TweenValue : UITweener
{
    public float from;
    public float to;
    public Transform target;
    public string customFunction;

    public static TweenValue Begin(GameObject go, float duration, float value)
    {
        TweenValue comp = Begin<TweenValue>(go, duration);
        comp.to = value;
        return comp;
    }
    protected override void Sample(float factor)
    {
        target.SendMessage(customFunction, from + (to - from) * factor);
    }
}
