/*
 * Scales its GameObject to m_scale times the elemet_win curve, using real (unscaled) time, and
 * removes itself once that time reaches the curve's last key.
 */
using UnityEngine;

/// <summary>
/// TweenMark - is a script for scalling element of reel
/// </summary>
public class TweenMark : IgnoreTimeScale
{
    float startTime = 0;
    float playTime = 0;
    AnimationCurve curve;
    Vector3 m_scale = Vector3.one;

    void Update()
    {
        float delta = UpdateRealTimeDelta();
        startTime += delta;

        // Any curve value below 1 makes the object smaller than m_scale.
        transform.localScale = m_scale * curve.Evaluate(startTime);

        if (startTime >= playTime)
        {
            Destroy(this);
        }
    }

    static public TweenMark Begin(GameObject go, Vector3 scale)
    {
        TweenMark comp = go.AddComponent<TweenMark>();
        comp.curve = SlotTweenManager.get_curve(ETweenType.elemet_win);
        comp.m_scale = scale;

        // playTime becomes the latest keyframe time; for example, keys at 0, 0.3 and 0.6 give 0.6.
        foreach (Keyframe key in comp.curve.keys)
        {
            if (key.time > comp.playTime)
            {
                comp.playTime = key.time;
            }
        }

        return comp;
    }
}
