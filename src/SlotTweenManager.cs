/*
 * Gives the win-mark scale curve, which rises from 1 to 1.3 at 0.25 s and returns to 1 at 0.5 s,
 * whatever tween type is asked for.
 */
using UnityEngine;

public class SlotTweenManager
{
    static AnimationCurve elemet_win = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.25f, 1.3f), new Keyframe(0.5f, 1f));

    public static AnimationCurve get_curve(ETweenType type)
    {
        return elemet_win;
    }
}
