// Stand-in for NGUI (global namespace, as NGUI is): not NGUI, only the members this project calls,
// written from its callers. Its tweens move their value over the frames and then call back.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
    protected virtual void Awake() { }
    protected virtual void OnStart() { }
    protected virtual void OnUpdate() { }
    void Start()
    {
        OnStart();
    }
    void Update()
    {
        OnUpdate();
    }
}

public class UISprite : UIWidget { }

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.black;
}

public class UITexture : UIWidget
{
    public Material material;
}

public class UIPanel : MonoBehaviour
{
    /// <summary>
    /// A plain field in this stub; in NGUI, setting a panel's alpha also fades every widget the
    /// panel draws.
    /// </summary>
    public float alpha = 1f;
}

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Disabled }
    public State state;

    /// <summary>
    /// In this stub it only records the state; NGUI's UIButtonColor also moves the button's colour
    /// to that state's colour, at once when instant is set.
    /// </summary>
    public void SetState(State state, bool instant)
    {
        this.state = state;
    }
}

// Its click list: what a scene wires to run on click.
public class UIButton : UIButtonColor
{
    public System.Action onClick;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick();
        }
    }
}

public class IgnoreTimeScale : MonoBehaviour
{
    /// <summary>
    /// In this stub it returns game time scaled by Time.timeScale, whereas NGUI's IgnoreTimeScale
    /// measures real time, so tweens keep running while the game is paused.
    /// </summary>
    protected float UpdateRealTimeDelta()
    {
        return Time.deltaTime;
    }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, PingPong }
    public Style style;
    public float delay;
    public float duration;
    public GameObject eventReceiver;
    public string callWhenFinished;
    System.Action onFinished;
    float elapsed;

    public void SetOnFinished(System.Action callback)
    {
        onFinished = callback;
    }
    // Reuses the object's tween of that type, with no callback, delay or style left from before.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.delay = 0f;
        tween.elapsed = 0f;
        tween.style = Style.Once;
        tween.eventReceiver = null;
        tween.callWhenFinished = null;
        tween.onFinished = null;
        tween.enabled = true;
        return tween;
    }
    protected abstract void Sample(float factor);

    void Update()
    {
        elapsed += Time.deltaTime;
        float factor = (elapsed - delay) / duration;
        if (factor < 0f)
        {
            return;
        }
        if (style == Style.PingPong)
        {
            factor %= 2f;
            Sample(factor > 1f ? 2f - factor : factor);
            return;
        }
        Sample(System.Math.Min(factor, 1f));
        if (factor >= 1f)
        {
            enabled = false;
            System.Action finished = onFinished;
            GameObject receiver = eventReceiver;
            string method = callWhenFinished;
            if (finished != null)
            {
                finished();
            }
            if (receiver != null)
            {
                receiver.SendMessage(method);
            }
        }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return tween;
    }
    protected override void Sample(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        return tween;
    }
    protected override void Sample(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

// On a widget, or else on a panel.
public class TweenAlpha : UITweener
{
    public float from;
    public float to;

    float value
    {
        get { return GetComponent<UIWidget>() ? GetComponent<UIWidget>().alpha : GetComponent<UIPanel>().alpha; }
        set
        {
            if (GetComponent<UIWidget>())
            {
                GetComponent<UIWidget>().alpha = value;
            }
            else
            {
                GetComponent<UIPanel>().alpha = value;
            }
        }
    }
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        tween.from = tween.value;
        tween.to = alpha;
        return tween;
    }
    protected override void Sample(float factor)
    {
        value = from + (to - from) * factor;
    }
}

// With effect set, it tweens the label's effectColor, else the widget's color.
public class TweenColor : UITweener
{
    public Color from;
    public Color to;
    bool effect;

    public static TweenColor Begin(GameObject go, float duration, Color color, bool effect)
    {
        TweenColor tween = Begin<TweenColor>(go, duration);
        tween.effect = effect;
        tween.from = effect ? go.GetComponent<UILabel>().effectColor : go.GetComponent<UIWidget>().color;
        tween.to = color;
        return tween;
    }
    protected override void Sample(float factor)
    {
        if (effect)
        {
            GetComponent<UILabel>().effectColor = Color.Lerp(from, to, factor);
        }
        else
        {
            GetComponent<UIWidget>().color = Color.Lerp(from, to, factor);
        }
    }
}
