/*
 * Raises OnTimerExpire with ETimer.bonus on the frame when the player's next bonus time is passed.
 */
using UnityEngine;

public class TimerManager : MonoBehaviour
{
    public delegate void EventTimer(ETimer timer);
    public static event EventTimer OnTimerExpire;

    /// <summary>
    /// Starts true, so a bonus time already past at start raises nothing; the time must be reset to
    /// a later moment and then pass.
    /// </summary>
    private bool expired = true;

    // raised once, when the bonus time is reached
    void Update()
    {
        bool reached = World.player.get_next_bonus_time() <= System.DateTime.Now;
        if (reached && !expired && OnTimerExpire != null)
        {
            OnTimerExpire(ETimer.bonus);
        }
        expired = reached;
    }
}
