/// <summary>
/// Timers that TimerManager reports as expired; the bonus timer is the only one.
/// </summary>
public enum ETimer
{
    bonus
}
