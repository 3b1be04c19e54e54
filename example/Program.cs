// The start: the host's part of the slot screen. It builds the screen's objects in code, as a Unity scene
// holds them, runs the engine's frames in real time and takes typed commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using TMPro;

public class Program
{
    /// <summary>
    /// Seconds each engine frame advances: one second of wait or hold runs 20 frames, and each
    /// frame is followed by a real 50 ms sleep.
    /// </summary>
    const float frame = 0.05f;

    /// <summary>
    /// Builds the screen and prints it once, then handles one command per input line until standard
    /// input ends (ReadLine gives null), printing the result after each command.
    /// </summary>
    static void Main()
    {
        Build();
        Console.WriteLine(Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    /// <summary>
    /// Creates every screen object in code and sets the references the screen scripts read, then
    /// runs one engine frame before the first command.
    /// </summary>
    public static void Build()
    {
        UISlotController slot = Add<UISlotController>("slot");
        // Five reels of three sprite children each; UIBaraban collects its sprites with
        // GetComponentsInChildren, so the rows must be children of the reel object, and Show reads
        // rows 0 to 2 of every reel.
        slot.barabans = new UIBaraban[5];
        for (int i = 0; i < slot.barabans.Length; i++)
        {
            slot.barabans[i] = Add<UIBaraban>("reel" + i, slot.gameObject);
            slot.barabans[i].id = i;
            for (int j = 0; j < 3; j++)
            {
                Add<UIBarabanSprite>("reel" + i + "_" + j, slot.barabans[i].gameObject);
            }
        }
        Add<UIExtraAnimation>("extra").slotController = slot;

        UISpinButton spin = Add<UISpinButton>("spin");
        // Press acts only on objects with an enabled collider, so each clickable object gets a
        // BoxCollider.
        spin.gameObject.AddComponent<BoxCollider>();
        spin.button = spin.gameObject.AddComponent<UIButton>();
        spin.labelSpin = Add<TextMeshPro>("spin_label", spin.gameObject);
        spin.labelSpin.text = "SPIN!\n<size=170>Hold For Auto SPIN</size>";
        spin.remainedAutoSpins = 10;
        Add<UISprite>("spin_sprite", spin.gameObject);

        SpinButtonManager auto = Add<SpinButtonManager>("autospin");
        auto.gameObject.AddComponent<BoxCollider>();
        auto.pressedTime = 1f;
        auto.labelSpin = Label("autospin_label", auto.gameObject, "SPIN");
        auto.labelAuto = Label("autospin_auto", auto.gameObject, "AUTO");
        // An alpha under 0.1 makes Show list this label as hidden.
        auto.labelAuto.alpha = 0f;

        LinesCountManager lines = Add<LinesCountManager>("lines");
        lines.labelLinesCount = Label("lines_label", lines.gameObject, "");
        // Each button is a top-level object with its own name, and clicking it runs the given
        // LinesCountManager method through UIButton.onClick.
        Button("lines_plus", lines.on_button_lines);
        Button("lines_minus", lines.on_button_lines_minus);
        Button("lines_max", lines.on_button_lines_max);
        Button("lines_min", lines.on_button_lines_min);

        Add<TimerManager>("timers");
        BonusByTimerButton bonus = Add<BonusByTimerButton>("bonus");
        bonus._collider = bonus.gameObject.AddComponent<BoxCollider>();
        bonus.clockSprite = Add<UISprite>("clock", bonus.gameObject);
        bonus.timerView = Add<TimerView>("timer");
        bonus.timerView.labelTimer = Label("timer_label", bonus.timerView.gameObject, "");
        bonus.wheelButton = Add<WheelOfFortuneButton>("wheel");
        // The wheel starts with its collider disabled, so "click wheel" answers "not clickable"
        // until something enables the collider.
        bonus.wheelButton.gameObject.AddComponent<BoxCollider>().enabled = false;
        bonus.coinsParticles = new GameObject("coins");
        bonus.coinsParticles.SetActive(false);
        bonus.BonusPanel = Add<UIPanel>("bonus_panel");
        bonus.BonusPanel.alpha = 0.01f;
        bonus.BonusPanel.gameObject.AddComponent<BoxCollider>().enabled = false;
        Label("bonus_panel_label", bonus.BonusPanel.gameObject, "");
        bonus.startPos = new GameObject("coins_start").transform;
        bonus.wheelPos = new GameObject("coins_wheel").transform;
        bonus.endPos = new GameObject("coins_end").transform;
        bonus.lightsMaterials = new Material[3];
        bonus.lights = new UITexture[3];
        for (int i = 0; i < 3; i++)
        {
            bonus.lightsMaterials[i] = new Material();
            bonus.lights[i] = Add<UITexture>("light" + i, bonus.gameObject);
        }

        WinDoubleManager win = Add<WinDoubleManager>("double");
        win.gameObject.AddComponent<BoxCollider>();
        Label("double_label", win.gameObject, "0");
        Add<ParticleSystem>("double_particles", win.gameObject);

        UIFreeSpinManager free = Add<UIFreeSpinManager>("freespins");
        free.panelFreeSpin = new GameObject("freespin_panel").transform;
        free.labelFreeSpins = Label("freespin_label", free.panelFreeSpin.gameObject, "");

        Engine.RunFrame(frame);
    }

    /// <summary>
    /// Press finds objects through GameObject.Find by these names, so a name that must be clickable
    /// should be used only once.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go.AddComponent<T>();
    }
    static UILabel Label(string name, GameObject parent, string text)
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }
    static void Button(string name, Action onClick)
    {
        UIButton button = Add<UIButton>(name);
        button.gameObject.AddComponent<BoxCollider>();
        button.onClick = onClick;
    }

    // click NAME, hold NAME SECONDS or wait SECONDS; then the screen as it is
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0f;
        // Timed is true only when there are at least two words and the last one parses as an
        // invariant-culture float. For example, "hold spin 1.5" gives 1.5, while "wait 2,5" fails
        // and prints the usage text.
        bool timed = words.Length > 1 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
        string said = "";
        if (words.Length == 2 && words[0] == "click")
        {
            said = Press(words[1], 0f);
        }
        else if (words.Length == 3 && words[0] == "hold" && timed)
        {
            said = Press(words[1], seconds);
        }
        else if (words.Length == 2 && words[0] == "wait" && timed)
        {
            Wait(seconds);
        }
        else
        {
            // Any other input, including an empty line, gives the usage text followed by the
            // screen.
            said = "commands: click NAME, hold NAME SECONDS, wait SECONDS\n";
        }
        return said + Show();
    }

    // what NGUI does for a touch, on an object whose collider is enabled
    static string Press(string name, float seconds)
    {
        GameObject go = GameObject.Find(name);
        Collider collider = go == null ? null : go.GetComponent<Collider>();
        // A missing object, a missing collider and a disabled collider all give the same answer,
        // and no message is sent.
        if (collider == null || !collider.enabled)
        {
            return name + " is not clickable\n";
        }
        // The object is pressed, then frames run for the given seconds, then it is released and
        // clicked. A click is a hold of zero seconds, so no frame runs between press and release.
        go.SendMessage("OnPress", true);
        Wait(seconds);
        go.SendMessage("OnPress", false);
        go.SendMessage("OnClick");
        return "";
    }

    static void Wait(float seconds)
    {
        // The frame count is seconds divided by frame, rounded. For example, 0.02 s runs no frames
        // and 0.03 s runs one; a negative time runs none.
        for (int i = 0; i < Math.Round(seconds / frame); i++)
        {
            Engine.RunFrame(frame);
            // The sleep keeps game time in step with the wall clock, which the bonus timer reads
            // through DateTime.Now.
            Thread.Sleep((int)(frame * 1000));
        }
    }

    /// <summary>
    /// Text view of the screen: every UILabel (marked hidden under alpha 0.1) and every
    /// TextMeshPro, with newlines escaped so each stays on one line. Then three rows of the five
    /// reels' shown marks, where "-" means a reel has not stopped yet, then the bonus lights and
    /// the player's numbers.
    /// </summary>
    static string Show()
    {
        string screen = "";
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
        {
            screen += label.gameObject.name + ": " + label.text.Replace("\n", "\\n") + (label.alpha < 0.1f ? " (hidden)" : "") + "\n";
        }
        foreach (TextMeshPro label in UnityEngine.Object.FindObjectsOfType<TextMeshPro>())
        {
            screen += label.gameObject.name + ": " + label.text.Replace("\n", "\\n") + "\n";
        }
        for (int j = 0; j < 3; j++)
        {
            screen += "reels: " + string.Join(" ", UISlotController.instance.barabans.Select(b => b.GetSpritesResult()[j].markInfo?.name ?? "-").Select(n => n.PadRight(7))) + "\n";
        }
        // A light reads "on" only when its material colour is exactly white.
        screen += "lights: " + string.Join(" ", BonusByTimerButton.instance.lights.Select(l => l.material.color == Color.white ? "on" : "off")) + "\n";
        return screen + "coins " + World.player.get_monets() + ", level " + World.player.get_level() + ", lines " + World.player.get_last_bet_lines() + ", free spins " + World.player.get_free_spins_count() + "\n";
    }
}
