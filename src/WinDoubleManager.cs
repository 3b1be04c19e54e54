/*
 * Runs a double-or-nothing game on the win label after a non-auto spin win. play raises the sprite
 * by 86 units, enables its collider and blinks the label's effect colour every 0.1 s. A click
 * stops the blinking and picks a 50/50 result shown as that colour; calc_result then reads the
 * colour to double the win or lose it. Each result credits only the difference between the new and
 * previous sums. A new spin, or a positive boost counter, resets the game.
 */
using UnityEngine;

public class WinDoubleManager : UISprite {
    BoxCollider _collider;
    UILabel label_win_coins;
    TweenValue tween_value;
    TweenColor tween_color;
    ParticleSystem ps;
    int clicks = 0;
    bool game = false;
    bool game_over = false;
    float time = 0f;
    float win_sum = 0f;
    float prev_sum = 0f;
    bool win = false;
    Vector3 startPosition;
    
    Color default_color = Color.black;
    /// <summary>
    /// Losing shows the same black as the default, so win_color is the only colour calc_result can
    /// test for.
    /// </summary>
    Color win_color = new Color32(119, 224, 255, 128);
    Color loose_color = Color.black;
    private float blink_time = 0.1f;
    private bool blink_value = true;
    public delegate void Event();
    public static event Event OnDoubleLoseEvent;

    protected override void Awake()
    {
        base.Awake();

        // Skips the subscriptions and child lookups when these widget methods run outside play
        // mode.
        if (!Application.isPlaying)
            return;

        Player.onBoostChanged += OnBoostCounterChange;
        UISlotController.OnSpinEvent += OnSpinEvent;
        UISlotController.OnWinEvent += OnWinEvent;
        _collider = GetComponent<BoxCollider>();
        label_win_coins = GetComponentInChildren<UILabel>();
        // Expects the second child to hold the ParticleSystem.
        ps = transform.GetChild(1).GetComponent<ParticleSystem>();
    }
    void OnSpinEvent()
    {
        
        reset();
    }
    void OnWinEvent(UISlotController.WinInfo winInfo)
    {
        if (label_win_coins != null)
        {
            label_win_coins.text = string.Format("{0:0.##}", winInfo.coins);
        }

        if (winInfo.coins > 0 && !winInfo.auto_spin_mode)
        {
            play(winInfo.coins);
        }
    }
    void OnBoostCounterChange()
    {
        if (World.player.get_boost_counter() > 0)
        {
            reset();
        }
    }
    protected override void OnStart()
    {
        base.OnStart();

        if (!Application.isPlaying)
            return;

        _collider.enabled = false;
        startPosition = transform.localPosition;
    }

    public void play(float _win_sum)
    {
        game_over = false;
        // Both sums start at the win, so the first double of 40 credits 80 - 40 = 40.
        prev_sum = win_sum = _win_sum;
        clicks = 0;
        if (tween_color != null)
        {
            Destroy(tween_color);
        }
        _collider.enabled = true;
        start_blink_color();
        game = true;
		
		TweenPosition tp = TweenPosition.Begin(gameObject, .2f, startPosition + new Vector3(0f, 86f));
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "showParcticles";
    }
	
    void showParcticles()
    {
        // Set when the rise finishes; reset and forse_reset hide the particles by setting the
        // colour to clear.
        ps.startColor = Color.white;
    }
    void start_blink_color()
    {
        // Starts the blinking at a random phase.
        blink_value = Random.Range(0, 2) == 1;
        set_double_color();
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        if (!Application.isPlaying)
            return;
        
        if (game)
        {
            time += Time.deltaTime;
            if (time >= blink_time)
            {
                time = 0;
                blink_value = !blink_value;
                set_double_color();
            }
        }
    }

    void OnClick()
    {
        clicks++;
        stop();
        // Random.Range(0, 100) returns 0 to 99, so values below 50 give even odds; the colour
        // showing at the moment of the click does not matter.
        win = Random.Range(0, 100) < 50;
        blink_value = win;
        set_double_color();

        calc_result();
    }

    void calc_result()
    {
        // Reads back the colour set two lines earlier, so set_double_color must run before this.
        if (label_win_coins.effectColor == win_color)
        {
            start_won();
        }
        else
        {
            start_loose();
        }
    }

    void set_double_color()
    {
        label_win_coins.effectColor = blink_value ? win_color : loose_color;
    }

    void start_won()
    {
        win_sum *= 2;
        // For example, 40 to 80 credits 40, then 80 to 160 credits 80; a loss at 160 credits -160.
        World.player.update_monets(win_sum - prev_sum);
        animate_sum();
        prev_sum = win_sum;
        SoundManager.PlayFX("double_win");
    }

    void start_loose()
    {
        game_over = true;
		win_sum = 0f;
        World.player.update_monets(win_sum - prev_sum);
        animate_sum();
        prev_sum = win_sum;
        SoundManager.PlayFX("double_loose");
        if (OnDoubleLoseEvent != null)
        {
            OnDoubleLoseEvent();
        }
    }

    void animate_sum()
    {
        // Counts the label from prev_sum to win_sum over 0.5 s; NGUI calls set_win_text and
        // on_end_set_win_text by name.
        tween_value = TweenValue.Begin(gameObject, 0.5f, win_sum);
        tween_value.from = prev_sum;
        tween_value.target = transform;
        tween_value.eventReceiver = gameObject;
        tween_value.customFunction = "set_win_text";
        tween_value.callWhenFinished = "on_end_set_win_text";
    }
    
    void set_win_text(float value)
    {
        label_win_coins.text = string.Format("{0:0.##}", value);
    }
    
    void on_end_set_win_text()
    {
        // Play continues only after a win and while clicks is at most 3, so a player gets at most
        // four clicks before the game resets.
        if (blink_value && clicks <= 3)
        {
            if (!game_over)
            {
                _collider.enabled = true;
                game = true;
            }
        }
        else
        {
            reset();
        }
    }

    void stop()
    {
        game = false;
        _collider.enabled = false;
    }

    /// <summary>
    /// Like reset, except the label colour returns to default at once instead of through a tween.
    /// </summary>
    public void forse_reset()
    {
        game_over = true;
		
		TweenPosition.Begin(gameObject, .2f, startPosition);
		ps.startColor = Color.clear;
		
        stop();
        label_win_coins.effectColor = default_color;
        clicks = 0;
    }

    public void reset()
    {
        game_over = true;
		
		TweenPosition.Begin(gameObject, .2f, startPosition);
		ps.startColor = Color.clear;
		
        stop();
        // Kept so play can destroy the fade if a new game starts before the fade ends.
        tween_color = TweenColor.Begin(label_win_coins.gameObject, 0.5f, default_color, true);
        clicks = 0;
    }

    void OnDestroy()
    {
        Player.onBoostChanged -= OnBoostCounterChange;
        UISlotController.OnSpinEvent -= OnSpinEvent;
        UISlotController.OnWinEvent -= OnWinEvent;
    }
}
