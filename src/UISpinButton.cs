/*
 * Spin/stop button with an auto-spin counter. The static AutoMode setter refreshes this instance's
 * label and raises OnAutoSpinModeEvent. UISlotController events drive the cycle: a click spins and
 * locks the button, OnCanStopEvent unlocks it as a stop button, and OnStopEvent restores the SPIN
 * label and stays locked only while auto mode goes on. remainedAutoSpins goes down by one per auto
 * spin, and auto mode ends when it reaches exactly zero.
 */
using UnityEngine;
using TMPro;

public class UISpinButton : MonoBehaviour
{
    public UIButton button;
    public TextMeshPro labelSpin;

	public int remainedAutoSpins;
	public delegate void EventBool(bool _auto);
	
    public static event EventBool OnAutoSpinModeEvent;
    public static UISpinButton instance = null;
    /// <summary>
    /// Writing m_autoMode directly skips the label refresh and the event; AutoMode does both.
    /// </summary>
    public static bool m_autoMode = false;
    bool isStopButton = false;
	
    public static bool AutoMode 
	{
		get
		{
			return m_autoMode;
		}
		set
		{
			m_autoMode = value;
			if (instance != null) 
			{
				instance.SetAutoSpinMode();
			}
			if (OnAutoSpinModeEvent != null)
			{
				OnAutoSpinModeEvent(value);
            }
        }
    }
    /// <summary>
    /// Positive remaining spins in auto mode show stop with the count. Turning auto off while it is
    /// a stop button clears the count and shows SPIN. With no remaining spins, auto shows a plain
    /// stop, and non-auto sets the count to 0.
    /// </summary>
    void SetAutoSpinMode()
    {
        if (remainedAutoSpins > 0)
        {
            if (m_autoMode)
            {
                labelSpin.text = "<size=650>stop</size>\n<size=250>" + remainedAutoSpins + "</size>";
            }
            else
            {
                if (isStopButton)
                {
                    remainedAutoSpins = 0;
					labelSpin.text = "SPIN!\n<size=170>Hold For Auto SPIN</size>";
                }
            }
        }
        else
        {
            if (m_autoMode)
            {
                labelSpin.text = "<size=650>stop</size>";
            }
            else
            {
                remainedAutoSpins = 0;
            }
        }
    }
    UIWidget[] widgets = new UIWidget[0];
    // Use this for initialization
    void Awake()
    {
        instance = this;
        widgets = gameObject.GetComponentsInChildren<UIWidget>();
        UISlotController.OnSpinCancelEvent += OnSpinCancelEvent;
        UISlotController.OnSpinEvent += OnSpinEvent;
        UISlotController.OnStopEvent += OnStopEvent;
        UISlotController.OnCanStopEvent += OnCanStopEvent;
    }

    void OnSpinEvent()
    {
        if (AutoMode)
        {
            if (remainedAutoSpins > 0)
            {
                labelSpin.text = "<size=650>stop</size>\n<size=250>" + remainedAutoSpins + " </size>";
            }
			
            // With 2 remaining, the label shows 2 and the count drops to 1; the next spin shows 1
            // and drops it to 0, which ends auto mode. Only the step that lands on exactly 0 ends
            // it.
            remainedAutoSpins -= 1;
            LockWidgets(true);
            if (remainedAutoSpins == 0)
            {
                AutoMode = false;
            }
        }
    }
    void OnSpinCancelEvent()
    {
        isStopButton = false;
		labelSpin.text = "SPIN!\n<size=170>Hold For Auto SPIN</size>";
        LockWidgets(false);
    }

    void OnStopEvent()
    {
        // The plain stop label "<size=650>stop</size>" is exactly 21 characters, so this is false
        // only while that label is shown; the counted stop label and the SPIN label are both
        // longer.
        if (labelSpin.text.Length > 21 && remainedAutoSpins == 0)
        {
            AutoMode = false;
        }

        // Stays locked while auto mode continues, so the player cannot click between automatic
        // spins.
        LockWidgets(m_autoMode);
		
        if (!m_autoMode)
        {
            labelSpin.text = "SPIN!\n<size=170>Hold For Auto SPIN</size>";
        }
        isStopButton = false;
    }

    /// <summary>
    /// Called when a stop becomes allowed; it unlocks the button so the next click goes to the stop
    /// branch of OnClick.
    /// </summary>
    void OnCanStopEvent()
    {
        if (!m_autoMode)
        {
            labelSpin.text = "<size=650>stop</size>";
        }
        LockWidgets(false);
        isStopButton = true;
    }
    public void OnClick()
    {
        // isStopButton picks the action: stop the reels (also leaving auto mode) or start a spin.
        // Both paths lock the button until the next controller event.
        if (isStopButton)
        {
            if (m_autoMode)
            {
                AutoMode = false;
            }
            UISlotController.instance.Stop();
            LockWidgets(true);
        }
        else
        {
            isStopButton = true;
            LockWidgets(true);
            UISlotController.instance.Spin();
        }
    }

    void LockWidgets(bool _lock)
    {
        if (_lock)
        {
            button.GetComponent<Collider>().enabled = false;
            button.SetState(UIButtonColor.State.Disabled, true);
            // Iterating a Transform visits only direct children; each child that has a UIWidget is
            // greyed, and the assignment inside the if both stores the widget and tests that it
            // exists.
            foreach (Transform t in button.transform)
            {
                UIWidget w = null;
                if (w = t.GetComponent<UIWidget>())
                {
                    w.color = Color.gray;
                }
            }
        }
        else
        {
            button.GetComponent<Collider>().enabled = true;
            button.SetState(UIButtonColor.State.Normal, true);
            foreach (Transform t in button.transform)
            {
                UIWidget w = null;
                if (w = t.GetComponent<UIWidget>())
                {
                    w.color = Color.white;
                }
            }
        }
    }


    void OnDestroy()
    {
        UISlotController.OnSpinCancelEvent -= OnSpinCancelEvent;
        UISlotController.OnSpinEvent -= OnSpinEvent;
        UISlotController.OnStopEvent -= OnStopEvent;
        UISlotController.OnCanStopEvent -= OnCanStopEvent;
    }
}
