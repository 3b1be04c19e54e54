/*
 * Runs one spin of the five reels. It charges the bet or uses a free spin, draws every reel's
 * marks up front and hands them to the reels, then waits for all reels' stop events before paying
 * out. Static events tell listeners when a spin starts, when it may be stopped, when it is
 * cancelled for lack of coins, what it won and when it ended. In auto mode each finished spin
 * starts the next one.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISlotController : MonoBehaviour
{
    public class WinInfo
    {
        public float coins;
        public bool auto_spin_mode;
    }
    public delegate void Event();
    public delegate void EventWin(WinInfo winInfo);
    public static event Event OnSpinEvent;
    public static event Event OnCanStopEvent;
    public static event Event OnStopEvent;
    public static event Event OnSpinCancelEvent;
    public static event EventWin OnWinEvent;

    public static UISlotController instance;
    public UIBaraban[] barabans;

    private bool spinning = false;
    private bool can_stop = false;
    private float spin_start = 0f;
    private int bet_lines = 0;
    /// <summary>
    /// Reels that have reported a stop this spin; the pay-out waits until this reaches the reel
    /// count.
    /// </summary>
    private int stopped = 0;

    void Awake()
    {
        instance = this;
        UIBaraban.OnBarababanStop += OnBarababanStop;
    }
    public void Spin()
    {
        // A press during a spin is ignored, so the bet is never charged twice.
        if (spinning)
        {
            return;
        }
        bet_lines = World.player.get_last_bet_lines();
        float bet = bet_lines * GameData.bet_per_line;
        // A free spin costs nothing and earns no experience; only a paid spin does. For example,
        // one line bets 10 coins.
        if (World.player.get_free_spins_count() > 0)
        {
            World.player.update_free_spins(-1);
        }
        else if (World.player.get_monets() < bet)
        {
            if (OnSpinCancelEvent != null)
            {
                OnSpinCancelEvent();
            }
            return;
        }
        else
        {
            World.player.update_monets(-bet);
            World.player.update_experience(bet);
        }
        spinning = true;
        can_stop = false;
        spin_start = Time.time;
        stopped = 0;
        for (int i = 0; i < barabans.Length; i++)
        {
            List<MarkInfo> marks = new List<MarkInfo>();
            for (int j = 0; j < barabans[i].GetSpritesResult().Length; j++)
            {
                // Each mark is a uniform pick of a place on the strip, so a cherry, with 5 of 16
                // places, falls 5/16 of the time.
                marks.Add(GameData.marks[GameData.reel[Random.Range(0, GameData.reel.Length)]]);
            }
            // Reel i stops 1 + 0.3 * i seconds after the start, so the last of five reels stops at
            // 2.2 s.
            barabans[i].Spin(marks, GameData.spin_time + i * GameData.baraban_delay);
        }
        if (OnSpinEvent != null)
        {
            OnSpinEvent();
        }
    }
    public void Stop()
    {
        foreach (UIBaraban baraban in barabans)
        {
            baraban.Stop();
        }
    }
    public void SetAutoSpinMode(bool auto)
    {
        UISpinButton.AutoMode = auto;
    }
    void OnBarababanStop(UIBaraban baraban)
    {
        stopped += 1;
    }
    void Update()
    {
        if (!spinning)
        {
            return;
        }
        // Raised once per spin, on the first frame at least 0.5 s after it started.
        if (!can_stop && Time.time - spin_start >= GameData.can_stop_time)
        {
            can_stop = true;
            if (OnCanStopEvent != null)
            {
                OnCanStopEvent();
            }
        }
        if (stopped < barabans.Length)
        {
            return;
        }
        // Coins are added before free spins are awarded and before the events fire, so listeners
        // already see the new balance.
        spinning = false;
        WinInfo winInfo = new WinInfo();
        winInfo.coins = get_win();
        winInfo.auto_spin_mode = UISpinButton.AutoMode;
        World.player.update_monets(winInfo.coins);
        // Three or more bonus marks anywhere among the 15 shown award 5 free spins, whatever the
        // number of bet lines.
        if (count_marks(EExtraMarkType.bonus) >= 3)
        {
            World.player.update_free_spins(GameData.free_spins);
        }
        if (OnWinEvent != null)
        {
            OnWinEvent(winInfo);
        }
        if (OnStopEvent != null)
        {
            OnStopEvent();
        }
        // If coins now fall short, Spin raises the cancel event and returns, and the loop stops
        // there, since Update acts only while spinning.
        if (UISpinButton.AutoMode)
        {
            Spin();
        }
    }
    // each bet line pays for the same mark on three or more reels in a row from the left
    float get_win()
    {
        float win = 0f;
        // Only the first bet_lines entries of GameData.lines pay, in their listed order.
        for (int l = 0; l < bet_lines; l++)
        {
            int[] rows = GameData.lines[l];
            // Marks are compared by reference, which works because every drawn mark is one of the
            // shared GameData.marks objects.
            MarkInfo mark = barabans[0].GetMarksResult()[rows[0]];
            int count = 1;
            while (count < barabans.Length && barabans[count].GetMarksResult()[rows[count]] == mark)
            {
                count++;
            }
            if (count >= 3)
            {
                // For example, four bells on a line pay 10 * 10 * (4 - 2) = 200 coins, and three
                // cherries pay 2 * 10 * 1 = 20.
                win += mark.pay * GameData.bet_per_line * (count - 2);
            }
        }
        return win;
    }
    int count_marks(EExtraMarkType type)
    {
        int count = 0;
        foreach (UIBaraban baraban in barabans)
        {
            count += baraban.GetMarksResult().FindAll(mark => mark.markType == type).Count;
        }
        return count;
    }
    /// <summary>
    /// Unhooks the static reel event so a destroyed controller is no longer called.
    /// </summary>
    void OnDestroy()
    {
        UIBaraban.OnBarababanStop -= OnBarababanStop;
    }
}
