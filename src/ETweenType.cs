/// <summary>
/// Tween types passed to SlotTweenManager.get_curve, which gives the same curve for any of them.
/// </summary>
public enum ETweenType
{
    elemet_win
}
