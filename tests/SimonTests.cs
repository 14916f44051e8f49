using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using Xunit;

/// <summary>
/// The memory game, played from what its log and screen show.
/// </summary>
public class SimonTests : IDisposable
{
    private static readonly string[] _actions = { "Up", "Down", "Left", "Right" };
    private readonly TextWriter _console = Console.Out;
    private readonly StringWriter _log = new StringWriter();
    private readonly int[] _sequence;

    /// <summary>
    /// Loads the memory game and reads the sequence that it logs after two seconds.
    /// </summary>
    public SimonTests()
    {
        Console.SetOut(_log);
        Program.Load("Simon");
        Program.Play("Wait 2.1");
        _sequence = Lines().SkipWhile(l => l != "seq: ").Skip(1).Take(5).Select(int.Parse).ToArray();
    }

    public void Dispose()
    {
        Console.SetOut(_console);
    }

    private string[] Lines()
    {
        return _log.ToString().Split(Environment.NewLine);
    }

    /// <summary>
    /// Waits until the game listens for the given round and returns what it enlarged meanwhile.
    /// </summary>
    private List<string> WatchUntilListening(int round)
    {
        var shown = new List<string>();
        string before = "none";
        while (Lines().Count(l => l == "listening") < round)
        {
            Program.Play("Wait 0.1");
            string now = Regex.Match(Program.Screen(), "enlarged (.*)").Groups[1].Value;
            if (now != "none" && before == "none")
            {
                shown.Add(now);
            }
            before = now;
        }
        Program.Play("Wait 0.2");
        return shown;
    }

    [Fact]
    public void RepeatingFiveGrowingRoundsWinsTheMemoryGame()
    {
        Assert.Equal(5, _sequence.Length);
        // A press while the game is still showing is ignored.
        Program.Play(_actions[(_sequence[0] + 1) % 4]);
        for (int round = 1; round <= 5; ++round)
        {
            var expected = _sequence.Take(round).Select(i => _actions[i]).ToList();
            Assert.Equal(expected, WatchUntilListening(round));
            foreach (var action in expected)
            {
                Program.Play(action);
                Assert.Equal("Simon: enlarged " + action, Program.Screen());
                // So is a wrong press within a second of a correct one.
                Program.Play(_actions[(Array.IndexOf(_actions, action) + 1) % 4]);
                Program.Play("Wait 1.1");
            }
        }
        Program.Play("Wait 3");

        Assert.Contains("simon game win", Lines());
        Assert.DoesNotContain("simon game over", Lines());
    }

    [Fact]
    public void AWrongPressEndsTheMemoryGame()
    {
        WatchUntilListening(1);

        Program.Play(_actions[(_sequence[0] + 1) % 4]);
        Program.Play("Wait 5");

        Assert.Contains("simon game over", Lines());
        Assert.DoesNotContain("saying 2", Lines());
    }
}
