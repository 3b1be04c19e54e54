/*
 * One reel. It is told its final marks when a spin starts, but shows them only once its game-time
 * stop moment passes. It then announces the stop through a static event, which the slot controller
 * counts. While it spins, the stop moment can be pushed later or pulled to now.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBaraban : MonoBehaviour
{
    public delegate void EventBaraban(UIBaraban baraban);
    public static event EventBaraban OnBarababanStop;

    public int id;

    private UIBarabanSprite[] sprites;
    private List<MarkInfo> marks = new List<MarkInfo>();
    private bool spinning = false;
    private float stop_time = 0f;

    void Awake()
    {
        // Sprites are found once; every result list handed to Spin must hold at least as many
        // marks as there are sprites, since Update copies one mark per sprite.
        sprites = GetComponentsInChildren<UIBarabanSprite>();
    }
    // the marks it will show are known from the spin's start
    public void Spin(List<MarkInfo> result, float seconds)
    {
        marks = result;
        spinning = true;
        stop_time = Time.time + seconds;
    }
    public void PrologRotation(float seconds)
    {
        stop_time += seconds;
    }
    public void Stop()
    {
        // The stop takes effect at the next Update, which also fires the stop event once.
        stop_time = Time.time;
    }
    public List<MarkInfo> GetMarksResult()
    {
        return marks;
    }
    public UIBarabanSprite[] GetSpritesResult()
    {
        return sprites;
    }
    void Update()
    {
        if (spinning && Time.time >= stop_time)
        {
            spinning = false;
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i].markInfo = marks[i];
            }
            if (OnBarababanStop != null)
            {
                OnBarababanStop(this);
            }
        }
    }
}
