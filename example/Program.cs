using System;
using System.Globalization;
using System.Linq;

using UnityEngine;
using UnityEngine.SceneManagement;

using static System.FormattableString;

/// <summary>
/// The start: loads a scene, then reads one input action a line, runs the frames and prints what
/// the screen shows.
/// </summary>
public static class Program
{
    /// <summary>
    /// Frames are of a fixed length, so a run is the same every time.
    /// </summary>
    public const float FrameLength = 0.02f;

    private const string Usage = "usage: AnyKey | Move X Y | Restart | Help | Up | Down | Left | Right | Wait SECONDS";
    private static readonly string[] _plainActions = { "AnyKey", "Restart", "Help", "Up", "Down", "Left", "Right" };

    public static int Main(string[] args)
    {
        Scenes.FillBuildSettings();
        string scene = args.Length > 0 ? args[0] : "Splash";
        if (!SceneManager.BuildSettings.ContainsKey(scene))
        {
            Console.WriteLine("scenes: " + string.Join(", ", SceneManager.BuildSettings.Keys));
            return 1;
        }
        Load(scene);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
        }
        return 0;
    }

    /// <summary>
    /// Loads the scene, runs its first frame and shows it.
    /// </summary>
    public static void Load(string scene)
    {
        Scenes.FillBuildSettings();
        SceneManager.LoadScene(scene);
        PlayerLoop.RunFrame(FrameLength);
        Console.WriteLine(Screen());
    }

    /// <summary>
    /// An input action runs one frame, Wait SECONDS that many seconds of frames; then the screen
    /// shows. A line that is neither gets the usage alone.
    /// </summary>
    public static void Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        if (words.Length == 1 && _plainActions.Contains(words[0]))
        {
            PlayerLoop.Send(words[0]);
        }
        else if (words.Length == 3 && words[0] == "Move" && TryRead(words[1], out float x) && TryRead(words[2], out float y))
        {
            PlayerLoop.Send("Move", new Vector2(x, y));
        }
        else if (words.Length == 2 && words[0] == "Wait" && TryRead(words[1], out float seconds) && seconds >= 0.0f)
        {
            frames = (int)Math.Round(seconds / FrameLength);
        }
        else
        {
            Console.WriteLine(Usage);
            return;
        }

        for (int i = 0; i < frames; ++i)
        {
            PlayerLoop.RunFrame(FrameLength);
        }
        Console.WriteLine(Screen());
    }

    /// <summary>
    /// What the screen shows of the loaded scene, in a few short lines.
    /// </summary>
    public static string Screen()
    {
        switch (SceneManager.ActiveSceneName)
        {
            case "Game":
                return GameScreen();
            case "Simon":
                var enlarged = Scenes.Simon.SayObject.Where(o => o.transform.localScale.x > 1.0f).Select(o => o.name);
                return "Simon: enlarged " + (enlarged.Any() ? string.Join(", ", enlarged) : "none");
            default:
                return SceneManager.ActiveSceneName + ": press any key";
        }
    }

    private static string GameScreen()
    {
        var probe = Scenes.Probe;
        var help = probe.Help.GetComponent<SpriteRenderer>();
        var joe = probe.Joe;
        var hand = joe.HandRenderer.transform;
        var position = probe.transform.position;
        var glow = Scenes.Glow.Indicator.color;
        var sensors = Scenes.Sensors;

        string helpShown = help.enabled ? Invariant($"{help.color.a:0.00}") : "off";
        string handShown = joe.HandRenderer.enabled ? Invariant($"({hand.localPosition.x:0.00}, {hand.localPosition.y:0.00}) tilt {hand.rotation.eulerAngles.z:0.0}") : "hidden";
        string screen = Invariant($"Game: clock {probe.Clock.TextObject.text}, help {helpShown}, pointer {OnOff(probe.StartPointer.enabled)}, probe ({position.x:0.00}, {position.y:0.00})\n")
            + $"joe {joe.Renderer.sprite.name}, overlay {OnOff(joe.OverlayRenderer.enabled)}, hand {handShown}\n"
            + $"sensors U {OnOff(sensors.UpProximityIndicator.enabled)}, D {OnOff(sensors.DownProximityIndicator.enabled)}, L {OnOff(sensors.LeftProximityIndicator.enabled)}, R {OnOff(sensors.RightProximityIndicator.enabled)}; "
            + Invariant($"glow ({glow.r:0.00}, {glow.g:0.00}, {glow.b:0.00})");
        if (probe.EndBox.activeSelf)
        {
            int stars = new[] { probe.EndStar1, probe.EndStar2, probe.EndStar3 }.Count(s => s.activeSelf);
            screen += "\nend: " + (probe.EndText1.text + "\n" + probe.EndText2.text).Replace("\n", " / ") + "; stars " + stars;
        }
        return screen;
    }

    private static string OnOff(bool on)
    {
        return on ? "on" : "off";
    }

    private static bool TryRead(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }
}
