/*
 * Runs a timed coin bonus button whose three progress lights lead to a wheel of fortune. Awake
 * subscribes to timer expiry and sets the button ready once the stored next bonus time has passed.
 * A ready click, or the static qa flag in Start, calls showBonus; this flies a coin particle
 * object to the centre, then showPanel shows the amount, and update_bonus credits it and restarts
 * the timer. The stored "BONUS COUNTER" preference (0 to 3) decides how many lights are white. At
 * 3, a ready timer hands the bonus to the wheel button through the shared "WHEEL" flag instead of
 * pulsing the clock.
 */
using UnityEngine;
using System.Collections;

public class BonusByTimerButton : MonoBehaviour
{
    public UISprite clockSprite;
    /// <summary>
    /// The button's own collider, turned off for the whole bonus animation and turned back on in
    /// update_bonus, so a second click cannot start an overlapping sequence.
    /// </summary>
    public BoxCollider _collider;
    public TimerView timerView;
	public GameObject coinsParticles;
	public UIPanel BonusPanel;
	public Transform startPos;
	public Transform wheelPos;
	public Transform endPos;
	public WheelOfFortuneButton wheelButton;
	/// <summary>
	/// lightsMaterials[i] is the material of lights[i]; both arrays are indexed 0 to 2, so each
	/// needs at least three entries.
	/// </summary>
	public Material[] lightsMaterials;
	public UITexture[] lights;

	/// <summary>
	/// Holds the amount from showBonus until update_bonus credits it to the player, two tweens
	/// later.
	/// </summary>
	private float winAmount;

	public static BonusByTimerButton instance;
	/// <summary>
	/// When set before this object starts, Start shows one bonus at once and clears the flag.
	/// </summary>
	public static bool qa = false;
    // Use this for initialization
    void Awake()
    {
		instance = this;
        TimerManager.OnTimerExpire += OnTimerExpire;
        // Ready when the next bonus time is not later than now; for example, next time 12:00 and
        // now 12:05 gives true.
        SetBtnEnable(World.player.get_next_bonus_time() <= System.DateTime.Now);
    }
	 void Start(){
		// A counter of N lights the first N lights white, and case 3 lights all three; cases 1 and
		// 2 leave the other lights' materials untouched, while 0 or any other value greys all
		// three.
		switch(PlayerPrefs.GetInt("BONUS COUNTER", 0)){
			case 1:
				lightsMaterials[0].SetColor("_Color", Color.white);
				// Setting null first means the next line is a real change for the UITexture, even
				// though it gets the same material back with its new colour.
				lights[0].material = null;
				lights[0].material = lightsMaterials[0];
			break;
			case 2:
				lightsMaterials[0].SetColor("_Color", Color.white);
				lights[0].material = null;
				lights[0].material = lightsMaterials[0];
				lightsMaterials[1].SetColor("_Color", Color.white);
				lights[1].material = null;
				lights[1].material = lightsMaterials[1];
			break;
			case 3:
				lightsMaterials[0].SetColor("_Color", Color.white);
				lights[0].material = null;
				lights[0].material = lightsMaterials[0];
				lightsMaterials[1].SetColor("_Color", Color.white);
				lights[1].material = null;
				lights[1].material = lightsMaterials[1];
				lightsMaterials[2].SetColor("_Color", Color.white);
				lights[2].material = null;
				lights[2].material = lightsMaterials[2];
			break;
			default:
				lightsMaterials[0].SetColor("_Color", Color.gray);
				lights[0].material = null;
				lights[0].material = lightsMaterials[0];
				lightsMaterials[1].SetColor("_Color", Color.gray);
				lights[1].material = null;
				lights[1].material = lightsMaterials[1];
				lightsMaterials[2].SetColor("_Color", Color.gray);
				lights[2].material = null;
				lights[2].material = lightsMaterials[2];
			break;
		}
		
		if(qa){
			qa = false;
			// Bonus coins are used as they are when get_if_double_bonuses_expire returns true and
			// are doubled when it returns false; for example, 500 becomes 1000.
			showBonus(false, World.player.get_if_double_bonuses_expire() ? World.player.get_bonus_coins() : World.player.get_bonus_coins() * 2f);
		}
	}

    void OnTimerExpire(ETimer timer)
    {
        if(timer == ETimer.bonus)
		{
            timerView.Stop();
            SetBtnEnable(true);
        }
    }
    void OnClick()
    {
        // Does nothing while the countdown is still shown or while the wheel owns the bonus.
        if(timerView.isEnable() || World.GetBool("WHEEL")){
			return;
		}
		showBonus(false, World.player.get_if_double_bonuses_expire() ? World.player.get_bonus_coins() : World.player.get_bonus_coins() * 2f);
    }
	/// <summary>
	/// wheel is true when the wheel calls this: that disables the wheel's collider and starts the
	/// particles at wheelPos instead of startPos.
	/// </summary>
	public void showBonus(bool wheel, float amount){
		if(wheel)
			wheelButton.ColiderEnable = false;
		
		BonusPanel.GetComponent<BoxCollider>().enabled = true;
		winAmount = amount;
		coinsParticles.transform.localPosition = wheel ? wheelPos.localPosition : startPos.localPosition;
        _collider.enabled = false;
		coinsParticles.SetActive(true);
		
		// After a 0.8 s delay the particles move to the local origin over 1 s, and NGUI then calls
		// showPanel by name on this GameObject, so renaming showPanel breaks the chain.
		TweenPosition tp = TweenPosition.Begin(coinsParticles, 1f, Vector3.zero);
		tp.delay = .8f;
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "showPanel";
	}
	public void showPanel(){
		// The panel's first child must carry the UILabel that shows the amount.
		BonusPanel.transform.GetChild(0).GetComponent<UILabel>().text = winAmount.ToString();
		TweenAlpha.Begin(BonusPanel.gameObject, .5f, 1f);
		Vector3 end = endPos.localPosition;
		// The particles hold for 2 s and then move to endPos in 0.5 s; coins are credited only
		// when that move ends.
		TweenPosition tp = TweenPosition.Begin(coinsParticles, .5f, end);
		tp.delay = 2f;
		tp.SetOnFinished(delegate {
			StartCoroutine(update_bonus());
		});
	}
    /// <summary>
    /// true stops the countdown and shows READY; false shows the countdown again. With the counter
    /// at 3, being ready sets WHEEL and enables the wheel button, and returns before any clock
    /// animation.
    /// </summary>
    void SetBtnEnable(bool _enable)
    {
        if (timerView != null && timerView.labelTimer != null)
        {
            if (_enable)
            {
                timerView.Stop();
                timerView.labelTimer.text = "READY";
                timerView.labelTimer.color = Color.white;
            }
            else
            {
                timerView.labelTimer.color = Color.white;
                timerView.Play();
            }
        }
        
        if(_enable && PlayerPrefs.GetInt("BONUS COUNTER", 0) == 3){
			World.SetBool("WHEEL", true);
            wheelButton.ColiderEnable = true;
            return;
        } else
        {
            if (clockSprite != null)
            {
                if (_enable)
                {
                    // Pulses the clock between its current scale and 5% larger, ping-ponging every
                    // 0.8 s.
                    TweenScale ts = TweenScale.Begin(clockSprite.gameObject, 0.8f, clockSprite.transform.localScale * 1.05f);
                    ts.from = clockSprite.transform.localScale;
                    ts.style = UITweener.Style.PingPong;
                }
                else
                {
                    // Removing the TweenScale ends the pulse; the scale is set back to one because
                    // the tween may stop between its two ends.
                    TweenScale tween = clockSprite.gameObject.GetComponent<TweenScale>();
                    if (tween != null)
                    {
                        Destroy(tween);
                    }
                    clockSprite.color = Color.white;
                    clockSprite.transform.localScale = Vector3.one;
                }
            }
        }
    }
	/// <summary>
	/// Credits winAmount, restarts the bonus timer and its countdown, and fades the panel to
	/// near-transparent; when the fade ends, NGUI calls disableParcticales by name. After 3 s it
	/// lights one more light and advances the counter.
	/// </summary>
	IEnumerator update_bonus(){
		World.player.reset_next_bonus_time();
        World.player.update_monets(winAmount);
		SoundManager.PlayFX("sfx_alchemy_game_over");
        SetBtnEnable(false);
		_collider.enabled = true;
		BonusPanel.GetComponent<BoxCollider>().enabled = false;
		
		TweenAlpha tweenAlpha = TweenAlpha.Begin(BonusPanel.gameObject, 0.8f, 0.01f);
		tweenAlpha.eventReceiver = gameObject;
		tweenAlpha.callWhenFinished = "disableParcticales";


        yield return new WaitForSeconds(3f);
		SoundManager.PlayFX("Bonus Light");
		int BonusCounter = PlayerPrefs.GetInt("BONUS COUNTER", 0);
		// The counter value read before the increment picks which lights are lit: 0 lights one, 1
		// lights two, and 2 lights all three, and the counter is then stored as one higher. For
		// example, 2 becomes 3, so the next ready state goes to the wheel.
		switch(BonusCounter){
			case 0:
				lightsMaterials[0].SetColor("_Color", Color.white);
				lights[0].material = null;
				lights[0].material = lightsMaterials[0];
			break;
			case 1:
				lightsMaterials[0].SetColor("_Color", Color.white);
				lights[0].material = null;
				lights[0].material = lightsMaterials[0];
				lightsMaterials[1].SetColor("_Color", Color.white);
				lights[1].material = null;
				lights[1].material = lightsMaterials[1];
			break;
			case 2:
				lightsMaterials[0].SetColor("_Color", Color.white);
				lights[0].material = null;
				lights[0].material = lightsMaterials[0];
				lightsMaterials[1].SetColor("_Color", Color.white);
				lights[1].material = null;
				lights[1].material = lightsMaterials[1];
				lightsMaterials[2].SetColor("_Color", Color.white);
				lights[2].material = null;
				lights[2].material = lightsMaterials[2];
			break;
			// At 3 (after a wheel bonus), all lights go grey, the counter returns to 0, WHEEL is
			// cleared, and yield break skips the increment below.
			case 3:
				lightsMaterials[0].SetColor("_Color", Color.gray);
				lights[0].material = null;
				lights[0].material = lightsMaterials[0];
				lightsMaterials[1].SetColor("_Color", Color.gray);
				lights[1].material = null;
				lights[1].material = lightsMaterials[1];
				lightsMaterials[2].SetColor("_Color", Color.gray);
				lights[2].material = null;
				lights[2].material = lightsMaterials[2];
				PlayerPrefs.SetInt("BONUS COUNTER", 0);
				World.player.reset_next_bonus_time();
				World.SetBool("WHEEL", false);
			yield break;
		}
		PlayerPrefs.SetInt("BONUS COUNTER", BonusCounter + 1);
    }
	/// <summary>
	/// Hides the particles and puts them back at startPos; the panel is left at alpha 0.01,
	/// matching the fade's end value.
	/// </summary>
	void disableParcticales(){
		BonusPanel.alpha = .01f;
		coinsParticles.SetActive(false);
		coinsParticles.transform.localPosition = startPos.localPosition;
	}

    void OnDestroy()
    {
        // TimerManager.OnTimerExpire is static, so without this it would keep calling into a
        // destroyed object.
        TimerManager.OnTimerExpire -= OnTimerExpire;
    }
}
