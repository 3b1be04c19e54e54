/*
 * Shows the time left to the next bonus as minutes and seconds, refreshed each frame while
 * enabled; Play and Stop turn that on and off.
 */
using UnityEngine;

public class TimerView : MonoBehaviour
{
    public UILabel labelTimer;

    public void Play()
    {
        enabled = true;
    }
    public void Stop()
    {
        enabled = false;
    }
    public bool isEnable()
    {
        return enabled;
    }
    void Update()
    {
        labelTimer.text = (World.player.get_next_bonus_time() - System.DateTime.Now).ToString(@"mm\:ss");
    }
}
