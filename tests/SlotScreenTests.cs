using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each test builds the example's screen, drives it with the example's commands, and destroys it after.
public class SlotScreenTests : IDisposable
{
    public SlotScreenTests()
    {
        PlayerPrefs.DeleteAll();
        World.player = new Player();
        UISpinButton.m_autoMode = false;
        SpinButtonManager.isAuto = false;
        UnityEngine.Random.InitState(1);
    }
    public void Dispose()
    {
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            UnityEngine.Object.Destroy(go);
        }
        Engine.RunFrame(0.05f);
    }

    static string Run(string command)
    {
        return Program.Run(command);
    }
    static float Coins()
    {
        return World.player.get_monets();
    }
    // what the reels of the spin under way will show, row by row
    static void Result(params string[] rows)
    {
        for (int j = 0; j < rows.Length; j++)
        {
            string[] names = rows[j].Split(' ');
            for (int i = 0; i < names.Length; i++)
            {
                UISlotController.instance.barabans[i].GetMarksResult()[j] = Array.Find(GameData.marks, m => m.name == names[i]);
            }
        }
    }
    const string top = "cherry lemon bell cherry lemon";
    const string noWin = "lemon bell cherry lemon bell";
    const string bottom = "bell cherry lemon bell cherry";

    // a spin whose reels will show these rows, stopped by a click once it may be
    static string Spin(string top, string middle, string bottom)
    {
        Run("click spin");
        Result(top, middle, bottom);
        Run("wait 0.6");
        Run("click spin");
        return Run("wait 0.1");
    }

    [Fact]
    public void TimerBonusIsCreditedOnceReadyAndLightsALight()
    {
        Program.Build();
        Run("click bonus");
        string screen = Run("wait 8");
        Assert.Equal(1100f, Coins());
        Assert.Contains("bonus_panel_label: 100", screen);
        Assert.Contains("lights: on off off", screen);
        Assert.Matches("timer_label: 00:0[5-7]", screen);

        Run("click bonus");
        Assert.Equal(1100f, Coins());
        Assert.Contains("timer_label: READY", Run("wait 7"));
        Assert.Equal(1100f, Coins());
    }

    [Fact]
    public void WheelPaysAPrizeOnceThreeLightsAreLitAndResetsTheLights()
    {
        PlayerPrefs.SetInt("BONUS COUNTER", 3);
        Program.Build();
        Assert.Contains("lights: on on on", Run("click bonus"));
        Assert.Equal(1000f, Coins());

        Run("click wheel");
        string screen = Run("wait 8");
        Assert.Contains(Coins() - 1000f, GameData.wheel_prizes);
        Assert.Contains("lights: off off off", screen);
        Assert.DoesNotContain("timer_label: READY", screen);
        Assert.False(World.GetBool("WHEEL"));
        Assert.Contains("wheel is not clickable", Run("click wheel"));
    }

    [Fact]
    public void BetLinesWrapAndOpenToTheNewMaximumOnLevelUp()
    {
        Program.Build();
        Assert.Contains("lines_label: 2/3", Run("click lines_plus"));
        Assert.Contains("lines_label: 3/3", Run("click lines_max"));
        Assert.Contains("lines_label: 1/3", Run("click lines_plus"));
        Assert.Contains("lines_label: 3/3", Run("click lines_minus"));
        Assert.Contains("lines_label: 1/3", Run("click lines_min"));

        Run("click lines_max");
        Spin(top, noWin, bottom);
        Spin(top, noWin, bottom);
        Assert.Equal(2, World.player.get_level());
        Assert.Matches("lines_label: 4/4(.|\n)*, lines 4,", Run("wait 0.1"));

        Run("click lines_min");
        Dispose();
        Program.Build();
        Assert.Matches("lines_label: 4/4(.|\n)*, lines 4,", Run("wait 0.1"));
    }

    [Fact]
    public void SpinTakesTheBetStopsOnClickAndPaysTheBetLinesOnly()
    {
        Program.Build();
        Run("click spin");
        Assert.Equal(990f, Coins());
        Result("seven seven seven seven seven", "cherry cherry cherry lemon bell", "bell lemon bell lemon bell");
        Assert.Contains("spin_label: <size=650>stop</size>\n", Run("wait 0.6"));

        Run("click spin");
        string screen = Run("wait 0.1");
        Assert.Contains("reels: cherry  cherry  cherry  lemon   bell", screen);
        Assert.Contains("spin_label: SPIN!", screen);
        Assert.Equal(1010f, Coins());
    }

    [Fact]
    public void SpinWithoutEnoughCoinsIsCancelled()
    {
        Program.Build();
        World.player.update_monets(-995f);
        string screen = Run("click spin");
        Assert.Equal(5f, Coins());
        Assert.Contains("spin_label: SPIN!", screen);
        Assert.Contains("reels: -       -", Run("wait 3"));
    }

    [Fact]
    public void HoldingStartsAutoSpinUntilPressedAgain()
    {
        Program.Build();
        string screen = Run("hold autospin 1.2");
        Result(top, noWin, bottom);
        Assert.Contains("autospin_auto: AUTO\n", screen);
        Assert.Contains("spin_label: <size=650>stop</size>\\n<size=250>10 </size>", screen);
        Assert.Contains("spin is not clickable", Run("click spin"));

        Run("wait 3");
        Assert.Equal(980f, Coins());
        Assert.Contains("autospin_auto: AUTO (hidden)", Run("hold autospin 3"));
        Assert.Contains("spin_label: SPIN!", Run("wait 0.6"));
        Run("wait 3");
        float coins = Coins();
        Run("wait 3");
        Assert.Equal(coins, Coins());
    }

    [Fact]
    public void ThreeBonusMarksGiveFreeSpinsUsedInsteadOfCoins()
    {
        Program.Build();
        string screen = Spin("bonus lemon bell cherry lemon", "lemon bonus cherry lemon bell", "bell cherry bonus bell cherry");
        Assert.Contains("freespin_label: FREE SPINS \\nX5", screen);
        Assert.Contains("autospin_label: free:5", screen);
        Run("wait 0.5");
        Assert.Equal(50f, GameObject.Find("freespin_panel").transform.localPosition.y);

        Assert.Contains("autospin_label: free:4", Run("click spin"));
        Assert.Equal(990f, Coins());
    }

    [Fact]
    public void TwoBonusMarksLengthenTheLaterReelsAndScaleTheMarks()
    {
        Program.Build();
        StringWriter sounds = new StringWriter();
        Console.SetOut(sounds);
        UnityEngine.Random.InitState(211);
        Run("click spin");
        Run("wait 1.5");
        Assert.Contains("sound: bonus_rotation (loop)", sounds.ToString());
        UIBarabanSprite mark = Array.Find(UISlotController.instance.barabans[1].GetSpritesResult(), s => s.markInfo.markType == EExtraMarkType.bonus);
        Assert.True(mark.transform.localScale.x > 1.1f);

        Run("wait 1.5");
        Assert.Null(UISlotController.instance.barabans[4].GetSpritesResult()[0].markInfo);
        Assert.Equal(1f, mark.transform.localScale.x);
    }

    [Fact]
    public void DoubleWinCreditsTheDoubledSumUntilTheNextSpin()
    {
        Program.Build();
        Spin(top, "cherry cherry cherry lemon bell", bottom);
        Assert.Equal(1010f, Coins());
        UnityEngine.Random.InitState(1);
        Run("click double");
        Assert.Contains("double_label: 40", Run("wait 0.6"));
        Assert.Equal(1030f, Coins());

        Run("click spin");
        Assert.Contains("double is not clickable", Run("click double"));
    }

    [Fact]
    public void DoubleLossTakesTheWinBackAndRaisesTheLoseEvent()
    {
        Program.Build();
        int lost = 0;
        WinDoubleManager.Event onLose = delegate { lost++; };
        WinDoubleManager.OnDoubleLoseEvent += onLose;
        Spin(top, "cherry cherry cherry lemon bell", bottom);
        UnityEngine.Random.InitState(0);
        Run("click double");
        WinDoubleManager.OnDoubleLoseEvent -= onLose;
        Assert.Equal(1, lost);
        Assert.Equal(990f, Coins());
        Run("wait 0.6");
        Assert.Contains("double is not clickable", Run("click double"));
    }
}
