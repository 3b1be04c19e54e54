/*
 * Handles press-and-hold on the spin button. A short press spins once, holding longer than
 * pressedTime turns on auto spin and spins, and pressing during auto spin only turns it off. The
 * static isAuto follows UISpinButton's auto-mode event: in auto mode labelSpin moves down 14 units
 * and labelAuto shows. Free-spin count changes relabel the spin text.
 */
using UnityEngine;

public class SpinButtonManager : MonoBehaviour
{
	public static bool isAuto = false;
	public UILabel labelAuto;
    public UILabel labelSpin;

    private bool isPlaying;
    private bool isPressed;
	public float pressedTime;
    private float pressBegin = 0;
    // Use this for initialization
    void Awake()
    {
        UISpinButton.OnAutoSpinModeEvent += OnAutoSpinModeChanged;
        UISlotController.OnSpinEvent += OnSpinEvent;
        UISlotController.OnStopEvent += OnStopEvent;
        Player.onFreeSpinCountChanged += OnFreeSpin;
    }

    void OnAutoSpinModeChanged(bool _autoSpin)
    {
        if (_autoSpin)
        {
            SetAutoMode();
        }
        else
        {
            ResetAutoSpinMode();
        }
    }

    /// <summary>
    /// NGUI press callback. On release, a spin is sent only if isPressed is still true; Update
    /// clears it once a hold has fired, so the release after a hold does not spin a second time.
    /// </summary>
    void OnPress(bool pressed)
    {
        if (pressed)
        {
			pressBegin = Time.time;
            if (isAuto)
            {
                UISlotController.instance.SetAutoSpinMode(false);
                isPressed = false;
                return;
            }
        }
        else
        {
            pressBegin = 0;
            if (isPressed)
            {
                SendSpin();
            }
        }
        isPressed = pressed;
    }
	void Update()
	{
        // pressBegin 0 means no press is in progress. For example, with pressedTime 1 and a press
        // at 10.0 s, the first frame after 11.0 s turns on auto mode and spins.
        if (pressBegin != 0 && isPressed && Time.time - pressBegin > pressedTime)
        {
            UISlotController.instance.SetAutoSpinMode(true);
            SendSpin();
            isPressed = false;
            pressBegin = 0;
        }
	}
    void SendSpin()
    {
		UISlotController.instance.Spin();
    }

    void ResetAutoSpinMode()
    {
        // The guard turns repeated notifications into no-ops; SetAutoMode below uses the same
        // guard.
        if (!isAuto)
        {
            return;
        }
        isAuto = false;
        labelAuto.alpha = 0;
		Vector3 pos = labelSpin.transform.localPosition;
		pos.y = 0f;
        labelSpin.transform.localPosition = pos;
        isPressed = false;
    }

    void SetAutoMode()
    {
        if (isAuto)
        {
            return; 
        }
        isAuto = true;
		Vector3 pos = labelSpin.transform.localPosition;
		pos.y = -14f;
        labelSpin.transform.localPosition = pos;
        labelAuto.alpha = 1;
    }
    void OnSpinEvent()
    {
        isPlaying = true;
    }
    void OnStopEvent()
    {
        isPlaying = false;
    }
    void OnFreeSpin(int free_count)
    {
        // A positive count shows, for example, "free:3"; zero or less restores "SPIN".
        labelSpin.text = (free_count > 0) ? "free:" + free_count.ToString() : "SPIN";
    }

    void OnDestroy()
    {
		UISpinButton.OnAutoSpinModeEvent -= OnAutoSpinModeChanged;
		UISlotController.OnSpinEvent -= OnSpinEvent;
		UISlotController.OnStopEvent -= OnStopEvent;
        Player.onFreeSpinCountChanged -= OnFreeSpin;
    }
}
